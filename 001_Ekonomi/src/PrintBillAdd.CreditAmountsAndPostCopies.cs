/*
 * Reads and copies billing data for PrintBillAdd through databaseConnection2: totals for a credit
 * bill's agreement, service and fee lines, the active currency list, the settings row with number
 * series and price groups, a row count for any table, and copies of single agreement or service
 * lines onto another bill. Every method gets a connection from ConnectToDatabase, opens it just
 * before executing and closes it in a finally, so the same connection object can be opened again
 * by the next query in that method. SQL errors go to SqlExceptionError and end the step with a
 * neutral result such as 0, -1 or an unchanged field; other exceptions, such as a failed Convert,
 * pass on to the caller. Currency and settings loading fill shared form fields (currency,
 * priceGroup, the number minimums and increments) instead of returning values.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

using System.ComponentModel;

using System.Drawing.Printing;
using System.Security.Cryptography;


namespace Ekonomi
{
    public partial class PrintBillAdd : System.Windows.Forms.Form
    {
        /// <summary>
        /// Totals the active agreement, service and fee lines tied to one credit bill, found by
        /// creditBillID or, when that is empty, by the bill number of an active CreditBill,
        /// optionally limited to one currency. While reading, it keeps four sums at once: net, net
        /// plus VAT, VAT alone and the number of lines. type then picks one: 1 VAT, 2 net, 3 gross,
        /// 4 line count, anything else 0. An SqlException in any of the three queries returns 0 and
        /// drops the sums gathered so far.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
        {

            // With neither an ID nor a number there is nothing to look up, so the result is 0 for
            // every type; both arguments must be non-null, as Trim is called on them.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            double tempPrice;

            SqlDataReader Dr;

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            double totalAmount = 0;

            double tempAmount = 0;
            double tempTotalAmount1 = 0;
            double tempTotalAmount2 = 0;
            double tempTotalAmount3 = 0;

            // currency is reused below to hold the SQL clause, so the caller's code is kept here
            // for the @Currency parameter.
            string currencyValue = currency ?? "";

            // The clause is only appended in the bill-number queries; a lookup by creditBillID
            // ignores the currency. A null currency also passes this test, so the filter is added
            // and compared against an empty string.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            //AgreementPost
            try
            {
                // The same conn serves all three queries; each block opens it and its finally
                // closes it, because Open on a connection that is already open throws.
                SqlCommand cmd3 = new SqlCommand();
                cmd3.Connection = conn;
                cmd3.CommandType = CommandType.Text;

                string cmdString3 = "";

                cmdString3 = "SELECT AgreementPost.Amount," +
                                    "AgreementPost.Price," +
                                    "AgreementPost.Discount," +
                                    "AgreementPost.Length," +
                                    "AgreementPost.BillIntervall," +
                                    "AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // Lookup by ID joins each agreement line to the credit through
                // CreditAgreementPost; both the line and the link must be active.
                if (creditBillID != "")
                {

                    cmdString3 = cmdString3 + " FROM AgreementPost,CreditAgreementPost WHERE " +
                                                                    "AgreementPost.Active = 'True' " +
                                                                    "AND CreditAgreementPost.Active = 'True' " +
                                                                    "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                                                                    "AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    cmd3.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    // Lookup by number adds CreditBill so the credit can be matched on BillNumber,
                    // limited to active credits and, when a currency is given, to that currency.
                    cmdString3 = cmdString3 + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE " +
                                                                    "AgreementPost.Active = 'True' " +
                                                                    "AND CreditAgreementPost.Active = 'True' " +
                                                                    "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                                                                    "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                                                                    "AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    cmd3.Parameters.AddWithValue("@Number", number);
                    if (currency != "")
                    {
                        cmd3.Parameters.AddWithValue("@Currency", currencyValue);
                    }
                }

                // The text has no {0} placeholder, so Format returns it unchanged; a literal brace
                // in the SQL would make Format throw.
                cmd3.CommandText = string.Format(cmdString3, this.Name);
                conn.Open();
                Dr = cmd3.ExecuteReader();
                if (Dr.HasRows == true)
                {
                    while (Dr.Read())
                    {
                        Int16 tempDays = Convert.ToInt16(Dr["BillIntervallDays"].ToString());
                        tempPrice = CalculateAgreementPrice(Convert.ToDouble(Dr["Price"].ToString()), Convert.ToDouble(Dr["Amount"].ToString()), Convert.ToDouble(Dr["Discount"].ToString()), Convert.ToDouble(Dr["BillIntervall"].ToString()), Convert.ToDouble(Dr["BillIntervallDays"].ToString()));
                        tempAmount = tempAmount + tempPrice;
                        // Gross adds VAT to net: with VatPercent 25 and a net of 200, (25 + 100) /
                        // 100 * 200 = 250 goes to the gross sum and 25 * 200 / 100 = 50 to the VAT
                        // sum, so gross equals net plus VAT line by line.
                        tempTotalAmount1 = ((Convert.ToDouble(Dr["VatPercent"].ToString()) + 100) / 100 * tempPrice) + tempTotalAmount1;
                        tempTotalAmount2 = ((Convert.ToDouble(Dr["VatPercent"].ToString())) * tempPrice / 100) + tempTotalAmount2;
                        // The line count is kept as a double so that type 4 can return it with the
                        // same return type.
                        tempTotalAmount3 = tempTotalAmount3 + 1;
                    }
                }
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
                return 0;
            }
            finally
            {
                conn.Close();
            }

            //ServicePost
            try
            {
                SqlCommand cmd3 = new SqlCommand();
                cmd3.Connection = conn;
                cmd3.CommandType = CommandType.Text;

                string cmdString3 = "";

                // Service lines carry no interval, so their price is computed here rather than
                // through CalculateAgreementPrice.
                cmdString3 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {

                    // Service lines reach the credit through CreditServicePost, with the same
                    // active checks as the agreement lines.
                    cmdString3 = cmdString3 + " FROM ServicePost,CreditServicePost WHERE " +
                                                                    "ServicePost.Active = 'True' " +
                                                                    "AND CreditServicePost.Active = 'True' " +
                                                                    "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                                                                    "AND CreditServicePost.CreditBillID = @CreditBillID";
                    cmd3.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    cmdString3 = cmdString3 + " FROM ServicePost, CreditServicePost, CreditBill WHERE " +
                                                                    "ServicePost.Active = 'True' " +
                                                                    "AND CreditServicePost.Active = 'True' " +
                                                                    "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                                                                    "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                                                                    "AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    cmd3.Parameters.AddWithValue("@Number", number);
                    if (currency != "")
                    {
                        cmd3.Parameters.AddWithValue("@Currency", currencyValue);
                    }
                }

                cmd3.CommandText = string.Format(cmdString3, this.Name);
                conn.Open();
                Dr = cmd3.ExecuteReader();
                if (Dr.HasRows == true)
                {
                    while (Dr.Read())
                    {
                        // Net is price times amount less the discount percentage: price 80, amount
                        // 3 and discount 10 give 240 * (100 - 10) / 100 = 216.
                        double tempPriceClean = Convert.ToDouble(Dr["Price"].ToString()) * Convert.ToDouble(Dr["Amount"].ToString());
                        tempPrice = ((100 - Convert.ToDouble(Dr["Discount"].ToString())) / 100) * tempPriceClean;
                        tempAmount = tempAmount + tempPrice;
                        tempTotalAmount1 = ((Convert.ToDouble(Dr["VatPercent"].ToString()) + 100) / 100 * tempPrice) + tempTotalAmount1;
                        tempTotalAmount2 = ((Convert.ToDouble(Dr["VatPercent"].ToString())) * tempPrice / 100) + tempTotalAmount2;
                        tempTotalAmount3 = tempTotalAmount3 + 1;
                    }
                }
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
                return 0;
            }
            finally
            {
                conn.Close();
            }


            //FeePost
            try
            {
                SqlCommand cmd3 = new SqlCommand();
                cmd3.Connection = conn;
                cmd3.CommandType = CommandType.Text;

                string cmdString3 = "";

                // Fee lines have only a price and a VAT rate, and reach the credit through
                // CreditFeePost.
                cmdString3 = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {

                    cmdString3 = cmdString3 + " FROM FeePost,CreditFeePost WHERE " +
                                                                    "FeePost.Active = 'True' " +
                                                                    "AND CreditFeePost.Active = 'True' " +
                                                                    "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                                                                    "AND CreditFeePost.CreditBillID = @CreditBillID";
                    cmd3.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    cmdString3 = cmdString3 + " FROM FeePost, CreditFeePost, CreditBill WHERE " +
                                                                    "FeePost.Active = 'True' " +
                                                                    "AND CreditFeePost.Active = 'True' " +
                                                                    "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                                                                    "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                                                                    "AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    cmd3.Parameters.AddWithValue("@Number", number);
                    if (currency != "")
                    {
                        cmd3.Parameters.AddWithValue("@Currency", currencyValue);
                    }
                }

                cmd3.CommandText = string.Format(cmdString3, this.Name);
                conn.Open();
                Dr = cmd3.ExecuteReader();
                if (Dr.HasRows == true)
                {
                    while (Dr.Read())
                    {
                        // A fee's price is taken as its net amount, with no quantity or discount.
                        tempPrice = Convert.ToDouble(Dr["Price"].ToString());
                        tempAmount = tempAmount + tempPrice;
                        tempTotalAmount1 = ((Convert.ToDouble(Dr["VatPercent"].ToString()) + 100) / 100 * tempPrice) + tempTotalAmount1;
                        tempTotalAmount2 = ((Convert.ToDouble(Dr["VatPercent"].ToString())) * tempPrice / 100) + tempTotalAmount2;
                        tempTotalAmount3 = tempTotalAmount3 + 1;
                    }
                }
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
                return 0;
            }
            finally
            {
                conn.Close();
            }


            // The sum is chosen only here, after all three queries, so every type covers the same
            // lines. For example, an agreement line of net 200 at 25 % and a fee of 50 at 0 % give
            // type 1 = 50, type 2 = 250, type 3 = 300 and type 4 = 2.
            if (type == 1) //Only Tax
            {
                return tempTotalAmount2;
            }
            else if (type == 2) //Without tax
            {
                return tempAmount;
            }
            else if (type == 3) //Total with Tax
            {
                return tempTotalAmount1;
            }
            else if (type == 4) //Count Rows
            {
                return tempTotalAmount3;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Credit total with no currency filter; passing an empty currency leaves out the currency
        /// clause in the number lookup.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Refreshes the currency array from the active rows of the Currency table. When an array
        /// is already loaded, it first asks whether any currency row changed in the last eight
        /// hours and keeps the loaded array if none did. Otherwise, and on the first call, it
        /// counts the active rows, allocates that many Currencies objects and fills them. An
        /// SqlException in the check or the count leaves the old array in place.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            // An empty array counts as not loaded, so with no active currencies every call
            // reloads.
            if (currency != null && currency.Length > 0)
            {
                try
                {

                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;

                    string cmdString = "";
                    DateTime dtNow = DateTime.Now;
                    // The cutoff is eight hours before now: at 14:00, any row with a DateModified
                    // after 06:00 the same day triggers a reload. The check looks at all rows,
                    // active or not.
                    DateTime dtCheckTime = dtNow.AddHours(-8);

                    cmdString = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dtCheckTime) + "' ";

                    cmd.CommandText = string.Format(cmdString, this.Name);
                    conn.Open();
                    SqlDataReader Dr = cmd.ExecuteReader();
                    int count = 0;
                    if (Dr.HasRows == true)
                    {
                        Dr.Read();
                        // ok
                    }
                    else
                    {
                        // Nothing changed recently: return keeps the loaded array, and the finally
                        // still closes conn.
                        return;
                    }
                }
                catch (SqlException DBCmdError)
                {
                    SqlExceptionError(DBCmdError);
                    return;
                }
                finally
                {
                    conn.Close();
                }
            }

            // count2 sizes the new array; it comes from a separate query, so the size is fixed
            // before the rows are read.
            int count2 = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string cmdString = "";
                cmdString = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                cmd.CommandText = string.Format(cmdString, this.Name);
                conn.Open();
                SqlDataReader Dr = cmd.ExecuteReader();
                if (Dr.HasRows == true)
                {
                    Dr.Read();
                    // COUNT always returns one row, so the else branch only guards the reader.
                    count2 = Convert.ToInt32(Dr["COUNT"].ToString());
                }
                else
                {
                    count2 = 0;
                }
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
                return;
            }
            finally
            {
                conn.Close();
            }


            try
            {
                currency = null;
            }
            catch (Exception e)
            {
            }

            // The old array is replaced only after the count has succeeded; from here on the
            // previous currencies are gone even if the fill below fails.
            currency = new Currencies[count2];

            for (int i = 0; i < currency.Length; i++)
            {
                // Each slot gets an object first, so slots that no row fills stay default
                // Currencies rather than null.
                currency[i] = new Currencies();
            }

            if (currency.Length != 0)
            {

                try
                {
                    SqlCommand cmd = new SqlCommand();

                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;

                    string cmdString = "";
                    cmdString = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    cmd.CommandText = string.Format(cmdString, this.Name);
                    conn.Open();
                    SqlDataReader Dr = cmd.ExecuteReader();
                    int count = 0;
                    if (Dr.HasRows == true)
                    {
                        // The length bound stops the loop if more active rows appear than were
                        // counted; extra rows are skipped, and with fewer rows the last slots keep
                        // their defaults.
                        while (Dr.Read() && count < currency.Length)
                        {
                            currency[count].International = Dr["International"].ToString();
                            currency[count].Name = Dr["Name"].ToString();
                            currency[count].Abbreviation = Dr["Abbreviation"].ToString();
                            // Bit columns come back as True or False text, which Convert.ToBoolean
                            // parses; numeric columns are parsed with the current culture.
                            currency[count].Suffix = Convert.ToBoolean(Dr["Suffix"].ToString());
                            currency[count].Decimals = Convert.ToInt16(Dr["Decimals"].ToString());
                            currency[count].Round = Convert.ToDouble(Dr["Round"].ToString());
                            currency[count].Divider = Convert.ToBoolean(Dr["Divider"].ToString());
                            currency[count].StringDivider = Dr["StringDivider"].ToString();
                            currency[count].UseInternational = Convert.ToBoolean(Dr["UseInternational"].ToString());
                            currency[count].UseAbbreviation = Convert.ToBoolean(Dr["UseAbbreviation"].ToString());
                            currency[count].Ignore = Convert.ToDouble(Dr["Ignore"].ToString());
                            currency[count].Redebit = Convert.ToDouble(Dr["Redebit"].ToString());
                            currency[count].RoundUp = Convert.ToBoolean(Dr["RoundUp"].ToString());
                            currency[count].RoundDown = Convert.ToBoolean(Dr["RoundDown"].ToString());
                            // The DefaultCurrency column fills the Default property.
                            currency[count].Default = Convert.ToBoolean(Dr["DefaultCurrency"].ToString());
                            count = count + 1;
                        }
                    }
                }
                catch (SqlException DBCmdError)
                {
                    // No return is needed: the array keeps its new size, holding whatever rows
                    // were read before the error.
                    SqlExceptionError(DBCmdError);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Loads the first active Settings row into the form's fields: the minimum and increment
        /// for customer, ticket, order, agreement, fee, bill and credit-bill numbers, the reminder
        /// limits and flags, five price group names, and the note and customer file options.
        /// Without a row, every series starts at 1 with increment 1, the flags are false except
        /// separateOrderNumber, and the first price group is named 1. On an SqlException all fields
        /// keep the values they had; the file options and folders are only ever set from a row.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string cmdString = "";
                // TOP 1 has no ORDER BY, so if several rows are active, the server decides which
                // one is read.
                cmdString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                cmd.CommandText = string.Format(cmdString, this.Name);
                conn.Open();
                SqlDataReader Dr = cmd.ExecuteReader();
                if (Dr.HasRows == true)
                {
                    Dr.Read();

                    minimumCustomerNumber = Convert.ToInt64(Dr["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(Dr["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(Dr["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(Dr["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(Dr["TicketNumberIncrement"].ToString());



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

                    // There are always five groups, matching the five PriceGroupName columns,
                    // rebuilt on every load so no name survives from an earlier call.
                    priceGroup = new PriceGroup[5];

                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        // Each slot gets an object so its Name can be set below.
                        priceGroup[i] = new PriceGroup();
                    }

                    priceGroup[0].Name = Dr["PriceGroupName1"].ToString();
                    priceGroup[1].Name = Dr["PriceGroupName2"].ToString();
                    priceGroup[2].Name = Dr["PriceGroupName3"].ToString();
                    priceGroup[3].Name = Dr["PriceGroupName4"].ToString();
                    priceGroup[4].Name = Dr["PriceGroupName5"].ToString();
                    // A blank first name becomes 1, so the first group always has a name; the
                    // other four may stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    minimumOrderNumber = Convert.ToInt64(Dr["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(Dr["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(Dr["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(Dr["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(Dr["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(Dr["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(Dr["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(Dr["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(Dr["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(Dr["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(Dr["CreditBillNumberIncrement"].ToString());

                    // The value is parsed as Int32 and cast to Int16; in an unchecked context,
                    // numbers above 32767 wrap around instead of failing.
                    maxBillRemind = (Int16)Convert.ToInt32(Dr["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(Dr["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(Dr["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(Dr["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(Dr["BillRemindUpdate"].ToString());

                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }

                    // Always overwritten with the row's text; a NULL column gives an empty string.
                    strUpdateFeeDescription = Dr["BillRemindUpdateDescription"].ToString();

                    // NoteFileOption and CustomerFileOption must parse as Int16, or Convert throws
                    // out of the method.
                    noteFileOption = Convert.ToInt16(Dr["NoteFileOption"].ToString());
                    noteFileFolder = Dr["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(Dr["CustomerFileOption"].ToString());
                    customerFileFolder = Dr["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Defaults for a database without an active Settings row.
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
                    // Unlike the other flags, separate order numbering defaults to on.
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
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Counts the rows of table that meet conditions, returning -1 after an SqlException. table
        /// is used both as the table name and as the prefix of its key column, so a table Bill must
        /// have a BillID column. conditions is inserted after WHERE as SQL text: table Bill with
        /// conditions Active = 'True' runs SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE
        /// Active = 'True'. Empty conditions leave the statement ending in WHERE, so it fails and
        /// -1 comes back.
        /// </summary>
        private Int64 CountRowsInTable(string table, string conditions)
        {

            // -1 marks no result; COUNT without grouping always yields one row, so -1 only comes
            // back after an SQL error.
            Int64 count = -1;

            SqlConnection connSystem = new SqlConnection();
            connSystem = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand DBCmd = new SqlCommand();
                DBCmd.Connection = connSystem;
                DBCmd.CommandType = CommandType.Text;

                string DBCmdString = "";
                DBCmdString = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                DBCmd.CommandText = string.Format(DBCmdString, this.Name);
                connSystem.Open();
                SqlDataReader DBDr = DBCmd.ExecuteReader();
                if (DBDr.HasRows == true)
                {
                    DBDr.Read();
                    // Parsed as Int32 and widened to the Int64 result; COUNT of a column skips
                    // rows whose ID is NULL.
                    count = Convert.ToInt32(DBDr["COUNT"].ToString());
                }
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
                return -1;
            }
            finally
            {
                connSystem.Close();
            }

            return count;
        }

        /// <summary>
        /// Duplicates one active AgreementPost row onto another bill. searchString is appended
        /// directly after Active = 'True', so it has to start with AND and pick out the source
        /// line; only the first row read is copied, even if several match. The copy gets newBillID,
        /// a new number from GetNewPostNumber, the current time as its created and modified date,
        /// and the logged-in user as creator and modifier. Amounts, prices, VAT, intervals,
        /// description and dates come from the source. If no row matches or the read fails, nothing
        /// is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {

            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);

            string orderAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string length = "";
            string billIntervall = "";
            string billIntervallDays = "";
            string description = "";
            string startDate = "";
            string billDate = "";
            string vatText = "";
            string vatPercent = "";

            // The new number is fetched before the source row is read, so it is requested even
            // when no row is found and nothing is copied.
            string newNumber = GetNewPostNumber();

            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = conn;
                cmd2.CommandType = CommandType.Text;

                string cmdString2 = "";

                cmdString2 = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                cmd2.CommandText = string.Format(cmdString2, this.Name);
                conn.Open();
                SqlDataReader Dr = cmd2.ExecuteReader();
                if (Dr.HasRows == true)
                {
                    // Every value is kept as the text the reader gives, to be passed back as
                    // parameters.
                    Dr.Read();
                    orderAgreementID = Dr["OrderAgreementID"].ToString();
                    templateAgreementID = Dr["TemplateAgreementID"].ToString();
                    amount = Dr["Amount"].ToString();
                    price = Dr["Price"].ToString();
                    discount = Dr["Discount"].ToString();
                    vatText = Dr["VatText"].ToString();
                    vatPercent = Dr["VatPercent"].ToString();
                    length = Dr["Length"].ToString();
                    billIntervall = Dr["BillIntervall"].ToString();
                    billIntervallDays = Dr["BillIntervallDays"].ToString();
                    description = Dr["Description"].ToString();
                    startDate = Dr["StartDate"].ToString();
                    billDate = Dr["BillDate"].ToString();
                }
                else
                {
                    // No matching line: return leaves the bill unchanged, and the finally still
                    // closes conn.
                    return;
                }
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
                return;
            }
            finally
            {
                conn.Close();
            }

            // One timestamp serves both DateCreated and DateModified, so the new row shows them
            // equal.
            System.DateTime myDateTime = System.DateTime.Now;


            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = conn;
                cmd2.CommandType = CommandType.Text;

                string cmdString2 = "";

                // The creation dates are written into the SQL text through ConvertToSqlDateTime;
                // all other values go in as parameters.
                cmdString2 = "INSERT INTO [AgreementPost] " +
                                "([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                                "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, '" + ConvertToSqlDateTime(myDateTime) + "', '" + ConvertToSqlDateTime(myDateTime) + "', @UserCreated, @UserModified)";

                cmd2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                cmd2.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                cmd2.Parameters.AddWithValue("@Number", newNumber ?? "");
                // Numbers were turned into text with the current culture, which may use a decimal
                // comma; replacing it with a dot gives a form SQL Server converts, so 12,50
                // becomes 12.50. Default ToString adds no thousands separators, so the only comma
                // is the decimal one.
                cmd2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@VatText", vatText);
                cmd2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@Description", description);
                // StartDate and BillDate go back as the reader's text form of the dates, for SQL
                // Server to parse again.
                cmd2.Parameters.AddWithValue("@StartDate", startDate);
                cmd2.Parameters.AddWithValue("@BillDate", billDate);
                // A null user name is stored as an empty string; loggedInUser itself must be set.
                cmd2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cmd2.CommandText = string.Format(cmdString2, this.Name);
                conn.Open();
                // ExecuteReader runs the INSERT; the reader it returns holds no rows.
                SqlDataReader Dr = cmd2.ExecuteReader();
            }
            catch (SqlException DBCmdError)
            {
                // A failed insert is reported through SqlExceptionError, and the method returns
                // normally either way.
                SqlExceptionError(DBCmdError);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Duplicates one active ServicePost row onto another bill, the same way as the agreement
        /// copy but without length, interval or start date. searchString is appended after Active =
        /// 'True', and only the first match is copied. The copy gets newBillID, a new number from
        /// GetNewPostNumber, the current time and the logged-in user. If no row matches or the read
        /// fails, nothing is inserted.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {

            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);

            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string description = "";
            string billDate = "";
            string vatText = "";
            string vatPercent = "";

            // Fetched before the read, so a number is requested even when nothing is copied.
            string newNumber = GetNewPostNumber();

            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = conn;
                cmd2.CommandType = CommandType.Text;

                string cmdString2 = "";

                cmdString2 = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                cmd2.CommandText = string.Format(cmdString2, this.Name);
                conn.Open();
                SqlDataReader Dr = cmd2.ExecuteReader();
                if (Dr.HasRows == true)
                {
                    Dr.Read();
                    orderServiceID = Dr["OrderServiceID"].ToString();
                    templateServiceID = Dr["TemplateServiceID"].ToString();
                    amount = Dr["Amount"].ToString();
                    price = Dr["Price"].ToString();
                    discount = Dr["Discount"].ToString();
                    vatText = Dr["VatText"].ToString();
                    vatPercent = Dr["VatPercent"].ToString();
                    description = Dr["Description"].ToString();
                    billDate = Dr["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
                return;
            }
            finally
            {
                conn.Close();
            }

            // Shared by DateCreated and DateModified.
            System.DateTime myDateTime = System.DateTime.Now;


            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = conn;
                cmd2.CommandType = CommandType.Text;

                string cmdString2 = "";

                cmdString2 = "INSERT INTO [ServicePost] " +
                                "([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                                "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, '" + ConvertToSqlDateTime(myDateTime) + "', '" + ConvertToSqlDateTime(myDateTime) + "', @UserCreated, @UserModified)";

                cmd2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd2.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                cmd2.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                cmd2.Parameters.AddWithValue("@Number", newNumber ?? "");
                // Decimal commas from the culture-formatted text become dots, so a price read as
                // 80,5 is sent as 80.5.
                cmd2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@VatText", vatText);
                cmd2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                cmd2.Parameters.AddWithValue("@Description", description);
                // BillDate is passed as the reader's text form, for SQL Server to parse again.
                cmd2.Parameters.AddWithValue("@BillDate", billDate);
                cmd2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cmd2.CommandText = string.Format(cmdString2, this.Name);
                conn.Open();
                SqlDataReader Dr = cmd2.ExecuteReader();
            }
            catch (SqlException DBCmdError)
            {
                SqlExceptionError(DBCmdError);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
