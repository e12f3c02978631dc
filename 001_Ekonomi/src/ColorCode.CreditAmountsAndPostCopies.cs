/*
 * Database helpers of ColorCode that total credit bills, refresh the cached currency list and
 * settings, count table rows and copy bill rows. Each method gets a connection from
 * ConnectToDatabase with databaseConnection2 and runs one or more SQL statements in turn. Each
 * statement's finally block closes that same connection before the next statement opens it again.
 * A SqlException is passed to SqlExceptionError and ends the method with a neutral result: 0, -1,
 * or the shared fields left as far as they got. Results go either to the caller as a number or
 * into shared fields such as currency, priceGroup and the number-series fields that other parts of
 * the form read. The two copy methods each duplicate one agreement or service row under a new bill
 * ID and post number.
 */
namespace Ekonomi
{
	using System;
	using System.ComponentModel;
	using System.Configuration;
	using System.Data;
	using System.Data.SqlClient;
	using System.Management;
	using System.Windows.Forms;

	public partial class ColorCode : System.Windows.Forms.Form
	{
		/// <summary>
		/// Totals a credit bill from its credited agreement, service and fee rows and returns one
		/// of four running figures chosen by type, as listed at the end. A non-empty creditBillID
		/// selects the credit bill directly, and currency is then not used. Otherwise number is
		/// matched against CreditBill.BillNumber, narrowed to one currency when currency is not
		/// empty. Both IDs must be non-null, since both are trimmed first.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// With neither a credit bill ID nor a bill number there is nothing to select, so 0 is
			// returned without touching the database.
			if(creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0;
			}
			// The totals and the row count carry across all three queries below, so each query
			// adds to what the earlier ones found. Example with one agreement row of 100 at 25 %
			// VAT and one fee of 20 at 0 %: amount 120, VAT 25, with VAT 145, items 2.
			double itemRowAmount = 0, totalAmount = 0, totalVatAmount = 0, totalWithVatAmount = 0;
			double itemCount = 0;

			SqlDataReader dataReader;
			SqlConnection sqlConn = new SqlConnection();
			// The same connection object is opened and closed once per query; each finally closes
			// it so that the next Open succeeds, because Open on a connection that is still open
			// throws.
			sqlConn = ConnectToDatabase(databaseConnection2);

			string currencyCondition = "";
			// The currency condition is appended only in the bill-number branches, where
			// CreditBill is joined in; the creditBillID branches do not join that table, so the
			// condition stays out of them.
			if(currency != "")
				currencyCondition = " AND CreditBill.Currency = @currency";

			try
			{
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				mySqlStatement = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// The branch is chosen by the untrimmed creditBillID, so only an ID that is
				// exactly empty falls through to the bill-number form.
				if(creditBillID != "")
				{
					// Only rows active on both sides count, so a credited row that is deactivated
					// in either table drops out of the total.
					mySqlStatement = mySqlStatement + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
					mySqlCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
				}
				else
				{
					mySqlStatement = mySqlStatement + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
					mySqlCommand.Parameters.AddWithValue("@number", number);
					if(currencyCondition != "")
						mySqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
				}				
				// None of these statements holds a format placeholder, so String.Format returns
				// them unchanged.
				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();
				dataReader = mySqlCommand.ExecuteReader();
				if(dataReader.HasRows)
				{
					while (dataReader.Read())
					{
						short tempBillIntervallDays;
						DateTime tempDatetime;

						tempBillIntervallDays = System.Convert.ToInt16(dataReader["BillIntervallDays"].ToString());

						// The row amount of an agreement row comes from CalculateAgreementPrice
						// with price, amount, discount, billing interval and interval days; no VAT
						// is in it yet.
						itemRowAmount = CalculateAgreementPrice(System.Convert.ToDouble(dataReader["Price"].ToString()),System.Convert.ToDouble(dataReader["Amount"].ToString()),System.Convert.ToDouble(dataReader["Discount"].ToString()), System.Convert.ToDouble(dataReader["BillIntervall"].ToString()), System.Convert.ToDouble(dataReader["BillIntervallDays"].ToString()));

						totalAmount = totalAmount + itemRowAmount;
						// VAT is applied per row with that row's own rate: a rate of 25 turns a
						// row amount of 100 into 125 with VAT and adds 25 to the VAT total, so
						// rows at different rates sum correctly.
						totalWithVatAmount = (((System.Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100)  / 100) * itemRowAmount) + totalWithVatAmount;
						totalVatAmount = (System.Convert.ToDouble(dataReader["VatPercent"].ToString()) * itemRowAmount / 100) + totalVatAmount;
						
						itemCount = itemCount + 1;
						continue;
					}
				}
				else {}
			}

			catch(SqlException eSql)
			{
				// On a database error the whole figure is abandoned and 0 is returned, the same
				// value as for a credit bill without rows; finally still closes the connection.
				SqlExceptionError(eSql);
				return 0;
			}
			finally
			{
				sqlConn.Close();
			}

			// Second query: credited service rows, selected in the same two ways as the agreement
			// rows above.
			try
			{
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				mySqlStatement = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if(creditBillID != "")
				{
					mySqlStatement = mySqlStatement + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
					mySqlCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
				}
				else
				{
					mySqlStatement = mySqlStatement + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
					mySqlCommand.Parameters.AddWithValue("@number", number);
					if(currencyCondition != "")
						mySqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
				}				
				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();
				dataReader = mySqlCommand.ExecuteReader();
				if(dataReader.HasRows)
				{
					while (dataReader.Read())
					{
						double tempServicePrice = 0;
						tempServicePrice =System.Convert.ToDouble(dataReader["Price"].ToString()) * System.Convert.ToDouble(dataReader["Amount"].ToString());

						// Discount is a percentage taken off price times amount: price 50, amount
						// 2 and discount 10 give (100 - 10) / 100 * 100 = 90.
						itemRowAmount = (100 - System.Convert.ToDouble(dataReader["Discount"].ToString())) / 100 * tempServicePrice;

						totalAmount = totalAmount + itemRowAmount;
						totalWithVatAmount = (((System.Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100)  / 100) * itemRowAmount) + totalWithVatAmount;
						totalVatAmount = (System.Convert.ToDouble(dataReader["VatPercent"].ToString()) * itemRowAmount / 100) + totalVatAmount;
						
						itemCount = itemCount + 1;
						continue;
					}
				}
				else {}
			}

			catch(SqlException eSql)
			{
				SqlExceptionError(eSql);
				return 0;
			}
			finally
			{
				sqlConn.Close();
			}

			//Bill fee
			try
			{
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				// Fee rows carry only a price and a VAT rate, with no amount or discount, so each
				// price counts directly as one row amount.
				mySqlStatement = "SELECT FeePost.Price,FeePost.VatPercent";
				if(creditBillID != "")
				{
					mySqlStatement = mySqlStatement + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
					mySqlCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
				}
				else
				{
					mySqlStatement = mySqlStatement + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
					mySqlCommand.Parameters.AddWithValue("@number", number);
					if(currencyCondition != "")
						mySqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
				}				
				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();
				dataReader = mySqlCommand.ExecuteReader();
				if(dataReader.HasRows)
				{
					while (dataReader.Read())
					{
						itemRowAmount = System.Convert.ToDouble(dataReader["Price"].ToString());

						totalAmount = totalAmount + itemRowAmount;
						totalWithVatAmount = (((System.Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100)  / 100) * itemRowAmount) + totalWithVatAmount;
						totalVatAmount = (System.Convert.ToDouble(dataReader["VatPercent"].ToString()) * itemRowAmount / 100) + totalVatAmount;
						
						itemCount = itemCount + 1;
						continue;
					}
				}
				else {}
			}

			catch(SqlException eSql)
			{
				SqlExceptionError(eSql);
				return 0;
			}
			finally
			{
				sqlConn.Close();
			}

			//1 = VAT, 2 = Amount, 3 = Total, 4 = Items
			if(type == 1)
				return totalVatAmount;
			else if (type == 2)
				return totalAmount;
			else if (type == 3)
				return totalWithVatAmount;
			else if (type == 4)
				return itemCount;
			
			else
				return 0;
		}
		/// <summary>
		/// The same total without a currency filter; the empty currency leaves the
		/// CreditBill.Currency condition out of the bill-number query.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}
		
		/// <summary>
		/// Rebuilds the shared currency array from the active Currency rows, or keeps it when it is
		/// already filled and no currency has changed lately. The array is replaced, not updated in
		/// place, so references taken to its old entries keep the old values.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection sqlConn = new SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);

			int currencyCount;

			////////////////////////////////////////////////////////////
			//
			//	checks to see if ther have been any modified currencies lately
			//
			////////////////////////////////////////////////////////////

			if(currency != null && currency.Length > 0)
			{	
				// Only a filled array is checked; with none yet, or an empty one, this check is
				// skipped and the reload below always runs.
				SqlDataReader dataReader;

				try
				{			
					SqlCommand mySqlCommand;
					mySqlCommand = new SqlCommand();
					mySqlCommand.Connection = sqlConn;
					mySqlCommand.CommandType = CommandType.Text;

					string mySqlStatement = "";

					DateTime tempDateTime = DateTime.Now;

					// Any Currency row changed within the last 8 hours, by DateModified against
					// local time, forces a full reload; a change made at 09:00 still triggers a
					// reload at 16:59 but no longer at 17:01.
					tempDateTime = tempDateTime.AddHours(-8);
					// Only the existence of such a row matters, so TOP 1 of one column is enough;
					// the cutoff goes in as a quoted literal built by ConvertToSqlDateTime.
					mySqlStatement = "SELECT TOP 1  CurrencyID FROM Currency WHERE " + " DateModified > '" + ConvertToSqlDateTime(tempDateTime) + "' ";

					mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

					sqlConn.Open();

					dataReader = mySqlCommand.ExecuteReader();

					int itemRowsChanged = 0;
					// With a recent change the row is read and control falls through to the
					// reload; with none the method ends here and the current array stays in use.
					if (dataReader.HasRows)
					{
						dataReader.Read();
					}
					else
					{
						//No changes made since last update - no need to update
						sqlConn.Close();
						return;
					}
				}

				catch(SqlException eSql)
				{
					// A failed check ends the method before the reload, so the old array stays in
					// use.
					SqlExceptionError(eSql);
					return;
				}
				finally
				{
					sqlConn.Close();
				}
			}

			////////////////////////////////////////////////////////////
			//
			//	Count number of currencies
			//
			////////////////////////////////////////////////////////////

			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				// The count sizes the array; the fetch below uses the same Active = 'True' filter,
				// so both see the same set of rows unless the table changes in between.
				mySqlStatement = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				SqlDataReader dataReader = mySqlCommand.ExecuteReader();

				if (dataReader.HasRows)
				{
					dataReader.Read();
					// COUNT always yields one row, so currencyCount is set here; the else branch
					// only guards the read.
					currencyCount = System.Convert.ToInt32(dataReader["COUNT"].ToString());
				}
				else {	currencyCount = 0;
				}
			}

			catch(SqlException eSql)
			{
				// If counting fails nothing has been replaced yet, so the old array remains.
				SqlExceptionError(eSql);
				return;
			}
			finally
			{
				sqlConn.Close();
			}

			////////////////////////////////////////////////////////////
			//
			//	Setting up the currency array
			//
			////////////////////////////////////////////////////////////

			try
			{
				currency = null;
			}
			catch(Exception)
			{
				//Exit.
			}

			// From here the old entries are gone: the array holds currencyCount fresh Currencies
			// objects. With zero active currencies it is an empty array, not null, and the method
			// returns before the fetch.
			currency = new Currencies[currencyCount];

			for(int i = 0; i < currency.Length; i = i + 1)
			{
				currency[i] = new Currencies();
			}

			if(currency.Length == 0)
			{
				return;
			}

			////////////////////////////////////////////////////////////
			//
			//	Get the currencies
			//
			////////////////////////////////////////////////////////////

			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				mySqlStatement = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				SqlDataReader dataReader = mySqlCommand.ExecuteReader();

				currencyCount = 0;
				if (dataReader.HasRows)
				{
					// The length guard stops at the counted size if rows were added after
					// counting; if rows were removed, the trailing entries stay as freshly
					// constructed objects.
					while (dataReader.Read() && currencyCount < currency.Length)
					{
						currency[currencyCount].International = dataReader["International"].ToString();
						currency[currencyCount].Name = dataReader["Name"].ToString();
						currency[currencyCount].Abbreviation = dataReader["Abbreviation"].ToString();
						// Bit columns read as "True" or "False" text, which Convert.ToBoolean
						// parses; a NULL reads as empty text and throws FormatException, which
						// only SqlException handling does not catch.
						currency[currencyCount].Suffix = System.Convert.ToBoolean(dataReader["Suffix"].ToString());
						currency[currencyCount].Decimals = System.Convert.ToInt16(dataReader["Decimals"].ToString());
						currency[currencyCount].Round = System.Convert.ToDouble(dataReader["Round"].ToString());
						currency[currencyCount].Divider = System.Convert.ToBoolean(dataReader["Divider"].ToString());
						currency[currencyCount].StringDivider = dataReader["StringDivider"].ToString();
						currency[currencyCount].UseInternational = System.Convert.ToBoolean(dataReader["UseInternational"].ToString());
						currency[currencyCount].UseAbbreviation = System.Convert.ToBoolean(dataReader["UseAbbreviation"].ToString());
						currency[currencyCount].Ignore = System.Convert.ToDouble(dataReader["Ignore"].ToString());
						currency[currencyCount].Redebit = System.Convert.ToDouble(dataReader["Redebit"].ToString());
						currency[currencyCount].RoundUp = System.Convert.ToBoolean(dataReader["RoundUp"].ToString());
						currency[currencyCount].RoundDown = System.Convert.ToBoolean(dataReader["RoundDown"].ToString());
						currency[currencyCount].Default = System.Convert.ToBoolean(dataReader["DefaultCurrency"].ToString());

						currencyCount = currencyCount + 1;
						continue;
					}
				}
			}

			catch(SqlException eSql)
			{
				// A failed fetch returns with the new array already in place, holding the entries
				// read before the error and default ones after them.
				SqlExceptionError(eSql);
				return;
			}

			finally
			{
				sqlConn.Close();
			}
		}

		/// <summary>
		/// Loads the number series, price group names, reminder rules and file options from the
		/// first active Settings row into the shared fields, or sets fixed defaults when no active
		/// row exists.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection sqlConn = new SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);
			SqlDataReader dataReader;
			
			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				// TOP 1 has no ORDER BY, so with several active rows the server picks which one is
				// used.
				mySqlStatement = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate," +
					"OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription," +
					"NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				dataReader = mySqlCommand.ExecuteReader();

				if (dataReader.HasRows)
				{
					dataReader.Read();

					// The ...Min columns are read as long and the ...Increment columns as int;
					// text that does not convert throws out of the method, since only SqlException
					// is caught, and finally still closes the connection.
					minimumCustomerNumber = System.Convert.ToInt64(dataReader["CustomerNumberMin"].ToString());
					increamentCustomerNumber = System.Convert.ToInt32(dataReader["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = System.Convert.ToBoolean(dataReader["CustomerNumberGenerate"].ToString());
					minimumTicketNumber = System.Convert.ToInt64(dataReader["TicketNumberMin"].ToString());
					increamentTicketNumber = System.Convert.ToInt32(dataReader["TicketNumberIncrement"].ToString());

					if(priceGroup != null)
					{
						try
						{
							priceGroup = null;
						}
						catch(Exception)
						{
							//Exit.
						}
					}

					// Price groups are rebuilt as exactly five entries on every load, named from
					// the five columns in order.
					priceGroup = new PriceGroup[5];

					for(int i = 0; i < priceGroup.Length; i = i + 1)
					{
						priceGroup[i] = new PriceGroup();
					}

					priceGroup[0].Name = dataReader["PriceGroupName1"].ToString();
					priceGroup[1].Name = dataReader["PriceGroupName2"].ToString();
					priceGroup[2].Name = dataReader["PriceGroupName3"].ToString();
					priceGroup[3].Name = dataReader["PriceGroupName4"].ToString();
					priceGroup[4].Name = dataReader["PriceGroupName5"].ToString();

					// The first price group always gets a name: an empty or blank name becomes
					// "1"; the other four may stay empty.
					if(priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}

					minimumOrderNumber = System.Convert.ToInt64(dataReader["OrderNumberMin"].ToString());
					increamentOrderNumber = System.Convert.ToInt32(dataReader["OrderNumberIncrement"].ToString());
					separateOrderNumber = System.Convert.ToBoolean(dataReader["OrderNumberUseSeparate"].ToString());

					minimumAgreementNumber = System.Convert.ToInt64(dataReader["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = System.Convert.ToInt32(dataReader["OrderAgreementNumberIncrement"].ToString());

					minimumFeeNumber = System.Convert.ToInt64(dataReader["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = System.Convert.ToInt32(dataReader["OrderFeeNumberIncrement"].ToString());

					minimumBillNumber = System.Convert.ToInt64(dataReader["BillNumberMin"].ToString());
					increamentBillNumber = System.Convert.ToInt32(dataReader["BillNumberIncrement"].ToString());

					minimumCreditBillNumber = System.Convert.ToInt64(dataReader["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = System.Convert.ToInt32(dataReader["CreditBillNumberIncrement"].ToString());

					// The reminder counts go through int and are cast to short without a check, so
					// a value beyond the short range wraps: 70000 would become 4464.
					maxBillRemind = (short)System.Convert.ToInt32(dataReader["BillRemindMax"].ToString());
					feeBillRemind = (short)System.Convert.ToInt32(dataReader["BillRemindFee"].ToString());
					maxOneBillRemind = System.Convert.ToBoolean(dataReader["BillRemindMaxOneFee"].ToString());
					boolRebillRees = System.Convert.ToBoolean(dataReader["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = System.Convert.ToBoolean(dataReader["BillRemindUpdate"].ToString());

					if(strUpdateFeeDescription == null) 
					{
						strUpdateFeeDescription = "";
					}

					// The description is always taken from the row, even when it is empty.
					strUpdateFeeDescription = dataReader["BillRemindUpdateDescription"].ToString();

					// The note and customer file options and folders are set only from a settings
					// row; the default branch leaves them as they were.
					noteFileOption = Convert.ToInt16(dataReader["NoteFileOption"].ToString());
					noteFileFolder = dataReader["NoteFileFolder"].ToString();
					customerFileOption = Convert.ToInt16(dataReader["CustomerFileOption"].ToString());
					customerFileFolder = dataReader["CustomerFileFolder"].ToString();
					
				}
				else
				{
					//Standard settings:
					minimumCustomerNumber = 1;
					// Defaults when no active settings row exists: every number series starts at 1
					// and steps by 1, and customer numbers are not generated.
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					minimumTicketNumber = 1;
					increamentTicketNumber = 1;
					if(priceGroup != null)
					{
						try
						{
							priceGroup = null;
						}
						catch(Exception)
						{
							//Exit.
						}
					}

					priceGroup = new PriceGroup[5];

					for(int i = 0; i < priceGroup.Length; i = i + 1)
					{
						priceGroup[i] = new PriceGroup();
					}
					// As with a settings row, only the first price group gets a name by default.
					priceGroup[0].Name = "1";
					priceGroup[1].Name = "";
					priceGroup[2].Name = "";
					priceGroup[3].Name = "";
					priceGroup[4].Name = "";

					minimumOrderNumber = 1;
					increamentOrderNumber = 1;
					// Separate order numbering is on by default.
					separateOrderNumber = true;

					minimumAgreementNumber = 1;
					increamentAgreementNumber = 1;

					minimumFeeNumber = 1;
					increamentFeeNumber = 1;

					minimumBillNumber = 1;
					increamentBillNumber = 1;

					minimumCreditBillNumber = 1;
					increamentCreditBillNumber = 1;

					// maxBillRemind and feeBillRemind both default to 1, and all reminder switches
					// are off.
					maxBillRemind = 1;
					feeBillRemind = 1;
					maxOneBillRemind = false;
					boolRebillRees = false;
					boolUpdateFeeDescription = false;

					if(strUpdateFeeDescription == null) 
					{
						strUpdateFeeDescription = "";
					}

					strUpdateFeeDescription = "";
				}
			}

			catch(SqlException eSql)
			{
				// On a database error, whatever fields were assigned before the error keep their
				// new values and the rest keep their old ones.
				SqlExceptionError(eSql);
				return;
			}

			finally
			{
				sqlConn.Close();
			}
		}

		/// <summary>
		/// Counts rows of a table by its ID column, which must be named as the table plus "ID"; for
		/// table "Bill" the statement counts Bill.BillID. conditions is placed after WHERE as it
		/// stands, so it must be a complete condition such as "Active = 'True'".
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			// -1 marks failure; it is replaced by the count whenever the query runs.
			long rowCount = -1;

			SqlConnection sqlConn = new SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);

			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				mySqlStatement = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				SqlDataReader dataReader = mySqlCommand.ExecuteReader();

				if (dataReader.HasRows)
				{
					// COUNT always returns a single row, so when the query runs rowCount ends at 0
					// or more.
					dataReader.Read();
					rowCount = System.Convert.ToInt32(dataReader["COUNT"].ToString());
				}
				else {}
			}

			catch(SqlException eSql)
			{
				SqlExceptionError(eSql);
				return -1;
			}

			finally
			{
				sqlConn.Close();
			}

			return rowCount;
		}
		
		/// <summary>
		/// Copies the first active AgreementPost row matched by searchString into a new
		/// AgreementPost row that belongs to newBillID, with a new post number, fresh creation and
		/// modification dates and the logged-in user as creator. searchString is appended right
		/// after "Active = 'True'", so it must be empty or begin with a connector such as " AND ".
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConn = new SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);

			string temp = "";
			string orderAgreementID = temp, templateAgreementID =  temp, amount =  temp, price =  temp, discount =  temp, vatText =  temp, vatPercent =  temp, length =  temp, billIntervall =  temp, billIntervallDays =  temp, itemDescription =  temp, startDate =  temp, billDate =  temp;
			
			SqlDataReader dataReader;
			string newPostNumber;
			
			// The new post number is taken once, before the source row is read.
			newPostNumber = GetNewPostNumber();
			
			////////////////////////////////////////////////////////////
			//
			//	Get the one to copy from
			//
			////////////////////////////////////////////////////////////

			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				mySqlStatement = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText " +
					" FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				dataReader = mySqlCommand.ExecuteReader();

				if (dataReader.HasRows)
				{
					// Only the first matching row is read; further matches are not copied.
					dataReader.Read();

					orderAgreementID = dataReader["OrderAgreementID"].ToString();
					templateAgreementID = dataReader["TemplateAgreementID"].ToString();
					amount = dataReader["Amount"].ToString();
					price = dataReader["Price"].ToString();
					discount = dataReader["Discount"].ToString();
					vatText = dataReader["VatText"].ToString();
					vatPercent = dataReader["VatPercent"].ToString();
					length = dataReader["Length"].ToString();
					billIntervall = dataReader["BillIntervall"].ToString();
					billIntervallDays = dataReader["BillIntervallDays"].ToString();
					itemDescription = dataReader["Description"].ToString();
					startDate = dataReader["StartDate"].ToString();
					billDate = dataReader["BillDate"].ToString();


				}
				else
				{
					// With no matching row nothing is inserted; finally still closes the
					// connection.
					return;
				}

			}

			catch(SqlException eSql)
			{
				SqlExceptionError(eSql);
				return;
			}

			finally
			{
				sqlConn.Close();
			}

			// One timestamp serves as both DateCreated and DateModified, so the two are equal on
			// the new row.
			DateTime dateTime = DateTime.Now;
			///////////////////////////////////////////////////////////
			//
			//	Saves the information about the entry
			//
			////////////////////////////////////////////////////////////

			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;
				
				string mySqlStatement = "";
				
				mySqlStatement = "INSERT INTO [AgreementPost] " + 
					"([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
					" VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, '" + ConvertToSqlDateTime(dateTime) + "', '" + ConvertToSqlDateTime(dateTime) + "', @UserCreated, @UserModified)";

				// A null bill ID or post number is sent as empty text.
				mySqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				mySqlCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				mySqlCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				mySqlCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Decimal values come back as text in the current culture; replacing ',' with '.'
				// gives a form SQL Server converts, so "12,50" is sent as "12.50".
				mySqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@VatText", vatText);
				mySqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Description", itemDescription);
				// StartDate and BillDate are passed on as the text read above, without going
				// through ConvertToSqlDateTime.
				mySqlCommand.Parameters.AddWithValue("@StartDate", startDate);
				mySqlCommand.Parameters.AddWithValue("@BillDate", billDate);
				// loggedInUser must be set; its name, or empty text, is recorded as both creator
				// and last modifier.
				mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				// ExecuteReader runs the INSERT; the reader returns no rows, and finally closes
				// the connection.
				dataReader = mySqlCommand.ExecuteReader();
			}

			catch(SqlException eSql)
			{
				SqlExceptionError(eSql);
				return;
			}

			finally
			{
				sqlConn.Close();
			}

		}

		/// <summary>
		/// The same copy for a ServicePost row: the service fields, description and bill date are
		/// carried over, and service rows have no length, interval or start date. searchString
		/// follows "Active = 'True'" in the same way as for agreement rows.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConn = new SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);

			string temp = "";
			string orderServiceID = temp,templateServiceID =  temp, amount =  temp, price =  temp, discount =  temp, vatText =  temp, vatPercent =  temp, itemDescription =  temp, billDate =  temp;
			
			SqlDataReader dataReader;
			string newPostNumber;
			
			////////////////////////////////////////////////////////////
			//
			//	Get the one to copy from
			//
			////////////////////////////////////////////////////////////

			newPostNumber = GetNewPostNumber();


			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;

				string mySqlStatement = "";

				mySqlStatement = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.VatPercent,ServicePost.VatText,ServicePost.BillDate" +
					" FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				dataReader = mySqlCommand.ExecuteReader();

				if (dataReader.HasRows)
				{
					// As with agreement rows, only the first match is copied.
					dataReader.Read();

					orderServiceID =  dataReader["OrderServiceID"].ToString();
					templateServiceID =  dataReader["TemplateServiceID"].ToString();
					amount =  dataReader["Amount"].ToString(); 
					price =  dataReader["Price"].ToString();
					discount =  dataReader["Discount"].ToString();
					vatText =  dataReader["VatText"].ToString();
					vatPercent =  dataReader["VatPercent"].ToString();

				
					itemDescription =  dataReader["Description"].ToString();
					billDate =  dataReader["BillDate"].ToString();

				}
				else
				{
					// With no source row, nothing is inserted.
					return;
				}
			}

			catch(SqlException eSql)
			{
				SqlExceptionError(eSql);
				return;
			}

			finally
			{
				sqlConn.Close();
			}

			// The shared timestamp again makes DateCreated and DateModified equal.
			DateTime dateTime = DateTime.Now;
			///////////////////////////////////////////////////////////
			//
			//	Saves the information about the entry
			//
			////////////////////////////////////////////////////////////

			try
			{			
				SqlCommand mySqlCommand;
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = sqlConn;
				mySqlCommand.CommandType = CommandType.Text;
				
				string mySqlStatement = "";
				
				mySqlStatement = "INSERT INTO [ServicePost] "+
					"([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
					" VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, '" + ConvertToSqlDateTime(dateTime) + "', '" + ConvertToSqlDateTime(dateTime) + "', @UserCreated, @UserModified)";

				mySqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				mySqlCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				mySqlCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				mySqlCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// The same comma-to-point change as for agreement rows, so the values convert
				// whichever decimal sign they were read with.
				mySqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@VatText", vatText);
				mySqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Description", itemDescription);
				mySqlCommand.Parameters.AddWithValue("@BillDate", billDate);
				mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

				mySqlCommand.CommandText = String.Format(mySqlStatement, this.Name);

				sqlConn.Open();

				// Runs the INSERT; nothing is read back, so the caller does not learn the new
				// row's ID.
				dataReader = mySqlCommand.ExecuteReader();
			}

			catch(SqlException eSql)
			{
				SqlExceptionError(eSql);
				return;
			}

			finally
			{
				sqlConn.Close();
			}


		}
	}
}
