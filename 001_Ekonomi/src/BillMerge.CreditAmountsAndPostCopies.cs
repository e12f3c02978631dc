/*
 * Reads and writes billing data through short-lived SQL connections from
 * ConnectToDatabase(databaseConnection2): each query opens the connection and closes it in a
 * finally block, and the next query reuses it. GetCreditBillAmount sums the agreement, service and
 * fee posts linked to a credit bill into net, VAT, total or post count.
 * UpdateCurrenciesFromDatabase and LoadDatabaseSettings fill the form's currency array and its
 * numbering, price-group and reminder fields. CountRowsInTable counts rows. The two Copy methods
 * duplicate one agreement or service post onto another bill under a fresh post number. SQL errors
 * go to SqlExceptionError, and the methods then fall back to 0, -1 or an early return instead of
 * throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ekonomi
{
public partial class BillMerge: Form
{
	/// <summary>
	/// Runs three queries in a fixed order (agreement posts, service posts, fee posts) on the same
	/// connection. All three add into the same netAmount, vatAmount, totalAmount and postCount, and
	/// type then picks which of these is returned. The credit bill is named either by creditBillID
	/// or by its bill number, with an optional currency filter for the number case.
	/// </summary>
	private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
	{
		// Both arguments must be non-null because Trim is called on them. When both are blank no
		// credit bill can be identified, so 0 is returned for every type without opening a
		// connection.
		if (creditBillID.Trim() == "" && number.Trim() == "")
		{
			double result = 0.0;
			return result;
		}
		SqlConnection sqlConnection = new SqlConnection();
		SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
		// The currency filter is spliced only into the bill-number queries, so a call that names a
		// CreditBillID ignores currency. An empty currency string adds no filter and matches
		// credit bills in any currency.
		string currencyCondition = "";
		if (currency != "")
		{
			currencyCondition = " AND CreditBill.Currency = @Currency";
		}
		// @Currency is added to every command, even when the text does not use it; the coalesce
		// keeps AddWithValue from receiving null.
		string currencyValue = currency ?? "";
		double netAmount = 0.0;
		double vatAmount = 0.0;
		double totalAmount = 0.0;
		// postCount is a double so that all four results fit the method's double return. It counts
		// rows across the agreement, service and fee queries together.
		double postCount = 0.0;
		try
		{
			SqlCommand sqlCommand = new SqlCommand();
			sqlCommand.Connection = connection;
			sqlCommand.CommandType = CommandType.Text;
			string commandText = "";
			commandText = "SELECT " + "AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
			// A non-empty CreditBillID wins over the number and joins the link table directly on
			// it. Only when it is empty is the credit bill found through BillNumber among active
			// CreditBill rows. The test is against an exact empty string, so an ID made only of
			// spaces still takes this branch.
			if (creditBillID != "")
			{
				commandText = string.Concat(new string[]
				{
					commandText,
					" FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID"
				});
			}
			else
			{
				commandText = string.Concat(new string[]
				{
					commandText,
					" FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number",
					" AND CreditBill.Active = 'True'",
					currencyCondition
				});
			}
			// The command text holds no {n} placeholders, so string.Format returns it unchanged; a
			// literal brace in the text would make Format throw FormatException.
			sqlCommand.CommandText = string.Format(commandText, this.Name);
			sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
			sqlCommand.Parameters.AddWithValue("@Number", number);
			sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
			// Each of the three queries opens the same connection object and closes it in its
			// finally block, which is what lets the next try block call Open again.
			connection.Open();
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			if (sqlDataReader.HasRows)
			{
				while (sqlDataReader.Read())
				{
					short billIntervallDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
					double postAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
					netAmount += postAmount;
					// VAT is applied per row using that row's own VatPercent. For a post worth 200
					// at 25 percent, net grows by 200, vatAmount by 25 × 200 / 100 = 50, and
					// totalAmount by (25 + 100) / 100 × 200 = 250.
					totalAmount = ((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + totalAmount);
					vatAmount = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + vatAmount);
					postCount += 1.0;
				}
			}
		}
		catch (SqlException e)
		{
			// A failure in any of the three queries returns 0 at once, dropping sums already
			// collected from earlier queries; SqlExceptionError does the reporting.
			this.SqlExceptionError(e);
			double result = 0.0;
			return result;
		}
		finally
		{
			connection.Close();
		}
		try
		{
			SqlCommand sqlCommand2 = new SqlCommand();
			sqlCommand2.Connection = connection;
			sqlCommand2.CommandType = CommandType.Text;
			string commandText2 = "";
			commandText2 = "SELECT " + "ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
			if (creditBillID != "")
			{
				commandText2 = string.Concat(new string[]
				{
					commandText2,
					" FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID"
				});
			}
			else
			{
				commandText2 = string.Concat(new string[]
				{
					commandText2,
					" FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number",
					" AND CreditBill.Active = 'True'",
					currencyCondition
				});
			}
			sqlCommand2.CommandText = string.Format(commandText2, this.Name);
			sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID);
			sqlCommand2.Parameters.AddWithValue("@Number", number);
			sqlCommand2.Parameters.AddWithValue("@Currency", currencyValue);
			connection.Open();
			SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			if (sqlDataReader2.HasRows)
			{
				while (sqlDataReader2.Read())
				{
					// Service posts are priced as price times amount, with Discount taken as a
					// percentage off. Price 50, amount 4 and discount 10 give 200, and then (100 −
					// 10) / 100 × 200 = 180 is added to net.
					double postAmount = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
					double discountedAmount = (100.0 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100.0 * postAmount;
					netAmount += discountedAmount;
					totalAmount = ((Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * discountedAmount + totalAmount);
					vatAmount = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * discountedAmount / 100.0 + vatAmount);
					postCount += 1.0;
				}
			}
		}
		catch (SqlException e2)
		{
			this.SqlExceptionError(e2);
			double result = 0.0;
			return result;
		}
		finally
		{
			connection.Close();
		}
		try
		{
			SqlCommand sqlCommand3 = new SqlCommand();
			sqlCommand3.Connection = connection;
			sqlCommand3.CommandType = CommandType.Text;
			string commandText3 = "";
			commandText3 = "SELECT " + "FeePost.Price,FeePost.VatPercent";
			if (creditBillID != "")
			{
				commandText3 = string.Concat(new string[]
				{
					commandText3,
					" FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID"
				});
			}
			else
			{
				commandText3 = string.Concat(new string[]
				{
					commandText3,
					" FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number",
					" AND CreditBill.Active = 'True'",
					currencyCondition
				});
			}
			sqlCommand3.CommandText = string.Format(commandText3, this.Name);
			sqlCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID);
			sqlCommand3.Parameters.AddWithValue("@Number", number);
			sqlCommand3.Parameters.AddWithValue("@Currency", currencyValue);
			connection.Open();
			SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
			if (sqlDataReader3.HasRows)
			{
				while (sqlDataReader3.Read())
				{
					// Fee posts count their Price alone, with no amount or discount applied, but
					// their VAT is added the same way as for the other posts.
					double postAmount = Convert.ToDouble(sqlDataReader3["Price"].ToString());
					netAmount += postAmount;
					totalAmount = ((Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + totalAmount);
					vatAmount = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * postAmount / 100.0 + vatAmount);
					postCount += 1.0;
				}
			}
		}
		catch (SqlException e3)
		{
			this.SqlExceptionError(e3);
			double result = 0.0;
			return result;
		}
		finally
		{
			connection.Close();
		}
		// type chooses which figure is returned: 1 gives VAT, 2 net, 3 total including VAT and 4
		// the number of posts. Any other value yields 0, but only after all three queries have
		// run.
		if (type == 1)
		{
			return vatAmount;
		}
		if (type == 2)
		{
			return netAmount;
		}
		if (type == 3)
		{
			return totalAmount;
		}
		if (type == 4)
		{
			return postCount;
		}
		return 0.0;
	}
	/// <summary>
	/// Passes an empty currency, so the bill-number queries carry no currency filter.
	/// </summary>
	private double GetCreditBillAmount(string creditBillID, string number, short type)
	{
		return this.GetCreditBillAmount(creditBillID, number, type, "");
	}
	/// <summary>
	/// Refreshes the currency array from the active Currency rows. When an array with entries is
	/// already loaded, it first asks whether any currency was modified in the last eight hours. If
	/// none was, it returns early and keeps the cached entries. A null or empty array always forces
	/// a reload, which counts active rows, allocates exactly that many Currencies objects and fills
	/// them in reader order.
	/// </summary>
	private void UpdateCurrenciesFromDatabase()
	{
		SqlConnection sqlConnection = new SqlConnection();
		SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
		if (this.currency != null && this.currency.Length > 0)
		{
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				DateTime dateTime = DateTime.Now;
				// The cutoff is eight hours before the local clock, written into the query as a
				// literal produced by ConvertToSqlDateTime.
				DateTime modifiedAfter = dateTime.AddHours(-8.0);
				text = "SELECT " + "TOP 1 " + " CurrencyID FROM Currency WHERE " + " DateModified > '" + this.ConvertToSqlDateTime(modifiedAfter) + "' ";
				sqlCommand.CommandText = string.Format(text, this.Name);
				connection.Open();
				SqlDataReader changedReader = sqlCommand.ExecuteReader();
				if (changedReader.HasRows)
				{
					// A row only proves that something changed; its value is not used, and
					// execution falls through to the full reload.
					changedReader.Read();
				}
				else
				{
					// No recent change, so the existing array is left untouched. The finally block
					// then closes the already closed connection again.
					connection.Close();
					return;
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return;
			}
			finally
			{
				connection.Close();
			}
		}
		// If the count query fails, the method returns before the array is replaced, so the
		// previous currencies stay in use.
		int currencyCount = 0;
		try
		{
			SqlCommand sqlCommand2 = new SqlCommand();
			sqlCommand2.Connection = connection;
			sqlCommand2.CommandType = CommandType.Text;
			string text = "";
			text = "SELECT " + "COUNT " + "(CurrencyID) AS 'COUNT' FROM Currency WHERE " + "Active = 'True'";
			sqlCommand2.CommandText = string.Format(text, this.Name);
			connection.Open();
			SqlDataReader countReader = sqlCommand2.ExecuteReader();
			if (countReader.HasRows)
			{
				countReader.Read();
				currencyCount = Convert.ToInt32(countReader["COUNT"].ToString());
			}
			else
			{
				currencyCount = 0;
			}
		}
		catch (SqlException e2)
		{
			this.SqlExceptionError(e2);
			return;
		}
		finally
		{
			connection.Close();
		}
		try
		{
			this.currency = null;
		}
		catch (Exception)
		{
		}
		// The array size follows the count. With no active currencies it has length 0 and the
		// detail query is skipped. Because Length is then 0, the next call skips the change check
		// and reloads.
		this.currency = new BillMerge.Currencies[currencyCount];
		int i = 0;
		if (0 < this.currency.Length)
		{
			do
			{
				// Every slot gets its own new Currencies object before any field is assigned, so
				// entries the reader never reaches still exist with default values.
				this.currency[i] = new BillMerge.Currencies();
				i++;
			}
			while (i < this.currency.Length);
		}
		if (this.currency.Length != 0)
		{
			try
			{
				SqlCommand sqlCommand3 = new SqlCommand();
				sqlCommand3.Connection = connection;
				sqlCommand3.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT " + "International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE " + " Active = 'True'";
				sqlCommand3.CommandText = string.Format(text, this.Name);
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand3.ExecuteReader();
				int index = 0;
				if (sqlDataReader.HasRows)
				{
					// The index guard keeps a row added between the count and this query from
					// writing past the array. If rows disappeared instead, the trailing entries
					// keep their defaults. A failure here leaves the new array partly filled.
					while (sqlDataReader.Read() && index < this.currency.Length)
					{
						this.currency[index].International = sqlDataReader["International"].ToString();
						this.currency[index].Name = sqlDataReader["Name"].ToString();
						this.currency[index].Abbreviation = sqlDataReader["Abbreviation"].ToString();
						this.currency[index].Suffix = Convert.ToBoolean(sqlDataReader["Suffix"].ToString());
						this.currency[index].Decimals = Convert.ToInt16(sqlDataReader["Decimals"].ToString());
						this.currency[index].Round = Convert.ToDouble(sqlDataReader["Round"].ToString());
						this.currency[index].Divider = Convert.ToBoolean(sqlDataReader["Divider"].ToString());
						this.currency[index].StringDivider = sqlDataReader["StringDivider"].ToString();
						this.currency[index].UseInternational = Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());
						this.currency[index].UseAbbreviation = Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
						this.currency[index].Ignore = Convert.ToDouble(sqlDataReader["Ignore"].ToString());
						this.currency[index].Redebit = Convert.ToDouble(sqlDataReader["Redebit"].ToString());
						this.currency[index].RoundUp = Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
						this.currency[index].RoundDown = Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
						this.currency[index].Default = Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
						index++;
					}
				}
			}
			catch (SqlException e3)
			{
				this.SqlExceptionError(e3);
			}
			finally
			{
				connection.Close();
			}
		}
	}
	/// <summary>
	/// Loads numbering, price-group, reminder and file-folder settings from the first active
	/// Settings row returned. Each numbering kind gets a minimum (long) and an increment (int).
	/// With no active row, every minimum and increment becomes 1, separate order numbers are on,
	/// reminder maximum and fee are 1, and the other switches are off. In that case the note and
	/// customer file options and folders are not set and keep earlier values. On a SqlException the
	/// fields keep whatever they held before.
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
			string commandText = "";
			commandText = "SELECT TOP 1 " + "CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE " + "Active = 'True'";
			sqlCommand.CommandText = string.Format(commandText, this.Name);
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
				// Exactly five price groups are rebuilt on every load. An empty first name is
				// replaced by "1" so the first group always has a label, while groups two to five
				// may stay empty.
				this.priceGroup = new BillMerge.PriceGroup[5];
				int num = 0;
				do
				{
					this.priceGroup[num] = new BillMerge.PriceGroup();
					num++;
				}
				while (num < this.priceGroup.Length);
				this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
				this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
				this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
				this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
				this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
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
				// Reminder maximum and fee are parsed as int and narrowed to short without a range
				// check, so a value above 32767 wraps; for example, 70000 becomes 4464.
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
				// Fallback when Settings has no active row; these literals cover the same fields
				// as the branch above, except the file options and folders.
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
				this.priceGroup = new BillMerge.PriceGroup[5];
				int num2 = 0;
				do
				{
					this.priceGroup[num2] = new BillMerge.PriceGroup();
					num2++;
				}
				while (num2 < this.priceGroup.Length);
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
		catch (SqlException e)
		{
			this.SqlExceptionError(e);
		}
		finally
		{
			sqlConnection2.Close();
		}
	}
	/// <summary>
	/// Counts rows with COUNT(table.tableID), so the table needs a key column named after it, such
	/// as BillID for Bill. conditions is placed after WHERE and must not be empty. For example,
	/// table Bill with conditions Active = 'True' gives SELECT COUNT (Bill.BillID) AS 'COUNT' FROM
	/// Bill WHERE Active = 'True'. The result is -1 on a SqlException, and the count is parsed as
	/// Int32 before being widened to long.
	/// </summary>
	private long CountRowsInTable(string table, string conditions)
	{
		SqlConnection sqlConnection = new SqlConnection();
		SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
		long result = -1L;
		try
		{
			SqlCommand sqlCommand = new SqlCommand();
			sqlCommand.Connection = connection;
			sqlCommand.CommandType = CommandType.Text;
			string commandText = "";
			commandText = string.Concat(new string[]
			{
				"SELECT ",
				"COUNT ",
				"(",
				table,
				".",
				table,
				"ID) AS 'COUNT' FROM ",
				table,
				" WHERE ",
				conditions
			});
			sqlCommand.CommandText = string.Format(commandText, this.Name);
			connection.Open();
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			if (sqlDataReader.HasRows)
			{
				sqlDataReader.Read();
				result = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
			}
		}
		catch (SqlException e)
		{
			this.SqlExceptionError(e);
			long result2 = -1L;
			return result2;
		}
		finally
		{
			connection.Close();
		}
		return result;
	}
	/// <summary>
	/// Copies the first active AgreementPost matched by searchString onto bill newBillID. The copy
	/// is a new active row with a fresh post number, the current time as created and modified time,
	/// and the logged-in user as creator and modifier. searchString is appended right after Active
	/// = 'True', so it must start with its own AND clause. With no match nothing is inserted.
	/// Values travel as the reader's strings rather than as typed values.
	/// </summary>
	private void CopyAgreementPostToBill(string searchString, string newBillID)
	{
		SqlConnection sqlConnection = new SqlConnection();
		SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
		string text = "";
		string orderAgreementID = text;
		string customerAgreementID = text;
		string amount = text;
		string price = text;
		string discount = text;
		string vatText = text;
		string vatPercent = text;
		string agreementLength = text;
		string billIntervall = text;
		string billIntervallDays = text;
		string description = text;
		string startDate = text;
		string billDate = text;
		// The post number is fetched before the source row is read, so GetNewPostNumber runs even
		// when nothing ends up copied.
		string newPostNumber = this.GetNewPostNumber();
		try
		{
			SqlCommand sqlCommand = new SqlCommand();
			sqlCommand.Connection = connection;
			sqlCommand.CommandType = CommandType.Text;
			string commandText = "";
			commandText = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
			sqlCommand.CommandText = string.Format(commandText, this.Name);
			connection.Open();
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			if (sqlDataReader.HasRows)
			{
				// Only the first matching row is read; any further matches are ignored.
				sqlDataReader.Read();
				orderAgreementID = sqlDataReader["OrderAgreementID"].ToString();
				customerAgreementID = sqlDataReader["TemplateAgreementID"].ToString();
				amount = sqlDataReader["Amount"].ToString();
				price = sqlDataReader["Price"].ToString();
				discount = sqlDataReader["Discount"].ToString();
				vatText = sqlDataReader["VatText"].ToString();
				vatPercent = sqlDataReader["VatPercent"].ToString();
				agreementLength = sqlDataReader["Length"].ToString();
				billIntervall = sqlDataReader["BillIntervall"].ToString();
				billIntervallDays = sqlDataReader["BillIntervallDays"].ToString();
				description = sqlDataReader["Description"].ToString();
				startDate = sqlDataReader["StartDate"].ToString();
				billDate = sqlDataReader["BillDate"].ToString();
			}
			else
			{
				return;
			}
		}
		catch (SqlException e)
		{
			this.SqlExceptionError(e);
			return;
		}
		finally
		{
			connection.Close();
		}
		DateTime now = DateTime.Now;
		try
		{
			SqlCommand sqlCommand2 = new SqlCommand();
			sqlCommand2.Connection = connection;
			sqlCommand2.CommandType = CommandType.Text;
			string commandText = "";
			commandText = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
			sqlCommand2.CommandText = string.Format(commandText, this.Name);
			sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
			sqlCommand2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
			sqlCommand2.Parameters.AddWithValue("@TemplateAgreementID", customerAgreementID);
			sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
			// Numbers are carried as text, so a comma decimal separator from the current culture
			// is swapped for a dot; for example, 12,50 is sent as 12.50.
			sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
			sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@Length", agreementLength.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@Description", description);
			// StartDate and BillDate are sent as the reader's culture-formatted text, while the
			// creation and modification times go through ConvertToSqlDateTime.
			sqlCommand2.Parameters.AddWithValue("@StartDate", startDate);
			sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
			sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
			sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
			// UserName is coalesced to an empty string, but loggedInUser itself must not be null.
			sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
			sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
			connection.Open();
			SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
		}
		catch (SqlException e2)
		{
			this.SqlExceptionError(e2);
		}
		finally
		{
			connection.Close();
		}
	}
	/// <summary>
	/// Works like CopyAgreementPostToBill but for ServicePost rows, copying the order and template
	/// service IDs, amount, price, discount, VAT, description and bill date. Service posts have no
	/// length, interval or start date. searchString must again begin with its own AND clause, and
	/// only the first match is copied.
	/// </summary>
	private void CopyServicePostToBill(string searchString, string newBillID)
	{
		SqlConnection sqlConnection = new SqlConnection();
		SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
		string text = "";
		string orderServiceID = text;
		string customerServiceID = text;
		string amount = text;
		string price = text;
		string discount = text;
		string vatText = text;
		string vatPercent = text;
		string description = text;
		string billDate = text;
		string newPostNumber = this.GetNewPostNumber();
		try
		{
			SqlCommand sqlCommand = new SqlCommand();
			sqlCommand.Connection = connection;
			sqlCommand.CommandType = CommandType.Text;
			string commandText = "";
			commandText = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
			sqlCommand.CommandText = string.Format(commandText, this.Name);
			connection.Open();
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			if (sqlDataReader.HasRows)
			{
				sqlDataReader.Read();
				orderServiceID = sqlDataReader["OrderServiceID"].ToString();
				customerServiceID = sqlDataReader["TemplateServiceID"].ToString();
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
				return;
			}
		}
		catch (SqlException e)
		{
			this.SqlExceptionError(e);
			return;
		}
		finally
		{
			connection.Close();
		}
		DateTime now = DateTime.Now;
		try
		{
			SqlCommand sqlCommand2 = new SqlCommand();
			sqlCommand2.Connection = connection;
			sqlCommand2.CommandType = CommandType.Text;
			string commandText = "";
			commandText = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
			sqlCommand2.CommandText = string.Format(commandText, this.Name);
			sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
			sqlCommand2.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
			sqlCommand2.Parameters.AddWithValue("@TemplateServiceID", customerServiceID);
			sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
			// Same comma-to-dot conversion for numeric text as in the agreement post copy.
			sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
			sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
			sqlCommand2.Parameters.AddWithValue("@Description", description);
			sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
			sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
			sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
			sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
			sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
			connection.Open();
			SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
		}
		catch (SqlException e2)
		{
			this.SqlExceptionError(e2);
		}
		finally
		{
			connection.Close();
		}
	}
}
}
