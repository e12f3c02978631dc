/*
 * Totals the lines of a credit bill and copies agreement and service lines onto another bill,
 * working against the database that ConnectToDatabase opens for databaseConnection2. It also loads
 * the active currencies and the single Settings row into form fields. Every method takes its
 * connection from ConnectToDatabase and opens and closes it around each query. Every SqlException
 * goes to SqlExceptionError, after which the method returns a neutral value or keeps the state it
 * already had. CountRowsInTable and both copy methods splice caller-supplied SQL text into their
 * queries, so callers must pass well-formed fragments.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.DirectoryServices;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
namespace Ekonomi
{
	public partial class CustomerGroupAdd : Form
	{
		/// <summary>
		/// Sums the active agreement, service and fee lines linked to one credit bill and returns
		/// one figure chosen by type. The bill is found by creditBillID when that is non-empty,
		/// otherwise by its BillNumber, optionally limited to a currency. The three line tables are
		/// read one after another into shared running totals.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// num is the net total, num2 the net value of the current line, num3 the gross total
			// including VAT, num4 the VAT total and count the number of lines read across all
			// three tables.
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			double num4 = 0.0;
			double count = 0.0;
			// Both keys blank gives 0 for every type. Neither argument may be null, because Trim
			// is called on both before any other check.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0.0;
			}
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// currencyValue keeps the caller's currency code, and currency is reused to hold the
			// SQL filter text. A null currency also gets the filter, and ?? then binds an empty
			// string to @Currency.
			string currencyValue = currency;
			if (currency != "")
			{
				currency = " AND CreditBill.Currency = @Currency";
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// A given creditBillID wins over number, and in that branch the currency filter is
				// never applied.
				if (creditBillID != "")
				{
					cmdText = cmdText + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					// Lines are matched to the bill through CreditBill.BillNumber, so every active
					// credit bill with that number and, if given, that currency contributes its
					// lines.
					cmdText = cmdText + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
					sqlCommand.Parameters.AddWithValue("@Number", number);
					if (currencyValue != "")
					{
						sqlCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
					}
				}
				// string.Format is applied to the finished SQL, so any literal brace added to this
				// text must be doubled or Format will throw.
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				// Open requires the connection to be closed, which the finally block of the
				// previous query guarantees before each of the three reads.
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						short num5 = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
						// The net value of an agreement line comes from CalculateAgreementPrice,
						// using price, amount, discount and both billing interval columns.
						num2 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
						num = num + num2;
						// Gross adds the VAT share to the line, e.g. a line worth 200 at
						// VatPercent 25 adds (25+100)/100*200 = 250.
						num3 = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num2 + num3;
						// The same line adds 25*200/100 = 50 to the VAT total, so num3 always
						// equals num plus num4.
						num4 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num2 / 100.0 + num4;
						count += 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				// Any SQL failure returns 0 whatever the type, discarding the totals gathered from
				// tables already read.
				this.SqlExceptionError(exception);
				return 0.0;
			}
			finally
			{
				// Closing here lets the next block reopen the same connection object.
				sqlConnection.Close();
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string cmdText2 = "";
				cmdText2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
				{
					cmdText2 = cmdText2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					cmdText2 = cmdText2 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
					sqlCommand2.Parameters.AddWithValue("@Number", number);
					if (currencyValue != "")
					{
						sqlCommand2.Parameters.AddWithValue("@Currency", currencyValue ?? "");
					}
				}
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						// Service lines are price times amount before discount, e.g. price 100 and
						// amount 3 give 300.
						double num6 = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
						// Discount is a percentage taken off, so a discount of 10 turns 300 into
						// 0.9*300 = 270 net.
						num2 = (100.0 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100.0 * num6;
						num = num + num2;
						num3 = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * num2 + num3;
						num4 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num2 / 100.0 + num4;
						count += 1.0;
					}
				}
			}
			catch (SqlException exception2)
			{
				this.SqlExceptionError(exception2);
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
				string cmdText3 = "";
				cmdText3 = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
				{
					cmdText3 = cmdText3 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					sqlCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					cmdText3 = cmdText3 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
					sqlCommand3.Parameters.AddWithValue("@Number", number);
					if (currencyValue != "")
					{
						sqlCommand3.Parameters.AddWithValue("@Currency", currencyValue ?? "");
					}
				}
				sqlCommand3.CommandText = string.Format(cmdText3, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
				if (sqlDataReader3.HasRows)
				{
					while (sqlDataReader3.Read())
					{
						// Fee lines count at their price as is, with no amount or discount
						// applied.
						num2 = Convert.ToDouble(sqlDataReader3["Price"].ToString());
						num = num + num2;
						num3 = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100.0) / 100.0 * num2 + num3;
						num4 = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * num2 / 100.0 + num4;
						count += 1.0;
					}
				}
			}
			catch (SqlException exception3)
			{
				this.SqlExceptionError(exception3);
				return 0.0;
			}
			finally
			{
				sqlConnection.Close();
			}
			// 1 returns VAT, 2 net, 3 gross including VAT and 4 the line count as a double. Any
			// other type returns 0 after all three queries have still run.
			switch (type)
			{
				case 1:
					return num4;
				case 2:
					return num;
				case 3:
					return num3;
				case 4:
					return count;
				default:
					return 0.0;
			}
		}

		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return this.GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Rebuilds the currency array from the active Currency rows. When the array is already
		/// filled, it reloads only if some Currency row was modified in the last eight hours.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// A null or empty array skips the freshness check and always loads.
			if (this.currency != null && this.currency.Length > 0)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string cmdText = "";
					// The cutoff is eight hours before now, formatted by ConvertToSqlDateTime and
					// placed into the query as quoted text.
					DateTime ds = DateTime.Now.AddHours(-8.0);
					cmdText = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(ds) + "' ";
					sqlCommand.CommandText = string.Format(cmdText, this.Name);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
					}
					else
					{
						// No currency changed since the cutoff, so the cached array is kept as is.
						return;
					}
				}
				catch (SqlException exception)
				{
					this.SqlExceptionError(exception);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			int num2 = 0;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string cmdText2 = "";
				// The count of active currencies sizes the new array. If this query fails, the
				// method returns before the old array is touched.
				cmdText2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				if (sqlDataReader2.HasRows)
				{
					sqlDataReader2.Read();
					num2 = Convert.ToInt32(sqlDataReader2["COUNT"].ToString());
				}
				else
				{
					num2 = 0;
				}
			}
			catch (SqlException exception2)
			{
				this.SqlExceptionError(exception2);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				this.currency = null;
			}
			catch (Exception)
			{
			}
			// From here the field holds a new array. A zero count leaves it empty, and the fill
			// query below is skipped.
			this.currency = new CustomerGroupAdd.Currencies[num2];
			int num3 = 0;
			checked
			{
				// Each slot gets a fresh Currencies object, so any slot the fill loop does not
				// reach keeps default values rather than null.
				if (0 < this.currency.Length)
				{
					do
					{
						this.currency[num3] = new CustomerGroupAdd.Currencies();
						num3++;
					}
					while (num3 < this.currency.Length);
				}
				if (this.currency.Length != 0)
				{
					try
					{
						SqlCommand sqlCommand3 = new SqlCommand();
						sqlCommand3.Connection = sqlConnection;
						sqlCommand3.CommandType = CommandType.Text;
						string cmdText3 = "";
						cmdText3 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
						sqlCommand3.CommandText = string.Format(cmdText3, this.Name);
						sqlConnection.Open();
						SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
						int num4 = 0;
						if (sqlDataReader3.HasRows)
						{
							// The length guard stops extra rows from overflowing the array if rows
							// were added between the count and this read.
							while (sqlDataReader3.Read() && num4 < this.currency.Length)
							{
								this.currency[num4].International = sqlDataReader3["International"].ToString();
								this.currency[num4].Name = sqlDataReader3["Name"].ToString();
								this.currency[num4].Abbreviation = sqlDataReader3["Abbreviation"].ToString();
								// Convert.ToBoolean on the column text accepts only "True" or
								// "False", the way bit columns render through ToString.
								this.currency[num4].Suffix = Convert.ToBoolean(sqlDataReader3["Suffix"].ToString());
								this.currency[num4].Decimals = Convert.ToInt16(sqlDataReader3["Decimals"].ToString());
								this.currency[num4].Round = Convert.ToDouble(sqlDataReader3["Round"].ToString());
								this.currency[num4].Divider = Convert.ToBoolean(sqlDataReader3["Divider"].ToString());
								this.currency[num4].StringDivider = sqlDataReader3["StringDivider"].ToString();
								this.currency[num4].UseInternational = Convert.ToBoolean(sqlDataReader3["UseInternational"].ToString());
								this.currency[num4].UseAbbreviation = Convert.ToBoolean(sqlDataReader3["UseAbbreviation"].ToString());
								this.currency[num4].Ignore = Convert.ToDouble(sqlDataReader3["Ignore"].ToString());
								this.currency[num4].Redebit = Convert.ToDouble(sqlDataReader3["Redebit"].ToString());
								this.currency[num4].RoundUp = Convert.ToBoolean(sqlDataReader3["RoundUp"].ToString());
								this.currency[num4].RoundDown = Convert.ToBoolean(sqlDataReader3["RoundDown"].ToString());
								this.currency[num4].Default = Convert.ToBoolean(sqlDataReader3["DefaultCurrency"].ToString());
								num4++;
							}
						}
					}
					catch (SqlException exception3)
					{
						// A failure here leaves the new array in place with only the slots filled
						// before the error.
						this.SqlExceptionError(exception3);
						return;
					}
					finally
					{
						sqlConnection.Close();
					}
				}
			}
		}

		/// <summary>
		/// Loads numbering ranges and increments, price group names, reminder options and note and
		/// customer file options from the first active Settings row. When there is no such row,
		/// built-in defaults are used.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// The columns read here must be non-null, because ToString of a database null
					// is empty and the Convert calls then throw, which only SqlException handling
					// would not catch.
					this.minimumCustomerNumber = Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
					this.increamentCustomerNumber = Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
					this.generateCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
					this.minimumTicketNumber = Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
					this.increamentTicketNumber = Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
					if (this.priceGroup != null)
					{
						try
						{
							this.priceGroup = null;
						}
						catch (Exception)
						{
						}
					}
					// There are always exactly five price groups, one for each PriceGroupName
					// column, each freshly constructed before its name is set.
					this.priceGroup = new CustomerGroupAdd.PriceGroup[5];
					checked
					{
						for (int i = 0; i < this.priceGroup.Length; i++)
						{
							this.priceGroup[i] = new CustomerGroupAdd.PriceGroup();
						}
						this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
						this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
						this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
						this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
						this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
						// A blank first price group name becomes "1", so group 0 always has a
						// name. The other four may stay empty.
						if (this.priceGroup[0].Name.Trim() == "")
						{
							this.priceGroup[0].Name = "1";
						}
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
					this.maxBillRemind = Convert.ToInt16(sqlDataReader["BillRemindMax"].ToString());
					this.feeBillRemind = Convert.ToInt16(sqlDataReader["BillRemindFee"].ToString());
					this.maxOneBillRemind = Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
					this.boolRebillRees = Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
					this.boolUpdateFeeDescription = Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());
					if (this.strUpdateFeeDescription == null)
					{
						this.strUpdateFeeDescription = "";
					}
					this.strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();
					this.noteFileOption = Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
					this.noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();
					this.customerFileOption = Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
					this.customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
				}
				else
				{
					// Without a Settings row, every number series starts at 1 with increment 1,
					// separate order numbers are on, and reminders allow one with fee 1.
					this.minimumCustomerNumber = 1L;
					this.increamentCustomerNumber = 1;
					this.generateCustomerNumber = false;
					this.minimumTicketNumber = 1L;
					this.increamentTicketNumber = 1;
					if (this.priceGroup != null)
					{
						try
						{
							this.priceGroup = null;
						}
						catch (Exception)
						{
						}
					}
					this.priceGroup = new CustomerGroupAdd.PriceGroup[5];
					checked
					{
						for (int j = 0; j < this.priceGroup.Length; j++)
						{
							this.priceGroup[j] = new CustomerGroupAdd.PriceGroup();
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
						if (this.strUpdateFeeDescription == null)
						{
							this.strUpdateFeeDescription = "";
						}
						this.strUpdateFeeDescription = "";
					}
				}
			}
			catch (SqlException exception)
			{
				// On a SQL error the fields keep whatever values they held before the call, and no
				// defaults are applied.
				this.SqlExceptionError(exception);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Counts the rows of a table whose key column is named after the table plus "ID", filtered
		/// by a caller-written WHERE clause. It returns -1 when the query fails.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			long result = -1L;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				// For table "Bill" and conditions "Active = 'True'" the text becomes SELECT COUNT
				// (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. Conditions must not be
				// empty, because WHERE is always emitted.
				cmdText = string.Concat(new string[]
				{
					"SELECT COUNT (",
					table,
					".",
					table,
					"ID) AS 'COUNT' FROM ",
					table,
					" WHERE ",
					conditions
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// COUNT comes back as a single row, and it is read as Int32 and widened to
					// long.
					result = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				// -1 marks failure and cannot be a real count.
				return -1L;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Copies one active agreement line, chosen by searchString, into a new active
		/// AgreementPost row attached to newBillID. The copy gets a new post number and the current
		/// user and time.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string text2 = text;
			string text3 = text;
			string text4 = text;
			string text5 = text;
			string text6 = text;
			string text7 = text;
			string text8 = text;
			string text9 = text;
			string text10 = text;
			string text11 = text;
			string text12 = text;
			string text13 = text;
			string text14 = text;
			// A new post number is fetched before the source is read, so one is taken even when no
			// source row is found.
			string newPostNumber = this.GetNewPostNumber();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				// searchString is appended straight after the Active test, so it must begin with a
				// connector such as " AND ".
				cmdText = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// Only the first matching row is copied, even if searchString matches several.
					sqlDataReader.Read();
					text2 = sqlDataReader["OrderAgreementID"].ToString();
					text3 = sqlDataReader["TemplateAgreementID"].ToString();
					text4 = sqlDataReader["Amount"].ToString();
					text5 = sqlDataReader["Price"].ToString();
					text6 = sqlDataReader["Discount"].ToString();
					text7 = sqlDataReader["VatText"].ToString();
					text8 = sqlDataReader["VatPercent"].ToString();
					text9 = sqlDataReader["Length"].ToString();
					text10 = sqlDataReader["BillIntervall"].ToString();
					text11 = sqlDataReader["BillIntervallDays"].ToString();
					text12 = sqlDataReader["Description"].ToString();
					text13 = sqlDataReader["StartDate"].ToString();
					text14 = sqlDataReader["BillDate"].ToString();
				}
				else
				{
					// No matching source row means nothing is inserted.
					return;
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// One timestamp feeds both DateCreated and DateModified so the two are identical on
			// the new row.
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string cmdText2 = "";
				cmdText2 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderAgreementID", text2);
				sqlCommand2.Parameters.AddWithValue("@TemplateAgreementID", text3);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Numbers come back from ToString in the current culture, so a decimal comma is
				// turned into a point, e.g. "12,5" becomes "12.5", before SQL Server converts the
				// text.
				sqlCommand2.Parameters.AddWithValue("@Amount", text4.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", text5.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", text6.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", text7);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", text8.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Length", text9.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervall", text10.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervallDays", text11.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", text12);
				// StartDate and BillDate are passed as their culture-formatted text, and SQL
				// Server must parse them back into dates.
				sqlCommand2.Parameters.AddWithValue("@StartDate", text13);
				sqlCommand2.Parameters.AddWithValue("@BillDate", text14);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlConnection.Open();
				// ExecuteReader runs the INSERT, and its reader is never read.
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			}
			catch (SqlException exception2)
			{
				// An insert error is reported and swallowed, so the caller cannot tell whether the
				// copy was made.
				this.SqlExceptionError(exception2);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Copies one active service line, chosen by searchString, into a new active ServicePost
		/// row on newBillID. It follows the same read-then-insert steps as the agreement copy,
		/// without the length, interval and start date columns.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string text2 = text;
			string text3 = text;
			string text4 = text;
			string text5 = text;
			string text6 = text;
			string text7 = text;
			string text8 = text;
			string text9 = text;
			// As with agreement lines, a post number is taken before the source row is known to
			// exist.
			string newPostNumber = this.GetNewPostNumber();
			string text11 = text;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				// searchString must start with a connector such as " AND ", since it follows the
				// Active test directly, and only the first matching row is used.
				cmdText = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text2 = sqlDataReader["OrderServiceID"].ToString();
					text3 = sqlDataReader["TemplateServiceID"].ToString();
					text4 = sqlDataReader["Amount"].ToString();
					text5 = sqlDataReader["Price"].ToString();
					text6 = sqlDataReader["Discount"].ToString();
					text7 = sqlDataReader["VatText"].ToString();
					text8 = sqlDataReader["VatPercent"].ToString();
					text9 = sqlDataReader["Description"].ToString();
					text11 = sqlDataReader["BillDate"].ToString();
				}
				else
				{
					return;
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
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
				string cmdText2 = "";
				// The copy is always active and carries the source's order and template service
				// IDs, so it stays linked to the same order and template.
				cmdText2 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderServiceID", text2);
				sqlCommand2.Parameters.AddWithValue("@TemplateServiceID", text3);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Decimal commas from culture formatting become points so SQL Server can convert
				// the numeric text.
				sqlCommand2.Parameters.AddWithValue("@Amount", text4.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", text5.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", text6.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", text7);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", text8.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", text9);
				sqlCommand2.Parameters.AddWithValue("@BillDate", text11);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			}
			catch (SqlException exception2)
			{
				// Errors are shown through SqlExceptionError and not passed on, so the method
				// returns normally even when nothing was inserted.
				this.SqlExceptionError(exception2);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
	}
}
