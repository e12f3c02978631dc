/*
 * Reads and writes billing data for the import form through SQL commands on databaseConnection2,
 * with each step opening the connection, running one query and closing it in a finally block.
 * GetCreditBillAmount adds up the agreement, service and fee posts tied to a credit bill and
 * returns one of four totals. UpdateCurrenciesFromDatabase and LoadDatabaseSettings fill the
 * form's shared currency array and numbering and reminder fields from the Currency and Settings
 * tables. CountRowsInTable counts rows that match a condition. The two Copy methods duplicate one
 * existing agreement or service post as a new row attached to another bill. SQL errors go to
 * SqlExceptionError, and each method then returns early with its fallback value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Ekonomi
{
	public partial class ImportFromFile : Form
	{
		#region Récupération des informations d'un avoir.

		/// <summary>
		/// Sums every active agreement, service and fee post linked to one credit bill, in three
		/// queries that share the running totals. The type argument picks the result: 1 gives the
		/// VAT part, 2 the net sum, 3 the sum including VAT and 4 the number of posts counted. Any
		/// other type gives 0. The bill is found by creditBillID when that is given, and otherwise
		/// by its bill number, optionally narrowed to one currency.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// Without an ID or a number there is nothing to look up, so no query is run.
			if (creditBillID.Trim() == "" && number.Trim() == "")
				return 0;

			SqlConnection DBConnection = new SqlConnection();
			DBConnection = ConnectToDatabase(databaseConnection2);

			// These totals carry over from one query to the next, so the three post kinds end up
			// in a single result.
			double totalPost = 0;
			double lPrice = 0;
			double totalNotVat = 0;
			double totalVat = 0;
			double totalFeeRebill = 0;

			// The currency value is kept here because the next line reuses the currency parameter
			// to hold the SQL filter text, and the value itself is passed separately as @Currency.
			string currencyValue = currency ?? "";
			if (currency != "")
				currency = " AND CreditBill.Currency = @Currency";

			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
				DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				DBCommandText = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// A non-empty ID joins straight on CreditBillID. Otherwise the join goes through
				// CreditBill by BillNumber and adds the currency filter when one was given. All
				// three queries use this same choice.
				if (creditBillID != "")
					DBCommandText += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
				else
					DBCommandText += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
				
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				// All three parameters are always added, even when the chosen query text uses only
				// some of them.
				DBCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				DBCommand.Parameters.AddWithValue("@Number", number);
				DBCommand.Parameters.AddWithValue("@Currency", currencyValue);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					while (DBReader.Read())
					{
						short billInterVallDays = System.Convert.ToInt16(DBReader["BillIntervallDays"].ToString());
						// The line price of an agreement post comes from CalculateAgreementPrice,
						// using price, amount, discount and the billing interval values.
						lPrice = CalculateAgreementPrice(
							System.Convert.ToDouble(DBReader["Price"].ToString()),
							System.Convert.ToDouble(DBReader["Amount"].ToString()),
							System.Convert.ToDouble(DBReader["Discount"].ToString()),
							System.Convert.ToDouble(DBReader["BillIntervall"].ToString()),
							System.Convert.ToDouble(DBReader["BillIntervallDays"].ToString()));
						totalPost += lPrice;
						// Gross adds the VAT percent on top of the line price. With lPrice 100 and
						// VatPercent 25 this adds (25 + 100) / 100 * 100 = 125.
						totalVat += (System.Convert.ToDouble(DBReader["VatPercent"].ToString()) + 100) / 100 * lPrice;
						// This adds only the VAT share: with the same numbers, 25 * 100 / 100 =
						// 25. Type 1 returns this sum.
						totalNotVat += (System.Convert.ToDouble(DBReader["VatPercent"].ToString()) * lPrice / 100);

						// Counts one per post row across all three post kinds, and type 4 returns
						// this count.
						totalFeeRebill += 1;
					}
				}
			}
			catch (SqlException SQLexc)
			{
				// A failure in any of the three queries makes the whole method return 0, even if
				// earlier queries had already added to the totals.
				SqlExceptionError(SQLexc);
				return 0;
			}
			finally
			{
				DBConnection.Close();
			}

			// Service posts have no interval values, so their line price is worked out inline
			// below.
			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				DBCommandText = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "")
					DBCommandText += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
				else
					DBCommandText += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;

				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				DBCommand.Parameters.AddWithValue("@Number", number);
				DBCommand.Parameters.AddWithValue("@Currency", currencyValue);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					while (DBReader.Read())
					{
						// Price 50 and Amount 3 give 150 before any discount.
						lPrice = System.Convert.ToDouble(DBReader["Price"].ToString()) * System.Convert.ToDouble(DBReader["Amount"].ToString());
						// Discount is a percentage taken off the line: with Discount 10, (100 -
						// 10) / 100 * 150 = 135.
						lPrice = (100 - System.Convert.ToDouble(DBReader["Discount"].ToString())) / 100 * lPrice;
						totalPost += lPrice;
						totalVat += (System.Convert.ToDouble(DBReader["VatPercent"].ToString()) + 100) / 100 * lPrice;
						totalNotVat += (System.Convert.ToDouble(DBReader["VatPercent"].ToString()) * lPrice / 100);
						totalFeeRebill += 1;
					}
				}
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return 0;
			}
			finally
			{
				DBConnection.Close();
			}

			// Fee posts carry only a price and a VAT percent, and that price is used as the line
			// price without any change.
			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				DBCommandText = @"SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "")
					DBCommandText += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
				else
					DBCommandText += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;

				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				DBCommand.Parameters.AddWithValue("@Number", number);
				DBCommand.Parameters.AddWithValue("@Currency", currencyValue);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					while (DBReader.Read())
					{
						lPrice = System.Convert.ToDouble(DBReader["Price"].ToString());
						totalPost += lPrice;
						totalVat += (System.Convert.ToDouble(DBReader["VatPercent"].ToString()) + 100) / 100 * lPrice;
						totalNotVat += (System.Convert.ToDouble(DBReader["VatPercent"].ToString()) * lPrice / 100);
						totalFeeRebill += 1;
					}
				}
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return 0;
			}
			finally
			{
				DBConnection.Close();
			}

			// Types 1 to 4 map onto the four totals built above.
			if (type == 1)
				return totalNotVat;
			else if (type == 2)
				return totalPost;
			else if (type == 3)
				return totalVat;
			else if (type == 4)
				return totalFeeRebill;

			return 0;
		}

		/// <summary>
		/// Overload that does not filter by currency: it passes an empty currency, so no currency
		/// condition is added.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

		#endregion

		#region Uppdatera valutaparametrarna med informaion från databasen.

		/// <summary>
		/// Reloads the shared currency array from the active rows in the Currency table. When the
		/// array is already filled, the method first checks whether any currency row has changed in
		/// the last eight hours, and it keeps the loaded array when none has.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			SqlConnection DBConnection = new SqlConnection();
			DBConnection = ConnectToDatabase(databaseConnection2);

			// An array that is null or empty skips the freshness check, so it is always reloaded.
			if (currency != null)
			{
				if (currency.Length > 0)
				{
					try
					{
						SqlCommand DBCommand = new SqlCommand();
                        DBCommand.Connection = DBConnection;
                        DBCommand.CommandType = CommandType.Text;
						string DBCommandText = "";
						DateTime modifiedTime = System.DateTime.Now;
						// The cut-off is the current local time minus eight hours, turned into SQL
						// text by ConvertToSqlDateTime and placed into the query.
						modifiedTime = modifiedTime.AddHours(-8.0);

						DBCommandText = @"SELECT TOP 1  CurrencyID FROM Currency " +
										"WHERE  DateModified > '" + ConvertToSqlDateTime(modifiedTime) + "' ";
						DBCommand.CommandText = string.Format(DBCommandText, this.Name);
						DBConnection.Open();
						SqlDataReader DBReader = DBCommand.ExecuteReader();

						int rowNumber = 0;
						// Any row found means a currency has changed recently. Control then falls
						// through to the full reload below.
						if (DBReader.HasRows)
						{
							DBReader.Read();
						}
						else
						{
							// With no recent change, the method returns here and the loaded array
							// is left as it is.
							DBConnection.Close();
							return;
						}
                    }
					catch (SqlException SQLexc)
					{
						SqlExceptionError(SQLexc);
						return;
					}
					finally
					{
						DBConnection.Close();
					}
				}
			}

			// The active count sets the array size, so the count has to be read before the array
			// is allocated.
			int currencyCount = 0;
			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				DBCommandText = @"SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					DBReader.Read();
					currencyCount = System.Convert.ToInt32(DBReader["COUNT"].ToString());
				}
				else
					currencyCount = 0;
            }
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return;
			}
			finally
			{
				DBConnection.Close();
			}

			try { currency = null; }
			catch (Exception) { }
			// Each slot gets a fresh Currencies object, so slots that receive no row still hold
			// default values rather than null.
			currency = new Currencies[currencyCount];
			for (int i = 0; i < currency.Length; ++i)
				currency[i] = new Currencies();

			// With no active currencies the array stays at length zero and the select is skipped.
			if (currency.Length > 0)
			{
				try
				{
					SqlCommand DBCommand = new SqlCommand();
                    DBCommand.Connection = DBConnection;
                    DBCommand.CommandType = CommandType.Text;
					string DBCommandText = "";

					DBCommandText = @"SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit " +
									"FROM Currency " +
									"WHERE  Active = 'True'";
					DBCommand.CommandText = string.Format(DBCommandText, this.Name);
					DBConnection.Open();
					SqlDataReader DBReader = DBCommand.ExecuteReader();

					int rowNumber = 0;
					if (DBReader.HasRows)
					{
						// Filling stops at the array length. If more active rows exist now than
						// were counted a moment ago, the extra rows are ignored.
						while (DBReader.Read() && rowNumber < currency.Length)
						{
							currency[rowNumber].International = DBReader["International"].ToString();
							currency[rowNumber].Name = DBReader["Name"].ToString();
							currency[rowNumber].Abbreviation = DBReader["Abbreviation"].ToString();
							// Boolean and numeric columns are converted from their string form, so
							// a value that does not parse throws a conversion exception. That
							// exception is not caught here.
							currency[rowNumber].Suffix = System.Convert.ToBoolean(DBReader["Suffix"].ToString());
							currency[rowNumber].Decimals = System.Convert.ToInt16(DBReader["Decimals"].ToString());
							currency[rowNumber].Round = System.Convert.ToDouble(DBReader["Round"].ToString());
							currency[rowNumber].Divider = System.Convert.ToBoolean(DBReader["Divider"].ToString());
							currency[rowNumber].StringDivider = DBReader["StringDivider"].ToString();
							currency[rowNumber].UseInternational = System.Convert.ToBoolean(DBReader["UseInternational"].ToString());
							currency[rowNumber].UseAbbreviation = System.Convert.ToBoolean(DBReader["UseAbbreviation"].ToString());
							currency[rowNumber].Ignore = System.Convert.ToDouble(DBReader["Ignore"].ToString());
							currency[rowNumber].Redebit = System.Convert.ToDouble(DBReader["Redebit"].ToString());
							currency[rowNumber].RoundUp = System.Convert.ToBoolean(DBReader["RoundUp"].ToString());
							currency[rowNumber].RoundDown = System.Convert.ToBoolean(DBReader["RoundDown"].ToString());
							currency[rowNumber].Default = System.Convert.ToBoolean(DBReader["DefaultCurrency"].ToString());
							++rowNumber;
						}
					}
                }
				catch (SqlException SQLexc)
				{
					SqlExceptionError(SQLexc);
					return;
				}
				finally
				{
					DBConnection.Close();
				}
			}
		}
		#endregion

		#region Uppdatera databasinställningar med databasinformation.

		/// <summary>
		/// Loads numbering, price group, reminder and file folder settings from the first active
		/// Settings row into form fields. When no such row exists, it sets fixed defaults instead.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			SqlConnection DBConnection = new SqlConnection();
			DBConnection = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				// TOP 1 with no ORDER BY means that if several rows are active, the row used is
				// whichever one the server returns first.
				DBCommandText = @"SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					DBReader.Read();
					minimumCustomerNumber = System.Convert.ToInt64(DBReader["CustomerNumberMin"].ToString());
					increamentCustomerNumber = System.Convert.ToInt32(DBReader["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = System.Convert.ToBoolean(DBReader["CustomerNumberGenerate"].ToString());
					minimumTicketNumber = System.Convert.ToInt64(DBReader["TicketNumberMin"].ToString());
					increamentTicketNumber = System.Convert.ToInt32(DBReader["TicketNumberIncrement"].ToString());
                    // Price groups are always rebuilt as five new entries, one for each
                    // PriceGroupNameN column.
                    if (priceGroup != null)
					{
						try { priceGroup = null; }
						catch (Exception) { }
					}
                    priceGroup = new PriceGroup[5];
					for (int i = 0; i < priceGroup.Length; ++i)
						priceGroup[i] = new PriceGroup();

					priceGroup[0].Name = DBReader["PriceGroupName1"].ToString();
					priceGroup[1].Name = DBReader["PriceGroupName2"].ToString();
					priceGroup[2].Name = DBReader["PriceGroupName3"].ToString();
					priceGroup[3].Name = DBReader["PriceGroupName4"].ToString();
					priceGroup[4].Name = DBReader["PriceGroupName5"].ToString();
                    // The first price group always needs a name, so a blank one becomes "1", which
                    // matches the default used when no settings row exists.
                    if (priceGroup[0].Name.Trim() == "")
						priceGroup[0].Name = "1";

					minimumOrderNumber = System.Convert.ToInt64(DBReader["OrderNumberMin"].ToString());
					increamentOrderNumber = System.Convert.ToInt32(DBReader["OrderNumberIncrement"].ToString());
					separateOrderNumber = System.Convert.ToBoolean(DBReader["OrderNumberUseSeparate"].ToString());
					minimumAgreementNumber = System.Convert.ToInt64(DBReader["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = System.Convert.ToInt32(DBReader["OrderAgreementNumberIncrement"].ToString());

					minimumFeeNumber = System.Convert.ToInt64(DBReader["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = System.Convert.ToInt32(DBReader["OrderFeeNumberIncrement"].ToString());

					minimumBillNumber = System.Convert.ToInt64(DBReader["BillNumberMin"].ToString());
					increamentBillNumber = System.Convert.ToInt32(DBReader["BillNumberIncrement"].ToString());
					minimumCreditBillNumber = System.Convert.ToInt64(DBReader["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = System.Convert.ToInt32(DBReader["CreditBillNumberIncrement"].ToString());

					// These are read as Int32 and then cast to short. A value outside the short
					// range wraps around instead of raising an error.
					maxBillRemind = (short)System.Convert.ToInt32(DBReader["BillRemindMax"].ToString());
					feeBillRemind = (short)System.Convert.ToInt32(DBReader["BillRemindFee"].ToString());
					maxOneBillRemind = System.Convert.ToBoolean(DBReader["BillRemindMaxOneFee"].ToString());
					boolRebillRees = System.Convert.ToBoolean(DBReader["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = System.Convert.ToBoolean(DBReader["BillRemindUpdate"].ToString());

					if (strUpdateFeeDescription == null)
						strUpdateFeeDescription = "";
					// The null check above has no effect on the result, because this line always
					// replaces the value with the column text.
					strUpdateFeeDescription = DBReader["BillRemindUpdateDescription"].ToString();

					noteFileOption = System.Convert.ToInt16(DBReader["NoteFileOption"].ToString());
					noteFileFolder = DBReader["NoteFileFolder"].ToString();

					customerFileOption = System.Convert.ToInt16(DBReader["CustomerFileOption"].ToString());
					customerFileFolder = DBReader["CustomerFileFolder"].ToString();

				}
				else
				{
					// Fallback when no active settings row exists: every counter starts at 1 and
					// steps by 1.
					minimumCustomerNumber = 1;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					minimumTicketNumber = 1;
					increamentTicketNumber = 1;

					if (priceGroup != null)
					{
						try { priceGroup = null; }
						catch (Exception) { }
					}
					priceGroup = new PriceGroup[5];
					for (int i = 0; i < priceGroup.Length; ++i)
						priceGroup[i] = new PriceGroup();

					priceGroup[0].Name = "1";
					priceGroup[1].Name = "";
					priceGroup[2].Name = "";
					priceGroup[3].Name = "";
					priceGroup[4].Name = "";

					minimumOrderNumber = 1;
					increamentOrderNumber = 1;
					// In this fallback, separate order numbering is on, while every reminder
					// option below is off.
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
						strUpdateFeeDescription = "";
					strUpdateFeeDescription = "";
				}
            }
			catch (SqlException SQLexc)
			{
				// After a SQL error, any fields already assigned in this call keep their new
				// values, and all the others keep their old ones.
				SqlExceptionError(SQLexc);
				return;
			}
			finally
			{
				DBConnection.Close();
			}
		}
		#endregion

		#region Räkna antalet rader i tabellen för angiven kolumn med angivna villkor.

		/// <summary>
		/// Counts rows in the named table that match the conditions text, which is placed after
		/// WHERE as it stands. The table must have a key column named after it: table "Bill" counts
		/// Bill.BillID.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			// -1 marks a failed query or a missing result row, so callers can tell that apart from
			// a real count of zero.
			long count = -1;
			SqlConnection DBConnection = new SqlConnection();
			DBConnection = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				DBCommandText = @"SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					DBReader.Read();
					// The count is read through ToInt32 and then widened to long, so a count above
					// the Int32 range cannot be read here.
					count = System.Convert.ToInt32(DBReader["COUNT"].ToString());
                }
            }
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return -1;
			}
			finally
			{
				DBConnection.Close();
			}

			return count;
        }
		#endregion

		#region Kopiera avtalspost till fakturapost.

		/// <summary>
		/// Copies the first active agreement post that matches searchString into a new active
		/// AgreementPost row with newBillID, a new post number and the current user and time.
		/// searchString is appended straight after the Active condition, so it must begin with its
		/// own connector, such as " AND ...".
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			SqlConnection DBConnection = new SqlConnection();
			DBConnection = ConnectToDatabase(databaseConnection2);

			string copyOrderAgreementID = "";
			string copyTemplateAgreementID = "";
			string copyAmount = "";
			string copyPrice = "";
			string copyDiscount = "";
			string copyVatText = "";
			string copyVatPercent = "";
			string copyLength = "";
			string copyBillIntervall = "";
			string copyBillIntervallDays = "";
			string copyDescription = "";
			string copyStartDate = "";
			string copyBillDate = "";
			// The new post number is fetched before the source row is looked up, so
			// GetNewPostNumber runs even when nothing turns out to be copied.
			string number = GetNewPostNumber();

			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				// Only the first row read is copied, even if searchString matches several posts.
				DBCommandText = @"SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					// All values are kept as the reader's string forms and passed back as
					// parameters, so the copy keeps the source text apart from the decimal
					// separator change below.
					DBReader.Read();
					copyOrderAgreementID = DBReader["OrderAgreementID"].ToString();
					copyTemplateAgreementID = DBReader["TemplateAgreementID"].ToString();
					copyAmount = DBReader["Amount"].ToString();
					copyPrice = DBReader["Price"].ToString();
					copyDiscount = DBReader["Discount"].ToString();
					copyVatText = DBReader["VatText"].ToString();
					copyVatPercent = DBReader["VatPercent"].ToString();
					copyLength = DBReader["Length"].ToString();
					copyBillIntervall = DBReader["BillIntervall"].ToString();
					copyBillIntervallDays = DBReader["BillIntervallDays"].ToString();
					copyDescription = DBReader["Description"].ToString();
					copyStartDate = DBReader["StartDate"].ToString();
					copyBillDate = DBReader["BillDate"].ToString();
                }
				else
					return;
            }
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return;
			}
			finally
			{
				DBConnection.Close();
			}

			// Created and modified get the same timestamp, taken once after the source row has
			// been read.
			DateTime currentUtilityDate = System.DateTime.Now;

			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				DBCommandText = "INSERT INTO [AgreementPost] " +
								"([Active], " +
								"[BillID], " +
								"[OrderAgreementID], " +
								"[TemplateAgreementID], " +
								"[Number], " +
								"[Amount], " +
								"[Price], " +
								"[Discount], " +
								"[VatText], " +
								"[VatPercent], " +
								"[Length], " +
								"[BillIntervall], " +
								"[BillIntervallDays], " +
								"[Description], " +
								"[StartDate], " +
								"[BillDate], " +
								"[DateCreated], " +
								"[DateModified], " +
								"[UserCreated], " +
								"[UserModified]) " +
					"VALUES(" +
						"'True', " +
						"@BillID, " +
						"@OrderAgreementID, " +
						"@TemplateAgreementID, " +
						"@Number, " +
						"@Amount, " +
						"@Price, " +
						"@Discount, " +
						"@VatText, " +
						"@VatPercent, " +
						"@Length, " +
						"@BillIntervall, " +
						"@BillIntervallDays, " +
						"@Description, " +
						"@StartDate, " +
						"@BillDate, " +
						"@DateCreated, " +
						"@DateModified, " +
						"@UserCreated, " +
						"@UserModified)";
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				// A null bill ID or post number is stored as an empty string rather than as a
				// missing value.
				DBCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				DBCommand.Parameters.AddWithValue("@OrderAgreementID", copyOrderAgreementID);
				DBCommand.Parameters.AddWithValue("@TemplateAgreementID", copyTemplateAgreementID);
				DBCommand.Parameters.AddWithValue("@Number", number ?? "");
				// Numbers read as strings can use a comma as the decimal separator under the
				// current culture. Swapping it for a dot sends "12,5" as "12.5".
				DBCommand.Parameters.AddWithValue("@Amount", copyAmount.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@Price", copyPrice.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@Discount", copyDiscount.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@VatText", copyVatText);
				DBCommand.Parameters.AddWithValue("@VatPercent", copyVatPercent.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@Length", copyLength.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@BillIntervall", copyBillIntervall.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@BillIntervallDays", copyBillIntervallDays.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@Description", copyDescription);
				DBCommand.Parameters.AddWithValue("@StartDate", copyStartDate);
				DBCommand.Parameters.AddWithValue("@BillDate", copyBillDate);
				DBCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentUtilityDate) ?? "");
				DBCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentUtilityDate) ?? "");
				DBCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				DBCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				DBConnection.Open();
				// The insert is run through ExecuteReader, and the reader it returns is not used.
				SqlDataReader DBReader = DBCommand.ExecuteReader();
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return;
			}
			finally
			{
				DBConnection.Close();
			}
		}
		#endregion

		#region Kopiera serviepost till fakturapost.

		/// <summary>
		/// Same copy as CopyAgreementPostToBill, but for service posts, which have no length,
		/// interval or start date columns. Only the first matching active row is copied, under
		/// newBillID with a new post number.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			SqlConnection DBConnection = new SqlConnection();
			DBConnection = ConnectToDatabase(databaseConnection2);

			string copyOrderServiceID = "";
			string copyTemplateServiceID = "";
			string copyAmount = "";
			string copyPrice = "";
			string copyDiscount = "";
			string copyVatText = "";
			string copyVatPercent = "";
			string copyDescription = "";
			string copyBillDate = "";
			// As with agreement posts, the number is fetched before the lookup, so this runs even
			// when no source row is found.
			string number = GetNewPostNumber();

			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				// searchString must begin with its own connector, such as " AND ...", because it
				// is appended directly after the Active condition.
				DBCommandText = @"SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBConnection.Open();
				SqlDataReader DBReader = DBCommand.ExecuteReader();

				if (DBReader.HasRows)
				{
					DBReader.Read();
					copyOrderServiceID = DBReader["OrderServiceID"].ToString();
					copyTemplateServiceID = DBReader["TemplateServiceID"].ToString();
					copyAmount = DBReader["Amount"].ToString();
					copyPrice = DBReader["Price"].ToString();
					copyDiscount = DBReader["Discount"].ToString();
					copyVatText = DBReader["VatText"].ToString();
					copyVatPercent = DBReader["VatPercent"].ToString();
					copyDescription = DBReader["Description"].ToString();
					copyBillDate = DBReader["BillDate"].ToString();
                }
				else
					return;
            }
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return;
			}
			finally
			{
				DBConnection.Close();
			}

			// One timestamp is shared by the created and modified columns of the new row.
			DateTime currentUtilityDate = System.DateTime.Now;

			try
			{
				SqlCommand DBCommand = new SqlCommand();
                DBCommand.Connection = DBConnection;
                DBCommand.CommandType = CommandType.Text;
				string DBCommandText = "";

				DBCommandText = "INSERT INTO [ServicePost] " +
								"([Active], " +
								"[BillID], " +
								"[OrderServiceID], " +
								"[TemplateServiceID], " +
								"[Number], " +
								"[Amount], " +
								"[Price], " +
								"[Discount], " +
								"[VatText], " +
								"[VatPercent], " +
								"[Description], " +
								"[BillDate], " +
								"[DateCreated], " +
								"[DateModified], " +
								"[UserCreated], " +
								"[UserModified]) " +
					"VALUES(" +
						"'True', " +
						"@BillID, " +
						"@OrderServiceID, " +
						"@TemplateServiceID, " +
						"@Number, " +
						"@Amount, " +
						"@Price, " +
						"@Discount, " +
						"@VatText, " +
						"@VatPercent, " +
						"@Description, " +
						"@BillDate, " +
						"@DateCreated, " +
						"@DateModified, " +
						"@UserCreated, " +
						"@UserModified)";
				DBCommand.CommandText = string.Format(DBCommandText, this.Name);
				DBCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				DBCommand.Parameters.AddWithValue("@OrderServiceID", copyOrderServiceID);
				DBCommand.Parameters.AddWithValue("@TemplateServiceID", copyTemplateServiceID);
				DBCommand.Parameters.AddWithValue("@Number", number ?? "");
				// Decimal commas are swapped for dots, in the same way as the agreement post copy.
				DBCommand.Parameters.AddWithValue("@Amount", copyAmount.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@Price", copyPrice.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@Discount", copyDiscount.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@VatText", copyVatText);
				DBCommand.Parameters.AddWithValue("@VatPercent", copyVatPercent.Replace(",", "."));
				DBCommand.Parameters.AddWithValue("@Description", copyDescription);
				DBCommand.Parameters.AddWithValue("@BillDate", copyBillDate);
				DBCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentUtilityDate) ?? "");
				DBCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentUtilityDate) ?? "");
				DBCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				DBCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				DBConnection.Open();
				// An insert error goes to SqlExceptionError and the method returns without any row
				// being added. The connection is closed in either case.
				SqlDataReader DBReader = DBCommand.ExecuteReader();
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return;
			}
			finally
			{
				DBConnection.Close();
			}
		}
		#endregion
	}
}
