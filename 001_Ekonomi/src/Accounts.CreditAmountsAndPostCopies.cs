/*
 * Reads and writes billing data through the connection string in databaseConnection2. It totals
 * the posts of a credit bill, reloads the cached currency list and the numbering, price-group and
 * reminder settings into fields of the form, counts table rows, and copies one agreement or
 * service post onto another bill. Each querying method gets its own connection from
 * ConnectToDatabase and opens it once per query. A finally block closes it, so the connection ends
 * up closed on every path. A SqlException is passed to SqlExceptionError, and the method then
 * gives a neutral result: zero, minus one or no change.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Accounts : Form
	{
		/// <summary>
		/// Sums three kinds of post linked to one credit bill: agreement, service and fee posts. It
		/// keeps four running values: net total, total including VAT, VAT alone and row count. type
		/// selects the result: 1 is VAT, 2 is net, 3 is gross, 4 is the count and anything else is
		/// 0. A non-empty creditBillID selects rows by the link tables. Otherwise the bill number
		/// is matched on an active CreditBill, optionally narrowed by currency. All three queries
		/// feed the same accumulators, so the result covers every post type together.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// With neither key given there is nothing to match, so the method returns 0 before any
			// database work.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			    return 0;
            
			SqlDataReader sqlReader;
			var sqlConnection = new SqlConnection();

			double price;
			double totalPrice = 0;
			double priceVAT = 0;
			double vat = 0;
			double numberN = 0;

			// The one connection object is reused for all three queries. Each try block opens it
			// and its finally closes it, so the next Open starts from a closed state.
			sqlConnection = ConnectToDatabase(databaseConnection2);
			
			// The caller's currency code is kept here because the currency variable itself is
			// turned into a SQL fragment below. Only the bill-number queries append that fragment.
			// When the code is empty no filter is added, and the @Currency parameter that is still
			// supplied goes unreferenced.
			string currencyCode = currency;
			
			if (currency != "")
			    currency = " AND CreditBill.Currency = @Currency";
			
			// Get Agreement Post

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				
				string sqlQuery = "";
				sqlQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				

				// The ID path joins only AgreementPost and its link table CreditAgreementPost. The
				// number path also joins CreditBill to match BillNumber on an active bill. Both
				// paths skip posts or links whose Active flag is not 'True'.
				if (creditBillID != "")
				{
					sqlQuery = sqlQuery + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";	// Get all rows with bill ID
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					sqlQuery = sqlQuery + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;	// Get all rows with bill ID
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					sqlCommand.Parameters.AddWithValue("@Currency", currencyCode ?? "");
				}

				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

				sqlConnection.Open();

				sqlReader = sqlCommand.ExecuteReader();
				
				// With no rows the accumulators are left as they were and the method goes on to
				// the service posts.
				if (sqlReader.HasRows) 
				{
					while (sqlReader.Read())
					{
						short billIntervall;
						
						System.DateTime billDate = new System.DateTime();
						
						billIntervall = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());
						
						// The net price of an agreement row comes from CalculateAgreementPrice,
						// built from the row's price, amount, discount and both billing-interval
						// columns. It is then added into the shared totals like the other post
						// kinds.
						price = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()), Convert.ToDouble(sqlReader["Discount"].ToString()), Convert.ToDouble(sqlReader["BillIntervall"].ToString()), Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));
						
						totalPrice = totalPrice + price;
						
						// The VAT-inclusive running total adds price times (100 + VAT percent) /
						// 100. For example, price 100 at 25 percent adds 125.
						priceVAT = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * price + priceVAT;

						// Only the VAT share is added here. For the same row this adds 25, so per
						// row the gross equals net plus VAT.
						vat = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + vat;

						// The row count runs across all three post kinds and is what type 4
						// returns.
						numberN = numberN + 1;
					}
					
					sqlConnection.Close();
				}
				
				else
				{
					sqlConnection.Close();
				}
			}

			catch (SqlException sqlException)
			{
				// On a database error every type gives 0, and the sums from any query already run
				// are dropped. A caller therefore sees the same value as for a bill with no posts.
				SqlExceptionError(sqlException);
				return 0;
			}

			finally
			{
				sqlConnection.Close();
			}
			
			// Get Service Post
			
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				
				string sqlQuery = "";
				sqlQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				

				// Same two lookup paths as for agreement posts, through CreditServicePost instead.
				if (creditBillID != "")
				{
					sqlQuery = sqlQuery + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";	// Get all rows with bill ID
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					sqlQuery = sqlQuery + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;	// Get all rows with bill ID
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					sqlCommand.Parameters.AddWithValue("@Currency", currencyCode ?? "");
				}

				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

				sqlConnection.Open();

				sqlReader = sqlCommand.ExecuteReader();
				
				if (sqlReader.HasRows) 
				{
					while (sqlReader.Read())
					{
						// A service line is worth unit price times amount before discount. For
						// example, price 50 and amount 3 give 150.
						double amountD = Convert.ToDouble(sqlReader["Price"].ToString()) * Convert.ToDouble(sqlReader["Amount"].ToString());
						
						// Discount is a percentage off the line. With 20 percent, 150 becomes (100
						// - 20) / 100 * 150 = 120, and with 25 percent VAT that adds 150 to the
						// gross and 30 to the VAT.
						price = (100-Convert.ToDouble(sqlReader["Discount"].ToString())) / 100 * amountD;
						
						totalPrice = totalPrice + price;
						
						priceVAT = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * price + priceVAT;

						vat = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + vat;

						numberN = numberN + 1;
					}
				}
				
				else
				{
					sqlConnection.Close();
				}
			}

			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return 0;
			}

			finally
			{
				sqlConnection.Close();
			}
			
			// Get Fee Post
			
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				
				string sqlQuery = "";
				sqlQuery = "SELECT FeePost.Price,FeePost.VatPercent";
				

				// Fee posts are found through CreditFeePost with the same two lookup paths.
				if (creditBillID != "")
				{
					sqlQuery = sqlQuery + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";	// Get all rows with bill ID
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					sqlQuery = sqlQuery + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;	// Get all rows with bill ID
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					sqlCommand.Parameters.AddWithValue("@Currency", currencyCode ?? "");
				}

				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

				sqlConnection.Open();

				sqlReader = sqlCommand.ExecuteReader();
				
				if (sqlReader.HasRows) 
				{
					while (sqlReader.Read())
					{
						
						// A fee post has no amount or discount, so its price is taken as the net
						// value of the line.
						price = Convert.ToDouble(sqlReader["Price"].ToString());
						
						totalPrice = totalPrice + price;
						
						priceVAT = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * price + priceVAT;

						vat = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + vat;

						numberN = numberN + 1;
					}
				}
				
				else
				{
					sqlConnection.Close();
				}
			}

			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return 0;
			}

			finally
			{
				sqlConnection.Close();
			}


			// The choice is made only after all three queries have run, so each call costs three
			// round trips whichever figure is wanted.
			if (type == 1)
			{
				return vat;
			}
			else if (type == 2)
			{
				return totalPrice;
			}
			else if (type == 3)
			{
				return priceVAT;
			}
			else if (type == 4)
			{
				return numberN;
			}
			else
			{
				return 0;
			}
		}
		
		
		/// <summary>
		/// Convenience form with no currency filter. The empty code means the bill-number queries
		/// match any currency.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
		    return GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Rebuilds the currency array from every active Currency row. When the array already holds
		/// entries, the reload is skipped unless some Currency row changed in the last eight hours.
		/// The index sqlInt32 is used both to create the objects and to fill them in row order.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			var sqlConnection = new SqlConnection();
			SqlDataReader sqlReader;
			Int32 sqlInt32;
			
			sqlConnection = ConnectToDatabase(databaseConnection2);
			
			
			
			// First - dont update unless modified
			
			if (currency != null && currency.Length > 0)
			{
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = sqlConnection;
					sqlCommand2.CommandType = System.Data.CommandType.Text;

					string sqlQuery2 = "";
					
					DateTime modifiedDate = DateTime.Now;
					
					// The cutoff is now minus eight hours. It is written into the query as a
					// quoted literal by ConvertToSqlDateTime, so any row with a later DateModified
					// counts as a change.
					modifiedDate = modifiedDate.AddHours(-8);
					
					sqlQuery2 = "SELECT TOP 1 " + "CurrencyID" + " FROM " + "Currency" + " WHERE " + " DateModified > '" + ConvertToSqlDateTime(modifiedDate) + "' ";
					
					sqlCommand2.CommandText = String.Format(sqlQuery2, this.Name);
					
					sqlConnection.Open();

					sqlReader = sqlCommand2.ExecuteReader();
					
					int newestCurrency = 0;

					// A matching row lets control fall through to the full reload. With no match
					// the method returns and the existing array stays in use, while the finally
					// block still closes the connection.
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
					}
					else
					{
						sqlConnection.Close();
						return;
					}
				}
				
				catch (SqlException sqlException)
				{
					SqlExceptionError(sqlException);
					return;
				}

				finally
				{
					sqlConnection.Close();
				}
			}
			
			// Count number of currencies
			
			int numberOfCurrencies = 0;
			
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				
				// -- Count rows in database		
				string sqlQuery = "";
				// The count of active rows sets the array size before the rows are read. If it
				// fails, the method returns before the old array is replaced.
				sqlQuery = "SELECT COUNT (" + "CurrencyID" + ") AS 'COUNT' FROM " + "Currency" + " WHERE " + "Active" + " = 'True'";
				
				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
				
				sqlConnection.Open();

				sqlReader = sqlCommand.ExecuteReader();
				
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					numberOfCurrencies = Convert.ToInt32(sqlReader["COUNT"].ToString());
				}
				
				else
				{
					numberOfCurrencies = 0;
				}
			}
			
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return;
			}

			finally
			{
				sqlConnection.Close();
			}
			
			
			
			
			// Create array for currency
			
			try
			{
				currency = null;
			}
			catch (Exception)
			{}
			
			
			// From here on the old entries are gone. If the read below fails, the array holds only
			// default objects, one per counted currency.
			currency = new Currencies[numberOfCurrencies];
			
			// Initialize object
			
			
			
			for (sqlInt32 = 0; sqlInt32 < currency.Length; sqlInt32 = sqlInt32 + 1)
			{
				// Every slot gets an object first so the field assignments below never meet a null
				// element.
				currency[sqlInt32] = new Currencies();
			}
			
			if (currency.Length > 0)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = System.Data.CommandType.Text;

					string sqlQuery = "";
					sqlQuery = "SELECT " + "International" + "," + "Name" + "," + "Abbreviation" + "," + "Suffix" + "," + "Decimals" + "," + "Round" + "," + "RoundUp" + "," + "RoundDown" + "," + "DefaultCurrency" + "," + "Divider" + "," + "StringDivider" + "," + "UseInternational" + "," + "UseAbbreviation" + "," + "Ignore" + "," + "Redebit" + " FROM " + "Currency" + " WHERE " + "Active" + " = 'True'";
					
					sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

					sqlConnection.Open();

					sqlReader = sqlCommand.ExecuteReader();

					// The index restarts at 0 so rows fill the array from its first slot.
					sqlInt32 = 0;

					if (sqlReader.HasRows)
					{
						// The bound on sqlInt32 stops filling once the array is full. This covers
						// rows added between the count and this read, and any extra rows are
						// dropped. If fewer rows come back, the trailing slots keep their default
						// objects.
						while (sqlReader.Read() && sqlInt32 < currency.Length)
						{
							currency[sqlInt32].International = sqlReader["International"].ToString();
							currency[sqlInt32].Name = sqlReader["Name"].ToString();
							currency[sqlInt32].Abbreviation = sqlReader["Abbreviation"].ToString();
							// Flag and number columns are read as text and parsed. A bit column
							// gives "True" or "False", but a NULL column gives an empty string,
							// which Convert rejects with a FormatException rather than a
							// SqlException.
							currency[sqlInt32].Suffix = Convert.ToBoolean(sqlReader["Suffix"].ToString());
							currency[sqlInt32].Decimals = Convert.ToInt16(sqlReader["Decimals"].ToString());
							currency[sqlInt32].Round = Convert.ToDouble(sqlReader["Round"].ToString());
							currency[sqlInt32].Divider = Convert.ToBoolean(sqlReader["Divider"].ToString());
							currency[sqlInt32].StringDivider = sqlReader["StringDivider"].ToString();
							currency[sqlInt32].UseInternational = Convert.ToBoolean(sqlReader["UseInternational"].ToString());
							currency[sqlInt32].UseAbbreviation = Convert.ToBoolean(sqlReader["UseAbbreviation"].ToString());
							currency[sqlInt32].Ignore = Convert.ToDouble(sqlReader["Ignore"].ToString());
							currency[sqlInt32].Redebit = Convert.ToDouble(sqlReader["Redebit"].ToString());
							currency[sqlInt32].RoundUp = Convert.ToBoolean(sqlReader["RoundUp"].ToString());
							currency[sqlInt32].RoundDown = Convert.ToBoolean(sqlReader["RoundDown"].ToString());
							currency[sqlInt32].Default = Convert.ToBoolean(sqlReader["DefaultCurrency"].ToString());

							sqlInt32 = sqlInt32 + 1;
						}

					}
				}

				catch (SqlException sqlException)
				{
					SqlExceptionError(sqlException);
				}

				finally
				{
					sqlConnection.Close();
				}
			}
		}

		/// <summary>
		/// Loads the first active Settings row into the form's fields: minimum value and step for
		/// each number series (customer, ticket, order, agreement, fee, bill, credit bill), five
		/// price-group names, reminder options and note and customer file options. With no such row
		/// it writes fixed defaults instead, so later code has values to work from either way.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			
			var sqlConnection = new SqlConnection();
			
			sqlConnection = ConnectToDatabase(databaseConnection2);
			
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;

				string sqlQuery = "";
				
				sqlQuery = "SELECT TOP 1 " + "CustomerNumberMin" + "," + "CustomerNumberIncrement" + "," + "CustomerNumberGenerate" + "," + "TicketNumberMin" + "," + "TicketNumberIncrement" + "," + "PriceGroupName1" + "," + "PriceGroupName2" + "," + "PriceGroupName3" + "," + "PriceGroupName4" + "," + "PriceGroupName5" + "," + "OrderNumberMin" + "," + "OrderNumberIncrement" + "," + "OrderNumberUseSeparate" + "," + "OrderAgreementNumberMin" + "," + "OrderAgreementNumberIncrement" + "," + "OrderFeeNumberMin" + "," + "OrderFeeNumberIncrement" + "," + "BillNumberMin" + "," + "BillNumberIncrement" + "," + "CreditBillNumberMin" + "," + "CreditBillNumberIncrement" + "," + "BillRemindMax" + "," + "BillRemindFee" + "," + "BillRemindMaxOneFee" + "," + "BillRemindRebill" + "," + "BillRemindUpdate" + "," + "BillRemindUpdateDescription" + "," + "NoteFileOption" + ","
					+ "NoteFileFolder" + ","
					+ "CustomerFileOption" + ","
				    + "CustomerFileFolder" + ""		// No comma!
					+ " FROM " + "Settings" + " WHERE " + "Active" + " = 'True'";

				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

				sqlConnection.Open();

				SqlDataReader sqlReader = sqlCommand.ExecuteReader();
				
				if (sqlReader.HasRows) 
				{
					sqlReader.Read();
					
					// Each number series is read as a pair: a 64-bit starting minimum and a 32-bit
					// increment.
					minimumCustomerNumber = Convert.ToInt64(sqlReader["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(sqlReader["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(sqlReader["CustomerNumberGenerate"].ToString());
						
					minimumTicketNumber = Convert.ToInt64(sqlReader["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(sqlReader["TicketNumberIncrement"].ToString());
						
					
					// Are there any priceGroups defined?
					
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
					
					// There are always exactly five price groups, filled from PriceGroupName1 to
					// PriceGroupName5. Blank names are kept as empty strings.
					priceGroup = new PriceGroup[5];
					
					int m;
					
					// initiate objects
					
					for (m = 0; m < priceGroup.Length; m++)
					{
						priceGroup[m] = new PriceGroup();
					}
					

					priceGroup[0].Name = sqlReader["PriceGroupName1"].ToString();
					priceGroup[1].Name = sqlReader["PriceGroupName2"].ToString();
					priceGroup[2].Name = sqlReader["PriceGroupName3"].ToString();
					priceGroup[3].Name = sqlReader["PriceGroupName4"].ToString();
					priceGroup[4].Name = sqlReader["PriceGroupName5"].ToString();
						
					
					// Make sure there is always one priceGroup
					
					if (priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}

						
					minimumOrderNumber = Convert.ToInt64(sqlReader["OrderNumberMin"].ToString());
					increamentOrderNumber = Convert.ToInt32(sqlReader["OrderNumberIncrement"].ToString());
					separateOrderNumber = Convert.ToBoolean(sqlReader["OrderNumberUseSeparate"].ToString());
						
					minimumAgreementNumber = Convert.ToInt64(sqlReader["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = Convert.ToInt32(sqlReader["OrderAgreementNumberIncrement"].ToString());
						
					minimumFeeNumber = Convert.ToInt64(sqlReader["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = Convert.ToInt32(sqlReader["OrderFeeNumberIncrement"].ToString());
						
					minimumBillNumber = Convert.ToInt64(sqlReader["BillNumberMin"].ToString());
					increamentBillNumber = Convert.ToInt32(sqlReader["BillNumberIncrement"].ToString());
						
					minimumCreditBillNumber = Convert.ToInt64(sqlReader["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = Convert.ToInt32(sqlReader["CreditBillNumberIncrement"].ToString());
						
					// These values are parsed as Int32 and then cast down to Int16, which discards
					// the high bits. A stored 40000 would become 40000 - 65536 = -25536.
					maxBillRemind = (Int16) Convert.ToInt32(sqlReader["BillRemindMax"].ToString());
					feeBillRemind = (Int16) Convert.ToInt32(sqlReader["BillRemindFee"].ToString());
					maxOneBillRemind = Convert.ToBoolean(sqlReader["BillRemindMaxOneFee"].ToString());
					boolRebillRees = Convert.ToBoolean(sqlReader["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = Convert.ToBoolean(sqlReader["BillRemindUpdate"].ToString());
						
					if (strUpdateFeeDescription == (string) null)
					{
						strUpdateFeeDescription = "";
					}
					
					strUpdateFeeDescription = sqlReader["BillRemindUpdateDescription"].ToString();
						
					// The file options are read as Int16 and the folders as plain text, kept as
					// stored.
					noteFileOption = Convert.ToInt16(sqlReader["NoteFileOption"].ToString());
					noteFileFolder = sqlReader["NoteFileFolder"].ToString();
					
					customerFileOption = Convert.ToInt16(sqlReader["CustomerFileOption"].ToString());
					customerFileFolder = sqlReader["CustomerFileFolder"].ToString();
				}

				else
				{
					// Defaults when no active settings row exists: every series starts at 1 and
					// steps by 1. Order numbers use their own series, and reminders allow one with
					// a fee value of 1. The note and customer file fields are not set on this
					// path, so they keep their earlier values.
					minimumCustomerNumber = 1;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
						
					minimumTicketNumber = 1;
					increamentTicketNumber = 1;

					// Are there any priceGroups defined?
					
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
					
					int n;
					
					// initiate objects
					
					for (n = 0; n < priceGroup.Length; n++)
					{
						priceGroup[n] = new PriceGroup();
					}
					
					// Only the first group is named here, matching the rule that at least one
					// group always has a name.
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
						
					if (strUpdateFeeDescription == (string) null)
					{
						strUpdateFeeDescription = "";
					}
					
					strUpdateFeeDescription = "";
				}
			}

			catch (SqlException sqlException)
			{
				// On a database error nothing below the failing call is assigned, so every
				// settings field keeps its previous value.
				SqlExceptionError(sqlException);
			}

			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Counts rows of table where conditions hold. The counted column is always table + "ID",
		/// and the result is -1 on a database error. WHERE is always appended, so conditions must
		/// be a non-empty SQL condition. For example, table "Bill" with "Active = 'True'" runs
		/// SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			System.Data.SqlClient.SqlCommand sqlCommand;
			SqlDataReader sqlReader;

			var sqlConnection = new SqlConnection();
			String sqlQuery;

			long countedRows = -1;

			sqlConnection = ConnectToDatabase(databaseConnection2);

			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
			    
				// -- Count rows in database		
				
				sqlQuery = "";
				sqlQuery = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

				sqlConnection.Open();

				sqlReader = sqlCommand.ExecuteReader();
				
				// COUNT with no grouping returns exactly one row, so after a successful query the
				// result is the count, zero included, and not -1.
				if (sqlReader.HasRows) 
				{
					sqlReader.Read();
					countedRows = Convert.ToInt32(sqlReader["COUNT"].ToString());
				}
			}

			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return -1;
			}

			finally
			{
				sqlConnection.Close();
			}
		    
			return countedRows;
		}
		
		/// <summary>
		/// Copies one active AgreementPost onto the bill newBillID as a new row in two phases. The
		/// source is read and the connection closed, then the copy is inserted on the same
		/// connection object. searchString is appended directly after the Active test, so it has to
		/// begin with its own connective, such as " AND ...". The copy gets a fresh post number,
		/// the current time as both created and modified stamps, and the logged-in user as both
		/// creator and modifier.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			
			var sqlConnection = new SqlConnection();
			
			SqlDataReader sqlReader;
			
			string sqlQuery;
			
			sqlConnection = ConnectToDatabase(databaseConnection2);
			
			sqlQuery = "";
			
			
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
			
			// The new post number is fetched before the source row is read, so it is taken even
			// when no matching row exists and nothing is inserted.
			string postNumber = GetNewPostNumber();
			
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				
				sqlQuery = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;	// Get all rows with bill ID
				
				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
				
				sqlConnection.Open();
				
				sqlReader = sqlCommand.ExecuteReader();
				
				if (sqlReader.HasRows) 
				{
					// Only the first matching row is copied, even if searchString matches several.
					sqlReader.Read();
					
					orderAgreementID = sqlReader["OrderAgreementID"].ToString();
					templateAgreementID = sqlReader["TemplateAgreementID"].ToString();
					amount = sqlReader["Amount"].ToString();
					price = sqlReader["Price"].ToString();
					discount = sqlReader["Discount"].ToString();
					vatText = sqlReader["VatText"].ToString();
					vatPercent = sqlReader["VatPercent"].ToString();
					length = sqlReader["Length"].ToString();
					billIntervall = sqlReader["BillIntervall"].ToString();
					billIntervallDays = sqlReader["BillIntervallDays"].ToString();
					description = sqlReader["Description"].ToString();
					startDate = sqlReader["StartDate"].ToString();
					billDate = sqlReader["BillDate"].ToString();
				}
				else
				{
					// With no matching post the method returns without inserting. The finally
					// block still closes the connection.
					return;
				}
			}

			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return;
			}

			finally
			{
				sqlConnection.Close();
			}

			DateTime today;
			today = DateTime.Now;
			
			
			// Copy
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;

				string sqlQuery2 = "";
				sqlQuery2 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, " +
				                 "@Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, " + 
				                 "@Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				
				sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				sqlCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				sqlCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
				// Numeric values read back as text may carry a comma as decimal separator under
				// the current culture. Replacing it with a period gives the form SQL Server reads
				// when converting the string to a number, so "12,50" is sent as "12.50".
				sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Description", description);
				// Dates are passed as the text the reader produced for them, not as DateTime
				// values.
				sqlCommand.Parameters.AddWithValue("@StartDate", startDate);
				sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
				// Created and modified stamps share one moment taken after the read, so a fresh
				// copy shows no later modification.
				sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(today));
				sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(today));
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				
				sqlCommand.CommandText = String.Format(sqlQuery2, this.Name);

				sqlConnection.Open();

				SqlDataReader sqlReader2 = sqlCommand.ExecuteReader();
			}

			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
			}

			finally
			{
				sqlConnection.Close();
			}
		}
		
		/// <summary>
		/// Same read-then-insert copy as for agreement posts, applied to a ServicePost. A service
		/// post has no length, billing interval or start date. As before, only the first match is
		/// copied, a missing match inserts nothing, and commas in numeric text become periods.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			
			var sqlConnection = new SqlConnection();
			
			SqlDataReader sqlReader;
			
			string sqlQuery;
			
			sqlConnection = ConnectToDatabase(databaseConnection2);
			
			sqlQuery = "";
			
			
			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			string billDate = "";
			
			// As with agreement posts, the post number is taken before the source is looked up.
			string postNumber = GetNewPostNumber();
			
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				
				sqlQuery = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;	// Get all rows with bill ID
				
				sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
				
				sqlConnection.Open();
				
				sqlReader = sqlCommand.ExecuteReader();
				
				if (sqlReader.HasRows) 
				{
					sqlReader.Read();
					
					orderServiceID = sqlReader["OrderServiceID"].ToString();
					templateServiceID = sqlReader["TemplateServiceID"].ToString();
					amount = sqlReader["Amount"].ToString();
					price = sqlReader["Price"].ToString();
					discount = sqlReader["Discount"].ToString();
					vatText = sqlReader["VatText"].ToString();
					vatPercent = sqlReader["VatPercent"].ToString();
					description = sqlReader["Description"].ToString();
					billDate = sqlReader["BillDate"].ToString();
				}
				else
				{
					return;
				}
			}

			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return;
			}

			finally
			{
				sqlConnection.Close();
			}

			DateTime today;
			today = DateTime.Now;
			
			
			
			// Copy
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;

				string sqlQuery2 = "";
				// The new row is marked active and tied to newBillID. It keeps the order and
				// template service links of the source so the copy still points at the same
				// service.
				sqlQuery2 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, @OrderServiceID, @TemplateServiceID, @Number, " +
				            		    "@Amount, @Price, @Discount, @VatText, @VatPercent, " + 
				                 "@Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				
				sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				sqlCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				sqlCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
				sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Description", description);
				sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
				// Both stamps take the same moment, matching the agreement-post copy.
				sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(today));
				sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(today));
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				
				sqlCommand.CommandText = String.Format(sqlQuery2, this.Name);

				sqlConnection.Open();

				SqlDataReader sqlReader2 = sqlCommand.ExecuteReader();


			}

			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
			}

			finally
			{
				sqlConnection.Close();
			}
		}
	}
}
