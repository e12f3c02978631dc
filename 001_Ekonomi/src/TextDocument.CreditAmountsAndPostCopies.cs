/*
 * Reads credit bill totals, the currency list, the active settings row and row counts from SQL
 * Server, and copies single agreement or service posts onto another bill. Every method gets its
 * connection from ConnectToDatabase(databaseConnection2) and runs its commands in separate
 * try/catch/finally blocks. Each block opens that same connection object and closes it in finally,
 * so the next block can open it again. SQL errors go to SqlExceptionError and are not rethrown, so
 * callers see 0, -1 or an early return instead of an exception. Settings and currencies are
 * written into form fields that other form code reads. The copy methods insert only after the read
 * of their source row found a match.
 */
using System;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Management;

namespace Ekonomi
{
    public partial class TextDocument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Function for getting credit bill amount.
        /// </summary>
        /// <param name="creditBillID">CreditBillID.</param>
        /// <param name="number">Credit bill number.</param>
        /// <param name="type">1 = VAT only, 2 = Excluding VAT, 3 = Including VAT, 4 = Number of posts.</param>
        /// <param name="currency">Currency of credit bill</param>
        /// <returns>Amount of credit bill posts.</returns>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With both the id and the number blank no bill can be chosen, so every type returns 0
            // without querying the database.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            // These accumulators run across all three post queries below: sumExclusiveVat is the
            // net sum, totalVat the VAT part, sumVat the gross sum and numberOfPosts the row
            // count, while tempSum holds the current row's net amount.
            double tempSum = 0;
            double sumVat = 0;
            double sumExclusiveVat = 0;
            double totalVat = 0;
            double numberOfPosts = 0;

            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            // The parameter variable is reused for an SQL fragment on the next lines, so the
            // caller's currency text is kept here and bound later as @Currency.
            string currencyValue = currency;
            // A non-empty currency turns into an extra AND clause. That clause and its parameter
            // are only used in the bill-number branches, so a currency has no effect when
            // creditBillID is given.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSql = "";
                // Agreement post
                strSql = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A non-empty creditBillID takes precedence: posts are matched by id through the
                // link table alone, and number and currency are ignored. Otherwise the credit bill
                // is found by BillNumber and must itself be active.
                if (creditBillID != "")
                {
                    strSql = strSql + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strSql = strSql + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    if (currency != "")
                    {
                        myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                    }
                }
                // The query text contains no format items, so string.Format returns it unchanged
                // and Name is not inserted.
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read() == true)
                    {
                        short orderInterval = 0;

                        orderInterval = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        // The net amount of an agreement row comes from CalculateAgreementPrice,
                        // which gets price, amount, discount, interval and interval days. The
                        // selected Length column is not passed to it.
                        tempSum = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        sumExclusiveVat = sumExclusiveVat + tempSum;
                        // The gross amount is net times (100 + VAT percent) / 100. Example: net
                        // 200 at 25 percent adds 1.25 * 200 = 250 to sumVat.
                        sumVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / (100) * tempSum + sumVat;
                        // Only the VAT part is added here: 25 * 200 / 100 = 50 for the same row.
                        // So sumVat equals sumExclusiveVat plus totalVat, up to floating-point
                        // rounding.
                        totalVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) * tempSum) / 100 + totalVat;
                        numberOfPosts = numberOfPosts + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                // An error in any of the three queries discards the partial sums and returns 0,
                // which the caller cannot tell apart from a bill with no posts.
                SqlExceptionError(error);
                return 0;
            }
            finally
            {
                // Closing here is needed because the next query calls Open on the same connection
                // object.
                myConnection.Close();
            }

            // Service posts are selected with the same id-or-number rules as the agreement posts
            // and add to the same accumulators.
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSql = "";

                // Service post
                strSql = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    strSql = strSql + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strSql = strSql + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    if (currency != "")
                    {
                        myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                    }
                }
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    double tempUnitPrice;
                    double tempTotalPrice;

                    while (myReader.Read() == true)
                    {
                        tempUnitPrice = Convert.ToDouble(myReader["Price"].ToString());
                        tempTotalPrice = tempUnitPrice * Convert.ToDouble(myReader["Amount"].ToString());
                        // Discount is a percentage of price times amount. Example: price 80,
                        // amount 3, discount 10 gives 240 * 0.9 = 216 net; at 25 percent VAT the
                        // row then adds 270 to sumVat and 54 to totalVat.
                        tempSum = ((100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100) * tempTotalPrice;
                        sumExclusiveVat = sumExclusiveVat + tempSum;
                        sumVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / (100) * tempSum + sumVat;
                        totalVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) * tempSum) / 100 + totalVat;
                        numberOfPosts = numberOfPosts + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }

            // Fee posts are the third source. They have no amount or discount column, so each
            // row's price is taken as its net amount.
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSql = "";

                // Fee post
                strSql = @"SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    strSql = strSql + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strSql = strSql + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    if (currency != "")
                    {
                        myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                    }
                }
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read() == true)
                    {
                        tempSum = Convert.ToDouble(myReader["Price"].ToString());
                        sumExclusiveVat = sumExclusiveVat + tempSum;
                        sumVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / (100) * tempSum + sumVat;
                        totalVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) * tempSum) / 100 + totalVat;
                        numberOfPosts = numberOfPosts + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }

            // type chooses which accumulator is returned. Any value other than 1 to 4 returns 0
            // even though all three queries ran. Type 4 counts agreement, service and fee rows
            // together.
            if (type == 1)
            {
                return totalVat;
            }
            else if (type == 2)
            {
                return sumExclusiveVat;
            }
            else if (type == 3)
            {
                return sumVat;
            }
            else if (type == 4)
            {
                return numberOfPosts;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Function for getting credit bill amount.
        /// </summary>
        /// <param name="creditBillID">CreditBillID.</param>
        /// <param name="number">Credit bill number.</param>
        /// <param name="type">1 = VAT only, 2 = Excluding VAT, 3 = Including VAT, 4 = Number of posts.</param>
        /// <returns>Amount of credit bill posts.</returns>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // An empty currency means no currency clause is added, so posts of every currency on
            // the matching bill are summed.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        /// <summary>
        /// Update currency list from database.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // An existing, non-empty currency array is kept unless some Currency row changed in
            // the last 8 hours; a null or empty array skips this check and always reloads.
            if (currency != null)
            {
                if (currency.Length > 0)
                {
                    try
                    {
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = CommandType.Text;
                        string strSql = "";
                        // The window is the local clock minus 8 hours, formatted by
                        // ConvertToSqlDateTime. There is no Active filter, so a change to an
                        // inactive currency also triggers a reload.
                        strSql = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime((DateTime.Now).AddHours(-8)) + "' ";
                        myCommand.CommandText = string.Format(strSql, Name);
                        myConnection.Open();
                        myReader = myCommand.ExecuteReader();
                        if (myReader.HasRows)
                        {
                            // The row is read only to confirm that a recent change exists; its
                            // value is not used.
                            myReader.Read();
                        }
                        else
                        {
                            // When nothing changed recently, the method returns and the cached
                            // array stays as it is.
                            myConnection.Close();
                            return;
                        }
                    }
                    catch (SqlException error)
                    {
                        // If the freshness check fails, the method returns before the array is
                        // touched, so the old currencies remain.
                        SqlExceptionError(error);
                        return;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                }
            }

            // The count of active currencies sizes the new array. If the count query fails, the
            // method returns and the previous array is kept.
            Int32 lenCurrency = 0;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSql = "";
                strSql = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    lenCurrency = Convert.ToInt32(myReader["COUNT"].ToString());
                }
                else
                {
                    lenCurrency = 0;
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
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
            catch
            {
            }


            // From here on the previous list is replaced. If the following data query fails, the
            // entries keep the default values of new Currencies objects.
            currency = new Currencies[lenCurrency];
            for (Int32 intTemp = 0; intTemp < currency.Length; intTemp++)
            {
                currency[intTemp] = new Currencies();
            }


            // Zero active currencies leaves an empty array, which also makes the next call skip
            // the 8-hour check and reload fully.
            if (currency.Length != 0)
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string strSql = "";
                    strSql = @"SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    myCommand.CommandText = string.Format(strSql, Name);
                    myConnection.Open();
                    myReader = myCommand.ExecuteReader();
                    Int32 currencyCount = 0;
                    if (myReader.HasRows)
                    {
                        // The length guard stops filling once the array is full, so rows added
                        // after the count are dropped. With fewer rows, trailing entries stay at
                        // their defaults. There is no ORDER BY, so the array order is whatever the
                        // server returns.
                        while (myReader.Read() == true && currencyCount < currency.Length)
                        {
                            currency[currencyCount].International = myReader["International"].ToString();
                            currency[currencyCount].Name = myReader["Name"].ToString();
                            currency[currencyCount].Abbreviation = myReader["Abbreviation"].ToString();
                            // bit columns read through ToString give "True" or "False", which
                            // Convert.ToBoolean accepts. A NULL gives an empty string and a
                            // FormatException, which the SqlException handler below does not
                            // catch.
                            currency[currencyCount].Suffix = Convert.ToBoolean(myReader["Suffix"].ToString());
                            currency[currencyCount].Decimals = Convert.ToInt16(myReader["Decimals"].ToString());
                            currency[currencyCount].Round = Convert.ToDouble(myReader["Round"].ToString());
                            currency[currencyCount].Divider = Convert.ToBoolean(myReader["Divider"].ToString());
                            currency[currencyCount].StringDivider = myReader["StringDivider"].ToString();
                            currency[currencyCount].UseInternational = Convert.ToBoolean(myReader["UseInternational"].ToString());
                            currency[currencyCount].UseAbbreviation = Convert.ToBoolean(myReader["UseAbbreviation"].ToString());
                            currency[currencyCount].Ignore = Convert.ToDouble(myReader["Ignore"].ToString());
                            currency[currencyCount].Redebit = Convert.ToDouble(myReader["Redebit"].ToString());
                            currency[currencyCount].RoundUp = Convert.ToBoolean(myReader["RoundUp"].ToString());
                            currency[currencyCount].RoundDown = Convert.ToBoolean(myReader["RoundDown"].ToString());
                            // The DefaultCurrency column fills the Default property.
                            currency[currencyCount].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());
                            currencyCount = currencyCount + 1;
                        }
                    }
                }
                catch (SqlException error)
                {
                    // A failure while reading leaves the entries filled so far and defaults in the
                    // rest.
                    SqlExceptionError(error);
                }
                finally
                {
                    myConnection.Close();
                }
            }
        }
        /// <summary>
        /// Loads database settings.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // Retrieve minimum customer number
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSql = "";
                // TOP 1 without ORDER BY means that, when several active settings rows exist, the
                // one used is not fixed. The numbering minimums and increments, price group names,
                // reminder options and file options all come from this single row.
                strSql = @"SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                // With a row, every field below comes from it. Without one, the else branch writes
                // fixed defaults.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    minimumCustomerNumber = Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(myReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());

                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch
                        {
                        }
                    }
                    // The price group array is always rebuilt with five fresh entries, one per
                    // PriceGroupName column, in column order.
                    priceGroup = new PriceGroup[5];
                    for (Int32 intI = 0; intI < priceGroup.Length; intI++)
                    {
                        priceGroup[intI] = new PriceGroup();
                    }
                    priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = myReader["PriceGroupName5"].ToString();
                    // The first price group must have a name, so a blank or whitespace-only name
                    // becomes "1", the same as the default when no settings row exists. Groups 2
                    // to 5 may stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    minimumOrderNumber = Convert.ToInt64(myReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(myReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(myReader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(myReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(myReader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(myReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(myReader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(myReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(myReader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(myReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(myReader["CreditBillNumberIncrement"].ToString());

                    // These values are parsed as Int32 and then cast to short. In the default
                    // unchecked context a value above 32767 wraps, for example 40000 becomes
                    // -25536.
                    maxBillRemind = (short)Convert.ToInt32(myReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(myReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(myReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = myReader["BillRemindUpdateDescription"].ToString();

                    // The note and customer file options are numeric codes stored as short, each
                    // paired with a folder path from the same row.
                    noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                    noteFileFolder = myReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                    customerFileFolder = myReader["CustomerFileFolder"].ToString();

                }
                else
                {
                    // Defaults when no active settings row exists: every number series starts at 1
                    // with step 1, customer numbers are not generated, order numbers are kept
                    // separate, and one reminder with fee 1 is allowed. noteFileOption,
                    // noteFileFolder, customerFileOption and customerFileFolder are not assigned
                    // here and keep their earlier values.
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
                        catch
                        {
                        }
                    }
                    priceGroup = new PriceGroup[5];
                    for (Int32 intI = 0; intI < priceGroup.Length; intI++)
                    {
                        priceGroup[intI] = new PriceGroup();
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
            catch (SqlException error)
            {
                // On an SQL error the fields not yet assigned in this call keep whatever values
                // they had before.
                SqlExceptionError(error);
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Get number of rows in a table.
        /// </summary>
        /// <param name="table">Name of table to check.</param>
        /// <param name="conditions">Conditions for what should be count, example:"Active = 'True'"</param>
        /// <returns>Number of rows in a table.</returns>
        private Int64 CountRowsInTable(string table, string conditions)
        {
            // -1 is returned both when the query fails and when no row is read, so it marks
            // "unknown" rather than zero.
            Int64 countRows = -1;
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSql = "";
                // The counted column is <table>.<table>ID, so the table must have a key column
                // named that way. conditions is inserted after WHERE as written and must be a
                // non-empty SQL condition. Example: "Currency" with "Active = 'True'" gives SELECT
                // COUNT (Currency.CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'.
                strSql = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // COUNT without GROUP BY yields one row, so a successful query replaces the -1
                    // with the actual count, including 0.
                    countRows = Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }
            return countRows;
        }
        /// <summary>
        /// Copies Agreement post to a new bill, normaly used when new bill for old order id generated.
        /// </summary>
        /// <param name="searchString">Should be unique search string for a specific post.</param>
        /// <param name="newBillID">Bill ID of the new bill to add post to.</param>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            string strSql = "";
            myConnection = ConnectToDatabase(databaseConnection2);
            // strSql is still empty here, so every copied value starts as an empty string until
            // the source row is read.
            String temp_OrderAgreementID = strSql;
            String temp_TemplateAgreementID = strSql;
            String temp_Amount = strSql;
            String temp_Price = strSql;
            String temp_Discount = strSql;
            String temp_VatText = strSql;
            String temp_VatPercent = strSql;
            String temp_Length = strSql;
            String temp_BillIntervall = strSql;
            String temp_BillIntervallDays = strSql;
            String temp_Description = strSql;
            String temp_StartDate = strSql;
            String temp_BillDate = strSql;
            // The new post number is requested before the source row is read, so it is requested
            // even when nothing gets copied.
            String temp_NumberOfPostNumbersUsed = GetNewPostNumber();
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strSql = "";
                // searchString is appended directly after the Active test and must therefore begin
                // with its own " AND". Only the first matching row is read, so it should single
                // out one post, for example " AND AgreementPost.AgreementPostID = 12".
                strSql = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    temp_OrderAgreementID = myReader["OrderAgreementID"].ToString();
                    temp_TemplateAgreementID = myReader["TemplateAgreementID"].ToString();
                    temp_Amount = myReader["Amount"].ToString();
                    temp_Price = myReader["Price"].ToString();
                    temp_Discount = myReader["Discount"].ToString();
                    temp_VatText = myReader["VatText"].ToString();
                    temp_VatPercent = myReader["VatPercent"].ToString();
                    temp_Length = myReader["Length"].ToString();
                    temp_BillIntervall = myReader["BillIntervall"].ToString();
                    temp_BillIntervallDays = myReader["BillIntervallDays"].ToString();
                    temp_Description = myReader["Description"].ToString();
                    temp_StartDate = myReader["StartDate"].ToString();
                    temp_BillDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // With no matching post, the method returns without inserting; the finally
                    // block still closes the connection.
                    return;
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            // One timestamp is taken so that DateCreated and DateModified of the copy are
            // identical.
            DateTime tempDate = DateTime.Now;


            // Insert new Agreement post

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strSql = "";
                // The copy keeps the source's order and template links, quantities, prices, VAT,
                // length, interval and dates. It gets the new BillID, the new post Number, fresh
                // audit fields and Active 'True'.
                strSql = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderAgreementID", temp_OrderAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", temp_TemplateAgreementID);
                myCommand.Parameters.AddWithValue("@Number", temp_NumberOfPostNumbersUsed ?? "");
                // Numeric values read through ToString follow the current culture and may carry a
                // decimal comma. They are sent as strings with a period so the server can convert
                // them to numbers.
                myCommand.Parameters.AddWithValue("@Amount", temp_Amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", temp_Price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", temp_Discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", temp_VatText);
                myCommand.Parameters.AddWithValue("@VatPercent", temp_VatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", temp_Length.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", temp_BillIntervall.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", temp_BillIntervallDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", temp_Description);
                // The dates are passed as the strings produced by ToString and are converted by
                // the server.
                myCommand.Parameters.AddWithValue("@StartDate", temp_StartDate);
                myCommand.Parameters.AddWithValue("@BillDate", temp_BillDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(tempDate));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempDate));
                // The logged-in user is recorded as both creator and last modifier of the new
                // post.
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
            }
            catch (SqlException error)
            {
                // An insert error is reported but not returned, so the caller cannot tell whether
                // the copy was made.
                SqlExceptionError(error);
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Copies service post to a new bill, normaly used when new bill for old order id generated.
        /// </summary>
        /// <param name="searchString">Should be unique search string for a specific post.</param>
        /// <param name="newBillID">Bill ID of the new bill to add post to.</param>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            string strSql = "";
            myConnection = ConnectToDatabase(databaseConnection2);
            String temp_OrderServiceID = strSql;
            String temp_TemplateServiceID = strSql;
            String temp_Amount = strSql;
            String temp_Price = strSql;
            String temp_Discount = strSql;
            String temp_VatText = strSql;
            String temp_VatPercent = strSql;
            String temp_Description = strSql;
            String temp_BillDate = strSql;
            // As in the agreement copy, a new post number is requested before the source post is
            // known to exist.
            String temp_NumberOfPostNumbersUsed = GetNewPostNumber();
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strSql = "";
                // Service posts carry no length, interval or start date, so only these columns are
                // copied. searchString must again start with " AND" and should match exactly one
                // post.
                strSql = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    temp_OrderServiceID = myReader["OrderServiceID"].ToString();
                    temp_TemplateServiceID = myReader["TemplateServiceID"].ToString();
                    temp_Amount = myReader["Amount"].ToString();
                    temp_Price = myReader["Price"].ToString();
                    temp_Discount = myReader["Discount"].ToString();
                    temp_VatText = myReader["VatText"].ToString();
                    temp_VatPercent = myReader["VatPercent"].ToString();
                    temp_Description = myReader["Description"].ToString();
                    temp_BillDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // No matching service post means no insert, and the connection is still closed
                    // by finally.
                    return;
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            DateTime tempDate = DateTime.Now;


            // Insert new Service post

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strSql = "";
                // The inserted row keeps the source's order and template links, amount, price,
                // discount, VAT, description and bill date. It is tied to newBillID under the new
                // post number.
                strSql = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderServiceID", temp_OrderServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", temp_TemplateServiceID);
                myCommand.Parameters.AddWithValue("@Number", temp_NumberOfPostNumbersUsed ?? "");
                // The decimal separator is replaced with a period for the same reason as in the
                // agreement copy, so culture-formatted numbers convert on the server.
                myCommand.Parameters.AddWithValue("@Amount", temp_Amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", temp_Price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", temp_Discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", temp_VatText);
                myCommand.Parameters.AddWithValue("@VatPercent", temp_VatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", temp_Description);
                myCommand.Parameters.AddWithValue("@BillDate", temp_BillDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(tempDate));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempDate));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myCommand.CommandText = string.Format(strSql, Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
            }
            catch (SqlException error)
            {
                // Insert failures are only reported through SqlExceptionError; the method still
                // returns normally.
                SqlExceptionError(error);
            }
            finally
            {
                myConnection.Close();
            }
        }
    }
}
