/*
 * Reads and writes billing data for the ticket search form. Each method uses one SqlConnection
 * from ConnectToDatabase, opens it for each query and closes it in finally, so the same object can
 * be opened again for the next step. Credit bill totals are built by adding agreement, service and
 * fee posts into shared running sums. The currency array and settings fields held by the form are
 * refreshed from their tables. A post row is copied under a new bill by reading one row and
 * inserting its values with a new number. Every SqlException goes to SqlExceptionError and ends
 * the method with 0, -1 or nothing done.
 */
using System.Windows.Forms;

namespace Ekonomi {
	public partial class TicketSearch : Form {
        /// <summary>
        /// Returns one figure for a credit bill. The bill is found by its ID or, when the ID is
        /// empty, by its bill number with an optional currency filter. The three queries add into
        /// the same running totals, and type picks the result: 1 the VAT, 2 the price without VAT,
        /// 3 the price with VAT, 4 the number of posts read, anything else 0. Here currency is the
        /// string parameter, which hides the form's currency array.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// Values made of spaces only count as empty here.
			if ((creditBillID.Trim() == "" && number.Trim() == ""))
			{
				return 0;
			}
			System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlDataReader objReader;
			double value = 0;
			double totalPrice = 0;
			double totalPriceVAT = 0;
			double totalVAT = 0;

			//Execute query
			double rees = 0;
			objConnection = ConnectToDatabase(databaseConnection2);
			// The original code is kept in currencyValue for the @Currency parameter, while
			// currency becomes the SQL clause appended in the bill-number branches. For example,
			// "EUR" becomes " AND CreditBill.Currency = @Currency" with @Currency = "EUR". An
			// empty code leaves currency empty, so no clause is added.
			string currencyValue = currency;
			if (currency != "")
			{
				currency = " AND CreditBill.Currency = @Currency";
			}
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				//Search for agreements
				strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// With an ID, the credit rows are joined straight to the bill ID. Without one,
				// CreditBill is joined and matched on BillNumber, and only that path gets the
				// currency filter and the check that the credit bill is active.
				if ((creditBillID != ""))
				{
					strSQL = strSQL + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
				}
				else
				{
					strSQL = strSQL + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
				}
				// The text goes through string.Format with the form's Name; it holds no braces, so
				// it reaches the server unchanged, and a brace added to any of these queries would
				// be read as a format item.
				objCommand.CommandText = string.Format(strSQL, Name);
				objCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				objCommand.Parameters.AddWithValue("@Number", number ?? "");
				objCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
				// Open here and Close in finally bracket each query, so the same connection can be
				// opened again for the services and the fees.
				objConnection.Open();
				objReader = objCommand.ExecuteReader();
				if (objReader.HasRows)
				{
					//Goes through the search
					while (objReader.Read())
					{
						// An agreement row gets its net figure from CalculateAgreementPrice, using
						// price, amount, discount and the billing interval values; VAT is then
						// laid on that figure as for the other posts.
						rees = CalculateAgreementPrice(System.Convert.ToDouble(objReader["Price"].ToString()), System.Convert.ToDouble(objReader["Amount"].ToString()), System.Convert.ToDouble(objReader["Discount"].ToString()), System.Convert.ToDouble(objReader["BillIntervall"].ToString()), System.Convert.ToDouble(objReader["BillIntervallDays"].ToString()));
						totalPrice = totalPrice + rees;
						// VAT works in percent: with rees 200 and VatPercent 25, the gross gains
						// (25 + 100) / 100 * 200 = 250 and the VAT gains 25 * 200 / 100 = 50, so
						// the net and VAT totals add up to the gross.
						totalPriceVAT = ((System.Convert.ToDouble(objReader["VatPercent"].ToString()) + 100) / 100 * rees) + totalPriceVAT;
						totalVAT = (System.Convert.ToDouble(objReader["VatPercent"].ToString()) * rees / 100) + totalVAT;
						// value counts the posts read over all three queries and is what type 4
						// returns.
						value = value + 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				// A failed query returns 0 for every type and drops the totals gathered so far.
				return 0;
			}
			finally
			{
				objConnection.Close();
			}

			//Search for services
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if ((creditBillID != ""))
				{
					strSQL = strSQL + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
				}
				else
				{
					strSQL = strSQL + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
				}
				objCommand.CommandText = string.Format(strSQL, Name);
				objCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				objCommand.Parameters.AddWithValue("@Number", number ?? "");
				objCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
				objConnection.Open();
				objReader = objCommand.ExecuteReader();
				if (objReader.HasRows)
				{
					//Goes through the search
					while (objReader.Read())
					{
						// A service post is price times amount, less the discount percent: price
						// 100, amount 2 and discount 10 give 200, then (100 - 10) / 100 * 200 =
						// 180.
						rees = System.Convert.ToDouble(objReader["Price"].ToString()) * System.Convert.ToDouble(objReader["Amount"].ToString());
						rees = (100 - System.Convert.ToDouble(objReader["Discount"].ToString())) / 100 * rees;
						totalPrice = totalPrice + rees;
						totalPriceVAT = ((System.Convert.ToDouble(objReader["VatPercent"].ToString()) + 100) / 100 * rees) + totalPriceVAT;
						totalVAT = (System.Convert.ToDouble(objReader["VatPercent"].ToString()) * rees / 100) + totalVAT;
						value = value + 1;
					}
				}
						}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return 0;
			}
			finally
			{
				objConnection.Close();
			}

			//Search for fees
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT FeePost.Price,FeePost.VatPercent";
				if ((creditBillID != ""))
				{
					strSQL = strSQL + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
				}
				else
				{
					strSQL = strSQL + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
				}
				objCommand.CommandText = string.Format(strSQL, Name);
				objCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				objCommand.Parameters.AddWithValue("@Number", number ?? "");
				objCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
				objConnection.Open();
				objReader = objCommand.ExecuteReader();
				if ((objReader.HasRows))
				{
					//Goes through the search
					while (objReader.Read())
					{
						// A fee post counts at its price alone, with no amount or discount.
						rees = System.Convert.ToDouble(objReader["Price"].ToString());
						totalPrice = totalPrice + rees;
						totalPriceVAT = ((System.Convert.ToDouble(objReader["VatPercent"].ToString()) + 100) / 100 * rees) + totalPriceVAT;
						totalVAT = (System.Convert.ToDouble(objReader["VatPercent"].ToString()) * rees / 100) + totalVAT;
						value = value + 1;


					}
				}
			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return 0;
			}
			finally
			{
				objConnection.Close();
			}


			//Returns the query
			if (type == 1)
			{
				return totalVAT;
			}
			else if (type == 2)
			{
				return totalPrice;
			}
			else if (type == 3)
			{
				return totalPriceVAT;
			}
			else if (type == 4)
			{
				return value;
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// The same lookup with an empty code, which keeps the currency clause off the queries.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}
		/// <summary>
		/// Refreshes the form's currency array from the active Currency rows. When the array
		/// already has entries, it first asks whether any currency row was modified in the last
		/// eight hours and keeps the cached array if none was; a null or empty array is always
		/// reloaded. The reload counts the active rows, builds an array of that size filled with
		/// new Currencies objects, then reads the rows into it in order.
		/// </summary>
		private void UpdateCurrenciesFromDatabase()
		{
			//Connects to database and runs query
			System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlDataReader objReader;
			int i;
			int count_Renamed;
			objConnection = ConnectToDatabase(databaseConnection2);
			//check if data have changed after last search
			if (!((currency == null) || (currency.Length == 0)))
			{
				try
				{
					System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
					objCommand.Connection = objConnection;
					objCommand.CommandType = System.Data.CommandType.Text;
					string strSQL = "";
					// The limit is now minus eight hours, formatted by ConvertToSqlDateTime; a
					// call at 16:00 looks for changes after 08:00 the same day.
					strSQL = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(System.DateTime.Now.AddHours(-8)) + "' ";
					objCommand.CommandText = string.Format(strSQL, Name);
					objConnection.Open();
					objReader = objCommand.ExecuteReader();
					// With no recent change, the method returns before the count and keeps the
					// cached array; finally still closes the connection.
					if (!(objReader.HasRows))
					{
						return;
					}
					objReader.Read();
				}
				catch (System.Data.SqlClient.SqlException objException)
				{
					SqlExceptionError(objException);
					return;
				}
				finally
				{
					objConnection.Close();
				}
			}

			//The rows have to be loaded into an array. First the max size is set.
			count_Renamed = 0;
			try
			{
				System.Data.SqlClient.SqlCommand objCommand2 = new System.Data.SqlClient.SqlCommand();
				objCommand2.Connection = objConnection;
				objCommand2.CommandType = System.Data.CommandType.Text;
				string strSQL2 = "";
				strSQL2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				objCommand2.CommandText = string.Format(strSQL2, Name);
				objConnection.Open();
				objReader = objCommand2.ExecuteReader();
				if ((objReader.HasRows))
				{
					objReader.Read();
					// COUNT returns a row even when no currency is active, so count_Renamed is 0
					// then; the array ends up empty, which makes the next call reload.
					count_Renamed = System.Convert.ToInt32(objReader["COUNT"].ToString());
				}
				else
				{
					count_Renamed = 0;
				}
			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return;
			}
			finally
			{
				objConnection.Close();
			}
			//The maximim size of the array is set
			try
			{
				if (!(currency == null))
				{
					currency = null;
				}
			}
			catch (System.Exception)
			{
			}
			// The array is replaced with one of exactly the counted size, and every slot gets an
			// object before any row is read, so a slot with no matching row holds an empty
			// Currencies rather than null.
			currency = new Currencies[count_Renamed];
			//and the size of the array is set
			i = 0;
			// The loop below creates an object before it tests the index, so it must not run on a
			// zero-length array; this guard skips it when no currency is active.
			if (0 < currency.Length)
			{
				while (true)
				{
					currency[i] = new Currencies();
					i = i + 1;
					if ((i >= currency.Length))
					{
						break;
					}
				}
			}


			if (!(count_Renamed == 0))
			{
				//Loads the currencies from the database
				try
				{
					System.Data.SqlClient.SqlCommand objCommand1 = new System.Data.SqlClient.SqlCommand();
					objCommand1.Connection = objConnection;
					objCommand1.CommandType = System.Data.CommandType.Text;
					string strSQL1 = "";
					strSQL1 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					objCommand1.CommandText = string.Format(strSQL1, Name);
					objConnection.Open();
					objReader = objCommand1.ExecuteReader();
					i = 0;
					if ((objReader.HasRows))
					{
						while ((objReader.Read()))
						{
							// Rows beyond the counted number, such as a currency activated between
							// the COUNT and this query, are skipped instead of overflowing the
							// array; if fewer rows come back, the last slots keep their empty
							// objects.
							if ((i < currency.Length))
							{
								currency[i].International = objReader["International"].ToString();
								currency[i].Name = objReader["Name"].ToString();
								currency[i].Abbreviation = objReader["Abbreviation"].ToString();
								// Bit columns come back as the text "True" or "False", which
								// Convert.ToBoolean accepts.
								currency[i].Suffix = System.Convert.ToBoolean(objReader["Suffix"].ToString());
								currency[i].Decimals = System.Convert.ToInt16(objReader["Decimals"].ToString());
								currency[i].Round = System.Convert.ToDouble(objReader["Round"].ToString());
								currency[i].Divider = System.Convert.ToBoolean(objReader["Divider"].ToString());
								currency[i].StringDivider = objReader["StringDivider"].ToString();
								currency[i].UseInternational = System.Convert.ToBoolean(objReader["UseInternational"].ToString());
								currency[i].UseAbbreviation = System.Convert.ToBoolean(objReader["UseAbbreviation"].ToString());
								currency[i].Ignore = System.Convert.ToDouble(objReader["Ignore"].ToString());
								currency[i].Redebit = System.Convert.ToDouble(objReader["Redebit"].ToString());
								currency[i].RoundUp = System.Convert.ToBoolean(objReader["RoundUp"].ToString());
								currency[i].RoundDown = System.Convert.ToBoolean(objReader["RoundDown"].ToString());
								// The DefaultCurrency column fills the Default property.
								currency[i].Default = System.Convert.ToBoolean(objReader["DefaultCurrency"].ToString());
								i = i + 1;
							}
						}
					}
				}
				catch (System.Data.SqlClient.SqlException objException)
				{
					// On an error the array keeps its new size, with only the rows read so far
					// filled in.
					SqlExceptionError(objException);
					return;
				}
				finally
				{
					objConnection.Close();
				}
			}
		}
		/// <summary>
		/// Loads the active Settings row into the form's number ranges, price group names, reminder
		/// options and file options. When no active row exists, the numbering and reminder fields
		/// get fixed defaults instead.
		/// </summary>
		private void LoadDatabaseSettings()
		{


			//Loads the settings from the database

			//Connects to database and runs query
			System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlDataReader objReader;
			int i;
			objConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				objCommand.CommandText = string.Format(strSQL, Name);
				objConnection.Open();
				objReader = objCommand.ExecuteReader();
				if ((objReader.HasRows))
				{
					objReader.Read();
					minimumCustomerNumber = System.Convert.ToInt64(objReader["CustomerNumberMin"].ToString());
					increamentCustomerNumber = System.Convert.ToInt32(objReader["CustomerNumberIncrement"].ToString());
					generateCustomerNumber = System.Convert.ToBoolean(objReader["CustomerNumberGenerate"].ToString());
					minimumTicketNumber = System.Convert.ToInt64(objReader["TicketNumberMin"].ToString());
					increamentTicketNumber = System.Convert.ToInt32(objReader["TicketNumberIncrement"].ToString());
					try
					{
						if (!(priceGroup == null))
						{
							priceGroup = null;
						}
					}
					catch (System.Exception)
					{
					}
					// The five price group slots are always rebuilt; a blank first name becomes
					// "1", so at least the first group has a name, while the others may stay
					// empty.
					priceGroup = new PriceGroup[5];
					i = 0;
					while (i < priceGroup.Length)
					{
						priceGroup[i] = new PriceGroup();
						i = i + 1;
					}
					priceGroup[0].Name = objReader["PriceGroupName1"].ToString();
					priceGroup[1].Name = objReader["PriceGroupName2"].ToString();
					priceGroup[2].Name = objReader["PriceGroupName3"].ToString();
					priceGroup[3].Name = objReader["PriceGroupName4"].ToString();
					priceGroup[4].Name = objReader["PriceGroupName5"].ToString();
					if (priceGroup[0].Name.Trim() == "")
					{
						priceGroup[0].Name = "1";
					}
					minimumOrderNumber = System.Convert.ToInt64(objReader["OrderNumberMin"].ToString());
					increamentOrderNumber = System.Convert.ToInt32(objReader["OrderNumberIncrement"].ToString());
					separateOrderNumber = System.Convert.ToBoolean(objReader["OrderNumberUseSeparate"].ToString());
					minimumAgreementNumber = System.Convert.ToInt64(objReader["OrderAgreementNumberMin"].ToString());
					increamentAgreementNumber = System.Convert.ToInt32(objReader["OrderAgreementNumberIncrement"].ToString());
					minimumFeeNumber = System.Convert.ToInt64(objReader["OrderFeeNumberMin"].ToString());
					increamentFeeNumber = System.Convert.ToInt32(objReader["OrderFeeNumberIncrement"].ToString());
					minimumBillNumber = System.Convert.ToInt64(objReader["BillNumberMin"].ToString());
					increamentBillNumber = System.Convert.ToInt32(objReader["BillNumberIncrement"].ToString());
					minimumCreditBillNumber = System.Convert.ToInt64(objReader["CreditBillNumberMin"].ToString());
					increamentCreditBillNumber = System.Convert.ToInt32(objReader["CreditBillNumberIncrement"].ToString());
					// The reminder values are read as Int32 and cast to short; in an unchecked
					// context a value beyond short's range wraps, so 40000 becomes -25536.
					maxBillRemind = (short)System.Convert.ToInt32(objReader["BillRemindMax"].ToString());
					feeBillRemind = (short)System.Convert.ToInt32(objReader["BillRemindFee"].ToString());
					maxOneBillRemind = System.Convert.ToBoolean(objReader["BillRemindMaxOneFee"].ToString());
					boolRebillRees = System.Convert.ToBoolean(objReader["BillRemindRebill"].ToString());
					boolUpdateFeeDescription = System.Convert.ToBoolean(objReader["BillRemindUpdate"].ToString());
					if (strUpdateFeeDescription == null)
					{
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = objReader["BillRemindUpdateDescription"].ToString();
					noteFileOption = System.Convert.ToInt16(objReader["NoteFileOption"].ToString());
					noteFileFolder = objReader["NoteFileFolder"].ToString();
					customerFileOption = System.Convert.ToInt16(objReader["CustomerFileOption"].ToString());
					customerFileFolder = objReader["CustomerFileFolder"].ToString();
				}
				else
				{
					//No settings has been found, so set to default
					minimumCustomerNumber = 1;
					// With no active Settings row, every number series starts at 1 and steps by 1,
					// separate order numbers are on and the reminder flags are off. The note and
					// customer file options and folders are not set here, so they keep their
					// earlier values.
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					minimumTicketNumber = 1;
					increamentTicketNumber = 1;
					try
					{
						if (!(priceGroup == null))
						{
							priceGroup = null;
						}
					}
					catch (System.Exception)
					{
					}
					priceGroup = new PriceGroup[5];
					i = 0;
					while (i < priceGroup.Length)
					{
						priceGroup[i] = new PriceGroup();
						i = i + 1;
					}
					// The defaults name only the first price group "1", which matches the rule for
					// a blank first name above.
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
			catch (System.Data.SqlClient.SqlException objException)
			{
				// A SQL error leaves the fields as they were, apart from any the row had already
				// filled before the failure.
				SqlExceptionError(objException);

			}
			finally
			{
				objConnection.Close();
			}


		}
		/// <summary>
		/// Counts the rows of table that meet conditions by counting the column named table plus
		/// "ID". For example, table "Bill" with conditions "Active = 'True'" runs SELECT COUNT
		/// (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. conditions must be a complete
		/// SQL condition and must not be empty, because WHERE is always written. Returns -1 after a
		/// SQL error.
		/// </summary>
		private long CountRowsInTable(string table, string conditions)
		{
			//Runs query
			long count_Renamed = -1;
			System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlDataReader objReader;
			objConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				objCommand.CommandText = string.Format(strSQL, Name);
				objConnection.Open();
				objReader = objCommand.ExecuteReader();
				if ((objReader.HasRows))
				{
					objReader.Read();
					// The count is parsed as Int32 and then widened to long, so a count beyond
					// Int32's range would throw here rather than be returned.
					count_Renamed = System.Convert.ToInt32(objReader["COUNT"].ToString());
				}

				// COUNT always yields one row, so -1 in practice comes only from the error path.
				return count_Renamed;

			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return -1;

			}
			finally
			{
				objConnection.Close();
			}
		}
		/// <summary>
		/// Copies the first active AgreementPost row matched by searchString as a new active row of
		/// newBillID. The copy gets a fresh post number, the current time as created and modified,
		/// and the logged-in user's name, or an empty string, as creator and modifier. searchString
		/// is appended right after the Active test, so it must start with a connective such as "
		/// AND ".
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			//Connects to database and runs query
			System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlDataReader objReader;
			objConnection = ConnectToDatabase(databaseConnection2);
			string orderAgreementID;
			string templateAgreementID;
			string amount;
			string price;
			string discount;
			string length;
			string billIntervall;
			string billIntervallDays;
			string description;
			string startDate;
			string billDate;
			string vatPercent;
			string vatText;
			string newPostNumber;

			// GetNewPostNumber is called before the source row is read, so it runs even when no
			// row matches and nothing is inserted.
			newPostNumber = GetNewPostNumber();
			//Query
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				objCommand.CommandText = string.Format(strSQL, Name);
				objConnection.Open();
				objReader = objCommand.ExecuteReader();
				if ((objReader.HasRows))
				{
					// Only the first matching row is read; further matches are not copied.
					objReader.Read();
					orderAgreementID = objReader["OrderAgreementID"].ToString();
					templateAgreementID = objReader["TemplateAgreementID"].ToString();
					amount = objReader["Amount"].ToString();
					price = objReader["Price"].ToString();
					discount = objReader["Discount"].ToString();
					vatText = objReader["VatText"].ToString();
					vatPercent = objReader["VatPercent"].ToString();
					length = objReader["Length"].ToString();
					billIntervall = objReader["BillIntervall"].ToString();
					billIntervallDays = objReader["BillIntervallDays"].ToString();
					description = objReader["Description"].ToString();
					startDate = objReader["StartDate"].ToString();
					billDate = objReader["BillDate"].ToString();
				}
				else
				{
					// With no match, nothing is inserted and the caller gets no sign of it.
					return;
				}


			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return;

			}
			finally
			{
				objConnection.Close();
			}
			//Collects the time and place it in the  field
			System.DateTime time = System.DateTime.Now;
			//Inserts into database
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				// One timestamp feeds both DateCreated and DateModified, so the new row shows them
				// equal.
				strSQL = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				objCommand.CommandText = string.Format(strSQL, Name);
				objCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				objCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				objCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				objCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Numeric values arrive as text formatted in the current culture; commas become
				// dots, so "12,5" from a comma culture is sent as "12.5".
				objCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@VatText", vatText);
				objCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@Description", description);
				// Dates are copied as the text the reader's value gave in the current culture, not
				// as DateTime values.
				objCommand.Parameters.AddWithValue("@StartDate", startDate);
				objCommand.Parameters.AddWithValue("@BillDate", billDate);
				objCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(time));
				objCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(time));
				objCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				objCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				objConnection.Open();
				System.Data.SqlClient.SqlDataReader objReader2 = objCommand.ExecuteReader();
			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return;

			}
			finally
			{
				objConnection.Close();
			}
		}
		/// <summary>
		/// The same copy as for agreement posts, for the first active ServicePost matched by
		/// searchString, which must likewise start with a connective such as " AND ". Service posts
		/// have no length, interval or start date, so fewer columns are read and written.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID)
		{
			//Connects to database and runs query
			System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlDataReader objReader;
			objConnection = ConnectToDatabase(databaseConnection2);
			string orderServiceID;
			string templateServiceID;
			string amount;
			string price;
			string discount;
			string billDate;
			string vatText;
			string vatPercent;
			string description;
			string newPostNumber;

			// As for agreement posts, this runs before the lookup, so it is called even when no
			// row gets copied.
			newPostNumber = GetNewPostNumber();
			//Query
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				objCommand.CommandText = string.Format(strSQL, Name);
				objConnection.Open();
				objReader = objCommand.ExecuteReader();
				if ((objReader.HasRows))
				{
					objReader.Read();
					orderServiceID = objReader["OrderServiceID"].ToString();
					templateServiceID = objReader["TemplateServiceID"].ToString();
					amount = objReader["Amount"].ToString();
					price = objReader["Price"].ToString();
					discount = objReader["Discount"].ToString();
					vatText = objReader["VatText"].ToString();
					vatPercent = objReader["VatPercent"].ToString();
					description = objReader["Description"].ToString();
					billDate = objReader["BillDate"].ToString();
				}
				else
				{
					// Nothing matched, so nothing is inserted.
					return;
				}


			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return;

			}
			finally
			{
				objConnection.Close();
			}
			//Collects the time and place it in the  field
			System.DateTime time = System.DateTime.Now;
			//Inserts into database
			try
			{
				System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
				objCommand.Connection = objConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string strSQL = "";
				strSQL = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				objCommand.CommandText = string.Format(strSQL, Name);
				objCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				objCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				objCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				objCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// The same comma-to-dot change as for agreement posts, applied before the numbers
				// are sent as text.
				objCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@VatText", vatText);
				objCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				objCommand.Parameters.AddWithValue("@Description", description);
				objCommand.Parameters.AddWithValue("@BillDate", billDate);
				objCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(time));
				objCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(time));
				objCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				objCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				objConnection.Open();
				System.Data.SqlClient.SqlDataReader objReader2 = objCommand.ExecuteReader();
			}
			catch (System.Data.SqlClient.SqlException objException)
			{
				SqlExceptionError(objException);
				return;

			}
			finally
			{
				objConnection.Close();
			}
		}
	}
}
