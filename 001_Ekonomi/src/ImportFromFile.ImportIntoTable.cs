/*
 * Turns the rows of a loaded file, shown in one list view, into customers, templates or orders,
 * using a second list view that says which file column feeds which field. The import type picks
 * one of three branches. Each branch resets its index fields to -1, fills them from the mapping,
 * and then shifts them from 1-based column numbers to 0-based positions. The index fields are set
 * here but not passed to the save methods, which get only the list view, the row number, the log
 * file path and the import type. Each row's outcome goes to a text log file, which is then read
 * back and stored as one log-table entry. Interactive runs end with a summary and an offer to open
 * that file.
 */
using CommonFunctions;
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace Ekonomi
{
	public partial class ImportFromFile : System.Windows.Forms.Form
	{
		/// <summary>
		/// Imports every row of listView as the given type (Customer, any type containing
		/// "Template", or any containing "Order"), using the column mapping held in listViewData.
		/// Each row's result goes to a new text log file, and that file is then copied into the log
		/// table. With backgroundImport true, no wait form, summary or prompt is shown, but both
		/// logs are still written.
		/// </summary>
		private void ImportIntoTable(bool backgroundImport, string localImportType, ListView listView, ListView listViewData, string customerTemplateName, string companyName, string logFolder)
		{
			// countImportedRows is cleared first, ahead of every early return, so a run that stops
			// for a missing template still leaves it at 0 rather than at an earlier import's
			// value.
			countImportedRows = 0;

			// The Customer test is an exact match, while the template and order tests below use
			// Contains. A type containing both "Template" and "Order" takes the template branch,
			// because that branch is tested first.
			if (localImportType == "Customer")
			{
				//Determine index, first load the selected CustomerTemplate
				if (customerTemplateName == "")
				{ //Can be entered, otherwise use any CustomerTemplate when presenting the data
					// An empty template name is allowed. Any template is used instead, so
					// customers still get default values.
					customerTemplateName = GetAnyCustomerTemplate();
				}

				// Still empty means no template exists at all. The import stops here, before any
				// row is read or any log file is created.
				if (customerTemplateName == "")
				{
					// This error goes only to the error log. The return comes before the log
					// folder is chosen, so there is no log file, no log-table entry, no wait form
					// and no summary, whether or not the import runs in the background.
					DateTime errorTime = DateTime.Now;
					SaveErrorLogEntry(errorTime, "Could not find any CustomerTemplate. Make sure that at least one template exists before importing Customers.", "");
					return;
				}

				SqlConnection databaseConnection = new SqlConnection();
				SqlCommand databaseCommand = new SqlCommand();
				SqlDataReader databaseReader;
				databaseConnection = ConnectToDatabase(databaseConnection2);
				try
				{
					//Create a command object
					databaseCommand = new SqlCommand();
					databaseCommand.Connection = databaseConnection;
					databaseCommand.CommandType = CommandType.Text;
					string strSQL = "";
					strSQL = "SELECT CustomerTemplate.CustomerTemplateID,CustomerTemplate.Name,CustomerTemplate.Country,CustomerTemplate.NoVat,CustomerTemplate.Price,CustomerTemplate.Interest,CustomerTemplate.Campaign,CustomerTemplate.BillSameAddress,CustomerTemplate.BillScheme,CustomerTemplate.BillIntervall,CustomerTemplate.Fee,CustomerTemplate.FeeID,CustomerTemplate.BillFee,CustomerTemplate.BillFeeID,CustomerTemplate.LateFee,CustomerTemplate.LateFeeID,CustomerTemplate.Ignore,CustomerTemplate.IgnoreBillRemind,CustomerTemplate.IgnorePrint,CustomerTemplate.IgnorePrintFile,CustomerTemplate.TermID,CustomerTemplate.TermDeliveryID FROM CustomerTemplate WHERE  CustomerTemplate.Name = @CustomerTemplateName AND CustomerTemplate.Active = 'True'";
					databaseCommand.CommandText = string.Format(strSQL, (this).Name);
					// The template name is passed as a parameter, not pasted into the SQL text, so
					// a name containing quotes still matches exactly as written.
					databaseCommand.Parameters.AddWithValue("@CustomerTemplateName", customerTemplateName);
					// Open sits inside the try, so a SqlException raised while connecting is
					// handled by the catch below, the same as one raised by the query. Other
					// exception types are not caught here; they leave the method after the finally
					// block has closed the connection.
					databaseConnection.Open();
					// The reader is used for at most one Read below. The connection is closed in
					// the finally block.
					databaseReader = databaseCommand.ExecuteReader();
					// Only the first matching active template is read. Its values become the
					// defaults used when saving each customer.
					if (databaseReader.HasRows)
					{
						// HasRows guarantees that this single Read lands on a row. Any further
						// matching rows are never read.
						databaseReader.Read();

						// CustomerTemplateName is taken from the row, not from the parameter, so
						// it holds the name as stored in the table. These are fields, so their
						// values stay after the call until a later customer import that finds a
						// template overwrites them.
						CustomerTemplateName = databaseReader["Name"].ToString();
						CustomerTemplateCountry = databaseReader["Country"].ToString();
						CustomerTemplateNoVat = databaseReader["NoVat"].ToString();
						CustomerTemplatePrice = databaseReader["Price"].ToString();
						CustomerTemplateInterest = databaseReader["Interest"].ToString();
						CustomerTemplateCampaign = databaseReader["Campaign"].ToString();
						CustomerTemplateBillScheme = databaseReader["BillScheme"].ToString();
						CustomerTemplateBillIntervall = databaseReader["BillIntervall"].ToString();
						CustomerTemplateFee = databaseReader["Fee"].ToString();
						CustomerTemplateFeeID = databaseReader["FeeID"].ToString();
						CustomerTemplateBillFee = databaseReader["BillFee"].ToString();
						CustomerTemplateBillFeeID = databaseReader["BillFeeID"].ToString();
						CustomerTemplateLateFee = databaseReader["LateFee"].ToString();
						CustomerTemplateLateFeeID = databaseReader["LateFeeID"].ToString();
						CustomerTemplateIgnore = databaseReader["Ignore"].ToString();
						CustomerTemplateIgnoreBillRemind = databaseReader["IgnoreBillRemind"].ToString();
						CustomerTemplateIgnorePrint = databaseReader["IgnorePrint"].ToString();
						CustomerTemplateIgnorePrintFile = databaseReader["IgnorePrintFile"].ToString();
						CustomerTemplateTermID = databaseReader["TermID"].ToString();
						CustomerTemplateTermDeliveryID = databaseReader["TermDeliveryID"].ToString();
					}
					else
					{
						DateTime errorTime = DateTime.Now;
						// Returning here skips the whole import. The finally block below still
						// closes the connection.
						SaveErrorLogEntry(errorTime, "Could not find the selected CustomerTemplate",  "");
						return;
					}
				}
				catch (SqlException sqlex)
				{
					// After SqlExceptionError is called, this return ends the import with no index
					// mapping, no log file, no log-table entry and no summary.
					SqlExceptionError(sqlex);
					return;
				}
				finally
				{
					// Runs on every exit from the try, including the early returns, so the
					// connection is never left open.
					databaseConnection.Close();
				}

				// -1 means "not mapped". Every index is reset here because these fields outlive
				// the call and would otherwise carry a mapping over from an earlier import.
				indexImport = -1;
				indexDontImport = -1;

				indexCustomerNumber = -1;
				indexCustomerOrganisationNumber = -1;
				indexCustomerName = -1;
				indexCustomerAddress1 = -1;
				indexCustomerAddress2 = -1;
				indexCustomerZipCode = -1;
				indexCustomerCity = -1;
				indexCustomerCountry = -1;
				indexCustomerPhone = -1;
				indexCustomerFax = -1;
				indexCustomerWeb = -1;
				indexCustomerEmail = -1;
				indexCustomerCampaign = -1;
				indexCustomerInterest = -1;
				indexCustomerOther = -1;
				indexCustomerBillName = -1;
				indexCustomerBillAddress1 = -1;
				indexCustomerBillAddress2 = -1;
				indexCustomerBillZipCode = -1;
				indexCustomerBillCity = -1;
				indexCustomerBillCountry = -1;
				indexCustomerYourReference = -1;
				indexCustomerOurReference = -1;
				indexCustomerCompany = -1;

				// Every mapping row is compared with every tables entry. Convert.ToInt32 on
				// SubItems[0] throws a FormatException for non-numeric text, and no handler in
				// this method catches it, so the exception leaves the import.
				for (int i = 0; i <= listViewData.Items.Count - 1; i++)
				{
					for (int j = 0; j <= tables.Length - 1; j++)
					{
						// Entries for other import types are skipped, so the same field text can
						// map to different fields for different types. One mapping row can still
						// set several indexes when more than one matching entry shares its text,
						// because each entry is tested on its own pass of the inner loop.
						if (tables[j].Table == localImportType || tables[j].Table == "All")
						{
							// Each listViewData row maps one file column: SubItems[0] holds its
							// 1-based column number and SubItems[1] the field text chosen for it.
							// That text is matched against the tables entries for this import type
							// or "All". If several rows map to the same field, the last one wins.
							if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#Import")
							{
								// Example: a mapping row with SubItems[0] = "3", whose text
								// matches the "#Import" entry, sets indexImport to 3 here. The
								// decrement further down turns it into 2, the position of the
								// third column in a row's values.
								indexImport = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#DontImport")
							{
								indexDontImport = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "CustomerNumber")
							{
								indexCustomerNumber = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "OrganisationNumber")
							{
								indexCustomerOrganisationNumber = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "CustomerName")
							{
								indexCustomerName = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Address1")
							{
								indexCustomerAddress1 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Address2")
							{
								indexCustomerAddress2 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "ZipCode")
							{
								indexCustomerZipCode = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "City")
							{
								indexCustomerCity = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Country")
							{
								indexCustomerCountry = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Phone")
							{
								indexCustomerPhone = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Fax")
							{
								indexCustomerFax = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Web")
							{
								indexCustomerWeb = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Email")
							{
								indexCustomerEmail = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Campaign")
							{
								indexCustomerCampaign = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Interest")
							{
								indexCustomerInterest = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Other")
							{
								indexCustomerOther = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillName")
							{
								indexCustomerBillName = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillAddress1")
							{
								indexCustomerBillAddress1 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillAddress2")
							{
								indexCustomerBillAddress2 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillZipCode")
							{
								indexCustomerBillZipCode = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillCity")
							{
								indexCustomerBillCity = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillCountry")
							{
								indexCustomerBillCountry = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "YourReference")
							{
								indexCustomerYourReference = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "OurReference")
							{
								indexCustomerOurReference = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#Company")
							{
								indexCustomerCompany = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
						}
					}
				}

				//Bill adress is a requirement
				if (indexCustomerBillName < 0 )
				{
					// Runs before the decrement below, so the copied value is still the 1-based
					// column number and gets decremented like the others.
					indexCustomerBillName = indexCustomerName;
				}
				// The bill address is copied from the ordinary address only when none of its five
				// parts is mapped. A partly mapped bill address is kept as it stands, so the two
				// addresses are never mixed.
				if (indexCustomerBillAddress1 < 0 && indexCustomerBillAddress2 < 0 && indexCustomerBillZipCode < 0 && indexCustomerBillCity < 0 && indexCustomerBillCountry < 0)
				{
					// All five parts are copied together. Example: if only Address1 is mapped, to
					// column 4, BillAddress1 becomes 4 (3 after the decrement), and the other four
					// bill parts get -1 and end as -2.
					indexCustomerBillAddress1 = indexCustomerAddress1;
					indexCustomerBillAddress2 = indexCustomerAddress2;
					indexCustomerBillZipCode = indexCustomerZipCode;
					indexCustomerBillCity = indexCustomerCity;
					indexCustomerBillCountry = indexCustomerCountry;
				}


				// The company is looked up once for the whole import, not once per row.
				CustomerCompanyID = GetCompanyID(companyName);

				//Decrease all indexes by one, since array is used for indexing, and not column
				indexImport = indexImport - 1;
				// Each decrement runs once per import. A column numbered 1 ends as 0, and an
				// unmapped -1 ends as -2, so from here on "not mapped" means any negative value,
				// not just -1.
				indexDontImport = indexDontImport - 1;
				indexCustomerNumber = indexCustomerNumber - 1;
				indexCustomerOrganisationNumber = indexCustomerOrganisationNumber - 1;
				indexCustomerName = indexCustomerName - 1;
				indexCustomerAddress1 = indexCustomerAddress1 - 1;
				indexCustomerAddress2 = indexCustomerAddress2 - 1;
				indexCustomerZipCode = indexCustomerZipCode - 1;
				indexCustomerCity = indexCustomerCity - 1;
				indexCustomerCountry = indexCustomerCountry - 1;
				indexCustomerPhone = indexCustomerPhone - 1;
				indexCustomerFax = indexCustomerFax - 1;
				indexCustomerWeb = indexCustomerWeb - 1;
				indexCustomerEmail = indexCustomerEmail - 1;
				indexCustomerInterest = indexCustomerInterest - 1;
				indexCustomerCampaign = indexCustomerCampaign - 1;
				indexCustomerOther = indexCustomerOther - 1;
				indexCustomerBillName = indexCustomerBillName - 1;
				indexCustomerBillAddress1 = indexCustomerBillAddress1 - 1;
				indexCustomerBillAddress2 = indexCustomerBillAddress2 - 1;
				indexCustomerBillZipCode = indexCustomerBillZipCode - 1;
				indexCustomerBillCity = indexCustomerBillCity - 1;
				indexCustomerBillCountry = indexCustomerBillCountry - 1;
				indexCustomerYourReference = indexCustomerYourReference - 1;
				indexCustomerOurReference = indexCustomerOurReference - 1;
				indexCustomerCompany = indexCustomerCompany - 1;
			}
			else if (localImportType.Contains("Template"))
			{ //Can be Template, TemplateFee and Template1-5
				// Only the template indexes are reset here. The customer and order index fields
				// keep whatever an earlier import left in them.
				indexImport = -1;
				indexDontImport = -1;

				indexTemplateNumber = -1;
				indexTemplateName = -1;
				indexTemplateCurrency = -1;
				indexTemplateVatID = -1;
				indexTemplateDescription = -1;
				indexTemplateFeePrice = -1;
				indexTemplateServicePrice1 = -1;
				indexTemplateServicePrice2 = -1;
				indexTemplateServicePrice3 = -1;
				indexTemplateServicePrice4 = -1;
				indexTemplateServicePrice5 = -1;
				indexTemplateServiceUnit = -1;
				indexTemplateServiceAgreementBillIntervall = -1;
				indexTemplateServiceAgreementCancelTime = -1;
				indexTemplateServiceAgreementLength = -1;
				indexTemplateServiceSupplier = -1;
				indexTemplateServiceOrderPoint = -1;
				indexTemplateServiceValue = -1;
				indexTemplateServiceWarehouse = -1;
				indexTemplateServiceStockLocation = -1;

				for (int i = 0; i <= listViewData.Items.Count - 1; i++)
				{
					for (int j = 0; j <= tables.Length - 1; j++)
					{
						// The Contains test lets a specific type such as "Template1" or
						// "TemplateFee" also use entries whose Table is a shorter name contained
						// in it, such as "Template".
						if (tables[j].Table == localImportType || tables[j].Table == "All" || localImportType.Contains(tables[j].Table))
						{
							// Example: with localImportType "Template3", an entry whose Table is
							// "Template" passes the test above through Contains, and one whose
							// Table is "Template3" passes through equality. Entries for "Customer"
							// fail all three tests.
							if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#Import")
							{
								indexImport = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#DontImport")
							{
								indexDontImport = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Number")
							{
								indexTemplateNumber = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Name")
							{
								indexTemplateName = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Currency")
							{
								indexTemplateCurrency = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "VatID")
							{
								indexTemplateVatID = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Description")
							{
								indexTemplateDescription = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Price")
							{
								// In this branch "Price" maps to indexTemplateFeePrice, while
								// "Price1" to "Price5" map to separate service prices. Column
								// names are compared by equality, so "Price" never matches
								// "Price1".
								indexTemplateFeePrice = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Price1")
							{
								indexTemplateServicePrice1 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Price2")
							{
								indexTemplateServicePrice2 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Price3")
							{
								indexTemplateServicePrice3 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Price4")
							{
								indexTemplateServicePrice4 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Price5")
							{
								indexTemplateServicePrice5 = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Unit")
							{
								indexTemplateServiceUnit = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillIntervall")
							{
								// BillIntervall, CancelTime and Length set template fields here.
								// The order branch maps the same column names to its own agreement
								// fields, so which one is filled depends only on the import type.
								indexTemplateServiceAgreementBillIntervall = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "CancelTime")
							{
								indexTemplateServiceAgreementCancelTime = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Length")
							{
								indexTemplateServiceAgreementLength = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Supplier")
							{
								indexTemplateServiceSupplier = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "OrderPoint")
							{
								indexTemplateServiceOrderPoint = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Value")
							{
								indexTemplateServiceValue = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Warehouse")
							{
								indexTemplateServiceWarehouse = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "StockLocation")
							{
								indexTemplateServiceStockLocation = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
						}
					}
				}

				//Decrease all indexes by one, since array is used for indexing, and not column
				indexImport = indexImport - 1;
				// As in the customer branch, every template index still at -1 becomes -2, and a
				// mapped column number becomes its 0-based position.
				indexDontImport = indexDontImport - 1;
				indexTemplateNumber = indexTemplateNumber - 1;
				indexTemplateName = indexTemplateName - 1;
				indexTemplateCurrency = indexTemplateCurrency - 1;
				indexTemplateVatID = indexTemplateVatID - 1;
				indexTemplateDescription = indexTemplateDescription - 1;
				indexTemplateFeePrice = indexTemplateFeePrice - 1;
				indexTemplateServicePrice1 = indexTemplateServicePrice1 - 1;
				indexTemplateServicePrice2 = indexTemplateServicePrice2 - 1;
				indexTemplateServicePrice3 = indexTemplateServicePrice3 - 1;
				indexTemplateServicePrice4 = indexTemplateServicePrice4 - 1;
				indexTemplateServicePrice5 = indexTemplateServicePrice5 - 1;
				indexTemplateServiceUnit = indexTemplateServiceUnit - 1;
				indexTemplateServiceAgreementBillIntervall = indexTemplateServiceAgreementBillIntervall - 1;
				indexTemplateServiceAgreementCancelTime = indexTemplateServiceAgreementCancelTime - 1;
				indexTemplateServiceAgreementLength = indexTemplateServiceAgreementLength - 1;
				indexTemplateServiceSupplier = indexTemplateServiceSupplier - 1;
				indexTemplateServiceOrderPoint = indexTemplateServiceOrderPoint - 1;
				indexTemplateServiceValue = indexTemplateServiceValue - 1;
				indexTemplateServiceWarehouse = indexTemplateServiceWarehouse - 1;
				indexTemplateServiceStockLocation = indexTemplateServiceStockLocation - 1;
			}
			else if (localImportType.Contains("Order"))
			{ //Can be Order, OrderServiceAgreement, OrderAgreement
				// Only the order indexes are reset here. The customer and template index fields
				// keep their earlier values.
				indexImport = -1;
				indexDontImport = -1;

				indexOrder_TEMPLATEID_FROM_NUMBER = -1;
				indexOrder_TEMPLATEID_FROM_NAME = -1;
				indexOrder_CUSTOMERID_FROM_NUMBER = -1;
				indexOrder_CUSTOMERID_FROM_NAME = -1;
				indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER = -1;
				indexOrderDate = -1;
				indexOrderOther = -1;

				indexOrderDescription = -1;
				indexOrderPrice = -1;
				indexOrderFeeInterest = -1;
				indexOrderFeeBillFee = -1;
				indexOrderServiceAgreementDiscount = -1;
				indexOrderServiceAgreementAmount = -1;
				indexOrderServiceAgreementYourReference = -1;
				indexOrderServiceAgreementOurReference = -1;
				indexOrderServiceAgreementBillDate = -1;
				indexOrderServiceAgreementCampaign = -1;
				indexOrderServiceAgreementSupplier = -1;
				indexOrderServiceAgreementAgreementReference = -1;

				indexOrderAgreementLength = -1;
				indexOrderAgreementBillIntervall = -1;
				indexOrderAgreementCancelTime = -1;

				indexOrderAgreementRenew = -1;
				indexOrderAgreementUpdatePrice = -1;
				indexOrderAgreementStartDate = -1;
				indexOrderAgreementBillJan = -1;
				indexOrderAgreementBillFeb = -1;
				indexOrderAgreementBillMar = -1;
				indexOrderAgreementBillApr = -1;
				indexOrderAgreementBillMay = -1;
				indexOrderAgreementBillJun = -1;
				indexOrderAgreementBillJul = -1;
				indexOrderAgreementBillAug = -1;
				indexOrderAgreementBillSep = -1;
				indexOrderAgreementBillOct = -1;
				indexOrderAgreementBillNov = -1;
				indexOrderAgreementBillDec = -1;
				indexOrderAgreementKeepBilling = -1;
				indexOrderAgreementDaysBeforeBill = -1;

				for (int i = 0; i <= listViewData.Items.Count - 1; i++)
				{
					for (int j = 0; j <= tables.Length - 1; j++)
					{
						// Same widening as for templates, so "OrderServiceAgreement" and
						// "OrderAgreement" also pick up entries of table "Order".
						if (tables[j].Table == localImportType || tables[j].Table == "All" || localImportType.Contains(tables[j].Table))
						{
							// Example: "OrderAgreement" accepts entries whose Table is "All",
							// "OrderAgreement" or "Order". It also accepts any other table name
							// that is contained in the type text.
							if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#Import")
							{
								indexImport = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#DontImport")
							{
								indexDontImport = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#TEMPLATEID_FROM_NUMBER")
							{
								// The two "#TEMPLATEID_FROM_..." columns are matched only for
								// order types. Neither the customer nor the template branch tests
								// for them.
								indexOrder_TEMPLATEID_FROM_NUMBER = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "#TEMPLATEID_FROM_NAME")
							{
								indexOrder_TEMPLATEID_FROM_NAME = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "CustomerNumber")
							{
								// For orders, CustomerNumber, CustomerName and OrganisationNumber
								// do not fill customer fields. They set the
								// indexOrder_CUSTOMERID_FROM_... indexes instead of the indexes
								// used by the Customer branch.
								indexOrder_CUSTOMERID_FROM_NUMBER = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "CustomerName")
							{
								indexOrder_CUSTOMERID_FROM_NAME = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "OrganisationNumber")
							{
								indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "OrderDate")
							{
								indexOrderDate = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Other")
							{
								indexOrderOther = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}

							//OrderFee as orderDescription
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Description")
							{
								indexOrderDescription = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Price")
							{
								indexOrderPrice = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Interest")
							{
								indexOrderFeeInterest = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillFee")
							{
								indexOrderFeeBillFee = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Discount")
							{
								indexOrderServiceAgreementDiscount = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Amount")
							{
								indexOrderServiceAgreementAmount = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "YourReference")
							{
								indexOrderServiceAgreementYourReference = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "OurReference")
							{
								indexOrderServiceAgreementOurReference = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillDate")
							{
								indexOrderServiceAgreementBillDate = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Campaign")
							{
								indexOrderServiceAgreementCampaign = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "AgreementReference")
							{
								indexOrderServiceAgreementAgreementReference = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Supplier")
							{
								indexOrderServiceAgreementSupplier = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Renew")
							{
								indexOrderAgreementRenew = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "UpdatePrice")
							{
								indexOrderAgreementUpdatePrice = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "StartDate")
							{
								indexOrderAgreementStartDate = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillJan")
							{
								// Each of BillJan to BillDec has its own index, so any subset of
								// the twelve months can be mapped. Months left unmapped end at -2
								// after the decrement.
								indexOrderAgreementBillJan = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillFeb")
							{
								indexOrderAgreementBillFeb = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillMar")
							{
								indexOrderAgreementBillMar = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillApr")
							{
								indexOrderAgreementBillApr = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillMay")
							{
								indexOrderAgreementBillMay = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillJun")
							{
								indexOrderAgreementBillJun = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillJul")
							{
								indexOrderAgreementBillJul = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillAug")
							{
								indexOrderAgreementBillAug = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillSep")
							{
								indexOrderAgreementBillSep = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillOct")
							{
								indexOrderAgreementBillOct = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillNov")
							{
								indexOrderAgreementBillNov = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillDec")
							{
								indexOrderAgreementBillDec = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "KeepBilling")
							{
								indexOrderAgreementKeepBilling = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "DaysBeforeBill")
							{
								indexOrderAgreementDaysBeforeBill = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "BillIntervall")
							{
								indexOrderAgreementBillIntervall = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "CancelTime")
							{
								indexOrderAgreementCancelTime = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
							else if (listViewData.Items[i].SubItems[1].Text == tables[j].Text && tables[j].Column == "Length")
							{
								indexOrderAgreementLength = Convert.ToInt32(listViewData.Items[i].SubItems[0].Text);
							}
						}
					}
				}

				//Decrease all indexes by one, since array is used for indexing, and not column
				indexImport = indexImport - 1;
				// Same decrement rule as the other branches: every order index left at -1 becomes
				// -2.
				indexDontImport = indexDontImport - 1;
				indexOrder_TEMPLATEID_FROM_NUMBER = indexOrder_TEMPLATEID_FROM_NUMBER - 1;
				indexOrder_TEMPLATEID_FROM_NAME = indexOrder_TEMPLATEID_FROM_NAME - 1;
				indexOrder_CUSTOMERID_FROM_NUMBER = indexOrder_CUSTOMERID_FROM_NUMBER - 1;
				indexOrder_CUSTOMERID_FROM_NAME = indexOrder_CUSTOMERID_FROM_NAME - 1;
				indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER = indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER - 1;
				indexOrderDate = indexOrderDate - 1;
				indexOrderOther = indexOrderOther - 1;
				indexOrderDescription = indexOrderDescription - 1;
				indexOrderPrice = indexOrderPrice - 1;
				indexOrderFeeInterest = indexOrderFeeInterest - 1;
				indexOrderFeeBillFee = indexOrderFeeBillFee - 1;
				indexOrderServiceAgreementDiscount = indexOrderServiceAgreementDiscount - 1;
				indexOrderServiceAgreementAmount = indexOrderServiceAgreementAmount - 1;
				indexOrderServiceAgreementYourReference = indexOrderServiceAgreementYourReference - 1;
				indexOrderServiceAgreementOurReference = indexOrderServiceAgreementOurReference - 1;
				indexOrderServiceAgreementBillDate = indexOrderServiceAgreementBillDate - 1;
				indexOrderServiceAgreementCampaign = indexOrderServiceAgreementCampaign - 1;
				indexOrderServiceAgreementSupplier = indexOrderServiceAgreementSupplier - 1;
				indexOrderServiceAgreementAgreementReference = indexOrderServiceAgreementAgreementReference - 1;
				indexOrderAgreementLength = indexOrderAgreementLength - 1;
				indexOrderAgreementBillIntervall = indexOrderAgreementBillIntervall - 1;
				indexOrderAgreementCancelTime = indexOrderAgreementCancelTime - 1;
				indexOrderAgreementRenew = indexOrderAgreementRenew - 1;
				indexOrderAgreementUpdatePrice = indexOrderAgreementUpdatePrice - 1;
				indexOrderAgreementStartDate = indexOrderAgreementStartDate - 1;
				indexOrderAgreementBillJan = indexOrderAgreementBillJan - 1;
				indexOrderAgreementBillFeb = indexOrderAgreementBillFeb - 1;
				indexOrderAgreementBillMar = indexOrderAgreementBillMar - 1;
				indexOrderAgreementBillApr = indexOrderAgreementBillApr - 1;
				indexOrderAgreementBillMay = indexOrderAgreementBillMay - 1;
				indexOrderAgreementBillJun = indexOrderAgreementBillJun - 1;
				indexOrderAgreementBillJul = indexOrderAgreementBillJul - 1;
				indexOrderAgreementBillAug = indexOrderAgreementBillAug - 1;
				indexOrderAgreementBillSep = indexOrderAgreementBillSep - 1;
				indexOrderAgreementBillOct = indexOrderAgreementBillOct - 1;
				indexOrderAgreementBillNov = indexOrderAgreementBillNov - 1;
				indexOrderAgreementBillDec = indexOrderAgreementBillDec - 1;
				indexOrderAgreementKeepBilling = indexOrderAgreementKeepBilling - 1;
				indexOrderAgreementDaysBeforeBill = indexOrderAgreementDaysBeforeBill - 1;
			}

			//No folder has been specified, or the specified in not found
			if (logFolder != "" && Directory.Exists(logFolder))
			{ //May have been entered
				// The file name is appended directly to the folder path, so the path must end with
				// a backslash.
				if (logFolder.Substring(logFolder.Length - 1, 1) != "\\")
				{
					// Example: "C:\Logs" becomes "C:\Logs\", while "C:\Logs\" is kept as it is.
					// tempDirectory, chosen in the else branch, is used without this check.
					logFolder = logFolder + "\\";
				}
			}
			else
			{
				logFolder = tempDirectory; //Could not find any, use the temp directory
			}

			// The random suffix gives every import its own log file. The same string labels the
			// log-table entry, so the two can be matched.
			string strLastPartOfFileName = GetListViewFileName(localImportType) + "_" + CommonFunctions.Common.CreateRandom(10, true);

			// Example: folder "C:\Logs\" and name part "<name>_<random>" give
			// "C:\Logs\<name>_<random>.txt". This full path is handed to every save call and later
			// shown in the summary.
			string strFileName = logFolder + strLastPartOfFileName + ".txt";

			// Persent stays 0 for background imports. It is only read inside the backgroundImport
			// == false checks below.
			int Persent = 0;


			// Background imports skip all UI, so this code only runs when a user is watching.
			if (backgroundImport == false)
			{
				// This is the step added to the wait form for each row. Example: 200 rows gives
				// 980000 / 200 = 4900 per row.
				Persent = 980000 / listView.Items.Count;
				if (Persent < 0)
				{
					Persent = 1;
				}

				//Do the import
				string strStandard_Import = "";
				// Any selectedLanguage value other than the four tested falls through to the last
				// branch. The same pattern is used for every message below.
				if (selectedLanguage == "en")
				{
					strStandard_Import = "Importing data...";
				}
				else if (selectedLanguage == "no")
				{
					strStandard_Import = "Importerer data ...";
				}
				else if (selectedLanguage == "de")
				{
					strStandard_Import = "Importerer data ...";
				}
				else if (selectedLanguage == "fi")
				{
					strStandard_Import = "Tietojen tuominen...";
				}
				else
				{
					strStandard_Import = "Importerar data...";
				}
				WaitFormShow();
				// Shows the start value before the first row is saved.
				WaitFormUpdate(10, strStandard_Import, true);
			}
				// The counter is declared outside the UI block because the summary at the end
				// reads it. It starts at 0 for every import, since it is a local.
				int intLineCountImported = 0;

				// Called with the zero-based index of the last column in the loaded file, before
				// any row is read through the indexes.
				EnsureMaxLengthOfIndexes(listView.Columns.Count - 1);

				// Every row of listView goes to a save method, with no filtering here. The type
				// tests repeat per row in the same order as the mapping branches, so each row
				// meets the branch whose indexes were just set. A type matching no branch saves
				// nothing, and the count stays 0.
				for (int i = 0; i <= listView.Items.Count - 1; i++)
				{
					if (localImportType == "Customer")
					{
						// Each save method writes its own result to strFileName and returns the
						// number of rows it saved. Adding them up gives the count shown in the
						// summary.
						intLineCountImported = CustomerSaveNew(listView, i, strFileName, localImportType) + intLineCountImported;
					}
					else if (localImportType.Contains("Template"))
					{
						intLineCountImported = TemplateSaveNew(listView, i, strFileName, localImportType) + intLineCountImported;
					}
					else if (localImportType.Contains("Order"))
					{
						// Order rows add to the count like the others, but as the next block
						// shows, they never set importPerformed.
						intLineCountImported = OrderSaveNew(listView, i, strFileName, localImportType) + intLineCountImported;
					}
					if (backgroundImport == false)
					{
						// Each row adds Persent. Integer division drops the remainder, so the
						// steps sum to at most 980000: for example, 3 rows give 326666 each,
						// 979998 in all, on top of the starting 10.
						WaitFormUpdate(Persent, "", true);
					}
				}

				// Example: 200 rows with 198 saved give 198 here. Only a count of at least 1 can
				// set importPerformed, and nothing in this method sets it back to false, so it
				// stays true through later imports that save nothing.
				if (intLineCountImported > 0)
				{
					// Orders never set importPerformed, even when rows were saved. Only customer
					// and template imports set it.
					if (localImportType == "Customer" | localImportType.Contains("Template"))
					{
						// The single | in the test above evaluates both sides. With bool operands
						// the result is the same as with ||.
						importPerformed = true;
					}
				}

			//Read the log back and write it into the Log-tables
			string strResult = "";
			// strResult starts empty, so the check below behaves the same when the read fails and
			// when the file has no text. The catch also covers the case where no row wrote
			// anything and the file was never created.
			try
			{
				// If the file cannot be read, strResult stays empty and the log-table entry below
				// is skipped. The error log still records the failure.
				strResult = System.IO.File.ReadAllText(strFileName);
			}
			catch (Exception exception_file)
			{
				DateTime errorTime = DateTime.Now;
				// The read error is logged, but the method goes on: an interactive run still shows
				// the summary with the file path.
				SaveErrorLogEntry(errorTime, "Error when reading the log-file." , exception_file.Message );
			}
			// No text in the log file means nothing is written to the log table.
			if (strResult != "")
			{
				//Need a name of the import
				string strImportType = "";
				// The label follows the same exact-match-then-Contains order as the branches
				// above, so each entry is labelled by the branch that actually ran.
				if (localImportType == "Customer")
				{
					strImportType = strStandard_Customer;
				}
				else if (localImportType.Contains("Template"))
				{
					strImportType = strStandard_Template;
				}
				else if (localImportType.Contains("Order"))
				{
					strImportType = strStandard_Order;
				}

				// The entry title combines the localized type name with the file name part, e.g.
				// "Import <type> (<name>_<random>)".
				LogSaveNew("Import " + strImportType + " (" + strLastPartOfFileName + ")", strResult);
			}

			if (backgroundImport == false)
			{
				// The wait form is hidden before the message box, so it cannot cover the question.
				WaitFormHide();
				// SaveListView runs only for interactive imports. It comes after the log entry is
				// stored and before the summary question.
				SaveListView();

				string strResult2;
				// Example: 198 of 200 rows saved gives "198 out of 200 lines were imported."
				// followed by the full log file path, so the user can find the file even after
				// answering No.
				if (selectedLanguage == "en")
				{
					// The total is the number of rows in listView, so skipped or failed rows show
					// up as the difference.
					strResult2 = intLineCountImported + " out of " + listView.Items.Count + " lines were imported. The result of the import has been saved in file: \r\n\r\n" + strFileName + "\r\n\r\nDo you want to open the file now?";
				}
				else if (selectedLanguage == "no")
				{
					strResult2 = intLineCountImported + " av totalt " + listView.Items.Count + " linjer ble importert. Resultatet av importen er lagret i filen:\r\n\r\n" + strFileName + "\r\n\r\nVil du åpne filen nå?";
				}
				else if (selectedLanguage == "de")
				{
					strResult2 = intLineCountImported + " af i alt " + listView.Items.Count + " linjer blev importeret. Resultatet af importen er gemt i filen:\r\n\r\n" + strFileName + "\r\n\r\nØnsker du at åbne filen nu?";
				}
				else if (selectedLanguage == "fi")
				{
					strResult2 = intLineCountImported + " riviä oli " + listView.Items.Count + " riviä. Tuonnin tulos on tallennettu tiedostoon:\r\n\r\n" + strFileName + "\r\n\r\nHaluatko avata tiedoston nyt?";
				}
				else
				{
					strResult2 = intLineCountImported + " av totalt " + listView.Items.Count + " rader importerades. Resultatet från importen har lagrats i fil:\r\n\r\n" + strFileName + "\r\n\r\nVill du öppna filen nu?";
				}

				// The summary box is owned by this form. Only a Yes answer goes on to open the
				// file; No ends the import with nothing more done.
				if (MessageBox.Show((IWin32Window)(this), strResult2, GetMessageTitle(strResult2), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes)
				{
					try
					{
						// Opens the .txt file with the program Windows has associated with that
						// file type.
						System.Diagnostics.Process.Start(strFileName);
					}
					catch (Exception exception)
					{
						// strResult3 is used both as the message box text and as the error log
						// text, so the error log entry is written in the user's selected language.
						string strResult3;
						if (selectedLanguage == "en")
						{
							strResult3 = "Could not open the created log file. See the error log for more information.";
						}
						else if (selectedLanguage == "no")
						{
							strResult3 = "Kunne ikke åpne den opprettede loggfilen. Se feilloggen for mer informasjon.";
						}
						else if (selectedLanguage == "de")
						{
							strResult3 = "Kunne ikke åbne den oprettede logfilen. Se fejlloggen for yderligere information.";
						}
						else if (selectedLanguage == "fi")
						{
							strResult3 = "Luotu lokitiedostoa ei voitu avata. Katso lisätietoja virhelokista.";
						}
						else
						{
							strResult3 = "Kunde inte öppna den skapade logg-filen. Se fel-loggen för mer information.";
						}
						// The failure goes both to the error log and to the user, because the file
						// path was already shown in the summary.
						DateTime errorTime = DateTime.Now;
						SaveErrorLogEntry(errorTime, strResult3 , exception.Message );
						// Unlike the summary, this error box is shown without an owner window. It
						// returns after OK, and the method then ends.
						MessageBox.Show(strResult3, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}
		}
	}
}
