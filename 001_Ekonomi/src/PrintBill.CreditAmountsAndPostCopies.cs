/*
 * Computes credit-bill totals, copies agreement and service posts onto another bill, and loads the
 * currency list and the numbering settings into PrintBill's fields. Each method gets one
 * connection from ConnectToDatabase(databaseConnection2). It opens that connection for each query
 * and closes it in a finally block, so methods with several queries open and close the same
 * connection object repeatedly. SQL errors go to SqlExceptionError, and the method then ends with
 * a neutral result (0, -1 or no further change) instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class PrintBill : Form
	{
		/// <summary>
		/// Adds up the active agreement, service and fee posts linked to one active credit bill, in
		/// three separate queries. type picks the figure returned: 1 is total VAT, 2 is the total
		/// before VAT, 3 is the total including VAT, 4 is the number of posts counted across all
		/// three tables, and any other value gives 0.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// With neither an ID nor a bill number there is nothing to match, so 0 is returned
			// without touching the database.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0;
			}
			double amount = 0;
			double amountExcludeVat = 0;
			double amountVat = 0;
			double vat = 0;
			double posts = 0;
			SqlConnection myConnection2 = new SqlConnection();
			myConnection2 = ConnectToDatabase(databaseConnection2);
			string currencyCondition = "";
			// The currency filter is appended only in the bill-number branches. A lookup by credit
			// bill ID ignores currency.
			if (currency != "")
			{
				currencyCondition = " AND CreditBill.Currency = @currency";
			}

			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// A non-empty creditBillID takes precedence. The link table is then matched on the
				// ID directly, and the bill number is not used.
				if (creditBillID != "")
				{
					mySql2 = mySql2 + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
				}
				else
				{
					mySql2 = mySql2 + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				// All three parameters are always supplied, even when the chosen query text uses
				// only one or two of them.
				myCommand2.Parameters.AddWithValue("@creditBillID", creditBillID);
				myCommand2.Parameters.AddWithValue("@number", number);
				myCommand2.Parameters.AddWithValue("@currency", currency ?? "");
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
				if (myReader2.HasRows)
				{
					while (myReader2.Read())
					{
						short intervallType = 0;
						intervallType = Convert.ToInt16(myReader2["BillIntervallDays"].ToString());
						// The net amount of an agreement post comes from CalculateAgreementPrice,
						// fed with price, amount, discount, billing interval and interval days.
						// The VAT lines below then work from that net figure.
						amountExcludeVat = CalculateAgreementPrice(Convert.ToDouble(myReader2["Price"].ToString()), Convert.ToDouble(myReader2["Amount"].ToString()), Convert.ToDouble(myReader2["Discount"].ToString()), Convert.ToDouble(myReader2["BillIntervall"].ToString()), Convert.ToDouble(myReader2["BillIntervallDays"].ToString()));
						amount = amount + amountExcludeVat;
						// Gross and VAT are accumulated per row at that row's own rate. For a net
						// of 200 at 25 percent, amountVat grows by 1.25 × 200 = 250 and vat by 25
						// × 200 / 100 = 50.
						amountVat = (((Convert.ToDouble(myReader2["VatPercent"].ToString()) + 100) / 100) * amountExcludeVat) + amountVat;
						vat = ((Convert.ToDouble(myReader2["VatPercent"].ToString())) * amountExcludeVat) / 100 + vat;
						posts = posts + 1;
					}
				}
				else
				{
					//No rows found
				}
			}
			catch (SqlException myError)
			{
				// Any SQL error returns 0 for every type, which is the same result as a credit
				// bill with no posts.
				SqlExceptionError(myError);
				return 0;
			}
			finally
			{
				// The connection is closed here so the next query block can open the same object
				// again.
				myConnection2.Close();
			}
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
				{
					mySql2 = mySql2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
				}
				else
				{
					mySql2 = mySql2 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myCommand2.Parameters.AddWithValue("@creditBillID", creditBillID);
				myCommand2.Parameters.AddWithValue("@number", number);
				myCommand2.Parameters.AddWithValue("@currency", currency ?? "");
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
				if (myReader2.HasRows)
				{
					while (myReader2.Read())
					{
						// A service post's net is price × amount, less the discount as a
						// percentage. For example, price 100, amount 2 and discount 10 give 200 ×
						// 0.9 = 180.
						double doublePrice = Convert.ToDouble(myReader2["Price"].ToString()) * Convert.ToDouble(myReader2["Amount"].ToString());
						amountExcludeVat = ((100 - Convert.ToDouble(myReader2["Discount"].ToString())) / 100) * doublePrice;
						amount = amount + amountExcludeVat;
						amountVat = (((Convert.ToDouble(myReader2["VatPercent"].ToString()) + 100) / 100) * amountExcludeVat) + amountVat;
						vat = ((Convert.ToDouble(myReader2["VatPercent"].ToString()) * amountExcludeVat) / 100) + vat;
						posts = posts + 1;
					}
				}
				else
				{
					//No rows found
				}
			}
			catch (SqlException myError)
			{
				SqlExceptionError(myError);
				return 0;
			}
			finally
			{
				myConnection2.Close();
			}
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
				{
					mySql2 = mySql2 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
				}
				else
				{
					mySql2 = mySql2 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
				}
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myCommand2.Parameters.AddWithValue("@creditBillID", creditBillID);
				myCommand2.Parameters.AddWithValue("@number", number);
				myCommand2.Parameters.AddWithValue("@currency", currency ?? "");
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
				if (myReader2.HasRows)
				{
					while (myReader2.Read())
					{
						// A fee post contributes its price as the net, with no amount or discount
						// applied.
						amountExcludeVat = Convert.ToDouble(myReader2["Price"].ToString());
						amount = amount + amountExcludeVat;
						amountVat = (((Convert.ToDouble(myReader2["VatPercent"].ToString()) + 100) / 100) * amountExcludeVat) + amountVat;
						vat = (Convert.ToDouble(myReader2["VatPercent"].ToString()) * amountExcludeVat) / 100 + vat;
						posts = posts + 1;
					}
				}
				else
				{
					//No rows found
				}
			}
			catch (SqlException myError)
			{
				SqlExceptionError(myError);
				return 0;
			}
			finally
			{
				myConnection2.Close();
			}

			// The type code is checked only after all three queries have run, so every type costs
			// the same three round trips.
			if (type == 1)
			{
				return vat;
			}
			else if (type == 2)
			{
				return amount;
			}
			else if (type == 3)
			{
				return amountVat;
			}
			else if (type == 4)
			{
				// posts is a double, so the row count is returned through the same double result
				// as the money totals.
				return posts;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Calls the main overload with an empty currency, which leaves out the currency condition.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Refreshes the shared currency array from the active Currency rows. If the array already
		/// holds entries, it is reloaded only when some Currency row was modified within the last
		/// eight hours. Otherwise the cached array is kept.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection myConnection2 = new SqlConnection();
			myConnection2 = ConnectToDatabase(databaseConnection2);
			// A null or empty array skips the freshness check and always reloads. With no active
			// currencies the array stays empty, so every call reloads.
			if (currency != null)
			{
				if (currency.Length > 0)
				{
					try
					{
						SqlCommand myCommand2 = new SqlCommand();
						myCommand2.Connection = myConnection2;
						myCommand2.CommandType = CommandType.Text;
						string mySql2 = "";
						DateTime time = DateTime.Now;
						time = time.AddHours(-8);
						// TOP 1 is enough because only the existence of a recent change matters
						// here.
						mySql2 = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(time) + "' ";
						myCommand2.CommandText = string.Format(mySql2, this.Name);
						myConnection2.Open();
						SqlDataReader myReader2 = myCommand2.ExecuteReader();
						if (myReader2.HasRows)
						{
							// The row's value is not used. Finding a row is the signal to fall
							// through to the full reload.
							myReader2.Read();
						}
						else
						{
							myConnection2.Close();
							return;
						}
					}
					catch (SqlException myError)
					{
						SqlExceptionError(myError);
						// A failed freshness check keeps the existing array untouched.
						return;
					}
					finally
					{
						myConnection2.Close();
					}
				}
			}
			int posts = 0;
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				// The count sizes the array before the rows are read, so counting and reading
				// happen as two separate queries.
				mySql2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
				if (myReader2.HasRows)
				{
					myReader2.Read();
					posts = Convert.ToInt32(myReader2["COUNT"].ToString());
				}
				else
				{
					posts = 0;
				}
			}
			catch (SqlException myError)
			{
				SqlExceptionError(myError);
				// An error while counting returns before the array is replaced, so the old
				// currencies remain.
				return;
			}
			finally
			{
				myConnection2.Close();
			}
			try
			{
				currency = null;
			}
			catch (Exception)
			{
			}
			// From here on the old array is gone. A later failure leaves these freshly made, empty
			// Currencies objects in place.
			currency = new Currencies[posts];
			for (int i = 0; i < currency.Length; i += 1)
			{
				currency[i] = new Currencies();
			}
			if (currency.Length != 0)
			{
				try
				{
					SqlCommand myCommand2 = new SqlCommand();
					myCommand2.Connection = myConnection2;
					myCommand2.CommandType = CommandType.Text;
					string mySql2 = "";
					mySql2 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					myCommand2.CommandText = string.Format(mySql2, this.Name);
					myConnection2.Open();
					SqlDataReader myReader2 = myCommand2.ExecuteReader();
					int i = 0;
					if (myReader2.HasRows)
					{
						// The i < currency.Length guard stops at the counted size if more active
						// rows appear between the two queries. If fewer appear, the trailing
						// entries stay as empty defaults.
						while (myReader2.Read() && i < currency.Length)
						{
							currency[i].International = myReader2["International"].ToString();
							currency[i].Name = myReader2["Name"].ToString();
							currency[i].Abbreviation = myReader2["Abbreviation"].ToString();
							// Each column is converted through its text, so a NULL column (which
							// gives "") makes Convert throw a FormatException rather than a
							// SqlException. That exception is not caught here.
							currency[i].Suffix = Convert.ToBoolean(myReader2["Suffix"].ToString());
							currency[i].Decimals = Convert.ToInt16(myReader2["Decimals"].ToString());
							currency[i].Round = Convert.ToDouble(myReader2["Round"].ToString());
							currency[i].Divider = Convert.ToBoolean(myReader2["Divider"].ToString());
							currency[i].StringDivider = myReader2["StringDivider"].ToString();
							currency[i].UseInternational = Convert.ToBoolean(myReader2["UseInternational"].ToString());
							currency[i].UseAbbreviation = Convert.ToBoolean(myReader2["UseAbbreviation"].ToString());
							currency[i].Ignore = Convert.ToDouble(myReader2["Ignore"].ToString());
							currency[i].Redebit = Convert.ToDouble(myReader2["Redebit"].ToString());
							currency[i].RoundUp = Convert.ToBoolean(myReader2["RoundUp"].ToString());
							currency[i].RoundDown = Convert.ToBoolean(myReader2["RoundDown"].ToString());
							currency[i].Default = Convert.ToBoolean(myReader2["DefaultCurrency"].ToString());
							i = i + 1;
						}
					}
					else
					{
						//No rows found
					}
				}
				catch (SqlException myError)
				{
					// Entries filled before the error keep their values, and the rest remain
					// default objects.
					SqlExceptionError(myError);
				}
				finally
				{
					myConnection2.Close();
				}
			}
		}






		/// <summary>
		/// Loads number ranges and increments, price group names, reminder options and file folder
		/// settings from one active Settings row. If there is no row, it assigns fixed defaults of
		/// 1 and false.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection myConnection3 = new SqlConnection();
			myConnection3 = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand myCommand3 = new SqlCommand();
				myCommand3.Connection = myConnection3;
				myCommand3.CommandType = CommandType.Text;
				string mySql3 = "";
				mySql3 = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				myCommand3.CommandText = string.Format(mySql3, this.Name);
				myConnection3.Open();
				SqlDataReader myReader3 = myCommand3.ExecuteReader();
				if (myReader3.HasRows)
				{
					myReader3.Read();
					minimumCustomerNumber = Convert.ToInt64(myReader3["CustomerNumberMin"].ToString());
					increamentCustomerNumber = Convert.ToInt32(myReader3["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = Convert.ToBoolean(myReader3["CustomerNumberGenerate"].ToString());
					minimumTicketNumber = Convert.ToInt64(myReader3["TicketNumberMin"].ToString());
					increamentTicketNumber = Convert.ToInt32(myReader3["TicketNumberIncrement"].ToString());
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
					// There are always exactly five price groups, one for each PriceGroupNameN
					// column, whatever is stored.
					priceGroup = new PriceGroup[5];
					int i;
					for (i = 0; i <= priceGroup.GetUpperBound(0); i++)
					{
						priceGroup[i] = new PriceGroup();
					}
					priceGroup[0].Name = myReader3["PriceGroupName1"].ToString();
					priceGroup[1].Name = myReader3["PriceGroupName2"].ToString();
					priceGroup[2].Name = myReader3["PriceGroupName3"].ToString();
					priceGroup[3].Name = myReader3["PriceGroupName4"].ToString();
					priceGroup[4].Name = myReader3["PriceGroupName5"].ToString();
					// The first price group must have a name. A blank one becomes "1", which
					// matches the no-row default below.
					if (priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}
					minimumOrderNumber = Convert.ToInt64(myReader3["OrderNumberMin"].ToString());
					increamentOrderNumber = Convert.ToInt32(myReader3["OrderNumberIncrement"].ToString());
					separateOrderNumber = Convert.ToBoolean(myReader3["OrderNumberUseSeparate"].ToString());
					minimumAgreementNumber = Convert.ToInt64(myReader3["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = Convert.ToInt32(myReader3["OrderAgreementNumberIncrement"].ToString());
					minimumFeeNumber = Convert.ToInt64(myReader3["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = Convert.ToInt32(myReader3["OrderFeeNumberIncrement"].ToString());
					minimumBillNumber = Convert.ToInt64(myReader3["BillNumberMin"].ToString());
					increamentBillNumber = Convert.ToInt32(myReader3["BillNumberIncrement"].ToString());
					minimumCreditBillNumber = Convert.ToInt64(myReader3["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = Convert.ToInt32(myReader3["CreditBillNumberIncrement"].ToString());
					// Reminder values are read as int and cast to short. Values outside the short
					// range wrap rather than fail.
					maxBillRemind = (short)Convert.ToInt32(myReader3["BillRemindMax"].ToString());
					feeBillRemind = (short)Convert.ToInt32(myReader3["BillRemindFee"].ToString());
					maxOneBillRemind = Convert.ToBoolean(myReader3["BillRemindMaxOneFee"].ToString());
					boolRebillRees = Convert.ToBoolean(myReader3["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = Convert.ToBoolean(myReader3["BillRemindUpdate"].ToString());
					if (strUpdateFeeDescription == null)
					{
						strUpdateFeeDescription = "";
					}
					// The value from the database always overwrites the "" assigned just above.
					strUpdateFeeDescription = myReader3["BillRemindUpdateDescription"].ToString();
					noteFileOption = Convert.ToInt16(myReader3["NoteFileOption"].ToString());
					noteFileFolder = myReader3["NoteFileFolder"].ToString();
					customerFileOption = Convert.ToInt16(myReader3["CustomerFileOption"].ToString());
					customerFileFolder = myReader3["CustomerFileFolder"].ToString();
				}
				else
				{
					// The no-row branch does not assign noteFileOption, noteFileFolder,
					// customerFileOption or customerFileFolder, so those keep whatever they held
					// before.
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
						}
						catch (Exception)
						{
						}
					}
					priceGroup = new PriceGroup[5];
					int i;
					for (i = 0; i <= priceGroup.GetUpperBound(0); i++)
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
					// With no settings row, order numbers use their own series, because
					// separateOrderNumber defaults to true.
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
			catch (SqlException myError)
			{
				// Fields assigned before the error keep their new values, and the rest keep their
				// old ones.
				SqlExceptionError(myError);
			}
			finally
			{
				myConnection3.Close();
			}
		}

		/// <summary>
		/// Counts rows of table using its ID column, named table + "ID". For example, "Bill" gives
		/// COUNT(Bill.BillID) FROM Bill WHERE conditions. conditions is inserted as raw WHERE text
		/// and must not be empty, otherwise the statement is incomplete.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			// -1 marks a failure: either an SQL error or no result row. 0 is a real count.
			long formNumber = -1;
			SqlConnection myConnection2 = new SqlConnection();
			myConnection2 = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
				if (myReader2.HasRows)
				{
					myReader2.Read();
					// COUNT returns an int, which is widened into the long result.
					formNumber = Convert.ToInt32(myReader2["COUNT"].ToString());
				}
				else
				{
					//No rows found
				}
			}
			catch (SqlException myError)
			{
				SqlExceptionError(myError);
				return -1;
			}
			finally
			{
				myConnection2.Close();
			}
			return formNumber;
		}

		/// <summary>
		/// Copies the first active agreement post matched by searchString onto the bill newBillID,
		/// as a new active row. The new row gets a fresh post number, the current time and the
		/// logged-in user. searchString follows the Active condition directly, so it must start
		/// with " AND" or be empty.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection myConnection2 = new SqlConnection();
			myConnection2 = ConnectToDatabase(databaseConnection2);

			string orderAgreementID = "";
			string templateAgreementID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatNumber = "";
			string vatPercent = "";
			string length = "";
			string intervall = "";
			string intervallDays = "";
			string description = "";
			string startDate = "";
			string billDate = "";
			// The post number is requested before the lookup, so it is fetched even when no row
			// matches and nothing is inserted.
			string postNumber = GetNewPostNumber();
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
				if (myReader2.HasRows)
				{
					// Only the first matching row is read. Any further matches are not copied.
					myReader2.Read();
					orderAgreementID = myReader2["OrderAgreementID"].ToString();
					templateAgreementID = myReader2["TemplateAgreementID"].ToString();
					amount = myReader2["Amount"].ToString();
					price = myReader2["Price"].ToString();
					discount = myReader2["Discount"].ToString();
					vatNumber = myReader2["VatText"].ToString();
					vatPercent = myReader2["VatPercent"].ToString();
					length = myReader2["Length"].ToString();
					intervall = myReader2["BillIntervall"].ToString();
					intervallDays = myReader2["BillIntervallDays"].ToString();
					description = myReader2["Description"].ToString();
					startDate = myReader2["StartDate"].ToString();
					billDate = myReader2["BillDate"].ToString();
				}
				else
				{
					// No matching post means nothing is inserted. The finally block still closes
					// the connection.
					return;
				}
			}
			catch (SqlException myError)
			{
				SqlExceptionError(myError);
				return;
			}
			finally
			{
				myConnection2.Close();
			}
			//Spara in raden i sql
			DateTime tempDate2 = DateTime.Now;
			// One timestamp, taken once, is used for both DateCreated and DateModified, so the two
			// fields are identical on the new row.
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myCommand2.Parameters.AddWithValue("@billID", newBillID ?? "");
				myCommand2.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
				myCommand2.Parameters.AddWithValue("@templateAgreementID", templateAgreementID);
				myCommand2.Parameters.AddWithValue("@number", postNumber ?? "");
				// The values were read back as culture-formatted text. Replacing the comma turns a
				// decimal comma into a point, so 12,5 is sent as 12.5.
				myCommand2.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@price", price.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@vatText", vatNumber);
				myCommand2.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@length", length.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@billIntervall", intervall.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@billIntervallDays", intervallDays.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@description", description);
				// The start and bill dates are passed as the text the reader produced, unlike the
				// created and modified dates, which go through ConvertToSqlDateTime.
				myCommand2.Parameters.AddWithValue("@startDate", startDate);
				myCommand2.Parameters.AddWithValue("@billDate", billDate);
				myCommand2.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(tempDate2) ?? "");
				myCommand2.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(tempDate2) ?? "");
				myCommand2.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
				myCommand2.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
			}
			catch (SqlException myError)
			{
				// A failed insert is reported only through SqlExceptionError. The caller gets no
				// result to test.
				SqlExceptionError(myError);
			}
			finally
			{
				myConnection2.Close();
			}
		}

		/// <summary>
		/// Works like CopyAgreementPostToBill for service posts. It copies the first active
		/// ServicePost matched by searchString onto newBillID under a new post number. Service
		/// posts have no length, interval or start date, so only price, amount, discount, VAT,
		/// description and bill date carry over.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection myConnection2 = new SqlConnection();
			myConnection2 = ConnectToDatabase(databaseConnection2);

			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatNumber = "";
			string vatPercent = "";
			string description = "";
			string billDate = "";
			// As with agreement posts, the number is requested before it is known whether a row
			// will be copied.
			string postNumber = GetNewPostNumber();
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
				if (myReader2.HasRows)
				{
					myReader2.Read();
					orderServiceID = myReader2["OrderServiceID"].ToString();
					templateServiceID = myReader2["TemplateServiceID"].ToString();
					amount = myReader2["Amount"].ToString();
					price = myReader2["Price"].ToString();
					discount = myReader2["Discount"].ToString();
					vatNumber = myReader2["VatText"].ToString();
					vatPercent = myReader2["VatPercent"].ToString();
					description = myReader2["Description"].ToString();
					billDate = myReader2["BillDate"].ToString();
				}
				else
				{
					// No match leaves the bill unchanged, and no error is shown.
					return;
				}
			}
			catch (SqlException myError)
			{
				SqlExceptionError(myError);
				return;
			}
			finally
			{
				myConnection2.Close();
			}
			//Spara in raden i sql
			DateTime tempDate2 = DateTime.Now;
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection2;
				myCommand2.CommandType = CommandType.Text;
				string mySql2 = "";
				mySql2 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
				myCommand2.CommandText = string.Format(mySql2, this.Name);
				myCommand2.Parameters.AddWithValue("@billID", newBillID ?? "");
				myCommand2.Parameters.AddWithValue("@orderServiceID", orderServiceID);
				myCommand2.Parameters.AddWithValue("@templateServiceID", templateServiceID);
				myCommand2.Parameters.AddWithValue("@number", postNumber ?? "");
				// A decimal comma in the text read back is changed to a point, for example 2,5
				// becomes 2.5, before the value is sent as a parameter.
				myCommand2.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@price", price.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@vatText", vatNumber);
				myCommand2.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
				myCommand2.Parameters.AddWithValue("@description", description);
				myCommand2.Parameters.AddWithValue("@billDate", billDate);
				myCommand2.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(tempDate2) ?? "");
				myCommand2.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(tempDate2) ?? "");
				myCommand2.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
				myCommand2.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
				myConnection2.Open();
				SqlDataReader myReader2 = myCommand2.ExecuteReader();
			}
			catch (SqlException myError)
			{
				// An insert failure is shown through SqlExceptionError only. Nothing signals it
				// back to the caller.
				SqlExceptionError(myError);
			}
			finally
			{
				myConnection2.Close();
			}
		}

	}
}
