/*
 * Reads and writes billing tables through short SQL Server queries that share one connection from
 * ConnectToDatabase. Each command opens that connection and closes it in a finally block. Credit
 * bill totals come from three queries over agreement, service and fee posts, summed into VAT, net,
 * gross or a post count. Currencies and settings are loaded into form fields, with fixed defaults
 * when no settings row exists, and the copy methods duplicate one post row onto another bill.
 * Every SqlException goes to SqlExceptionError, after which the method returns a neutral value or
 * stops.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class DatabaseRowInfo : Form
	{
		/// <summary>
		/// Sums every active post on one credit bill and returns the total chosen by type. The bill
		/// is found by creditBillID when that is non-empty; otherwise by BillNumber on an active
		/// CreditBill, optionally narrowed to one currency. The three post kinds are queried one
		/// after another on the same connection and all add to shared running totals, so all three
		/// queries must succeed for a result.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// With neither an ID nor a number there is nothing to look up, so 0.0 is returned for
			// every type, including the post count.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0.0;
			}
			// Running totals shared by the three queries below; postCount is a double so it can
			// come back through the same double result as the money totals.
			double netTotal = 0.0;
			double grossTotal = 0.0;
			double vatTotal = 0.0;
			double postCount = 0.0;
			SqlDataReader sqlDataReader = null;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// The currency argument is reused below to hold an SQL fragment, so its original value
			// is saved here for the @Currency parameter.
			string currencyValue = currency ?? "";
			// A non-empty currency becomes an extra WHERE clause, but it is only appended in the
			// bill-number branches, so a lookup by creditBillID ignores the currency.
			if (currency != "")
			{
				currency = " AND CreditBill.Currency = @Currency";
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// A non-empty creditBillID takes precedence, and number is then not used at all.
				if (creditBillID != "")
				{
					commandText = commandText + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					// Lookup by number joins through CreditBill, so only active credit bills
					// count, and a bill number shared by several active credit bills sums the
					// posts of all of them.
					commandText = commandText + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
					sqlCommand.Parameters.AddWithValue("@Number", number);
					if (currency != "")
					{
						sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
					}
				}
				sqlCommand.CommandText = commandText;
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						double postAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
						netTotal = netTotal + postAmount;
						// Gross adds VAT on top of the net post amount: a post of 200 at 25
						// percent VAT raises gross by (25 + 100) / 100 * 200 = 250 and VAT by 25 *
						// 200 / 100 = 50.
						grossTotal = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + grossTotal;
						vatTotal = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + vatTotal;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				// Any database error abandons the whole calculation: the error is reported and 0.0
				// returned, discarding totals already gathered.
				this.SqlExceptionError(ex);
				return 0.0;
			}
			finally
			{
				// Closing in finally lets the same connection object be opened again by the next
				// query.
				sqlConnection.Close();
			}
			// Service posts are one-off lines, so their amount is price times quantity less a
			// percentage discount, with no interval calculation.
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string commandText2 = "";
				commandText2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
				{
					commandText2 = commandText2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					commandText2 = commandText2 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
					sqlCommand2.Parameters.AddWithValue("@Number", number);
					if (currency != "")
					{
						sqlCommand2.Parameters.AddWithValue("@Currency", currencyValue);
					}
				}
				sqlCommand2.CommandText = commandText2;
				sqlConnection.Open();
				sqlDataReader = sqlCommand2.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						double linePrice = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
						// Example: price 50, amount 4 and discount 10 give linePrice 200 and
						// postAmount (100 - 10) / 100 * 200 = 180; at 25 percent VAT, gross grows
						// by 225 and VAT by 45.
						double postAmount = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * linePrice;
						netTotal = netTotal + postAmount;
						grossTotal = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + grossTotal;
						vatTotal = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + vatTotal;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
				return 0.0;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Fee posts carry no quantity or discount, so their price is the net amount as it
			// stands.
			try
			{
				SqlCommand sqlCommand3 = new SqlCommand();
				sqlCommand3.Connection = sqlConnection;
				sqlCommand3.CommandType = CommandType.Text;
				string commandText3 = "";
				commandText3 = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
				{
					commandText3 = commandText3 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					sqlCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					commandText3 = commandText3 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
					sqlCommand3.Parameters.AddWithValue("@Number", number);
					if (currency != "")
					{
						sqlCommand3.Parameters.AddWithValue("@Currency", currencyValue);
					}
				}
				sqlCommand3.CommandText = commandText3;
				sqlConnection.Open();
				sqlDataReader = sqlCommand3.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						double postAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
						netTotal = netTotal + postAmount;
						grossTotal = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + grossTotal;
						vatTotal = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + vatTotal;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex3)
			{
				this.SqlExceptionError(ex3);
				return 0.0;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Type selects the result: 1 gives the VAT total, 2 the net total, 3 the gross total
			// and 4 the number of posts across all three kinds; any other value gives 0.0.
			if (type == 1)
			{
				return vatTotal;
			}
			if (type == 2)
			{
				return netTotal;
			}
			if (type == 3)
			{
				return grossTotal;
			}
			if (type == 4)
			{
				return postCount;
			}
			return 0.0;
		}
		/// <summary>
		/// Overload without a currency filter; passing the empty string makes the main method leave
		/// out the currency clause.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return this.GetCreditBillAmount(creditBillID, number, type, "");
		}
		/// <summary>
		/// Refills the currency array with every active Currency row. When the array already holds
		/// entries, it first checks whether any Currency row was modified in the last eight hours
		/// and keeps the array if none was. A null or empty array always triggers a full load.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlDataReader sqlDataReader = null;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			if (this.currency != null && this.currency.Length > 0)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string commandText = "";
					// The window is relative to the local clock: a call at 17:00 looks for changes
					// made after 09:00 the same day.
					DateTime t = DateTime.Now.AddHours(-8.0);
					// The cutoff is formatted by ConvertToSqlDateTime and embedded as a quoted
					// literal, so that output must be a date string SQL Server accepts.
					commandText = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(t) + "' ";
					sqlCommand.CommandText = commandText;
					sqlConnection.Open();
					sqlDataReader = sqlCommand.ExecuteReader();
					// No recent change means the cached currencies are kept and no further query
					// runs.
					if (!sqlDataReader.HasRows)
					{
						sqlConnection.Close();
						return;
					}
					// A recent change only needs to exist; the row read here is not used, and the
					// method falls through to reload everything.
					sqlDataReader.Read();
				}
				catch (SqlException ex)
				{
					this.SqlExceptionError(ex);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			// The count sizes the array before the rows are read, so the row query must see the
			// same active rows as this one.
			int currencyCount = 0;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string commandText2 = "";
				commandText2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				sqlCommand2.CommandText = commandText2;
				sqlConnection.Open();
				sqlDataReader = sqlCommand2.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					currencyCount = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
				else
				{
					currencyCount = 0;
				}
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The old array is replaced here, before the row query; if that query fails, the new
			// array keeps its default-constructed entries.
			this.currency = new DatabaseRowInfo.Currencies[currencyCount];
			int i = 0;
			if (0 < this.currency.Length)
			{
				do
				{
					// Each slot gets its own instance so the field assignments below do not hit a
					// null entry.
					this.currency[i] = new DatabaseRowInfo.Currencies();
					i++;
				}
				while (i < this.currency.Length);
			}
			if (this.currency.Length != 0)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					string commandText3 = "";
					commandText3 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					sqlCommand3.CommandText = commandText3;
					sqlConnection.Open();
					sqlDataReader = sqlCommand3.ExecuteReader();
					int index = 0;
					if (sqlDataReader.HasRows)
					{
						// The index guard stops at the array size if more active rows appear
						// between the count and this query; fewer rows leave the trailing entries
						// at their defaults.
						while (sqlDataReader.Read() && index < this.currency.Length)
						{
							this.currency[index].International = sqlDataReader["International"].ToString();
							this.currency[index].Name = sqlDataReader["Name"].ToString();
							this.currency[index].Abbreviation = sqlDataReader["Abbreviation"].ToString();
							// Flags and numbers are parsed from their text form: Convert.ToBoolean
							// accepts the True/False text that bit columns produce, and the
							// doubles are parsed in the current culture.
							this.currency[index].Suffix = Convert.ToBoolean(sqlDataReader["Suffix"].ToString());
							this.currency[index].Decimals = Convert.ToInt16(sqlDataReader["Decimals"].ToString());
							this.currency[index].Round = Convert.ToDouble(sqlDataReader["Round"].ToString());
							this.currency[index].Divider = Convert.ToBoolean(sqlDataReader["Divider"].ToString());
							this.currency[index].StringDivider = sqlDataReader["StringDivider"].ToString();
							this.currency[index].UseInternational = Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());
							this.currency[index].UseAbbreviation = Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
							this.currency[index].Ignore = Convert.ToDouble(sqlDataReader["Ignore"].ToString());
							this.currency[index].Redebit = Convert.ToDouble(sqlDataReader["Redebit"].ToString());
							this.currency[index].RoundUp = Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
							this.currency[index].RoundDown = Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
							// The DefaultCurrency column feeds the Default field.
							this.currency[index].Default = Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
							index++;
						}
					}
				}
				catch (SqlException ex3)
				{
					this.SqlExceptionError(ex3);
				}
				finally
				{
					sqlConnection.Close();
				}
			}
		}
		/// <summary>
		/// Loads the number ranges, price group names, reminder rules and file options from one
		/// active Settings row into form fields; with no such row it sets fixed defaults. A
		/// SqlException raised before the read leaves the fields with whatever values they had
		/// before.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlDataReader sqlDataReader = null;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				// TOP 1 without ORDER BY means that with several active settings rows only one is
				// used, and which one is not fixed.
				commandText = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				sqlCommand.CommandText = commandText;
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					this.minimumCustomerNumber = Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
					this.increamentCustomerNumber = Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
					this.generateCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
					this.minimumTicketNumber = Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
					this.increamentTicketNumber = Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
					// Exactly five price groups exist, matching the five PriceGroupName columns,
					// and each slot is created before its Name is set.
					this.priceGroup = new DatabaseRowInfo.PriceGroup[5];
					int num = 0;
					if (0 < this.priceGroup.Length)
					{
						do
						{
							this.priceGroup[num] = new DatabaseRowInfo.PriceGroup();
							num++;
						}
						while (num < this.priceGroup.Length);
					}
					this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
					this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
					this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
					this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
					this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
					// The first price group always ends up with a name: a blank value falls back
					// to "1", the same name the defaults branch uses.
					if (this.priceGroup[0].Name.Trim() == "")
					{
						this.priceGroup[0].Name = "1";
					}
					this.minimumOrderNumber = Convert.ToInt64(sqlDataReader["OrderNumberMin"].ToString());
					this.increamentOrderNumber = Convert.ToInt32(sqlDataReader["OrderNumberIncrement"].ToString());
					this.separateOrderNumber = Convert.ToBoolean(sqlDataReader["OrderNumberUseSeparate"].ToString());
					this.minimumAgreementNumber = Convert.ToInt64(sqlDataReader["OrderAgreementNumberMin"].ToString());
					this.increamentAgreementNumber = Convert.ToInt32(sqlDataReader["OrderAgreementNumberIncrement"].ToString());
					this.minimumFeeNumber = Convert.ToInt64(sqlDataReader["OrderFeeNumberMin"].ToString());
					this.increamentFeeNumber = Convert.ToInt32(sqlDataReader["OrderFeeNumberIncrement"].ToString());
					this.minimumBillNumber = Convert.ToInt64(sqlDataReader["BillNumberMin"].ToString());
					this.increamentBillNumber = Convert.ToInt32(sqlDataReader["BillNumberIncrement"].ToString());
					this.minimumCreditBillNumber = Convert.ToInt64(sqlDataReader["CreditBillNumberMin"].ToString());
					this.increamentCreditBillNumber = Convert.ToInt32(sqlDataReader["CreditBillNumberIncrement"].ToString());
					// The short cast on an Int32 keeps only the low 16 bits in the default
					// unchecked context, so a stored value above 32767 would turn negative.
					this.maxBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
					this.feeBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
					this.maxOneBillRemind = Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
					this.boolRebillRees = Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
					this.boolUpdateFeeDescription = Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());
					this.strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();
					this.noteFileOption = Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
					this.noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();
					this.customerFileOption = Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
					this.customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
				}
				else
				{
					// Defaults for when no active settings row exists: every number range starts
					// at 1 with step 1, separate order numbering is on, and only the first price
					// group is named.
					this.minimumCustomerNumber = 1L;
					this.increamentCustomerNumber = 1;
					this.generateCustomerNumber = false;
					this.minimumTicketNumber = 1L;
					this.increamentTicketNumber = 1;
					this.priceGroup = new DatabaseRowInfo.PriceGroup[5];
					int num2 = 0;
					if (0 < this.priceGroup.Length)
					{
						do
						{
							this.priceGroup[num2] = new DatabaseRowInfo.PriceGroup();
							num2++;
						}
						while (num2 < this.priceGroup.Length);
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
					this.strUpdateFeeDescription = "";
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Counts rows of the given table that match conditions, which is raw SQL placed after
		/// WHERE and so must be non-empty. The ID column is derived from the table name: table
		/// "Bill" with conditions "Active = 'True'" gives SELECT COUNT (Bill.BillID) AS 'COUNT'
		/// FROM Bill WHERE Active = 'True'.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			// COUNT without GROUP BY always returns one row, so -1 in practice marks a database
			// error rather than an empty table.
			long result = -1L;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				sqlCommand.CommandText = commandText;
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return -1L;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}
		/// <summary>
		/// Duplicates the first active AgreementPost matching searchString onto the bill newBillID.
		/// searchString is appended straight after Active = 'True', so it must be empty or start
		/// with a connector such as " AND ...". The copy keeps the agreement links, quantities,
		/// price, VAT, interval and dates, but gets a new Number, fresh timestamps and the
		/// logged-in user. Nothing is inserted if no row matches or the read fails.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlDataReader sqlDataReader = null;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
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
			// The post number is fetched before the source row is read, so one is requested even
			// when nothing ends up copied.
			string newPostNumber = this.GetNewPostNumber();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText2 = "";
				commandText2 = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				sqlCommand.CommandText = commandText2;
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (!sqlDataReader.HasRows)
				{
					// Returning inside try still runs finally, so the connection is closed on this
					// path too.
					return;
				}
				// Only the first matching row is copied; any further matches are ignored.
				sqlDataReader.Read();
				orderAgreementID = sqlDataReader["OrderAgreementID"].ToString();
				templateAgreementID = sqlDataReader["TemplateAgreementID"].ToString();
				amount = sqlDataReader["Amount"].ToString();
				price = sqlDataReader["Price"].ToString();
				discount = sqlDataReader["Discount"].ToString();
				vatText = sqlDataReader["VatText"].ToString();
				vatPercent = sqlDataReader["VatPercent"].ToString();
				length = sqlDataReader["Length"].ToString();
				billIntervall = sqlDataReader["BillIntervall"].ToString();
				billIntervallDays = sqlDataReader["BillIntervallDays"].ToString();
				description = sqlDataReader["Description"].ToString();
				startDate = sqlDataReader["StartDate"].ToString();
				billDate = sqlDataReader["BillDate"].ToString();
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// One timestamp serves both DateCreated and DateModified, so the new row starts with
			// equal values.
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string commandText3 = "";
				commandText3 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				sqlCommand2.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Numeric values were read back as culture-formatted text; replacing the decimal
				// comma turns "12,5" into "12.5" before SQL Server converts the string parameter.
				sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				// Dates are passed on as the text the reader produced and are not reformatted
				// through ConvertToSqlDateTime.
				sqlCommand2.Parameters.AddWithValue("@StartDate", startDate);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				// The ?? "" covers only a null UserName; loggedInUser itself must already be set.
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlCommand2.CommandText = commandText3;
				sqlConnection.Open();
				sqlCommand2.ExecuteReader();
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Same copy as CopyAgreementPostToBill, but for ServicePost, which has no length, interval
		/// or start date columns. The new row keeps the order and template service links, quantity,
		/// price, discount, VAT, description and bill date, and gets a new number, timestamps and
		/// user.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlDataReader sqlDataReader = null;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			// As with agreement posts, a new post number is requested before it is known whether a
			// source row exists.
			string newPostNumber = this.GetNewPostNumber();
			string billDate = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText2 = "";
				commandText2 = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = commandText2;
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (!sqlDataReader.HasRows)
				{
					return;
				}
				// Only the first matching service post is read and copied.
				sqlDataReader.Read();
				orderServiceID = sqlDataReader["OrderServiceID"].ToString();
				templateServiceID = sqlDataReader["TemplateServiceID"].ToString();
				amount = sqlDataReader["Amount"].ToString();
				price = sqlDataReader["Price"].ToString();
				discount = sqlDataReader["Discount"].ToString();
				vatText = sqlDataReader["VatText"].ToString();
				vatPercent = sqlDataReader["VatPercent"].ToString();
				description = sqlDataReader["Description"].ToString();
				billDate = sqlDataReader["BillDate"].ToString();
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string commandText3 = "";
				commandText3 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				sqlCommand2.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Decimal commas become points here for the same reason as with agreement posts,
				// so "3,75" is sent as "3.75".
				sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				// Created and modified share the single timestamp taken just before this insert.
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlCommand2.CommandText = commandText3;
				sqlConnection.Open();
				sqlCommand2.ExecuteReader();
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
	}
}
