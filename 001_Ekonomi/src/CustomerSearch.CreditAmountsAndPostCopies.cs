/*
 * Reads and writes billing data in SQL Server for the customer search form. GetCreditBillAmount
 * sums the agreement, service and fee posts linked to a credit bill into VAT, net, gross and
 * post-count totals. UpdateCurrenciesFromDatabase and LoadDatabaseSettings refresh the currency
 * array, price groups and numbering fields that the rest of the form reads. CountRowsInTable
 * counts rows, and the two Copy methods duplicate one post onto another bill under a new post
 * number. Every method gets its connection from ConnectToDatabase with databaseConnection2, opens
 * it per command and closes it in a finally block; on SqlException it calls SqlExceptionError and
 * returns a default value instead of throwing.
 */
namespace Ekonomi
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Customer search form.
    /// </summary>
    public partial class CustomerSearch : Form
    {
        /// <summary>
        /// Get an amount of the specified credit bill.
        /// </summary>
        /// <param name="creditBillID">The credit bill ID, or empty to search by bill number.</param>
        /// <param name="number">The bill number used when no credit bill ID is given.</param>
        /// <param name="type">1 = VAT, 2 = sum excluding VAT, 3 = sum including VAT, 4 = number of posts.</param>
        /// <param name="currency">Currency filter, or empty for all currencies.</param>
        /// <returns>The requested amount, or 0 on error.</returns>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a number there is nothing to look up, so 0 is returned
            // without touching the database. The test trims both values, but the branches below
            // compare creditBillID with "" untrimmed.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            else
            {
                // The net sum of the current post before VAT; each post kind below sets it in its
                // own way before it is added to the totals.
                double unitSum;
                System.Data.SqlClient.SqlDataReader sqlDataReader;
                System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
                // Running totals across all three post kinds: num is the sum excluding VAT, num2
                // the sum including VAT, num3 the VAT alone and num4 the number of posts. The type
                // argument picks one of them at the end.
                double num = 0;
                double num2 = 0;
                double num3 = 0;
                double num4 = 0;
                // The same connection object serves all three queries; each block opens it and its
                // finally closes it, so the next block can open it again.
                sqlConnection = ConnectToDatabase(this.databaseConnection2);
                string currencyCondition = "";
                // The currency condition is appended only in the bill-number branches below, so
                // when a credit bill ID is given the currency argument has no effect.
                if (currency != "")
                {
                    currencyCondition = " AND CreditBill.Currency = @currency";
                }
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    string commandText = "";
                    commandText = commandText + "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                    // By ID, the posts are found through the CreditAgreementPost link rows of that
                    // credit bill; both the post and its link row must be active.
                    if (creditBillID != "")
                    {
                        commandText = commandText + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                        sqlCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
                    }
                    else
                    {
                        // By number, the CreditBill table is joined as well and must hold an
                        // active bill with that BillNumber. If several active credit bills share
                        // the number, the posts of all of them are summed together.
                        commandText = commandText + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
                        sqlCommand.Parameters.AddWithValue("@number", number);
                        if (currencyCondition != "")
                        {
                            sqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
                        }
                    }
                    // The command text holds no format items, so Format returns it unchanged; a
                    // literal brace put into the SQL would make Format throw FormatException,
                    // which the catch does not handle.
                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            short interval;
                            // Convert throws FormatException or OverflowException for an empty or
                            // out-of-range value; these are not SqlException, so they leave the
                            // method uncaught.
                            interval = System.Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                            // For agreement posts the net sum comes from CalculateAgreementPrice,
                            // which is given the price, amount, discount, billing interval and
                            // interval days of the row.
                            unitSum = CalculateAgreementPrice(System.Convert.ToDouble(sqlDataReader["Price"].ToString()), System.Convert.ToDouble(sqlDataReader["Amount"].ToString()), System.Convert.ToDouble(sqlDataReader["Discount"].ToString()), System.Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), System.Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                            num += unitSum;
                            // VAT is a percentage of the net sum. For example, with VatPercent 25
                            // and unitSum 100, num2 grows by 125/100 × 100 = 125 and num3 by 25 ×
                            // 100 / 100 = 25.
                            num2 = ((System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * unitSum) + num2;
                            num3 = (System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * unitSum / 100) + num3;
                            num4 += 1;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    // A failure in any of the three queries returns 0 and discards the totals
                    // gathered so far, so a caller cannot tell an error from a credit bill with no
                    // posts.
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    // Runs on the early return in the catch as well, so the connection is never
                    // left open.
                    sqlConnection.Close();
                }
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand2.Connection = sqlConnection;
                    sqlCommand2.CommandType = System.Data.CommandType.Text;
                    string commandText = "";
                    commandText = commandText + "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                    if (creditBillID != "")
                    {
                        commandText = commandText + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                        sqlCommand2.Parameters.AddWithValue("@creditBillID", creditBillID);
                    }
                    else
                    {
                        commandText = commandText + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
                        sqlCommand2.Parameters.AddWithValue("@number", number);
                        if (currencyCondition != "")
                        {
                            sqlCommand2.Parameters.AddWithValue("@currency", currency ?? "");
                        }
                    }
                    sqlCommand2.CommandText = string.Format(commandText, this.Name);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand2.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            double num5;
                            // Service posts use a plain line total, price times amount, with no
                            // interval.
                            num5 = System.Convert.ToDouble(sqlDataReader["Price"].ToString()) * System.Convert.ToDouble(sqlDataReader["Amount"].ToString());
                            // The discount is a percentage taken off the line total. For example,
                            // price 200, amount 3 and discount 10 give 600 × (100 − 10) / 100 =
                            // 540.
                            unitSum = (100 - System.Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100 * num5;
                            num += unitSum;
                            num2 = ((System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * unitSum) + num2;
                            num3 = (System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * unitSum / 100) + num3;
                            num4 += 1;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    sqlConnection.Close();
                }
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand3 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand3.Connection = sqlConnection;
                    sqlCommand3.CommandType = System.Data.CommandType.Text;
                    string commandText = "";
                    commandText = commandText + "SELECT FeePost.Price,FeePost.VatPercent";
                    if (creditBillID != "")
                    {
                        commandText = commandText + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                        sqlCommand3.Parameters.AddWithValue("@creditBillID", creditBillID);
                    }
                    else
                    {
                        commandText = commandText + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
                        sqlCommand3.Parameters.AddWithValue("@number", number);
                        if (currencyCondition != "")
                        {
                            sqlCommand3.Parameters.AddWithValue("@currency", currency ?? "");
                        }
                    }
                    sqlCommand3.CommandText = string.Format(commandText, this.Name);
                    sqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand3.ExecuteReader();
                    if (sqlDataReader2.HasRows)
                    {
                        while (sqlDataReader2.Read())
                        {
                            // Fee posts count their price alone; no amount or discount is applied.
                            unitSum = System.Convert.ToDouble(sqlDataReader2["Price"].ToString());
                            num += unitSum;
                            num2 = ((System.Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100) / 100 * unitSum) + num2;
                            num3 = (System.Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * unitSum / 100) + num3;
                            num4 += 1;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // For example, type 4 returns the number of posts across all three kinds as a
                // double, and any type outside 1–4 returns 0 even when posts were found.
                if (type == 1)
                {
                    return num3;
                }
                else if (type == 2)
                {
                    return num;
                }
                else if (type == 3)
                {
                    return num2;
                }
                else if (type == 4)
                {
                    return num4;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Overloaded method.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // An empty currency means no currency filter, so all of the bill's posts are counted.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Update the array of currency objects.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            int num;
            System.Data.SqlClient.SqlDataReader sqlDataReader;
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            // When currencies are already loaded, they are reloaded only if some currency row
            // changed in the last eight hours. A null or empty array skips this check and is
            // always reloaded.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    string commandText = "";
                    DateTime now = DateTime.Now;
                    // For example, a call at 14:00 looks for rows modified after 06:00 the same
                    // day.
                    DateTime dateTime = now.AddHours(-8);
                    // The threshold is written into the SQL as the text that ConvertToSqlDateTime
                    // returns, so the comparison depends on that format.
                    commandText = commandText + "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dateTime) + "' ";
                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    sqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
                    if (sqlDataReader2.HasRows)
                    {
                        // Only the existence of a row matters; its CurrencyID is not used.
                        sqlDataReader2.Read();
                    }
                    else
                    {
                        // Leaving early keeps the current array untouched. The finally block
                        // closes the connection again, which SqlConnection allows.
                        sqlConnection.Close();
                        return;
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlException1)
                {
                    SqlExceptionError(sqlException1);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            int num3 = 0;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                // Only active currencies are counted; the count sizes the new array.
                commandText = commandText + "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                sqlCommand2.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader3 = sqlCommand2.ExecuteReader();
                if (sqlDataReader3.HasRows)
                {
                    sqlDataReader3.Read();
                    num3 = System.Convert.ToInt32(sqlDataReader3["COUNT"].ToString());
                }
                else
                {
                    num3 = 0;
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException2)
            {
                SqlExceptionError(sqlException2);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                currency = null;
            }
            catch (Exception)
            {
            }
            // The array is built from the count, and every element is constructed so that the read
            // loop can set fields on it. A count of 0 gives an empty array and no further query.
            Currencies[] array = new Currencies[num3];
            currency = array;
            int num4 = 0;
            if (0 < array.Length)
            {
                do
                {
                    currency[num4] = new Currencies();
                    ++num4;
                }
                while (num4 < currency.Length);
            }
            if (currency.Length != 0)
            {
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand3 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand3.Connection = sqlConnection;
                    sqlCommand3.CommandType = System.Data.CommandType.Text;
                    string commandText = "";
                    commandText = commandText + "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    sqlCommand3.CommandText = string.Format(commandText, this.Name);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand3.ExecuteReader();
                    num = 0;
                    if (sqlDataReader.HasRows)
                    {
                        // The bound check keeps the loop inside the array if more active rows
                        // exist now than when they were counted; if fewer exist, the last elements
                        // keep their constructed defaults.
                        while (sqlDataReader.Read() && num < currency.Length)
                        {
                            currency[num].International = sqlDataReader["International"].ToString();
                            currency[num].Name = sqlDataReader["Name"].ToString();
                            currency[num].Abbreviation = sqlDataReader["Abbreviation"].ToString();
                            // The reader's text for a bit column is "True" or "False", which
                            // Convert.ToBoolean parses.
                            currency[num].Suffix = System.Convert.ToBoolean(sqlDataReader["Suffix"].ToString());
                            currency[num].Decimals = System.Convert.ToInt16(sqlDataReader["Decimals"].ToString());
                            currency[num].Round = System.Convert.ToDouble(sqlDataReader["Round"].ToString());
                            currency[num].Divider = System.Convert.ToBoolean(sqlDataReader["Divider"].ToString());
                            currency[num].StringDivider = sqlDataReader["StringDivider"].ToString();
                            currency[num].UseInternational = System.Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());
                            currency[num].UseAbbreviation = System.Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
                            currency[num].Ignore = System.Convert.ToDouble(sqlDataReader["Ignore"].ToString());
                            currency[num].Redebit = System.Convert.ToDouble(sqlDataReader["Redebit"].ToString());
                            currency[num].RoundUp = System.Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
                            currency[num].RoundDown = System.Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the Default field.
                            currency[num].Default = System.Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
                            ++num;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlException3)
                {
                    // On failure the new array stays in place, possibly only partly filled,
                    // because the old one was already replaced above.
                    SqlExceptionError(sqlException3);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Get all database settings from the Setting table and set the global variables.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                // TOP 1 has no ORDER BY, so when several Settings rows are active, which one is
                // read is not determined.
                commandText = commandText + "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    minimumCustomerNumber = System.Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = System.Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = System.Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = System.Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = System.Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    // The five price groups are rebuilt as new objects on every load, so names
                    // from an earlier load never remain.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
                    // Only the first group gets a fallback name, "1"; the other four may stay
                    // empty.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }
                    minimumOrderNumber = System.Convert.ToInt64(sqlDataReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = System.Convert.ToInt32(sqlDataReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = System.Convert.ToBoolean(sqlDataReader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = System.Convert.ToInt64(sqlDataReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = System.Convert.ToInt32(sqlDataReader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = System.Convert.ToInt64(sqlDataReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = System.Convert.ToInt32(sqlDataReader["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = System.Convert.ToInt64(sqlDataReader["BillNumberMin"].ToString());
                    increamentBillNumber = System.Convert.ToInt32(sqlDataReader["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = System.Convert.ToInt64(sqlDataReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = System.Convert.ToInt32(sqlDataReader["CreditBillNumberIncrement"].ToString());
                    // The value is read as an int and cast to short; in the default unchecked
                    // context, a value outside the short range wraps, so 40000 becomes −25536.
                    maxBillRemind = (short)System.Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)System.Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
                    maxOneBillRemind = System.Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = System.Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = System.Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();
                    noteFileOption = System.Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
                    noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();
                    customerFileOption = System.Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
                    customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // With no active Settings row, every number series starts at 1 with increment
                    // 1 and separate order numbers are on. The note and customer file options and
                    // folders are not set in this branch, so they keep their previous values.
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
                        catch (System.Exception)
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
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // When the query fails, the fields keep whatever they held before this call.
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Count the number of rows in a table with the conditions specified.
        /// </summary>
        /// <param name="table">Table Name</param>
        /// <param name="conditions">Conditions in a WHERE clause.</param>
        /// <returns>Records found.</returns>
        private long CountRowsInTable(string table, string conditions)
        {
            System.Data.SqlClient.SqlCommand sqlCommand;
            System.Data.SqlClient.SqlDataReader sqlDataReader;
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            // −1 is returned when the query fails or yields no row, so it is distinct from a real
            // count of 0.
            long result = -1;
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                // The table's key column must be named table + "ID". For example, table "Bill"
                // with conditions "Active = 'True'" gives SELECT COUNT (Bill.BillID) AS 'COUNT'
                // FROM Bill WHERE Active = 'True'. Both arguments go into the SQL text as given,
                // so they must already be valid SQL, and conditions must not be empty because
                // WHERE is always written.
                commandText = string.Concat(commandText, "SELECT COUNT (", table, ".", table, "ID) AS 'COUNT' FROM ", table, " WHERE ", conditions);
                sqlCommand.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // COUNT yields an int in SQL Server, so ToInt32 holds it before it is widened
                    // to long.
                    result = System.Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }
            finally
            {
                sqlConnection.Close();
            }
            return result;
        }

        /// <summary>
        /// Copy an AgreementPost entry to a specified Bill. The first AgreementPost entry found with the searching string is copied &amp;
        /// pasted.
        /// </summary>
        /// <param name="searchString">Extra conditions appended to the WHERE clause.</param>
        /// <param name="newBillID">The bill to copy the entry to.</param>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlDataReader sqlDataReader;
            string empty;
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            empty = "";
            string orderAgreementID = empty;
            string templateAgreementID = empty;
            string amount = empty;
            string pris = empty;
            string discount = empty;
            string vatText = empty;
            string vatPercent = empty;
            string length = empty;
            string billIntervall = empty;
            string billIntervallDays = empty;
            string desc = empty;
            string startDate = empty;
            string billDate = empty;
            // The new post number is fetched before the source is read, so it is fetched even when
            // no source row is found and nothing is copied.
            string number = GetNewPostNumber();
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                // searchString follows the Active test directly, so it must begin with its own
                // connector, for example " AND AgreementPost.Number = '12'". It is pasted in as
                // text, with no parameters added for it.
                commandText = string.Concat(commandText, "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'", searchString);
                sqlCommand.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // Only the first matching row is copied; without ORDER BY, which row comes
                    // first is not determined when several match.
                    sqlDataReader.Read();
                    orderAgreementID = sqlDataReader["OrderAgreementID"].ToString();
                    templateAgreementID = sqlDataReader["TemplateAgreementID"].ToString();
                    amount = sqlDataReader["Amount"].ToString();
                    pris = sqlDataReader["Price"].ToString();
                    discount = sqlDataReader["Discount"].ToString();
                    vatText = sqlDataReader["VatText"].ToString();
                    vatPercent = sqlDataReader["VatPercent"].ToString();
                    length = sqlDataReader["Length"].ToString();
                    billIntervall = sqlDataReader["BillIntervall"].ToString();
                    billIntervallDays = sqlDataReader["BillIntervallDays"].ToString();
                    desc = sqlDataReader["Description"].ToString();
                    startDate = sqlDataReader["StartDate"].ToString();
                    billDate = sqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // No match means nothing is copied; the finally block still closes the
                    // connection.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // One timestamp serves as both DateCreated and DateModified, so the two fields are
            // equal on the new row.
            System.DateTime dateTime = System.DateTime.Now;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                commandText = string.Concat(commandText, "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)");
                sqlCommand2.CommandText = string.Format(commandText, this.Name);
                // A null bill ID is stored as an empty string.
                sqlCommand2.Parameters.AddWithValue("@billID", newBillID ?? "");
                sqlCommand2.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                sqlCommand2.Parameters.AddWithValue("@templateAgreementID", templateAgreementID);
                sqlCommand2.Parameters.AddWithValue("@number", number ?? "");
                // The reader's ToString formats numbers in the current culture, which may use a
                // decimal comma. Replacing it with a point lets SQL Server convert the string
                // parameter, so "12,5" is sent as "12.5". Dates are passed on in the text form the
                // reader gave them.
                sqlCommand2.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@price", pris.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@vatText", vatText);
                sqlCommand2.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@length", length.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@billIntervall", billIntervall.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@billIntervallDays", billIntervallDays.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@description", desc);
                sqlCommand2.Parameters.AddWithValue("@startDate", startDate);
                sqlCommand2.Parameters.AddWithValue("@billDate", billDate);
                sqlCommand2.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime));
                sqlCommand2.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTime));
                sqlCommand2.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
                sqlCommand2.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // The INSERT runs when the command is executed; the reader it returns is not read.
                System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The error is reported but not thrown on, so the caller gets no sign of whether
                // the copy was made.
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Copy an ServicePost entry to a specified Bill. The first ServicePost entry found with the searching string is copied.
        /// </summary>
        /// <param name="searchString">Extra conditions appended to the WHERE clause.</param>
        /// <param name="newBillID">The bill to copy the entry to.</param>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlDataReader sqlDataReader;
            string empty;
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            empty = "";
            string orderServiceID = empty;
            string templateServiceID = empty;
            string amount = empty;
            string pris = empty;
            string discount = empty;
            string vatText = empty;
            string vatPercent = empty;
            string desc = empty;
            string billDate = empty;
            // As with agreement posts, the number is fetched before it is known whether a source
            // row exists.
            string number = GetNewPostNumber();
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                // searchString must start with its own " AND ..." and is pasted into the SQL text
                // as is; service posts carry no length, interval or start date to copy.
                commandText = string.Concat(commandText, "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'", searchString);
                sqlCommand.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // Only the first row of the result is copied, and the order of the rows is not
                    // fixed.
                    sqlDataReader.Read();
                    orderServiceID = sqlDataReader["OrderServiceID"].ToString();
                    templateServiceID = sqlDataReader["TemplateServiceID"].ToString();
                    amount = sqlDataReader["Amount"].ToString();
                    pris = sqlDataReader["Price"].ToString();
                    discount = sqlDataReader["Discount"].ToString();
                    vatText = sqlDataReader["VatText"].ToString();
                    vatPercent = sqlDataReader["VatPercent"].ToString();
                    desc = sqlDataReader["Description"].ToString();
                    billDate = sqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // Without a matching service post, no row is inserted.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Created and modified get the same moment.
            System.DateTime dateTime = System.DateTime.Now;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                commandText = string.Concat(commandText, "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)");
                sqlCommand2.CommandText = string.Format(commandText, this.Name);
                sqlCommand2.Parameters.AddWithValue("@billID", newBillID ?? "");
                sqlCommand2.Parameters.AddWithValue("@orderServiceID", orderServiceID);
                sqlCommand2.Parameters.AddWithValue("@templateServiceID", templateServiceID);
                sqlCommand2.Parameters.AddWithValue("@number", number ?? "");
                // Decimal commas from the culture-formatted text are turned into points so that
                // SQL Server can convert the string parameters to numbers.
                sqlCommand2.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@price", pris.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@vatText", vatText);
                sqlCommand2.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@description", desc);
                sqlCommand2.Parameters.AddWithValue("@billDate", billDate);
                sqlCommand2.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime));
                sqlCommand2.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTime));
                sqlCommand2.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
                sqlCommand2.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // As in CopyAgreementPostToBill, a failed insert is only reported, and the method
                // returns normally.
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }
    }
}
