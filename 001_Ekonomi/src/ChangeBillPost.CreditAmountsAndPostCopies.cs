/*
 * Reads and copies a bill's posts and loads form-wide settings from SQL Server, for the bill-post
 * editing form. GetCreditBillAmount runs three queries (agreement, service and fee posts) and adds
 * them into one VAT, net, gross or line-count figure for a credit bill.
 * UpdateCurrenciesFromDatabase and LoadDatabaseSettings fill the shared fields (the currency
 * array, price groups, number ranges and reminder options) that other parts of the form read.
 * CountRowsInTable counts rows from caller-built conditions. CopyAgreementPostToBill and
 * CopyServicePostToBill duplicate one matching post onto another bill. Every method opens its own
 * connection through ConnectToDatabase(databaseConnection2) and closes it in finally blocks, so no
 * connection is held between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;

using System.DirectoryServices;
using System.Management;

using ZXing;

namespace Ekonomi
{
	public partial class ChangeBillPost : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its UserName is written as UserCreated and UserModified on every post the copy methods
		/// insert; an empty string is used if the name is null.
		/// </summary>
		private Users2 loggedInUser;
		/// <summary>
		/// Cache of active currencies, rebuilt by UpdateCurrenciesFromDatabase. Its length equals
		/// the active-currency count at the last reload, and it stays null or empty until one
		/// succeeds.
		/// </summary>
		public Currencies[] currency;
		/// <summary>
		/// Always holds exactly five entries after LoadDatabaseSettings completes, one per
		/// PriceGroupName1..5 column, and the first name is never left blank.
		/// </summary>
		private PriceGroup[] priceGroup;

		/// <summary>
		/// Connection settings passed to ConnectToDatabase by every database method in this class.
		/// </summary>
		private DatabaseConnections databaseConnection2;

		/// <summary>
		/// Each minimum/increment pair below comes straight from the active Settings row, or is 1/1
		/// when there is no such row.
		/// </summary>
		private long minimumOrderNumber;
		private bool separateOrderNumber;
		private Int32 increamentOrderNumber;
		private long minimumTicketNumber;
		private Int32 increamentTicketNumber;
		private long minimumAgreementNumber;
		private Int32 increamentAgreementNumber;
		private long minimumCustomerNumber;
		private Int32 increamentCustomerNumber;
		private Boolean generateCustomerNumber;
		private long minimumFeeNumber;
		private Int32 increamentFeeNumber;
		private long minimumBillNumber;
		private Int32 increamentBillNumber;
		private long minimumCreditBillNumber;
		private Int32 increamentCreditBillNumber;
		/// <summary>
		/// Bill reminder options, also loaded by LoadDatabaseSettings; they keep their previous
		/// values if that load fails with a SqlException.
		/// </summary>
		private Int16 maxBillRemind;
		private Int16 feeBillRemind;
		private Boolean maxOneBillRemind;
		private Boolean boolRebillRees;
		private Boolean boolUpdateFeeDescription;
		private String strUpdateFeeDescription;

		/// <summary>
		/// File storage options copied from Settings; the no-row branch of LoadDatabaseSettings
		/// leaves these four unchanged.
		/// </summary>
		public int noteFileOption;
		public string noteFileFolder;
		public int customerFileOption;
		public string customerFileFolder;

		/// <summary>
		/// Sums a credit bill's agreement, service and fee posts in that order, adding to the same
		/// four running totals. The bill is found by creditBillID when one is given, and otherwise
		/// by its BillNumber. Any other type value returns 0.
		/// </summary>
		double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
		{
			/*
			 * Credit BillModel. Type gives us the return value
			 * 1 - Vat
			 * 2 - Net
			 * 3 - Sum (with Vat)
			 * 4 - No of posts
			 * 
			 */

			if ((creditBillID.Trim() == "") && (number.Trim() == ""))
				return 0;

			// dR is used for the agreement query only; the service and fee queries get their own
			// readers.
			SqlDataReader dR;
			SqlConnection cnDB;
			// billSum, billNet, billVat and billLines are shared by all three query blocks and
			// only grow; postSum, postNet and postVat are scratch values for one row.
			double billSum, billNet, billVat, billLines;
			double postSum, postNet, postVat;

			billNet = 0;
			billVat = 0;
			billSum = 0;
			billLines = 0;

			// The same connection object is opened and closed by each of the three blocks, so
			// every finally must close it before the next Open.
			cnDB = new SqlConnection();
			cnDB = ConnectToDatabase(databaseConnection2);

			// The parameter currency shadows the currency field. Its original value is kept here
			// because currency is then reused as the SQL fragment that adds the currency filter.
			string currencyValue = currency;
			if (currency != "")
				currency = " AND CreditBill.Currency = @currency";

			try
			{
				// Agreement

				SqlCommand cmDB3 = new SqlCommand();
				cmDB3.Connection = cnDB;
				cmDB3.CommandType = CommandType.Text;

				string strSQL3 = "";

				strSQL3 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// With an ID the posts are joined to the credit bill by ID alone, and the currency
				// filter is not applied. Only the bill-number path joins CreditBill and appends
				// it.
				if (creditBillID != "")
				{
					strSQL3 = strSQL3 + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
				}
				else
				{
					strSQL3 = strSQL3 + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
				}
				// The SQL text holds no braces, so Format returns it as written and this.Name is
				// not inserted.
				cmDB3.CommandText = String.Format(strSQL3, this.Name);
				// All three parameters are bound whichever branch built the text, so both query
				// forms share the same setup.
				cmDB3.Parameters.AddWithValue("@creditBillID", creditBillID);
				cmDB3.Parameters.AddWithValue("@number", number ?? "");
				cmDB3.Parameters.AddWithValue("@currency", currencyValue ?? "");

				cnDB.Open();

				dR = cmDB3.ExecuteReader();

				// No matching rows leaves the totals at zero and moves on to the service posts.
				if (dR.HasRows)
				{
					while (dR.Read())
					{
						Int16 billIntervallDays;
						DateTime tempDate;
						tempDate = new DateTime();

						billIntervallDays = Convert.ToInt16(dR["BillIntervallDays"].ToString());
						// The net amount of an agreement post comes from CalculateAgreementPrice,
						// which is given the row's price, amount, discount, interval and interval
						// days. VAT is then applied the same way as for the other post kinds.
						postNet = CalculateAgreementPrice(Convert.ToDouble(dR["Price"].ToString()), Convert.ToDouble(dR["Amount"].ToString()), Convert.ToDouble(dR["Discount"].ToString()), Convert.ToDouble(dR["BillIntervall"].ToString()), Convert.ToDouble(dR["BillIntervallDays"].ToString()));

						billNet = billNet + postNet;
						billSum = (Convert.ToDouble(dR["VatPercent"].ToString()) + 100) / 100 * postNet + billSum;
						billVat = Convert.ToDouble(dR["VatPercent"].ToString()) * postNet / 100 + billVat;
						billLines = billLines + 1;
					}
				}
			}

			catch (SqlException er)
			{
				// Return 0.
				SqlExceptionError(er);
				// A database error in any block returns 0 at once and discards the totals built so
				// far, so callers cannot tell a failure from an empty bill.
				return 0;
			}

			finally
			{
				cnDB.Close();
			}

			// Service posts add to the agreement totals that are already accumulated.
			try
			{
				// Service

				SqlCommand cmDB2 = new SqlCommand();
				cmDB2.Connection = cnDB;
				cmDB2.CommandType = CommandType.Text;

				string strSQL2 = "";

				strSQL2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
				{
					strSQL2 = strSQL2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
				}
				else
				{
					strSQL2 = strSQL2 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
				}
				cmDB2.CommandText = String.Format(strSQL2, this.Name);
				cmDB2.Parameters.AddWithValue("@creditBillID", creditBillID);
				cmDB2.Parameters.AddWithValue("@number", number ?? "");
				cmDB2.Parameters.AddWithValue("@currency", currencyValue ?? "");

				cnDB.Open();

				SqlDataReader dR2 = cmDB2.ExecuteReader();

				if (dR2.HasRows)
				{
					while (dR2.Read())
					{
						// Worked case: Price 100 and Amount 2 give postSum 200. Discount 10 then
						// gives postNet (100 - 10) / 100 * 200 = 180. With VatPercent 25, billSum
						// grows by 225 and billVat by 45.
						postSum = Convert.ToDouble(dR2["Price"].ToString()) * Convert.ToDouble(dR2["Amount"].ToString());
						postNet = ((100 - Convert.ToDouble(dR2["Discount"].ToString())) / 100) * postSum;
						billNet = billNet + postNet;
						billSum = (Convert.ToDouble(dR2["VatPercent"].ToString()) + 100) / 100 * postNet + billSum;
						billVat = Convert.ToDouble(dR2["VatPercent"].ToString()) * postNet / 100 + billVat;
						billLines = billLines + 1;
					}
				}
			}

			catch (SqlException er)
			{
				SqlExceptionError(er);
				return 0;
			}

			finally
			{
				cnDB.Close();
			}

			// Fee posts have no amount or discount: their Price is taken as the net amount.
			try
			{
				//Fees

				SqlCommand cmDB = new SqlCommand();
				cmDB.Connection = cnDB;
				cmDB.CommandType = CommandType.Text;

				string strSQL = "";

				strSQL = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
				{
					strSQL = strSQL + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
				}
				else
				{
					strSQL = strSQL + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
				}
				cmDB.CommandText = String.Format(strSQL, this.Name);
				cmDB.Parameters.AddWithValue("@creditBillID", creditBillID);
				cmDB.Parameters.AddWithValue("@number", number ?? "");
				cmDB.Parameters.AddWithValue("@currency", currencyValue ?? "");

				cnDB.Open();

				SqlDataReader dR3 = cmDB.ExecuteReader();

				if (dR3.HasRows)
				{
					while (dR3.Read())
					{
						// Price 50 with VatPercent 25 adds 50 to net, 62.5 to gross and 12.5 to
						// VAT.
						postNet = Convert.ToDouble(dR3["Price"].ToString());
						billNet = billNet + postNet;
						billSum = (Convert.ToDouble(dR3["VatPercent"].ToString()) + 100) / 100 * postNet + billSum;
						billVat = Convert.ToDouble(dR3["VatPercent"].ToString()) * postNet / 100 + billVat;
						billLines = billLines + 1;
					}
				}
			}

			catch (SqlException er)
			{
				SqlExceptionError(er);
				return 0;
			}

			finally
			{
				cnDB.Close();
			}

			// billLines counts rows from all three queries, so type 4 returns the total number of
			// posts on the credit bill.
			if (type == 1)
				return billVat;
			else if (type == 2)
				return billNet;
			else if (type == 3)
				return billSum;
			else if (type == 4)
				return billLines;

			return 0;
		}

		/// <summary>
		/// Same as the four-argument overload with an empty currency, which means no currency
		/// filter.
		/// </summary>
		double GetCreditBillAmount(string creditBillID, string number, Int16 type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Rebuilds the currency array from the active Currency rows. When the array already holds
		/// entries, it first checks whether any currency changed recently and skips the reload if
		/// none did.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection cnDB = new SqlConnection();

			cnDB = ConnectToDatabase(databaseConnection2);

			// An empty or null array always triggers a full reload, so the first call after
			// startup never skips.
			if (currency != null && currency.Length > 0)
			{
				// Only update if some data is updated
				try
				{

					SqlCommand cmDB0 = new SqlCommand(); cmDB0.Connection = cnDB;
					cmDB0.CommandType = CommandType.Text;

					String strSQL0 = "";

					DateTime checkTime = DateTime.Now;
					// The recent-change window is eight hours: a call at 14:00 looks for rows with
					// DateModified later than 06:00 that day.
					checkTime = checkTime.AddHours(-8);
					// The cut-off is placed into the text as a quoted literal formatted by
					// ConvertToSqlDateTime, not as a parameter.
					strSQL0 = "SELECT TOP 1 " +
						"CurrencyID " +
						"FROM Currency WHERE " +
						"DateModified > '" + ConvertToSqlDateTime(checkTime) + "' ";

					cmDB0.CommandText = String.Format(strSQL0, this.Name);

					cnDB.Open();

					SqlDataReader dR0 = cmDB0.ExecuteReader();

					int noCurrencies = 0;

					// One changed row is enough to go on to the reload. With none, the method
					// returns and the cached array stays as it is.
					if (dR0.HasRows)
					{
						dR0.Read();
					}
					else
					{
						cnDB.Close();
						return;
					}
				}

				catch (SqlException er)
				{
					// If the change check itself fails, the method returns and keeps the cached
					// array.
					SqlExceptionError(er);
					return;
				}

				finally
				{
					cnDB.Close();
				}
			}

			// The array is sized from a separate COUNT of active rows taken before the data query
			// reads them.
			int noCurrenciesA = 0;

			try
			{
				SqlCommand cmDB2 = new SqlCommand();
				cmDB2.Connection = cnDB;
				cmDB2.CommandType = CommandType.Text;

				String strSQL2 = "";

				strSQL2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

				cmDB2.CommandText = String.Format(strSQL2, this.Name);

				cnDB.Open();

				SqlDataReader dR = cmDB2.ExecuteReader();
				if (dR.HasRows)
				{
					dR.Read();
					noCurrenciesA = Convert.ToInt32(dR["COUNT"].ToString());
				}
				else
				{
					noCurrenciesA = 0;
				}
			}

			catch (SqlException er)
			{
				SqlExceptionError(er);
				return;
			}

			finally
			{
				cnDB.Close();
			}

			try
			{
				// The old array is dropped before the new one is allocated, and it is not restored
				// if the later query fails.
				currency = null;
			}
			catch (Exception er) { }

			currency = new Currencies[noCurrenciesA];

			// Every slot gets a default Currencies object first, so slots that the data query does
			// not fill are never null.
			int t = 0;
			for (; t < currency.Length; t++)
			{
				currency[t] = new Currencies();
			}

			if (currency.Length > 0)
			{
				try
				{
					SqlCommand cmDB = new SqlCommand();
					cmDB.Connection = cnDB;
					cmDB.CommandType = CommandType.Text;

					String strSQL = "";

					strSQL = "SELECT " +
						"International," +
						"Name," +
						"Abbreviation," +
						"Suffix," +
						"Decimals," +
						"Round," +
						"RoundUp," +
						"RoundDown," +
						"DefaultCurrency," +
						"Divider," +
						"StringDivider," +
						"UseInternational," +
						"UseAbbreviation," +
						"Ignore,Redebit " +
						"FROM Currency WHERE " +
						"Active = 'True'";

					cmDB.CommandText = String.Format(strSQL, this.Name);

					cnDB.Open();

					SqlDataReader dR = cmDB.ExecuteReader();

					int counter = 0;

					if (dR.HasRows)
					{
						// The counter check stops writes past the array if more active rows exist
						// now than when they were counted. With fewer rows, the last slots keep
						// their default values.
						while (dR.Read() && counter < currency.Length)
						{
							currency[counter].International = dR["International"].ToString();
							currency[counter].Name = dR["Name"].ToString();
							currency[counter].Abbreviation = dR["Abbreviation"].ToString();
							// Flag and number columns are converted from their string form. Only
							// SqlException is caught here, so a value that fails to convert
							// propagates out of the method.
							currency[counter].Suffix = Convert.ToBoolean(dR["Suffix"].ToString());
							currency[counter].Decimals = Convert.ToInt16(dR["Decimals"].ToString());
							currency[counter].Round = Convert.ToDouble(dR["Round"].ToString());
							currency[counter].Divider = Convert.ToBoolean(dR["Divider"].ToString());
							currency[counter].StringDivider = dR["StringDivider"].ToString();
							currency[counter].UseInternational = Convert.ToBoolean(dR["UseInternational"].ToString());
							currency[counter].UseAbbreviation = Convert.ToBoolean(dR["UseAbbreviation"].ToString());
							currency[counter].Ignore = Convert.ToDouble(dR["Ignore"].ToString());
							currency[counter].Redebit = Convert.ToDouble(dR["Redebit"].ToString());
							currency[counter].RoundUp = Convert.ToBoolean(dR["RoundUp"].ToString());
							currency[counter].RoundDown = Convert.ToBoolean(dR["RoundDown"].ToString());
							currency[counter].Default = Convert.ToBoolean(dR["DefaultCurrency"].ToString());

							counter++;
						}
					}
				}

				catch (SqlException er)
				{
					// A failed data query leaves an array of the counted size holding default
					// Currencies objects.
					SqlExceptionError(er);
					// Do nothing
				}

				finally
				{
					cnDB.Close();
				}
			}
		}

		/// <summary>
		/// Loads numbering, price-group, reminder and file options from the first active Settings
		/// row, and falls back to fixed defaults when there is none.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection cnDB = new SqlConnection();
			SqlDataReader dR;

			cnDB = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand cmDB = new SqlCommand();
				cmDB.Connection = cnDB;
				cmDB.CommandType = CommandType.Text;

				String strSQL = "";

				// TOP 1 without ORDER BY: if several Settings rows are active, which one is read
				// is not fixed by the query.
				strSQL = "SELECT TOP 1 " +
					"CustomerNumberMin," +
					"CustomerNumberIncrement," +
					"CustomerNumberGenerate," +
					"TicketNumberMin," +
					"TicketNumberIncrement," +
					"PriceGroupName1," +
					"PriceGroupName2," +
					"PriceGroupName3," +
					"PriceGroupName4," +
					"PriceGroupName5," +
					"OrderNumberMin," +
					"OrderNumberIncrement," +
					"OrderNumberUseSeparate," +
					"OrderAgreementNumberMin," +
					"OrderAgreementNumberIncrement," +
					"OrderFeeNumberMin," +
					"OrderFeeNumberIncrement," +

					"BillNumberMin," +
					"BillNumberIncrement," +
					"CreditBillNumberMin," +
					"CreditBillNumberIncrement," +

					"BillRemindMax," +
					"BillRemindFee," +
					"BillRemindMaxOneFee," +
					"BillRemindRebill," +
					"BillRemindUpdate," +
					"BillRemindUpdateDescription," +
				
					"NoteFileOption, " +
					"NoteFileFolder, " +
					"CustomerFileOption, " +
					"CustomerFileFolder " +

					"FROM Settings WHERE Active = 'True'";

				cmDB.CommandText = String.Format(strSQL, this.Name);

				cnDB.Open();

				dR = cmDB.ExecuteReader();

				if (dR.HasRows)
				{
					dR.Read();
					minimumCustomerNumber = Convert.ToInt64(dR["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(dR["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(dR["CustomerNumberGenerate"].ToString());
					minimumTicketNumber = Convert.ToInt64(dR["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(dR["TicketNumberIncrement"].ToString());

					// Both branches build a fresh five-entry priceGroup, so the array has the same
					// shape whether or not a Settings row exists.
					if (priceGroup != null)
					{
						try
						{
							priceGroup = null;
						}
						catch (Exception er) { }
					}

					priceGroup = new PriceGroup[5];
					for (int i = 0; i < priceGroup.Length; i++)
					{
						priceGroup[i] = new PriceGroup();
					}

					priceGroup[0].Name = dR["PriceGroupName1"].ToString();
					priceGroup[1].Name = dR["PriceGroupName2"].ToString();
					priceGroup[2].Name = dR["PriceGroupName3"].ToString();
					priceGroup[3].Name = dR["PriceGroupName4"].ToString();
					priceGroup[4].Name = dR["PriceGroupName5"].ToString();

					// Only the first price group gets the fallback name "1"; the other four may
					// stay blank.
					if (priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}

					minimumOrderNumber = Convert.ToInt64(dR["OrderNumberMin"].ToString());
					increamentOrderNumber = Convert.ToInt32(dR["OrderNumberIncrement"].ToString());
					separateOrderNumber = Convert.ToBoolean(dR["OrderNumberUseSeparate"].ToString());
					minimumAgreementNumber = Convert.ToInt64(dR["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = Convert.ToInt32(dR["OrderAgreementNumberIncrement"].ToString());
					minimumFeeNumber = Convert.ToInt64(dR["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = Convert.ToInt32(dR["OrderFeeNumberIncrement"].ToString());

					minimumBillNumber = Convert.ToInt64(dR["BillNumberMin"].ToString());
					increamentBillNumber = Convert.ToInt32(dR["BillNumberIncrement"].ToString());
					minimumCreditBillNumber = Convert.ToInt64(dR["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = Convert.ToInt32(dR["CreditBillNumberIncrement"].ToString());

					// The reminder columns are read as Int32 and then cast to Int16 for the
					// fields.
					maxBillRemind = (Int16)Convert.ToInt32(dR["BillRemindMax"].ToString());
					feeBillRemind = (Int16)Convert.ToInt32(dR["BillRemindFee"].ToString());
					maxOneBillRemind = Convert.ToBoolean(dR["BillRemindMaxOneFee"].ToString());
					boolRebillRees = Convert.ToBoolean(dR["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = Convert.ToBoolean(dR["BillRemindUpdate"].ToString());
					// The null check is followed by an unconditional assignment, so the field
					// always ends up holding the column's string form.
					if (strUpdateFeeDescription == null)
					{
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = dR["BillRemindUpdateDescription"].ToString();

					// The file options are read with Convert.ToInt16 and stored in int fields.
					noteFileOption = Convert.ToInt16(dR["NoteFileOption"].ToString());
					noteFileFolder = dR["NoteFileFolder"].ToString();
					customerFileOption = Convert.ToInt16(dR["CustomerFileOption"].ToString());
					customerFileFolder = dR["CustomerFileFolder"].ToString();
				}
				else
				{
					// With no active Settings row, every number series starts at 1 and steps by 1,
					// separate order numbers are switched on, and reminders are limited to one.
					minimumCustomerNumber = 1;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					minimumTicketNumber = 1;
					increamentTicketNumber = 1;

					if (priceGroup != null)
					{
						try
						{
							priceGroup = null;
						}
						catch (Exception er) { }
					}

					priceGroup = new PriceGroup[5];
					for (int i = 0; i < priceGroup.Length; i++)
					{
						priceGroup[i] = new PriceGroup();
					}

					priceGroup[0].Name = "1";
					priceGroup[1].Name = "";
					priceGroup[2].Name = "";
					priceGroup[3].Name = "";
					priceGroup[4].Name = "";
					minimumOrderNumber = 1;
					increamentOrderNumber = 1;
					separateOrderNumber = true;
					minimumAgreementNumber = 1;
					increamentAgreementNumber = 1;
					minimumFeeNumber = 1;
					increamentFeeNumber = 1;

					minimumBillNumber = 1;
					increamentBillNumber = 1;
					minimumCreditBillNumber = 1;
					increamentCreditBillNumber = 1;

					maxBillRemind = 1;
					feeBillRemind = 1;
					maxOneBillRemind = false;
					boolRebillRees = false;
					boolUpdateFeeDescription = false;
					if (strUpdateFeeDescription == null)
					{
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = "";
				}
			}

			catch (SqlException er)
			{
				// After a database error the fields keep whatever values they held before the
				// call; nothing falls back to defaults.
				SqlExceptionError(er);
			}

			finally
			{
				cnDB.Close();
			}
		}

		/// <summary>
		/// Returns the number of rows in table that match conditions, or -1 when the query fails or
		/// returns no row.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			SqlCommand cmDB;
			SqlConnection cnDB;

			string strSQL;

			long returnValue = -1;

			cnDB = new SqlConnection();
			cnDB = ConnectToDatabase(databaseConnection2);

			try
			{
				cmDB = new SqlCommand();
				cmDB.Connection = cnDB;
				cmDB.CommandType = CommandType.Text;

				strSQL = "";

				// The counted column is always the table name followed by "ID": table "Bill"
				// counts Bill.BillID. Conditions are placed directly after WHERE, so the caller
				// must pass a non-empty SQL condition with any quoting already in it.
				strSQL = "SELECT " +
					" COUNT (" + table + "." + table + "ID) AS " + "'COUNT' " +
					"FROM " + table + " WHERE " +
					conditions;
					cmDB.CommandText = String.Format(strSQL, this.Name);

				cnDB.Open();

				SqlDataReader dR = cmDB.ExecuteReader();

				if (dR.HasRows)
				{
					dR.Read();
					// The count is read with Convert.ToInt32 and then widened to the long return
					// value.
					returnValue = Convert.ToInt32(dR["COUNT"].ToString());
				}
			}

			catch (SqlException er)
			{
				SqlExceptionError(er);
				return -1;
			}

			finally
			{
				cnDB.Close();
			}

			return returnValue;
		}

		/// <summary>
		/// Copies the first active agreement post that matches searchString onto the bill newBillID
		/// as a new active post. The copy gets a fresh post number, the current time and the
		/// logged-in user; everything else is taken from the source row.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection cnDB;
			cnDB = new SqlConnection();

			cnDB = ConnectToDatabase(databaseConnection2);

			string post_orderAgreementID = "";
			string post_templateAgreementID = "";
			string post_amount = "";
			string post_price = "";
			string post_discount = "";
			string post_vatText = "";
			string post_vatPercent = "";
			string post_length = "";
			string post_billIntervall = "";
			string post_billIntervallDays = "";
			string post_description = "";
			string post_startDate = "";
			string post_billDate = "";

			string post_number = "";
			// The post number is fetched before the source row is read, so it is requested even
			// when no row matches.
			post_number = this.GetNewPostNumber();

			try
			{
				SqlCommand cmDB = new SqlCommand();
				cmDB.Connection = cnDB;
				cmDB.CommandType = CommandType.Text;

				String strSQL = "";

				// searchString is appended straight after the Active test, so it must start with
				// its own connector, such as " AND ...".
				strSQL = "SELECT " +
					"AgreementPost.OrderAgreementID," +
					"AgreementPost.TemplateAgreementID," +
					"AgreementPost.Amount," +
					"AgreementPost.Price," +
					"AgreementPost.Discount," +
					"AgreementPost.Length," +
					"AgreementPost.BillIntervall," +
					"AgreementPost.BillIntervallDays," +
					"AgreementPost.Description," +
					"AgreementPost.StartDate," +
					"AgreementPost.BillDate," +
					"AgreementPost.VatPercent," +
					"AgreementPost.VatText " +
					"FROM AgreementPost WHERE " +
					"AgreementPost.Active = 'True'" +
					searchString;

				cmDB.CommandText = String.Format(strSQL, this.Name);

				cnDB.Open();

				SqlDataReader dR = cmDB.ExecuteReader();

				// Only the first matching row is read, even if the search matches several posts.
				if (dR.HasRows)
				{
					dR.Read();

					post_orderAgreementID = dR["OrderAgreementID"].ToString();
					post_templateAgreementID = dR["TemplateAgreementID"].ToString();
					post_amount = dR["Amount"].ToString();
					post_price = dR["Price"].ToString();
					post_discount = dR["Discount"].ToString();
					post_vatText = dR["VatText"].ToString();
					post_vatPercent = dR["VatPercent"].ToString();
					post_length = dR["Length"].ToString();
					post_billIntervall = dR["BillIntervall"].ToString();
					post_billIntervallDays = dR["BillIntervallDays"].ToString();
					post_description = dR["Description"].ToString();
					post_startDate = dR["StartDate"].ToString();
					post_billDate = dR["BillDate"].ToString();
				}
				else
				{
					// When nothing matches, the method returns without inserting and without
					// telling the caller.
					return;
				}
			}

			catch (SqlException er)
			{
				SqlExceptionError(er);
				return;
			}

			finally
			{
				cnDB.Close();
			}

			DateTime now = DateTime.Now;

			try
			{
				SqlCommand cmDB = new SqlCommand();
				cmDB.Connection = cnDB;
				cmDB.CommandType = CommandType.Text;

				String strSQL = "";

				strSQL = "INSERT INTO [AgreementPost] " +
				"([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
				"VALUES(" +
				"'True', @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

				cmDB.CommandText = String.Format(strSQL, this.Name);
				cmDB.Parameters.AddWithValue("@billID", newBillID ?? "");
				cmDB.Parameters.AddWithValue("@orderAgreementID", post_orderAgreementID);
				cmDB.Parameters.AddWithValue("@templateAgreementID", post_templateAgreementID);
				cmDB.Parameters.AddWithValue("@number", post_number ?? "");
				// Numeric fields travel as text. Replacing the comma gives a dot decimal, so a
				// value read as "12,5" under a comma-decimal culture is sent as "12.5".
				cmDB.Parameters.AddWithValue("@amount", post_amount.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@price", post_price.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@discount", post_discount.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@vatText", post_vatText);
				cmDB.Parameters.AddWithValue("@vatPercent", post_vatPercent.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@length", post_length.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@billIntervall", post_billIntervall.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@billIntervallDays", post_billIntervallDays.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@description", post_description);
				// Dates are sent as the reader's string form of the source columns, not
				// reformatted.
				cmDB.Parameters.AddWithValue("@startDate", post_startDate);
				cmDB.Parameters.AddWithValue("@billDate", post_billDate);
				// Created and modified get the same timestamp, captured once before the insert.
				cmDB.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now));
				cmDB.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
				cmDB.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
				cmDB.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

				cnDB.Open();

				// The insert is executed through ExecuteReader; no rows are read back and no new
				// ID is returned.
				SqlDataReader dR = cmDB.ExecuteReader();
			}

			catch (SqlException er)
			{
				// An insert failure is reported through SqlExceptionError only; the caller gets no
				// result to check.
				SqlExceptionError(er);
				// Do nothing.
			}

			finally
			{
				cnDB.Close();
			}
		}

		/// <summary>
		/// Copies the first active service post that matches searchString onto newBillID, in the
		/// same way as CopyAgreementPostToBill. Service posts have no length, interval or start
		/// date, so only amount, price, discount, VAT, description and bill date are carried over.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection cnDB;
			cnDB = new SqlConnection();

			cnDB = ConnectToDatabase(databaseConnection2);

			string post_orderServiceID = "";
			string post_templateServiceID = "";
			string post_amount = "";
			string post_price = "";
			string post_discount = "";
			string post_vatText = "";
			string post_vatPercent = "";
			string post_description = "";

			string post_number = "";
			// As with agreement posts, the new number is taken before it is known whether any
			// source row exists.
			post_number = this.GetNewPostNumber();

			string post_billDate = "";

			try
			{
				SqlCommand cmDB = new SqlCommand();
				cmDB.Connection = cnDB;
				cmDB.CommandType = CommandType.Text;

				String strSQL = "";

				// searchString must begin with " AND" or a similar connector, because it follows
				// the Active test directly.
				strSQL = "SELECT " +
					"ServicePost.OrderServiceID," +
					"ServicePost.TemplateServiceID," +
					"ServicePost.Amount," +
					"ServicePost.Price," +
					"ServicePost.Discount," +
					"ServicePost.Description," +
					"ServicePost.BillDate," +
					"ServicePost.VatPercent," +
					"ServicePost.VatText " +
					"FROM ServicePost WHERE " +
					"ServicePost.Active = 'True'" +
					searchString;

				cmDB.CommandText = String.Format(strSQL, this.Name);

				cnDB.Open();

				SqlDataReader dR = cmDB.ExecuteReader();

				if (dR.HasRows)
				{
					dR.Read();

					post_orderServiceID = dR["OrderServiceID"].ToString();
					post_templateServiceID = dR["TemplateServiceID"].ToString();
					post_amount = dR["Amount"].ToString();
					post_price = dR["Price"].ToString();
					post_discount = dR["Discount"].ToString();
					post_vatText = dR["VatText"].ToString();
					post_vatPercent = dR["VatPercent"].ToString();
					post_description = dR["Description"].ToString();
					post_billDate = dR["BillDate"].ToString();
				}
				else
				{
					// No matching service post means nothing is inserted and nothing is reported.
					return;
				}
			}

			catch (SqlException er)
			{
				SqlExceptionError(er);
				return;
			}

			finally
			{
				cnDB.Close();
			}

			DateTime now = DateTime.Now;

			try
			{
				SqlCommand cmDB = new SqlCommand();
				cmDB.Connection = cnDB;
				cmDB.CommandType = CommandType.Text;

				String strSQL = "";

				strSQL = "INSERT INTO [ServicePost] " +
				"([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
				"VALUES(" +
				"'True', @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

				cmDB.CommandText = String.Format(strSQL, this.Name);
				cmDB.Parameters.AddWithValue("@billID", newBillID ?? "");
				cmDB.Parameters.AddWithValue("@orderServiceID", post_orderServiceID);
				cmDB.Parameters.AddWithValue("@templateServiceID", post_templateServiceID);
				cmDB.Parameters.AddWithValue("@number", post_number ?? "");
				// The same comma-to-dot step as the agreement copy, applied to amount, price,
				// discount and VAT percent.
				cmDB.Parameters.AddWithValue("@amount", post_amount.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@price", post_price.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@discount", post_discount.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@vatText", post_vatText);
				cmDB.Parameters.AddWithValue("@vatPercent", post_vatPercent.Replace(",", "."));
				cmDB.Parameters.AddWithValue("@description", post_description);
				cmDB.Parameters.AddWithValue("@billDate", post_billDate);
				cmDB.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now));
				cmDB.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
				cmDB.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
				cmDB.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

				cnDB.Open();

				// No output is read from the insert; errors go only to SqlExceptionError below.
				SqlDataReader dR = cmDB.ExecuteReader();
			}

			catch (SqlException er)
			{
				SqlExceptionError(er);
				// Do nothing.
			}

			finally
			{
				cnDB.Close();
			}
		}
	}
}
