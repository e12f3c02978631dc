/*
 * Computes credit-bill totals, refreshes the in-memory currency table, loads numbering and
 * reminder settings from the Settings table, counts table rows, and copies one agreement or
 * service post onto a bill as a new row. Every method gets its own connection from
 * ConnectToDatabase(databaseConnection2), opens it just before each query and closes it in a
 * finally block, so several queries in a row reuse one connection object. SQL errors go to
 * SqlExceptionError, and the method then returns a neutral value such as 0, -1 or nothing. Shared
 * form state is written here: the currency and priceGroup arrays and the numbering, reminder and
 * file-option fields, while the copy methods read loggedInUser.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;
using System.Security;
using System.Web;
using BarcodeLib;

namespace Ekonomi
{
	public partial class PrintCustomerLabels : Form
	{
		/// <summary>
		/// Adds up the lines of a credit bill, found either by its ID or by its bill number, from
		/// three sources in turn: agreement posts, service posts and fee posts. Each line adds to
		/// running net, gross and VAT sums and a line count, and type picks which of these is
		/// returned. Example: one service post with Price 50, Amount 2, Discount 10, VatPercent 25
		/// gives net 90, gross 112.5 and VAT 22.5. A fee post with Price 20 and VAT 25 then brings
		/// these to 110, 137.5 and 27.5, with 2 posts.
		/// </summary>
		double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// Both keys blank means nothing to look up, so 0 is returned without touching the
			// database. Trim on a null argument throws, so callers must pass non-null strings.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0;
			}
			
			SqlDataReader dbdr;
			
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			// The currency filter is used only on the bill-number path; lookups by ID ignore it. A
			// null currency also counts as set here, because null is not equal to "".
			string currencyCondition = "";
			if (currency != "")
			{
				currencyCondition = " AND CreditBill.Currency = @Currency";
			}
			
			// These accumulators carry over across all three queries below. numberPosts is a
			// double so it can come back through the same double result.
			double nettoSum = 0;
			double bruttoSum = 0;
			double bruttoVAT = 0;
			double numberPosts = 0;
			
			try
			{
				SqlCommand dbcmd5 = new SqlCommand();
				dbcmd5.Connection = MyConnection2;
				dbcmd5.CommandType = CommandType.Text;

				string selectString = "";
				
				selectString = "SELECT AgreementPost.Amount," +
					"AgreementPost.Price," +
					"AgreementPost.Discount," +
					"AgreementPost.Length," +
					"AgreementPost.BillIntervall," +
					"AgreementPost.BillIntervallDays," +
					"AgreementPost.VatPercent";
				
				// The ID path is chosen whenever creditBillID is not exactly "", so an ID made
				// only of spaces still takes it. This path reads the link table directly and does
				// not join CreditBill, so the bill's own Active flag is not checked.
				if (creditBillID != "")
				{
					selectString += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					dbcmd5.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					// A bill number can match several active credit bills, and posts from all of
					// them are summed unless the currency condition narrows the match.
					selectString += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
					dbcmd5.Parameters.AddWithValue("@Number", number);
					if (currencyCondition != "")
					{
						dbcmd5.Parameters.AddWithValue("@Currency", currency ?? "");
					}
				}

				// string.Format only substitutes {0}-style placeholders. A literal brace added to
				// this SQL would make it throw FormatException, which the SqlException handler
				// does not catch.
				dbcmd5.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd5.ExecuteReader();
				// No matching rows leave the sums unchanged, so an empty bill counts as 0 rather
				// than as an error.
				if (dbdr.HasRows)
				{
					while (dbdr.Read())
					{
						short tempInt;
						// Every column goes through ToString and Convert, which parse with the
						// current culture. A NULL column becomes "" and throws FormatException,
						// which escapes this method because only SqlException is caught.
						tempInt = Convert.ToInt16(dbdr["BillIntervallDays"].ToString());
						
						DateTime tempDate = new DateTime();
						
						// CalculateAgreementPrice turns the price, quantity, discount and billing
						// interval into the line's net amount. Unlike service posts, no discount
						// is applied here.
						double tempDouble = CalculateAgreementPrice(Convert.ToDouble(dbdr["Price"].ToString()),
						                                            Convert.ToDouble(dbdr["Amount"].ToString()),
						                                            Convert.ToDouble(dbdr["Discount"].ToString()),
						                                            Convert.ToDouble(dbdr["BillIntervall"].ToString()),
						                                            Convert.ToDouble(dbdr["BillIntervallDays"].ToString()));

						
						nettoSum += tempDouble;
						// Gross is net scaled by (VAT + 100) / 100. Example: VatPercent 25 on a
						// net of 80 gives 1.25 × 80 = 100.
						bruttoSum += (Convert.ToDouble(dbdr["VatPercent"].ToString()) + 100) / 100 * tempDouble;
						// Only the tax part is kept: 25 × 80 / 100 = 20, so gross always equals
						// net plus VAT for each line.
						bruttoVAT += (Convert.ToDouble(dbdr["VatPercent"].ToString()) * tempDouble) / 100;
						numberPosts++;
					}
				}
			}
			catch (SqlException SQLex)
			{
				// Any SQL failure discards the partial sums and returns 0, so the caller cannot
				// tell a failed lookup from an empty bill.
				SqlExceptionError(SQLex);
				return 0;
			}
			finally
			{
				// The connection must be closed before the next block calls Open on the same
				// object, since opening an already open SqlConnection throws
				// InvalidOperationException.
				MyConnection2.Close();
			}
			
			try
			{
				SqlCommand dbcmd3 = new SqlCommand();
				dbcmd3.Connection = MyConnection2;
				dbcmd3.CommandType = CommandType.Text;

				string selectString = "";
				
				selectString = "SELECT ServicePost.Amount," +
					"ServicePost.Price," +
					"ServicePost.Discount," +
					"ServicePost.VatPercent";
				
				if (creditBillID != "")
				{
					selectString += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					dbcmd3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					selectString += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
					dbcmd3.Parameters.AddWithValue("@Number", number);
					if (currencyCondition != "")
					{
						dbcmd3.Parameters.AddWithValue("@Currency", currency ?? "");
					}
				}

				dbcmd3.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd3.ExecuteReader();
				if (dbdr.HasRows)
				{
					while (dbdr.Read())
					{
						// A service line's gross amount is unit price times quantity, for example
						// 50 × 2 = 100.
						double tempDouble = Convert.ToDouble(dbdr["Price"].ToString()) * Convert.ToDouble(dbdr["Amount"].ToString());

						// Discount is a percentage taken off that amount: (100 − 10) / 100 × 100 =
						// 90, which is then used as the net.
						double tempDouble2 = (100 - Convert.ToDouble(dbdr["Discount"].ToString())) / 100 * tempDouble;

						nettoSum += tempDouble2;
						bruttoSum += (Convert.ToDouble(dbdr["VatPercent"].ToString()) + 100) / 100 * tempDouble2;
						
						bruttoVAT += (Convert.ToDouble(dbdr["VatPercent"].ToString()) * tempDouble2) / 100;
						numberPosts++;
					}
				}
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				return 0;
			}
			finally
			{
				MyConnection2.Close();
			}

			try
			{
				SqlCommand dbcmd1 = new SqlCommand();
				dbcmd1.Connection = MyConnection2;
				dbcmd1.CommandType = CommandType.Text;

				string selectString = "";
				
				selectString = "SELECT FeePost.Price,FeePost.VatPercent";
				
				if (creditBillID != "")
				{
					selectString += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					dbcmd1.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					selectString += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
					dbcmd1.Parameters.AddWithValue("@Number", number);
					if (currencyCondition != "")
					{
						dbcmd1.Parameters.AddWithValue("@Currency", currency ?? "");
					}
				}

				dbcmd1.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd1.ExecuteReader();
				if (dbdr.HasRows)
				{
					while (dbdr.Read())
					{
						// Fee posts have no quantity or discount, so their price is taken as the
						// net amount.
						double tempDouble2 = Convert.ToDouble(dbdr["Price"].ToString());
						
						nettoSum += tempDouble2;
						bruttoSum += (Convert.ToDouble(dbdr["VatPercent"].ToString()) + 100) / 100 * tempDouble2;
						bruttoVAT += (Convert.ToDouble(dbdr["VatPercent"].ToString()) * tempDouble2) / 100;
						numberPosts++;
					}
				}
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				return 0;
			}
			finally
			{
				MyConnection2.Close();
			}
			
			// Type codes: 1 returns the VAT total, 2 the net, 3 the gross and 4 the number of
			// posts. Any other value returns 0 even though all three queries have already run.
			if (type == 1)
			{
				return bruttoVAT;
			}
			else if (type == 2)
			{
				return nettoSum;
			}
			else if (type == 3)
			{
				return bruttoSum;
			}
			else if (type == 4)
			{
				return numberPosts;
			}
			else
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Same calculation without a currency filter. The empty string keeps currencyCondition
		/// empty.
		/// </summary>
		double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}
		
		/// <summary>
		/// Loads the active Currency rows into the currency array. When the array is already
		/// filled, it first asks whether any currency row changed in the last eight hours and keeps
		/// the cached array if none did. Otherwise it counts the active rows, sizes a new array to
		/// that count and fills it.
		/// </summary>
		void UpdateCurrenciesFromDatabase()
		{
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			SqlDataReader dbdr;
			
			// On a first load (null or zero-length array) the freshness check is skipped and a
			// full reload always happens. Because a zero-length array also skips it, a database
			// with no active currencies is reloaded on every call.
			if (currency != null && currency.Length > 0)
			{
				try
				{
					SqlCommand dbcmd2 = new SqlCommand();
					dbcmd2.Connection = MyConnection2;
					dbcmd2.CommandType = CommandType.Text;

					string selectString = "";
					DateTime lastOnlineDate = DateTime.Now;
					
					// Last 8 hours
					lastOnlineDate = lastOnlineDate.AddHours(-8);
					
					// The cutoff is embedded as a literal in the form ConvertToSqlDateTime
					// produces, not as a parameter. The check looks at DateModified on all rows,
					// active or not.
					selectString = "SELECT TOP 1  CurrencyID" +
						" FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(lastOnlineDate) + "' ";
					dbcmd2.CommandText = string.Format(selectString, this.Name);
					MyConnection2.Open();
					
					dbdr = dbcmd2.ExecuteReader();
					int numberOfRows = 0;
					
					if (dbdr.HasRows)
					{
						// Finding one recently changed row is enough to trigger a full reload; the
						// value read is not used.
						dbdr.Read();
					}
					else
					{
						// No updates
						MyConnection2.Close();
						// Closing here before returning is harmless even though finally closes
						// again, because Close on an already closed SqlConnection does nothing.
						return;
					}
				}
				catch (SqlException SQLex)
				{
					SqlExceptionError(SQLex);
					// On error the existing currency array stays as it was.
					return;
				}
				finally
				{
					MyConnection2.Close();
				}
			}
			
			int count = 0;
			try
			{
				SqlCommand dbcmd4 = new SqlCommand();
				dbcmd4.Connection = MyConnection2;
				dbcmd4.CommandType = CommandType.Text;

				string selectString = "";
				// The count sets the size of the new array, so the next SELECT must use the same
				// Active = 'True' filter for the two to agree.
				selectString = "SELECT COUNT (CurrencyID) AS 'COUNT'" +
					" FROM Currency WHERE Active = 'True'";
				dbcmd4.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd4.ExecuteReader();
				if (dbdr.HasRows)
				{
					dbdr.Read();
					count = Convert.ToInt32(dbdr["COUNT"].ToString());
				}
				else
				{
					count = 0;
				}
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				// A failed count returns before the array is replaced, so the cached currencies
				// survive.
				return;
			}
			finally
			{
				MyConnection2.Close();
			}
			
			try
			{
				currency = null;
			} catch (Exception exc) { }
			
			// From here the old array is gone. Every slot gets a fresh Currencies object, so later
			// code never sees a null element even if fewer rows are read than counted.
			currency = new Currencies[count];
			
			for (int i = 0; i < currency.Length; i++)
			{
				currency[i] = new Currencies();
			}
			
			if (currency.Length > 0)
			{
				try
				{
					SqlCommand dbcmd1 = new SqlCommand();
					dbcmd1.Connection = MyConnection2;
					dbcmd1.CommandType = CommandType.Text;

					string selectString = "";
					selectString = "SELECT International,Name,Abbreviation," +
						"Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider," +
						"StringDivider,UseInternational,UseAbbreviation," +
						"Ignore,Redebit" +
						" FROM Currency WHERE  Active = 'True'";
					dbcmd1.CommandText = string.Format(selectString, this.Name);
					MyConnection2.Open();
					
					dbdr = dbcmd1.ExecuteReader();
					int counter = 0;
					if (dbdr.HasRows)
					{
						// The counter guard stops at the array size: rows added between the COUNT
						// and this SELECT are dropped, and rows removed in that gap leave trailing
						// slots with default values.
						while (dbdr.Read() && counter < currency.Length)
						{
							currency[counter].International = dbdr["International"].ToString();
							currency[counter].Name = dbdr["Name"].ToString();
							currency[counter].Abbreviation = dbdr["Abbreviation"].ToString();
							
							// Bit columns read back as "True"/"False", which Convert.ToBoolean
							// parses. A NULL becomes "" and throws FormatException.
							currency[counter].Suffix = Convert.ToBoolean(dbdr["Suffix"].ToString());
							currency[counter].Decimals = Convert.ToInt16(dbdr["Decimals"].ToString());
							
							currency[counter].Round = Convert.ToDouble(dbdr["Round"].ToString());
							
							currency[counter].Divider = Convert.ToBoolean(dbdr["Divider"].ToString());
							currency[counter].StringDivider = dbdr["StringDivider"].ToString();
							
							currency[counter].UseInternational = Convert.ToBoolean(dbdr["UseInternational"].ToString());
							currency[counter].UseAbbreviation = Convert.ToBoolean(dbdr["UseAbbreviation"].ToString());
							
							currency[counter].Ignore = Convert.ToDouble(dbdr["Ignore"].ToString());
							currency[counter].Redebit = Convert.ToDouble(dbdr["Redebit"].ToString());
							
							currency[counter].RoundUp = Convert.ToBoolean(dbdr["RoundUp"].ToString());
							currency[counter].RoundDown = Convert.ToBoolean(dbdr["RoundDown"].ToString());
							
							currency[counter].Default = Convert.ToBoolean(dbdr["DefaultCurrency"].ToString());
							
							counter++;
						}
					}
				}
				catch (SqlException SQLex)
				{
					SqlExceptionError(SQLex);
					// A failure in the middle of filling leaves the new, partly filled array in
					// place, since the old one has already been replaced.
					return;
				}
				finally
				{
					MyConnection2.Close();
				}
			}
		}

		
		/// <summary>
		/// Reads the first active Settings row into the numbering, price-group, reminder and
		/// file-option fields. When no row exists, it sets fixed defaults: 1 for each minimum and
		/// increment, one price group named "1", separate order numbers on and reminder options
		/// off. Either way priceGroup is rebuilt as five fresh entries.
		/// </summary>
		void LoadDatabaseSettings()
		{
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			SqlDataReader dbdr;
			
			try
			{
				SqlCommand dbcmd14 = new SqlCommand();
				dbcmd14.Connection = MyConnection2;
				dbcmd14.CommandType = CommandType.Text;

				string selectString = "";
				selectString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement," +
					"CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1," +
					"PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin," + "" +
					"OrderNumberIncrement,OrderNumberUseSeparate," +
					"OrderAgreementNumberMin,OrderAgreementNumberIncrement," +
					"OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin," +
					"BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement," +
					"BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder" +
					" FROM Settings WHERE Active = 'True'";
				
				dbcmd14.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd14.ExecuteReader();
				if (dbdr.HasRows)
				{
					dbdr.Read();

					// Minimums are read as long and increments as int. A NULL or non-numeric value
					// throws FormatException, which is not caught, and the fields set before it
					// keep their new values.
					minimumCustomerNumber = Convert.ToInt64(dbdr["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(dbdr["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(dbdr["CustomerNumberGenerate"].ToString());
					
					minimumTicketNumber = Convert.ToInt64(dbdr["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(dbdr["TicketNumberIncrement"].ToString());
					
					if (priceGroup != null)
					{
						try
						{
							priceGroup = null;
						} catch (Exception exc) { }
					}
					// There are always exactly five price groups, matching the five PriceGroupName
					// columns.
					priceGroup = new PriceGroup[5];
					for (int i = 0; i < priceGroup.Length; i++)
					{
						priceGroup[i] = new PriceGroup();
					}
					
					priceGroup[0].Name = dbdr["PriceGroupName1"].ToString();
					priceGroup[1].Name = dbdr["PriceGroupName2"].ToString();
					priceGroup[2].Name = dbdr["PriceGroupName3"].ToString();
					priceGroup[3].Name = dbdr["PriceGroupName4"].ToString();
					priceGroup[4].Name = dbdr["PriceGroupName5"].ToString();
					
					// Only the first group gets a fallback name of "1"; the other four may stay
					// blank.
					if (priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}
					
					minimumOrderNumber = Convert.ToInt64(dbdr["OrderNumberMin"].ToString());
					increamentOrderNumber = Convert.ToInt32(dbdr["OrderNumberIncrement"].ToString());
					separateOrderNumber = Convert.ToBoolean(dbdr["OrderNumberUseSeparate"].ToString());
					
					minimumAgreementNumber = Convert.ToInt64(dbdr["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = Convert.ToInt32(dbdr["OrderAgreementNumberIncrement"].ToString());
					
					minimumFeeNumber = Convert.ToInt64(dbdr["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = Convert.ToInt32(dbdr["OrderFeeNumberIncrement"].ToString());
					
					minimumBillNumber = Convert.ToInt64(dbdr["BillNumberMin"].ToString());
					increamentBillNumber = Convert.ToInt32(dbdr["BillNumberIncrement"].ToString());
					
					minimumCreditBillNumber = Convert.ToInt64(dbdr["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = Convert.ToInt32(dbdr["CreditBillNumberIncrement"].ToString());
					
					// The values are parsed as int and then cast to short to fit these fields.
					maxBillRemind = (short) Convert.ToInt32(dbdr["BillRemindMax"].ToString());
					feeBillRemind = (short) Convert.ToInt32(dbdr["BillRemindFee"].ToString());
					maxOneBillRemind = Convert.ToBoolean(dbdr["BillRemindMaxOneFee"].ToString());
					boolRebillRees = Convert.ToBoolean(dbdr["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = Convert.ToBoolean(dbdr["BillRemindUpdate"].ToString());
					
					if (strUpdateFeeDescription == null)
					{
						strUpdateFeeDescription = "";
					}
					// The stored description replaces whatever was there; NULL in the database
					// becomes "".
					strUpdateFeeDescription = dbdr["BillRemindUpdateDescription"].ToString();
					
					// The note and customer file options are numeric codes, and each is stored
					// next to its folder path.
					noteFileOption = Convert.ToInt16(dbdr["NoteFileOption"].ToString());
					noteFileFolder = dbdr["NoteFileFolder"].ToString();
					
					customerFileOption = Convert.ToInt16(dbdr["CustomerFileOption"].ToString());
					customerFileFolder = dbdr["CustomerFileFolder"].ToString();
				}
				else
				{
					// With no active Settings row, every sequence starts at 1 and steps by 1.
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
						} catch (Exception exc) { }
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
			catch (SqlException SQLex)
			{
				// After a SQL error every field keeps its previous value, so defaults are not
				// applied.
				SqlExceptionError(SQLex);
				// Continue
			}
			finally
			{
				MyConnection2.Close();
			}
		}
		
		/// <summary>
		/// Counts rows in table whose primary key column is named after the table with "ID"
		/// appended. Example: table "Bill" with conditions "Active = 'True'" builds SELECT COUNT
		/// (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. Both arguments are pasted into
		/// the SQL as they are, so conditions must be a complete predicate.
		/// </summary>
		long CountRowsInTable(string table, string conditions)
		{
			// -1 is returned on SQL errors, including an empty conditions string, which leaves a
			// bare WHERE. Callers must check for it before using the value as a count.
			long count = -1;
			
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			SqlDataReader dbdr;
			
			try
			{
				SqlCommand dbcmd4 = new SqlCommand();
				dbcmd4.Connection = MyConnection2;
				dbcmd4.CommandType = CommandType.Text;

				string selectString = "";
				selectString = "SELECT COUNT (" + table + ".";
				selectString += table;
				selectString += "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
					
				dbcmd4.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd4.ExecuteReader();
				if (dbdr.HasRows)
				{
					dbdr.Read();
					// An aggregate COUNT always returns exactly one row, so this branch runs
					// whenever the query succeeds. Convert.ToInt32 limits the result to the int
					// range even though a long is returned.
					count = Convert.ToInt32(dbdr["COUNT"].ToString());
				}

				return count;
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				return -1;
			}
			finally
			{
				MyConnection2.Close();
			}
		}
		
		/// <summary>
		/// Duplicates one active AgreementPost, chosen by the SQL fragment in searchString, as a
		/// new active row attached to newBillID. It gets a fresh post number, the current time as
		/// both creation and change time, and the logged-in user as author. searchString is
		/// appended right after the Active test, so it must start with " AND".
		/// </summary>
		void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			SqlDataReader dbdr;
			
			string oldAgreementID = "", oldTemplateAgreementID = "", amount = "", price = "", discount = "", length = "", billIntervall = "", billIntervallDays = "", description = "", startDate = "", billDate = "", vatText = "", vatPercent = "";
			
			string tempNumber;
			
			// The new number is fetched before the source row is looked up, so it is requested
			// even when nothing matches and no copy is made.
			tempNumber = GetNewPostNumber();
			
			try
			{
				SqlCommand dbcmd4 = new SqlCommand();
				dbcmd4.Connection = MyConnection2;
				dbcmd4.CommandType = CommandType.Text;

				string selectString = "";
				selectString = "SELECT AgreementPost.OrderAgreementID," +
					"AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText" +
					" FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				dbcmd4.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd4.ExecuteReader();
				if (dbdr.HasRows)
				{
					// Only the first matching row is copied; any further matches are ignored.
					dbdr.Read();

					// Every value is kept as its display string and passed back as a string
					// parameter, leaving SQL Server to convert it to the column type.
					oldAgreementID = dbdr["OrderAgreementID"].ToString();
					oldTemplateAgreementID = dbdr["TemplateAgreementID"].ToString();
					amount = dbdr["Amount"].ToString();
					price = dbdr["Price"].ToString();
					discount = dbdr["Discount"].ToString();
					vatText = dbdr["VatText"].ToString();
					vatPercent = dbdr["VatPercent"].ToString();
					length = dbdr["Length"].ToString();
					billIntervall = dbdr["BillIntervall"].ToString();
					billIntervallDays = dbdr["BillIntervallDays"].ToString();
					description = dbdr["Description"].ToString();
					startDate = dbdr["StartDate"].ToString();
					billDate = dbdr["BillDate"].ToString();
					

				}
				else
				{
					// Returning from inside try still runs the finally block, so the connection is
					// closed.
					return;
				}
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				return;
			}
			finally
			{
				MyConnection2.Close();
			}
			
			
			DateTime dateAdded;
			
			dateAdded = DateTime.Now;

			try
			{
				SqlCommand dbcmd1 = new SqlCommand();
				dbcmd1.Connection = MyConnection2;
				dbcmd1.CommandType = CommandType.Text;

				string selectString = "";
				
				// Active and both timestamps are written into the SQL as literals; DateCreated and
				// DateModified share the single dateAdded value.
				selectString = "INSERT INTO [AgreementPost] " +
					"([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
					"VALUES('" + "True" + "', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, '" + ConvertToSqlDateTime(dateAdded) + "', '" + ConvertToSqlDateTime(dateAdded) + "', @UserCreated, @UserModified)";
				dbcmd1.Parameters.AddWithValue("@BillID", newBillID ?? "");
				dbcmd1.Parameters.AddWithValue("@OrderAgreementID", oldAgreementID);
				dbcmd1.Parameters.AddWithValue("@TemplateAgreementID", oldTemplateAgreementID);
				dbcmd1.Parameters.AddWithValue("@Number", tempNumber ?? "");
				// A culture-formatted decimal such as "12,5" becomes "12.5", a form SQL Server can
				// convert to a number. Values without a comma pass through unchanged.
				dbcmd1.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@VatText", vatText);
				dbcmd1.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@Description", description);
				// Dates go back as the reader's culture-formatted text, so the server has to be
				// able to parse that format.
				dbcmd1.Parameters.AddWithValue("@StartDate", startDate);
				dbcmd1.Parameters.AddWithValue("@BillDate", billDate);
				// loggedInUser must be set. A null UserName is stored as "".
				dbcmd1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				dbcmd1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				dbcmd1.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				// Creating the reader runs the INSERT; no rows are read back and the new row's ID
				// is not collected.
				dbdr = dbcmd1.ExecuteReader();
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				return;
			}
			finally
			{
				MyConnection2.Close();
			}
		}
		
		/// <summary>
		/// Service-post counterpart of CopyAgreementPostToBill. It copies the first active
		/// ServicePost matching searchString onto newBillID under a fresh post number. Service
		/// posts have no length, billing interval or start date, so only quantity, price, discount,
		/// VAT, description and bill date carry over.
		/// </summary>
		void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			SqlDataReader dbdr;
			
			string oldServiceID = "", oldTemplateServiceID = "", amount = "", price = "", discount = "", description = "", vatText = "", vatPercent = "";
			
			string tempNumber;
			string billDate = "";
			
			// As with agreement posts, the number is requested before the lookup and is taken even
			// when no source row exists.
			tempNumber = GetNewPostNumber();
			
			try
			{
				SqlCommand dbcmd4 = new SqlCommand();
				dbcmd4.Connection = MyConnection2;
				dbcmd4.CommandType = CommandType.Text;

				string selectString = "";
				selectString = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText" +

					" FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				dbcmd4.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd4.ExecuteReader();
				if (dbdr.HasRows)
				{
					dbdr.Read();

					oldServiceID = dbdr["OrderServiceID"].ToString();
					oldTemplateServiceID = dbdr["TemplateServiceID"].ToString();
					amount = dbdr["Amount"].ToString();
					price = dbdr["Price"].ToString();
					discount = dbdr["Discount"].ToString();
					vatText = dbdr["VatText"].ToString();
					vatPercent = dbdr["VatPercent"].ToString();
					description = dbdr["Description"].ToString();
					// BillDate is the only date copied; DateCreated and DateModified are set to
					// the current time in the INSERT.
					billDate = dbdr["BillDate"].ToString();

				}
				else
				{
					return;
				}
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				return;
			}
			finally
			{
				MyConnection2.Close();
			}
			
			DateTime dateAdded;
			
			dateAdded = DateTime.Now;

			try
			{
				SqlCommand dbcmd1 = new SqlCommand();
				dbcmd1.Connection = MyConnection2;
				dbcmd1.CommandType = CommandType.Text;

				string selectString = "";
				
				selectString = "INSERT INTO [ServicePost] " +
					"([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
					"VALUES('" + "True" + "', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, '" + ConvertToSqlDateTime(dateAdded) + "', '" + ConvertToSqlDateTime(dateAdded) + "', @UserCreated, @UserModified)";
				dbcmd1.Parameters.AddWithValue("@BillID", newBillID ?? "");
				dbcmd1.Parameters.AddWithValue("@OrderServiceID", oldServiceID);
				dbcmd1.Parameters.AddWithValue("@TemplateServiceID", oldTemplateServiceID);
				dbcmd1.Parameters.AddWithValue("@Number", tempNumber ?? "");
				// The comma-to-dot replacement only touches the numeric fields; text fields such
				// as VatText and Description are copied unchanged.
				dbcmd1.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@VatText", vatText);
				dbcmd1.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				dbcmd1.Parameters.AddWithValue("@Description", description);
				dbcmd1.Parameters.AddWithValue("@BillDate", billDate);
				dbcmd1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				dbcmd1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				dbcmd1.CommandText = string.Format(selectString, this.Name);
				MyConnection2.Open();
				
				dbdr = dbcmd1.ExecuteReader();
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				return;
			}
			finally
			{
				MyConnection2.Close();
			}
		}
	}
}
