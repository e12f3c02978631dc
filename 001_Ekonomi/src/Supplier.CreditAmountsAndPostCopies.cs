/*
 * Works out credit bill totals, refreshes the cached currency list, loads numbering and reminder
 * settings, counts table rows and copies single agreement or service posts onto a new bill, all
 * against the database reached through ConnectToDatabase(databaseConnection2). Each method gets
 * one SqlConnection, opens it just before each query and closes it in a finally block, so the same
 * object can be opened again for the next query in that method. Every SqlException goes to
 * SqlExceptionError, and the method then either returns a fallback value or leaves the fields it
 * would have set unchanged. The fields below hold that shared state: currency and priceGroup are
 * rebuilt wholesale, the numbering fields are overwritten from Settings, and loggedInUser supplies
 * the user name stamped on copied posts.
 */
namespace Ekonomi
{
	using BarcodeLib;
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing.Imaging;
	using System.IO.Compression;
	using System.Management;
	using System.Net.Mail;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;
	using System.Security.Cryptography;

	public partial class Supplier : Form
	{
		/// <summary>
		/// Its UserName is written as UserCreated and UserModified by both copy methods, so it must
		/// be set before they run; a null here makes them throw before the insert.
		/// </summary>
		private Supplier.Users2 loggedInUser;
		/// <summary>
		/// The currency cache that UpdateCurrenciesFromDatabase replaces; when it is null or empty
		/// the next update always reloads every active currency.
		/// </summary>
		public Supplier.Currencies[] currency;
		/// <summary>
		/// After LoadDatabaseSettings runs without a SQL error this always holds exactly five
		/// groups, and the first one never has a blank name.
		/// </summary>
		private Supplier.PriceGroup[] priceGroup;
		private Supplier.DatabaseConnections databaseConnection2;
		/// <summary>
		/// Each number series is a minimum and an increment read from the active Settings row; with
		/// no such row every minimum and every increment becomes 1.
		/// </summary>
		private long minimumOrderNumber;
		private bool separateOrderNumber;
		private int increamentOrderNumber;
		private long minimumTicketNumber;
		private int increamentTicketNumber;
		private long minimumAgreementNumber;
		private int increamentAgreementNumber;
		private long minimumCustomerNumber;
		private int increamentCustomerNumber;
		private bool generateCustomerNumber;
		private long minimumFeeNumber;
		private int increamentFeeNumber;
		private long minimumBillNumber;
		private int increamentBillNumber;
		private long minimumCreditBillNumber;
		private int increamentCreditBillNumber;
		/// <summary>
		/// Reminder limits are read as int and cast to short, so a stored value above 32767 wraps
		/// around instead of failing.
		/// </summary>
		private short maxBillRemind;
		private short feeBillRemind;
		private bool maxOneBillRemind;
		private bool boolRebillRees;
		private bool boolUpdateFeeDescription;
		private string strUpdateFeeDescription;
		/// <summary>
		/// The note and customer file options and folders are only set when a Settings row is
		/// found; the fallback branch leaves their earlier values in place.
		/// </summary>
		public int noteFileOption;
		public string noteFileFolder;
		public int customerFileOption;
		public string customerFileFolder;

		/// <summary>
		/// Adds up the agreement, service and fee posts credited to one credit bill. The bill is
		/// found by creditBillID when that is non-empty, otherwise by its bill number, with
		/// currency as an extra filter only in that case. type picks the result: 1 total VAT, 2
		/// total excluding VAT, 3 total including VAT, 4 number of posts, anything else 0.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// Both strings are trimmed, so neither may be null; when both are blank no query runs
			// and the result is 0.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0.0;
			}
			double postAmount;
			SqlDataReader reader;
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);
			// Only the bill-number queries append this condition, so a call by creditBillID
			// ignores the currency argument.
			string currencyCondition = "";
			if (currency != "")
			{
				currencyCondition = " AND CreditBill.Currency = @Currency";
			}
			double totalExclVat = 0.0;
			double totalInclVat = 0.0;
			double totalVat = 0.0;
			double postCount = 0.0;
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;
				string cmdText = "";
				// Agreement posts are priced by CalculateAgreementPrice from price, amount,
				// discount, billing interval and interval days, rather than by a plain price times
				// amount.
				cmdText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				if (creditBillID != "")
				{
					cmdText = cmdText + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
				}
				else
				{
					cmdText = cmdText + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				// The query text has no format placeholders, so string.Format returns it
				// unchanged.
				command.CommandText = string.Format(cmdText, this.Name);
				// All three parameters are added each time; the query text only refers to the ones
				// its branch needs.
				command.Parameters.AddWithValue("@CreditBillID", creditBillID);
				command.Parameters.AddWithValue("@Number", number);
				command.Parameters.AddWithValue("@Currency", currency ?? "");
				connection.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						short billIntervallDays = Convert.ToInt16(reader["BillIntervallDays"].ToString());
						postAmount = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
						totalExclVat += postAmount;
						// Each post adds post × (VAT + 100) / 100 to the total including VAT and
						// post × VAT / 100 to the VAT total; for a post of 400 at 25 percent that
						// is 500 and 100.
						totalInclVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0) * postAmount + totalInclVat;
						totalVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * postAmount) / 100.0) + totalVat;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				// A failure in any of the three queries returns 0 and discards what the earlier
				// queries added, so a 0 result can mean either an error or no credited posts.
				this.SqlExceptionError(exception);
				return 0.0;
			}
			finally
			{
				// Closing here lets the same connection object be opened again for the service
				// post query below.
				connection.Close();
			}
			try
			{
				SqlCommand command2 = new SqlCommand();
				command2.Connection = connection;
				command2.CommandType = CommandType.Text;
				string serviceQuery = "";
				serviceQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
				{
					serviceQuery = serviceQuery + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
				}
				else
				{
					serviceQuery = serviceQuery + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				command2.CommandText = string.Format(serviceQuery, this.Name);
				command2.Parameters.AddWithValue("@CreditBillID", creditBillID);
				command2.Parameters.AddWithValue("@Number", number);
				command2.Parameters.AddWithValue("@Currency", currency ?? "");
				connection.Open();
				SqlDataReader reader2 = command2.ExecuteReader();
				if (reader2.HasRows)
				{
					while (reader2.Read())
					{
						// A service post is price × amount less its discount percent: price 100,
						// amount 2 and discount 10 give a gross of 200 and a post of 0.9 × 200 =
						// 180, which at 25 percent VAT adds 225 including VAT and 45 VAT.
						double grossAmount = Convert.ToDouble(reader2["Price"].ToString()) * Convert.ToDouble(reader2["Amount"].ToString());
						postAmount = ((100.0 - Convert.ToDouble(reader2["Discount"].ToString())) / 100.0) * grossAmount;
						totalExclVat += postAmount;
						totalInclVat = ((Convert.ToDouble(reader2["VatPercent"].ToString()) + 100.0) / 100.0) * postAmount + totalInclVat;
						totalVat = ((Convert.ToDouble(reader2["VatPercent"].ToString()) * postAmount) / 100.0) + totalVat;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException exception2)
			{
				this.SqlExceptionError(exception2);
				return 0.0;
			}
			finally
			{
				connection.Close();
			}
			try
			{
				SqlCommand command3 = new SqlCommand();
				command3.Connection = connection;
				command3.CommandType = CommandType.Text;
				string feeQuery = "";
				feeQuery = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
				{
					feeQuery = feeQuery + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
				}
				else
				{
					feeQuery = feeQuery + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				command3.CommandText = string.Format(feeQuery, this.Name);
				command3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				command3.Parameters.AddWithValue("@Number", number);
				command3.Parameters.AddWithValue("@Currency", currency ?? "");
				connection.Open();
				SqlDataReader reader3 = command3.ExecuteReader();
				if (reader3.HasRows)
				{
					while (reader3.Read())
					{
						// Fee posts count their Price as it stands, with no amount or discount
						// applied.
						postAmount = Convert.ToDouble(reader3["Price"].ToString());
						totalExclVat += postAmount;
						totalInclVat = ((Convert.ToDouble(reader3["VatPercent"].ToString()) + 100.0) / 100.0) * postAmount + totalInclVat;
						totalVat = ((Convert.ToDouble(reader3["VatPercent"].ToString()) * postAmount) / 100.0) + totalVat;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException exception3)
			{
				this.SqlExceptionError(exception3);
				return 0.0;
			}
			finally
			{
				connection.Close();
			}
			// The three totals and the count are all computed on every call; type only decides
			// which one is returned.
			if (type == 1)
			{
				return totalVat;
			}
			if (type == 2)
			{
				return totalExclVat;
			}
			if (type == 3)
			{
				return totalInclVat;
			}
			if (type == 4)
			{
				return postCount;
			}
			return 0.0;
		}

		/// <summary>
		/// Same totals with no currency filter on the bill-number lookup.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return this.GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Reloads the active currencies into currency. When a cache already exists it first asks
		/// whether any currency row was modified in the last eight hours and keeps the cache when
		/// none was; a missing or empty cache always reloads.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
			if ((this.currency != null) && (this.currency.Length > 0))
			{
				bool modified = false;
				try
				{
					string cmdText;
					SqlCommand command = new SqlCommand();
					command.Connection = connection2;
					command.CommandType = CommandType.Text;
					cmdText = "";
					// The cutoff is now minus eight hours, converted by ConvertToSqlDateTime and
					// placed into the query text as a quoted literal.
					cmdText = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(DateTime.Now.AddHours(-8.0)) + "' ";
					command.CommandText = string.Format(cmdText, this.Name);
					connection2.Open();
					SqlDataReader reader = command.ExecuteReader();
					if (reader.HasRows)
					{
						reader.Read();
						modified = true;
					}
				}
				catch (SqlException exception)
				{
					this.SqlExceptionError(exception);
				}
				finally
				{
					connection2.Close();
				}
				// A SQL error in this check leaves modified false, so the existing cache is kept.
				if (!modified)
				{
					return;
				}
			}
			int currencyCount = 0;
			try
			{
				string countQuery;
				SqlCommand command2 = new SqlCommand();
				command2.Connection = connection2;
				command2.CommandType = CommandType.Text;
				countQuery = "";
				// Counting first sizes the array; the count and the select both filter on Active =
				// 'True' so they describe the same rows.
				countQuery = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				command2.CommandText = string.Format(countQuery, this.Name);
				connection2.Open();
				SqlDataReader reader2 = command2.ExecuteReader();
				if (reader2.HasRows)
				{
					reader2.Read();
					currencyCount = Convert.ToInt32(reader2["COUNT"].ToString());
				}
				else
				{
					currencyCount = 0;
				}
			}
			catch (SqlException exception2)
			{
				this.SqlExceptionError(exception2);
				// When the count fails the method returns before touching currency, so the old
				// cache survives.
				return;
			}
			finally
			{
				connection2.Close();
			}
			try
			{
				this.currency = null;
			}
			catch (Exception)
			{
			}
			// The old array is replaced here, before the rows are read, and every slot gets a
			// default Currencies object, so a slot with no matching row still holds an object
			// rather than null.
			this.currency = new Supplier.Currencies[currencyCount];
			for (int i = 0; i < this.currency.Length; i++)
			{
				this.currency[i] = new Supplier.Currencies();
			}
			if (this.currency.Length != 0)
			{
				try
				{
					string currencyQuery;
					SqlCommand command3 = new SqlCommand();
					command3.Connection = connection2;
					command3.CommandType = CommandType.Text;
					currencyQuery = "";
					currencyQuery = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					command3.CommandText = string.Format(currencyQuery, this.Name);
					connection2.Open();
					SqlDataReader reader3 = command3.ExecuteReader();
					int index = 0;
					if (reader3.HasRows)
					{
						// The index bound keeps rows that appear between the count and this select
						// from overflowing the array; such extra rows are dropped, and too few
						// rows leave default entries at the end.
						while (reader3.Read() && (index < this.currency.Length))
						{
							this.currency[index].International = reader3["International"].ToString();
							this.currency[index].Name = reader3["Name"].ToString();
							this.currency[index].Abbreviation = reader3["Abbreviation"].ToString();
							this.currency[index].Suffix = Convert.ToBoolean(reader3["Suffix"].ToString());
							this.currency[index].Decimals = Convert.ToInt16(reader3["Decimals"].ToString());
							this.currency[index].Round = Convert.ToDouble(reader3["Round"].ToString());
							this.currency[index].Divider = Convert.ToBoolean(reader3["Divider"].ToString());
							this.currency[index].StringDivider = reader3["StringDivider"].ToString();
							this.currency[index].UseInternational = Convert.ToBoolean(reader3["UseInternational"].ToString());
							this.currency[index].UseAbbreviation = Convert.ToBoolean(reader3["UseAbbreviation"].ToString());
							this.currency[index].Ignore = Convert.ToDouble(reader3["Ignore"].ToString());
							this.currency[index].Redebit = Convert.ToDouble(reader3["Redebit"].ToString());
							this.currency[index].RoundUp = Convert.ToBoolean(reader3["RoundUp"].ToString());
							this.currency[index].RoundDown = Convert.ToBoolean(reader3["RoundDown"].ToString());
							this.currency[index].Default = Convert.ToBoolean(reader3["DefaultCurrency"].ToString());
							index++;
						}
					}
				}
				catch (SqlException exception3)
				{
					// A failure while filling leaves currency as the new, partly filled array, not
					// the previous cache.
					this.SqlExceptionError(exception3);
					return;
				}
				finally
				{
					connection2.Close();
				}
			}
		}

		/// <summary>
		/// Reads the numbering, price group names, reminder rules and file options from an active
		/// Settings row, or sets fixed defaults when there is none. TOP 1 has no ORDER BY, so with
		/// several active rows the server picks which one is used.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				string cmdText;
				SqlDataReader reader;
				int index;
				SqlCommand command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;
				cmdText = "";
				cmdText = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				command.CommandText = string.Format(cmdText, this.Name);
				connection.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					this.minimumCustomerNumber = Convert.ToInt64(reader["CustomerNumberMin"].ToString());
					this.increamentCustomerNumber = Convert.ToInt32(reader["CustomerNumberIncrement"].ToString());
					this.generateCustomerNumber = Convert.ToBoolean(reader["CustomerNumberGenerate"].ToString());
					this.minimumTicketNumber = Convert.ToInt64(reader["TicketNumberMin"].ToString());
					this.increamentTicketNumber = Convert.ToInt32(reader["TicketNumberIncrement"].ToString());
					if (this.priceGroup != null)
					{
						try
						{
							this.priceGroup = null;
						}
						catch (Exception)
						{
						}
					}
					this.priceGroup = new Supplier.PriceGroup[5];
					index = 0;
					while (index < this.priceGroup.Length)
					{
						this.priceGroup[index] = new Supplier.PriceGroup();
						index++;
					}
					this.priceGroup[0].Name = reader["PriceGroupName1"].ToString();
					this.priceGroup[1].Name = reader["PriceGroupName2"].ToString();
					this.priceGroup[2].Name = reader["PriceGroupName3"].ToString();
					this.priceGroup[3].Name = reader["PriceGroupName4"].ToString();
					this.priceGroup[4].Name = reader["PriceGroupName5"].ToString();
					// A blank first group name is replaced by "1", the same name the fallback
					// branch gives it; groups two to five may stay blank.
					if (this.priceGroup[0].Name.Trim() == "")
					{
						this.priceGroup[0].Name = "1";
					}
					this.minimumOrderNumber = Convert.ToInt64(reader["OrderNumberMin"].ToString());
					this.increamentOrderNumber = Convert.ToInt32(reader["OrderNumberIncrement"].ToString());
					this.separateOrderNumber = Convert.ToBoolean(reader["OrderNumberUseSeparate"].ToString());
					this.minimumAgreementNumber = Convert.ToInt64(reader["OrderAgreementNumberMin"].ToString());
					this.increamentAgreementNumber = Convert.ToInt32(reader["OrderAgreementNumberIncrement"].ToString());
					this.minimumFeeNumber = Convert.ToInt64(reader["OrderFeeNumberMin"].ToString());
					this.increamentFeeNumber = Convert.ToInt32(reader["OrderFeeNumberIncrement"].ToString());
					this.minimumBillNumber = Convert.ToInt64(reader["BillNumberMin"].ToString());
					this.increamentBillNumber = Convert.ToInt32(reader["BillNumberIncrement"].ToString());
					this.minimumCreditBillNumber = Convert.ToInt64(reader["CreditBillNumberMin"].ToString());
					this.increamentCreditBillNumber = Convert.ToInt32(reader["CreditBillNumberIncrement"].ToString());
					this.maxBillRemind = (short) Convert.ToInt32(reader["BillRemindMax"].ToString());
					this.feeBillRemind = (short) Convert.ToInt32(reader["BillRemindFee"].ToString());
					this.maxOneBillRemind = Convert.ToBoolean(reader["BillRemindMaxOneFee"].ToString());
					this.boolRebillRees = Convert.ToBoolean(reader["BillRemindRebill"].ToString());
					this.boolUpdateFeeDescription = Convert.ToBoolean(reader["BillRemindUpdate"].ToString());
					if (this.strUpdateFeeDescription == null)
					{
						this.strUpdateFeeDescription = "";
					}
					this.strUpdateFeeDescription = reader["BillRemindUpdateDescription"].ToString();
					this.noteFileOption = Convert.ToInt16(reader["NoteFileOption"].ToString());
					this.noteFileFolder = reader["NoteFileFolder"].ToString();
					this.customerFileOption = Convert.ToInt16(reader["CustomerFileOption"].ToString());
					this.customerFileFolder = reader["CustomerFileFolder"].ToString();
				}
				else
				{
					// With no active Settings row, every series starts at 1 and steps by 1, order
					// numbers use their own series, and reminders allow at most 1 with fee 1.
					this.minimumCustomerNumber = 1L;
					this.increamentCustomerNumber = 1;
					this.generateCustomerNumber = false;
					this.minimumTicketNumber = 1L;
					this.increamentTicketNumber = 1;
					if (this.priceGroup != null)
					{
						try
						{
							this.priceGroup = null;
						}
						catch (Exception)
						{
						}
					}
					this.priceGroup = new Supplier.PriceGroup[5];
					for (index = 0; index < this.priceGroup.Length; index++)
					{
						this.priceGroup[index] = new Supplier.PriceGroup();
					}
					this.priceGroup[0].Name = "1";
					this.priceGroup[1].Name = "";
					this.priceGroup[2].Name = "";
					this.priceGroup[3].Name = "";
					this.priceGroup[4].Name = "";
					this.minimumOrderNumber = 1L;
					this.increamentOrderNumber = 1;
					this.separateOrderNumber = true;
					this.minimumAgreementNumber = 1L;
					this.increamentAgreementNumber = 1;
					this.minimumFeeNumber = 1L;
					this.increamentFeeNumber = 1;
					this.minimumBillNumber = 1L;
					this.increamentBillNumber = 1;
					this.minimumCreditBillNumber = 1L;
					this.increamentCreditBillNumber = 1;
					this.maxBillRemind = 1;
					this.feeBillRemind = 1;
					this.maxOneBillRemind = false;
					this.boolRebillRees = false;
					this.boolUpdateFeeDescription = false;
					if (this.strUpdateFeeDescription == null)
					{
						this.strUpdateFeeDescription = "";
					}
					this.strUpdateFeeDescription = "";
				}
			}
			catch (SqlException exception)
			{
				// On a SQL error nothing further is assigned, so fields not yet set keep their
				// previous values and priceGroup may already have been replaced.
				this.SqlExceptionError(exception);
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Counts rows of a table whose key column is named after the table plus ID. For table
		/// "Bill" and conditions "Active = 'True'" the query becomes SELECT COUNT (Bill.BillID) AS
		/// 'COUNT' FROM Bill WHERE Active = 'True'. conditions must not be empty, because WHERE is
		/// always written; a SQL error returns -1.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			SqlCommand command;
			SqlDataReader reader;
			string cmdText;
			SqlConnection connection2 = new SqlConnection();
			connection2 = this.ConnectToDatabase(this.databaseConnection2);
			long count = -1L;
			try
			{
				command = new SqlCommand();
				command.Connection = connection2;
				command.CommandType = CommandType.Text;
				cmdText = "";
				cmdText = string.Concat(new string[] { "SELECT COUNT (", table, ".", table, "ID) AS 'COUNT' FROM ", table, " WHERE ", conditions });
				command.CommandText = string.Format(cmdText, this.Name);
				connection2.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					// The count is converted as int before being widened to long, so it cannot
					// exceed the int range.
					count = Convert.ToInt32(reader["COUNT"].ToString());
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return -1L;
			}
			finally
			{
				connection2.Close();
			}
			return count;
		}

		/// <summary>
		/// Copies the first active AgreementPost matched by searchString onto the bill newBillID
		/// with a fresh post number. searchString is appended right after Active = 'True', so it
		/// has to begin with its own AND clause. The copy keeps the order and template links,
		/// amounts, VAT, length, interval and dates, and is stamped as created and modified now by
		/// loggedInUser.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
			string orderAgreementID = "";
			string templateAgreementID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string length = "";
			string billIntervall = "";
			string billIntervallDays = "";
			string description = "";
			string startDate = "";
			string billDate = "";
			// A new post number is taken before the lookup, so one is requested even when no post
			// is found.
			string newPostNumber = this.GetNewPostNumber();
			bool found = false;
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = connection2;
				command.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				command.CommandText = string.Format(cmdText, this.Name);
				connection2.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					// Only the first returned row is read; any further matches are not copied.
					reader.Read();
					orderAgreementID = reader["OrderAgreementID"].ToString();
					templateAgreementID = reader["TemplateAgreementID"].ToString();
					amount = reader["Amount"].ToString();
					price = reader["Price"].ToString();
					discount = reader["Discount"].ToString();
					vatText = reader["VatText"].ToString();
					vatPercent = reader["VatPercent"].ToString();
					length = reader["Length"].ToString();
					billIntervall = reader["BillIntervall"].ToString();
					billIntervallDays = reader["BillIntervallDays"].ToString();
					description = reader["Description"].ToString();
					startDate = reader["StartDate"].ToString();
					billDate = reader["BillDate"].ToString();
					found = true;
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
			}
			finally
			{
				connection2.Close();
			}
			// Either no matching row or a read error ends here with nothing inserted.
			if (!found)
			{
				return;
			}
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand command2 = new SqlCommand();
				command2.Connection = connection2;
				command2.CommandType = CommandType.Text;
				string insertQuery = "";
				insertQuery = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				command2.CommandText = string.Format(insertQuery, this.Name);
				command2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				command2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				command2.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				command2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// The numbers were read back as text in the current culture, where the decimal
				// separator can be a comma; swapping it for a dot gives text like 12.5 that the
				// server can convert.
				command2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				command2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				command2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				command2.Parameters.AddWithValue("@VatText", vatText);
				command2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				command2.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				command2.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				command2.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				command2.Parameters.AddWithValue("@Description", description);
				// Dates are passed on as the text the reader produced, not reformatted through
				// ConvertToSqlDateTime like the two timestamps.
				command2.Parameters.AddWithValue("@StartDate", startDate);
				command2.Parameters.AddWithValue("@BillDate", billDate);
				command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				connection2.Open();
				// The INSERT runs through ExecuteReader; closing the connection in finally ends
				// it.
				SqlDataReader reader2 = command2.ExecuteReader();
			}
			catch (SqlException exception2)
			{
				this.SqlExceptionError(exception2);
			}
			finally
			{
				connection2.Close();
			}
		}

		/// <summary>
		/// Copies the first active ServicePost matched by searchString onto the bill newBillID in
		/// the same way as the agreement copy: one lookup, then one insert with a new post number,
		/// the current time and loggedInUser's name. Service posts carry no length, interval or
		/// start date, so only the bill date is copied.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			// As with agreement posts, the new number is requested before it is known whether a
			// post exists to copy.
			string newPostNumber = this.GetNewPostNumber();
			string billDate = "";
			bool found = false;
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = connection2;
				command.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				command.CommandText = string.Format(cmdText, this.Name);
				connection2.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					orderServiceID = reader["OrderServiceID"].ToString();
					templateServiceID = reader["TemplateServiceID"].ToString();
					amount = reader["Amount"].ToString();
					price = reader["Price"].ToString();
					discount = reader["Discount"].ToString();
					vatText = reader["VatText"].ToString();
					vatPercent = reader["VatPercent"].ToString();
					description = reader["Description"].ToString();
					billDate = reader["BillDate"].ToString();
					found = true;
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
			}
			finally
			{
				connection2.Close();
			}
			// No row, or a failed lookup, leaves the bill unchanged.
			if (!found)
			{
				return;
			}
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand command2 = new SqlCommand();
				command2.Connection = connection2;
				command2.CommandType = CommandType.Text;
				string insertQuery = "";
				insertQuery = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				command2.CommandText = string.Format(insertQuery, this.Name);
				command2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				command2.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				command2.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				command2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Commas become dots for the same reason as in the agreement copy, so
				// culture-formatted decimals reach the server in a form it converts.
				command2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				command2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				command2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				command2.Parameters.AddWithValue("@VatText", vatText);
				command2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				command2.Parameters.AddWithValue("@Description", description);
				command2.Parameters.AddWithValue("@BillDate", billDate);
				command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				connection2.Open();
				SqlDataReader reader2 = command2.ExecuteReader();
			}
			catch (SqlException exception2)
			{
				this.SqlExceptionError(exception2);
			}
			finally
			{
				connection2.Close();
			}
		}
	}
}
