/*
 * Computes credit-bill totals and copies bill posts against SQL Server, and loads the currency
 * list and numbering settings that the rest of the form reads. Every method opens its own
 * connection through ConnectToDatabase(databaseConnection2) and passes any SqlException to
 * SqlExceptionError rather than throwing it. GetCreditBillAmount sums the agreement, service and
 * fee posts linked to one credit bill and returns a single figure chosen by the caller.
 * UpdateCurrenciesFromDatabase and LoadDatabaseSettings replace the shared currency and priceGroup
 * arrays and the number-series fields. The two Copy methods read the first matching active post
 * and insert a duplicate of it under another bill.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Management;
using ZXing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using Microsoft.Win32;
using Ekonomi;

namespace Ekonomi
{
	public partial class LogTransaction : Form
	{
		/// <summary>
		/// Returns one figure for a credit bill, found either by its CreditBillID or by its active
		/// bill number. It runs three queries in turn on the same connection (agreement posts, then
		/// service posts, then fee posts) and adds every active row to shared running sums. The
		/// type argument then picks which sum to return.
		/// </summary>
		double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
		{
			// With neither key given there is nothing to match, so no query runs. A
			// whitespace-only value counts as blank here.
			if (creditBillID.Trim() == "" && number.Trim() == "")
			{
				return 0;
			}

			double doubleAmount;
			// These sums accumulate across all three queries. Net, VAT and including-VAT totals
			// are kept separately, so the VAT for each row uses that row's own VatPercent.
			double doubleAmountTotal = 0;
			double doubleAmountVat = 0;
			double doubleAmountIncVat = 0;
			double doubleCount = 0;

			SqlDataReader theDataReaderAgreement;
			SqlDataReader theDataReaderService;
			SqlDataReader theDataReaderFee;

            using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
            {
                // The raw currency value is saved first, because the next lines reuse the currency
                // variable to hold an SQL fragment. The @Currency parameter must still receive the
                // real code.
                string currencyValue = currency ?? "";
                // The fragment is appended only to the bill-number form of each query. When a
                // CreditBillID is given, currency has no effect.
                if (currency != "")
                {
                    currency = " AND CreditBill.Currency = @Currency";
                }

                string strSQLCommandFee;
                string strSQLCommandService;
                string strSQLCommandAgreement;

                SqlCommand theCommandAgreement;
                SqlCommand theCommandService;
                SqlCommand theCommandFee;

                strSQLCommandAgreement = "";
                strSQLCommandAgreement = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A non-empty CreditBillID takes priority, and the number is then ignored.
                // Otherwise the query joins through CreditBill to match BillNumber, and the bill
                // row itself must also be active.
                if (creditBillID != "")
                {
                    strSQLCommandAgreement += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    strSQLCommandAgreement += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }

                theCommandAgreement = new SqlCommand();
                theCommandAgreement.Connection = theDBConnection;
                theCommandAgreement.CommandType = CommandType.Text;
                // The SQL contains no {0} placeholder, so string.Format returns it unchanged. Any
                // literal brace added to this text would have to be doubled, or Format throws a
                // FormatException.
                theCommandAgreement.CommandText = string.Format(strSQLCommandAgreement, this.Name);
                // All three parameters are added to every command, even when the chosen branch
                // doesn't reference some of them. SQL Server accepts parameters that are declared
                // but unused.
                theCommandAgreement.Parameters.AddWithValue("@CreditBillID", creditBillID);
                theCommandAgreement.Parameters.AddWithValue("@Number", number);
                theCommandAgreement.Parameters.AddWithValue("@Currency", currencyValue);

                try
                {
                    theDBConnection.Open();
                    theDataReaderAgreement = theCommandAgreement.ExecuteReader();
                    if (theDataReaderAgreement.HasRows == true)
                    {
                        while (theDataReaderAgreement.Read() == true)
                        {
                            short shortBillIntervallDays;
                            DateTime dateTimeStartDate = default(DateTime);

                            shortBillIntervallDays = Convert.ToInt16(theDataReaderAgreement["BillIntervallDays"].ToString());

                            // CalculateAgreementPrice turns the row's price, amount, discount and
                            // billing interval into the net amount for that row. That amount then
                            // gets VAT applied exactly as the service and fee rows do.
                            doubleAmount = CalculateAgreementPrice(Convert.ToDouble(theDataReaderAgreement["Price"].ToString()), Convert.ToDouble(theDataReaderAgreement["Amount"].ToString()), Convert.ToDouble(theDataReaderAgreement["Discount"].ToString()), Convert.ToDouble(theDataReaderAgreement["BillIntervall"].ToString()), Convert.ToDouble(theDataReaderAgreement["BillIntervallDays"].ToString()));

                            doubleAmountTotal += doubleAmount;
                            doubleAmountIncVat += ((Convert.ToDouble(theDataReaderAgreement["VatPercent"].ToString()) + 100) / 100 * doubleAmount);
                            doubleAmountVat += (Convert.ToDouble(theDataReaderAgreement["VatPercent"].ToString()) * doubleAmount / 100);
                            doubleCount += 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // Any database error abandons the whole calculation and returns 0 for every
                    // type. Callers therefore see the same result as for a bill with no posts.
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    // The connection is closed after each query, which also closes the open
                    // reader. Without this, the next Open on the same connection would throw.
                    theDBConnection.Close();
                }

                strSQLCommandService = "";
                strSQLCommandService = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    strSQLCommandService += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    strSQLCommandService += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }


                theCommandService = new SqlCommand();
                theCommandService.Connection = theDBConnection;
                theCommandService.CommandType = CommandType.Text;
                theCommandService.CommandText = string.Format(strSQLCommandService, this.Name);
                theCommandService.Parameters.AddWithValue("@CreditBillID", creditBillID);
                theCommandService.Parameters.AddWithValue("@Number", number);
                theCommandService.Parameters.AddWithValue("@Currency", currencyValue);

                try
                {
                    theDBConnection.Open();
                    theDataReaderService = theCommandService.ExecuteReader();

                    if (theDataReaderService.HasRows == true)
                    {
                        while (theDataReaderService.Read() == true)
                        {
                            double doubleTemp;

                            // A service row's net value is price times amount, reduced by the
                            // percentage discount. For example, price 100, amount 2 and discount
                            // 10 give 200, then 90 / 100 * 200 = 180 net, 225 including 25 percent
                            // VAT, and 45 VAT.
                            doubleTemp = Convert.ToDouble(theDataReaderService["Price"].ToString()) * Convert.ToDouble(theDataReaderService["Amount"].ToString());
                            doubleAmount = ((100 - Convert.ToDouble(theDataReaderService["Discount"].ToString())) / 100 * doubleTemp);
                            doubleAmountTotal += doubleAmount;
                            doubleAmountIncVat += ((Convert.ToDouble(theDataReaderService["VatPercent"].ToString()) + 100) / 100 * doubleAmount);
                            doubleAmountVat += (Convert.ToDouble(theDataReaderService["VatPercent"].ToString()) * doubleAmount / 100);
                            doubleCount += 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    theDBConnection.Close();
                }

                strSQLCommandFee = "";
                strSQLCommandFee = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    strSQLCommandFee += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    strSQLCommandFee += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }

                theCommandFee = new SqlCommand();
                theCommandFee.Connection = theDBConnection;
                theCommandFee.CommandType = CommandType.Text;
                theCommandFee.CommandText = string.Format(strSQLCommandFee, this.Name);
                theCommandFee.Parameters.AddWithValue("@CreditBillID", creditBillID);
                theCommandFee.Parameters.AddWithValue("@Number", number);
                theCommandFee.Parameters.AddWithValue("@Currency", currencyValue);

                try
                {
                    theDBConnection.Open();
                    theDataReaderFee = theCommandFee.ExecuteReader();

                    if (theDataReaderFee.HasRows == true)
                    {
                        while (theDataReaderFee.Read() == true)
                        {
                            // A fee post carries only a price. It is taken as the net amount with
                            // no quantity or discount, and VAT is applied to it the same way.
                            doubleAmount = Convert.ToDouble(theDataReaderFee["Price"].ToString());
                            doubleAmountTotal += doubleAmount;
                            doubleAmountIncVat += ((Convert.ToDouble(theDataReaderFee["VatPercent"].ToString()) + 100) / 100 * doubleAmount);
                            doubleAmountVat += (Convert.ToDouble(theDataReaderFee["VatPercent"].ToString()) * doubleAmount / 100);
                            doubleCount += 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    theDBConnection.Close();
                }
            }

            // Type 1 returns the VAT sum, 2 the net total, 3 the total including VAT, and 4 the
            // number of post rows found across all three tables.
            if (type == 1)
			{
				return doubleAmountVat;
			}
			else if (type == 2)
			{
				return doubleAmountTotal;
			}
			else if (type == 3)
			{
				return doubleAmountIncVat;
			}
			else if (type == 4)
			{
				return doubleCount;
			}
			// Any other type value yields 0 even when posts were found.
			return 0;
		}

		/// <summary>
		/// Calls the full version with an empty currency, so no currency filter is added to the
		/// bill-number queries.
		/// </summary>
		double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

		/// <summary>
		/// Rebuilds the shared currency array from the active Currency rows. When the array is
		/// already loaded, it first checks whether any currency row changed recently and skips the
		/// reload if none did. The array size comes from a separate COUNT query that runs before
		/// the rows are read.
		/// </summary>
		void UpdateCurrenciesFromDatabase()
		{
			int i;
			SqlDataReader theDataReader;

			using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
			{
				// The recency check applies only to an array that already holds entries. A null or
				// empty array always goes straight to the full load.
				if (currency != null && currency.Length > 0)
				{
					SqlCommand theCommand;
					string strSQLCommand;
					SqlDataReader theDataReaderTemp;

					try
					{
						theCommand = new SqlCommand();
						theCommand.Connection = theDBConnection;
						theCommand.CommandType = CommandType.Text;

						strSQLCommand = "";
						DateTime theDateTime = DateTime.Now;
						// Only currency rows modified within the last eight hours trigger a
						// reload. A single matching row is enough, so the query asks for TOP 1.
						theDateTime = theDateTime.AddHours(-8);
						strSQLCommand = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(theDateTime) + "' ";

						theCommand.CommandText = string.Format(strSQLCommand, this.Name);

						theDBConnection.Open();
						theDataReaderTemp = theCommand.ExecuteReader();

						int intRecords = 0;
						if (theDataReaderTemp.HasRows == true)
						{
							theDataReaderTemp.Read();
						}
						else
						{
							theDBConnection.Close();
							// No recent change, so the method leaves the existing array untouched
							// and returns early.
							return;
						}
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return;
					}
				}
			}

			int intLength;

			using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
			{
				try
				{
					SqlCommand theCommand;
					string strSQLCommand;
					SqlDataReader theDataReaderLength;

					theCommand = new SqlCommand();
					theCommand.Connection = theDBConnection;
					theCommand.CommandType = CommandType.Text;

					strSQLCommand = "";
					// The count fixes the array length below. It counts only active rows, to match
					// the filter of the data query.
					strSQLCommand = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

					theCommand.CommandText = string.Format(strSQLCommand, this.Name);

					theDBConnection.Open();
					theDataReaderLength = theCommand.ExecuteReader();

					if (theDataReaderLength.HasRows == true)
					{
						theDataReaderLength.Read();
						intLength = Convert.ToInt32(theDataReaderLength["COUNT"].ToString());
					}
					else
					{
						intLength = 0;
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					// A failure here returns before the field is replaced, so the previously
					// loaded currencies stay in place.
					return;
				}
			}

			//Currency
			try
			{
				currency = null;
			}
			catch (Exception ex)
			{

			}


			// Every slot is pre-filled with a new Currencies object, so entries stay non-null even
			// if fewer rows are read later. A count of 0 leaves an empty array and skips the data
			// query.
			currency = new Currencies[intLength];
			for (i = 0; i < currency.Length; i++)
			{
				currency[i] = new Currencies();
			}

			if (currency.Length != 0)
			{
				using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
				{
					try
					{
						SqlCommand theCommand;
						string strSQLCommand;

						theCommand = new SqlCommand();
						theCommand.Connection = theDBConnection;
						theCommand.CommandType = CommandType.Text;

						strSQLCommand = "";
						strSQLCommand = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

						theCommand.CommandText = string.Format(strSQLCommand, this.Name);

						theDBConnection.Open();
						theDataReader = theCommand.ExecuteReader();

						i = 0;
						if (theDataReader.HasRows == true)
						{
							// Reading stops when the array is full. If more active rows exist than
							// were counted (for example 5 counted but 6 returned), the extra rows
							// are dropped; if there are fewer, the trailing slots keep their
							// default values.
							while (theDataReader.Read() == true && i < currency.Length)
							{
								currency[i].International = theDataReader["International"].ToString();
								currency[i].Name = theDataReader["Name"].ToString();
								currency[i].Abbreviation = theDataReader["Abbreviation"].ToString();
								currency[i].Suffix = Convert.ToBoolean(theDataReader["Suffix"].ToString());
								currency[i].Decimals = Convert.ToInt16(theDataReader["Decimals"].ToString());
								currency[i].Round = Convert.ToDouble(theDataReader["Round"].ToString());
								currency[i].Divider = Convert.ToBoolean(theDataReader["Divider"].ToString());
								currency[i].StringDivider = theDataReader["StringDivider"].ToString();
								currency[i].UseInternational = Convert.ToBoolean(theDataReader["UseInternational"].ToString());
								currency[i].UseAbbreviation = Convert.ToBoolean(theDataReader["UseAbbreviation"].ToString());
								currency[i].Ignore = Convert.ToDouble(theDataReader["Ignore"].ToString());
								currency[i].Redebit = Convert.ToDouble(theDataReader["Redebit"].ToString());
								currency[i].RoundUp = Convert.ToBoolean(theDataReader["RoundUp"].ToString());
								currency[i].RoundDown = Convert.ToBoolean(theDataReader["RoundDown"].ToString());
								currency[i].Default = Convert.ToBoolean(theDataReader["DefaultCurrency"].ToString());
								i++;
							}
						}
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						// By this point the field already points at the new array. A failure here
						// leaves it holding default-valued Currencies objects rather than the old
						// data.
						return;
					}
				}
			}

			
		}

		/// <summary>
		/// Loads number-series minimums and increments, price group names, reminder options and
		/// note and customer file settings from the active Settings row into form fields. When no
		/// active row exists, it falls back to fixed defaults instead.
		/// </summary>
		void LoadDatabaseSettings()
		{
			using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
			{
				try
				{
					SqlCommand theCommand;
					string strSQLCommand;
					SqlDataReader theDataReader;

					theCommand = new SqlCommand();
					theCommand.Connection = theDBConnection;
					theCommand.CommandType = CommandType.Text;

					strSQLCommand = "";
					// TOP 1 without ORDER BY takes whichever active Settings row the server
					// returns first when several exist.
					strSQLCommand = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

					theCommand.CommandText = string.Format(strSQLCommand, this.Name);

					theDBConnection.Open();
					theDataReader = theCommand.ExecuteReader();

					if (theDataReader.HasRows == true)
					{
						theDataReader.Read();

						minimumCustomerNumber = Convert.ToInt64(theDataReader["CustomerNumberMin"].ToString());
						increamentCustomerNumber = Convert.ToInt32(theDataReader["CustomerNumberIncrement"].ToString());
						generateCustomerNumber = Convert.ToBoolean(theDataReader["CustomerNumberGenerate"].ToString());

						minimumTicketNumber = Convert.ToInt64(theDataReader["TicketNumberMin"].ToString());
						increamentTicketNumber = Convert.ToInt32(theDataReader["TicketNumberIncrement"].ToString());

						if (priceGroup != null)
						{
							try
							{
								priceGroup = null;
							}
							catch (Exception ex)
							{

							}
						}

						// The price group array is always replaced with exactly five new entries,
						// one per PriceGroupName column. Code that indexes priceGroup can
						// therefore rely on indexes 0 to 4.
						priceGroup = new PriceGroup[5];
						for (int i = 0; i < priceGroup.Length; i++)
						{
							priceGroup[i] = new PriceGroup();
						}

						priceGroup[0].Name = theDataReader["PriceGroupName1"].ToString();
						priceGroup[1].Name = theDataReader["PriceGroupName2"].ToString();
						priceGroup[2].Name = theDataReader["PriceGroupName3"].ToString();
						priceGroup[3].Name = theDataReader["PriceGroupName4"].ToString();
						priceGroup[4].Name = theDataReader["PriceGroupName5"].ToString();

						// The first price group never keeps a blank name. It falls back to "1",
						// the same value the no-settings branch uses.
						if (priceGroup[0].Name.Trim() == "")
						{
							priceGroup[0].Name = "1";
						}

						//OrderNumber
						minimumOrderNumber = Convert.ToInt64(theDataReader["OrderNumberMin"].ToString());
						increamentOrderNumber = Convert.ToInt32(theDataReader["OrderNumberIncrement"].ToString());
						separateOrderNumber = Convert.ToBoolean(theDataReader["OrderNumberUseSeparate"].ToString());

						//AgreementOrderNumber
						minimumAgreementNumber = Convert.ToInt64(theDataReader["OrderAgreementNumberMin"].ToString());
						increamentAgreementNumber = Convert.ToInt32(theDataReader["OrderAgreementNumberIncrement"].ToString());

						//FeeOrderNumber
						minimumFeeNumber = Convert.ToInt64(theDataReader["OrderFeeNumberMin"].ToString());
						increamentFeeNumber = Convert.ToInt32(theDataReader["OrderFeeNumberIncrement"].ToString());

						//BillNumber
						minimumBillNumber = Convert.ToInt64(theDataReader["BillNumberMin"].ToString());
						increamentBillNumber = Convert.ToInt32(theDataReader["BillNumberIncrement"].ToString());

						//BillCreditNumber
						minimumCreditBillNumber = Convert.ToInt64(theDataReader["CreditBillNumberMin"].ToString());
						increamentCreditBillNumber = Convert.ToInt32(theDataReader["CreditBillNumberIncrement"].ToString());

						//Automatic feeRemind
						maxBillRemind = (short)Convert.ToInt32(theDataReader["BillRemindMax"].ToString());
						feeBillRemind = (short)Convert.ToInt32(theDataReader["BillRemindFee"].ToString());
						maxOneBillRemind = Convert.ToBoolean(theDataReader["BillRemindMaxOneFee"].ToString());

						//recalulate
						boolRebillRees = Convert.ToBoolean(theDataReader["BillRemindRebill"].ToString());

						//update Description
						boolUpdateFeeDescription = Convert.ToBoolean(theDataReader["BillRemindUpdate"].ToString());
						if (strUpdateFeeDescription == null)
						{
							strUpdateFeeDescription = "";
						}
						strUpdateFeeDescription = theDataReader["BillRemindUpdateDescription"].ToString();

						//noteFile
						noteFileOption = Convert.ToInt16(theDataReader["NoteFileOption"].ToString());
						noteFileFolder = theDataReader["NoteFileFolder"].ToString();

						//customerFile
						customerFileOption = Convert.ToInt16(theDataReader["CustomerFileOption"].ToString());
						customerFileFolder = theDataReader["CustomerFileFolder"].ToString();
					}
					else
					{
						// Without a settings row, every number series starts at 1 and steps by 1.
						// Separate order numbering is switched on and the reminder options are
						// switched off.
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
							catch (Exception ex)
							{

							}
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

						//OrderNumber
						minimumOrderNumber = 1;
						increamentOrderNumber = 1;
						separateOrderNumber = true;

						//AgreementOrderNumber
						minimumAgreementNumber = 1;
						increamentAgreementNumber = 1;

						//FeeOrderNumber
						minimumFeeNumber = 1;
						increamentFeeNumber = 1;

						//BillNumber
						minimumBillNumber = 1;
						increamentBillNumber = 1;

						//CreditBillNumber
						minimumCreditBillNumber = 1;
                        increamentCreditBillNumber = 1;

                        //Automatic feeRemind
                        maxBillRemind = 1;
						feeBillRemind = 1;
                        maxOneBillRemind = false;

						//recalulate
						boolRebillRees = false;

						//update Description
						boolUpdateFeeDescription = false;
						if (strUpdateFeeDescription == null)
						{
							strUpdateFeeDescription = "";
						}
						strUpdateFeeDescription = "";
					}
				}
				catch (SqlException ex)
				{
					// Only SqlException is caught, and the fields then keep their previous values.
					// A stored value that Convert cannot parse throws out of this method after
					// some fields were already assigned.
					SqlExceptionError(ex);
				}
			}

		}

		/// <summary>
		/// Counts the rows of a table that match a caller-supplied WHERE clause. It assumes the
		/// table's key column is named after the table followed by ID.
		/// </summary>
		long CountRowsInTable(string table, string conditions)
		{
			// -1 is the error result, which lets callers tell a failed query apart from a genuine
			// count of 0.
			long lngCount = -1;
			using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
			{
				try
				{
					SqlCommand theCommand;
					string strSQLCommand;
					SqlDataReader theDataReaderTemp;

					theCommand = new SqlCommand();
					theCommand.Connection = theDBConnection;
					theCommand.CommandType = CommandType.Text;

					strSQLCommand = "";
					// For example, table "Bill" with conditions "Active = 'True'" gives SELECT
					// COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. The
					// conditions must be non-empty, because an empty value leaves a dangling WHERE
					// and the query fails, returning -1.
					strSQLCommand = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

					theCommand.CommandText = string.Format(strSQLCommand, this.Name);

					theDBConnection.Open();
					theDataReaderTemp = theCommand.ExecuteReader();

					if (theDataReaderTemp.HasRows == true)
					{
						theDataReaderTemp.Read();
						// COUNT always returns one row. The value is parsed as a 32-bit integer
						// and then widened into the long result.
						lngCount = Convert.ToInt32(theDataReaderTemp["COUNT"].ToString());
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return -1;
				}
			}

			return lngCount;
		}

		/// <summary>
		/// Duplicates one active AgreementPost row onto another bill. It reads the first row
		/// matching searchString, closes the connection, then inserts a new active row that copies
		/// the read fields with the given BillID, a fresh post Number and the current user and
		/// time. The source row is not modified.
		/// </summary>
		void CopyAgreementPostToBill(string searchString, string newBillID)
		{
			using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
			{
				string strOrderAgreementID;
				string strTemplateAgreementID;
				string strAmount;
				string strPrice;
				string strDiscount;
				string strVatText;
				string strVatPercent;
				string strLength;
				string strBillIntervall;
				string strBillIntervalDays;
				string strDescription;
				string strStartDate;
				string strBillDate;

				// The new post number is fetched before the source row is looked up. This happens
				// even when no row matches and nothing is inserted.
				string strNumber = GetNewPostNumber();

				strOrderAgreementID = "";
				strTemplateAgreementID = "";
				strAmount = "";
				strPrice = "";
				strDiscount = "";
				strVatText = "";
				strVatPercent = "";
				strLength = "";
				strBillIntervall = "";
				strBillIntervalDays = "";
				strDescription = "";
				strStartDate = "";
				strBillDate = "";

				try
				{
					SqlCommand theCommand;
					SqlDataReader theDataReader;
					string strSQLCommand;

					theCommand = new SqlCommand();
					theCommand.Connection = theDBConnection;
					theCommand.CommandType = CommandType.Text;

					strSQLCommand = "";
					// searchString is appended directly after the Active filter, so it must begin
					// with its own connector, such as " AND AgreementPost.BillID = ...". It passes
					// through string.Format as well, so any braces in it must be doubled.
					strSQLCommand = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

					theCommand.CommandText = string.Format(strSQLCommand, this.Name);

					theDBConnection.Open();
					theDataReader = theCommand.ExecuteReader();

					if (theDataReader.HasRows == true)
					{
						// Only the first matching row is read and copied. Any further matches are
						// ignored.
						theDataReader.Read();

						strOrderAgreementID = theDataReader["OrderAgreementID"].ToString();
						strTemplateAgreementID = theDataReader["TemplateAgreementID"].ToString();
						strAmount = theDataReader["Amount"].ToString();
						strPrice = theDataReader["Price"].ToString();
						strDiscount = theDataReader["Discount"].ToString();
						strVatText = theDataReader["VatText"].ToString();
						strVatPercent = theDataReader["VatPercent"].ToString();
						strLength = theDataReader["Length"].ToString();
						strBillIntervall = theDataReader["BillIntervall"].ToString();
						strBillIntervalDays = theDataReader["BillIntervallDays"].ToString();
						strDescription = theDataReader["Description"].ToString();
						strStartDate = theDataReader["StartDate"].ToString();
						strBillDate = theDataReader["BillDate"].ToString();
					}
					else
					{
						// When no active row matches, the method returns without inserting
						// anything.
						return;
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return;
				}
				finally
				{
					// Closing here lets the same connection object be opened again for the INSERT
					// below.
					theDBConnection.Close();
				}

				// DateCreated and DateModified receive the same timestamp, so a freshly copied
				// post shows no modification after creation.
				DateTime theDateTime = DateTime.Now;
				try
				{
					SqlCommand theCommand;
					string strSQLCommand;

					theCommand = new SqlCommand();
					theCommand.Connection = theDBConnection;
					theCommand.CommandType = CommandType.Text;

					strSQLCommand = "";
					strSQLCommand = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
						" VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

					theCommand.CommandText = string.Format(strSQLCommand, this.Name);
					// A null bill ID is sent as an empty string, because AddWithValue with a null
					// value would leave the parameter without a value and the command would fail.
					theCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
					theCommand.Parameters.AddWithValue("@OrderAgreementID", strOrderAgreementID);
					theCommand.Parameters.AddWithValue("@TemplateAgreementID", strTemplateAgreementID);
					theCommand.Parameters.AddWithValue("@Number", strNumber ?? "");
					// Numeric values read through the reader's string form may carry a comma
					// decimal separator under some cultures. Replacing it with a dot gives
					// "12.50", which SQL Server can convert to a number.
					theCommand.Parameters.AddWithValue("@Amount", strAmount.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@Discount", strDiscount.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@VatText", strVatText);
					theCommand.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@Length", strLength.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@BillIntervall", strBillIntervall.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@BillIntervallDays", strBillIntervalDays.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@Description", strDescription);
					// Dates are passed as the reader's string form of the original values, and the
					// server converts them back to dates.
					theCommand.Parameters.AddWithValue("@StartDate", strStartDate);
					theCommand.Parameters.AddWithValue("@BillDate", strBillDate);
					theCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(theDateTime));
					theCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(theDateTime));
					theCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					theCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					theDBConnection.Open();
					// ExecuteReader runs the INSERT. The returned reader is not read, and it is
					// closed when the connection closes in the finally block.
					SqlDataReader theDataReaderTemp = theCommand.ExecuteReader();
				}
				catch (SqlException ex)
				{
					// A failed insert is only reported. The method returns normally, so callers
					// get no signal that the copy did not happen.
					SqlExceptionError(ex);
				}
				finally
				{
					theDBConnection.Close();
				}
			}
		}

		/// <summary>
		/// Duplicates one active ServicePost row onto another bill, in the same two steps as the
		/// agreement copy: read the first row matching searchString, then insert a copy with a new
		/// BillID, post Number, timestamp and user. Service posts have no length, interval or start
		/// date, so fewer fields are carried over.
		/// </summary>
		void CopyServicePostToBill(string searchString, string newBillID)
		{
			using (SqlConnection theDBConnection = ConnectToDatabase(databaseConnection2))
			{
				string strOrderServiceID;
				string strTemplateServiceID;
				string strAmount;
				string strPrice;
				string strDiscount;
				string strVatText;
				string strVatPercent;
				string strDescription;

				// As in the agreement copy, a post number is obtained before it is known whether
				// any service row matches.
				string strNumber = GetNewPostNumber();
				string strBillDate;

				strOrderServiceID = "";
				strTemplateServiceID = "";
				strAmount = "";
				strPrice = "";
				strDiscount = "";
				strVatText = "";
				strVatPercent = "";
				strDescription = "";
				strBillDate = "";

				try
				{
					SqlCommand theCommand;
					SqlDataReader theDataReader;
					string strSQLCommand;

					theCommand = new SqlCommand();
					theCommand.Connection = theDBConnection;
					theCommand.CommandType = CommandType.Text;

					strSQLCommand = "";
					// searchString must supply its own leading connector, such as " AND ...",
					// since it is appended straight after the Active condition.
					strSQLCommand = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

					theCommand.CommandText = string.Format(strSQLCommand, this.Name);

					theDBConnection.Open();
					theDataReader = theCommand.ExecuteReader();

					if (theDataReader.HasRows == true)
					{
						// Only the first matching service row is copied, even when the search
						// matches several.
						theDataReader.Read();

						strOrderServiceID = theDataReader["OrderServiceID"].ToString();
						strTemplateServiceID = theDataReader["TemplateServiceID"].ToString();
						strAmount = theDataReader["Amount"].ToString();
						strPrice = theDataReader["Price"].ToString();
						strDiscount = theDataReader["Discount"].ToString();
						strVatText = theDataReader["VatText"].ToString();
						strVatPercent = theDataReader["VatPercent"].ToString();
						strDescription = theDataReader["Description"].ToString();
						strBillDate = theDataReader["BillDate"].ToString();
					}
					else
					{
						// No match means no insert and no error report.
						return;
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return;
				}
				finally
				{
					// The connection must be closed before it is opened again for the INSERT.
					theDBConnection.Close();
				}

				DateTime theDateTime = DateTime.Now;
				try
				{
					SqlCommand theCommand;
					string strSQLCommand;

					theCommand = new SqlCommand();
					theCommand.Connection = theDBConnection;
					theCommand.CommandType = CommandType.Text;

					strSQLCommand = "";
					strSQLCommand = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
						" VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

					theCommand.CommandText = string.Format(strSQLCommand, this.Name);
					theCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
					theCommand.Parameters.AddWithValue("@OrderServiceID", strOrderServiceID);
					theCommand.Parameters.AddWithValue("@TemplateServiceID", strTemplateServiceID);
					theCommand.Parameters.AddWithValue("@Number", strNumber ?? "");
					// Commas in numeric fields become dots so the server can convert the strings
					// to numbers regardless of the client culture that formatted them.
					theCommand.Parameters.AddWithValue("@Amount", strAmount.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@Discount", strDiscount.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@VatText", strVatText);
					theCommand.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
					theCommand.Parameters.AddWithValue("@Description", strDescription);
					theCommand.Parameters.AddWithValue("@BillDate", strBillDate);
					theCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(theDateTime));
					theCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(theDateTime));
					theCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					theCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					theDBConnection.Open();
					// The INSERT runs through ExecuteReader. Closing the connection in the finally
					// block releases the unread reader.
					SqlDataReader theDataReaderTemp = theCommand.ExecuteReader();
				}
				catch (SqlException ex)
				{
					// Insert errors are reported and swallowed, so the caller cannot detect a
					// missing copy from this method.
					SqlExceptionError(ex);
				}
				finally
				{
					theDBConnection.Close();
				}
			}
		}
	}
}
