/*
 * Sums credit bill amounts, refreshes the currency and settings state of the Note form, counts
 * table rows and copies agreement or service posts to a new bill, all against the
 * databaseConnection2 connection obtained through ConnectToDatabase. Each method opens the
 * connection for one SQL command and closes it in a finally block, and the next command reopens
 * the same connection object. The credit bill sum runs three queries, for agreement, service and
 * fee posts, which feed one shared set of running totals; a type code then picks one total to
 * return. The currency and settings loaders rebuild the form's currency and priceGroup arrays and
 * numbering fields. SQL errors are passed to SqlExceptionError, and the method then returns a
 * neutral value instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Management;


namespace Ekonomi
{
    public partial class Note : Form
    {
        //  Returns the VAT, net total, gross total or number of posts of a credit bill,
        //  found by its ID or by its bill number (optionally limited to a currency).
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
        {
            // When both keys are blank there is nothing to look up, so 0 is returned for every
            // type code and no connection is opened. Because of Trim, a whitespace-only value also
            // counts as blank here.
            if (creditBillID.Trim() == "" && number.Trim() == "") { return 0; }
            // calcSum holds the net amount of the current row. bTotal sums the net amounts, sTotal
            // the amounts including VAT, tTotal the VAT alone, and totalPost counts the rows; all
            // four run across the three queries below.
            double calcSum;
            double bTotal = 0;
            double sTotal = 0;
            double tTotal = 0;
            double totalPost = 0;
            SqlDataReader dr;
            SqlConnection cn = new SqlConnection();
            // The same connection object is opened and closed once per query. Each finally closes
            // it, which also ends the unread reader, so that the next Open succeeds.
            cn = ConnectToDatabase(databaseConnection2);

            // currencyValue keeps the caller's code for the @Currency parameter, because currency
            // is then reused to hold filter text. An empty code adds no filter, so every currency
            // matches; EUR appends the clause " AND CreditBill.Currency = @Currency" with
            // @Currency set to EUR.
            string currencyValue = currency ?? "";
            if (currency != "") { currency = " AND CreditBill.Currency = @Currency"; }

            // Agreement posts carry the interval columns that CalculateAgreementPrice needs, so
            // this select list is wider than the service and fee ones.
            const string cmdText1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
            string cmdText2;
            // A non-empty ID joins the posts to their credit link table directly by CreditBillID.
            // Otherwise the links are joined to CreditBill so that the bill is matched by
            // BillNumber, active state and the optional currency clause. Both forms count only
            // active posts and active links.
            if (creditBillID != "")
            {
                cmdText2 = " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
            }
            else
            {
                cmdText2 = " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
            }
            string agreementQuery = cmdText1 + cmdText2;
            // Format returns the text unchanged because it contains no {0} placeholder; a literal
            // brace added to the query would make Format throw a FormatException.
            string cmdText3 = string.Format(agreementQuery, Name);

            try
            {
                // A new command is built for each query, so parameters never carry over from one
                // query to the next.
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                dbCmd.CommandText = cmdText3;
                // All three parameters are always added, even when the chosen query text refers to
                // only one or two of them.
                dbCmd.Parameters.AddWithValue("@CreditBillID", creditBillID);
                dbCmd.Parameters.AddWithValue("@Number", number);
                dbCmd.Parameters.AddWithValue("@Currency", currencyValue);
                cn.Open();

                // Columns are read through ToString and Convert. A NULL column becomes an empty
                // string and Convert then throws a FormatException, which the SqlException handler
                // does not catch.
                dr = dbCmd.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        Int16 billIntervallDays;
                        billIntervallDays = System.Convert.ToInt16(dr["BillIntervallDays"].ToString());
                        // The net amount of an agreement post comes from CalculateAgreementPrice,
                        // which is given price, amount, discount, BillIntervall and
                        // BillIntervallDays.
                        calcSum = CalculateAgreementPrice(System.Convert.ToDouble(dr["Price"].ToString()), System.Convert.ToDouble(dr["Amount"].ToString()), System.Convert.ToDouble(dr["Discount"].ToString()), System.Convert.ToDouble(dr["BillIntervall"].ToString()), System.Convert.ToDouble(dr["BillIntervallDays"].ToString()));
                        bTotal = bTotal + calcSum;
                        // VAT is added on top of the net amount. With VatPercent 25 and a net of
                        // 180, sTotal grows by 125 / 100 * 180 = 225, tTotal grows by 25 * 180 /
                        // 100 = 45, and bTotal grows by 180.
                        sTotal = (System.Convert.ToDouble(dr["VatPercent"].ToString()) + 100) / 100 * calcSum + sTotal;
                        tTotal = System.Convert.ToDouble(dr["VatPercent"].ToString()) * calcSum / 100 + tTotal;
                        totalPost = totalPost + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // A failure in any of the three queries returns 0 and drops the partial totals, so
                // the caller sees the same value as for a bill with no posts.
                SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                cn.Close();
            }

            // Service posts have no interval columns; their net amount is price times amount less
            // the discount percentage.
            const string serviceSelect = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
            if (creditBillID != "")
            {
                cmdText2 = " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
            }
            else
            {
                cmdText2 = " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
            }
            string serviceQuery = serviceSelect + cmdText2;
            string cmdText4 = string.Format(serviceQuery, Name);

            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                dbCmd.CommandText = cmdText4;
                dbCmd.Parameters.AddWithValue("@CreditBillID", creditBillID);
                dbCmd.Parameters.AddWithValue("@Number", number);
                dbCmd.Parameters.AddWithValue("@Currency", currencyValue);
                cn.Open();

                dr = dbCmd.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        double grossSum;
                        // Worked example: Price 100, Amount 2 and Discount 10 give grossSum 200
                        // and calcSum (100 - 10) / 100 * 200 = 180.
                        grossSum = System.Convert.ToDouble(dr["Price"].ToString()) * System.Convert.ToDouble(dr["Amount"].ToString());
                        calcSum = (100 - System.Convert.ToDouble(dr["Discount"].ToString())) / 100 * grossSum;
                        bTotal = bTotal + calcSum;
                        sTotal = (System.Convert.ToDouble(dr["VatPercent"].ToString()) + 100) / 100 * calcSum + sTotal;
                        tTotal = System.Convert.ToDouble(dr["VatPercent"].ToString()) * calcSum / 100 + tTotal;
                        totalPost = totalPost + 1;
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
                cn.Close();
            }

            // Fee posts have only a price, which is taken as the net amount with no amount or
            // discount factor.
            const string feeSelect = "SELECT FeePost.Price,FeePost.VatPercent";
            if (creditBillID != "")
            {
                cmdText2 = " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
            }
            else
            {
                cmdText2 = " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
            }
            string feeQuery = feeSelect + cmdText2;
            string cmdText5 = string.Format(feeQuery, Name);

            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                dbCmd.CommandText = cmdText5;
                dbCmd.Parameters.AddWithValue("@CreditBillID", creditBillID);
                dbCmd.Parameters.AddWithValue("@Number", number);
                dbCmd.Parameters.AddWithValue("@Currency", currencyValue);
                cn.Open();

                dr = dbCmd.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Each fee row still counts as one post in totalPost, just like agreement
                        // and service rows.
                        calcSum = System.Convert.ToDouble(dr["Price"].ToString());
                        bTotal = bTotal + calcSum;
                        sTotal = (System.Convert.ToDouble(dr["VatPercent"].ToString()) + 100) / 100 * calcSum + sTotal;
                        tTotal = System.Convert.ToDouble(dr["VatPercent"].ToString()) * calcSum / 100 + tTotal;
                        totalPost = totalPost + 1;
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
                cn.Close();
            }

            // Type 1 returns the VAT total, 2 the net total, 3 the total including VAT, and 4 the
            // post count as a double. Any other code returns 0, but only after all three queries
            // have run.
            if (type == 1) { return tTotal; }
            if (type == 2) { return bTotal; }
            if (type == 3) { return sTotal; }
            if (type == 4) { return totalPost; }
            return 0;
        }

        /// <summary>
        /// Passes an empty currency code, so a lookup by bill number is not limited to any
        /// currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }



        // Updates the Currencies array from the database
        private void UpdateCurrenciesFromDatabase()
        {
            int totalRows;

            SqlDataReader dr;
            SqlConnection cn = new SqlConnection();

            cn = ConnectToDatabase(databaseConnection2);



            //  Only reloads when there are no currencies yet
            //    or a currency was modified during the last 8 hours

            if (currency != null && currency.Length > 0)
            {
                // The check looks for any Currency row, active or not, modified after the cut-off.
                // A match forces a full reload; no match returns at once and keeps the current
                // array.
                try
                {
                    var dbCmd = new SqlCommand();
                    dbCmd.Connection = cn;
                    dbCmd.CommandType = CommandType.Text;
                    DateTime minimumLastModified = DateTime.Now;
                    // The cut-off is eight hours before now: at 14:00, only rows with a
                    // DateModified after 06:00 the same day trigger a reload.
                    minimumLastModified = minimumLastModified.AddHours(-8);
                    string modifiedQuery = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(minimumLastModified) + "' ";
                    dbCmd.CommandText = string.Format(modifiedQuery, Name);
                    cn.Open();
                    // Reading one row only confirms that a match exists; its CurrencyID is not
                    // used.
                    dr = dbCmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        dr.Read();
                    }
                    else
                    {
                        // The finally block closes the connection again, which is harmless on a
                        // connection that is already closed.
                        cn.Close();
                        return;
                    }
                }
                catch (SqlException ex)
                {
                    // When the check fails, the method returns without reloading and the existing
                    // array stays in use.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    cn.Close();
                }
            }






            //  Gets the amount of rows in the table Currencies
            //    and set the Currencies array.
            //  CurrencyID are not included in the array.

            totalRows = 0;
            // The count sizes the array. If the count fails, the method returns before the old
            // array is replaced.
            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                const string countQuery = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                dbCmd.CommandText = string.Format(countQuery, Name);
                cn.Open();

                dr = dbCmd.ExecuteReader();
                if (dr.HasRows)
                {
                    dr.Read();
                    // COUNT always yields one row, so the else branch only covers an empty reader.
                    totalRows = System.Convert.ToInt32(dr["COUNT"].ToString());
                }
                else
                {
                    totalRows = 0;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                cn.Close();
            }


            try
            {
                currency = null;
            }
            catch (Exception ex)
            {
            }

            // With no active currencies the array is empty and the load below is skipped. The next
            // call then reloads, because the null-or-empty test lets it through.
            currency = new Currencies[totalRows];
            var j = 0;
            // The length test is needed because a do-while runs its body once before testing and
            // would index into an empty array.
            if (0 < currency.Length)
            {
                do
                {
                    currency[j] = new Currencies();
                    j = j + 1;
                } while (j < currency.Length);
            }


            //  Sets the Currencies array data

            if (currency.Length != 0)
            {
                // Rows fill the array by position in reader order. Without an ORDER BY, the index
                // of each currency follows whatever order the server returns.
                try
                {
                    var dbCmd = new SqlCommand();
                    dbCmd.Connection = cn;
                    dbCmd.CommandType = CommandType.Text;
                    const string currencyQuery = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    dbCmd.CommandText = string.Format(currencyQuery, Name);
                    cn.Open();

                    dr = dbCmd.ExecuteReader();
                    int i;
                    i = 0;
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Active rows beyond the counted number are skipped. If fewer rows
                            // arrive, the remaining slots keep the freshly constructed Currencies
                            // objects.
                            if (!(i < currency.Length)) break;
                            currency[i].International = dr["International"].ToString();
                            currency[i].Name = dr["Name"].ToString();
                            currency[i].Abbreviation = dr["Abbreviation"].ToString();
                            // Bit columns give True or False through ToString, and
                            // Convert.ToBoolean accepts both.
                            currency[i].Suffix = System.Convert.ToBoolean(dr["Suffix"].ToString());
                            currency[i].Decimals = System.Convert.ToInt16(dr["Decimals"].ToString());
                            currency[i].Round = System.Convert.ToDouble(dr["Round"].ToString());
                            currency[i].Divider = System.Convert.ToBoolean(dr["Divider"].ToString());
                            currency[i].StringDivider = dr["StringDivider"].ToString();
                            currency[i].UseInternational = System.Convert.ToBoolean(dr["UseInternational"].ToString());
                            currency[i].UseAbbreviation = System.Convert.ToBoolean(dr["UseAbbreviation"].ToString());
                            currency[i].Ignore = System.Convert.ToDouble(dr["Ignore"].ToString());
                            currency[i].Redebit = System.Convert.ToDouble(dr["Redebit"].ToString());
                            currency[i].RoundUp = System.Convert.ToBoolean(dr["RoundUp"].ToString());
                            currency[i].RoundDown = System.Convert.ToBoolean(dr["RoundDown"].ToString());
                            // The DefaultCurrency column fills the Default property.
                            currency[i].Default = System.Convert.ToBoolean(dr["DefaultCurrency"].ToString());
                            i = i + 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // When this query fails, the array has already been replaced, so it keeps its
                    // default entries until a later reload.
                    SqlExceptionError(ex);
                }
                finally
                {
                    cn.Close();
                }
            }
        }



        /// <summary>
        /// Loads numbering, reminder, price group and file options from the first active Settings
        /// row, or sets built-in defaults when there is no such row. On a SqlException the error is
        /// reported and the fields keep their previous values.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader dr;
            SqlConnection cn = new SqlConnection();

            cn = ConnectToDatabase(databaseConnection2);

            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                // TOP 1 without an ORDER BY takes whichever active row the server returns first
                // when there are several.
                const string settingsQuery = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                string cmdText = string.Format(settingsQuery, Name);
                dbCmd.CommandText = cmdText;
                cn.Open();

                dr = dbCmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    // A NULL or non-numeric column throws a FormatException, which is not caught
                    // here, and the fields after it stay unassigned.
                    minimumCustomerNumber = System.Convert.ToInt64(dr["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = System.Convert.ToInt32(dr["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = System.Convert.ToBoolean(dr["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = System.Convert.ToInt64(dr["TicketNumberMin"].ToString());
                    increamentTicketNumber = System.Convert.ToInt32(dr["TicketNumberIncrement"].ToString());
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
                    // priceGroup is always rebuilt with exactly five entries, one for each
                    // PriceGroupName column.
                    priceGroup = new PriceGroup[5];
                    int i;
                    i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
                    }
                    priceGroup[0].Name = dr["PriceGroupName1"].ToString();
                    priceGroup[1].Name = dr["PriceGroupName2"].ToString();
                    priceGroup[2].Name = dr["PriceGroupName3"].ToString();
                    priceGroup[3].Name = dr["PriceGroupName4"].ToString();
                    priceGroup[4].Name = dr["PriceGroupName5"].ToString();
                    // A blank first group name becomes 1, so the first price group always has a
                    // non-empty name.
                    if (priceGroup[0].Name.Trim() == "") { priceGroup[0].Name = "1"; }
                    minimumOrderNumber = System.Convert.ToInt64(dr["OrderNumberMin"].ToString());
                    increamentOrderNumber = System.Convert.ToInt32(dr["OrderNumberIncrement"].ToString());
                    separateOrderNumber = System.Convert.ToBoolean(dr["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = System.Convert.ToInt64(dr["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = System.Convert.ToInt32(dr["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = System.Convert.ToInt64(dr["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = System.Convert.ToInt32(dr["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = System.Convert.ToInt64(dr["BillNumberMin"].ToString());
                    increamentBillNumber = System.Convert.ToInt32(dr["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = System.Convert.ToInt64(dr["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = System.Convert.ToInt32(dr["CreditBillNumberIncrement"].ToString());
                    // The (Int16) cast keeps the low 16 bits in the default unchecked context, so
                    // 40000 becomes -25536. Convert.ToInt16 on the file options below throws an
                    // OverflowException instead.
                    maxBillRemind = (Int16)System.Convert.ToInt32(dr["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)System.Convert.ToInt32(dr["BillRemindFee"].ToString());
                    maxOneBillRemind = System.Convert.ToBoolean(dr["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = System.Convert.ToBoolean(dr["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = System.Convert.ToBoolean(dr["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = dr["BillRemindUpdateDescription"].ToString();

                    noteFileOption = Convert.ToInt16(dr["NoteFileOption"].ToString());
                    noteFileFolder = dr["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(dr["CustomerFileOption"].ToString());
                    customerFileFolder = dr["CustomerFileFolder"].ToString();
                }
                else
                {
                    // With no active Settings row, every number series starts at 1 with step 1,
                    // reminders allow one reminder with fee 1, and orders use separate numbering.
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
                    int j;
                    j = 0;
                    while (j < priceGroup.Length)
                    {
                        priceGroup[j] = new PriceGroup();
                        j = j + 1;
                    }
                    // These default names match the row path: group 1 is named 1 and the other
                    // four are blank. The note and customer file options are not set on this path
                    // and keep their earlier values.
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
                // A return inside try still runs finally, so the connection is closed on both
                // paths.
                return;
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                cn.Close();
            }
        }






        //  Returns the total amount of rows in a table
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand dbCmd;
            SqlDataReader dr;
            SqlConnection cn = new SqlConnection();

            cn = ConnectToDatabase(databaseConnection2);
            // The command is built before the try, so the SqlException handler covers only opening
            // and reading.
            dbCmd = new SqlCommand();
            dbCmd.Connection = cn;
            dbCmd.CommandType = CommandType.Text;
            var cmdText = "";
            // table names both the table and its ID column: Bill gives SELECT COUNT (Bill.BillID)
            // AS 'COUNT' FROM Bill WHERE followed by conditions. WHERE is always written, so
            // conditions must be a complete SQL condition and cannot be empty.
            cmdText = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
            dbCmd.CommandText = string.Format(cmdText, Name);
            // -1 marks failure, which keeps it apart from a real count of 0; it is also returned
            // if the reader has no row.
            long returnValue = -1;
            try
            {
                cn.Open();
                dr = dbCmd.ExecuteReader();
                if (dr.HasRows)
                {
                    dr.Read();
                    // Convert.ToInt32 throws an OverflowException for a count above
                    // Int32.MaxValue, even though the method returns long.
                    returnValue = System.Convert.ToInt32(dr["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }
            finally
            {
                cn.Close();
            }
            return returnValue;
        }



        //  Copies all Post values to a new Bill ID
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader dr;
            SqlConnection cn = new SqlConnection();
            string temp = "";
            string orderAgreementId = temp;
            string templateAgreementId = temp;
            string amount = temp;
            string price = temp;
            string discount = temp;
            string vatText = temp;
            string vatPercent = temp;
            string length = temp;
            string billIntervall = temp;
            string billIntervalldays = temp;
            string description = temp;
            string startDate = temp;
            string billDate = temp;
            // The post number is fetched before the source row is looked up, so it is taken even
            // when no row matches and nothing is inserted.
            string newPostNumber = GetNewPostNumber();
            cn = ConnectToDatabase(databaseConnection2);

            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                string selectQuery = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                dbCmd.CommandText = string.Format(selectQuery, Name);
                cn.Open();

                dr = dbCmd.ExecuteReader();
                if (dr.HasRows)
                {
                    // Only the first row is read; any further matches are ignored.
                    dr.Read();
                    orderAgreementId = dr["OrderAgreementID"].ToString();
                    templateAgreementId = dr["TemplateAgreementID"].ToString();
                    amount = dr["Amount"].ToString();
                    price = dr["Price"].ToString();
                    discount = dr["Discount"].ToString();
                    vatText = dr["VatText"].ToString();
                    vatPercent = dr["VatPercent"].ToString();
                    length = dr["Length"].ToString();
                    billIntervall = dr["BillIntervall"].ToString();
                    billIntervalldays = dr["BillIntervallDays"].ToString();
                    description = dr["Description"].ToString();
                    startDate = dr["StartDate"].ToString();
                    billDate = dr["BillDate"].ToString();
                }
                else
                {
                    // With no matching row nothing is inserted, and finally still closes the
                    // connection.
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
                cn.Close();
            }

            // One timestamp fills both DateCreated and DateModified, so the copy shows the same
            // creation and modification time.
            var thisDate = DateTime.Now;
            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                string insertQuery = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                dbCmd.CommandText = string.Format(insertQuery, Name);
                // A SqlParameter whose Value is null counts as not supplied, so the ?? fallback
                // makes sure the parameter is sent.
                dbCmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                dbCmd.Parameters.AddWithValue("@OrderAgreementID", orderAgreementId);
                dbCmd.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementId);
                dbCmd.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // ToString writes numbers in the current culture. Replacing commas with dots turns
                // text like 12,50 into 12.50 before it is sent as a string parameter.
                dbCmd.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@VatText", vatText);
                dbCmd.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@BillIntervallDays", billIntervalldays.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@Description", description);
                // Start and bill dates are passed on as the text that ToString produced from the
                // source row.
                dbCmd.Parameters.AddWithValue("@StartDate", startDate);
                dbCmd.Parameters.AddWithValue("@BillDate", billDate);
                dbCmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(thisDate));
                dbCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(thisDate));
                // loggedInUser.UserName is recorded as both the creator and the modifier of the
                // copy.
                dbCmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                dbCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cn.Open();

                // ExecuteReader runs the INSERT. The returned reader is never read and ends when
                // finally closes the connection.
                SqlDataReader dr1 = dbCmd.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // An insert failure is reported and swallowed, so the caller gets no signal that
                // no copy was made.
                SqlExceptionError(ex);
            }
            finally
            {
                cn.Close();
            }
        }



        //  Copies all Post values to a new Bill ID
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader dr;
            SqlConnection cn = new SqlConnection();
            string temp = "";
            string orderServiceId = temp;
            string templateServiceId = temp;
            string amount = temp;
            string price = temp;
            string discount = temp;
            string vatText = temp;
            string vatPercent = temp;
            string description = temp;
            string billDate = temp;
            string newPostNumber = GetNewPostNumber();
            cn = ConnectToDatabase(databaseConnection2);

            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                // searchString follows the Active test directly and must begin with AND to narrow
                // the match.
                string selectQuery = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                dbCmd.CommandText = string.Format(selectQuery, Name);
                cn.Open();

                dr = dbCmd.ExecuteReader();
                if (dr.HasRows)
                {
                    dr.Read();
                    orderServiceId = dr["OrderServiceID"].ToString();
                    templateServiceId = dr["TemplateServiceID"].ToString();
                    amount = dr["Amount"].ToString();
                    price = dr["Price"].ToString();
                    discount = dr["Discount"].ToString();
                    vatText = dr["VatText"].ToString();
                    vatPercent = dr["VatPercent"].ToString();
                    description = dr["Description"].ToString();
                    billDate = dr["BillDate"].ToString();
                }
                else
                {
                    // Without a match the method returns before the insert, and no row is added.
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
                cn.Close();
            }


            // The insert reopens the same connection object after the select's finally closed it.
            var thisDate = DateTime.Now;
            try
            {
                var dbCmd = new SqlCommand();
                dbCmd.Connection = cn;
                dbCmd.CommandType = CommandType.Text;
                string insertQuery = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                dbCmd.CommandText = string.Format(insertQuery, Name);
                dbCmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                dbCmd.Parameters.AddWithValue("@OrderServiceID", orderServiceId);
                dbCmd.Parameters.AddWithValue("@TemplateServiceID", templateServiceId);
                dbCmd.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // The comma-to-dot replacement is applied only to numeric fields; text fields such
                // as VatText and Description pass through unchanged.
                dbCmd.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@VatText", vatText);
                dbCmd.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                dbCmd.Parameters.AddWithValue("@Description", description);
                dbCmd.Parameters.AddWithValue("@BillDate", billDate);
                dbCmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(thisDate));
                dbCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(thisDate));
                dbCmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                dbCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cn.Open();

                // The INSERT runs here, and the reader dr2 is discarded.
                SqlDataReader dr2 = dbCmd.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                cn.Close();
            }
        }
    }
}
