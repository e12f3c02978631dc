/*
 * Database helpers of the Comments form. Each helper takes a connection from
 * ConnectToDatabase(databaseConnection2), runs one or more SQL commands and closes the connection
 * in a finally block, so the same connection object is reopened for each step. GetCreditBillAmount
 * sums the agreement, service and fee posts of a credit bill in three queries.
 * UpdateCurrenciesFromDatabase and LoadDatabaseSettings refill the form's currency array and its
 * numbering, price group and reminder fields. CountRowsInTable counts rows, and the two Copy
 * methods copy one agreement or service post onto a bill. SQL errors go to SqlExceptionError, and
 * the method then leaves with a neutral result instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.IO.Compression;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using ZXing;
using ZXing.Common;

namespace Ekonomi
{
	public partial class Comments : Form
	{
		/// <summary>
		/// Sums the active agreement, service and fee posts linked to one credit bill and returns
		/// the figure chosen by type: 1 for the VAT, 2 for the total without VAT, 3 for the total
		/// including VAT, 4 for the number of posts and 0 for anything else. The bill is found by
		/// creditBillID when that is non-empty, otherwise by the bill number of an active
		/// CreditBill, and the currency filter applies only to that lookup.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			if (creditBillID.Trim().Equals("") && number.Trim().Equals(""))
			{
				// Nothing to look up, so 0 is returned without opening a connection.
				return 0;
			}

			SqlDataReader sqlDataReader3;
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);
			double tempAmount = 0;
			double tempTotalAmount = 0;
			double tempTotalVat = 0;
			double tempTotalWithoutVat = 0;
			double tempTotalCount = 0;
			string currencyFilter = "";

			if (currency != "")
			{
				// An empty currency adds no filter, so posts in all currencies are summed.
				// @Currency is still added below, but the command text then does not refer to it.
				currencyFilter = " AND CreditBill.Currency = @Currency";
			}

			try
			{
				SqlCommand cmd3 = new SqlCommand();
				cmd3.Connection = connection;
				cmd3.CommandType = CommandType.Text;
				string strCmd3 = "";

				strCmd3 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

				if (creditBillID != "")
				{
					strCmd3 += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					cmd3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					strCmd3 += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyFilter;
					cmd3.Parameters.AddWithValue("@Number", number);
					cmd3.Parameters.AddWithValue("@Currency", currency ?? "");
				}

				// The command text has no {0} placeholder, so string.Format returns it unchanged;
				// the same holds for the other commands in this file that have no braces.
				cmd3.CommandText = string.Format(strCmd3, Name);
				connection.Open();
				sqlDataReader3 = cmd3.ExecuteReader();

				if (sqlDataReader3.HasRows)
				{
					while (sqlDataReader3.Read())
					{
						short intTemp = System.Convert.ToInt16(sqlDataReader3["BillIntervallDays"].ToString());
						// CalculateAgreementPrice turns the price, amount, discount and billing
						// interval values into the amount of one agreement post, and that result
						// is used as the post's net amount.
						tempAmount = this.CalculateAgreementPrice(System.Convert.ToDouble(sqlDataReader3["Price"].ToString()), System.Convert.ToDouble(sqlDataReader3["Amount"].ToString()), System.Convert.ToDouble(sqlDataReader3["Discount"].ToString()), System.Convert.ToDouble(sqlDataReader3["BillIntervall"].ToString()), System.Convert.ToDouble(sqlDataReader3["BillIntervallDays"].ToString()));
						tempTotalWithoutVat += tempAmount;
						// Adds net × (VatPercent + 100) / 100, the amount including VAT, which is
						// returned for type 3. For example, net 180 at 25 % adds 225.
						tempTotalVat += (((System.Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100) / 100) * tempAmount);
						// Adds net × VatPercent / 100, the VAT alone, which is returned for type
						// 1. For net 180 at 25 % this adds 45.
						tempTotalAmount += ((System.Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * tempAmount) / 100);
						tempTotalCount++;
					}
				}
			}
			catch (SqlException sqlException3)
			{
				SqlExceptionError(sqlException3);
				// A SQL error in any of the three queries returns 0 after SqlExceptionError and
				// skips the queries that remain.
				return 0;
			}
			finally
			{
				// Closing here lets the next query open the same connection object again.
				connection.Close();
			}

			try
			{
				SqlCommand cmd4 = new SqlCommand();
				cmd4.Connection = connection;
				cmd4.CommandType = CommandType.Text;
				string strCmd4 = "";

				strCmd4 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

				if (creditBillID != "")
				{
					strCmd4 += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					cmd4.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					strCmd4 += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyFilter;
					cmd4.Parameters.AddWithValue("@Number", number);
					cmd4.Parameters.AddWithValue("@Currency", currency ?? "");
				}

				cmd4.CommandText = string.Format(strCmd4, Name);
				connection.Open();
				SqlDataReader sqlDataReader4 = cmd4.ExecuteReader();

				if (sqlDataReader4.HasRows)
				{
					while (sqlDataReader4.Read())
					{
						double tempAmount2 = System.Convert.ToDouble(sqlDataReader4["Price"].ToString()) * System.Convert.ToDouble(sqlDataReader4["Amount"].ToString());
						// Service posts are Price × Amount less Discount percent. For example,
						// price 100, amount 2 and discount 10 give 200 × 0.9 = 180 net.
						tempAmount = ((100 - System.Convert.ToDouble(sqlDataReader4["Discount"].ToString())) / 100) * tempAmount2;
						tempTotalWithoutVat += tempAmount;
						tempTotalVat += (((System.Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) + 100) / 100) * tempAmount);
						tempTotalAmount += ((System.Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * tempAmount) / 100);
						tempTotalCount++;
					}
				}
			}
			catch (SqlException sqlException4)
			{
				SqlExceptionError(sqlException4);
				return 0;
			}
			finally
			{
				connection.Close();
			}

			try
			{
				SqlCommand cmd5 = new SqlCommand();
				cmd5.Connection = connection;
				cmd5.CommandType = CommandType.Text;
				string strCmd5 = "";

				strCmd5 = "SELECT FeePost.Price,FeePost.VatPercent";

				if (creditBillID != "")
				{
					strCmd5 += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					cmd5.Parameters.AddWithValue("@CreditBillID", creditBillID);
				}
				else
				{
					strCmd5 += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyFilter;
					cmd5.Parameters.AddWithValue("@Number", number);
					cmd5.Parameters.AddWithValue("@Currency", currency ?? "");
				}

				cmd5.CommandText = string.Format(strCmd5, Name);
				connection.Open();
				SqlDataReader sqlDataReader5 = cmd5.ExecuteReader();

				if (sqlDataReader5.HasRows)
				{
					while (sqlDataReader5.Read())
					{
						// Fee posts have no amount or discount column, so the price itself is the
						// net amount.
						tempAmount = System.Convert.ToDouble(sqlDataReader5["Price"].ToString());
						tempTotalWithoutVat += tempAmount;
						tempTotalVat += (((System.Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) + 100) / 100) * tempAmount);
						tempTotalAmount += ((System.Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * tempAmount) / 100);
						tempTotalCount++;
					}
				}
			}
			catch (SqlException sqlException5)
			{
				SqlExceptionError(sqlException5);
				return 0;
			}
			finally
			{
				connection.Close();
			}

			// The three running sums cover agreement, service and fee posts together; type only
			// chooses which sum is returned.
			if (type == 1)
			{
				return tempTotalAmount;
			}
			else if (type == 2)
			{
				return tempTotalWithoutVat;
			}
			else if (type == 3)
			{
				return tempTotalVat;
			}
			else if (type == 4)
			{
				// The post count is returned as a double, because it shares the return type with
				// the amounts.
				return tempTotalCount;
			}
			else
			{
				return 0;
			}
		}

		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			// Passes an empty currency, so a lookup by number sums the posts of every currency.
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Rebuilds the currency array from the active rows of Currency. An array that already has
		/// entries is rebuilt only if some Currency row has a DateModified within the last eight
		/// hours; otherwise it is kept as it is. A null or empty array is rebuilt without that
		/// check.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlDataReader sqlDataReader;
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);

			int intRowCounter, currencyCount;

			if (currency != null)
			{
				if (currency.Length > 0)
				{
					try
					{
						SqlCommand cmd = new SqlCommand();
						cmd.Connection = connection;
						cmd.CommandType = CommandType.Text;
						string strCmd = "";
						// For example, at 14:00 the query looks for rows modified after 06:00 the
						// same day. Inactive rows are not filtered out, so a change to one of them
						// also triggers a rebuild.
						DateTime lastRuntime = DateTime.Now.AddHours(-8);
						strCmd = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(lastRuntime) + "' ";
						cmd.CommandText = string.Format(strCmd, Name);
						connection.Open();
						SqlDataReader sqlDataReader2 = cmd.ExecuteReader();
						if (sqlDataReader2.HasRows)
						{
							sqlDataReader2.Read();
						}
						else
						{
							// No recent change: the current array is kept and the count and reload
							// are skipped. The finally block still closes the connection.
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
						connection.Close();
					}
				}
			}

			try
			{
				SqlCommand cmd2 = new SqlCommand();
				cmd2.Connection = connection;
				cmd2.CommandType = CommandType.Text;
				string strCmd2 = "";

				strCmd2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

				cmd2.CommandText = string.Format(strCmd2, Name);
				connection.Open();
				SqlDataReader sqlDataReader2 = cmd2.ExecuteReader();

				if (sqlDataReader2.HasRows)
				{
					sqlDataReader2.Read();
					currencyCount = System.Convert.ToInt32(sqlDataReader2["COUNT"].ToString());
				}
				else
				{
					currencyCount = 0;
				}
			}
			catch (SqlException sqlException2)
			{
				// If the count fails, the method returns before the old array is replaced.
				SqlExceptionError(sqlException2);
				return;
			}
			finally
			{
				connection.Close();
			}

			try
			{
				currency = null;
			}
			catch (Exception ex)
			{

			}

			// Every element is created before reading, so entries beyond the rows actually read
			// keep the Currencies defaults instead of null.
			currency = new Currencies[currencyCount];

			for (int i = 0; i < currency.Length; i++)
			{
				currency[i] = new Currencies();
			}

			if (currency.Length > 0)
			{
				try
				{
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = connection;
					cmd.CommandType = CommandType.Text;
					string strCmd = "";

					strCmd = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

					cmd.CommandText = string.Format(strCmd, Name);
					connection.Open();
					sqlDataReader = cmd.ExecuteReader();
					intRowCounter = 0;

					if (sqlDataReader.HasRows)
					{
						// The index check stops reading if more active rows come back than were
						// counted a moment earlier, so the array is never overrun.
						while (sqlDataReader.Read() && intRowCounter < currency.Length)
						{
							currency[intRowCounter].International = sqlDataReader["International"].ToString();
							currency[intRowCounter].Name = sqlDataReader["Name"].ToString();
							currency[intRowCounter].Abbreviation = sqlDataReader["Abbreviation"].ToString();
							currency[intRowCounter].Suffix = System.Convert.ToBoolean(sqlDataReader["Suffix"].ToString());
							currency[intRowCounter].Decimals = System.Convert.ToInt16(sqlDataReader["Decimals"].ToString());
							currency[intRowCounter].Round = System.Convert.ToDouble(sqlDataReader["Round"].ToString());
							currency[intRowCounter].Divider = System.Convert.ToBoolean(sqlDataReader["Divider"].ToString());
							currency[intRowCounter].StringDivider = sqlDataReader["StringDivider"].ToString();
							currency[intRowCounter].UseInternational = System.Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());
							currency[intRowCounter].UseAbbreviation = System.Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
							currency[intRowCounter].Ignore = System.Convert.ToDouble(sqlDataReader["Ignore"].ToString());
							currency[intRowCounter].Redebit = System.Convert.ToDouble(sqlDataReader["Redebit"].ToString());
							currency[intRowCounter].RoundUp = System.Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
							currency[intRowCounter].RoundDown = System.Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
							currency[intRowCounter].Default = System.Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
							intRowCounter++;
						}
					}
				}
				catch (SqlException sqlException3)
				{
					SqlExceptionError(sqlException3);
					// An error here leaves the new array in place, with the elements not yet read
					// still at their defaults.
					return;
				}
				finally
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Loads numbering, price group, reminder and file folder settings from an active Settings
		/// row into the form's fields. When no active row exists it uses defaults instead. On a SQL
		/// error, fields not yet assigned keep their earlier values.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlDataReader sqlDataReader;
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;
				string strCmd = "";

				// TOP 1 has no ORDER BY, so if several rows are active the server decides which
				// one is read.
				strCmd = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

				cmd.CommandText = string.Format(strCmd, Name);
				connection.Open();
				sqlDataReader = cmd.ExecuteReader();

				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					this.minimumCustomerNumber = System.Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
					this.increamentCustomerNumber = System.Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
					this.generateCustomerNumber = System.Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
					this.minimumTicketNumber = System.Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
					this.increamentTicketNumber = System.Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());

					if (this.priceGroup != null)
					{
						try
						{
							this.priceGroup = null;
						}
						catch (Exception exception1)
						{

						}
					}

					// The array is replaced by five new PriceGroup objects, one for each
					// PriceGroupName column.
					this.priceGroup = new PriceGroup[5];

					for (int i = 0; i < this.priceGroup.Length; i++)
					{
						this.priceGroup[i] = new PriceGroup();
					}

					this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
					this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
					this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
					this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
					this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();

					if (this.priceGroup[0].Name.Trim().Equals(""))
					{
						// A blank first name falls back to "1", so price group 1 always has a
						// name; groups 2 to 5 may stay empty.
						this.priceGroup[0].Name = "1";
					}

					this.minimumOrderNumber = System.Convert.ToInt64(sqlDataReader["OrderNumberMin"].ToString());
					this.increamentOrderNumber = System.Convert.ToInt32(sqlDataReader["OrderNumberIncrement"].ToString());
					this.separateOrderNumber = System.Convert.ToBoolean(sqlDataReader["OrderNumberUseSeparate"].ToString());
					this.minimumAgreementNumber = System.Convert.ToInt64(sqlDataReader["OrderAgreementNumberMin"].ToString());
					this.increamentAgreementNumber = System.Convert.ToInt32(sqlDataReader["OrderAgreementNumberIncrement"].ToString());
					this.minimumFeeNumber = System.Convert.ToInt64(sqlDataReader["OrderFeeNumberMin"].ToString());
					this.increamentFeeNumber = System.Convert.ToInt32(sqlDataReader["OrderFeeNumberIncrement"].ToString());
					this.minimumBillNumber = System.Convert.ToInt64(sqlDataReader["BillNumberMin"].ToString());
					this.increamentBillNumber = System.Convert.ToInt32(sqlDataReader["BillNumberIncrement"].ToString());
					this.minimumCreditBillNumber = System.Convert.ToInt64(sqlDataReader["CreditBillNumberMin"].ToString());
					this.increamentCreditBillNumber = System.Convert.ToInt32(sqlDataReader["CreditBillNumberIncrement"].ToString());
					this.maxBillRemind = (short)System.Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
					this.feeBillRemind = (short)System.Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
					this.maxOneBillRemind = System.Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
					this.boolRebillRees = System.Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
					this.boolUpdateFeeDescription = System.Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());

					if (this.strUpdateFeeDescription == null)
					{
						this.strUpdateFeeDescription = "";
					}

					this.strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();
					this.noteFileOption = System.Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
					this.noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();
					this.customerFileOption = System.Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
					this.customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
				}
				else
				{
					// No active Settings row: every minimum and increment becomes 1.
					// NoteFileOption, NoteFileFolder, CustomerFileOption and CustomerFileFolder
					// are not set in this branch and keep their earlier values.
					this.minimumCustomerNumber = 1;
					this.increamentCustomerNumber = 1;
					this.generateCustomerNumber = false;
					this.minimumTicketNumber = 1;
					this.increamentTicketNumber = 1;

					if (this.priceGroup != null)
					{
						try
						{
							this.priceGroup = null;
						}
						catch (Exception exception2)
						{

						}
					}

					this.priceGroup = new PriceGroup[5];

					for (int i = 0; i < this.priceGroup.Length; i++)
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
					// In this default set, separateOrderNumber is the only flag that is true.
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

					if (this.strUpdateFeeDescription == null)
					{
						this.strUpdateFeeDescription = "";
					}

					this.strUpdateFeeDescription = "";
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Counts the rows of table that match conditions by counting the column table + "ID". For
		/// example, "Bill" with "Active = 'True'" runs SELECT COUNT (Bill.BillID) AS 'COUNT' FROM
		/// Bill WHERE Active = 'True'. Both arguments go straight into the SQL text, so conditions
		/// must be a non-empty SQL condition. The result is -1 on a SQL error.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			SqlDataReader sqlDataReader;
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);
			long rows = -1;

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;
				string strCmd = "";

				strCmd = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

				cmd.CommandText = string.Format(strCmd, Name);
				connection.Open();
				sqlDataReader = cmd.ExecuteReader();

				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// The count is read through Int32 and then widened to long.
					rows = System.Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return -1;
			}
			finally
			{
				connection.Close();
			}
			return rows;
		}

		/// <summary>
		/// Copies the first active AgreementPost that searchString matches into a new active
		/// AgreementPost row on newBillID. The new row gets a fresh post number, the current time
		/// as its created and modified stamp, and the logged-in user as creator and modifier.
		/// searchString is appended straight after the Active condition, so it must start with a
		/// connector such as " AND ...". If no row matches, nothing is inserted.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlDataReader sqlDataReader;
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);
			string orderAgreementID = "", templateAgreementID = "", agreementAmount = "", agreementPrice = "", agreementDiscount = "", agreementVatText = "", agreementVatPercent = "", agreementLength = "";
			string agreementBillIntervall = "", agreementBillIntervallDays = "", agreementDescription = "", agreementStartDate = "", agreementBillDate = "";

			// The post number is fetched before the read, so it is requested even when no row is
			// found and nothing is inserted.
			string tempPostNumber = this.GetNewPostNumber();

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;
				string strCmd = "";

				strCmd = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

				cmd.CommandText = string.Format(strCmd, Name);
				connection.Open();
				sqlDataReader = cmd.ExecuteReader();

				if (sqlDataReader.HasRows)
				{
					// Only the first matching row is copied; any further matches are ignored.
					sqlDataReader.Read();
					orderAgreementID = sqlDataReader["OrderAgreementID"].ToString();
					templateAgreementID = sqlDataReader["TemplateAgreementID"].ToString();
					agreementAmount = sqlDataReader["Amount"].ToString();
					agreementPrice = sqlDataReader["Price"].ToString();
					agreementDiscount = sqlDataReader["Discount"].ToString();
					agreementVatText = sqlDataReader["VatText"].ToString();
					agreementVatPercent = sqlDataReader["VatPercent"].ToString();
					agreementLength = sqlDataReader["Length"].ToString();
					agreementBillIntervall = sqlDataReader["BillIntervall"].ToString();
					agreementBillIntervallDays = sqlDataReader["BillIntervallDays"].ToString();
					agreementDescription = sqlDataReader["Description"].ToString();
					agreementStartDate = sqlDataReader["StartDate"].ToString();
					agreementBillDate = sqlDataReader["BillDate"].ToString();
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
				connection.Close();
			}

			// One timestamp is used for both DateCreated and DateModified, so the two values match
			// exactly.
			DateTime dateNow = DateTime.Now;

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;
				string strCmd = "";
				strCmd = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
				cmd.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				cmd.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				cmd.Parameters.AddWithValue("@Number", tempPostNumber ?? "");
				// The values come from ToString in the current culture; replacing the comma with a
				// dot turns "12,5" into "12.5" before it is passed on.
				cmd.Parameters.AddWithValue("@Amount", agreementAmount.Replace(",", "."));
				cmd.Parameters.AddWithValue("@Price", agreementPrice.Replace(",", "."));
				cmd.Parameters.AddWithValue("@Discount", agreementDiscount.Replace(",", "."));
				cmd.Parameters.AddWithValue("@VatText", agreementVatText);
				cmd.Parameters.AddWithValue("@VatPercent", agreementVatPercent.Replace(",", "."));
				cmd.Parameters.AddWithValue("@Length", agreementLength.Replace(",", "."));
				cmd.Parameters.AddWithValue("@BillIntervall", agreementBillIntervall.Replace(",", "."));
				cmd.Parameters.AddWithValue("@BillIntervallDays", agreementBillIntervallDays.Replace(",", "."));
				cmd.Parameters.AddWithValue("@Description", agreementDescription);
				cmd.Parameters.AddWithValue("@StartDate", agreementStartDate);
				cmd.Parameters.AddWithValue("@BillDate", agreementBillDate);
				cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
				// A null user name is stored as an empty string.
				cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.CommandText = string.Format(strCmd, Name);
				connection.Open();
				// Executing the command is what performs the INSERT.
				SqlDataReader sqlDataReader2 = cmd.ExecuteReader();
			}
			catch (SqlException sqlException)
			{
				// An insert error goes to SqlExceptionError, and the method then returns normally.
				SqlExceptionError(sqlException);
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Does the same as CopyAgreementPostToBill, but for ServicePost rows, which have no
		/// length, billing interval or start date columns to copy.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlDataReader sqlDataReader;
			SqlConnection connection = new SqlConnection();
			connection = this.ConnectToDatabase(this.databaseConnection2);
			string orderServiceID = "", templateServiceID = "", serviceAmount = "", servicePrice = "", serviceDiscount = "", serviceVatText = "", serviceVatPercent = "";
			string serviceDescription = "", serviceBillDate = "";
			string tempPostNumber = this.GetNewPostNumber();

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;
				string strCmd = "";

				strCmd = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

				cmd.CommandText = string.Format(strCmd, Name);
				connection.Open();
				sqlDataReader = cmd.ExecuteReader();

				if (sqlDataReader.HasRows)
				{
					// Only the first matching service post is copied.
					sqlDataReader.Read();
					orderServiceID = sqlDataReader["OrderServiceID"].ToString();
					templateServiceID = sqlDataReader["TemplateServiceID"].ToString();
					serviceAmount = sqlDataReader["Amount"].ToString();
					servicePrice = sqlDataReader["Price"].ToString();
					serviceDiscount = sqlDataReader["Discount"].ToString();
					serviceVatText = sqlDataReader["VatText"].ToString();
					serviceVatPercent = sqlDataReader["VatPercent"].ToString();
					serviceDescription = sqlDataReader["Description"].ToString();
					serviceBillDate = sqlDataReader["BillDate"].ToString();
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
				connection.Close();
			}

			DateTime dateNow = DateTime.Now;

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;
				string strCmd = "";
				strCmd = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
				cmd.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				cmd.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				cmd.Parameters.AddWithValue("@Number", tempPostNumber ?? "");
				// The same comma-to-dot step as for agreement posts, so "2,5" is passed as "2.5".
				cmd.Parameters.AddWithValue("@Amount", serviceAmount.Replace(",", "."));
				cmd.Parameters.AddWithValue("@Price", servicePrice.Replace(",", "."));
				cmd.Parameters.AddWithValue("@Discount", serviceDiscount.Replace(",", "."));
				cmd.Parameters.AddWithValue("@VatText", serviceVatText);
				cmd.Parameters.AddWithValue("@VatPercent", serviceVatPercent.Replace(",", "."));
				cmd.Parameters.AddWithValue("@Description", serviceDescription);
				cmd.Parameters.AddWithValue("@BillDate", serviceBillDate);
				cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
				cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

				cmd.CommandText = string.Format(strCmd, Name);
				connection.Open();
				SqlDataReader sqlDataReader2 = cmd.ExecuteReader();
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
			}
			finally
			{
				connection.Close();
			}
		}
	}
}
