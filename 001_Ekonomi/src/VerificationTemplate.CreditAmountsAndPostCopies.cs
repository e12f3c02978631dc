/*
 * Reads credit-bill totals, the cached currency list and the settings row from the database, and
 * copies single agreement or service posts onto another bill. Every method gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it just before executing, and closes it in a
 * finally block, so one connection object can be reused by several queries in turn. A SqlException
 * is passed to SqlExceptionError and the method falls back: it returns 0 or -1, or leaves early
 * with form fields only partly updated. The shared form state written here is the currency array,
 * the five price groups and the numbering and reminder fields. The copy methods also read
 * loggedInUser and get a fresh post number from GetNewPostNumber.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class VerificationTemplate : Form
	{
		/// <summary>
		/// Sums the agreement, service and fee posts linked to one credit bill into four running
		/// totals, then returns the one chosen by type: 1 gives VAT, 2 gives net, 3 gives net plus
		/// VAT, 4 gives the number of rows from all three tables, and any other value gives 0. Rows
		/// are found by credit bill ID when creditBillID is not empty; otherwise they are found by
		/// bill number among active credit bills, and only in that case can the currency filter
		/// narrow the result.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			double result;
			// With neither key given there is nothing to look up, so 0 is returned without
			// touching the database.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				result = 0.0;
			}
			else
			{
				SqlConnection sqlConnection = new SqlConnection();
				SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
				// These totals run across all three queries below: num is net, num2 is gross, num3
				// is VAT and num4 counts rows.
				double num = 0.0;
				double num2 = 0.0;
				double num3 = 0.0;
				double num4 = 0.0;
				string currencyFilter = "";
				// An empty currency adds no filter, so every currency is summed; the overload
				// without a currency argument depends on this.
				if (currency != "")
				{
					currencyFilter = " AND CreditBill.Currency = @Currency";
				}
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					// The agreement query carries the billing interval columns because an
					// agreement line's value is computed from them, not just from price times
					// amount.
					text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
					if (creditBillID != "")
					{
						text = text + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					}
					else
					{
						text = text + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyFilter;
					}
					// The query text has no format placeholders, so string.Format leaves it
					// unchanged.
					sqlCommand.CommandText = string.Format(text, this.Name);
					// All three parameters are always added; only those the chosen query text
					// names affect the result, so @Currency matters only in the bill-number
					// branch.
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
					sqlConnection2.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							short year = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
							// CalculateAgreementPrice turns price, amount, discount, interval and
							// interval days into the net value of one agreement line; that net
							// value feeds all three money totals.
							double num5 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
							num += num5;
							// Gross and VAT are derived from the same net value: with VatPercent
							// 25 and a net of 200, gross adds (25 + 100) / 100 * 200 = 250 and VAT
							// adds 25 * 200 / 100 = 50.
							num2 += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num5;
							num3 += Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num5 / 100.0;
							num4 += 1.0;
						}
					}
				}
				catch (SqlException ex)
				{
					// Any SQL error ends the method with 0 whatever type was asked for, and the
					// partial sums are dropped.
					this.SqlExceptionError(ex);
					result = 0.0;
					return result;
				}
				finally
				{
					// The connection must be closed here because the next block opens the same
					// connection object again.
					sqlConnection2.Close();
				}
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
					if (creditBillID != "")
					{
						text = text + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					}
					else
					{
						text = text + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyFilter;
					}
					sqlCommand.CommandText = string.Format(text, this.Name);
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
					sqlConnection2.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							// A service line's gross value is price times amount, for example 50 *
							// 4 = 200.
							double num5 = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
							// Discount is a percentage taken off the gross value: with a discount
							// of 10, (100 - 10) / 100 * 200 = 180 is added to the net total.
							double num6 = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * num5;
							num += num6;
							num2 += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num6;
							num3 += Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num6 / 100.0;
							num4 += 1.0;
						}
					}
				}
				catch (SqlException ex2)
				{
					this.SqlExceptionError(ex2);
					result = 0.0;
					return result;
				}
				finally
				{
					sqlConnection2.Close();
				}
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT FeePost.Price,FeePost.VatPercent";
					if (creditBillID != "")
					{
						text = text + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					}
					else
					{
						text = text + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyFilter;
					}
					sqlCommand.CommandText = string.Format(text, this.Name);
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
					sqlCommand.Parameters.AddWithValue("@BillNumber", number);
					sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
					sqlConnection2.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							// A fee line counts at its price alone, with no amount or discount
							// applied.
							double num5 = Convert.ToDouble(sqlDataReader["Price"].ToString());
							num += num5;
							num2 += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num5;
							num3 += Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num5 / 100.0;
							num4 += 1.0;
						}
					}
				}
				catch (SqlException ex3)
				{
					this.SqlExceptionError(ex3);
					result = 0.0;
					return result;
				}
				finally
				{
					sqlConnection2.Close();
				}
				// Type is checked only after all three queries have run, so every type, including
				// the row count, costs the same three round trips.
				if (type == 1)
				{
					result = num3;
				}
				else
				{
					if (type == 2)
					{
						result = num;
					}
					else
					{
						if (type == 3)
						{
							result = num2;
						}
						else
						{
							if (type == 4)
							{
								// Row count is returned as a double, counting agreement, service
								// and fee rows together.
								result = num4;
							}
							else
							{
								result = 0.0;
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Passing an empty currency skips the currency filter, so totals cover every currency on
		/// the bill.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return this.GetCreditBillAmount(creditBillID, number, type, "");
		}
		/// <summary>
		/// Rebuilds this.currency from all active Currency rows. When the array already holds
		/// entries, the rebuild happens only if some currency row has a DateModified within the
		/// last eight hours; otherwise the cached array is kept. A missing or empty array always
		/// triggers a full reload.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			if (this.currency != null && this.currency.Length > 0)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					// The cutoff is eight hours back from the local clock: at 14:00 it is 06:00
					// the same day, so any currency row modified after 06:00 forces a reload.
					DateTime dateTime = DateTime.Now.AddHours(-8.0);
					text = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(dateTime) + "' ";
					sqlCommand.CommandText = string.Format(text, this.Name);
					sqlConnection2.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
					}
					else
					{
						// No recent change means the cached currencies stay as they are; the
						// finally block below still runs after this return.
						sqlConnection2.Close();
						return;
					}
				}
				catch (SqlException ex)
				{
					this.SqlExceptionError(ex);
					return;
				}
				finally
				{
					sqlConnection2.Close();
				}
			}
			// The active-currency count sizes the array before the rows themselves are read.
			int num2 = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					num2 = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
				else
				{
					num2 = 0;
				}
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
			try
			{
				this.currency = null;
			}
			catch (Exception)
			{
			}
			// A count of 0 leaves an empty array; its length of 0 makes the next call skip the
			// recent-change check and reload again.
			this.currency = new VerificationTemplate.Currencies[num2];
			int num3 = 0;
			while (num3 < this.currency.Length)
			{
				// Every slot is filled with a default Currencies object first, so slots left
				// unfilled by the read below are still usable objects.
				this.currency[num3] = new VerificationTemplate.Currencies();
				num3++;
			}
			if (this.currency.Length != 0)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					sqlCommand.CommandText = string.Format(text, this.Name);
					sqlConnection2.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					int num4 = 0;
					if (sqlDataReader.HasRows)
					{
						// The index bound stops the loop if more active rows come back than were
						// counted; if fewer come back, the trailing slots keep their default
						// values.
						while (sqlDataReader.Read() && num4 < this.currency.Length)
						{
							this.currency[num4].International = sqlDataReader["International"].ToString();
							this.currency[num4].Name = sqlDataReader["Name"].ToString();
							this.currency[num4].Abbreviation = sqlDataReader["Abbreviation"].ToString();
							// Boolean and number columns are read through their text form, so a
							// NULL column yields an empty string, which Convert cannot parse; the
							// resulting FormatException is not caught here.
							this.currency[num4].Suffix = Convert.ToBoolean(sqlDataReader["Suffix"].ToString());
							this.currency[num4].Decimals = Convert.ToInt16(sqlDataReader["Decimals"].ToString());
							this.currency[num4].Round = Convert.ToDouble(sqlDataReader["Round"].ToString());
							this.currency[num4].Divider = Convert.ToBoolean(sqlDataReader["Divider"].ToString());
							this.currency[num4].StringDivider = sqlDataReader["StringDivider"].ToString();
							this.currency[num4].UseInternational = Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());
							this.currency[num4].UseAbbreviation = Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
							this.currency[num4].Ignore = Convert.ToDouble(sqlDataReader["Ignore"].ToString());
							this.currency[num4].Redebit = Convert.ToDouble(sqlDataReader["Redebit"].ToString());
							this.currency[num4].RoundUp = Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
							this.currency[num4].RoundDown = Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
							this.currency[num4].Default = Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
							num4++;
						}
					}
				}
				catch (SqlException ex3)
				{
					// On a SQL error the array keeps whatever entries were filled before the
					// failure.
					this.SqlExceptionError(ex3);
					return;
				}
				finally
				{
					sqlConnection2.Close();
				}
			}
		}
		/// <summary>
		/// Loads numbering ranges, price group names, reminder options and file folder options from
		/// the first active Settings row into form fields. With no active row every numbering
		/// minimum and increment becomes 1, the first price group is named "1", and reminder
		/// options get fixed defaults.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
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
					// There are always exactly five price groups, and their names come from the
					// five PriceGroupName columns in order.
					this.priceGroup = new VerificationTemplate.PriceGroup[5];
					int num = 0;
					while (num < this.priceGroup.Length)
					{
						this.priceGroup[num] = new VerificationTemplate.PriceGroup();
						num++;
					}
					this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
					this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
					this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
					this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
					this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
					// A blank first group name is replaced by "1", the same name the no-settings
					// branch uses, so the first group always has a visible name.
					if (this.priceGroup[0].Name.Trim() == "")
					{
						this.priceGroup[0].Name = "1";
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
					// Reminder counts are read as int and then cast to short, so a stored value
					// above 32767 wraps instead of failing.
					this.maxBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
					this.feeBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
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
					// Defaults used when no active Settings row exists; the file options and
					// folders are not set here and keep their previous values.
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
					this.priceGroup = new VerificationTemplate.PriceGroup[5];
					int num2 = 0;
					while (num2 < this.priceGroup.Length)
					{
						this.priceGroup[num2] = new VerificationTemplate.PriceGroup();
						num2++;
					}
					this.priceGroup[0].Name = "1";
					this.priceGroup[1].Name = "";
					this.priceGroup[2].Name = "";
					this.priceGroup[3].Name = "";
					this.priceGroup[4].Name = "";
					this.minimumOrderNumber = 1L;
					this.increamentOrderNumber = 1;
					// Separate order numbering is on by default, while every other boolean option
					// defaults to off.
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
			catch (SqlException ex)
			{
				// After a SQL error the fields keep earlier values, except those already assigned
				// before the failure.
				this.SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
		}
		/// <summary>
		/// Counts rows of a table whose key column is named after the table plus "ID". For table
		/// "Bill" and conditions "Active = 'True'" the query is SELECT COUNT (Bill.BillID) AS
		/// 'COUNT' FROM Bill WHERE Active = 'True'. Returns -1 on a SQL error.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			long result = -1L;
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				// WHERE is always written, so conditions must be a non-empty SQL predicate for the
				// query to parse.
				text = string.Concat(new string[]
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
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// COUNT without GROUP BY always yields one row, so this branch runs whenever
					// the query succeeds; the value is read as int and widened to long.
					result = (long)Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return -1L;
			}
			finally
			{
				sqlConnection2.Close();
			}
			return result;
		}
		/// <summary>
		/// Copies the first active AgreementPost matching searchString into a new active
		/// AgreementPost row on the bill newBillID. The copy gets a new post number, the current
		/// time as its created and modified stamps, and the logged-in user name. If no row matches,
		/// nothing is inserted.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			// All source values start as empty strings, so every parameter below has a non-null
			// value.
			string value = "";
			string value2 = value;
			string value3 = value;
			string value4 = value;
			string value5 = value;
			string value6 = value;
			string value7 = value;
			string value8 = value;
			string value9 = value;
			string value10 = value;
			string value11 = value;
			string value12 = value;
			string value13 = value;
			// The new post number is requested before the source row is read, so it is obtained
			// even when nothing gets copied.
			string text = this.GetNewPostNumber();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				// searchString is appended directly after the Active test, so it must begin with
				// its own connector, such as " AND AgreementPost.AgreementPostID = 5"; only the
				// first matching row is copied.
				text2 = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					value = sqlDataReader["OrderAgreementID"].ToString();
					value2 = sqlDataReader["TemplateAgreementID"].ToString();
					value3 = sqlDataReader["Amount"].ToString();
					value4 = sqlDataReader["Price"].ToString();
					value5 = sqlDataReader["Discount"].ToString();
					value6 = sqlDataReader["VatText"].ToString();
					value7 = sqlDataReader["VatPercent"].ToString();
					value8 = sqlDataReader["Length"].ToString();
					value9 = sqlDataReader["BillIntervall"].ToString();
					value10 = sqlDataReader["BillIntervallDays"].ToString();
					value11 = sqlDataReader["Description"].ToString();
					value12 = sqlDataReader["StartDate"].ToString();
					value13 = sqlDataReader["BillDate"].ToString();
				}
				else
				{
					return;
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				text2 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand.Parameters.AddWithValue("@OrderAgreementID", value);
				sqlCommand.Parameters.AddWithValue("@TemplateAgreementID", value2);
				sqlCommand.Parameters.AddWithValue("@Number", text ?? "");
				// Numeric values are carried as text; replacing a comma decimal separator with a
				// dot turns "12,5" into "12.5" so the server can convert it to a number.
				sqlCommand.Parameters.AddWithValue("@Amount", value3.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Price", value4.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Discount", value5.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@VatText", value6);
				sqlCommand.Parameters.AddWithValue("@VatPercent", value7.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Length", value8.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@BillIntervall", value9.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@BillIntervallDays", value10.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Description", value11);
				// Start and bill dates are passed as the text the reader produced and are
				// converted by the server on insert.
				sqlCommand.Parameters.AddWithValue("@StartDate", value12);
				sqlCommand.Parameters.AddWithValue("@BillDate", value13);
				// Created and modified get the same timestamp, taken once before the insert.
				sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection2.Open();
				// ExecuteReader runs the INSERT; it returns no rows and its reader is not used.
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
		}
		/// <summary>
		/// Same copy as for agreement posts, applied to ServicePost: the first active row matching
		/// searchString is inserted again under newBillID with a new post number, current
		/// timestamps and the logged-in user. Service posts carry no length, interval or start date
		/// columns. If nothing matches, no row is inserted.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string value = "";
			string value2 = value;
			string value3 = value;
			string value4 = value;
			string value5 = value;
			string value6 = value;
			string value7 = value;
			string value8 = value;
			// The new post number is fetched before the source row is read, so it is obtained even
			// when no row matches.
			string text = this.GetNewPostNumber();
			string value10 = value;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				// searchString must begin with " AND ..." because it is joined straight onto the
				// Active test.
				text2 = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					value = sqlDataReader["OrderServiceID"].ToString();
					value2 = sqlDataReader["TemplateServiceID"].ToString();
					value3 = sqlDataReader["Amount"].ToString();
					value4 = sqlDataReader["Price"].ToString();
					value5 = sqlDataReader["Discount"].ToString();
					value6 = sqlDataReader["VatText"].ToString();
					value7 = sqlDataReader["VatPercent"].ToString();
					value8 = sqlDataReader["Description"].ToString();
					value10 = sqlDataReader["BillDate"].ToString();
				}
				else
				{
					return;
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				text2 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand.Parameters.AddWithValue("@OrderServiceID", value);
				sqlCommand.Parameters.AddWithValue("@TemplateServiceID", value2);
				sqlCommand.Parameters.AddWithValue("@Number", text ?? "");
				// Comma decimal separators become dots so the server can convert the text values
				// to numbers.
				sqlCommand.Parameters.AddWithValue("@Amount", value3.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Price", value4.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Discount", value5.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@VatText", value6);
				sqlCommand.Parameters.AddWithValue("@VatPercent", value7.Replace(",", "."));
				sqlCommand.Parameters.AddWithValue("@Description", value8);
				sqlCommand.Parameters.AddWithValue("@BillDate", value10);
				sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection2.Open();
				// The INSERT is run through ExecuteReader; no result is read.
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
		}
	}
}
