/*
 * Fills the agreement tab from one stored order agreement, joined with its customer, its template
 * agreement and the template's VAT text, and then decides which date pickers and buttons may be
 * used. A list item's activation reaches LoadSelectedOrderAgreement through SelectOrderAgreement,
 * which builds an OrderNumber condition for it. While the controls are being filled,
 * boolChangeText is held false so that change handlers stay idle; it is set back to true at the
 * end. The loaded ID and the template prices are kept in fields for the rest of the form.
 * CheckBillMonths tells the save step whether any billing month is ticked.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net.Mail;
using System.IO.Compression;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Management;
using System.Management.Instrumentation;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Drawing.Imaging;
using BarcodeLib;

namespace Ekonomi
{
	partial class Form1 {
		
		#region All Init(ialize)Components initiations in this section

		
		#endregion
		
		
		#region All Variable initiations
		/// <summary>
		/// OrderAgreementID of the loaded or newly inserted agreement, kept as text. It is cleared
		/// to empty when the lookup finds no row, and it is the key used for notes, the log and
		/// billing checks.
		/// </summary>
		private string currentOrderAgreement = "";
		/// <summary>
		/// The customer's Price column from the loaded row, kept as raw text.
		/// </summary>
		private string selectedOrderAgreementPriceGroup = "";
		/// <summary>
		/// Price1 to Price5 come from the agreement's template and are kept as the raw database
		/// text, not formatted through ConvertToPrice.
		/// </summary>
		private string selectedOrderAgreementPrice1 = "";
		private string selectedOrderAgreementPrice2 = "";
		private string selectedOrderAgreementPrice3 = "";
		private string selectedOrderAgreementPrice4 = "";
		private string selectedOrderAgreementPrice5 = "";
		
		
		#endregion
		

		#region All custom Object initiations
		#endregion
		
		/// <summary>
		/// sqlString is appended directly after a trailing "AND", so it must be a complete boolean
		/// condition, for example "OrderAgreement.OrderNumber = '1005'" as SelectOrderAgreement
		/// builds it. Nothing happens when the user's OrderRead value is 0.
		/// </summary>
		private void LoadSelectedOrderAgreement(string sqlString) {
			// A constant true that the checkbox and billing results are compared against.
			bool boolTemp = true;
			//check permission to view
			if(loggedInUser.OrderRead != 0) {
				//activate "OrderAgreement" relative buttons
				buttonOrderAgreementDelete.Enabled = true;
				// These buttons are enabled before the query runs. If no row is found, only Delete
				// is disabled again.
				buttonOrderAgreementDateChange.Enabled = true;
				buttonOrderAgreementBillDateChange.Enabled = true;
				//open connection
				SqlConnection localConn = new SqlConnection();
				// The connection returned by ConnectToDatabase replaces the one created on the
				// line above.
				localConn = ConnectToDatabase(databaseConnection2);
				//prevent the text-changed event to run when calculating the payments below
				boolChangeText = false;

				try {
					SqlDataReader localSqlReader;
					SqlCommand cmd2 = new SqlCommand();
					cmd2.Connection = localConn;
					cmd2.CommandType = CommandType.Text;
					string sql;

					sql = "";
					sql += "SELECT OrderAgreement.OrderAgreementID,OrderAgreement.OfferID,OrderAgreement.YourReference,OrderAgreement.OrderNumber,OrderAgreement.TemplateAgreementID,OrderAgreement.Amount,OrderAgreement.OurReference,OrderAgreement.Price,OrderAgreement.Discount,OrderAgreement.Length,OrderAgreement.BillIntervall,OrderAgreement.CancelTime,OrderAgreement.Renew,OrderAgreement.UpdatePrice,OrderAgreement.Description,OrderAgreement.Campaign,OrderAgreement.Supplier,OrderAgreement.AgreementReference,OrderAgreement.Other,OrderAgreement.OrderDate,OrderAgreement.FirstStartDate,OrderAgreement.StartDate,OrderAgreement.BillDate,OrderAgreement.BillJan,OrderAgreement.BillFeb,OrderAgreement.BillMar,OrderAgreement.BillApr,OrderAgreement.BillMay,OrderAgreement.BillJun,OrderAgreement.BillJul,OrderAgreement.BillAug,OrderAgreement.BillSep,OrderAgreement.BillOct,OrderAgreement.BillNov,OrderAgreement.BillDec,OrderAgreement.Canceled,OrderAgreement.CanceledDate,OrderAgreement.KeepBilling,OrderAgreement.Terminated,OrderAgreement.DaysBeforeBill,";
					sql += "Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name AS 'CustomerName',Customer.Price AS CustomerPrice,";
					sql += "TemplateAgreement.Number,TemplateAgreement.Name AS 'TemplateAgreementName',TemplateAgreement.Unit,TemplateAgreement.Currency,TemplateAgreement.Price1,TemplateAgreement.Price2,TemplateAgreement.Price3,TemplateAgreement.Price4,TemplateAgreement.Price5,";
					sql += "Vat.Text AS VatText ";
					sql += "FROM OrderAgreement, Customer, TemplateAgreement, Vat  ";
					sql += "WHERE Customer.CustomerID = OrderAgreement.CustomerID AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND TemplateAgreement.VatID = Vat.VatID AND ";
					sql += sqlString;
					cmd2.CommandText = String.Format(sql, Name);

					//open connection
					localConn.Open();
					localSqlReader = cmd2.ExecuteReader();
					// here comes all SQL returned rows!
					if (localSqlReader.HasRows) {
						// Only the first matching row is shown, even if the condition matches
						// several agreements.
						localSqlReader.Read();
						currentOrderAgreement = localSqlReader["OrderAgreementID"].ToString();
						selectedOrderAgreementPriceGroup = localSqlReader["CustomerPrice"].ToString();

						// The three pickers are set in their own try block. A date that fails to
						// convert stops the remaining pickers in this block, but the rest of the
						// load still runs.
						try {
							DateTime dateTemp = Convert.ToDateTime(localSqlReader["OrderDate"].ToString());
							dateTimePickerOrderAgreementOrderDate.Value = dateTemp;
							
							dateTemp = Convert.ToDateTime(localSqlReader["FirstStartDate"].ToString());
							dateTimePickerOrderAgreementStartDate.Value = dateTemp;
							
							dateTemp = Convert.ToDateTime(localSqlReader["BillDate"].ToString());
							dateTimePickerOrderAgreementBillStartDate.Value = dateTemp;
						} catch (Exception) {
						}
						
						textBoxOrderAgreementUnit.Text = localSqlReader["Unit"].ToString();
						textBoxOrderAgreementCurrency.Text = localSqlReader["Currency"].ToString();
						textBoxOrderAgreementVat.Text = localSqlReader["VatText"].ToString();
						textBoxOrderAgreementOrderNumber.Text = localSqlReader["OrderNumber"].ToString();
						comboBoxOrderAgreementCustomerNumber.Text = localSqlReader["CustomerNumber"].ToString();
						comboBoxOrderAgreementOrganisationNumber.Text = localSqlReader["OrganisationNumber"].ToString();
						comboBoxOrderAgreementCustomerName.Text = localSqlReader["CustomerName"].ToString();
						comboBoxOrderAgreementYourReference.Text = localSqlReader["YourReference"].ToString();
						comboBoxOrderAgreementNumber.Text = localSqlReader["Number"].ToString();
						comboBoxOrderAgreementName.Text = localSqlReader["TemplateAgreementName"].ToString();
						comboBoxOrderAgreementAmount.Text = localSqlReader["Amount"].ToString();
						comboBoxOrderAgreementOurReference.Text = localSqlReader["OurReference"].ToString();
						textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, localSqlReader["Price"].ToString(), false, false);
						comboBoxOrderAgreementDiscount.Text = localSqlReader["Discount"].ToString();
						comboBoxOrderAgreementLength.Text = localSqlReader["Length"].ToString();
						comboBoxOrderAgreementBillIntervall.Text = localSqlReader["BillIntervall"].ToString();
						comboBoxOrderAgreementCancelTime.Text = localSqlReader["CancelTime"].ToString();
						
						
						// Bit columns turn into "True" or "False" through ToString, which
						// Convert.ToBoolean accepts. These columns are expected to hold values
						// rather than NULL.
						checkBoxOrderAgreementRenew.Checked = Convert.ToBoolean(localSqlReader["Renew"].ToString());
						checkBoxOrderAgreementUpdatePrice.Checked = Convert.ToBoolean(localSqlReader["UpdatePrice"].ToString());
						textBoxOrderAgreementDescription.Text = localSqlReader["Description"].ToString();
						comboBoxOrderAgreementCampaign.Text = localSqlReader["Campaign"].ToString();
						comboBoxOrderAgreementSupplier.Text = localSqlReader["Supplier"].ToString();
						textBoxOrderAgreementReference.Text = localSqlReader["AgreementReference"].ToString();
						textBoxOrderAgreementOther.Text = localSqlReader["Other"].ToString();
						// StartDate and BillDate are also kept as short-date text. The start text
						// is compared with the start picker further down, and the save step reads
						// BillDate back from the bill-start text box.
						textBoxOrderAgreementStart.Text = Convert.ToDateTime(localSqlReader["StartDate"].ToString()).ToShortDateString();
						textBoxOrderAgreementBillStart.Text = Convert.ToDateTime(localSqlReader["BillDate"].ToString()).ToShortDateString();
						
						checkBoxOrderAgreementJan.Checked = Convert.ToBoolean(localSqlReader["BillJan"].ToString());
						checkBoxOrderAgreementFeb.Checked = Convert.ToBoolean(localSqlReader["BillFeb"].ToString());
						checkBoxOrderAgreementMar.Checked = Convert.ToBoolean(localSqlReader["BillMar"].ToString());
						checkBoxOrderAgreementApr.Checked = Convert.ToBoolean(localSqlReader["BillApr"].ToString());
						checkBoxOrderAgreementMay.Checked = Convert.ToBoolean(localSqlReader["BillMay"].ToString());
						checkBoxOrderAgreementJun.Checked = Convert.ToBoolean(localSqlReader["BillJun"].ToString());
						checkBoxOrderAgreementJul.Checked = Convert.ToBoolean(localSqlReader["BillJul"].ToString());
						checkBoxOrderAgreementAug.Checked = Convert.ToBoolean(localSqlReader["BillAug"].ToString());
						checkBoxOrderAgreementSep.Checked = Convert.ToBoolean(localSqlReader["BillSep"].ToString());
						checkBoxOrderAgreementOct.Checked = Convert.ToBoolean(localSqlReader["BillOct"].ToString());
						checkBoxOrderAgreementNov.Checked = Convert.ToBoolean(localSqlReader["BillNov"].ToString());
						checkBoxOrderAgreementDec.Checked = Convert.ToBoolean(localSqlReader["BillDec"].ToString());
						
						checkBoxOrderAgreementCanceled.Checked = Convert.ToBoolean(localSqlReader["Canceled"].ToString());
						checkBoxOrderAgreementKeepBilling.Checked = Convert.ToBoolean(localSqlReader["KeepBilling"].ToString());
						checkBoxOrderAgreementTerminated.Checked = Convert.ToBoolean(localSqlReader["Terminated"].ToString());
						textBoxOrderAgreementDaysBeforeBill.Text = localSqlReader["DaysBeforeBill"].ToString();
						
						// The template's five price levels are kept for the price logic that runs
						// after the load.
						selectedOrderAgreementPrice1 = localSqlReader["Price1"].ToString();
						selectedOrderAgreementPrice2 = localSqlReader["Price2"].ToString();
						selectedOrderAgreementPrice3 = localSqlReader["Price3"].ToString();
						selectedOrderAgreementPrice4 = localSqlReader["Price4"].ToString();
						selectedOrderAgreementPrice5 = localSqlReader["Price5"].ToString();

						// CanceledDate is converted only for canceled agreements, so a row that is
						// not canceled never has that column converted. Otherwise the picker shows
						// the current time.
						if(checkBoxOrderAgreementCanceled.Checked == boolTemp) {
							dateTimePickerOrderAgreementCanceledDate.Value = Convert.ToDateTime(localSqlReader["CanceledDate"].ToString());
						} else {
							dateTimePickerOrderAgreementCanceledDate.Value = DateTime.Now;
						}
						
						// An OfferID of "-1" means no linked offer. The save step writes "-1" when
						// no offer is chosen.
						if(localSqlReader["OfferID"].ToString() == "-1") {
							UpdateButtonOfferText(buttonOrderAgreementOffer, false);
						} else {
							UpdateButtonOfferText(buttonOrderAgreementOffer, true);
						}
						
						// These run after every control has been filled and while boolChangeText
						// is still false.
						OrderAgreementSaved();
						UpdateAgreementPrice();
						RecalculateOrderAgreementDates();
						
					} else {
						MessageBox.Show("Could not find the selected Agreement", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						buttonOrderAgreementDelete.Enabled = false;
						currentOrderAgreement = "";
						// The normal reset near the end of the method is skipped by this return,
						// so boolChangeText is restored here.
						boolChangeText = true;
						return;
					}
				} catch (SqlException message) {
					SqlExceptionError(message);
					return;
				} finally {
					// Runs on every path, including the two early returns above.
					localConn.Close();
				}
				
				// Once an agreement has an active billing post, its bill start date is locked and
				// the Bills button becomes usable. Otherwise it is the reverse.
				if(OrderAgreementHasBeenBilled(currentOrderAgreement) == boolTemp) {
					dateTimePickerOrderAgreementBillStartDate.Enabled = false;
					buttonOrderAgreementBills.Enabled = true;
				} else {
					dateTimePickerOrderAgreementBillStartDate.Enabled = true;
					buttonOrderAgreementBills.Enabled = false;
				}
				
				// The start picker holds FirstStartDate and the text box holds StartDate. Editing
				// is allowed only while the two are the same day, because both are compared as
				// short-date strings and the time of day is ignored. A new agreement saves both
				// from the same picker, so it starts out editable.
				if(dateTimePickerOrderAgreementStartDate.Value.ToShortDateString() == Convert.ToDateTime(textBoxOrderAgreementStart.Text).ToShortDateString()) {
					dateTimePickerOrderAgreementStartDate.Enabled = true;
				} else {
					dateTimePickerOrderAgreementStartDate.Enabled = false;
				}
				
				UpdateNoteButton("OrderAgreement", currentOrderAgreement, buttonOrderAgreementNote);
				// Change handling is switched back on before the reference combo boxes are
				// refilled.
				boolChangeText = true;
				UpdateOurReferencesIntoComboBox(TabPage.Agreement);
				// Single quotes in the customer number are doubled for the SQL literal, so A'B
				// becomes A''B.
				UpdateYourReferenceIntoComboBox(" Customer.CustomerNumber = '" + comboBoxOrderAgreementCustomerNumber.Text.Replace("'", "''") + "'", comboBoxOrderAgreementYourReference);
				
				// Logged only after a successful load, with the loaded ID.
				InsertLogEntry(SqlTransactionType.Select, "OrderAgreement", currentOrderAgreement);
			}
			
		}
		
		/// <summary>
		/// Returns true when at least one active AgreementPost row references the ID. TOP 1 stops
		/// the query at the first match. A null ID is sent as an empty string, and a SqlException
		/// is reported and gives false.
		/// </summary>
		private bool OrderAgreementHasBeenBilled(string orderAgreementID) {
			SqlConnection localConn = new SqlConnection();
			bool boolTemp = false;
			localConn = ConnectToDatabase(databaseConnection2);

			try {
				SqlCommand cmd2 = new SqlCommand();
				SqlDataReader localSqlReader;
				cmd2.Connection = localConn;
				cmd2.CommandType = CommandType.Text;
				string sql;

				sql = "";
				sql += "SELECT TOP 1 AgreementPost.AgreementPostID ";
				sql += "FROM AgreementPost  ";
				sql += "WHERE AgreementPost.OrderAgreementID = @OrderAgreementID AND AgreementPost.Active = 'True'";
				// The ID is bound as a parameter rather than concatenated into the text.
				cmd2.CommandText = String.Format(sql, Name);
				cmd2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID ?? "");
				
				//open connection
				localConn.Open();
				localSqlReader = cmd2.ExecuteReader();
				if (localSqlReader.HasRows) {
					localSqlReader.Read();
					localSqlReader["AgreementPostID"].ToString();
					boolTemp = true;
				} else {
					boolTemp = false;
				}
			} catch (SqlException message) {
				SqlExceptionError(message);
				return false;
			} finally {
				localConn.Close();
			}
			return boolTemp;
		}

		void listViewOrderAgreement_ItemActivate(object sender, EventArgs e)
		{
			// ProcessStart and ProcessStop bracket the load so that the busy state lasts the whole
			// selection.
			ProcessStart();
			SelectOrderAgreement(listViewOrderAgreement);
			ProcessStop();
		}
		
		/// <summary>
		/// Returns false only when all twelve month boxes are unchecked. A single ticked month is
		/// enough for true.
		/// </summary>
		private bool CheckBillMonths()
		{
			//checks if January to December are all left 'unchecked'
			if (
				!checkBoxOrderAgreementJan.Checked &&
				!checkBoxOrderAgreementFeb.Checked &&
				!checkBoxOrderAgreementMar.Checked &&
				!checkBoxOrderAgreementApr.Checked &&
				!checkBoxOrderAgreementMay.Checked &&
				!checkBoxOrderAgreementJun.Checked &&
				!checkBoxOrderAgreementJul.Checked &&
				!checkBoxOrderAgreementAug.Checked &&
				!checkBoxOrderAgreementSep.Checked &&
				!checkBoxOrderAgreementOct.Checked &&
				!checkBoxOrderAgreementNov.Checked &&
				!checkBoxOrderAgreementDec.Checked
			) {
				return false;
			} else {
				return true;
			}
			
		}
		
	}
	
}
