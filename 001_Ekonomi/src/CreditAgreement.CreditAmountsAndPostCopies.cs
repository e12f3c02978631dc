/*
 * Computes credit-bill totals and copies bill posts, using SQL Server queries against the shared
 * databaseConnection2. GetCreditBillAmount adds up agreement, service and fee posts linked to a
 * credit bill, and the type code picks which sum it returns. UpdateCurrenciesFromDatabase and
 * LoadDatabaseSettings refill the form's currency array and numbering and reminder fields from the
 * Currency and Settings tables. CountRowsInTable counts rows under a condition the caller writes.
 * The two Copy methods read one existing post and insert a copy tied to another bill. Each query
 * opens the connection and closes it in a finally block, so a method can run several queries in
 * sequence on one SqlConnection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CreditAgreement : Form
	{
		/// <summary>
		/// Finds the credit bill by creditBillID or, when that is empty, by active BillNumber plus
		/// an optional currency filter. It then runs three queries one after another (agreement,
		/// service and fee posts), each joined through its Credit*Post link table, and adds every
		/// active row into four running sums. type picks the result: 1 VAT, 2 net total, 3 total
		/// including VAT, 4 number of posts, and any other value gives 0. A SqlException in any of
		/// the three queries returns 0, and the sums built so far are dropped.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// Returns 0 without touching the database when both keys are blank after trimming. The
			// later branch tests creditBillID untrimmed, so a whitespace-only ID still selects the
			// ID query.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0.0;
			}
			// The five sums are doubles. postCount is returned as a double for type 4 so that
			// every result shares one return type.
			double total = 0.0;
			double postAmount = 0.0;
			double totalIncludingVat = 0.0;
			double vatAmount = 0.0;
			double postCount = 0.0;
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string currencyCondition = "";
			// The currency filter is only added to the BillNumber branches below. A lookup by
			// creditBillID ignores currency.
			if (currency != "")
			{
				currencyCondition = " AND CreditBill.Currency = @Currency";
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// Both branches require Active = 'True' on the post and on its link row. The
				// number branch also requires an active CreditBill.
				if (creditBillID != "")
				{
					query = query + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
				}
				else
				{
					query = query + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				// The query text has no {0} placeholder, so Format leaves it unchanged.
				sqlCommand.CommandText = string.Format(query, Name);
				// All three parameters are always added, even when the chosen query text does not
				// reference them. Unused parameters are ignored by SQL Server.
				sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				sqlCommand.Parameters.AddWithValue("@Number", number ?? "");
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// An agreement post's net amount comes from CalculateAgreementPrice, which
						// gets price, amount, discount and both billing-interval values. Length is
						// selected but not passed to it.
						postAmount = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
						total += postAmount;
						// VAT is applied per post, not on the grand total. For a post of 400 at 25
						// percent this adds 500 to the total including VAT and 100 to the VAT sum.
						totalIncludingVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + totalIncludingVat;
						vatAmount = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + vatAmount;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return 0.0;
			}
			finally
			{
				// The connection must be closed here before the next query's Open on the same
				// object, because an already-open SqlConnection cannot be opened again. Closing it
				// also ends this query's reader.
				sqlConnection.Close();
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string query2 = "";
				query2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
				{
					query2 = query2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
				}
				else
				{
					query2 = query2 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				sqlCommand2.CommandText = string.Format(query2, Name);
				sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID);
				sqlCommand2.Parameters.AddWithValue("@Number", number ?? "");
				sqlCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						// A service post has no billing interval. Net is price times amount less a
						// percentage discount: price 200, amount 3, discount 10 gives 600 gross
						// and 540 net. At 25 percent VAT that adds 675 including VAT and 135 VAT.
						double grossAmount = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
						postAmount = (100.0 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100.0 * grossAmount;
						total += postAmount;
						totalIncludingVat = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + totalIncludingVat;
						vatAmount = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * postAmount / 100.0 + vatAmount;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
				return 0.0;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				SqlCommand sqlCommand3 = new SqlCommand();
				sqlCommand3.Connection = sqlConnection;
				sqlCommand3.CommandType = CommandType.Text;
				string query3 = "";
				query3 = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
				{
					query3 = query3 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
				}
				else
				{
					query3 = query3 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				sqlCommand3.CommandText = string.Format(query3, Name);
				sqlCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				sqlCommand3.Parameters.AddWithValue("@Number", number ?? "");
				sqlCommand3.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
				if (sqlDataReader3.HasRows)
				{
					while (sqlDataReader3.Read())
					{
						// A fee post's price is taken as its net amount, with no quantity or
						// discount. For example, 50 at 25 percent adds 50 net, 62.5 including VAT
						// and 12.5 VAT.
						postAmount = Convert.ToDouble(sqlDataReader3["Price"].ToString());
						total += postAmount;
						totalIncludingVat = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + totalIncludingVat;
						vatAmount = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * postAmount / 100.0 + vatAmount;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException ex3)
			{
				SqlExceptionError(ex3);
				return 0.0;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The four sums are only final after all three queries have succeeded. Checking type
			// any earlier would leave out service and fee posts.
			if (type == 1)
			{
				return vatAmount;
			}
			if (type == 2)
			{
				return total;
			}
			if (type == 3)
			{
				return totalIncludingVat;
			}
			if (type == 4)
			{
				return postCount;
			}
			return 0.0;
		}

		/// <summary>
		/// Same lookup with no currency filter. The empty string skips the currency condition.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Refreshes the currency array from the Currency table. When an array is already loaded,
		/// it reloads only if some Currency row has a DateModified within the last eight hours, and
		/// otherwise keeps the current array. A null or empty array always reloads.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			// Freshness check: with an array already present, it looks for any Currency row
			// changed in the last eight hours. No such row means the cached array stays and the
			// method returns.
			if (currency != null && currency.Length > 0)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string query = "";
					DateTime dateTime = DateTime.Now.AddHours(-8.0);
					// The cutoff is built from local time, DateTime.Now minus 8 hours, then
					// formatted by ConvertToSqlDateTime and placed in the query as text.
					query = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dateTime) + "' ";
					sqlCommand.CommandText = string.Format(query, Name);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
					}
					else
					{
						// Closing here before returning is harmless, because the finally block
						// closes again and Close on a closed connection does nothing.
						sqlConnection.Close();
						return;
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			// The number of active currencies sets the array size before the details are read. A
			// SqlException here returns and leaves the previous array in place.
			int currencyCount = 0;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string query2 = "";
				query2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				sqlCommand2.CommandText = string.Format(query2, Name);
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
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				currency = null;
			}
			catch (Exception)
			{
			}
			// Every slot is filled with a new Currencies object, so later code can set fields
			// without null checks. Slots that the detail query does not reach keep default values.
			currency = new Currencies[currencyCount];
			int index = 0;
			if (0 < currency.Length)
			{
				do
				{
					currency[index] = new Currencies();
					index++;
				}
				while (index < currency.Length);
			}
			// With zero active currencies the array stays empty and no detail query runs.
			if (currency.Length == 0)
			{
				return;
			}
			try
			{
				SqlCommand sqlCommand3 = new SqlCommand();
				sqlCommand3.Connection = sqlConnection;
				sqlCommand3.CommandType = CommandType.Text;
				string query3 = "";
				query3 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
				sqlCommand3.CommandText = string.Format(query3, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
				int row = 0;
				if (sqlDataReader3.HasRows)
				{
					// row < currency.Length stops at the counted size, so active rows added
					// between the count and this query are not stored past the array's end.
					while (sqlDataReader3.Read() && row < currency.Length)
					{
						currency[row].International = sqlDataReader3["International"].ToString();
						currency[row].Name = sqlDataReader3["Name"].ToString();
						currency[row].Abbreviation = sqlDataReader3["Abbreviation"].ToString();
						currency[row].Suffix = Convert.ToBoolean(sqlDataReader3["Suffix"].ToString());
						currency[row].Decimals = Convert.ToInt16(sqlDataReader3["Decimals"].ToString());
						currency[row].Round = Convert.ToDouble(sqlDataReader3["Round"].ToString());
						currency[row].Divider = Convert.ToBoolean(sqlDataReader3["Divider"].ToString());
						currency[row].StringDivider = sqlDataReader3["StringDivider"].ToString();
						currency[row].UseInternational = Convert.ToBoolean(sqlDataReader3["UseInternational"].ToString());
						currency[row].UseAbbreviation = Convert.ToBoolean(sqlDataReader3["UseAbbreviation"].ToString());
						currency[row].Ignore = Convert.ToDouble(sqlDataReader3["Ignore"].ToString());
						currency[row].Redebit = Convert.ToDouble(sqlDataReader3["Redebit"].ToString());
						currency[row].RoundUp = Convert.ToBoolean(sqlDataReader3["RoundUp"].ToString());
						currency[row].RoundDown = Convert.ToBoolean(sqlDataReader3["RoundDown"].ToString());
						// The database column DefaultCurrency is stored in the Default property.
						currency[row].Default = Convert.ToBoolean(sqlDataReader3["DefaultCurrency"].ToString());
						row++;
					}
				}
			}
			catch (SqlException ex3)
			{
				// On failure the array keeps the default objects and any rows already filled.
				// Unlike the earlier steps, this path does not return early, but the method ends
				// here anyway.
				SqlExceptionError(ex3);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Loads numbering ranges, price-group names, reminder settings and file options from the
		/// first active Settings row. With no active row it sets fixed defaults instead. On a
		/// SqlException no defaults are applied, and any field not set before the failure keeps its
		/// earlier value.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(query, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// Each value is read as text and converted. Counters use Int64 minimums with
					// Int32 increments.
					minimumCustomerNumber = Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
					minimumTicketNumber = Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
					if (priceGroup != null)
					{
						try
						{
							priceGroup = null;
						}
						catch (Exception)
						{
						}
					}
					// The price-group array is always rebuilt with exactly five entries.
					// PriceGroupName1 to PriceGroupName5 fill positions 0 to 4.
					priceGroup = new PriceGroup[5];
					int index = 0;
					while (index < priceGroup.Length)
					{
						priceGroup[index] = new PriceGroup();
						index++;
					}
					priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
					priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
					priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
					priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
					priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
					// The first price group always gets a name, "1" when the stored name is blank.
					// The other four may stay empty.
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
					// The reminder count and fee are converted through Int32 and then cast to
					// short.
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
					// Defaults used when no active Settings row exists: every minimum and
					// increment is 1, separate order numbering is on, and the boolean options are
					// off.
					minimumCustomerNumber = 1L;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					minimumTicketNumber = 1L;
					increamentTicketNumber = 1;
					if (priceGroup != null)
					{
						try
						{
							priceGroup = null;
						}
						catch (Exception)
						{
						}
					}
					priceGroup = new PriceGroup[5];
					int index2 = 0;
					while (index2 < priceGroup.Length)
					{
						priceGroup[index2] = new PriceGroup();
						index2++;
					}
					// These match the found-row path: five groups, with only the first named, as
					// "1".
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
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Returns how many rows in table match conditions, or -1 on a SqlException. The counted
		/// column is the table name followed by "ID". Bill with "Active = 'True'" becomes SELECT
		/// COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			long result = -1L;
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				// conditions goes in as raw SQL after WHERE, so it must be a complete boolean
				// expression, and table must have a column named after itself plus ID.
				query = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				sqlCommand.CommandText = string.Format(query, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// COUNT always returns a single row, so result is normally replaced. The
					// initial -1 remains only if no row comes back.
					result = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return -1L;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Copies the first active AgreementPost matching searchString into a new active
		/// AgreementPost row tied to newBillID. The copy gets a fresh post number, current
		/// timestamps and the logged-in user as creator and modifier. Nothing is inserted when no
		/// row matches or the read fails.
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
			// A new post number is taken before the lookup, so one is requested even when no
			// source row is found.
			string newPostNumber = GetNewPostNumber();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				// searchString is appended directly after the Active test, so it must start with a
				// connector such as " AND ...". An empty string matches every active post, and
				// only the first row read is copied.
				query = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(query, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (!sqlDataReader.HasRows)
				{
					return;
				}
				// Only the first matching row is read. Every column is held as text until the
				// insert.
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
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// One timestamp is used for both DateCreated and DateModified, so the two are equal on
			// the new row.
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string insertQuery = "";
				insertQuery = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.CommandText = string.Format(insertQuery, Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				sqlCommand2.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Numeric values read back as text may use a comma decimal separator under the
				// current culture. Replacing it with a dot gives the dot form sent in the
				// parameter.
				sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				// Dates are passed on exactly as their ToString text from the source row.
				sqlCommand2.Parameters.AddWithValue("@StartDate", startDate);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlCommand2.ExecuteReader();
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Does for ServicePost what CopyAgreementPostToBill does for AgreementPost: it copies the
		/// first active match of searchString to a new row under newBillID with a new post number.
		/// Service posts carry no length, billing interval or start date, so fewer columns are
		/// copied.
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
				string query = "";
				// As in the agreement copy, searchString must begin with a connector such as " AND
				// ...", and it is appended after the Active test.
				query = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(query, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// No matching service post means no insert. The finally block still closes the
				// connection.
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
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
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
				string insertQuery = "";
				insertQuery = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.CommandText = string.Format(insertQuery, Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				sqlCommand2.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Commas in numeric text are turned into dots, as in the agreement copy.
				sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				// Both timestamps come from the single now value taken before the insert.
				sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlCommand2.ExecuteReader();
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
	}
}
