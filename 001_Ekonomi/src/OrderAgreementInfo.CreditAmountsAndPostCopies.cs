/*
 * Computes credit bill totals, caches currency definitions and management settings, counts table
 * rows and copies posts onto bills, all through SQL Server queries run from this form. Every
 * method gets a connection from ConnectToDatabase with databaseConnection2 and opens and closes it
 * around each single query, so one connection object serves several queries in turn. SQL errors go
 * to SqlExceptionError, and the method then returns a neutral value such as 0 or -1 or simply
 * stops. The loaders replace the form's currency and priceGroup arrays and its numbering fields,
 * and each copy call inserts one new post row for a given bill.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Net.Sockets;


using BarcodeLib;
using Microsoft.Win32;

namespace Ekonomi
{
	/// <summary>
	/// The user interface for the OrderAgreementInfo.
	/// </summary>
	public partial class OrderAgreementInfo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sums the active agreement, service and fee posts linked to one credit bill, found either
		/// by its ID or by its bill number, and returns one figure chosen by type: 1 the VAT sum, 2
		/// the sum before VAT, 3 the sum including VAT, 4 the number of posts read, anything else
		/// 0. Both strings must be non-null because they are trimmed at once. A SqlException in any
		/// of the three queries makes the whole call return 0 and drops the sums already gathered.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{			
			// With neither an ID nor a number there is nothing to look up, so 0 is returned for
			// every type, including the row count.
			if(creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0;
			}
			
			// Running totals shared by all three queries; amount holds the current row's net value
			// and is overwritten for each row.
			double amount = 0;
			double amountWithVatSum = 0;
			double totalSum = 0;
			double vatSum = 0;
			int rows = 0;

			SqlConnection con = new SqlConnection();
			con = ConnectToDatabase(this.databaseConnection2);

			// The currency argument is reused below to hold the SQL filter text, so its original
			// value is kept here for the @Currency parameter.
			string currencyValue = currency;
			if(currency != "")
			{
				// The filter only reaches the queries that select by bill number; a lookup by ID
				// ignores the currency.
				currency = " AND CreditBill.Currency = @Currency";
			}

			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = con;
				command1.CommandType = CommandType.Text;
				string sql1 = "";
				
				sql1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

				// This test does not trim, so an ID made only of spaces passes the first check and
				// still takes the ID branch. Given an ID, posts are joined straight through
				// CreditAgreementPost without requiring the credit bill itself to be active.
				if(creditBillID != "")
				{
					sql1 = sql1+" FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					command1.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					// By number, the join goes through CreditBill, so only an active credit bill
					// with that BillNumber counts, plus the currency condition when one was given.
					sql1 = sql1+" FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'"+currency;
					command1.Parameters.AddWithValue("@Number", number);
					// Added even when no currency condition was appended; the ?? keeps the
					// parameter value non-null.
					command1.Parameters.AddWithValue("@Currency", currencyValue ?? "");
				}
                
				// The SQL holds no format item, so String.Format returns the text as built.
				command1.CommandText = String.Format(sql1, this.Name);
				
				con.Open();

				SqlDataReader dataReader;
				dataReader = command1.ExecuteReader();
                if(dataReader.HasRows == true)
				{                    
					// Each row's net price comes from CalculateAgreementPrice, given price,
					// amount, discount, billing interval and interval days.
					while(dataReader.Read())
					{	
						short lenDays = Convert.ToInt16(dataReader["BillIntervallDays"].ToString());
						amount = this.CalculateAgreementPrice(Convert.ToDouble(dataReader["Price"].ToString()), Convert.ToDouble(dataReader["Amount"].ToString()), Convert.ToDouble(dataReader["Discount"].ToString()), Convert.ToDouble(dataReader["BillIntervall"].ToString()), Convert.ToDouble(dataReader["BillIntervallDays"].ToString()));
						amountWithVatSum = amountWithVatSum + amount;
						// VAT is applied per row from that row's own VatPercent. Example: a net
						// amount of 200 at 25 percent adds 1.25 × 200 = 250 to totalSum and 25 ×
						// 200 / 100 = 50 to vatSum, while the sum before VAT grows by 200.
						totalSum = (((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100)/100) * amount) + totalSum;
						vatSum = ((Convert.ToDouble(dataReader["VatPercent"].ToString()) * amount)/100) + vatSum;
						rows = rows + 1;
					}
				}
			}
			catch(SqlException SqlExc) 
			{
				 // Reports the error and returns 0 at once, so type 4 also gives 0 rather than a
				 // partial count; the finally still closes the connection.
				 SqlExceptionError(SqlExc);
				 return 0;
			}
			finally
			{
				// Closing here is what lets the next query call Open on the same connection object
				// again.
				con.Close();
			}
			
			// Service posts add Price × Amount less the percent discount, with no billing interval
			// involved.
			try
			{
				SqlCommand command2 = new SqlCommand();
				command2.Connection = con;
				command2.CommandType = CommandType.Text;
				string sql2 = "";
				
				sql2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

				if(creditBillID != "")
				{
					sql2 = sql2+" FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					command2.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					sql2 = sql2+" FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'"+currency;
					command2.Parameters.AddWithValue("@Number", number);
					command2.Parameters.AddWithValue("@Currency", currencyValue ?? "");
				}
                
				command2.CommandText = String.Format(sql2, this.Name);
				
				con.Open();

				SqlDataReader dataReader;
				dataReader = command2.ExecuteReader();
                if(dataReader.HasRows == true)
				{                    
					while(dataReader.Read())
					{	
						// Example: price 50, amount 3 and discount 10 give 150 × (100 − 10) / 100
						// = 135 as the net amount.
						double price = Convert.ToDouble(dataReader["Price"].ToString()) * Convert.ToDouble(dataReader["Amount"].ToString());
						double discount = (100-Convert.ToDouble(dataReader["Discount"].ToString()))/100; 
						
						amount = discount * price;
						amountWithVatSum = amountWithVatSum + amount;
						totalSum = (((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100)/100) * amount) + totalSum;
						vatSum = ((Convert.ToDouble(dataReader["VatPercent"].ToString()) * amount)/100) + vatSum;
						rows = rows + 1;
					}
				}
			}
			catch(SqlException SqlExc) 
			{
				SqlExceptionError(SqlExc);
				return 0;
			}
			finally
			{
				con.Close();
			}

			// Fee posts contribute their Price as the net amount, with no quantity or discount
			// applied.
			try
			{
				SqlCommand command3 = new SqlCommand();
				command3.Connection = con;
				command3.CommandType = CommandType.Text;
				string sql3 = "";
				
				sql3 = "SELECT FeePost.Price,FeePost.VatPercent";

				if(creditBillID != "")
				{
					sql3 = sql3+" FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					command3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					sql3 = sql3+" FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'"+currency;
					command3.Parameters.AddWithValue("@Number", number);
					command3.Parameters.AddWithValue("@Currency", currencyValue ?? "");
				}

		
                
				command3.CommandText = String.Format(sql3, this.Name);
				
				con.Open();

				SqlDataReader dataReader;
				dataReader = command3.ExecuteReader();
                if(dataReader.HasRows == true)
				{                    
					while(dataReader.Read())
					{	
						amount = Convert.ToDouble(dataReader["Price"].ToString());
						amountWithVatSum = amountWithVatSum + amount;
						totalSum = (((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100)/100) * amount) + totalSum;
						vatSum = ((Convert.ToDouble(dataReader["VatPercent"].ToString()) * amount)/100) + vatSum;
						rows = rows + 1;
					}
				}
			}
			catch(SqlException SqlExc) 
			{
				SqlExceptionError(SqlExc);
				return 0;
			}
			finally
			{
				con.Close();
			}
			
			// The type code picks which accumulated figure to return; the row count is returned as
			// a double.
			if(type == 1)
			{
				return vatSum;
			}
			else if(type == 2)
			{
				return amountWithVatSum;
			}
			else if(type == 3)
			{
				return totalSum;
			}
			else if(type == 4)
			{
				return rows;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Same lookup with no currency filter: the empty string leaves the currency condition off
		/// the number branch.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			string empty = "";
			return GetCreditBillAmount(creditBillID, number, type, empty);
		}
		
		/// <summary>
		/// Refreshes the cached currency array. When a non-empty cache exists, it reloads only if
		/// some Currency row was modified within the last eight hours; with a null or empty cache
		/// it always reloads. The reload counts the active currencies, allocates exactly that many
		/// entries and fills them from the active rows.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection con = new SqlConnection();
			con = ConnectToDatabase(this.databaseConnection2);
			// Check if any modifications has been done on a currency.
			if(this.currency != null && this.currency.Length > 0)
			{
				try
				{
					SqlCommand command = new SqlCommand();
					command.Connection = con;
					command.CommandType = CommandType.Text;
					string sql = "";
					
					DateTime dateNow = DateTime.Now;
					// The window reaches eight hours back from local time now; at 16:00, for
					// example, only rows modified after 08:00 trigger a reload.
					DateTime dateReqire = dateNow.AddHours(-8);

					// The cutoff is written into the SQL as the text produced by
					// ConvertToSqlDateTime, so that text must be something SQL Server can compare
					// with DateModified.
					sql = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '"+ConvertToSqlDateTime(dateReqire)+"' ";
                
					command.CommandText = String.Format(sql, this.Name);
				
					con.Open();	
					SqlDataReader dataReader = command.ExecuteReader();
					// No recently changed currency means the cache is taken as current, so the
					// method returns and keeps the existing array.
					if(dataReader.HasRows == false)
					{
						con.Close();
						return;
					}
					else
					{
						// A matching row means something changed; the row itself is not used, and
						// control falls through to the full reload.
						dataReader.Read();
					}
				}
				catch(SqlException SqlExc) 
				{
					// A failure in the change check leaves the cached array as it was.
					this.SqlExceptionError(SqlExc); 
					return;
				}
				finally
				{
					con.Close();
				}
			}
			
			// The count sizes the new array; if this query fails, the method returns before the
			// old array is discarded.
			int prices = 0;
			try
			{
				SqlCommand command3 = new SqlCommand();
				command3.Connection = con;
				command3.CommandType = CommandType.Text;
				string sql3 = "";
				
				sql3 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                
				command3.CommandText = String.Format(sql3, this.Name);
				
				con.Open();	
				SqlDataReader dataReader = command3.ExecuteReader();
				if(dataReader.HasRows == true)
				{
					dataReader.Read();
							
					prices = Convert.ToInt32(dataReader["COUNT"].ToString());
				}
				else
				{
					prices = 0;
				}
			}
			catch(SqlException SqlExc) 
			{
				this.SqlExceptionError(SqlExc); 
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				this.currency = null;
			}
			catch(Exception)  
			{
			}			
			
			// Every slot gets a fresh Currencies object, so if the fill query below fails the
			// array holds default objects rather than nulls. With zero active currencies the array
			// is empty and the fill query is skipped.
			this.currency = new Currencies[prices];
			for (int i = 0; i<currency.Length;i++)
			{
				this.currency[i] = new Currencies();
			}

			if(currency.Length > 0)
			{
				try
				{
					SqlCommand command = new SqlCommand();
					command.Connection = con;
					command.CommandType = CommandType.Text;
					string sql = "";
				
					sql = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                
					command.CommandText = String.Format(sql, this.Name);
				
					con.Open();	
					SqlDataReader dataReader = command.ExecuteReader();
					int rowPos = 0;
					if(dataReader.HasRows == true)
					{
						// The bound on rowPos keeps the loop inside the array if more active rows
						// exist now than were counted a moment earlier; extra rows are ignored,
						// and if fewer exist the tail keeps default objects.
						while(dataReader.Read() && rowPos < currency.Length)
						{
							this.currency[rowPos].International = dataReader["International"].ToString();
							this.currency[rowPos].Name = dataReader["Name"].ToString();
							this.currency[rowPos].Abbreviation = dataReader["Abbreviation"].ToString();
							// Columns are converted through ToString, so a database NULL becomes
							// an empty string, which Convert.ToBoolean and the numeric converters
							// reject with a FormatException that is not caught here.
							this.currency[rowPos].Suffix = Convert.ToBoolean(dataReader["Suffix"].ToString());							
							this.currency[rowPos].Decimals = Convert.ToInt16(dataReader["Decimals"].ToString());
							this.currency[rowPos].Round = Convert.ToDouble(dataReader["Round"].ToString());
							this.currency[rowPos].Divider = Convert.ToBoolean(dataReader["Divider"].ToString());
							this.currency[rowPos].StringDivider = dataReader["StringDivider"].ToString();
							this.currency[rowPos].UseInternational = Convert.ToBoolean(dataReader["UseInternational"].ToString());
							this.currency[rowPos].UseAbbreviation = Convert.ToBoolean(dataReader["UseAbbreviation"].ToString());
							this.currency[rowPos].Ignore = Convert.ToDouble(dataReader["Ignore"].ToString());
							this.currency[rowPos].Redebit = Convert.ToDouble(dataReader["Redebit"].ToString());
							this.currency[rowPos].RoundUp = Convert.ToBoolean(dataReader["RoundUp"].ToString());
							this.currency[rowPos].RoundDown = Convert.ToBoolean(dataReader["RoundDown"].ToString());
							this.currency[rowPos].Default = Convert.ToBoolean(dataReader["DefaultCurrency"].ToString());
							rowPos = rowPos + 1;
						}
					}
				}
				catch(SqlException SqlExc) 
				{
					this.SqlExceptionError(SqlExc); 
				}
				finally
				{
					con.Close();
				}
			}
		}
		
		/// <summary>
		/// Loads the management tool settings from the database.
		/// </summary>		
		private void LoadDatabaseSettings()
		{
			SqlConnection con = new SqlConnection();
			con = ConnectToDatabase(this.databaseConnection2);

			try
			{
				SqlCommand command2 = new SqlCommand();
				command2.Connection = con;
				command2.CommandType = CommandType.Text;
				string sql2 = "";
				
				// Only the first active Settings row is used; TOP 1 without ORDER BY leaves the
				// choice to the server when several rows are active.
				sql2 = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                
				command2.CommandText = String.Format(sql2, this.Name);
				
				con.Open();	
				SqlDataReader dataReader = command2.ExecuteReader();
				if(dataReader.HasRows == true)
				{
					dataReader.Read();
							
					// Each numbering series has a start value read as a 64-bit number and a step
					// read as a 32-bit number.
					this.minimumCustomerNumber = Convert.ToInt64(dataReader["CustomerNumberMin"].ToString());
					this.increamentCustomerNumber = Convert.ToInt32(dataReader["CustomerNumberIncrement"].ToString());
					this.generateCustomerNumber = Convert.ToBoolean(dataReader["CustomerNumberGenerate"].ToString());

					this.minimumTicketNumber = Convert.ToInt64(dataReader["TicketNumberMin"].ToString());
					this.increamentTicketNumber = Convert.ToInt32(dataReader["TicketNumberIncrement"].ToString());

					if(this.priceGroup != null)
					{
						try 
						{
							this.priceGroup = null;
						}
						catch(Exception)  
						{
						}
					}
					// The price group array is always rebuilt with exactly five entries, one per
					// PriceGroupName column.
					this.priceGroup = new PriceGroup[5];					
					for (int i = 0; i<priceGroup.Length;i++)
					{
						this.priceGroup[i] = new PriceGroup();
					}
					this.priceGroup[0].Name = dataReader["PriceGroupName1"].ToString();
					this.priceGroup[1].Name = dataReader["PriceGroupName2"].ToString();
					this.priceGroup[2].Name = dataReader["PriceGroupName3"].ToString();
					this.priceGroup[3].Name = dataReader["PriceGroupName4"].ToString();
					this.priceGroup[4].Name = dataReader["PriceGroupName5"].ToString();
					// A blank first price group name becomes "1", so the first group always has a
					// name; the other four may stay empty.
					if(this.priceGroup[0].Name.Trim() == "")
					{
						this.priceGroup[0].Name = "1";
					}
					this.minimumOrderNumber = Convert.ToInt64(dataReader["OrderNumberMin"].ToString());
					this.increamentOrderNumber = Convert.ToInt32(dataReader["OrderNumberIncrement"].ToString());
					this.separateOrderNumber = Convert.ToBoolean(dataReader["OrderNumberUseSeparate"].ToString());
					this.minimumAgreementNumber = Convert.ToInt64(dataReader["OrderAgreementNumberMin"].ToString());
					this.increamentAgreementNumber = Convert.ToInt32(dataReader["OrderAgreementNumberIncrement"].ToString());
					this.minimumFeeNumber = Convert.ToInt64(dataReader["OrderFeeNumberMin"].ToString());
					this.increamentFeeNumber = Convert.ToInt32(dataReader["OrderFeeNumberIncrement"].ToString());
					this.minimumBillNumber = Convert.ToInt64(dataReader["BillNumberMin"].ToString());
					this.increamentBillNumber = Convert.ToInt32(dataReader["BillNumberIncrement"].ToString());
					this.minimumCreditBillNumber = Convert.ToInt64(dataReader["CreditBillNumberMin"].ToString());
					this.increamentCreditBillNumber = Convert.ToInt32(dataReader["CreditBillNumberIncrement"].ToString());
                    // The 32-bit value is cast to short, which keeps only the low 16 bits; a
                    // stored 40000 would become -25536.
                    this.maxBillRemind = (short)Convert.ToInt32(dataReader["BillRemindMax"].ToString());
					this.feeBillRemind = (short)Convert.ToInt32(dataReader["BillRemindFee"].ToString());
					this.maxOneBillRemind = Convert.ToBoolean(dataReader["BillRemindMaxOneFee"].ToString());
					this.boolRebillRees = Convert.ToBoolean(dataReader["BillRemindRebill"].ToString());
					this.boolUpdateFeeDescription = Convert.ToBoolean(dataReader["BillRemindUpdate"].ToString());
					if(this.strUpdateFeeDescription == null)
					{
						this.strUpdateFeeDescription = "";
					}
					this.strUpdateFeeDescription = dataReader["BillRemindUpdateDescription"].ToString();
                    this.noteFileOption = Convert.ToInt16(dataReader["NoteFileOption"].ToString());
                    this.noteFileFolder = dataReader["NoteFileFolder"].ToString();
                    this.customerFileOption = Convert.ToInt16(dataReader["CustomerFileOption"].ToString());
                    this.customerFileFolder = dataReader["CustomerFileFolder"].ToString();
				}
				else
				{
					// With no active Settings row, every counter starts at 1 with step 1, customer
					// numbers are not generated, separate order numbering is on, and the reminder
					// maximum and fee are both 1.
					this.minimumCustomerNumber = 1;
					this.increamentCustomerNumber = 1;
					this.generateCustomerNumber = false;

					this.minimumTicketNumber = 1;
					this.increamentTicketNumber = 1;

					if(this.priceGroup != null)
					{
						try 
						{
							this.priceGroup = null;
						}
						catch(Exception)  
						{
						}
					}
					this.priceGroup = new PriceGroup[5];					
					for (int i = 0; i<priceGroup.Length;i++)
					{
						this.priceGroup[i] = new PriceGroup();
					}
					this.priceGroup[0].Name = "1";
					this.priceGroup[1].Name = "";
					this.priceGroup[2].Name = "";
					this.priceGroup[3].Name = "";
					this.priceGroup[4].Name = "";

					this.minimumOrderNumber = 1;
					this.increamentOrderNumber = 1;
					this.separateOrderNumber = true;
					this.minimumAgreementNumber = 1;
					this.increamentAgreementNumber = 1;
					this.minimumFeeNumber = 1;
					this.increamentFeeNumber = 1;
					this.minimumBillNumber = 1;
					this.increamentBillNumber = 1;
					this.minimumCreditBillNumber = 1;
					this.increamentCreditBillNumber = 1;
					this.maxBillRemind = 1;
					this.feeBillRemind = 1;
					this.maxOneBillRemind = false;
					this.boolRebillRees = false;
					this.boolUpdateFeeDescription = false;
					if(this.strUpdateFeeDescription == null)
					{
						this.strUpdateFeeDescription = "";
					}
					this.strUpdateFeeDescription = "";
				}
			}
			catch(SqlException SqlExc) 
			{
				 // Only SqlException is caught here; a conversion failure on a column propagates
				 // to the caller after the finally closes the connection, possibly with some
				 // fields already updated from the row.
				 this.SqlExceptionError(SqlExc); 
			}
			finally
			{
				con.Close();
			}
		}
        
		/// <summary>
		/// Returns the number of rows in table that match conditions, or -1 when the query fails.
		/// The counted column is named table plus "ID", and conditions is placed after WHERE, so it
		/// must be a non-empty SQL condition. Example: table "Bill" with conditions "Active =
		/// 'True'" counts Bill.BillID over the active bills.
		/// </summary>
		private Int64 CountRowsInTable(string table, string conditions)
		{								
			long TableCount = -1;

			SqlConnection con = new SqlConnection();
			con = ConnectToDatabase(this.databaseConnection2);

			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = con;
				command.CommandType = CommandType.Text;
				string sql = "";
				
				sql = "SELECT COUNT ("+table+"."+table+"ID) AS 'COUNT' FROM "+table+" WHERE "+conditions;

				command.CommandText = String.Format(sql, this.Name);
				
				con.Open();	

				SqlDataReader dataReader;
				dataReader = command.ExecuteReader();
				
				if(dataReader.HasRows == true)
				{
					dataReader.Read();
						
					// COUNT always yields one row, so -1 remains only on the error path; the value
					// is read as a 32-bit integer before widening to long.
					TableCount = Convert.ToInt32(dataReader["COUNT"].ToString());
				}
			}
			catch(SqlException SqlExc) 
			{
				this.SqlExceptionError(SqlExc); 
				return -1;
			}
			finally
			{
				con.Close();
			}
			return TableCount;
		}

		/// <summary>
		/// Duplicates the first active AgreementPost matching searchString as a new active post on
		/// bill newBillID, with a new post number, fresh creation and modification times, and the
		/// logged-in user as creator and modifier. searchString is appended straight after the
		/// Active condition, so it must be empty or begin with a conjunction such as " AND ...".
		/// When no row matches, nothing is inserted.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection con1 = new SqlConnection();
			con1 = ConnectToDatabase(this.databaseConnection2);

			string OrderAgreementID = "";
			string TemplateAgreementID = "";
			// The new post number is requested before the source row is read, so it is fetched
			// even when no row matches.
			string Number = this.GetNewPostNumber();
			string Amount = "";
			string Price = "";
			string Discount = "";

			string VatText = "";
			string VatPercent = "";
			
			string Length = "";
			string BillIntervall = "";
			string BillIntervallDays = "";

			string Description = "";
			string StartDate = "";
			string BillDate = "";

			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = con1;
				command1.CommandType = CommandType.Text;
				string sql1 = "";
				
				sql1 = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'"+searchString;
                
				command1.CommandText = String.Format(sql1, this.Name);
				
				con1.Open();

				SqlDataReader dataReader1;
				dataReader1 = command1.ExecuteReader();
				if(dataReader1.HasRows == true)
				{
					// Only the first matching row is copied; its values are kept as text so they
					// can be passed straight back as parameters.
					dataReader1.Read();
					OrderAgreementID = dataReader1["OrderAgreementID"].ToString();
					TemplateAgreementID = dataReader1["TemplateAgreementID"].ToString();
					Amount = dataReader1["Amount"].ToString();
					Price = dataReader1["Price"].ToString();
					Discount = dataReader1["Discount"].ToString();
					VatText = dataReader1["VatText"].ToString();
					VatPercent = dataReader1["VatPercent"].ToString();
					Length = dataReader1["Length"].ToString();
					BillIntervall = dataReader1["BillIntervall"].ToString();
					BillIntervallDays = dataReader1["BillIntervallDays"].ToString();
					Description = dataReader1["Description"].ToString();
					StartDate = dataReader1["StartDate"].ToString();
					BillDate = dataReader1["BillDate"].ToString();
				}
				else
				{
					// No matching post: return without inserting; the finally still closes the
					// connection.
					return;
				}
			}
			catch(SqlException SqlExc) 
			{
				 this.SqlExceptionError(SqlExc); 
				 return;
			}
			finally
			{
				con1.Close();
			}

			DateTime dateNow = DateTime.Now;

			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = con1;
				command1.CommandType = CommandType.Text;
				string sql1 = "";
				
				sql1 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				command1.Parameters.AddWithValue("@BillID", newBillID ?? "");
				command1.Parameters.AddWithValue("@OrderAgreementID", OrderAgreementID);
				command1.Parameters.AddWithValue("@TemplateAgreementID", TemplateAgreementID);
				command1.Parameters.AddWithValue("@Number", Number ?? "");
				// Numeric text read under a culture with a decimal comma is turned into dot form,
				// e.g. 12,5 becomes 12.5, before being passed as a string parameter to SQL Server.
				command1.Parameters.AddWithValue("@Amount", Amount.Replace(",","."));
				command1.Parameters.AddWithValue("@Price", Price.Replace(",","."));
				command1.Parameters.AddWithValue("@Discount", Discount.Replace(",","."));
				command1.Parameters.AddWithValue("@VatText", VatText);
				command1.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",","."));
				command1.Parameters.AddWithValue("@Length", Length.Replace(",","."));
				command1.Parameters.AddWithValue("@BillIntervall", BillIntervall.Replace(",","."));
				command1.Parameters.AddWithValue("@BillIntervallDays", BillIntervallDays.Replace(",","."));
				command1.Parameters.AddWithValue("@Description", Description);
				// StartDate and BillDate are passed as the text the reader produced, while the
				// creation and modification times go through ConvertToSqlDateTime.
				command1.Parameters.AddWithValue("@StartDate", StartDate);
				command1.Parameters.AddWithValue("@BillDate", BillDate);
				command1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
				command1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
				// loggedInUser must be set; only a null UserName is replaced by an empty string.
				command1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				command1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                
				command1.CommandText = String.Format(sql1, this.Name);
				
				con1.Open();

				SqlDataReader dataReader1;
				// The insert runs through ExecuteReader and its result is not read; an insert
				// error is reported through SqlExceptionError, and the caller gets no return value
				// that signals it.
				dataReader1 = command1.ExecuteReader();
			}
			catch(SqlException SqlExc) 
			{
				 this.SqlExceptionError(SqlExc); 
			}
			finally
			{
				con1.Close();
			}
		}

		/// <summary>
		/// Makes the same copy for the first active ServicePost matching searchString. Service
		/// posts carry no length, interval or start date, so only the order and template links,
		/// amount, price, discount, VAT, description and bill date are carried over.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection con1 = new SqlConnection();
			con1 = ConnectToDatabase(this.databaseConnection2);

			string OrderServiceID = "";
			string TemplateServiceID = "";
			string Amount = "";
			string Price = "";
			string Discount = "";

			string VatText = "";
			string VatPercent = "";
						
			string Description = "";
			string BillDate = "";
			// As with agreement posts, the new number is fetched before the lookup.
			string Number = this.GetNewPostNumber();

			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = con1;
				command1.CommandType = CommandType.Text;
				string sql1 = "";
				
				sql1 = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'"+searchString;
                
				command1.CommandText = String.Format(sql1, this.Name);
				
				con1.Open();

				SqlDataReader dataReader1;
				dataReader1 = command1.ExecuteReader();
				if(dataReader1.HasRows == true)
				{
					// Only the first matching service post is read.
					dataReader1.Read();
					OrderServiceID = dataReader1["OrderServiceID"].ToString();
					TemplateServiceID = dataReader1["TemplateServiceID"].ToString();
					Amount = dataReader1["Amount"].ToString();
					Price = dataReader1["Price"].ToString();
					Discount = dataReader1["Discount"].ToString();
					VatText = dataReader1["VatText"].ToString();
					VatPercent = dataReader1["VatPercent"].ToString();
					Description = dataReader1["Description"].ToString();
					BillDate = dataReader1["BillDate"].ToString();
				}
				else
				{
					// No match means nothing is inserted.
					return;
				}
			}
			catch(SqlException SqlExc) 
			{
				 this.SqlExceptionError(SqlExc); 
				 return;
			}
			finally
			{
				con1.Close();
			}

			DateTime dateNow = DateTime.Now;

			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = con1;
				command1.CommandType = CommandType.Text;
				string sql1 = "";
				
				sql1 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				command1.Parameters.AddWithValue("@BillID", newBillID ?? "");
				command1.Parameters.AddWithValue("@OrderServiceID", OrderServiceID);
				command1.Parameters.AddWithValue("@TemplateServiceID", TemplateServiceID);
				command1.Parameters.AddWithValue("@Number", Number ?? "");
				// Comma decimals become dots, e.g. a price of 99,90 is passed as 99.90.
				command1.Parameters.AddWithValue("@Amount", Amount.Replace(",","."));
				command1.Parameters.AddWithValue("@Price", Price.Replace(",","."));
				command1.Parameters.AddWithValue("@Discount", Discount.Replace(",","."));
				command1.Parameters.AddWithValue("@VatText", VatText);
				command1.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",","."));
				command1.Parameters.AddWithValue("@Description", Description);
				command1.Parameters.AddWithValue("@BillDate", BillDate);
				command1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
				command1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
				command1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				command1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                
				command1.CommandText = String.Format(sql1, this.Name);
				
				con1.Open();

				SqlDataReader dataReader1;
				dataReader1 = command1.ExecuteReader();
			}
			catch(SqlException SqlExc) 
			{
				 // Insert errors are reported and not rethrown, so the caller cannot tell whether
				 // the copy happened.
				 this.SqlExceptionError(SqlExc); 
			}
			finally
			{
				con1.Close();
			}
		}		
	}
}
