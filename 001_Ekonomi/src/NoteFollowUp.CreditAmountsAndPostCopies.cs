/*
 * Computes credit-bill totals, caches currency and settings rows in form fields, counts table rows
 * and copies agreement or service posts onto a bill. GetCreditBillAmount runs three queries, for
 * agreement, service and fee posts linked to a credit bill, and sums the net amount, VAT, gross
 * amount and post count before returning the one chosen by type. UpdateCurrenciesFromDatabase and
 * LoadDatabaseSettings refill the shared currency, priceGroup and numbering fields that other form
 * code reads. The copy methods read one active post matching a condition from the caller and
 * insert a new active copy tied to newBillID, with a fresh post number and current timestamps.
 * Each query opens and closes a connection from databaseConnection2, and a SqlException is
 * reported through SqlExceptionError before a fallback is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{	
	public partial class NoteFollowUp : System.Windows.Forms.Form
	{
		#region Payments	
		/// <summary>
		/// Returns one total of a credit bill, selected by creditBillID or, when that is empty, by
		/// the active credit bill with the given bill number and optional currency. type 1 returns
		/// the VAT, 2 the net total, 3 the total with VAT, 4 the number of posts, and anything else
		/// 0. Both keys blank returns 0 at once. A SqlException in any of the three queries also
		/// returns 0, so an error looks the same as an empty bill.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			if (creditBillID.Trim() == "" && number.Trim() == ""){
				return 0;
			}

			//Databasanslutning
			var databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			//Data odtaining
			SqlDataReader dtrData;
			double Price;

			double PriceTotal = 0;
			double PriceTotalVat = 0;
			double NumberOfPosts = 0;
			double VatTotal = 0;

			Price = 0;

			// An empty currency leaves the condition out, so the bill number is matched in every
			// currency, and the parameter is added only together with the condition.
			string currencyCondition = "";
			if (currency != ""){
				currencyCondition = " AND CreditBill.Currency = @Currency";
			}

			//Hämtar avtalsartiklar/Fetch agreement posts
			string strSearch;
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				strSearch = "";
				strSearch = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// A given creditBillID selects posts directly through the link table. Otherwise
				// the link table is joined to CreditBill to match the bill number. In both cases
				// only active links and posts count.
				if (creditBillID != ""){
					strSearch = strSearch + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}else{
					strSearch = strSearch + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition;
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					if (currencyCondition != ""){
						sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? "");
					}
				}
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				dtrData = sqlCommand.ExecuteReader();
				
				// Each row adds to all four running totals, so type at the end only chooses which
				// total is returned.
				if (dtrData.HasRows){
					while (dtrData.Read()){
						short days;
						
						days = Convert.ToInt16(dtrData["BillIntervallDays"].ToString());
						
						// Agreement posts take their price from CalculateAgreementPrice, fed with
						// the price, amount, discount and billing interval values of the row.
						Price = CalculateAgreementPrice(Convert.ToDouble(dtrData["Price"].ToString()), Convert.ToDouble(dtrData["Amount"].ToString()), Convert.ToDouble(dtrData["Discount"].ToString()), Convert.ToDouble(dtrData["BillIntervall"].ToString()), Convert.ToDouble(dtrData["BillIntervallDays"].ToString()));
						
						PriceTotal = PriceTotal + Price;
						// VAT is applied per row with that row's own percent, so posts with
						// different rates add up correctly. A net 200 at 25 percent adds 250 to
						// the gross total and 50 to the VAT total.
						PriceTotalVat = (Convert.ToDouble(dtrData["VatPercent"].ToString()) + 100)/100 * Price + PriceTotalVat;
						VatTotal = Convert.ToDouble(dtrData["VatPercent"].ToString()) * Price/100 + VatTotal;
						NumberOfPosts = NumberOfPosts + 1;
					}
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return 0;
			}finally{
				databaseConnection.Close();
			}

			//Hämtar serviceartiklar/Fetch service posts
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				strSearch = "";
				strSearch = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != ""){
					strSearch = strSearch + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}else{
					strSearch = strSearch + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition;
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					if (currencyCondition != ""){
						sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? "");
					}
				}
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				dtrData = sqlCommand.ExecuteReader();

				if (dtrData.HasRows){
					while (dtrData.Read()){
						// A service post is price times amount less a percentage discount: price
						// 100, amount 2 and discount 10 give 200 * 90 / 100 = 180.
						double TotalPrice = Convert.ToDouble(dtrData["Price"].ToString()) * Convert.ToDouble(dtrData["Amount"].ToString());
						Price = (100 - Convert.ToDouble(dtrData["Discount"].ToString()))/100 * TotalPrice;
						PriceTotal = PriceTotal + Price;
						PriceTotalVat = (Convert.ToDouble(dtrData["VatPercent"].ToString()) + 100)/100 * Price + PriceTotalVat;
						VatTotal = Convert.ToDouble(dtrData["VatPercent"].ToString()) * Price/100 + VatTotal;
						NumberOfPosts = NumberOfPosts + 1;
					}
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return 0;
			}finally{
				databaseConnection.Close();
			}

			//Hämtar åtgärdsartiklar/Fetch fee posts
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				strSearch = "";
				strSearch = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != ""){
					strSearch = strSearch + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}else{
					strSearch = strSearch + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition;
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					if (currencyCondition != ""){
						sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? "");
					}
				}
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				dtrData = sqlCommand.ExecuteReader();
				if (dtrData.HasRows){
					while (dtrData.Read()){
						// Fee posts have no amount or discount, so their price is counted as it
						// is.
						Price = Convert.ToDouble(dtrData["Price"].ToString());
						PriceTotal = PriceTotal + Price;
						PriceTotalVat = (Convert.ToDouble(dtrData["VatPercent"].ToString()) + 100)/100 * Price + PriceTotalVat;
						VatTotal = Convert.ToDouble(dtrData["VatPercent"].ToString()) * Price/100 + VatTotal;
						NumberOfPosts = NumberOfPosts + 1;
					}
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return 0;
			}finally{
				databaseConnection.Close();
			}
			
			if (type == 1){
				return VatTotal;
			}else if (type == 2){
				return PriceTotal;
			}else if (type == 3){
				return PriceTotalVat;
			}else if (type == 4){
				return NumberOfPosts;
			}
			else{
				return 0;
			}
		}
		#endregion
		
		/// <summary>
		/// Same totals with no currency filter, since an empty currency leaves that condition out.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}
		
		//Currency
		private void UpdateCurrenciesFromDatabase()
		{
			//Databasanslutning
			var databaseConnection = new SqlConnection();
			// Refreshes the shared currency array from the active Currency rows.
			databaseConnection = ConnectToDatabase(databaseConnection2);
			#region Check for updated settings
			// When currencies are already loaded, they are reloaded only if some Currency row was
			// modified within the last eight hours; otherwise the method returns and keeps the
			// loaded array. A null or empty array skips this check and is always loaded.
			if (currency != null){
				if (currency.Length > 0){
					try{
						var sqlCommand = new SqlCommand();

						sqlCommand.Connection = databaseConnection;
						sqlCommand.CommandType = CommandType.Text;
						string strSearch;
						strSearch = "";
						DateTime modified = DateTime.Now.AddHours(-8);
						// The cutoff is DateTime.Now minus eight hours, formatted by
						// ConvertToSqlDateTime and compared against DateModified.
						strSearch = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(modified) + "' ";
						sqlCommand.CommandText = string.Format(strSearch, Name);
						databaseConnection.Open();
						SqlDataReader dtrData = sqlCommand.ExecuteReader();
						
						// Any recent change is enough to reload all currencies; the row itself is
						// not used.
						if (dtrData.HasRows){
							dtrData.Read();
						}else{
							databaseConnection.Close();
							return;
						}
					}catch (SqlException ex){
						SqlExceptionError(ex);
						return;
					}finally{
						databaseConnection.Close();
					}
				}
			}
			#endregion
			
			//Räknar antalet valutor/Counts number of currencies
			int numberOfCurrencies = 0;
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strSearch;
				strSearch = "";
				// The count sizes the array before the rows are read. A SqlException here returns
				// with the previous array still in place.
				strSearch = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				SqlDataReader dtrData = sqlCommand.ExecuteReader();
				if (dtrData.HasRows){
					dtrData.Read();
					numberOfCurrencies = Convert.ToInt32(dtrData["COUNT"].ToString());
				}else{
					numberOfCurrencies = 0;
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return;
			}finally{
				databaseConnection.Close();
			}
			
			#region Laddar Valutorna
			//Laddar nertagna valutor/Loads the currencies
			try{
				// The previous array is dropped and replaced with one Currencies entry per active
				// currency.
				currency = null;
			}catch (Exception){
			}
			
			currency = new Currencies[numberOfCurrencies];
			int cur;
			// Each slot gets its own object, so the fill loop can set fields directly. With zero
			// active currencies the array is empty and the load query is skipped.
			for (cur = 0; cur <= currency.Length - 1; cur++){
				currency[cur] = new Currencies();
			}
			
			//Tar emot alla valutor som finns i databasen/Receives all currencies from the database
			if (currency.Length != 0){
				try{
					var sqlCommand = new SqlCommand();
					sqlCommand.Connection = databaseConnection;
					sqlCommand.CommandType = CommandType.Text;
					string strSearch;
					strSearch = "";
					// Rows fill the array in query order, and the loop also stops at the array
					// length. Rows added after the count was taken are ignored, and slots past the
					// last row read keep their default values. A SqlException here leaves the
					// array holding default entries.
					strSearch = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					sqlCommand.CommandText = string.Format(strSearch, Name);
					databaseConnection.Open();
					SqlDataReader dtrData = sqlCommand.ExecuteReader();
					int currencies = 0;
					if (dtrData.HasRows){
						while (dtrData.Read() && currencies < currency.Length){
							currency[currencies].International = dtrData["International"].ToString();
							currency[currencies].Name = dtrData["Name"].ToString();
							currency[currencies].Abbreviation = dtrData["Abbreviation"].ToString();
							// Flags and numbers are parsed with Convert, and a value that fails to
							// parse throws, since only SqlException is caught.
							currency[currencies].Suffix = Convert.ToBoolean(dtrData["Suffix"].ToString());
							currency[currencies].Decimals = Convert.ToInt16(dtrData["Decimals"].ToString());
							currency[currencies].Round = Convert.ToDouble(dtrData["Round"].ToString());
							currency[currencies].Divider = Convert.ToBoolean(dtrData["Divider"].ToString());
							currency[currencies].StringDivider = dtrData["StringDivider"].ToString();
							currency[currencies].UseInternational = Convert.ToBoolean(dtrData["UseInternational"].ToString());
							currency[currencies].UseAbbreviation = Convert.ToBoolean(dtrData["UseAbbreviation"].ToString());
							currency[currencies].Ignore = Convert.ToDouble(dtrData["Ignore"].ToString());
							currency[currencies].Redebit = Convert.ToDouble(dtrData["Redebit"].ToString());
							currency[currencies].RoundUp = Convert.ToBoolean(dtrData["RoundUp"].ToString());
							currency[currencies].RoundDown = Convert.ToBoolean(dtrData["RoundDown"].ToString());
							currency[currencies].Default = Convert.ToBoolean(dtrData["DefaultCurrency"].ToString());
							currencies = currencies + 1;
						}
					}
				}catch (SqlException ex){
					SqlExceptionError(ex);
					return;
				}finally{
					databaseConnection.Close();
				}
			}
			#endregion
		}
		
		//Settings
		private void LoadDatabaseSettings()
		{
			//Databasanslutning
			var databaseConnection = new SqlConnection();
			// Loads numbering, price group, reminder and file settings into form fields from an
			// active Settings row. With no active row, every field gets a fixed default. A
			// SqlException leaves the fields as they were, and a value Convert cannot parse throws
			// out of the method.
			databaseConnection = ConnectToDatabase(databaseConnection2);
			
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strSearch;
				strSearch = "";
				strSearch = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				SqlDataReader dtrData = sqlCommand.ExecuteReader();
				
				// Only one row is read; TOP 1 makes the choice when several Settings rows are
				// active.
				if (dtrData.HasRows){
					dtrData.Read();
					
					minimumCustomerNumber = Convert.ToInt64(dtrData["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(dtrData["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(dtrData["CustomerNumberGenerate"].ToString());
					
					minimumTicketNumber = Convert.ToInt64(dtrData["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(dtrData["TicketNumberIncrement"].ToString());
					
					if (priceGroup != null){
						try{
							priceGroup = null;
						}catch (Exception){
						}
					}
					// priceGroup is always rebuilt with exactly five entries, one per
					// PriceGroupName column.
					priceGroup = new PriceGroup[5];
					int i;
					for (i = 0; i <= priceGroup.Length - 1; i++){
						priceGroup[i] = new PriceGroup();
					}
					
					priceGroup[0].Name = dtrData["PriceGroupName1"].ToString();
					priceGroup[1].Name = dtrData["PriceGroupName2"].ToString();
					priceGroup[2].Name = dtrData["PriceGroupName3"].ToString();
					priceGroup[3].Name = dtrData["PriceGroupName4"].ToString();
					priceGroup[4].Name = dtrData["PriceGroupName5"].ToString();
					
					// The first price group always has a name: a blank one becomes 1, matching the
					// default used when no settings row exists.
					if (priceGroup[0].Name.Trim() == ""){
						priceGroup[0].Name = "1";
					}
					
					// Each Min and Increment pair is read as Int64 and Int32 respectively.
					minimumOrderNumber = Convert.ToInt64(dtrData["OrderNumberMin"].ToString());
					increamentOrderNumber = Convert.ToInt32(dtrData["OrderNumberIncrement"].ToString());
					separateOrderNumber = Convert.ToBoolean(dtrData["OrderNumberUseSeparate"].ToString());
					
					minimumAgreementNumber = Convert.ToInt64(dtrData["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = Convert.ToInt32(dtrData["OrderAgreementNumberIncrement"].ToString());
					
					minimumFeeNumber = Convert.ToInt64(dtrData["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = Convert.ToInt32(dtrData["OrderFeeNumberIncrement"].ToString());
					
					minimumBillNumber = Convert.ToInt64(dtrData["BillNumberMin"].ToString());
					increamentBillNumber = Convert.ToInt32(dtrData["BillNumberIncrement"].ToString());
					
					minimumCreditBillNumber = Convert.ToInt64(dtrData["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = Convert.ToInt32(dtrData["CreditBillNumberIncrement"].ToString());
					
					// The reminder count and fee are read as Int32 and narrowed to short.
					maxBillRemind = (short)Convert.ToInt32(dtrData["BillRemindMax"].ToString());
					feeBillRemind = (short)Convert.ToInt32(dtrData["BillRemindFee"].ToString());
					maxOneBillRemind = Convert.ToBoolean(dtrData["BillRemindMaxOneFee"].ToString());
					boolRebillRees = Convert.ToBoolean(dtrData["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = Convert.ToBoolean(dtrData["BillRemindUpdate"].ToString());
					if (strUpdateFeeDescription == null){
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = dtrData["BillRemindUpdateDescription"].ToString();
					
					noteFileOption = Convert.ToInt16(dtrData["NoteFileOption"].ToString());
					noteFileFolder = dtrData["NoteFileFolder"].ToString();
					customerFileOption = Convert.ToInt16(dtrData["CustomerFileOption"].ToString());
					customerFileFolder = dtrData["CustomerFileFolder"].ToString();
				}else{
					// Defaults with no active Settings row: every series starts at 1 with step 1,
					// customer numbers are not generated, order numbers are kept separate, and
					// reminders allow one with fee 1.
					minimumCustomerNumber = 1;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					
					minimumTicketNumber = 1;
					increamentTicketNumber = 1;
					
					if (priceGroup != null){
						try{
							priceGroup = null;
						}catch (Exception){
						}
					}
					priceGroup = new PriceGroup[5];
					int i;
					// Same five-entry rebuild as above; only the first group gets a name.
					for (i = 0; i <= priceGroup.Length - 1; i++){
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
					if (strUpdateFeeDescription == null){
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = "";
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return;
			}finally{
				databaseConnection.Close();
			}
		}
		
		/// <summary>Count all rows in a table that matches the conditions using good effectiveness.</summary>
		/// <param name="table">The name of the table to search.</param>
		/// <param name="conditions">The desciption of the conditions to search.</param>
		private long CountRowsInTable(string table, string conditions)
		{
			//Databasanslutning
			var databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			//Data odtaining
			SqlDataReader dtrData;

			//Räknare/Counter
			long number = -1;

			//Hämtar artikel/Fetch post
			string strSearch;
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				strSearch = "";
				// The counted column is the table name plus ID, so table Customer counts
				// Customer.CustomerID. conditions follows WHERE directly and so cannot be empty.
				// The method returns -1 on a SqlException or when no row comes back.
				strSearch = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				dtrData = sqlCommand.ExecuteReader();
				if (dtrData.HasRows){
					dtrData.Read();
					// COUNT is parsed as Int32 and widened to the long result.
					number = Convert.ToInt32(dtrData["COUNT"].ToString());
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return -1;
			}finally{
				databaseConnection.Close();
			}
			return number;
		}
		
		/// <summary>
		/// Copies the first active AgreementPost matching searchString into a new active post on
		/// newBillID. searchString is appended right after the Active condition, so it is empty or
		/// begins with a space and a connective such as AND. Nothing is inserted when no row
		/// matches or the read fails.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			//Databasanslutning
			var databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			//Data odtaining
			SqlDataReader dtrData;

			//Datum
			DateTime currentDate;
			//Datavariabler/Data variables
			string orderAgreementID = "";
			string templateAgreementID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string agreementLength = "";
			string billIntervall = "";
			string billIntervallDays = "";
			string description = "";
			string startDate = "";
			string billDate = "";
			string vatPercent = "";
			string vatText = "";
			
			//Nytt artikelnummer/New post number
			string newPostNumber = GetNewPostNumber();
			
			//Hämtar avtalsartikel/Fetch agreement post
			string strSearch;
			// GetNewPostNumber has already run before this lookup, so it is called even when no
			// post is found and nothing is copied.
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				strSearch = "";
				strSearch = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				dtrData = sqlCommand.ExecuteReader();
				// Only the first row returned is copied; with several matches the one chosen
				// follows the database's row order.
				if (dtrData.HasRows){
					dtrData.Read();
					orderAgreementID = dtrData["OrderAgreementID"].ToString();
					templateAgreementID = dtrData["TemplateAgreementID"].ToString();
					amount = dtrData["Amount"].ToString();
					price = dtrData["Price"].ToString();
					discount = dtrData["Discount"].ToString();
					vatText = dtrData["VatText"].ToString();
					vatPercent = dtrData["VatPercent"].ToString();
					agreementLength = dtrData["Length"].ToString();
					billIntervall = dtrData["BillIntervall"].ToString();
					billIntervallDays = dtrData["BillIntervallDays"].ToString();
					description = dtrData["Description"].ToString();
					startDate = dtrData["StartDate"].ToString();
					billDate = dtrData["BillDate"].ToString();
				}else{
					return;
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return;
			}finally{
				databaseConnection.Close();
			}
			
			//Hämtar dagens datum/Fetch current date
			currentDate = DateTime.Now;
			
			//Sätter in ny data/Inserts new data
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strInsert;
				strInsert = "";
				// The copy keeps every source value except BillID, Number and the created and
				// modified stamps. These take newBillID, the fresh post number, the current time
				// and the logged-in user.
				strInsert = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand.CommandText = string.Format(strInsert, Name);
				sqlCommand.Parameters.AddWithValue("@BillID", (object)newBillID ?? "");
				sqlCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				sqlCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				sqlCommand.Parameters.AddWithValue("@Number", (object)newPostNumber ?? "");
				// Decimal values were read back as text, so commas are replaced by dots before
				// they are sent; under a comma-decimal culture 12,5 is passed as 12.5.
				sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Length", agreementLength.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Description", description);
				// Start and bill dates are passed as the text the reader produced, while the
				// created and modified stamps use ConvertToSqlDateTime.
				sqlCommand.Parameters.AddWithValue("@StartDate", startDate);
				sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(currentDate) ?? "");
				sqlCommand.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(currentDate) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
				databaseConnection.Open();
				// ExecuteReader runs the insert; the reader is never read and closes with the
				// connection in finally.
				SqlDataReader data = sqlCommand.ExecuteReader();
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return;
			}finally{
				databaseConnection.Close();
			}
		}
		
		/// <summary>
		/// Same copy as CopyAgreementPostToBill, for a ServicePost, which has no start date, length
		/// or billing interval.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			//Databasanslutning
			var databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			//Data odtaining
			SqlDataReader dtrData;

			//Datum
			DateTime currentDate;
			//Datavariabler/Data variables
			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string description = "";
			string billDate = "";
			//Nytt artikelnummer/New post number
			string newPostNumber;
			string vatPercent = "";
			string vatText = "";
			// The post number is fetched before the lookup, so it is fetched even when nothing is
			// copied.
			newPostNumber = GetNewPostNumber();
			//Hämtar serviceartikel/Fetch service post
			string strSearch;
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				strSearch = "";
				strSearch = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(strSearch, Name);
				databaseConnection.Open();
				dtrData = sqlCommand.ExecuteReader();
				// Only the first row returned is copied, and a missing row returns without
				// inserting.
				if (dtrData.HasRows){
					dtrData.Read();
					orderServiceID = dtrData["OrderServiceID"].ToString();
					templateServiceID = dtrData["TemplateServiceID"].ToString();
					amount = dtrData["Amount"].ToString();
					price = dtrData["Price"].ToString();
					discount = dtrData["Discount"].ToString();
					vatText = dtrData["VatText"].ToString();
					vatPercent = dtrData["VatPercent"].ToString();
					description = dtrData["Description"].ToString();
					billDate = dtrData["BillDate"].ToString();
				}else{
					return;
				}
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return;
			}finally{
				databaseConnection.Close();
			}
			
			//Hämtar dagens datum/Fetch current date
			currentDate = DateTime.Now;
			
			//Sätter in ny data/Inserts new data
			try{
				var sqlCommand = new SqlCommand();
				sqlCommand.Connection = databaseConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strInsert;
				strInsert = "";
				strInsert = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand.CommandText = string.Format(strInsert, Name);
				sqlCommand.Parameters.AddWithValue("@BillID", (object)newBillID ?? "");
				sqlCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				sqlCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				sqlCommand.Parameters.AddWithValue("@Number", (object)newPostNumber ?? "");
				// Commas become dots as in the agreement copy, so decimal text read under a
				// comma-decimal culture is sent with a dot.
				sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Description", description);
				sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(currentDate) ?? "");
				sqlCommand.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(currentDate) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
				databaseConnection.Open();
				SqlDataReader data = sqlCommand.ExecuteReader();
			}catch (SqlException ex){
				SqlExceptionError(ex);
				return;
			}finally{
				databaseConnection.Close();
			}
		}
	}
}
