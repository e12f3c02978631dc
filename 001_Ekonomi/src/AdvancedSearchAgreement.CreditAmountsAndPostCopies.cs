/*
 * Reads and writes the billing tables for the agreement search form over databaseConnection2. It
 * totals the posts credited on a credit bill, refreshes the cached currency list, loads the
 * numbering and reminder settings, counts rows, and copies single agreement or service posts onto
 * another bill. Every method runs one query at a time on the connection from ConnectToDatabase and
 * closes it in a finally block, then reopens the same connection for the next query. SQL errors go
 * to SqlExceptionError and the method falls back to a default result, so callers get 0, -1 or
 * unchanged fields instead of an exception. Every bound value goes through AddTextParameter as a
 * string.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using BarcodeLib;

namespace Ekonomi
{
	public partial class AdvancedSearchAgreement : Form
	{
		/// <summary>
		/// Binds every value as text and turns null into an empty string, so the insert and filter
		/// code never binds a null. The server converts the text to each column's type, which is
		/// why numeric strings have their decimal commas replaced by dots before they reach here.
		/// </summary>
		private static void AddTextParameter(SqlCommand sqlCommand, string name, string value)
		{
			sqlCommand.Parameters.AddWithValue(name, value ?? "");
		}

		private static void AddCreditBillParameters(SqlCommand sqlCommand, string creditBillID, string number, string currency)
		{
			AddTextParameter(sqlCommand, "@CreditBillID", creditBillID);
			AddTextParameter(sqlCommand, "@BillNumber", number);
			AddTextParameter(sqlCommand, "@Currency", currency);
		}

		/// <summary>
		/// Sums the agreement, service and fee posts linked to a credit bill. The bill is found by
		/// its CreditBillID or, when that is empty, by its active bill number with an optional
		/// currency filter. type picks the result: 1 is VAT, 2 the amount without VAT, 3 the amount
		/// with VAT, 4 the number of posts, and anything else gives 0. A SqlException in any of the
		/// three queries makes the whole result 0, even if earlier queries already added to the
		/// totals.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
		{
			// With neither an ID nor a number there is no bill to look up, so no query runs and
			// the result is 0.
			if (creditBillID.Trim() == "" && number.Trim() == "")
				return 0;
			// ConnectToDatabase only supplies the connection here; each query below opens it and
			// its finally block closes it, so the next query can open it again.
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			// The currency condition is only appended in the bill number branches, because the ID
			// branches pick one credit bill directly.
			string currencyCondition = "";
			if (currency != "")
			{
				currencyCondition = " AND CreditBill.Currency = @Currency";
			}
			// These running totals are shared by all three queries below, so the result covers
			// agreement, service and fee posts together.
			double amountExVat = 0;
			double vatAmount = 0;
			double amountIncVat = 0;
			double postCount = 0;
			try
			{
				string text = "";
				text += "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				if (creditBillID != "")
				{
					text = text + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
				}
				else
				{
					text = text + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition;
				}
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = text;
				// The query text holds no format placeholders, so string.Format returns it
				// unchanged.
				sqlCommand.CommandText = string.Format(cmdText, Name);
				AddCreditBillParameters(sqlCommand, creditBillID, number, currency);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// An agreement post's amount before VAT comes from
						// CalculateAgreementPrice, given the price, amount, discount, billing
						// interval and interval days.
						double postAmount = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
						amountExVat = amountExVat + postAmount;
						// VAT is applied per post, so posts with different rates add up correctly:
						// a post of 400 at 25 percent adds 500 with VAT and 100 of VAT.
						amountIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * postAmount + amountIncVat;
						vatAmount = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100 + vatAmount;
						postCount = postCount + 1;
					}
				}
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				string text = "";
				text += "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
				{
					text = text + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
				}
				else
				{
					text = text + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition;
				}
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = text;
				sqlCommand.CommandText = string.Format(cmdText, Name);
				AddCreditBillParameters(sqlCommand, creditBillID, number, currency);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// A service post is priced as price times amount, less a percent discount.
						// Price 100, amount 2 and discount 10 give 200 and then 180; at 25 percent
						// VAT that adds 225 with VAT and 45 of VAT.
						double postPrice = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
						double postAmount = (100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100 * postPrice;
						amountExVat = amountExVat + postAmount;
						amountIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * postAmount + amountIncVat;
						vatAmount = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100 + vatAmount;
						postCount = postCount + 1;
					}
				}
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				string text = "";
				text += "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
				{
					text = text + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
				}
				else
				{
					text = text + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition;
				}
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = text;
				sqlCommand.CommandText = string.Format(cmdText, Name);
				AddCreditBillParameters(sqlCommand, creditBillID, number, currency);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// A fee post counts once at its price, with no amount or discount: price
						// 50 at 25 percent VAT adds 50, 62.5 and 12.5 to the three totals.
						double postAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
						amountExVat = amountExVat + postAmount;
						amountIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * postAmount + amountIncVat;
						vatAmount = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100 + vatAmount;
						postCount = postCount + 1;
					}
				}
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The wanted total is chosen only after all three queries have succeeded.
			if (type == 1)
			{
				return vatAmount;
			}
			else if (type == 2)
			{
				return amountExVat;
			}
			else if (type == 3)
			{
				return amountIncVat;
			}
			else if (type == 4)
			{
				return postCount;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Overload without a currency filter, since an empty currency leaves the condition out.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, Int16 type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Rebuilds the currency array from the active Currency rows. When the array already holds
		/// entries, it is only rebuilt if some Currency row, active or not, was modified in the
		/// last eight hours; otherwise the cached values are kept. A null or empty array is always
		/// reloaded.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			if (currency != null && currency.Length > 0)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					// The cutoff time is written into the query text with ConvertToSqlDateTime,
					// not bound as a parameter.
					text = text + "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";
					sqlCommand.CommandText = string.Format(text, Name);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					// No recent change means the cached array is still current, so the method ends
					// here; the finally block still closes the connection.
					if (!sqlDataReader.HasRows)
					{
						return;
					}
					sqlDataReader.Read();
				}
				catch (SqlException se)
				{
					SqlExceptionError(se);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			// The array is sized from a count taken in a separate query before any currency rows
			// are read.
			int currencyCount = 0;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string text2 = "";
				text2 += "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				sqlCommand2.CommandText = string.Format(text2, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				if (sqlDataReader2.HasRows)
				{
					sqlDataReader2.Read();
					currencyCount = Convert.ToInt32(sqlDataReader2["COUNT"].ToString());
				}
				else
				{
					currencyCount = 0;
				}
			}
			catch (SqlException se)
			{
				// If the count fails, the method returns before touching the array, so the earlier
				// currency list stays in place.
				SqlExceptionError(se);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Every slot gets a new Currencies object first, so a slot the read loop does not fill
			// holds a default object, not null.
			currency = new Currencies[currencyCount];
			for (int i = 0; i < currency.Length; i++)
			{
				currency[i] = new Currencies();
			}
			if (currency.Length != 0)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					string text3 = "";
					text3 += "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					sqlCommand3.CommandText = string.Format(text3, Name);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand3.ExecuteReader();
					int index = 0;
					if (sqlDataReader.HasRows)
					{
						// The index check stops writes past the end if more active rows appear
						// between the count and this read. If fewer appear, the remaining slots
						// stay default.
						while (sqlDataReader.Read() && index < currency.Length)
						{
							currency[index].International = sqlDataReader["International"].ToString();
							currency[index].Name = sqlDataReader["Name"].ToString();
							currency[index].Abbreviation = sqlDataReader["Abbreviation"].ToString();
							currency[index].Suffix = Convert.ToBoolean(sqlDataReader["Suffix"].ToString());
							currency[index].Decimals = Convert.ToInt16(sqlDataReader["Decimals"].ToString());
							currency[index].Round = Convert.ToDouble(sqlDataReader["Round"].ToString());
							currency[index].Divider = Convert.ToBoolean(sqlDataReader["Divider"].ToString());
							currency[index].StringDivider = sqlDataReader["StringDivider"].ToString();
							currency[index].UseInternational = Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());
							currency[index].UseAbbreviation = Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
							currency[index].Ignore = Convert.ToDouble(sqlDataReader["Ignore"].ToString());
							currency[index].Redebit = Convert.ToDouble(sqlDataReader["Redebit"].ToString());
							currency[index].RoundUp = Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
							currency[index].RoundDown = Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
							currency[index].Default = Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
							index = index + 1;
						}
					}
				}
				catch (SqlException se)
				{
					// A failure here leaves the new array, with its unread default slots, in place
					// of the old one.
					SqlExceptionError(se);
				}
				finally
				{
					sqlConnection.Close();
				}
			}
		}

		/// <summary>
		/// Loads the numbering, price group, reminder and file settings from the first active
		/// Settings row into the form's fields. Without such a row, every number sequence starts at
		/// 1 and steps by 1, reminders stay at one, and only the first price group has a name. On a
		/// SqlException the fields keep whatever they held before.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text += "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(text, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					minimumCustomerNumber = Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
					minimumTicketNumber = Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
					// Five price groups always exist, one for each PriceGroupNameN column, so code
					// that indexes 0 to 4 finds an object even when a name is blank.
					priceGroup = new PriceGroup[5];
					for (int i = 0; i < priceGroup.Length; i++)
					{
						priceGroup[i] = new PriceGroup();
					}
					priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
					priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
					priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
					priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
					priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
					// The first price group always gets a name: a blank one becomes "1", as in the
					// defaults used when no Settings row exists.
					if (priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}
					minimumOrderNumber = Convert.ToInt64(sqlDataReader["OrderNumberMin"].ToString());
					increamentOrderNumber = Convert.ToInt32(sqlDataReader["OrderNumberIncrement"].ToString());
					separateOrderNumber = Convert.ToBoolean(sqlDataReader["OrderNumberUseSeparate"].ToString());
					minimumAgreementNumber = Convert.ToInt64(sqlDataReader["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = Convert.ToInt32(sqlDataReader["OrderAgreementNumberIncrement"].ToString());
					minimumFeeNumber = Convert.ToInt64(sqlDataReader["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = Convert.ToInt32(sqlDataReader["OrderFeeNumberIncrement"].ToString());
					minimumBillNumber = Convert.ToInt64(sqlDataReader["BillNumberMin"].ToString());
					increamentBillNumber = Convert.ToInt32(sqlDataReader["BillNumberIncrement"].ToString());
					minimumCreditBillNumber = Convert.ToInt64(sqlDataReader["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = Convert.ToInt32(sqlDataReader["CreditBillNumberIncrement"].ToString());
					maxBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
					feeBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
					maxOneBillRemind = Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
					boolRebillRees = Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());
					if (strUpdateFeeDescription == null)
					{
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();
					noteFileOption = Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
					noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();
					customerFileOption = Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
					customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
				}
				else
				{
					minimumCustomerNumber = 1L;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					minimumTicketNumber = 1L;
					increamentTicketNumber = 1;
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
					minimumOrderNumber = 1L;
					increamentOrderNumber = 1;
					separateOrderNumber = true;
					minimumAgreementNumber = 1L;
					increamentAgreementNumber = 1;
					minimumFeeNumber = 1L;
					increamentFeeNumber = 1;
					minimumBillNumber = 1L;
					increamentBillNumber = 1;
					minimumCreditBillNumber = 1L;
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
			catch (SqlException se)
			{
				SqlExceptionError(se);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Counts the rows of table that match conditions, taking the key column to be the table
		/// name plus ID, so table Bill counts Bill.BillID. conditions is written after WHERE as
		/// given and must be a complete SQL condition. Returns -1 when the query fails.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			// -1 stays as the result when no row comes back, so callers can tell a failed count
			// from a count of zero.
			long rowCount = -1;
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = text + "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				sqlCommand.CommandText = string.Format(text, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// The count is converted as Int32 and widened into the long result.
					rowCount = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return -1;
			}
			finally
			{
				sqlConnection.Close();
			}
			return rowCount;
		}

		/// <summary>
		/// Copies the first active agreement post that searchString matches onto the bill
		/// newBillID, as a new active post with a new post number. It keeps the post's order and
		/// template links, amounts, VAT, intervals, description and dates. searchString is appended
		/// right after the Active test, so it must begin with its own AND, for example " AND
		/// AgreementPost.AgreementPostID = 5". Nothing is returned, and a failed read or insert is
		/// only reported through SqlExceptionError.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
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
			// The new post number is requested before the source row is read, whether or not a row
			// matches.
			string newPostNumber = GetNewPostNumber();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text3 = "";
				text3 = text3 + "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(text3, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// No match means there is nothing to copy; the finally block still closes the
				// connection.
				if (!sqlDataReader.HasRows)
				{
					return;
				}
				// Only the first matching row is read, so a searchString that matches several
				// posts copies just one of them.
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
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// One timestamp serves as both the created and the modified date, so the two are equal
			// on the new row.
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text3 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				string cmdText = text3;
				sqlCommand.CommandText = string.Format(cmdText, Name);
				AddTextParameter(sqlCommand, "@BillID", newBillID);
				AddTextParameter(sqlCommand, "@OrderAgreementID", orderAgreementID);
				AddTextParameter(sqlCommand, "@TemplateAgreementID", templateAgreementID);
				AddTextParameter(sqlCommand, "@Number", newPostNumber);
				// Numbers read back as text can carry a decimal comma under the client's culture.
				// Replacing it with a dot gives a form the server can parse, so 12,5 is sent as
				// 12.5.
				AddTextParameter(sqlCommand, "@Amount", amount.Replace(",", "."));
				AddTextParameter(sqlCommand, "@Price", price.Replace(",", "."));
				AddTextParameter(sqlCommand, "@Discount", discount.Replace(",", "."));
				AddTextParameter(sqlCommand, "@VatText", vatText);
				AddTextParameter(sqlCommand, "@VatPercent", vatPercent.Replace(",", "."));
				AddTextParameter(sqlCommand, "@Length", length.Replace(",", "."));
				AddTextParameter(sqlCommand, "@BillIntervall", billIntervall.Replace(",", "."));
				AddTextParameter(sqlCommand, "@BillIntervallDays", billIntervallDays.Replace(",", "."));
				AddTextParameter(sqlCommand, "@Description", description);
				// Dates are sent back as the reader's text form of the stored values, not through
				// ConvertToSqlDateTime.
				AddTextParameter(sqlCommand, "@StartDate", startDate);
				AddTextParameter(sqlCommand, "@BillDate", billDate);
				AddTextParameter(sqlCommand, "@DateCreated", ConvertToSqlDateTime(now));
				AddTextParameter(sqlCommand, "@DateModified", ConvertToSqlDateTime(now));
				AddTextParameter(sqlCommand, "@UserCreated", loggedInUser.UserName);
				AddTextParameter(sqlCommand, "@UserModified", loggedInUser.UserName);
				sqlConnection.Open();
				// ExecuteReader runs the INSERT; the reader it returns is closed with the
				// connection in the finally block.
				sqlCommand.ExecuteReader();
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Copies the first active service post that searchString matches onto newBillID, in the
		/// same way as CopyAgreementPostToBill. It copies only the service columns, with no length,
		/// billing intervals or start date, and searchString must again begin with AND.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			string billDate = "";
			string newPostNumber = GetNewPostNumber();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text3 = "";
				text3 = text3 + "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(text3, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (!sqlDataReader.HasRows)
				{
					return;
				}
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
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text3 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				string cmdText = text3;
				sqlCommand.CommandText = string.Format(cmdText, Name);
				AddTextParameter(sqlCommand, "@BillID", newBillID);
				AddTextParameter(sqlCommand, "@OrderServiceID", orderServiceID);
				AddTextParameter(sqlCommand, "@TemplateServiceID", templateServiceID);
				AddTextParameter(sqlCommand, "@Number", newPostNumber);
				// Decimal commas become dots for the same reason as in the agreement post copy.
				AddTextParameter(sqlCommand, "@Amount", amount.Replace(",", "."));
				AddTextParameter(sqlCommand, "@Price", price.Replace(",", "."));
				AddTextParameter(sqlCommand, "@Discount", discount.Replace(",", "."));
				AddTextParameter(sqlCommand, "@VatText", vatText);
				AddTextParameter(sqlCommand, "@VatPercent", vatPercent.Replace(",", "."));
				AddTextParameter(sqlCommand, "@Description", description);
				AddTextParameter(sqlCommand, "@BillDate", billDate);
				AddTextParameter(sqlCommand, "@DateCreated", ConvertToSqlDateTime(now));
				AddTextParameter(sqlCommand, "@DateModified", ConvertToSqlDateTime(now));
				AddTextParameter(sqlCommand, "@UserCreated", loggedInUser.UserName);
				AddTextParameter(sqlCommand, "@UserModified", loggedInUser.UserName);
				sqlConnection.Open();
				sqlCommand.ExecuteReader();
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
	}
}
