/*
 * Credit-bill totals and application settings are read from the database behind
 * databaseConnection2, and agreement and service post rows are copied onto another bill. Every
 * method gets its connection from ConnectToDatabase, opens it around one command at a time and
 * closes it in a finally block. SqlException goes to SqlExceptionError, after which the method
 * falls back to 0, -1 or a plain return. GetCreditBillAmount runs three queries in a row on one
 * connection, adding into shared totals, and its type argument picks which total comes back.
 * UpdateCurrenciesFromDatabase and LoadDatabaseSettings replace the form's currency array, price
 * groups and number-series fields, so code that reads those fields depends on them having run. The
 * two copy methods read one row through a caller-built filter and insert a new active row under a
 * fresh post number and the given bill ID.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Management;
using System.Web;

namespace Ekonomi
{
	public partial class StatisticsSQL : Form
	{
		/// <summary>
		/// Adds up the agreement, service and fee posts of credit bills. A non-empty creditBillID
		/// selects posts of that one credit bill through the Credit*Post link tables. Otherwise
		/// posts are taken from every active CreditBill whose BillNumber equals number, optionally
		/// narrowed by currency. type chooses the result: 1 the VAT part, 2 net, 3 gross, 4 the
		/// number of post rows; any other value gives 0. A SqlException in any of the three passes
		/// returns 0 at once.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// creditBillID = '' => Get sum for ALL creditbills with number...
			if(creditBillID.Trim() == "" && number.Trim() == "")
				return 0; // Should never happend
			
			double				amount = 0;
			SqlDataReader		srdAgreementPost;
			SqlConnection		mySqlConnectionAgreementPost = new SqlConnection();
			SqlDataReader		srdServicePost;

			SqlDataReader		srdFeePost;
			double vatSum = 0;
			double sum = 0;
			double antalConversations = 0;
			
			double price = 0;
			
			short iIntervallDays = 0;
									
			// The four accumulators are shared by the agreement, service and fee passes below, so
			// each pass adds to whatever the previous pass left.
			sum = 0;
			vatSum = 0;
			amount = 0;
			antalConversations = 0;

			// One connection object serves all three passes; each finally closes it so the next
			// pass can Open it again.
			mySqlConnectionAgreementPost = (SqlConnection)ConnectToDatabase(databaseConnection2);
			
			// currencyValue keeps the caller's currency code for the @currency parameter, because
			// currency itself is replaced by an SQL fragment. Example: "EUR" stays in
			// currencyValue while currency becomes " AND CreditBill.Currency = @currency".
			string currencyValue = currency;
			// An empty currency stays empty, so the appended fragment adds nothing and all
			// currencies are counted. The fragment is only appended in the number branch, so with
			// a creditBillID the currency has no effect.
			if(currency != "")
				currency = " AND CreditBill.Currency = @currency";
			
			#region Agreement
 
			try
			{
				SqlCommand cmdAgreementPost = new SqlCommand();
				cmdAgreementPost.Connection = mySqlConnectionAgreementPost;
				cmdAgreementPost.CommandType = CommandType.Text;

				string sqlExpressionAgreementPost = "";
				// These columns feed CalculateAgreementPrice and the VAT sums in the loop below.
				sqlExpressionAgreementPost = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

				// creditBillID decides the filter. The number branch also joins CreditBill and
				// requires CreditBill.Active, and only there is the currency fragment added.
				if(creditBillID != "")
					sqlExpressionAgreementPost += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
				else
					// Underkännande sätts i CreditBillNumber_ när faktura hämtas
					// Alla "utkastfakturor" ska INTE räknas med i statistiken och öppen fakturajournal!!
					sqlExpressionAgreementPost += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
				
				cmdAgreementPost.CommandText = String.Format(sqlExpressionAgreementPost, this.Name);
				// All three parameters are added whichever SQL text was chosen; a null argument is
				// sent as an empty string.
				cmdAgreementPost.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
				cmdAgreementPost.Parameters.AddWithValue("@number", number ?? "");
				cmdAgreementPost.Parameters.AddWithValue("@currency", currencyValue ?? "");
			
				mySqlConnectionAgreementPost.Open();

				srdAgreementPost = cmdAgreementPost.ExecuteReader();

				// With no rows the loop is skipped and the totals stay as they were.
				if(srdAgreementPost.HasRows)
				{
					while(srdAgreementPost.Read())
					{
						// Each agreement row is priced for its billing period by
						// CalculateAgreementPrice from price, quantity, discount and interval
						// fields, and that period price is what the totals receive.
						iIntervallDays=Convert.ToInt16(srdAgreementPost["BillIntervallDays"].ToString());
						
						//Räknar fram pris för avtalsperioden
						price = CalculateAgreementPrice(Convert.ToDouble(srdAgreementPost["Price"].ToString()),
							Convert.ToDouble(srdAgreementPost["Amount"].ToString()),
							Convert.ToDouble(srdAgreementPost["Discount"].ToString()),
							Convert.ToDouble(srdAgreementPost["BillIntervall"].ToString()),
							Convert.ToDouble(srdAgreementPost["BillIntervallDays"].ToString()));

						// sum takes the net price, and the next two lines derive gross and VAT
						// from the same price. Example: price 200 at VatPercent 25 adds 200 to
						// sum, (25+100)/100*200 = 250 to vatSum and 25*200/100 = 50 to amount.
						sum = sum +price;
						vatSum = (Convert.ToDouble(srdAgreementPost["VatPercent"].ToString()) +100 ) / 100 * price + vatSum;
						amount = Convert.ToDouble(srdAgreementPost["VatPercent"].ToString()) * price / 100 + amount;

						
						// Counts post rows over all three kinds, not distinct bills; type 4
						// returns it as a double.
						antalConversations = antalConversations + 1;
					}
				}
			}
			catch(SqlException sqlExc)
			{
				// Returning here skips the service and fee passes, so a failure gives 0 for every
				// type instead of a partial total.
				SqlExceptionError(sqlExc);
				return 0;
			}
			finally
			{
				// finally runs on the early return too, so the connection is closed before the
				// method exits.
				mySqlConnectionAgreementPost.Close();
			}
			#endregion
			#region Service
			try
			{
				SqlCommand cmdServicePost = new SqlCommand();
				// This is the same connection instance the agreement pass closed; it is reopened
				// further down in this block.
				cmdServicePost.Connection = mySqlConnectionAgreementPost;
				cmdServicePost.CommandType = CommandType.Text;

				string sqlExpressionServicePost = "";
				// Service posts have no interval data; their price is unit price times amount,
				// less the discount.
				sqlExpressionServicePost = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

				if(creditBillID != "")
					sqlExpressionServicePost += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
				else
					// Underkännande sätts i CreditBillNumber_ när faktura hämtas
					// Alla "utkastfakturor" ska INTE räknas med i statistiken och öppen fakturajournal!!
					sqlExpressionServicePost += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
				
				cmdServicePost.CommandText = String.Format(sqlExpressionServicePost, this.Name);
				cmdServicePost.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
				cmdServicePost.Parameters.AddWithValue("@number", number ?? "");
				cmdServicePost.Parameters.AddWithValue("@currency", currencyValue ?? "");
			
				mySqlConnectionAgreementPost.Open();

				srdServicePost = cmdServicePost.ExecuteReader();

				if(srdServicePost.HasRows)
				{
					while(srdServicePost.Read())
					{
						
						price = Convert.ToDouble(srdServicePost["Price"].ToString())*Convert.ToDouble(srdServicePost["Amount"].ToString());
						// Discount is a percentage off the line total. Example: Price 50, Amount
						// 4, Discount 10 gives 200, then (100-10)/100*200 = 180.
						price = ((100-Convert.ToDouble(srdServicePost["Discount"].ToString()))/100)*price;

						// Same accumulation as the agreement pass, so VAT, net and gross stay
						// consistent across post kinds.
						sum = sum + price;
						vatSum = (Convert.ToDouble(srdServicePost["VatPercent"].ToString()) +100 ) / 100 * price + vatSum;
						amount = Convert.ToDouble(srdServicePost["VatPercent"].ToString()) * price / 100 + amount;

						antalConversations = antalConversations + 1;
					}
				}
			}
			catch(SqlException sqlExc)
			{
				SqlExceptionError(sqlExc);
				return 0;
			}
			finally
			{
				mySqlConnectionAgreementPost.Close();
			}
			#endregion
			#region Fee
			try
			{
				SqlCommand cmdFeePost = new SqlCommand();
				cmdFeePost.Connection = mySqlConnectionAgreementPost;
				cmdFeePost.CommandType = CommandType.Text;

				string sqlExpressionFeePost = "";
				// Fee posts carry only Price and VatPercent, so each fee counts as one unit with
				// no discount.
				sqlExpressionFeePost = "SELECT FeePost.Price,FeePost.VatPercent";

				if(creditBillID != "")
					sqlExpressionFeePost += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
				else
					// Underkännande sätts i CreditBillNumber_ när faktura hämtas
					// Alla "utkastfakturor" ska INTE räknas med i statistiken och öppen fakturajournal!!
					sqlExpressionFeePost += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
				
				cmdFeePost.CommandText = String.Format(sqlExpressionFeePost, this.Name);
				cmdFeePost.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
				cmdFeePost.Parameters.AddWithValue("@number", number ?? "");
				cmdFeePost.Parameters.AddWithValue("@currency", currencyValue ?? "");
			
				mySqlConnectionAgreementPost.Open();

				srdFeePost = cmdFeePost.ExecuteReader();

				if(srdFeePost.HasRows)
				{
					while(srdFeePost.Read())
					{
						
						// The fee price goes into the totals unchanged.
						price = Convert.ToDouble(srdFeePost["Price"].ToString());

						sum = sum + price;
						vatSum = (Convert.ToDouble(srdFeePost["VatPercent"].ToString()) +100 ) / 100 * price + vatSum;
						amount = Convert.ToDouble(srdFeePost["VatPercent"].ToString()) * price / 100 + amount;

						antalConversations = antalConversations + 1;
					}
				}
			}
			catch(SqlException sqlExc)
			{
				SqlExceptionError(sqlExc);
				return 0;
			}
			finally
			{
				mySqlConnectionAgreementPost.Close();
			}
			#endregion
			
			// The type codes map onto the accumulators: 1 amount (VAT part), 2 sum (net), 3 vatSum
			// (net plus VAT), 4 row count. A single agreement at 200 with 25% VAT gives 50, 200,
			// 250 and 1.
			if(type == 1)
				return amount; //Moms
			
			if(type == 2)
				return sum; //Exklusive moms

			if(type == 3)
				return vatSum; //Inklusive moms

			if(type == 4)
				return antalConversations; //Antal
			
			return 0;

		}


		/// <summary>
		/// Overload without a currency filter. The empty string makes the number branch count every
		/// currency.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}


		/// <summary>
		/// Reloads the form's currency array from the active Currency rows. If the array already
		/// holds entries, it first checks whether any Currency row has a DateModified within the
		/// last eight hours. When none does, it returns and keeps the cached array. A null or empty
		/// array always triggers a reload. The reload counts the active rows, allocates that many
		/// Currencies objects and fills them in reader order.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
		SqlConnection mySqlConnection = new SqlConnection();

			// The connection is reused by up to three commands in sequence, each opened and closed
			// around its own query.
			mySqlConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

			if (currency != null && currency.Length > 0)
			{
				try
				{
					//First test if we need to update

					SqlCommand cmdCurrency;
					cmdCurrency = new SqlCommand();
					cmdCurrency.Connection = mySqlConnection;
					cmdCurrency.CommandType = CommandType.Text;

					string sqlExpressionCurrency = "";
					// The cutoff is eight hours before now. ConvertToSqlDateTime formats it into
					// the literal that DateModified is compared against.
					DateTime modified = DateTime.Now;
					modified = modified.AddHours(-8);
					sqlExpressionCurrency = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(modified) + "' ";
					cmdCurrency.CommandText = String.Format(sqlExpressionCurrency, this.Name);

					mySqlConnection.Open();

					SqlDataReader srdCurrency;
					srdCurrency = cmdCurrency.ExecuteReader();

					// No recently changed row means the cached currencies are kept; finally still
					// closes the connection.
					if (!srdCurrency.HasRows)
					{
						return;
					}
					// Getting here means at least one row changed recently, so control falls
					// through to the full reload.
					srdCurrency.Read();
				}
				catch(SqlException sqlExc)
				{
					SqlExceptionError(sqlExc);
					return;
				}
				finally
				{
					mySqlConnection.Close();
				}
			}

			// Stays 0 if the count query yields no row, which leads to an empty array.
			int NumberOfCurrencies = 0;
			try
			{
				//Get number of currencies

				SqlCommand cmdCurrencyCount;
				cmdCurrencyCount = new SqlCommand();
				cmdCurrencyCount.Connection = mySqlConnection;
				cmdCurrencyCount.CommandType = CommandType.Text;

				string sqlExpressionCurrencyCount = "";
				sqlExpressionCurrencyCount = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				cmdCurrencyCount.CommandText = String.Format(sqlExpressionCurrencyCount, this.Name);
			
				mySqlConnection.Open();

				SqlDataReader srdCurrencyCount;
				
				srdCurrencyCount = cmdCurrencyCount.ExecuteReader();

				if(srdCurrencyCount.HasRows)
				{
					srdCurrencyCount.Read();
					// The COUNT alias is read by name. The value sizes the array, so it should
					// match the row count the load query returns.
					NumberOfCurrencies= Convert.ToInt32(srdCurrencyCount["COUNT"].ToString());
				}
				else
				{
					NumberOfCurrencies = 0;
				}
			}
			catch(SqlException sqlExc)
			{
				SqlExceptionError(sqlExc);
				// On failure the old array stays in place, since the replacement only happens
				// after this point.
				return;
			}
			finally
			{
				mySqlConnection.Close();
			}
			try
			{
				currency = null;
			}
			catch(Exception err){}

			// Each slot gets its own Currencies instance so the field writes below have an object
			// to fill. With zero active currencies the array is empty and the load query is
			// skipped.
			currency = new Currencies[NumberOfCurrencies];
			for(int i = 0; i < currency.Length; i++)
			{
				currency[i]= new Currencies();
			}

			if(currency.Length > 0)
			{
				try
				{
					SqlCommand cmdCurrency;
					cmdCurrency = new SqlCommand();
					cmdCurrency.Connection = mySqlConnection;
					cmdCurrency.CommandType = CommandType.Text;

					string sqlExpressionCurrency = "";
					sqlExpressionCurrency = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					cmdCurrency.CommandText = String.Format(sqlExpressionCurrency, this.Name);

					mySqlConnection.Open();

					SqlDataReader srdCurrency;
					srdCurrency = cmdCurrency.ExecuteReader();
					int curr=0;				

					if(srdCurrency.HasRows)
					{
						// curr < currency.Length stops filling if more active rows appear between
						// the count and this query. If fewer appear, the trailing slots keep
						// default-constructed Currencies.
						while(srdCurrency.Read() && curr < currency.Length)
						{
							// Every column is read as text and converted. Bit columns give "True"
							// or "False", which Convert.ToBoolean accepts. Decimals becomes Int16;
							// Round, Ignore and Redebit become double.
							currency[curr].International =srdCurrency["International"].ToString();
							currency[curr].Name =srdCurrency["Name"].ToString();
							currency[curr].Abbreviation =srdCurrency["Abbreviation"].ToString();
							currency[curr].Suffix =Convert.ToBoolean(srdCurrency["Suffix"].ToString());
							currency[curr].Decimals =Convert.ToInt16(srdCurrency["Decimals"].ToString());
							currency[curr].Round=Convert.ToDouble(srdCurrency["Round"].ToString());
							currency[curr].Divider=Convert.ToBoolean(srdCurrency["Divider"].ToString());
							currency[curr].StringDivider=srdCurrency["StringDivider"].ToString();
							currency[curr].UseInternational=Convert.ToBoolean(srdCurrency["UseInternational"].ToString());
							currency[curr].UseAbbreviation=Convert.ToBoolean(srdCurrency["UseAbbreviation"].ToString());
							currency[curr].Ignore=Convert.ToDouble(srdCurrency["Ignore"].ToString());
							currency[curr].Redebit=Convert.ToDouble(srdCurrency["Redebit"].ToString());
							currency[curr].RoundUp=Convert.ToBoolean(srdCurrency["RoundUp"].ToString());
							currency[curr].RoundDown=Convert.ToBoolean(srdCurrency["RoundDown"].ToString());
							// The DefaultCurrency column maps onto the Default property.
							currency[curr].Default=Convert.ToBoolean(srdCurrency["DefaultCurrency"].ToString());
							curr++;
						}
					}
				}
				catch(SqlException sqlExc)
				{
					SqlExceptionError(sqlExc);
					// An error at this point leaves the new array filled only up to the rows
					// already read.
					return;
				}
				finally
				{
					mySqlConnection.Close();
				}
			}
		}

		/// <summary>
		/// Copies the first active Settings row into the form's number-series, price-group,
		/// reminder and file fields. With no active row it writes built-in defaults instead: every
		/// minimum and increment 1, five price groups with only the first named "1", separate order
		/// numbers on, reminder max and fee 1, and the reminder flags off. That default branch
		/// leaves the note and customer file fields untouched. On a SqlException, fields keep their
		/// earlier values.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection mySqlConnection = new SqlConnection();

			mySqlConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand cmdSettings;
				cmdSettings = new SqlCommand();
				cmdSettings.Connection = mySqlConnection;
				cmdSettings.CommandType = CommandType.Text;

				string sqlExpressionSettings = "";
				// Each column name in this list must match an indexer string read below, or the
				// reader throws IndexOutOfRangeException.
				sqlExpressionSettings = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,";
				sqlExpressionSettings += "TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,";
				sqlExpressionSettings += "OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,";
				sqlExpressionSettings += "OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,";
				sqlExpressionSettings += "CreditBillNumberMin,CreditBillNumberIncrement,";
				sqlExpressionSettings += "BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,";
				sqlExpressionSettings += "NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder";
				// TOP 1 takes a single row. Because there is no ORDER BY, the server decides which
				// one if several are active.
				sqlExpressionSettings += " FROM Settings WHERE Active = 'True'";

				
				cmdSettings.CommandText = String.Format(sqlExpressionSettings, this.Name);
			    
				mySqlConnection.Open();

				SqlDataReader srdSettings;
				
				srdSettings = cmdSettings.ExecuteReader();

				if(srdSettings.HasRows)
				{
					srdSettings.Read();

					// Values are read as text: minimums are converted to Int64 and increments to
					// Int32.
					minimumCustomerNumber = Convert.ToInt64(srdSettings["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(srdSettings["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(srdSettings["CustomerNumberGenerate"].ToString());

					minimumTicketNumber = Convert.ToInt64(srdSettings["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(srdSettings["TicketNumberIncrement"].ToString());

					if(priceGroup != null)
					{
						try
						{
							priceGroup = null;
						}
						catch(System.Exception err){}
					}

					// Exactly five groups are always allocated, matching PriceGroupName1 to
					// PriceGroupName5.
					priceGroup = new PriceGroup[5];
					for(int i = 0; i < priceGroup.Length; i++)
					{
						priceGroup[i] = new PriceGroup();
					}
					priceGroup[0].Name = srdSettings["PriceGroupName1"].ToString();
					priceGroup[1].Name = srdSettings["PriceGroupName2"].ToString();
					priceGroup[2].Name = srdSettings["PriceGroupName3"].ToString();
					priceGroup[3].Name = srdSettings["PriceGroupName4"].ToString();
					priceGroup[4].Name = srdSettings["PriceGroupName5"].ToString();

					// A blank first name falls back to "1", as in the default branch, so group one
					// always has a name; groups two to five may stay blank.
					if(priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}

					minimumOrderNumber = Convert.ToInt64(srdSettings["OrderNumberMin"].ToString());
					increamentOrderNumber = Convert.ToInt32(srdSettings["OrderNumberIncrement"].ToString());
					separateOrderNumber = Convert.ToBoolean(srdSettings["OrderNumberUseSeparate"].ToString());

					minimumAgreementNumber = Convert.ToInt64(srdSettings["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = Convert.ToInt32(srdSettings["OrderAgreementNumberIncrement"].ToString());

					minimumFeeNumber = Convert.ToInt64(srdSettings["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = Convert.ToInt32(srdSettings["OrderFeeNumberIncrement"].ToString());

					minimumBillNumber = Convert.ToInt64(srdSettings["BillNumberMin"].ToString());
					increamentBillNumber = Convert.ToInt32(srdSettings["BillNumberIncrement"].ToString());

					minimumCreditBillNumber = Convert.ToInt64(srdSettings["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = Convert.ToInt32(srdSettings["CreditBillNumberIncrement"].ToString());
					
					// Converted as Int32 and then narrowed to short. In the default unchecked
					// context, a stored value above 32767 wraps.
					maxBillRemind = (short)Convert.ToInt32(srdSettings["BillRemindMax"].ToString());
					feeBillRemind = (short)Convert.ToInt32(srdSettings["BillRemindFee"].ToString());
					maxOneBillRemind = Convert.ToBoolean(srdSettings["BillRemindMaxOneFee"].ToString());
					boolRebillRees = Convert.ToBoolean(srdSettings["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = Convert.ToBoolean(srdSettings["BillRemindUpdate"].ToString());
					if(strUpdateFeeDescription == null)
						strUpdateFeeDescription = "";
					strUpdateFeeDescription = srdSettings["BillRemindUpdateDescription"].ToString();

					// The file option and folder fields are only set from a stored row.
					noteFileOption = Convert.ToInt16(srdSettings["NoteFileOption"].ToString());
					noteFileFolder = srdSettings["NoteFileFolder"].ToString();

					customerFileOption = Convert.ToInt16(srdSettings["CustomerFileOption"].ToString());
					customerFileFolder = srdSettings["CustomerFileFolder"].ToString();
				}
				else
				{
							// No active Settings row exists, so fixed defaults are used and every
							// number series starts at 1 with step 1.
							minimumCustomerNumber = 1;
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
								catch(System.Exception err){}
							}

							priceGroup = new PriceGroup[5];
							for(int i = 0; i < priceGroup.Length; i++)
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
							if(strUpdateFeeDescription == null)
								strUpdateFeeDescription = "";
							strUpdateFeeDescription = "";
						}
			}
			catch(SqlException sqlExc)
			{
				// Only SqlException is handled here. It is reported and the method returns
				// normally, with whatever fields were already assigned.
				SqlExceptionError(sqlExc);
			}
			finally
			{
				mySqlConnection.Close();
			}

		}

		/// <summary>
		/// Counts the rows of table that match conditions, assuming the key column is named table +
		/// "ID". Example: "Bill" with "Active = 'True'" builds SELECT COUNT (Bill.BillID) AS
		/// 'COUNT' FROM Bill WHERE Active = 'True'. WHERE is always emitted, so conditions must be
		/// a non-empty predicate. -1 is returned on SqlException.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			SqlCommand cmd;
			SqlDataReader reader;
			SqlConnection connection;

			string sqlQuery;
			long rowCount = -1;
			
			SqlConnection mySqlConnection = new SqlConnection();
			connection = (SqlConnection)ConnectToDatabase(databaseConnection2);

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

				cmd.CommandText = String.Format(sqlQuery, this.Name);
			
				connection.Open();

				reader = cmd.ExecuteReader();

				if(reader.HasRows)
				{
					reader.Read();
					// COUNT always returns one row, so rowCount keeps -1 only on the error path.
					// The value is converted through Int32 and widened to long.
					rowCount = Convert.ToInt32(reader["COUNT"].ToString());
				}
			}
			catch(SqlException sqlEx)
			{
				SqlExceptionError(sqlEx);
				return -1;
			}
			finally
			{
				connection.Close();
			}		

			return rowCount;
		}
		

		/// <summary>
		/// Copies one active AgreementPost row onto bill newBillID. searchString is appended right
		/// after the Active test, so it must start with a connective such as " AND". Only the first
		/// matching row is copied; with no match nothing is inserted. The copy gets a fresh post
		/// number, new timestamps and the logged-in user, while the order and template references,
		/// quantities, prices, interval, dates and VAT fields carry over.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection mySqlConnection = new SqlConnection();

			string sqlQuery;
			SqlDataReader sqlDataReader;

			mySqlConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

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
			
			string postNumber = "";
			// The post number is drawn before the read, so one is taken even when no source row
			// matches.
			postNumber = GetNewPostNumber();
			try
			{
				SqlCommand cmd;
				cmd = new SqlCommand();
				cmd.Connection = mySqlConnection;
				cmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText";
				sqlQuery += " FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

				cmd.CommandText = String.Format(sqlQuery, this.Name);
			
				mySqlConnection.Open();

				sqlDataReader = cmd.ExecuteReader();

				if(sqlDataReader.HasRows)
				{
					// Only the first row is read; further matches are ignored.
					sqlDataReader.Read();

					// Get values from AgreementPost			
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
				else
				{
					// No source row means nothing to copy; finally still closes the connection.
					return;
				}
			}
			catch(SqlException sqlExc)
			{
				SqlExceptionError(sqlExc);
				return;
			}
			finally
			{
				mySqlConnection.Close();
			}
			
			// Insert in Bill/Factura	
			DateTime currentDateTime = DateTime.Now;

			// The connection closed after the read is reopened for the insert inside this block.
			try
			{
				SqlCommand cmdStatistics;
				cmdStatistics = new SqlCommand();
				cmdStatistics.Connection = mySqlConnection;
				cmdStatistics.CommandType = CommandType.Text;

				string sqlExpressionStatistics = "";
				sqlExpressionStatistics = "INSERT INTO [AgreementPost] ([Active],[BillID],";
				sqlExpressionStatistics += "[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],";
				sqlExpressionStatistics += "[VatText],[VatPercent],[Length],";
				sqlExpressionStatistics += "[BillIntervall],[BillIntervallDays],[Description],";
				sqlExpressionStatistics += "[StartDate],[BillDate],";
				sqlExpressionStatistics += "[DateCreated],[DateModified],[UserCreated],";
				sqlExpressionStatistics += "[UserModified]) VALUES(";
				sqlExpressionStatistics += "'True', ";
				sqlExpressionStatistics += "@BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, ";
				sqlExpressionStatistics += "@VatText, @VatPercent, @Length, ";
				sqlExpressionStatistics += "@BillIntervall, @BillIntervallDays, @Description, ";
				sqlExpressionStatistics += "@StartDate, @BillDate, ";
				sqlExpressionStatistics += "@DateCreated, @DateModified, @UserCreated, ";
				sqlExpressionStatistics += "@UserModified)";

				cmdStatistics.CommandText = String.Format(sqlExpressionStatistics, this.Name);
				cmdStatistics.Parameters.AddWithValue("@BillID", newBillID ?? "");
				cmdStatistics.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				cmdStatistics.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				cmdStatistics.Parameters.AddWithValue("@Number", postNumber ?? "");
				// Numbers were read as culture-formatted text. Replacing comma with period turns
				// "12,5" into "12.5" so SQL Server can convert the string parameter into the
				// numeric column. Dates and text columns are passed as read.
				cmdStatistics.Parameters.AddWithValue("@Amount", amount.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@Price", price.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@Discount", discount.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@VatText", vatText);
				cmdStatistics.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@Length", length.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@Description", description);
				cmdStatistics.Parameters.AddWithValue("@StartDate", startDate);
				cmdStatistics.Parameters.AddWithValue("@BillDate", billDate);
				// Both stamps come from the single DateTime taken before the insert, so
				// DateCreated and DateModified are equal.
				cmdStatistics.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDateTime));
				cmdStatistics.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTime));
				// A null user name is stored as an empty string in both user columns.
				cmdStatistics.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmdStatistics.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
	    
				mySqlConnection.Open();

				SqlDataReader srdStatisticsResult;
				// The insert executes when ExecuteReader runs; no result is read back.
				srdStatisticsResult = cmdStatistics.ExecuteReader();

			}
			catch(SqlException sqlExc)
			{
				// An insert failure is reported through SqlExceptionError, and the method returns
				// normally either way.
				SqlExceptionError(sqlExc);
			}
			finally
			{
				mySqlConnection.Close();
			}
		}


		/// <summary>
		/// Same copy pattern as CopyAgreementPostToBill, but for ServicePost. Service rows have no
		/// Length, interval or StartDate columns, so only quantity, price, discount, VAT,
		/// description and BillDate are carried over to newBillID, under a fresh post number.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection mySqlConnection = new SqlConnection();

			string sqlQuery;
			SqlDataReader sqlDataReader;

			mySqlConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			string billDate = "";
			
			string postNumber = "";
			// As with agreements, the post number is drawn before knowing whether a source row
			// exists.
			postNumber = GetNewPostNumber();
			try
			{
				SqlCommand cmd;
				cmd = new SqlCommand();
				cmd.Connection = mySqlConnection;
				cmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText";
				// searchString is appended right after the Active test and must begin with a
				// connective such as " AND".
				sqlQuery += " FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				cmd.CommandText = String.Format(sqlQuery, this.Name);
			
				mySqlConnection.Open();

				sqlDataReader = cmd.ExecuteReader();

				if(sqlDataReader.HasRows)
				{
					// Only the first matching ServicePost row is copied.
					sqlDataReader.Read();

					// Get values from ServicePost			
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
				else
				{
					// No match means no insert; the connection is closed by finally.
					return;
				}
			}
			catch(SqlException sqlExc)
			{
				SqlExceptionError(sqlExc);
				return;
			}
			finally
			{
				mySqlConnection.Close();
			}
			
			// Insert in Bill/Factura	
			DateTime currentDateTime = DateTime.Now;

			try
			{
				SqlCommand cmdStatistics;
				cmdStatistics = new SqlCommand();
				cmdStatistics.Connection = mySqlConnection;
				cmdStatistics.CommandType = CommandType.Text;

				string sqlExpressionStatistics = "";
				sqlExpressionStatistics = "INSERT INTO [ServicePost] ([Active],[BillID],";
				sqlExpressionStatistics += "[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],";
				sqlExpressionStatistics += "[VatText],[VatPercent],";
				sqlExpressionStatistics += "[Description],";
				sqlExpressionStatistics += "[BillDate],";
				sqlExpressionStatistics += "[DateCreated],[DateModified],[UserCreated],";
				sqlExpressionStatistics += "[UserModified]) VALUES(";
				sqlExpressionStatistics += "'True', ";
				sqlExpressionStatistics += "@BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, ";
				sqlExpressionStatistics += "@VatText, @VatPercent, ";
				sqlExpressionStatistics += "@Description, ";
				sqlExpressionStatistics += "@BillDate, ";
				sqlExpressionStatistics += "@DateCreated, @DateModified, @UserCreated, ";
				sqlExpressionStatistics += "@UserModified)";

				cmdStatistics.CommandText = String.Format(sqlExpressionStatistics, this.Name);
				cmdStatistics.Parameters.AddWithValue("@BillID", newBillID ?? "");
				cmdStatistics.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				cmdStatistics.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				cmdStatistics.Parameters.AddWithValue("@Number", postNumber ?? "");
				// Comma-to-period replacement lets SQL Server convert culture-formatted numeric
				// text into the numeric columns.
				cmdStatistics.Parameters.AddWithValue("@Amount", amount.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@Price", price.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@Discount", discount.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@VatText", vatText);
				cmdStatistics.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",","."));
				cmdStatistics.Parameters.AddWithValue("@Description", description);
				cmdStatistics.Parameters.AddWithValue("@BillDate", billDate);
				// Creation and modification stamps share one DateTime, so both columns hold the
				// same time.
				cmdStatistics.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDateTime));
				cmdStatistics.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTime));
				cmdStatistics.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmdStatistics.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
	    
				mySqlConnection.Open();

				SqlDataReader srdStatisticsResult;
				srdStatisticsResult = cmdStatistics.ExecuteReader();
			}
			catch(SqlException sqlExc)
			{
				// Errors are reported and the method returns normally; a partial insert cannot
				// occur because the insert is a single statement.
				SqlExceptionError(sqlExc);
			}
			finally
			{
				mySqlConnection.Close();
			}
		}

	}
}
