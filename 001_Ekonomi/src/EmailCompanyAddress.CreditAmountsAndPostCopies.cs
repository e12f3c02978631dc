/*
 * Reads and writes billing data in SQL Server for the form. It totals credit bills across
 * agreement, service and fee posts, and refreshes the cached currency list when the Currency table
 * has changed. It also loads numbering and reminder settings into form fields, counts table rows,
 * and copies single agreement or service posts onto a bill. Every method gets its connection from
 * ConnectToDatabase(databaseConnection2) and runs one query per try block. Each finally closes the
 * connection, so the next block can open the same connection object again. SQL errors go to
 * SqlExceptionError, and the method then returns 0, -1 or nothing, so callers get no exception.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Net.Mail;
using System.Data;

namespace Ekonomi
{
	public partial class EmailCompanyAddress : Form
	{
        #region Bill/Customer functions

        /// <summary>
        /// Sums every active agreement, service and fee post linked to one credit bill and returns
        /// one figure chosen by type: 1 is the VAT amount, 2 the total without VAT, 3 the total
        /// with VAT and 4 the number of post rows; any other type gives 0. The bill is found by
        /// creditBillID when that is non-empty, otherwise by the active CreditBill whose BillNumber
        /// equals number. A SQL error in any of the three queries returns 0, so callers cannot tell
        /// a failure from an empty bill.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
        {
            // With neither an ID nor a bill number there is nothing to look up, so 0 is returned
            // before the database is touched.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            double rowPrice;

            // All three queries below share this connection object; each block opens it and its
            // finally closes it, which lets the next block call Open again.
            SqlDataReader objSqlDataReader = null;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2
                                );
            // These four totals run across all three post kinds, so a bill with two agreement rows
            // and one fee row ends with TotalRows 3.
            double TotalPrice;
            double TotalVatAmount;
            double TotalRows;
            double TotalPriceVat;
            TotalPriceVat = 0;
            TotalVatAmount = 0;
            TotalRows = 0;
            TotalPrice = 0;

            // The caller's currency text is saved for the @Currency parameter because the currency
            // variable itself is overwritten with an SQL clause just below.
            string currencyValue = currency ?? "";

            // From here on currency holds either empty text or a filter clause that is appended
            // only to the number-based queries; a lookup by creditBillID never filters on
            // currency.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            //Creditbill agreementposts
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Agreement posts also bring their billing interval columns because their row
                // price comes from CalculateAgreementPrice instead of plain price times amount.
                strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // Looking up by ID only needs the link table CreditAgreementPost; looking up by
                // number also joins CreditBill so that BillNumber, the bill's Active flag and the
                // currency clause can be tested.
                if (creditBillID != "")
                {
                    strSQL += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    MyCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strSQL += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    // @Currency is added even when the currency clause is absent from the text; a
                    // parameter that the query does not use has no effect on the result.
                    MyCommand.Parameters.AddWithValue("@Number", number ?? "");
                    MyCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }


                // The SQL text contains no {0} placeholder, so Format returns it unchanged and the
                // form name never reaches the query.
                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    while (objSqlDataReader.Read())
                    {
                        short billIntervall;
                        DateTime myDate1;
                        myDate1 = new DateTime();
                        billIntervall = Convert.ToInt16(objSqlDataReader["BillIntervallDays"].ToString());

                        rowPrice = CalculateAgreementPrice(Convert.ToDouble(objSqlDataReader["Price"].ToString()), Convert.ToDouble(objSqlDataReader["Amount"].ToString()), Convert.ToDouble(objSqlDataReader["Discount"].ToString()), Convert.ToDouble(objSqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(objSqlDataReader["BillIntervallDays"].ToString()));

                        TotalPrice = TotalPrice + rowPrice;
                        // Example: rowPrice 200 with VatPercent 25 adds (25 + 100) / 100 * 200 =
                        // 250 to the gross total and 25 * 200 / 100 = 50 to the VAT total, while
                        // the net total grows by 200.
                        TotalPriceVat = ((Convert.ToDouble(objSqlDataReader["VatPercent"].ToString()) + 100) / 100) * rowPrice + TotalPriceVat;
                        TotalVatAmount = Convert.ToDouble(objSqlDataReader["VatPercent"].ToString()) * rowPrice / 100 + TotalVatAmount;
                        TotalRows = TotalRows + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // A failure here discards everything summed so far and returns 0; the finally
                // still closes the connection first.
                SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                conn.Close();
            }


            //Creditbill servicepost
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Service posts have no interval columns; their row value is price times amount
                // less the discount percentage.
                strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {
                    strSQL += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    MyCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strSQL += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    MyCommand.Parameters.AddWithValue("@Number", number ?? "");
                    MyCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    while (objSqlDataReader.Read())
                    {
                        // Example: Price 100 and Amount 3 give 300; a Discount of 10 then gives
                        // (100 - 10) / 100 * 300 = 270. A discount of 100 makes the row 0.
                        rowPrice = Convert.ToDouble(objSqlDataReader["Price"].ToString()) * Convert.ToDouble(objSqlDataReader["Amount"].ToString());
                        rowPrice = ((100 - Convert.ToDouble(objSqlDataReader["Discount"].ToString())) / 100) * rowPrice;

                        TotalPrice = TotalPrice + rowPrice;
                        TotalPriceVat = ((Convert.ToDouble(objSqlDataReader["VatPercent"].ToString()) + 100) / 100) * rowPrice + TotalPriceVat;
                        TotalVatAmount = Convert.ToDouble(objSqlDataReader["VatPercent"].ToString()) * rowPrice / 100 + TotalVatAmount;
                        TotalRows = TotalRows + 1;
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
                conn.Close();
            }


            //Creditbill feepost
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Fee posts have no amount or discount, so each row's Price is taken as its net
                // value.
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    strSQL += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    MyCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strSQL += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    MyCommand.Parameters.AddWithValue("@Number", number ?? "");
                    MyCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    while (objSqlDataReader.Read())
                    {
                        // Example: Price 50 with VatPercent 25 adds 50 to the net total, 62.5 to
                        // the gross total and 12.5 to the VAT total.
                        rowPrice = Convert.ToDouble(objSqlDataReader["Price"].ToString());

                        TotalPrice = TotalPrice + rowPrice;
                        TotalPriceVat = ((Convert.ToDouble(objSqlDataReader["VatPercent"].ToString()) + 100) / 100) * rowPrice + TotalPriceVat;
                        TotalVatAmount = Convert.ToDouble(objSqlDataReader["VatPercent"].ToString()) * rowPrice / 100 + TotalVatAmount;
                        TotalRows = TotalRows + 1;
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
                conn.Close();
            }

            // The type code only picks which running total to return; all three queries run
            // whatever type is asked for.
            if (type == 1)
            {
                return TotalVatAmount;
            }
            else if (type == 2)
            {
                return TotalPrice;
            }
            else if (type == 3)
            {
                return TotalPriceVat;
            }
            else if (type == 4)
            {
                return TotalRows;
            }
            return 0;
        }


        /// <summary>
        /// Overload without a currency: the empty string leaves out the currency clause, so a
        /// number lookup matches credit bills in any currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Keeps the form's currency array in step with the active rows of the Currency table. When
        /// the array already holds entries, it first checks whether any Currency row was modified
        /// in the last eight hours and returns at once if none was, keeping the cached entries. A
        /// null or empty array is always reloaded. A reload counts the active rows, replaces the
        /// array with that many new Currencies objects and fills them in the order the query
        /// returns.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader objSqlDataReader = null;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2
                                );
            int n;
            int rcount;
            // Only an already filled cache gets the quick change check; on first use the method
            // goes straight to the full reload.
            if (currency != null)
            {
                if (currency.Length > 0)
                {
                    try
                    {
                        SqlCommand MyCommand = new SqlCommand();
                        MyCommand.Connection = conn;
                        MyCommand.CommandType = CommandType.Text;
                        string strSQL = "";

                        DateTime eightHoursAgo = DateTime.Now;
                        eightHoursAgo = eightHoursAgo.AddHours(-8);

                        // The cutoff is the local clock minus eight hours, written into the SQL
                        // text by ConvertToSqlDateTime instead of being passed as a parameter; one
                        // matching row is enough, hence TOP 1.
                        strSQL = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(eightHoursAgo) + "' ";

                        MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                        conn.Open();
                        objSqlDataReader = MyCommand.ExecuteReader();
                        // A recent change was found, so control falls through to the reload;
                        // without one the connection is closed and the existing array stays as it
                        // is.
                        if (objSqlDataReader.HasRows)
                        {
                            objSqlDataReader.Read();
                        }
                        else
                        {
                            conn.Close();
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
                        conn.Close();
                    }
                }
            }

            // rcount stays 0 if the count returns no row; that leaves an empty array, and the
            // detail query is then skipped.
            rcount = 0;
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    objSqlDataReader.Read();
                    rcount = Convert.ToInt32(objSqlDataReader["COUNT"].ToString());
                }
                else
                {
                    rcount = 0;
                }
            }
            catch (SqlException ex)
            {
                // A failed count returns before the array is replaced, so the previous currencies
                // stay in use.
                SqlExceptionError(ex);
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
            catch (Exception)
            {
            }

            // The array length comes from a separate count query, so rows that become active
            // between the two queries find no slot; the loop below stops at the array end instead
            // of overrunning it.
            currency = new Currencies[rcount];

            //Create classes otherwise no connection will be made
            for (int z = 0; z < currency.Length; z++)
            {
                currency[z] = new Currencies();
            }


            if (currency.Length != 0)
            {
                try
                {
                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = conn;
                    MyCommand.CommandType = CommandType.Text;
                    string strSQL = "";

                    strSQL = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                    conn.Open();
                    objSqlDataReader = MyCommand.ExecuteReader();
                    n = 0;
                    if (objSqlDataReader.HasRows)
                    {
                        while (objSqlDataReader.Read())
                        {
                            // Guards against the detail query returning more rows than were
                            // counted.
                            if (n >= currency.Length)
                            {
                                break;
                            }
                            // Each column is converted from its text form, so boolean columns must
                            // read as True or False and numeric ones must parse in the current
                            // culture; a failed conversion throws out of this method.
                            currency[n].International = objSqlDataReader["International"].ToString();
                            currency[n].Name = objSqlDataReader["Name"].ToString();
                            currency[n].Abbreviation = objSqlDataReader["Abbreviation"].ToString();
                            currency[n].Suffix = Convert.ToBoolean(objSqlDataReader["Suffix"].ToString());
                            currency[n].Decimals = Convert.ToInt16(objSqlDataReader["Decimals"].ToString());
                            currency[n].Round = Convert.ToDouble(objSqlDataReader["Round"].ToString());
                            currency[n].Divider = Convert.ToBoolean(objSqlDataReader["Divider"].ToString());
                            currency[n].StringDivider = objSqlDataReader["StringDivider"].ToString();
                            currency[n].UseInternational = Convert.ToBoolean(objSqlDataReader["UseInternational"].ToString());
                            currency[n].UseAbbreviation = Convert.ToBoolean(objSqlDataReader["UseAbbreviation"].ToString());
                            currency[n].Ignore = Convert.ToDouble(objSqlDataReader["Ignore"].ToString());
                            currency[n].Redebit = Convert.ToDouble(objSqlDataReader["Redebit"].ToString());
                            currency[n].RoundUp = Convert.ToBoolean(objSqlDataReader["RoundUp"].ToString());
                            currency[n].RoundDown = Convert.ToBoolean(objSqlDataReader["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the object's Default
                            // property.
                            currency[n].Default = Convert.ToBoolean(objSqlDataReader["DefaultCurrency"].ToString());
                            n = n + 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // If the detail query fails after the array was replaced, the entries not yet
                    // filled keep the values their constructor gave them.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Loads numbering series, price group names, reminder options and note and customer file
        /// options from the active Settings row into the form's fields. When no active row exists,
        /// fixed defaults are used: every minimum and increment becomes 1, the first price group is
        /// named 1 and the other four are empty. A SQL error is reported and the method returns
        /// without applying the defaults.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader objSqlDataReader = null;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2
                                );
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // TOP 1 makes the loop below run at most once even when several Settings rows are
                // active; with no ORDER BY, which of them is picked is left to the server.
                strSQL = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    while (objSqlDataReader.Read())
                    {
                        // Each numbering series is read as a 64-bit minimum and a 32-bit
                        // increment; a NULL numeric column gives empty text and makes the
                        // conversion throw.
                        minimumCustomerNumber = Convert.ToInt64(objSqlDataReader["CustomerNumberMin"].ToString());
                        increamentCustomerNumber = Convert.ToInt32(objSqlDataReader["CustomerNumberIncrement"].ToString());
                        generateCustomerNumber = Convert.ToBoolean(objSqlDataReader["CustomerNumberGenerate"].ToString());

                        minimumTicketNumber = Convert.ToInt64(objSqlDataReader["TicketNumberMin"].ToString());
                        increamentTicketNumber = Convert.ToInt32(objSqlDataReader["TicketNumberIncrement"].ToString());

                        // The price group array is always rebuilt with five fresh entries, one per
                        // PriceGroupName column, so names from an earlier load never carry over.
                        if (priceGroup != null)
                        {
                            try
                            {
                                priceGroup = null;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        priceGroup = new PriceGroup[5];

                        //Create classes otherwise no connection will be made
                        for (int z = 0; z < priceGroup.Length; z++)
                        {
                            priceGroup[z] = new PriceGroup();
                        }

                        priceGroup[0].Name = objSqlDataReader["PriceGroupName1"].ToString();
                        priceGroup[1].Name = objSqlDataReader["PriceGroupName2"].ToString();
                        priceGroup[2].Name = objSqlDataReader["PriceGroupName3"].ToString();
                        priceGroup[3].Name = objSqlDataReader["PriceGroupName4"].ToString();
                        priceGroup[4].Name = objSqlDataReader["PriceGroupName5"].ToString();

                        // A blank first group name becomes 1, so there is always at least one
                        // named price group; groups two to five may stay blank.
                        if (priceGroup[0].Name.Trim() == "")
                        {
                            priceGroup[0].Name = "1";
                        }

                        minimumOrderNumber = Convert.ToInt64(objSqlDataReader["OrderNumberMin"].ToString());
                        increamentOrderNumber = Convert.ToInt32(objSqlDataReader["OrderNumberIncrement"].ToString());
                        separateOrderNumber = Convert.ToBoolean(objSqlDataReader["OrderNumberUseSeparate"].ToString());

                        minimumAgreementNumber = Convert.ToInt64(objSqlDataReader["OrderAgreementNumberMin"].ToString());
                        increamentAgreementNumber = Convert.ToInt32(objSqlDataReader["OrderAgreementNumberIncrement"].ToString());

                        minimumFeeNumber = Convert.ToInt64(objSqlDataReader["OrderFeeNumberMin"].ToString());
                        increamentFeeNumber = Convert.ToInt32(objSqlDataReader["OrderFeeNumberIncrement"].ToString());

                        minimumBillNumber = Convert.ToInt64(objSqlDataReader["BillNumberMin"].ToString());
                        increamentBillNumber = Convert.ToInt32(objSqlDataReader["BillNumberIncrement"].ToString());

                        minimumCreditBillNumber = Convert.ToInt64(objSqlDataReader["CreditBillNumberMin"].ToString());
                        increamentCreditBillNumber = Convert.ToInt32(objSqlDataReader["CreditBillNumberIncrement"].ToString());

                        // BillRemindMax and BillRemindFee are parsed as 32-bit integers and then
                        // narrowed to Int16 by a cast.
                        maxBillRemind = (Int16)Convert.ToInt32(objSqlDataReader["BillRemindMax"].ToString());
                        feeBillRemind = (Int16)Convert.ToInt32(objSqlDataReader["BillRemindFee"].ToString());
                        maxOneBillRemind = Convert.ToBoolean(objSqlDataReader["BillRemindMaxOneFee"].ToString());
                        boolRebillRees = Convert.ToBoolean(objSqlDataReader["BillRemindRebill"].ToString());

                        boolUpdateFeeDescription = Convert.ToBoolean(objSqlDataReader["BillRemindUpdate"].ToString());

                        if (strUpdateFeeDescription == null)
                        {
                            strUpdateFeeDescription = "";
                        }

                        // A NULL description column yields empty text here, because DBNull
                        // converts to an empty string.
                        strUpdateFeeDescription = objSqlDataReader["BillRemindUpdateDescription"].ToString();

                        // The note and customer file options are read as Int16 codes, and their
                        // folder columns are kept as plain text.
                        noteFileOption = Convert.ToInt16(objSqlDataReader["NoteFileOption"].ToString());
                        noteFileFolder = objSqlDataReader["NoteFileFolder"].ToString();
                        customerFileOption = Convert.ToInt16(objSqlDataReader["CustomerFileOption"].ToString());
                        customerFileFolder = objSqlDataReader["CustomerFileFolder"].ToString();
                    }
                }
                else
                {
                    // Defaults for a database without an active Settings row; order numbers are
                    // treated as a separate series here. The note and customer file options and
                    // folders are not set in this branch and keep whatever values they had before
                    // the call.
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
                        catch (Exception)
                        {
                        }
                    }

                    priceGroup = new PriceGroup[5];

                    //Create classes otherwise no connection will be made
                    for (int z = 0; z < priceGroup.Length; z++)
                    {
                        priceGroup[z] = new PriceGroup();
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
                conn.Close();
            }
        }

        /// <summary>
        /// Returns how many rows of a table match a condition by counting a key column, which must
        /// be named after the table with ID appended. Example: table Bill with conditions Active =
        /// 'True' gives SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. Both
        /// arguments go into the SQL text verbatim. Because WHERE is always written, conditions
        /// must be a non-empty predicate. The result is -1 on a SQL error.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand MyCommand = new SqlCommand();
            SqlDataReader objSqlDataReader = null;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string strSQL;
            // -1 marks that no count was read; a COUNT query returns one row, so -1 in practice
            // comes from the error path.
            long rcount = -1;

            try
            {
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                strSQL = "";

                strSQL = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                // The text passes through string.Format, so conditions must not contain curly
                // braces, which Format would read as format items.
                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    objSqlDataReader.Read();
                    // The count is parsed as Int32 and then widened to the long return type.
                    rcount = Convert.ToInt32(objSqlDataReader["COUNT"].ToString());
                }
                return rcount;
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Copies the first active agreement post matched by searchString as a new active post on
        /// the bill newBillID. The copy gets a fresh number from GetNewPostNumber, the current time
        /// as created and modified date, and the logged-in user as creator and modifier.
        /// searchString is appended right after the Active filter, so it must begin with AND, for
        /// example AND AgreementPost.AgreementPostID = 12. If nothing matches or the read fails,
        /// nothing is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader objSqlDataReader = null;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2
                                );

            // Every field value starts as empty text and travels as a string from the read to the
            // insert, so no number or date conversion happens in between.
            string strSQL = "";
            string agreementPostOrderAgreementID = strSQL;
            string agreementPostTemplateAgreementID = strSQL;
            string agreementPostAmount = strSQL;
            string agreementPostPrice = strSQL;
            string agreementPostDiscount = strSQL;
            string agreementPostVatText = strSQL;
            string agreementPostVatPercent = strSQL;
            string agreementPostLength = strSQL;
            string agreementPostBillIntervall = strSQL;
            string agreementPostBillIntervallDays = strSQL;
            string agreementPostDescription = strSQL;
            string agreementPostStartDate = strSQL;
            string agreementPostBillDate = strSQL;
            // The new post number is requested before the source row is read, so it is fetched
            // even when no source post is found.
            string tempNumber = GetNewPostNumber();

            //Get values
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                strSQL = "";

                strSQL = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    // Only the first matching row is read, so searchString has to single out one
                    // post when a particular post is meant to be copied.
                    objSqlDataReader.Read();
                    agreementPostOrderAgreementID = objSqlDataReader["OrderAgreementID"].ToString();
                    agreementPostTemplateAgreementID = objSqlDataReader["TemplateAgreementID"].ToString();
                    agreementPostAmount = objSqlDataReader["Amount"].ToString();
                    agreementPostPrice = objSqlDataReader["Price"].ToString();
                    agreementPostDiscount = objSqlDataReader["Discount"].ToString();
                    agreementPostVatText = objSqlDataReader["VatText"].ToString();
                    agreementPostVatPercent = objSqlDataReader["VatPercent"].ToString();
                    agreementPostLength = objSqlDataReader["Length"].ToString();
                    agreementPostBillIntervall = objSqlDataReader["BillIntervall"].ToString();
                    agreementPostBillIntervallDays = objSqlDataReader["BillIntervallDays"].ToString();
                    agreementPostDescription = objSqlDataReader["Description"].ToString();
                    agreementPostStartDate = objSqlDataReader["StartDate"].ToString();
                    agreementPostBillDate = objSqlDataReader["BillDate"].ToString();
                }
                else
                {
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
                conn.Close();
            }

            // The current local time is taken once here, so DateCreated and DateModified of the
            // copy get the same value.
            DateTime eightHoursAgo = DateTime.Now;

            //Insert new coppy to bill
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                strSQL = "";

                // The copy keeps the source's order, template, price, VAT, interval, description
                // and date columns but gets the new BillID and Number; none of the inserted
                // columns refers back to the source post.
                strSQL = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " + "VALUES(@Active, @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                MyCommand.Parameters.AddWithValue("@Active", "True");
                MyCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                MyCommand.Parameters.AddWithValue("@OrderAgreementID", agreementPostOrderAgreementID);
                MyCommand.Parameters.AddWithValue("@TemplateAgreementID", agreementPostTemplateAgreementID);
                MyCommand.Parameters.AddWithValue("@Number", tempNumber ?? "");
                // Decimal values read as culture-formatted text get their comma turned into a
                // point, so 12,5 is sent as 12.5 in a string parameter.
                MyCommand.Parameters.AddWithValue("@Amount", agreementPostAmount.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@Price", agreementPostPrice.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@Discount", agreementPostDiscount.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@VatText", agreementPostVatText);
                MyCommand.Parameters.AddWithValue("@VatPercent", agreementPostVatPercent.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@Length", agreementPostLength.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@BillIntervall", agreementPostBillIntervall.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@BillIntervallDays", agreementPostBillIntervallDays.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@Description", agreementPostDescription);
                // Start and bill dates are passed as the text the reader produced for them, in the
                // current culture's date format.
                MyCommand.Parameters.AddWithValue("@StartDate", agreementPostStartDate);
                MyCommand.Parameters.AddWithValue("@BillDate", agreementPostBillDate);
                MyCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(eightHoursAgo) ?? "");
                MyCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(eightHoursAgo) ?? "");
                // loggedInUser must be set before this method runs, because its UserName is read
                // here for both user columns.
                MyCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                MyCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                // Executing the command performs the INSERT; the reader it returns carries no rows
                // and is not used.
                System.Data.SqlClient.SqlDataReader objrdr = MyCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Does for service posts what CopyAgreementPostToBill does for agreement posts. The first
        /// active ServicePost matched by searchString, which must start with AND, is inserted again
        /// as a new active post on newBillID. The copy gets a fresh number, the current time and
        /// the logged-in user. Service posts have no length, billing interval or start date, so
        /// fewer columns are copied.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader objSqlDataReader = null;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2
                                );

            string strSQL = "";
            string servicePostOrderServiceID = strSQL;
            string servicePostTemplateServiceID = strSQL;
            string servicePostAmount = strSQL;
            string servicePostPrice = strSQL;
            string servicePostDiscount = strSQL;
            string servicePostVatText = strSQL;
            string servicePostVatPercent = strSQL;
            string servicePostDescription = strSQL;
            string servicePostBillDate = strSQL;
            string tempNumber;

            // The number is taken before the lookup, as in the agreement copy, so it is requested
            // even when no source post exists.
            tempNumber = GetNewPostNumber();

            //Get values
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                strSQL = "";

                strSQL = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                objSqlDataReader = MyCommand.ExecuteReader();
                if (objSqlDataReader.HasRows)
                {
                    // Only the first match is copied; any further rows matched by searchString are
                    // ignored.
                    objSqlDataReader.Read();
                    servicePostOrderServiceID = objSqlDataReader["OrderServiceID"].ToString();
                    servicePostTemplateServiceID = objSqlDataReader["TemplateServiceID"].ToString();
                    servicePostAmount = objSqlDataReader["Amount"].ToString();
                    servicePostPrice = objSqlDataReader["Price"].ToString();
                    servicePostDiscount = objSqlDataReader["Discount"].ToString();
                    servicePostVatText = objSqlDataReader["VatText"].ToString();
                    servicePostVatPercent = objSqlDataReader["VatPercent"].ToString();
                    servicePostDescription = objSqlDataReader["Description"].ToString();
                    servicePostBillDate = objSqlDataReader["BillDate"].ToString();
                }
                else
                {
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
                conn.Close();
            }

            // One timestamp taken here serves both DateCreated and DateModified of the new row.
            DateTime eightHoursAgo = DateTime.Now;

            //Insert new coppy to bill
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = conn;
                MyCommand.CommandType = CommandType.Text;
                strSQL = "";

                strSQL = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " + "VALUES(@Active, @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                MyCommand.Parameters.AddWithValue("@Active", "True");
                MyCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                MyCommand.Parameters.AddWithValue("@OrderServiceID", servicePostOrderServiceID);
                MyCommand.Parameters.AddWithValue("@TemplateServiceID", servicePostTemplateServiceID);
                MyCommand.Parameters.AddWithValue("@Number", tempNumber ?? "");
                // Decimal commas become points, so a price read as 99,90 is sent as 99.90.
                MyCommand.Parameters.AddWithValue("@Amount", servicePostAmount.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@Price", servicePostPrice.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@Discount", servicePostDiscount.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@VatText", servicePostVatText);
                MyCommand.Parameters.AddWithValue("@VatPercent", servicePostVatPercent.Replace(",", "."));
                MyCommand.Parameters.AddWithValue("@Description", servicePostDescription);
                MyCommand.Parameters.AddWithValue("@BillDate", servicePostBillDate);
                MyCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(eightHoursAgo) ?? "");
                MyCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(eightHoursAgo) ?? "");
                MyCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                MyCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                MyCommand.CommandText = string.Format((string)(strSQL), (string)(this.Name));
                conn.Open();
                // The insert takes effect when the command executes; the returned reader is not
                // read, and the finally closes the connection.
                System.Data.SqlClient.SqlDataReader objrdr = MyCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion
    }


}
