/*
 * Computes credit-bill totals, reloads the cached currency list and the numbering settings, counts
 * table rows, and copies agreement and service posts onto a bill, all through the connection
 * returned by ConnectToDatabase(databaseConnection2). Each method builds its own connection
 * object, opens it just before each query and closes it in a finally block, so one SqlConnection
 * is opened and closed several times in sequence. Results go either into return values or into
 * form fields such as currency, priceGroup and the minimum and increment number settings, which
 * the rest of the form reads. SQL errors go to SqlExceptionError, and the method then returns a
 * neutral value or leaves early.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Ekonomi;
using System.Data.SqlClient;
using System.Management;
using ZXing;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Password : System.Windows.Forms.Form
    {
        /// <summary>
        /// Adds up the active agreement, service and fee posts linked to one credit bill and
        /// returns one total chosen by type. The bill is picked by creditBillID when one is given,
        /// otherwise by an active CreditBill whose BillNumber equals number, optionally narrowed by
        /// currency. All three tables add to the same running totals, so the result covers every
        /// post kind on the bill.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With both keys blank after trimming there is nothing to look up, so 0 is returned
            // without touching the database, whatever type was asked for.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            //If type = 1 Return Total Amount VAT
            //If type = 2 Return Total Amount Price
            //If type = 3 Return Total Amount Price+VAT

            SqlDataReader myReaderAgreementPost;
            SqlDataReader myReaderServicePost;
            SqlDataReader myReaderFeePost;

            String mySQLCommandAgreementPost;
            String mySQLCommandServicePost;
            String mySQLCommandFeePost;
            SqlCommand myCommandAgreementPost;
            SqlCommand myCommandServicePost;
            SqlCommand myCommandFeePost;

            // The new instance is replaced at once by the connection from ConnectToDatabase; that
            // one connection is then opened and closed once for each of the three post tables
            // below.
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);


            // Running totals shared by all three post loops: tmpReturnValue holds the net price,
            // tmpVAT the VAT alone, tmpPriceVAT the price including VAT and tmpCount the number of
            // post rows read. tmpPrice holds only the current row's net price.
            Double tmpVAT = 0;
            Double tmpPrice = 0;
            Double tmpPriceVAT = 0;
            Double tmpCount = 0;
            Double tmpReturnValue = 0;

            Double tmpAmount = 0;

            // The caller's currency code is kept in currencyValue because the parameter itself is
            // reused below to hold the SQL filter fragment. A null currency also passes the != ""
            // tests, so it adds the filter and binds @Currency to an empty string.
            String currencyValue = currency;
            if (currency != "")
            {
                // The fragment is appended only to the bill-number queries; when an ID is given,
                // the ID alone picks the bill and currency has no effect on the result.
                currency = " AND CreditBill.Currency = @Currency";
            }


            //AgreementPost
            try
            {
                myCommandAgreementPost = new SqlCommand();
                myCommandAgreementPost.Connection = myConnection;
                myCommandAgreementPost.CommandType = System.Data.CommandType.Text;

                mySQLCommandAgreementPost = "";
                mySQLCommandAgreementPost = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // A non-empty creditBillID joins the link table directly on CreditBillID.
                // Otherwise the link table is joined to CreditBill, the bill is found by its
                // number, and the bill itself must be active as well.
                if (creditBillID != "")
                {
                    mySQLCommandAgreementPost = mySQLCommandAgreementPost + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    mySQLCommandAgreementPost = mySQLCommandAgreementPost + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency + "";
                }

                // The query text has no {0} item, so String.Format leaves it unchanged.
                // @CreditBillID and @Number are both always bound even though each query uses only
                // one of them; @Currency is bound only when a code was given, matching the
                // fragment added above.
                myCommandAgreementPost.CommandText = String.Format(mySQLCommandAgreementPost, this.Name);
                myCommandAgreementPost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommandAgreementPost.Parameters.AddWithValue("@Number", number ?? "");
                if (currencyValue != "")
                {
                    myCommandAgreementPost.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }
                // The connection is opened only here and closed in finally, so the ServicePost
                // section can open the same object again.
                myConnection.Open();

                myReaderAgreementPost = myCommandAgreementPost.ExecuteReader();

                // With no matching rows the loop is skipped and the totals stay as they are, so a
                // bill with no agreement posts simply adds nothing.
                if (myReaderAgreementPost.HasRows)
                {
                    while (myReaderAgreementPost.Read())
                    {
                        Int16 tmpBillIntervallDays;
                        DateTime tmpDate = new DateTime();

                        tmpBillIntervallDays = Convert.ToInt16(myReaderAgreementPost["BillIntervallDays"].ToString());
                       // Agreement rows get their net amount from CalculateAgreementPrice, which
                       // receives price, amount, discount, billing interval and interval days,
                       // each read as text and converted to double.
                       tmpPrice = CalculateAgreementPrice(Convert.ToDouble(myReaderAgreementPost["Price"].ToString()), 
												 Convert.ToDouble(myReaderAgreementPost["Amount"].ToString()),
												 Convert.ToDouble(myReaderAgreementPost["Discount"].ToString()),
                                                 Convert.ToDouble(myReaderAgreementPost["BillIntervall"].ToString()), 
                                                 Convert.ToDouble(myReaderAgreementPost["BillIntervallDays"].ToString())
                                                 );
                       tmpReturnValue = tmpReturnValue + tmpPrice;
                        // Price with VAT scales the net price by (VatPercent + 100) / 100, and VAT
                        // alone by VatPercent / 100. For example, net 200 at 25 percent adds 250
                        // to tmpPriceVAT and 50 to tmpVAT. The service and fee loops use the same
                        // two formulas.
                        tmpPriceVAT = ((Convert.ToDouble(myReaderAgreementPost["VatPercent"].ToString()) + 100) / 100) * tmpPrice + tmpPriceVAT;
                        tmpVAT = Convert.ToDouble(myReaderAgreementPost["VatPercent"].ToString()) * tmpPrice / 100 + tmpVAT;
                        tmpCount = tmpCount + 1;
                    }
                }
            }
            catch (SqlException myError)
            {
                // An SQL error in any of the three sections discards every total gathered so far
                // and returns 0 for every type.
                SqlExceptionError(myError);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }



            //ServicePost
            try
            {
                // Service posts follow the same steps as agreement posts but have no interval
                // columns, so their net amount is computed inline.
                myCommandServicePost = new SqlCommand();
                myCommandServicePost.Connection = myConnection;
                myCommandServicePost.CommandType = System.Data.CommandType.Text;

                mySQLCommandServicePost = "";
                mySQLCommandServicePost = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {
                    mySQLCommandServicePost = mySQLCommandServicePost + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    mySQLCommandServicePost = mySQLCommandServicePost + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency + "";
                }



                myCommandServicePost.CommandText = String.Format(mySQLCommandServicePost, this.Name);
                myCommandServicePost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommandServicePost.Parameters.AddWithValue("@Number", number ?? "");
                if (currencyValue != "")
                {
                    myCommandServicePost.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }
                // The connection is reopened for this query after the agreement section closed it.
                myConnection.Open();

                myReaderServicePost = myCommandServicePost.ExecuteReader();
                if (myReaderServicePost.HasRows)
                {
                    while (myReaderServicePost.Read())
                    {
                        // The net amount of a service row is Price × Amount, reduced by the
                        // Discount percent. For example, price 100, amount 3 and discount 10 give
                        // 300, then (100 − 10) / 100 × 300 = 270.
                        tmpAmount = Convert.ToDouble(myReaderServicePost["Price"].ToString()) * Convert.ToDouble(myReaderServicePost["Amount"].ToString());
                        tmpPrice = (100 - Convert.ToDouble(myReaderServicePost["Discount"].ToString())) / 100 * tmpAmount;
                        tmpReturnValue = tmpReturnValue + tmpPrice;
                        tmpPriceVAT = ((Convert.ToDouble(myReaderServicePost["VatPercent"].ToString()) + 100) / 100) * tmpPrice + tmpPriceVAT;
                        tmpVAT = Convert.ToDouble(myReaderServicePost["VatPercent"].ToString()) * tmpPrice / 100 + tmpVAT;
                        tmpCount = tmpCount + 1;
                    }
                }
            }
            catch (SqlException myError)
            {
                SqlExceptionError(myError);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }


            //FeePost
            try
            {
                // Fee posts have the simplest shape: only a price and a VAT percent are read.
                myCommandFeePost = new SqlCommand();
                myCommandFeePost.Connection = myConnection;
                myCommandFeePost.CommandType = System.Data.CommandType.Text;

                mySQLCommandFeePost = "";
                mySQLCommandFeePost = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    mySQLCommandFeePost = mySQLCommandFeePost + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    mySQLCommandFeePost = mySQLCommandFeePost + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency + "";
                }



                myCommandFeePost.CommandText = String.Format(mySQLCommandFeePost, this.Name);
                myCommandFeePost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommandFeePost.Parameters.AddWithValue("@Number", number ?? "");
                if (currencyValue != "")
                {
                    myCommandFeePost.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }
                // The connection is opened a third time for the fee query.
                myConnection.Open();

                myReaderFeePost = myCommandFeePost.ExecuteReader();
                if (myReaderFeePost.HasRows)
                {
                    while (myReaderFeePost.Read())
                    {
                        // Fee rows have no amount or discount, so the stored Price is itself the
                        // net value that is added.
                        tmpPrice =
                            Convert.ToDouble(myReaderFeePost["Price"].ToString());
                        tmpReturnValue = tmpReturnValue + tmpPrice;
                        tmpPriceVAT = ((Convert.ToDouble(myReaderFeePost["VatPercent"].ToString()) + 100) / 100) * tmpPrice + tmpPriceVAT;
                        tmpVAT = Convert.ToDouble(myReaderFeePost["VatPercent"].ToString()) * tmpPrice / 100 + tmpVAT;
                        tmpCount = tmpCount + 1;
                    }
                }
            }
            catch (SqlException myError)
            {
                SqlExceptionError(myError);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }




            // Besides the three totals listed at the top, type 4 returns the number of post rows
            // read across all three tables. Any other type returns 0 even when posts were found.
            if (type == 1)
            {
                return tmpVAT;
            }
            if (type == 2)
            {
                return tmpReturnValue;
            }
            if (type == 3)
            {
                return tmpPriceVAT;
            }
            if (type == 4)
            {
                return tmpCount;
            }
            return 0;
        }

        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return  GetCreditBillAmount(creditBillID, number,type,"");
        }

        /// <summary>
        /// Rebuilds the form's currency array from the active Currency rows. When the array already
        /// holds entries, a reload happens only if some Currency row has a DateModified within the
        /// last eight hours; otherwise the method returns and keeps the existing array. A null or
        /// empty array always triggers a full load. The array is sized by a count query first and
        /// then filled by a second query.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            Int32 tmpCurrencyNumber;
            Int32 tmpCounter;
            SqlDataReader myReaderCurrency;

            SqlCommand myCommandCurrency;

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            //Skall DB uppdateras
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    myCommandCurrency = new SqlCommand();
                    myCommandCurrency.Connection = myConnection;
                    myCommandCurrency.CommandType = System.Data.CommandType.Text;
                    string mySQLCommandCurrency = "";
                    // The cutoff is formatted by ConvertToSqlDateTime and placed in quotes inside
                    // the SQL text. Any row, active or not, modified after that moment counts as a
                    // change.
                    mySQLCommandCurrency = "SELECT TOP 1  CurrencyID FROM Currency WHERE " +
                                            " DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";
                    myCommandCurrency.CommandText = String.Format(mySQLCommandCurrency, this.Name);
                    myConnection.Open();
                    myReaderCurrency = myCommandCurrency.ExecuteReader();
                    // Finding one recent row is enough to go on to the full reload; the row's
                    // value itself is not used.
                    if (myReaderCurrency.HasRows)
                    {
                        myReaderCurrency.Read();
                    }
                    else
                    {
                        // No recent change means the cached array stays as it is.
                        myConnection.Close();
                        return;
                    }
                }
                catch (SqlException myError)
                {
                    // On an SQL error the old array is kept and nothing is reloaded.
                    SqlExceptionError(myError);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }

            tmpCurrencyNumber = 0;

            try
            {
                myCommandCurrency = new SqlCommand();
                myCommandCurrency.Connection = myConnection;
                myCommandCurrency.CommandType = System.Data.CommandType.Text;
                string mySQLCommandCurrency = "";
                // The count sizes the array before the rows are read. Both queries filter on
                // Active = 'True' so that the count and the rows describe the same set.
                mySQLCommandCurrency = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                myCommandCurrency.CommandText = String.Format(mySQLCommandCurrency, this.Name);
                myConnection.Open();
                myReaderCurrency = myCommandCurrency.ExecuteReader();
                if (myReaderCurrency.HasRows)
                {
                    myReaderCurrency.Read();
                    tmpCurrencyNumber = Convert.ToInt32(myReaderCurrency["COUNT"].ToString());
                }
                else
                {
                    //ERROR DB
                    tmpCurrencyNumber = 0;
                }
            }
            catch (SqlException myError)
            {
                // The array has not been replaced yet at this point, so an error here leaves the
                // previous currencies in place.
                SqlExceptionError(myError);
                return;
            }
            finally
            {
                myConnection.Close();
            }


            try
            {
                currency = null;
            }
            catch (Exception e)
            {
            }

            // Every slot gets a fresh Currencies object first, so if fewer rows come back than
            // were counted, the remaining slots hold default objects rather than null. With a
            // count of 0 the array is empty and the read below is skipped.
            currency = new Currencies[tmpCurrencyNumber];
            tmpCounter = 0;
            while (tmpCounter < currency.Length)
            {
                currency[tmpCounter] = new Currencies();
                ++tmpCounter;
            }


            #region Läsa in valutor
            if (currency.Length > 0)
            {
                try
                {
                    myCommandCurrency = new SqlCommand();
                    myCommandCurrency.Connection = myConnection;
                    myCommandCurrency.CommandType = System.Data.CommandType.Text;
                    string mySQLCommandCurrency = "";
                    mySQLCommandCurrency = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    myCommandCurrency.CommandText = String.Format(mySQLCommandCurrency, this.Name);
                    myConnection.Open();
                    myReaderCurrency = myCommandCurrency.ExecuteReader();
                    tmpCounter = 0;
                    if (myReaderCurrency.HasRows)
                    {
                        // The tmpCounter bound stops rows added between the count and this read
                        // from overrunning the array; such rows are simply not loaded.
                        while (myReaderCurrency.Read() && tmpCounter < currency.Length)
                        {
                            currency[tmpCounter].International = myReaderCurrency["International"].ToString();
                            currency[tmpCounter].Name = myReaderCurrency["Name"].ToString();
                            currency[tmpCounter].Abbreviation = myReaderCurrency["Abbreviation"].ToString();
                            // Bit columns come back as "True" or "False" text, which
                            // Convert.ToBoolean parses; numeric columns go through their text form
                            // in the same way.
                            currency[tmpCounter].Suffix = Convert.ToBoolean(myReaderCurrency["Suffix"].ToString());
                            currency[tmpCounter].Decimals = Convert.ToInt16(myReaderCurrency["Decimals"].ToString());
                            currency[tmpCounter].Round = Convert.ToDouble(myReaderCurrency["Round"].ToString());
                            currency[tmpCounter].Divider = Convert.ToBoolean(myReaderCurrency["Divider"].ToString());
                            currency[tmpCounter].StringDivider = myReaderCurrency["StringDivider"].ToString();
                            currency[tmpCounter].UseInternational = Convert.ToBoolean(myReaderCurrency["UseInternational"].ToString());
                            currency[tmpCounter].UseAbbreviation = Convert.ToBoolean(myReaderCurrency["UseAbbreviation"].ToString());
                            currency[tmpCounter].Ignore = Convert.ToDouble(myReaderCurrency["Ignore"].ToString());
                            currency[tmpCounter].Redebit = Convert.ToDouble(myReaderCurrency["Redebit"].ToString());
                            currency[tmpCounter].RoundUp = Convert.ToBoolean(myReaderCurrency["RoundUp"].ToString());
                            currency[tmpCounter].RoundDown = Convert.ToBoolean(myReaderCurrency["RoundDown"].ToString());
                            currency[tmpCounter].Default = Convert.ToBoolean(myReaderCurrency["DefaultCurrency"].ToString());

                            ++tmpCounter;
                        }
                    }
                }
                catch (SqlException myError)
                {
                    // An error during this read leaves the new array partly filled: earlier slots
                    // hold data and the rest hold default objects.
                    SqlExceptionError(myError);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }

            #endregion
        }

        /// <summary>
        /// Loads numbering, price-group, reminder and file settings from the first active Settings
        /// row into form fields. Without such a row, every value falls back to a default, mostly 1
        /// or false. Only SqlException is caught; a column that fails to convert throws out of the
        /// method after the connection is closed.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader myReaderSettings;

            SqlCommand myCommandSettings;

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommandSettings = new SqlCommand();
                myCommandSettings.Connection = myConnection;
                myCommandSettings.CommandType = System.Data.CommandType.Text;
                string mySQLCommandSettings = "";
                mySQLCommandSettings = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                myCommandSettings.CommandText = String.Format(mySQLCommandSettings, this.Name);
                myConnection.Open();
                myReaderSettings = myCommandSettings.ExecuteReader();
                if (myReaderSettings.HasRows)
                {
                    myReaderSettings.Read();
                    // Each number series has a minimum stored as Int64 and a step stored as Int32.
                    minimumCustomerNumber = Convert.ToInt64(myReaderSettings["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(myReaderSettings["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(myReaderSettings["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(myReaderSettings["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(myReaderSettings["TicketNumberIncrement"].ToString());

                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    // priceGroup is always rebuilt as five entries, one for each PriceGroupNameN
                    // column, and replaces whatever array was there before.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    priceGroup[0].Name = myReaderSettings["PriceGroupName1"].ToString();
                    priceGroup[1].Name = myReaderSettings["PriceGroupName2"].ToString();
                    priceGroup[2].Name = myReaderSettings["PriceGroupName3"].ToString();
                    priceGroup[3].Name = myReaderSettings["PriceGroupName4"].ToString();
                    priceGroup[4].Name = myReaderSettings["PriceGroupName5"].ToString();

                    // The first price group must have a name, so a blank one becomes "1", the same
                    // name the defaults use; groups 2 to 5 may stay blank.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }


                    minimumOrderNumber = Convert.ToInt64(myReaderSettings["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(myReaderSettings["OrderNumberIncrement"].ToString());
                    // This flag decides whether orders use their own number series; it is read
                    // here only as a setting.
                    separateOrderNumber = Convert.ToBoolean(myReaderSettings["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(myReaderSettings["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(myReaderSettings["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(myReaderSettings["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(myReaderSettings["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(myReaderSettings["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(myReaderSettings["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(myReaderSettings["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(myReaderSettings["CreditBillNumberIncrement"].ToString());

                    // The reminder maximum and fee are read as Int32 and then cast to Int16 for
                    // their fields.
                    maxBillRemind = (Int16)Convert.ToInt32(myReaderSettings["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(myReaderSettings["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(myReaderSettings["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(myReaderSettings["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(myReaderSettings["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The description is taken as stored, so an empty column gives an empty
                    // string.
                    strUpdateFeeDescription = myReaderSettings["BillRemindUpdateDescription"].ToString();

                    // The file options are Int16 codes; the folder strings are kept exactly as
                    // read.
                    noteFileOption = Convert.ToInt16(myReaderSettings["NoteFileOption"].ToString());
                    noteFileFolder = myReaderSettings["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(myReaderSettings["CustomerFileOption"].ToString());
                    customerFileFolder = myReaderSettings["CustomerFileFolder"].ToString();
                }
                else
                {
                    // No active Settings row: every number series starts at 1 with step 1, price
                    // group 1 is named "1", separate order numbers are on, and the reminder
                    // features are off, with both maximum and fee set to 1.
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
                        catch (Exception e)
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
            catch (SqlException myError)
            {
                // After an SQL error the fields keep whatever they held, including any values
                // assigned before the error.
                SqlExceptionError(myError);
            }
            finally
            {
                myConnection.Close();
            }
        }





        /// <summary>
        /// Counts the rows of table that match conditions by counting the key column named after
        /// the table plus "ID". For example, table "Bill" with conditions "Active = 'True'" gives
        /// SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. Both arguments go
        /// into the SQL text as given, so conditions must be a complete predicate. Returns -1 on an
        /// SQL error.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand myCommand;
            SqlDataReader myReader;
            SqlConnection myConnection;
            Int64 intNumberOfRows = -1;
            String mySQLCommand;
            myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                mySQLCommand = "";
                mySQLCommand = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                // The caller's text also passes through String.Format, so a brace in table or
                // conditions is read as a format item.
                myCommand.CommandText = String.Format(mySQLCommand, this.Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // COUNT always yields one row, read here as Int32 and widened to the long
                    // result; -1 stays only if no row came back.
                    intNumberOfRows = Convert.ToInt32(myReader["COUNT"].ToString());
                }
                return intNumberOfRows;
            }
            catch (SqlException myError)
            {
                SqlExceptionError(myError);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Copies the first active AgreementPost row matched by searchString into a new active
        /// AgreementPost row attached to newBillID. The copy gets a fresh post number and has the
        /// current user and time as both creator and modifier. searchString is appended directly
        /// after the Active condition, so it must start with a connector such as " AND ...". If
        /// nothing matches or a query fails, no row is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString,  string newBillID)
        {
            SqlDataReader myReaderAgreement;

            SqlCommand myCommandAgreement;
            String mySQLCommand;
            String tmpPostOrderAgreementID;
            String tmpPostTemplateAgreementID;
            String tmpPostAmount;
            String tmpPostPrice;
            String tmpPostDiscount;
            String tmpPostVAT;
            String tmpPostVATText;
            String tmpPostLength;
            String tmpPostBillIntervall;
            String tmpPostBillIntervallDays;
            String tmpPostDescription;
            String tmpPostStartDate;
            String tmpPostBillDate;
            
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            // Every field starts empty so that all of them are assigned before the insert uses
            // them.
            tmpPostOrderAgreementID="";
            tmpPostTemplateAgreementID="";
            tmpPostAmount="";
            tmpPostPrice="";
            tmpPostDiscount="";
            tmpPostVAT="";
            tmpPostVATText="";
            tmpPostLength="";
            tmpPostBillIntervall="";
            tmpPostBillIntervallDays="";
            tmpPostDescription="";
            tmpPostStartDate="";
            tmpPostBillDate="";

            // The new post number is fetched before the lookup, so GetNewPostNumber runs even when
            // no source row is found and the method returns early.
            string tmpPostOrderNumber = GetNewPostNumber();

            #region Hämta historik
            try
            {
                myCommandAgreement = new SqlCommand();
                myCommandAgreement.Connection = myConnection;
                myCommandAgreement.CommandType = System.Data.CommandType.Text;
                mySQLCommand = "";
                // searchString is passed through String.Format along with the fixed text, so any
                // braces in it are read as format items.
                mySQLCommand = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                myCommandAgreement.CommandText = String.Format(mySQLCommand, this.Name);
                myConnection.Open();
                myReaderAgreement = myCommandAgreement.ExecuteReader();
                if (myReaderAgreement.HasRows)
                {
                    // Only the first row is read; further matches are ignored, so one call copies
                    // at most one post.
                    myReaderAgreement.Read();
                    // All values are kept as the text ToString returns, dates included, and are
                    // later sent as string parameters for the server to convert.
                    tmpPostOrderAgreementID = myReaderAgreement["OrderAgreementID"].ToString();
                    tmpPostTemplateAgreementID = myReaderAgreement["TemplateAgreementID"].ToString();
                    tmpPostAmount = myReaderAgreement["Amount"].ToString();
                    tmpPostPrice = myReaderAgreement["Price"].ToString();
                    tmpPostDiscount = myReaderAgreement["Discount"].ToString();
                    tmpPostVATText = myReaderAgreement["VatText"].ToString();
                    tmpPostVAT = myReaderAgreement["VatPercent"].ToString();
                    tmpPostLength = myReaderAgreement["Length"].ToString();
                    tmpPostBillIntervall = myReaderAgreement["BillIntervall"].ToString();
                    tmpPostBillIntervallDays = myReaderAgreement["BillIntervallDays"].ToString();
                    tmpPostDescription = myReaderAgreement["Description"].ToString();
                    tmpPostStartDate = myReaderAgreement["StartDate"].ToString();
                    tmpPostBillDate = myReaderAgreement["BillDate"].ToString();
                }
                else
                {
                    // No matching post means there is nothing to copy, and the method returns
                    // before inserting.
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
                myConnection.Close();
            }
            #endregion

            // One timestamp is used for both DateCreated and DateModified, so the two columns
            // match on the new row.
            DateTime today = DateTime.Now;

            #region Skapa post
            try
            {
                myCommandAgreement = new SqlCommand();
                myCommandAgreement.Connection = myConnection;
                myCommandAgreement.CommandType = System.Data.CommandType.Text;
                mySQLCommand = "";
                mySQLCommand = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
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
                myCommandAgreement.CommandText = String.Format(mySQLCommand, this.Name);
                // BillID comes from the argument rather than from the source row, which is what
                // attaches the copy to the new bill; Active is fixed to 'True' in the SQL text.
                myCommandAgreement.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommandAgreement.Parameters.AddWithValue("@OrderAgreementID", tmpPostOrderAgreementID);
                myCommandAgreement.Parameters.AddWithValue("@TemplateAgreementID", tmpPostTemplateAgreementID);
                myCommandAgreement.Parameters.AddWithValue("@Number", tmpPostOrderNumber ?? "");
                // Numeric text may carry a comma decimal separator from the current culture.
                // Replacing it with a dot, for example "12,50" to "12.50", lets the server convert
                // the string. IDs, text fields and dates are passed unchanged.
                myCommandAgreement.Parameters.AddWithValue("@Amount", tmpPostAmount.Replace(",", "."));
                myCommandAgreement.Parameters.AddWithValue("@Price", tmpPostPrice.Replace(",", "."));
                myCommandAgreement.Parameters.AddWithValue("@Discount", tmpPostDiscount.Replace(",", "."));
                myCommandAgreement.Parameters.AddWithValue("@VatText", tmpPostVATText);
                myCommandAgreement.Parameters.AddWithValue("@VatPercent", tmpPostVAT.Replace(",", "."));
                myCommandAgreement.Parameters.AddWithValue("@Length", tmpPostLength.Replace(",", "."));
                myCommandAgreement.Parameters.AddWithValue("@BillIntervall", tmpPostBillIntervall.Replace(",", "."));
                myCommandAgreement.Parameters.AddWithValue("@BillIntervallDays", tmpPostBillIntervallDays.Replace(",", "."));
                myCommandAgreement.Parameters.AddWithValue("@Description", tmpPostDescription);
                myCommandAgreement.Parameters.AddWithValue("@StartDate", tmpPostStartDate);
                myCommandAgreement.Parameters.AddWithValue("@BillDate", tmpPostBillDate);
                myCommandAgreement.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(today));
                myCommandAgreement.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(today));
                // A null user name is stored as an empty string in both user columns.
                myCommandAgreement.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommandAgreement.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();
                // ExecuteReader runs the INSERT; no result set is read, and the finally block
                // closes the connection.
                SqlDataReader myReader = myCommandAgreement.ExecuteReader();
            }
            catch (SqlException myError)
            {
                SqlExceptionError(myError);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
        }

        /// <summary>
        /// Does for ServicePost what CopyAgreementPostToBill does for AgreementPost: it copies the
        /// first active service post matched by searchString onto newBillID with a fresh post
        /// number. Service posts have no length, interval or start date, so fewer columns are
        /// copied. searchString must begin with a connector such as " AND ...".
        /// </summary>
        private void CopyServicePostToBill(string searchString,  string newBillID)
        {
            SqlDataReader myReaderService;

            SqlCommand myCommandService;
            String mySQLCommand;
            String tmpPostOrderServiceID;
            String tmpPostTemplateServiceID;
            String tmpPostAmount;
            String tmpPostPrice;
            String tmpPostDiscount;
            String tmpPostVAT;
            String tmpPostVATText;
            String tmpPostDescription;
            String tmpPostBillDate;

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            tmpPostOrderServiceID="";
            tmpPostTemplateServiceID="";
            tmpPostAmount="";
            tmpPostPrice="";
            tmpPostDiscount="";
            tmpPostVAT="";
            tmpPostVATText="";
            tmpPostDescription="";
            tmpPostBillDate="";
            // The number is taken before the lookup, so it is fetched even when no source row
            // exists.
            string tmpPostOrderNumber = GetNewPostNumber();
            #region Hämta historik
            try
            {
                myCommandService = new SqlCommand();
                myCommandService.Connection = myConnection;
                myCommandService.CommandType = System.Data.CommandType.Text;
                mySQLCommand = "";
                mySQLCommand = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                myCommandService.CommandText = String.Format(mySQLCommand, this.Name);
                myConnection.Open();
                myReaderService = myCommandService.ExecuteReader();
                if (myReaderService.HasRows)
                {
                    // Only the first matching row is copied; any others are ignored.
                    myReaderService.Read();
                    tmpPostOrderServiceID = myReaderService["OrderServiceID"].ToString();
                    tmpPostTemplateServiceID = myReaderService["TemplateServiceID"].ToString();
                    tmpPostAmount = myReaderService["Amount"].ToString();
                    tmpPostPrice = myReaderService["Price"].ToString();
                    tmpPostDiscount = myReaderService["Discount"].ToString();
                    tmpPostVATText = myReaderService["VatText"].ToString();
                    tmpPostVAT =  myReaderService["VatPercent"].ToString();
                    tmpPostDescription = myReaderService["Description"].ToString();
                    tmpPostBillDate = myReaderService["BillDate"].ToString();

                }
                else
                {
                    // No match means the method returns before inserting.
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
                myConnection.Close();
            }
            #endregion

            // A single timestamp fills both the created and the modified dates.
            DateTime today = DateTime.Now;

            #region Skapa post
            try
            {
                myCommandService = new SqlCommand();
                myCommandService.Connection = myConnection;
                myCommandService.CommandType = System.Data.CommandType.Text;
                mySQLCommand = "";
                mySQLCommand = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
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
                myCommandService.CommandText = String.Format(mySQLCommand, this.Name);
                // The new bill's ID replaces the source row's bill link; every other value comes
                // from the source row.
                myCommandService.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommandService.Parameters.AddWithValue("@OrderServiceID", tmpPostOrderServiceID);
                myCommandService.Parameters.AddWithValue("@TemplateServiceID", tmpPostTemplateServiceID);
                myCommandService.Parameters.AddWithValue("@Number", tmpPostOrderNumber ?? "");
                // Comma decimals are turned into dots so the server can convert the numeric
                // strings, for example "3,5" to "3.5".
                myCommandService.Parameters.AddWithValue("@Amount", tmpPostAmount.Replace(",", "."));
                myCommandService.Parameters.AddWithValue("@Price", tmpPostPrice.Replace(",", "."));
                myCommandService.Parameters.AddWithValue("@Discount", tmpPostDiscount.Replace(",", "."));
                myCommandService.Parameters.AddWithValue("@VatText", tmpPostVATText);
                myCommandService.Parameters.AddWithValue("@VatPercent", tmpPostVAT.Replace(",", "."));
                myCommandService.Parameters.AddWithValue("@Description", tmpPostDescription);
                myCommandService.Parameters.AddWithValue("@BillDate", tmpPostBillDate);
                myCommandService.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(today));
                myCommandService.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(today));
                myCommandService.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommandService.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();
                // The INSERT runs through ExecuteReader; no result set is read, and the connection
                // closes in finally.
                SqlDataReader myReader = myCommandService.ExecuteReader();
            }
            catch (SqlException myError)
            {
                SqlExceptionError(myError);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
        }
    }
}
