/*
 * Sums the agreement, service and fee posts linked to a credit bill into net, VAT, gross or count
 * figures, refreshes the in-memory currency array from the Currency table, loads numbering and
 * reminder settings into form fields, counts rows in a table and copies one agreement or service
 * post onto another bill. Every method gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it for each query and closes it in a finally
 * block, so no transaction spans the queries and one can succeed while the next fails. SQL errors
 * go to SqlExceptionError, and the method then returns 0, -1 or nothing rather than rethrowing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Ekonomi
{
    public partial class DocumentTemplate : Form
    {
        #region Database Bill

        /// <summary>
        /// Adds up every active agreement, service and fee post attached to one credit bill, chosen
        /// either by its CreditBillID or, when the ID is empty, by its active BillNumber with an
        /// optional currency match. The three queries share one set of running totals, and type
        /// picks which total comes back: 1 the VAT, 2 the net sum, 3 the gross sum including VAT, 4
        /// the number of post rows. Any other type, or a SqlException in any of the three queries,
        /// gives 0.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a number there is nothing to join on, so the method returns
            // before touching the database. Only this test trims; the branches below compare the
            // untrimmed ID, so an ID of only spaces with a non-empty number still selects the ID
            // query.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            // Net amount of the current row, reused by all three loops before being added to the
            // totals.
            double tempIntervall;
            SqlDataReader sqlReader;

            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            // These four accumulators run across all three queries, so a credit bill's totals mix
            // agreement, service and fee rows into one figure.
            double tempPrice = 0;
            double vat = 0;
            double vatAmount = 0;
            double count = 0;

            // Inside this method currency is the string parameter, not the class's Currencies
            // array. Its original value is kept in currencyValue for the @Currency parameter, and
            // the parameter itself is then reused to hold the extra WHERE clause, which stays
            // empty when no currency was given.
            string currencyValue = currency;
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            try
            {
                //AgreementPost
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = myConnection2;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlString1 = "";
                sqlString1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," +
                    "AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // An ID links the posts directly through CreditAgreementPost, and no currency
                // filter is applied in that case, even when a currency was passed.
                if (creditBillID != "")
                {
                    sqlString1 = sqlString1 + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' " +
                        "AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                        "AND CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    // By number the query also joins CreditBill and requires it to be active. If
                    // several active credit bills share the number and currency, posts from all of
                    // them are summed together.
                    sqlString1 = sqlString1 + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' " +
                    "AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                    "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number" +
                    " AND CreditBill.Active = 'True'" + currency;
                }

                // The query text holds no format placeholder, so string.Format with Name returns
                // it unchanged; a brace added to the SQL would be read by Format and could make it
                // throw.
                sqlCommand1.CommandText = string.Format(sqlString1, Name);
                // All three parameters are added every time so that whichever branch was built
                // finds the names it refers to.
                sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand1.Parameters.AddWithValue("@Number", number);
                sqlCommand1.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                // The connection is opened here and closed in finally, so the next query can open
                // it again.
                myConnection2.Open();

                sqlReader = sqlCommand1.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        short tempIntervallTypeNew;
                        System.DateTime tempUpdateDate = new DateTime();

                        tempIntervallTypeNew = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());



                        // The row's net value comes from CalculateAgreementPrice, fed with price,
                        // amount, discount and the two billing interval columns. Each column is
                        // read as text and parsed back with Convert; a NULL column becomes an
                        // empty string and Convert throws FormatException, which is not caught
                        // here and leaves the method once finally has closed the connection.
                        tempIntervall = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()), Convert.ToDouble(sqlReader["Discount"].ToString()), Convert.ToDouble(sqlReader["BillIntervall"].ToString()), Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));
                        tempPrice = tempPrice + tempIntervall;
                        // Gross adds the VAT share to the net amount: with VatPercent 25 and a net
                        // of 180, the factor is (25 + 100) / 100 = 1.25, so 225 is added.
                        vatAmount = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100) * tempIntervall + vatAmount;
                        // The same row adds only its VAT share to vat: 25 * 180 / 100 = 45.
                        vat = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * tempIntervall / 100 + vat;
                        // Count goes up once per post row, not by the row's Amount.
                        count = count + 1;
                    }
                }
            }
            catch (SqlException exp)
            {
                // Any SQL failure discards the totals gathered so far and yields 0 for every type,
                // so a caller cannot tell a failed lookup from an empty credit bill.
                SqlExceptionError(exp);
                myConnection2.Close();
                return 0;
            }
            finally
            {
                // Closing here, after both the success path and the error path, is what lets the
                // service query reopen the same connection object.
                myConnection2.Close();
            }

            try
            {
                //ServicePost
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = myConnection2;
                sqlCommand2.CommandType = CommandType.Text;

                string sqlString2 = "";
                sqlString2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {
                    sqlString2 = sqlString2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' " +
                        "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    sqlString2 = sqlString2 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' " +
                    "AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                    "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number" +
                    " AND CreditBill.Active = 'True'" + currency;
                }

                sqlCommand2.CommandText = string.Format(sqlString2, Name);
                sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand2.Parameters.AddWithValue("@Number", number);
                sqlCommand2.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                myConnection2.Open();

                // The service query returns rows from the same credit bill selection as the
                // agreement query, so the totals keep growing from where the agreement loop
                // stopped.
                SqlDataReader sqlReader2 = sqlCommand2.ExecuteReader();
                if (sqlReader2.HasRows)
                {
                    while (sqlReader2.Read())
                    {
                        // Service posts have no billing interval; their gross value before
                        // discount is simply price times amount.
                        double total = Convert.ToDouble(sqlReader2["Price"].ToString()) * Convert.ToDouble(sqlReader2["Amount"].ToString());
                        // The discount is a percentage taken off the total: price 100, amount 2
                        // and discount 10 give 200 * (100 - 10) / 100 = 180 as net. With
                        // VatPercent 25 the lines below add 225 to vatAmount and 45 to vat.
                        tempIntervall = ((100 - Convert.ToDouble(sqlReader2["Discount"].ToString())) / 100) * total;  // -> VAT etc
                        tempPrice = tempPrice + tempIntervall;
                        vatAmount = ((Convert.ToDouble(sqlReader2["VatPercent"].ToString()) + 100) / 100) * tempIntervall + vatAmount;
                        vat = Convert.ToDouble(sqlReader2["VatPercent"].ToString()) * tempIntervall / 100 + vat;
                        count = count + 1;
                    }
                }
            }
            catch (SqlException exp)
            {
                // As with agreement posts, an error here drops all totals, including those already
                // summed from the agreement rows.
                SqlExceptionError(exp);
                myConnection2.Close();
                return 0;
            }
            finally
            {
                myConnection2.Close();
            }


            try
            {
                //FeePost
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = myConnection2;
                sqlCommand3.CommandType = CommandType.Text;

                string sqlString3 = "";
                // Fee posts carry only a price and a VAT rate; each fee row adds its full price as
                // net, with no amount or discount applied.
                sqlString3 = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    sqlString3 = sqlString3 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' " +
                        "AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    sqlString3 = sqlString3 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' " +
                    "AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                    "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number" +
                    " AND CreditBill.Active = 'True'" + currency;
                }

                sqlCommand3.CommandText = string.Format(sqlString3, Name);
                sqlCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand3.Parameters.AddWithValue("@Number", number);
                sqlCommand3.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                myConnection2.Open();

                SqlDataReader sqlReader3 = sqlCommand3.ExecuteReader();
                if (sqlReader3.HasRows)
                {
                    while (sqlReader3.Read())
                    {
                        tempIntervall = Convert.ToDouble(sqlReader3["Price"].ToString());
                        tempPrice = tempPrice + tempIntervall;
                        vatAmount = ((Convert.ToDouble(sqlReader3["VatPercent"].ToString()) + 100) / 100) * tempIntervall + vatAmount;
                        vat = Convert.ToDouble(sqlReader3["VatPercent"].ToString()) * tempIntervall / 100 + vat;
                        count = count + 1;
                    }
                }
            }
            catch (SqlException exp)
            {
                SqlExceptionError(exp);
                myConnection2.Close();
                return 0;
            }
            finally
            {
                myConnection2.Close();
            }

            // Only now, after all three queries, is one of the running totals chosen. A bill with
            // one service row of net 180 at 25% VAT returns 45 for type 1, 180 for type 2, 225 for
            // type 3 and 1 for type 4.
            if (type == 1)
            {
                return vat;
            }
            else if (type == 2)
            {
                return tempPrice;
            }
            else if (type == 3)
            {
                return vatAmount;
            }
            else if (type == 4)
            {
                return count;
            }

            // Type values outside 1 to 4 fall through to 0.
            return 0;

        }

        /// <summary>
        /// Same as the four-argument form with no currency, so a lookup by number matches every
        /// currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Reloads the class's currencies array from the active rows of the Currency table. When
        /// the array already holds entries, it first checks for any Currency row modified within
        /// the last eight hours and returns at once if there is none; a null or empty array always
        /// triggers a full reload. The reload counts the active rows, allocates an array of that
        /// size, fills it with new Currencies objects and then copies the columns in the order the
        /// server returns the rows.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            //TEST IF DATABASE HAS CHANGED
            if (currency != null)
            {
                if (currency.Length > 0)
                {
                    try
                    {
                        // Create a SqlCommand object and pass it the
                        // connection and the update string declared previously.
                        SqlCommand updateData = new SqlCommand();
                        updateData.Connection = myConnection2;
                        updateData.CommandType = CommandType.Text;

                        string sqlTest = "";
                        DateTime myTime = DateTime.Now;
                        // The cut-off is eight hours before this machine's local clock. Every
                        // Currency row, active or not, whose DateModified is later than that
                        // counts as a change, so an edit made nine hours ago is not picked up once
                        // the array is filled.
                        myTime = myTime.AddHours(-8);
                        sqlTest = "SELECT TOP 1  CurrencyID FROM Currency WHERE " +
                           " DateModified > '" + ConvertToSqlDateTime(myTime) + "' ";

                        updateData.CommandText = string.Format(sqlTest, Name);
                        myConnection2.Open();
                        SqlDataReader myReader = updateData.ExecuteReader();
                        int recordsChanged = 0;
                        // One matching row is enough to prove a change; its value is not used.
                        if (myReader.HasRows)
                        {
                            myReader.Read();
                        }
                        else
                        {
                            // No recent change means the existing array is kept as it is.
                            myConnection2.Close();
                            return;
                        }               //exit if hasn't changed
                    }

                    catch (SqlException exp)
                    {
                        // On error the method stops with the old array still in place.
                        SqlExceptionError(exp);
                        return;
                    }
                    finally
                    {
                        myConnection2.Close();
                    }
                }
            }

            //CHECK IF NO DATA
            int length = 0;
            // Counting first lets the array be sized exactly to the number of active currencies
            // before the rows are read.
            try
            {
                // Create a SqlCommand object and pass it the
                // connection and the update string declared previously.
                SqlCommand updateData = new SqlCommand();
                updateData.Connection = myConnection2;
                updateData.CommandType = CommandType.Text;

                string sqlCommand = "";
                // Only active currencies are counted, matching the filter of the load query below.
                sqlCommand = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                updateData.CommandText = string.Format(sqlCommand, Name);
                myConnection2.Open();
                SqlDataReader myReader = updateData.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // COUNT always returns one row, so length ends up as the number of active
                    // currencies.
                    length = Convert.ToInt32(myReader["COUNT"].ToString());
                }
                else
                {
                    length = 0;
                }
            }

            catch (SqlException exp)
            {
                // A failed count leaves the previous array untouched.
                SqlExceptionError(exp);
                return;
            }
            finally
            {
                myConnection2.Close();
            }
            //Resize
            try
            {
                currency = null;
            }
            catch (Exception exp)
            {
            }

            // From here on the old array is gone. A count of zero gives an empty array, which
            // makes the next call skip the eight-hour test and count again.
            currency = new Currencies[length];


            int count = 0;
            // Every slot gets its own object before loading, so entries that receive no row still
            // exist with default values rather than being null.
            while (count < currency.Length)
            {
                currency[count] = new Currencies();
                count = count + 1;
            }

            //Get currencies from database and insert in Lists
            if (currency.Length != 0)
            {
                try
                {
                    // Create a SqlCommand object and pass it the
                    // connection and the update string declared previously.
                    SqlCommand updateData = new SqlCommand();
                    updateData.Connection = myConnection2;
                    updateData.CommandType = CommandType.Text;

                    string sqlCommand = "";
                    sqlCommand = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown," +
                        "DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit " +
                        "FROM Currency WHERE  Active = 'True'";

                    updateData.CommandText = string.Format(sqlCommand, Name);
                    myConnection2.Open();
                    SqlDataReader myReader = updateData.ExecuteReader();

                    int i = 0;
                    if (myReader.HasRows)
                    {
                        // The length bound keeps the loop inside the array if rows were added
                        // between the count and this query; with a count of 3 and four rows
                        // returned, only the first three are stored. If rows were removed instead,
                        // the trailing entries keep their defaults.
                        while (myReader.Read() && i < currency.Length)
                        {
                            // Bit columns are read as their text "True" or "False" and turned back
                            // into bool with Convert.ToBoolean; a NULL in any converted column
                            // makes Convert throw a FormatException, which is not caught here.
                            currency[i].International = myReader["International"].ToString();
                            currency[i].Name = myReader["Name"].ToString();
                            currency[i].Abbreviation = myReader["Abbreviation"].ToString();
                            currency[i].Suffix = Convert.ToBoolean(myReader["Suffix"].ToString());
                            currency[i].Decimals = Convert.ToInt16(myReader["Decimals"].ToString());
                            currency[i].Round = Convert.ToDouble(myReader["Round"].ToString());
                            currency[i].Divider = Convert.ToBoolean(myReader["Divider"].ToString());
                            currency[i].StringDivider = myReader["StringDivider"].ToString();
                            currency[i].UseInternational = Convert.ToBoolean(myReader["UseInternational"].ToString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(myReader["UseAbbreviation"].ToString());
                            currency[i].Ignore = Convert.ToDouble(myReader["Ignore"].ToString());
                            currency[i].Redebit = Convert.ToDouble(myReader["Redebit"].ToString());
                            currency[i].RoundUp = Convert.ToBoolean(myReader["RoundUp"].ToString());
                            currency[i].RoundDown = Convert.ToBoolean(myReader["RoundDown"].ToString());

                            // The DefaultCurrency column is stored in the Default property.
                            currency[i].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());
                            i = i + 1;
                        }
                    }
                    else
                    {
                        // With no active rows at this point the array stays filled with default
                        // Currencies objects.
                        myConnection2.Close();
                        return;
                    }
                }
                catch (SqlException exp)
                {
                    // An error during the load leaves the array at its new size with default
                    // objects, since the old entries were already dropped.
                    SqlExceptionError(exp);
                }
                finally
                {
                    myConnection2.Close();
                }
            }
        }

        //---SETTINGS DATABASE---

        private void LoadDatabaseSettings()
        {
            // Reads the numbering ranges, price group names, bill reminder options and note and
            // customer file settings from the active Settings row into form fields. With no active
            // row every field gets a fixed default, mostly 1 or false. On a SqlException all
            // fields keep whatever values they had before the call.
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                // Create a SqlCommand object and pass it the
                // connection and the update string declared previously.
                SqlCommand updateData = new SqlCommand();
                updateData.Connection = myConnection2;
                updateData.CommandType = CommandType.Text;

                string sqlCommand = "";
                // TOP 1 without ORDER BY takes one active Settings row, and SQL does not define
                // which one when several are active.
                sqlCommand = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2," +
                    "PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement," +
                    "OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement," +
                    "BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder " +
                    "FROM Settings WHERE Active = 'True'";

                updateData.CommandText = string.Format(sqlCommand, Name);
                myConnection2.Open();
                SqlDataReader myReader = updateData.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();

                    // Each setting is read as text and parsed with Convert, so a NULL in a numeric
                    // or bit column throws FormatException, which this method does not catch.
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
                        catch (Exception exp)
                        {
                        }
                    }

                    // The price group array is always rebuilt with exactly five entries, one per
                    // PriceGroupName column, replacing any previous array.
                    priceGroup = new PriceGroup[5];
                    int i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
                    }
                    priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = myReader["PriceGroupName5"].ToString();
                    // The first price group must have a name, so a blank one becomes "1"; groups 2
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
                    // The reminder counts are parsed as Int32 and then cast to short, so values
                    // outside the short range wrap unless overflow checking is enabled for the
                    // build.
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

                    noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                    noteFileFolder = myReader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                    customerFileFolder = myReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Defaults used when no active Settings row exists: every numbering series
                    // starts at 1 and steps by 1.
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
                        catch (Exception exp)
                        {
                        }
                    }

                    priceGroup = new PriceGroup[5];
                    int i2 = 0;
                    while (i2 < priceGroup.Length)
                    {
                        priceGroup[i2] = new PriceGroup();
                        i2 = i2 + 1;
                    }
                    // The defaults mirror the loaded case: five groups, with only the first named
                    // "1".
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // Separate order numbering is the one option that defaults to true; the
                    // reminder flags default to false.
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

            catch (SqlException exp)
            {
                SqlExceptionError(exp);
            }
            finally
            {
                myConnection2.Close();
            }
        }

        #endregion

        /// <summary>
        /// Returns how many rows of table have a non-null key column named table followed by "ID"
        /// and meet conditions, or -1 on a SqlException. Both arguments are pasted into the SQL
        /// text as given, so the caller must pass a real table name and a non-empty condition; an
        /// empty condition leaves a bare WHERE, which the server rejects and which then yields -1.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand pendingCommand = new SqlCommand();
            SqlDataReader pendingReader;

            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            string sqlReader = "";

            // -1 stays the result if no row comes back, which COUNT does not normally do, so in
            // practice -1 marks an error.
            long tempLong = -1;

            try
            {
                // Create a SqlCommand object and pass it the
                // connection and the update string declared previously.
                pendingCommand = new SqlCommand();
                pendingCommand.Connection = myConnection2;
                pendingCommand.CommandType = CommandType.Text;

                // For table "Bill" and conditions "Active = 'True'" this builds SELECT COUNT
                // (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
                sqlReader = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                pendingCommand.CommandText = string.Format(sqlReader, Name);
                myConnection2.Open();
                pendingReader = pendingCommand.ExecuteReader();
                if (pendingReader.HasRows)
                {
                    pendingReader.Read();
                    // The count is parsed as Int32 before being widened to long, so a count above
                    // Int32.MaxValue would throw OverflowException here.
                    tempLong = Convert.ToInt32(pendingReader["COUNT"].ToString());
                }

                return tempLong;
            }
            catch (SqlException exp)
            {
                SqlExceptionError(exp);
                return -1;
            }
            finally
            {
                myConnection2.Close();
            }
        }

        /// <summary>
        /// Copies one active AgreementPost row onto the bill newBillID as a new active row with a
        /// fresh post number and with creation data set to now and the logged-in user. The source
        /// row keeps its agreement IDs, amount, price, discount, VAT, length, intervals,
        /// description and dates. searchString is appended right after the Active test, so it must
        /// be empty or begin with " AND".
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            string sqlReader = "";

            String oldOrderAgreementID = "";
            String oldTemplateAgreementID = "";
            String oldDescription = "";
            String oldAmount = "";
            String oldPrice = "";
            String oldVatText = "";
            String oldVatPercent = "";

            String oldDiscount = "";

            String oldLength = "";
            String oldBillIntervall = "";
            String oldBillIntervallDays = "";
            String oldStartDate = "";
            String oldBillDate = "";

            // The new post number is fetched before the source row is looked up, so it is
            // requested even when nothing is found to copy.
            String newNumber = GetNewPostNumber();

            try
            {
                // Create a SqlCommand object and pass it the
                // connection and the update string declared previously.
                SqlCommand pendingCommand = new SqlCommand();
                pendingCommand.Connection = myConnection2;
                pendingCommand.CommandType = CommandType.Text;

                string sqlString2 = "";
                // Only the first row returned is used; if searchString matches several posts,
                // which one is copied depends on the server's row order.
                sqlString2 = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," +
                    "AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText " +
                    "FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                pendingCommand.CommandText = string.Format(sqlString2, Name);
                myConnection2.Open();

                SqlDataReader pendingReader = pendingCommand.ExecuteReader();
                if (pendingReader.HasRows)
                {
                    pendingReader.Read();

                    oldOrderAgreementID = pendingReader["OrderAgreementID"].ToString();
                    oldTemplateAgreementID = pendingReader["TemplateAgreementID"].ToString();
                    oldAmount = pendingReader["Amount"].ToString();
                    oldPrice = pendingReader["Price"].ToString();
                    oldDiscount = pendingReader["Discount"].ToString();
                    oldVatText = pendingReader["VatText"].ToString();
                    oldVatPercent = pendingReader["VatPercent"].ToString();

                    oldLength = pendingReader["Length"].ToString();
                    oldBillIntervall = pendingReader["BillIntervall"].ToString();
                    oldBillIntervallDays = pendingReader["BillIntervallDays"].ToString();
                    oldDescription = pendingReader["Description"].ToString();
                    oldStartDate = pendingReader["StartDate"].ToString();
                    oldBillDate = pendingReader["BillDate"].ToString();
                }
                else
                {
                    // No matching post means no insert and no sign to the caller.
                    return;
                }
            }

            catch (SqlException exp)
            {
                SqlExceptionError(exp);
                return;
            }
            finally
            {
                myConnection2.Close();
            }


            // One timestamp serves both DateCreated and DateModified, so a fresh copy shows
            // identical values.
            DateTime myTime = DateTime.Now;

            try
            {
                // Create a SqlCommand object and pass it the
                // connection and the update string declared previously.
                SqlCommand updateData = new SqlCommand();
                updateData.Connection = myConnection2;
                updateData.CommandType = CommandType.Text;

                string sqlString = "";

                // Active is written as the literal 'True'; every other value goes in as a
                // parameter.
                sqlString = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                updateData.CommandText = string.Format(sqlString, Name);
                // The copy belongs to newBillID, while OrderAgreementID and TemplateAgreementID
                // keep the source post's links.
                updateData.Parameters.AddWithValue("@BillID", newBillID ?? "");
                updateData.Parameters.AddWithValue("@OrderAgreementID", oldOrderAgreementID);
                updateData.Parameters.AddWithValue("@TemplateAgreementID", oldTemplateAgreementID);
                updateData.Parameters.AddWithValue("@Number", newNumber ?? "");
                // The numbers were read with ToString, so in a culture using a decimal comma a
                // price of 12,5 arrives as "12,5"; replacing the comma turns it into "12.5", which
                // the server can convert when it stores the string into the numeric column.
                updateData.Parameters.AddWithValue("@Amount", oldAmount.Replace(",", "."));
                updateData.Parameters.AddWithValue("@Price", oldPrice.Replace(",", "."));
                updateData.Parameters.AddWithValue("@Discount", oldDiscount.Replace(",", "."));
                updateData.Parameters.AddWithValue("@VatText", oldVatText);
                updateData.Parameters.AddWithValue("@VatPercent", oldVatPercent.Replace(",", "."));
                updateData.Parameters.AddWithValue("@Length", oldLength.Replace(",", "."));
                updateData.Parameters.AddWithValue("@BillIntervall", oldBillIntervall.Replace(",", "."));
                updateData.Parameters.AddWithValue("@BillIntervallDays", oldBillIntervallDays.Replace(",", "."));
                updateData.Parameters.AddWithValue("@Description", oldDescription);
                updateData.Parameters.AddWithValue("@StartDate", oldStartDate);
                updateData.Parameters.AddWithValue("@BillDate", oldBillDate);
                // The two timestamps are passed as the text ConvertToSqlDateTime returns for the
                // same moment.
                updateData.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myTime));
                updateData.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myTime));
                // A null user name is stored as an empty string rather than failing the insert.
                updateData.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                updateData.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection2.Open();
                // ExecuteReader runs the INSERT; no rows come back and the reader is not read.
                SqlDataReader myReader = updateData.ExecuteReader();


            }
            catch (SqlException exp)
            {
                // A failed insert is reported through SqlExceptionError only, so the caller gets
                // no result telling it whether the copy exists.
                SqlExceptionError(exp);
            }
            finally
            {
                myConnection2.Close();
            }
        }


        /// <summary>
        /// Copies one active ServicePost row onto the bill newBillID as a new active row with a
        /// fresh post number, the current time and the logged-in user. It follows the same steps as
        /// the agreement copy, but service posts have no length, billing intervals or start date,
        /// so only IDs, amount, price, discount, VAT, description and bill date are carried over.
        /// searchString must be empty or start with " AND".
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            string sqlReader = "";

            String oldOrderServiceID = "";
            String oldTemplateServiceID = "";
            String oldDescription = "";
            String oldAmount = "";
            String oldPrice = "";
            String oldVatText = "";
            String oldVatPercent = "";

            String oldDiscount = "";

            String oldBillDate = "";

            // The number is taken before the lookup, so it is drawn even when no source row
            // matches.
            String newNumber = GetNewPostNumber();

            try
            {
                // Create a SqlCommand object and pass it the
                // connection and the update string declared previously.
                SqlCommand pendingCommand = new SqlCommand();
                pendingCommand.Connection = myConnection2;
                pendingCommand.CommandType = CommandType.Text;

                string sqlString2 = "";
                // Only active service posts are considered, and of those only the first returned
                // row is copied.
                sqlString2 = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText " +
                    "FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                pendingCommand.CommandText = string.Format(sqlString2, Name);
                myConnection2.Open();

                SqlDataReader pendingReader = pendingCommand.ExecuteReader();
                if (pendingReader.HasRows)
                {
                    pendingReader.Read();

                    oldOrderServiceID = pendingReader["OrderServiceID"].ToString();
                    oldTemplateServiceID = pendingReader["TemplateServiceID"].ToString();
                    oldAmount = pendingReader["Amount"].ToString();
                    oldPrice = pendingReader["Price"].ToString();
                    oldDiscount = pendingReader["Discount"].ToString();
                    oldVatText = pendingReader["VatText"].ToString();
                    oldVatPercent = pendingReader["VatPercent"].ToString();

                    oldDescription = pendingReader["Description"].ToString();
                    oldBillDate = pendingReader["BillDate"].ToString();
                }
                else
                {
                    // Returns without inserting when nothing matches searchString.
                    return;
                }
            }

            catch (SqlException exp)
            {
                SqlExceptionError(exp);
                return;
            }
            finally
            {
                myConnection2.Close();
            }

            DateTime myTime = DateTime.Now;

            try
            {
                // Create a SqlCommand object and pass it the
                // connection and the update string declared previously.
                SqlCommand updateData = new SqlCommand();
                updateData.Connection = myConnection2;
                updateData.CommandType = CommandType.Text;

                string sqlString = "";

                // As with agreement posts, Active is the literal 'True' and the copy gets its own
                // Number while keeping the source's order and template service links.
                sqlString = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                updateData.CommandText = string.Format(sqlString, Name);
                updateData.Parameters.AddWithValue("@BillID", newBillID ?? "");
                updateData.Parameters.AddWithValue("@OrderServiceID", oldOrderServiceID);
                updateData.Parameters.AddWithValue("@TemplateServiceID", oldTemplateServiceID);
                updateData.Parameters.AddWithValue("@Number", newNumber ?? "");
                // Commas in the culture-formatted numbers are replaced with dots before being sent
                // as strings for amount, price, discount and VAT percent.
                updateData.Parameters.AddWithValue("@Amount", oldAmount.Replace(",", "."));
                updateData.Parameters.AddWithValue("@Price", oldPrice.Replace(",", "."));
                updateData.Parameters.AddWithValue("@Discount", oldDiscount.Replace(",", "."));
                updateData.Parameters.AddWithValue("@VatText", oldVatText);
                updateData.Parameters.AddWithValue("@VatPercent", oldVatPercent.Replace(",", "."));
                updateData.Parameters.AddWithValue("@Description", oldDescription);
                updateData.Parameters.AddWithValue("@BillDate", oldBillDate);
                updateData.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myTime));
                updateData.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myTime));
                updateData.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                updateData.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection2.Open();
                // The INSERT runs through ExecuteReader and its reader is not read.
                SqlDataReader myReader = updateData.ExecuteReader();


            }
            catch (SqlException exp)
            {
                // Errors are only reported; the method does not tell the caller whether the row
                // was written.
                SqlExceptionError(exp);
            }
            finally
            {
                myConnection2.Close();
            }
        }
    }
}
