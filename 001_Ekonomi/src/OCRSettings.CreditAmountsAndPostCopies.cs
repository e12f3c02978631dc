/*
 * Database helpers for the OCRSettings form. They total a credit bill's posts, cache currencies
 * and settings in form fields, count matching table rows, and copy single posts onto another bill.
 * Each method gets one connection from ConnectToDatabase(databaseConnection2), opens it just
 * before each command and closes it in a finally block, so one connection object serves several
 * queries in turn. SQL errors go to SqlExceptionError, and the method then returns 0, -1 or
 * nothing. The copy methods read one source row as text and insert it again with a fresh number
 * from GetNewPostNumber.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Net.Sockets;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace Ekonomi {
    public partial class OCRSettings : Form {
        //Database functions
        //------------------ START GetCreditBillAmount ---------------------//
        private Double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency) {
            // Sums the active agreement, service and fee posts linked to one credit bill, then
            // returns one total chosen by type. Type 1 gives VAT, 2 the net amount, 3 the amount
            // including VAT and 4 the number of post rows. Any other type gives 0. When both
            // identifiers are blank, no query runs and 0 is returned. The branch below tests
            // creditBillID against "" without trimming, so an ID of only spaces still selects the
            // ID query.
            if (creditBillID.Trim() == "" && number.Trim() == "") return 0;

            SqlCommand dbCommand1;
            SqlDataReader dbReader1;
            SqlConnection dbConnection;
            string queryString;
            // result holds only the current row's net value. The four totals below keep adding
            // across all three phases, so every row of every post kind counts toward every total.
            Double result = 0;
            Double creditAmount = 0;
            Double creditVat = 0; // +(A26 / 100 * B36)
            Double creditAmountVat = 0; // +A26 + (A26 / 100 * B36)
            Double creditRows = 0;
            SqlConnection dbConnection2 = new SqlConnection();
            // All three phases share this connection. Each phase opens it and its finally block
            // closes it, so the next Open always starts from a closed connection.
            dbConnection = ConnectToDatabase(databaseConnection2); ;
            // The caller's code is kept in currencyValue for the @currency parameter. The currency
            // variable is then reused to hold the SQL filter text. With an empty code nothing is
            // appended, so bills in every currency are counted.
            string currencyValue = currency;
            if (currency != "") {
                currency = " AND CreditBill.Currency = @currency";
            }
            // Fetch AgreementPost. Both credit on number and ID must be used.
            try {
                dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                queryString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A non-empty ID takes priority. The ID query never mentions number or currency.
                // Only the number branch joins CreditBill, so only that branch can carry the
                // currency filter.
                if (creditBillID != "") {
                    queryString += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                } else {
                    queryString += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                // The query text contains no format placeholders, so Format returns it as built.
                dbCommand1.CommandText = string.Format(queryString, Name);
                // All three parameters are bound whichever query shape was chosen. This lets one
                // block of binding code serve both branches.
                dbCommand1.Parameters.AddWithValue("@creditBillID", creditBillID);
                dbCommand1.Parameters.AddWithValue("@number", number ?? "");
                dbCommand1.Parameters.AddWithValue("@currency", currencyValue ?? "");
                dbConnection.Open();
                dbReader1 = dbCommand1.ExecuteReader();
                // A bill with no agreement posts adds nothing here, and the totals pass unchanged
                // to the service phase.
                if (dbReader1.HasRows) {
                    while (dbReader1.Read()) {
                        Int16 days, years;
                        DateTime startDate;
                        startDate = DateTime.Now;
                        days = Convert.ToInt16(dbReader1["BillIntervallDays"].ToString());
                        // The row's net value comes from CalculateAgreementPrice. Its arguments
                        // are price, amount, discount, bill interval and interval days, in that
                        // order.
                        result = CalculateAgreementPrice(Convert.ToDouble(dbReader1["Price"].ToString()), Convert.ToDouble(dbReader1["Amount"].ToString()), Convert.ToDouble(dbReader1["Discount"].ToString()), Convert.ToDouble(dbReader1["BillIntervall"].ToString()), Convert.ToDouble(dbReader1["BillIntervallDays"].ToString()));
                        creditAmount = creditAmount + result;
                        // For a net result of 200 at VatPercent 25, creditAmountVat grows by (25 +
                        // 100) / 100 * 200 = 250 and creditVat grows by 25 * 200 / 100 = 50. So
                        // for every row, gross equals net plus VAT.
                        creditAmountVat = (Convert.ToDouble(dbReader1["VatPercent"].ToString()) + 100) / 100 * result + creditAmountVat;
                        creditVat = Convert.ToDouble(dbReader1["VatPercent"].ToString()) * result / 100 + creditVat;
                        creditRows = creditRows + 1;
                    }
                }
            } catch (SqlException error) {
                // A database error in any phase reports and returns 0 whatever the type. Sums from
                // earlier phases are dropped, and later phases do not run.
                SqlExceptionError(error);
                return 0;
            } finally {
                dbConnection.Close();
            }
            // Fetch Service. Both credit on number and ID must be used.
            try {
                // The service phase repeats the agreement phase's shape. Only the post tables and
                // the row formula differ.
                dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                queryString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "") {
                    queryString += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                } else {
                    queryString += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                dbCommand1.CommandText = string.Format(queryString, Name);
                dbCommand1.Parameters.AddWithValue("@creditBillID", creditBillID);
                dbCommand1.Parameters.AddWithValue("@number", number ?? "");
                dbCommand1.Parameters.AddWithValue("@currency", currencyValue ?? "");
                dbConnection.Open();
                dbReader1 = dbCommand1.ExecuteReader();
                if (dbReader1.HasRows) {
                    while (dbReader1.Read()) {
                        // Service rows are priced as price times amount, less the discount
                        // percent. With Price 100, Amount 3 and Discount 10 this gives 300, then
                        // (100 - 10) / 100 * 300 = 270.
                        Double calcDiscount = Convert.ToDouble(dbReader1["Price"].ToString()) * Convert.ToDouble(dbReader1["Amount"].ToString());

                        result = (100 - Convert.ToDouble(dbReader1["Discount"].ToString())) / 100 * calcDiscount;
                        creditAmount = creditAmount + result;
                        creditAmountVat = (Convert.ToDouble(dbReader1["VatPercent"].ToString()) + 100) / 100 * result + creditAmountVat;
                        creditVat = Convert.ToDouble(dbReader1["VatPercent"].ToString()) * result / 100 + creditVat;
                        creditRows = creditRows + 1;
                    }
                }
            } catch (SqlException error) {
                SqlExceptionError(error);
                return 0;
            } finally {
                dbConnection.Close();
            }
            // Fetch FeePost. Both credit on number and ID must be used.
            try {
                // The fee phase selects only Price and VatPercent, since fee posts are counted at
                // their price alone.
                dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                queryString = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "") {
                    queryString += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                } else {
                    queryString += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                dbCommand1.CommandText = string.Format(queryString, Name);
                dbCommand1.Parameters.AddWithValue("@creditBillID", creditBillID);
                dbCommand1.Parameters.AddWithValue("@number", number ?? "");
                dbCommand1.Parameters.AddWithValue("@currency", currencyValue ?? "");
                dbConnection.Open();
                dbReader1 = dbCommand1.ExecuteReader();
                if (dbReader1.HasRows) {
                    while (dbReader1.Read()) {
                        // Fee rows have no amount or discount, so the price itself is the net
                        // value added to the totals.
                        result = Convert.ToDouble(dbReader1["Price"].ToString());
                        creditAmount = creditAmount + result;
                        creditAmountVat = (Convert.ToDouble(dbReader1["VatPercent"].ToString()) + 100) / 100 * result + creditAmountVat;
                        creditVat = Convert.ToDouble(dbReader1["VatPercent"].ToString()) * result / 100 + creditVat;
                        creditRows = creditRows + 1;
                    }
                }
            } catch (SqlException error) {
                SqlExceptionError(error);
                return 0;
            } finally {
                dbConnection.Close();
            }
            // Each type selects one of the totals built by all three phases. The row count is
            // returned as a Double like the amounts.
            switch (type) {
                case 1:
                    return creditVat;
                case 2:
                    return creditAmount;
                case 3:
                    return creditAmountVat;
                case 4:
                    return creditRows;
                default:
                    return 0;
            }
        }
        private Double GetCreditBillAmount(string creditBillID, string number, Int16 type) {
            // An empty currency means no CreditBill.Currency condition is added when the bill is
            // looked up by number.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        //-------------------- END GetCreditBillAmount -----------------------//
        //-------------- START UpdateCurrenciesFromDatabase ------------------//
        private void UpdateCurrenciesFromDatabase() {
            // Refreshes the currency array, the form's currency cache, from active Currency rows.
            // A cache that already has entries is reloaded only when some Currency row changed in
            // the last eight hours. A null or empty cache is always loaded. Loading counts the
            // active rows, allocates that many Currencies objects, then fills them from a second
            // query.
            SqlConnection dbConnection2 = new SqlConnection();
            Int32 counter;
            string queryString;
            SqlDataReader dbReader1;
            SqlConnection dbConnection = ConnectToDatabase(databaseConnection2);
            // The freshness check only matters when there is something to keep, so a null or empty
            // cache skips straight to loading.
            if (currency != null) {
                if (currency.Length > 0) {
                    try {
                        SqlCommand dbCommand4 = new SqlCommand();
                        dbCommand4.Connection = dbConnection;
                        dbCommand4.CommandType = CommandType.Text;
                        queryString = "";
                        DateTime checkTime = DateTime.Now;
                        // At 14:00 the cutoff is 06:00 the same day, and only rows with a later
                        // DateModified force a reload. The cutoff goes into the SQL as
                        // ConvertToSqlDateTime text inside single quotes.
                        checkTime = checkTime.AddHours(-8);
                        queryString = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(checkTime) + "' ";
                        dbCommand4.CommandText = string.Format(queryString, Name);
                        dbConnection.Open();
                        SqlDataReader dbReader4 = dbCommand4.ExecuteReader();
                        Int32 checkResult = 0;
                        // Any row found means something changed recently, so execution falls
                        // through to the reload. No rows means the cache is current, and the
                        // method returns with the existing array untouched.
                        if (dbReader4.HasRows) {
                            dbReader4.Read();
                        } else {
                            dbConnection.Close();
                            return;
                        }
                    } catch (SqlException error) {
                        SqlExceptionError(error);
                        return;
                    } finally {
                        dbConnection.Close();
                    }
                }
            }
            Int32 rows = 0;
            try {
                SqlCommand dbCommand3 = new SqlCommand();
                dbCommand3.Connection = dbConnection;
                dbCommand3.CommandType = CommandType.Text;
                queryString = "";
                // The count must come first because it sets the array size before any currency row
                // is read. If this query fails, the method returns and the old cache stays.
                queryString = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                dbCommand3.CommandText = string.Format(queryString, Name);
                dbConnection.Open();
                SqlDataReader dbReader3 = dbCommand3.ExecuteReader();
                if (dbReader3.HasRows) {
                    dbReader3.Read();
                    rows = Convert.ToInt32(dbReader3["COUNT"].ToString());
                } else {
                    rows = 0;
                }
            } catch (SqlException error) {
                SqlExceptionError(error);
                return;
            } finally {
                dbConnection.Close();
            }
            try { currency = null; } catch (Exception) { }
            // The old array is replaced by one of exactly rows entries. Each entry gets a new
            // Currencies object first, so no slot is null even if fewer rows come back later.
            currency = new Currencies[rows];
            for (counter = 0; counter < currency.Length; counter++) {
                currency[counter] = new Currencies();
            }
            // With zero active currencies the array stays empty and the detail query is skipped.
            if (currency.Length > 0) {
                try {
                    SqlCommand dbCommand1 = new SqlCommand();
                    dbCommand1.Connection = dbConnection;
                    dbCommand1.CommandType = CommandType.Text;
                    queryString = "";
                    queryString = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    dbCommand1.CommandText = string.Format(queryString, Name);
                    dbConnection.Open();

                    dbReader1 = dbCommand1.ExecuteReader();
                    counter = 0;
                    if (dbReader1.HasRows) {
                        // The loop ends at whichever comes first, the end of the data or a full
                        // array. Rows added after the count are not stored, and slots past the
                        // last row read keep their default values.
                        while (dbReader1.Read() && counter < currency.Length) {
                            currency[counter].International = dbReader1["International"].ToString();
                            currency[counter].Name = dbReader1["Name"].ToString();
                            currency[counter].Abbreviation = dbReader1["Abbreviation"].ToString();
                            // Bit columns read back as "True" or "False" text, which
                            // Convert.ToBoolean parses. Numeric columns likewise pass through
                            // their string form.
                            currency[counter].Suffix = Convert.ToBoolean(dbReader1["Suffix"].ToString());
                            currency[counter].Decimals = Convert.ToInt16(dbReader1["Decimals"].ToString());
                            currency[counter].Round = Convert.ToDouble(dbReader1["Round"].ToString());
                            currency[counter].Divider = Convert.ToBoolean(dbReader1["Divider"].ToString());
                            currency[counter].StringDivider = dbReader1["StringDivider"].ToString();
                            currency[counter].UseInternational = Convert.ToBoolean(dbReader1["UseInternational"].ToString());
                            currency[counter].UseAbbreviation = Convert.ToBoolean(dbReader1["UseAbbreviation"].ToString());
                            currency[counter].Ignore = Convert.ToDouble(dbReader1["Ignore"].ToString());
                            currency[counter].Redebit = Convert.ToDouble(dbReader1["Redebit"].ToString());
                            currency[counter].RoundUp = Convert.ToBoolean(dbReader1["RoundUp"].ToString());
                            currency[counter].RoundDown = Convert.ToBoolean(dbReader1["RoundDown"].ToString());
                            // The DefaultCurrency column feeds the Default property, the only
                            // field whose name differs from its column.
                            currency[counter].Default = Convert.ToBoolean(dbReader1["DefaultCurrency"].ToString());
                            counter++;
                        }
                    }
                } catch (SqlException error) {
                    // A failure while reading leaves the newly allocated array in place, holding
                    // whatever entries were filled before the error.
                    SqlExceptionError(error);
                } finally {
                    dbConnection.Close();
                }
            }
        }
        //---------------- END UpdateCurrenciesFromDatabase ------------------//
        //--------------- START LoadDatabaseSettings -------------------------//
        private void LoadDatabaseSettings() {
            // Loads numbering ranges, price group names, reminder rules and file options from the
            // active Settings row into form fields. With no active row, every numbering and
            // reminder value falls back to a fixed default, so later numbering code always has a
            // start value and a step.
            SqlConnection dbConnection2 = new SqlConnection();
            string queryString;
            SqlDataReader dbReader1;
            Int32 counter, counter2;
            SqlConnection dbConnection = ConnectToDatabase(databaseConnection2);
            try {
                SqlCommand dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                // TOP 1 has no ORDER BY here, so when several Settings rows are active, SQL Server
                // decides which one is read.
                queryString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                dbCommand1.CommandText = string.Format(queryString, Name);
                dbConnection.Open();

                dbReader1 = dbCommand1.ExecuteReader();
                if (dbReader1.HasRows) {
                    dbReader1.Read();
                    // Each minimum is read as Int64 and each increment as Int32, matching the
                    // fields they fill.
                    minimumCustomerNumber = Convert.ToInt64(dbReader1["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(dbReader1["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(dbReader1["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(dbReader1["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(dbReader1["TicketNumberIncrement"].ToString());
                    if (priceGroup != null) { try { priceGroup = null; } catch (Exception) { } }
                    // There are always exactly five price groups, one per PriceGroupName column.
                    // Their objects are created before any name is assigned, so every slot is
                    // non-null.
                    priceGroup = new PriceGroup[5];
                    for (counter = 0; counter < priceGroup.Length; counter++) {
                        priceGroup[counter] = new PriceGroup();
                    }
                    priceGroup[0].Name = dbReader1["PriceGroupName1"].ToString();
                    priceGroup[1].Name = dbReader1["PriceGroupName2"].ToString();
                    priceGroup[2].Name = dbReader1["PriceGroupName3"].ToString();
                    priceGroup[3].Name = dbReader1["PriceGroupName4"].ToString();
                    priceGroup[4].Name = dbReader1["PriceGroupName5"].ToString();
                    // The first group must have a visible name, so a blank one becomes "1". The
                    // other four may stay blank.
                    if (priceGroup[0].Name.Trim() == "") {
                        priceGroup[0].Name = "1";
                    }
                    minimumOrderNumber = Convert.ToInt64(dbReader1["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(dbReader1["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(dbReader1["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = Convert.ToInt64(dbReader1["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(dbReader1["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(dbReader1["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(dbReader1["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = Convert.ToInt64(dbReader1["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(dbReader1["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(dbReader1["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(dbReader1["CreditBillNumberIncrement"].ToString());
                    maxBillRemind = (Int16)Convert.ToInt32(dbReader1["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(dbReader1["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(dbReader1["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(dbReader1["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(dbReader1["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    // The description is overwritten straight from the row, so the earlier null
                    // guard only matters if the read fails.
                    strUpdateFeeDescription = dbReader1["BillRemindUpdateDescription"].ToString();
                    noteFileOption = Convert.ToInt16(dbReader1["NoteFileOption"].ToString());
                    noteFileFolder = dbReader1["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(dbReader1["CustomerFileOption"].ToString());
                    customerFileFolder = dbReader1["CustomerFileFolder"].ToString();
                } else {
                    // These defaults apply when no active row exists. Every minimum and increment
                    // is 1, so each series starts at 1 and steps by 1, and order numbers use their
                    // own series. The note and customer file option and folder fields are not set
                    // here and keep their earlier values.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;
                    if (priceGroup != null) { try { priceGroup = null; } catch (Exception) { } }
                    priceGroup = new PriceGroup[5];
                    for (counter = 0; counter < priceGroup.Length; counter++) {
                        priceGroup[counter] = new PriceGroup();
                    }
                    priceGroup[0].Name = ("1");
                    priceGroup[1].Name = ("");
                    priceGroup[2].Name = ("");
                    priceGroup[3].Name = ("");
                    priceGroup[4].Name = ("");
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
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    strUpdateFeeDescription = "";
                }
            } catch (SqlException error) {
                // On a database error the method reports and returns without applying the
                // defaults. Fields not yet assigned keep their earlier values.
                SqlExceptionError(error);
            } finally {
                dbConnection.Close();
            }
        }
        //---------------- END LoadDatabaseSettings --------------------------//
        //------------------ START CountRowsInTable --------------------------//
        private Int64 CountRowsInTable(string table, string conditions) {
            // Counts the rows of a table that match a caller-supplied condition, returning -1 when
            // the query fails. Both arguments go into the SQL text as given. The table needs a
            // column named table plus "ID", and conditions must be a complete predicate because
            // WHERE is always emitted.
            SqlCommand dbCommand;
            SqlDataReader dbReader;
            SqlConnection dbConnection;
            string queryString;
            Int64 result = -1;
            SqlConnection dbConnection2 = new SqlConnection();
            dbConnection = ConnectToDatabase(databaseConnection2);
            try {
                dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;
                queryString = "";
                // For table "Bill" and conditions "Active = 'True'" the text becomes SELECT COUNT
                // (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
                queryString = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                dbCommand.CommandText = string.Format(queryString, Name);
                dbConnection.Open();
                dbReader = dbCommand.ExecuteReader();
                // COUNT always yields one row, so result normally becomes the count, which is 0
                // when nothing matches. The initial -1 survives only if no row is read.
                if (dbReader.HasRows) {
                    dbReader.Read();
                    result = Convert.ToInt32(dbReader["COUNT"].ToString());
                }
            } catch (SqlException error) {
                SqlExceptionError(error);
                // -1 marks a failed count and can never be a real count, so callers can tell the
                // two apart.
                return -1;
            } finally {
                dbConnection.Close();
            }
            return result;
        }
        //-------------------- END CountRowsInTable --------------------------//      
        //---------------- START CopyAgreementPostToBill -------------------------//
        private void CopyAgreementPostToBill(string searchString, string newBillID) {
            // Copies the first active AgreementPost row matched by searchString onto bill
            // newBillID as a new active row with a fresh post number. searchString is appended
            // right after Active = 'True', so it must be empty or start with a joiner such as "
            // AND ...". When nothing matches or the read fails, nothing is inserted.
            SqlConnection dbConnection2 = new SqlConnection();
            string queryString;
            SqlDataReader dbReader1;
            string nullString = "";
            SqlConnection dbConnection = ConnectToDatabase(databaseConnection2);
            string orderAgreementID, templateAgreementID, amount, price, discount, vatText, vatPercent, length, billIntervall, billIntervallDays, agreementDescription, startDate, billDate;
            orderAgreementID = nullString;
            templateAgreementID = nullString;
            amount = nullString;
            price = nullString;
            discount = nullString;
            vatText = nullString;
            vatPercent = nullString;
            length = nullString;
            billIntervall = nullString;
            billIntervallDays = nullString;
            agreementDescription = nullString;
            startDate = nullString;
            billDate = nullString;
            // The new post number is requested before the source row is read, so one is requested
            // even when no row matches and the copy is abandoned.
            String itemNumber = GetNewPostNumber();
            try {
                SqlCommand dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                // Without a searchString the first active agreement post in the table is copied.
                queryString = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                dbCommand1.CommandText = string.Format(queryString, Name);

                dbConnection.Open();

                dbReader1 = dbCommand1.ExecuteReader();
                if (dbReader1.HasRows) {
                    // Only the first row returned is copied. Any further matches are ignored.
                    dbReader1.Read();

                    // Every value is kept as the reader's string form, so numbers and dates reach
                    // the insert as text. A NULL column becomes an empty string.
                    orderAgreementID = dbReader1["OrderAgreementID"].ToString();
                    templateAgreementID = dbReader1["TemplateAgreementID"].ToString();
                    amount = dbReader1["Amount"].ToString();
                    price = dbReader1["Price"].ToString();
                    discount = dbReader1["Discount"].ToString();
                    vatText = dbReader1["VatText"].ToString();
                    vatPercent = dbReader1["VatPercent"].ToString();
                    length = dbReader1["Length"].ToString();
                    billIntervall = dbReader1["BillIntervall"].ToString();
                    billIntervallDays = dbReader1["BillIntervallDays"].ToString();
                    agreementDescription = dbReader1["Description"].ToString();
                    startDate = dbReader1["StartDate"].ToString();
                    billDate = dbReader1["BillDate"].ToString();

                } else {
                    // With no match the method returns before the insert, and the finally block
                    // still closes the connection.
                    return;
                }
            } catch (SqlException error) {
                SqlExceptionError(error);
                return;
            } finally {
                dbConnection.Close();
            }

            // One timestamp feeds both DateCreated and DateModified, so the new row shows
            // identical creation and modification times.
            DateTime dateModifiedSave = DateTime.Now;
            try {
                SqlCommand dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                queryString = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(@active, @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                dbCommand1.CommandText = string.Format(queryString, Name);
                // The copy is always active and belongs to the new bill. Order and template links
                // carry over unchanged from the source post.
                dbCommand1.Parameters.AddWithValue("@active", "True");
                dbCommand1.Parameters.AddWithValue("@billID", newBillID ?? "");
                dbCommand1.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                dbCommand1.Parameters.AddWithValue("@templateAgreementID", templateAgreementID);
                dbCommand1.Parameters.AddWithValue("@number", itemNumber ?? "");
                // Numeric text gets a dot decimal separator before binding, so "12,50" read under
                // a comma-decimal culture is sent as "12.50". The same applies to every numeric
                // column below.
                dbCommand1.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@price", price.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@vatText", vatText);
                dbCommand1.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@length", length.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@billIntervall", billIntervall.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@billIntervallDays", billIntervallDays.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@description", agreementDescription);
                dbCommand1.Parameters.AddWithValue("@startDate", startDate);
                dbCommand1.Parameters.AddWithValue("@billDate", billDate);
                dbCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateModifiedSave) ?? "");
                dbCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateModifiedSave) ?? "");
                // Both user columns record loggedInUser.UserName, or an empty string when it is
                // null.
                dbCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                dbCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                dbConnection.Open();

                // ExecuteReader executes the INSERT here. Nothing is read back, and the finally
                // block closes the connection.
                SqlDataReader dbReader2 = dbCommand1.ExecuteReader();
            } catch (SqlException error) {
                // An insert error is reported through SqlExceptionError. The method is void, so it
                // returns normally either way.
                SqlExceptionError(error);
            } finally {
                dbConnection.Close();
            }
        }
        //------------------ END CopyAgreementPostToBill ---------------------//
        //---------------- START CopyServicePostToBill -------------------------//
        private void CopyServicePostToBill(string searchString, string newBillID) {
            // Copies the first active ServicePost row matched by searchString onto bill newBillID.
            // It follows the same read-then-insert steps as CopyAgreementPostToBill, but service
            // posts have no length, intervals or start date.
            SqlConnection dbConnection2 = new SqlConnection();
            string queryString;
            SqlDataReader dbReader1;
            string nullString = "";
            SqlConnection dbConnection = ConnectToDatabase(databaseConnection2);
            string orderServiceID, templateServiceID, amount, price, discount, description, vatPercent, vatText;
            orderServiceID = nullString;
            templateServiceID = nullString;
            amount = nullString;
            price = nullString;
            discount = nullString;
            description = nullString;
            vatText = nullString;
            vatPercent = nullString;
            String itemNumber;
            // The post number is fetched before the lookup, so a number is requested even when no
            // service post matches.
            itemNumber = GetNewPostNumber();
            string billDate = nullString;
            try {
                SqlCommand dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                // searchString follows the Active test directly, so it must be empty or begin with
                // a joiner such as " AND ...".
                queryString = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                dbCommand1.CommandText = string.Format(queryString, Name);

                dbConnection.Open();

                dbReader1 = dbCommand1.ExecuteReader();
                if (dbReader1.HasRows) {
                    // Only the first matching service post is read. Its values are kept as text,
                    // with NULL columns becoming empty strings.
                    dbReader1.Read();

                    orderServiceID = dbReader1["OrderServiceID"].ToString();
                    templateServiceID = dbReader1["TemplateServiceID"].ToString();
                    amount = dbReader1["Amount"].ToString();
                    price = dbReader1["Price"].ToString();
                    discount = dbReader1["Discount"].ToString();
                    vatText = dbReader1["VatText"].ToString();
                    vatPercent = dbReader1["VatPercent"].ToString();

                    description = dbReader1["Description"].ToString();
                    billDate = dbReader1["BillDate"].ToString();
                } else {
                    // Without a match the method returns before inserting, and the finally block
                    // closes the connection.
                    return;
                }
            } catch (SqlException error) {
                SqlExceptionError(error);
                return;
            } finally {
                dbConnection.Close();
            }

            // A single timestamp sets both creation and modification times of the copy.
            DateTime dateModifiedSave = DateTime.Now;
            try {
                SqlCommand dbCommand1 = new SqlCommand();
                dbCommand1.Connection = dbConnection;
                dbCommand1.CommandType = CommandType.Text;
                queryString = "";
                queryString = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(@active, @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                dbCommand1.CommandText = string.Format(queryString, Name);
                dbCommand1.Parameters.AddWithValue("@active", "True");
                // The copy always points at newBillID and is always active. Order and template
                // service links are carried over from the source row.
                dbCommand1.Parameters.AddWithValue("@billID", newBillID ?? "");
                dbCommand1.Parameters.AddWithValue("@orderServiceID", orderServiceID);
                dbCommand1.Parameters.AddWithValue("@templateServiceID", templateServiceID);
                dbCommand1.Parameters.AddWithValue("@number", itemNumber ?? "");
                // Comma decimals become dots, so "3,5" is sent as "3.5". The same applies to
                // Price, Discount and VatPercent.
                dbCommand1.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@price", price.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@vatText", vatText);
                dbCommand1.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                dbCommand1.Parameters.AddWithValue("@description", description);
                dbCommand1.Parameters.AddWithValue("@billDate", billDate);
                dbCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateModifiedSave) ?? "");
                dbCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateModifiedSave) ?? "");
                // Both user columns take loggedInUser.UserName, or an empty string when it is
                // null.
                dbCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                dbCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                dbConnection.Open();

                // ExecuteReader executes the INSERT. Errors are reported through SqlExceptionError
                // and not rethrown, and the connection is closed in finally.
                SqlDataReader dbReader2 = dbCommand1.ExecuteReader();
            } catch (SqlException error) {
                SqlExceptionError(error);
            } finally {
                dbConnection.Close();
            }
        }
        //------------------ END CopyServicePostToBill ---------------------//
    }
}
