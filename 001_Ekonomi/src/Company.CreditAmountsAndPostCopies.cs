/*
 * Computes credit bill totals from agreement, service and fee posts, keeps the form's currency
 * array and numbering settings in step with the database, counts rows in a table, and copies one
 * agreement or service post onto another bill. Every method gets a connection from
 * ConnectToDatabase(databaseConnection2) and runs its queries one after another on that single
 * connection object. Each query opens the connection and closes it again in a finally block, so
 * the next query can open the same object again. SqlException is passed to SqlExceptionError and
 * then answered with a fallback: 0, -1 or an early return. The currency array, the price groups
 * and the number, reminder and file settings written here are fields of Company, and other parts
 * of the form read them after these methods have run.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Ekonomi
{
    public partial class Company : Form
    {
        #region CalculatePrices
        // Returns the amount of creditbills and the amount of money that they hold from one creditbill
        private Double GetCreditBillAmount(String creditBillID, String number, Int16 type, String currency)
        {
            // With neither an ID nor a number there is nothing to match, so this skips all three
            // queries.
            if (creditBillID.Trim() == "" && number.Trim() == "") return 0;
            Double price;
            SqlConnection wrappedSqlConnection = new SqlConnection();
            wrappedSqlConnection = ConnectToDatabase(databaseConnection2);
            // count counts post rows across all three tables, not credit bills. For type 4 it is
            // returned as a Double.
            Double totalPrice = 0, totalPriceVat = 0, totalVat = 0, count = 0;

            // The currency parameter is reused below to hold an SQL fragment, so its original
            // value is kept here for the @Currency parameter.
            String currencyValue = currency ?? "";
            // When a currency is given, the WHERE clauses built for bill-number lookups get this
            // extra filter. When it is empty no filter is added, and every currency is included.
            // The ID branch never appends it.
            if (currency != "") { currency = " AND CreditBill.Currency = @Currency"; }

            #region Agreement Posts
            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                // Get sum of amount and price from the selected credit bill
                String sqlDateTimeQuery = "";
                // Length is selected but not read below. The price comes from Price, Amount,
                // Discount and the two billing interval columns.
                sqlDateTimeQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // Lookup by ID joins only the link table. Lookup by number also joins CreditBill
                // so that BillNumber, the bill's Active flag and the optional currency can be
                // tested.
                if (creditBillID != "")
                {
                    sqlDateTimeQuery = sqlDateTimeQuery + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    querySaveStaff.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    sqlDateTimeQuery = sqlDateTimeQuery + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    querySaveStaff.Parameters.AddWithValue("@Number", number);
                    // @Currency is always added on this branch. SQL Server ignores it when the
                    // currency fragment is empty and the query does not refer to it.
                    querySaveStaff.Parameters.AddWithValue("@Currency", currencyValue);
                }
                // None of the query strings contain braces, so String.Format returns them
                // unchanged. Adding a { or } to a query would make Format throw instead.
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);

                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        Int16 days = System.Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        // The net line price for an agreement post is worked out by
                        // CalculateAgreementPrice from price, amount, discount and the two
                        // interval values. VAT is applied afterwards on the result.
                        price = CalculateAgreementPrice(System.Convert.ToDouble(myReader["Price"].ToString()), System.Convert.ToDouble(myReader["Amount"].ToString()), System.Convert.ToDouble(myReader["Discount"].ToString()), System.Convert.ToDouble(myReader["BillIntervall"].ToString()), System.Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        totalPrice = totalPrice + price;
                        // Gross is the net price scaled by (100 + VatPercent) / 100. For example,
                        // a price of 200 at 25 percent adds 1.25 × 200 = 250 to the gross total.
                        totalPriceVat = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * price) + totalPriceVat;
                        // Only the VAT part is added here: with the same 200 at 25 percent, 25 ×
                        // 200 / 100 = 50. The net total plus this always equals the gross total.
                        totalVat = System.Convert.ToDouble(myReader["VatPercent"].ToString()) * price / 100 + totalVat;
                        count = count + 1;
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
                // The reader is left open, but closing the connection here lets the service
                // section open the same connection object again.
                wrappedSqlConnection.Close();
            }
            #endregion

            #region Service Posts
            try
            {
                // Service posts use the same query shape as agreement posts, through their own
                // CreditServicePost link table.
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                // Get sum of amount and price from the selected credit bill
                String sqlDateTimeQuery = "";
                sqlDateTimeQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    sqlDateTimeQuery = sqlDateTimeQuery + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    querySaveStaff.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    sqlDateTimeQuery = sqlDateTimeQuery + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    querySaveStaff.Parameters.AddWithValue("@Number", number);
                    querySaveStaff.Parameters.AddWithValue("@Currency", currencyValue);
                }
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);

                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        // Service posts have no billing interval. The net price is unit price
                        // times amount, less a percentage discount.
                        Double tempPrice = System.Convert.ToDouble(myReader["Price"].ToString()) * System.Convert.ToDouble(myReader["Amount"].ToString());
                        // For example, price 100, amount 3 and discount 10 give tempPrice 300,
                        // then (100 − 10) / 100 × 300 = 270.
                        price = (100 - System.Convert.ToDouble(myReader["Discount"].ToString()))/100 * tempPrice;
                        totalPrice = totalPrice + price;
                        // VAT is added in the same way as for agreement posts, so the three totals
                        // stay comparable across post kinds.
                        totalPriceVat = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * price) + totalPriceVat;
                        totalVat = System.Convert.ToDouble(myReader["VatPercent"].ToString()) * price / 100 + totalVat;
                        count = count + 1;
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
                wrappedSqlConnection.Close();
            }
            #endregion

            #region Fee Posts
            try
            {
                // Fee posts carry only a price and a VAT percent. Each row counts as one item with
                // no amount or discount.
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                // Get sum of price from the selected credit bill
                String sqlDateTimeQuery = "";
                sqlDateTimeQuery = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    sqlDateTimeQuery = sqlDateTimeQuery + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    querySaveStaff.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    sqlDateTimeQuery = sqlDateTimeQuery + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    querySaveStaff.Parameters.AddWithValue("@Number", number);
                    querySaveStaff.Parameters.AddWithValue("@Currency", currencyValue);
                }
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);

                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        // The fee price is added as it stands, with no quantity or discount
                        // applied.
                        price = System.Convert.ToDouble(myReader["Price"].ToString());
                        totalPrice = totalPrice + price;
                        totalPriceVat = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * price) + totalPriceVat;
                        totalVat = System.Convert.ToDouble(myReader["VatPercent"].ToString()) * price / 100 + totalVat;
                        count = count + 1;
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
                wrappedSqlConnection.Close();
            }
            #endregion

            // Selects the result: 1 returns total VAT, 2 the net total, 3 the gross total, 4 the
            // number of post rows. Any other value returns 0.
            if (type == 1)
            {
                return totalVat;
            }
            else if (type == 2)
            {
                return totalPrice;
            }
            else if (type == 3)
            {
                return totalPriceVat;
            }
            else if (type == 4)
            {
                return count;
            }
            else
            {
                return 0;
            }
        }

        // LEGACY - Returns the amount of creditbills and the amount of money that they hold from one creditbill (INCLUDES EVERY CURRENCY)
        private Double GetCreditBillAmount(String creditBillID, String number, Int16 type)
        {
            // Passes an empty currency so that no currency filter is added to the bill-number
            // queries.
            return GetCreditBillAmount(creditBillID, number, type,"");
        }
        #endregion

        #region Updates
        // Updates currencies from database
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection wrappedSqlConnection = new SqlConnection();
            wrappedSqlConnection = ConnectToDatabase(databaseConnection2);
            Int32 count;

            // Make sure that the list is updated as much as possibly needed
            if (currency != null && currency.Length > 0)
            {
                #region Check if to update
                try
                {
                    SqlCommand querySaveStaff = new SqlCommand();
                    querySaveStaff.Connection = wrappedSqlConnection;
                    querySaveStaff.CommandType = CommandType.Text;

                    String sqlDateTimeQuery = "";
                    // The look-back window is eight hours before the local clock. The cutoff text
                    // comes from ConvertToSqlDateTime and is placed inside the query string.
                    DateTime dt = DateTime.Now.AddHours(-8);
                    sqlDateTimeQuery = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dt) + "' ";
                    querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                    wrappedSqlConnection.Open();
                    SqlDataReader myReader = querySaveStaff.ExecuteReader();
                    if (myReader.HasRows == true)
                    {
                        // Finding one modified row is enough. Control leaves the try block and
                        // falls through to the full reload below.
                        myReader.Read();
                        // Dont do anything, continue after finally
                    }
                    else
                    {
                        // No recent change means the array is kept as it is. The finally block
                        // closes the connection again before the method returns.
                        wrappedSqlConnection.Close();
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
                    wrappedSqlConnection.Close();
                }
                #endregion
            }

            #region Check count of currencies

            // The number of active currencies sets the array size before any rows are loaded.
            count = 0;

            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                String sqlDateTimeQuery = "";
                sqlDateTimeQuery = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    count = System.Convert.ToInt32(myReader["COUNT"].ToString());
                }
                else
                {
                    count = 0;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // If counting fails the method returns here, before the array is replaced, so the
                // previous currencies stay in use.
                return;
            }
            finally
            {
                wrappedSqlConnection.Close();
            }
            #endregion

            try
            {
                currency = null;
            }
            catch
            {
            }
            // From this point the old array is gone. Each slot gets a fresh Currencies object, so
            // a slot that is not filled below is never null.
            currency = new Currencies[count];
            int i = 0;
            while (i < currency.Length)
            {
                currency[i] = new Currencies();
                i++;
            }
            
            if (currency.Length > 0)
            {
                #region Load currencies

                try
                {
                    SqlCommand querySaveStaff = new SqlCommand();
                    querySaveStaff.Connection = wrappedSqlConnection;
                    querySaveStaff.CommandType = CommandType.Text;

                    String sqlDateTimeQuery = "";
                    // The column list must keep matching the fields read below. There is no ORDER
                    // BY, so the array order is whatever order SQL Server returns the rows in.
                    sqlDateTimeQuery = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                    wrappedSqlConnection.Open();
                    SqlDataReader myReader = querySaveStaff.ExecuteReader();
                    // count is reused as the write index into the new array.
                    count = 0;
                    if (myReader.HasRows == true)
                    {
                        // The bound on count ignores any rows added after the count query ran. If
                        // fewer rows come back than were counted, the remaining slots keep their
                        // default objects.
                        while (myReader.Read() == true && count < currency.Length)
                        {
                            currency[count].International = myReader["International"].ToString();
                            currency[count].Name = myReader["Name"].ToString();

                            currency[count].Abbreviation = myReader["Abbreviation"].ToString();
                            // Flag and numeric columns are parsed from their text form, so a NULL
                            // in any of them throws a conversion exception, which only
                            // SqlException catching does not cover.
                            currency[count].Suffix = Convert.ToBoolean(myReader["Suffix"].ToString());
                            currency[count].Decimals = Convert.ToInt16(myReader["Decimals"].ToString());
                            currency[count].Round = Convert.ToDouble(myReader["Round"].ToString());
                            currency[count].Divider = Convert.ToBoolean(myReader["Divider"].ToString());
                            currency[count].StringDivider = myReader["StringDivider"].ToString();

                            currency[count].UseInternational = Convert.ToBoolean(myReader["UseInternational"].ToString());
                            currency[count].UseAbbreviation = Convert.ToBoolean(myReader["UseAbbreviation"].ToString());
                            currency[count].Ignore = Convert.ToDouble(myReader["Ignore"].ToString());
                            currency[count].Redebit = Convert.ToDouble(myReader["Redebit"].ToString());

                            currency[count].RoundUp = Convert.ToBoolean(myReader["RoundUp"].ToString());
                            currency[count].RoundDown = Convert.ToBoolean(myReader["RoundDown"].ToString());
                            currency[count].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());

                            count++;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    // A failure here leaves the array at full size but only partly filled with
                    // database values.
                    return;
                }
                finally
                {
                    wrappedSqlConnection.Close();
                }
                #endregion
            }
        }
        #endregion

        #region Load Settings
        // Load settings from database
        private void LoadDatabaseSettings()
        {
            SqlConnection wrappedSqlConnection = new SqlConnection();
            wrappedSqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                String sqlDateTimeQuery = "";
                // TOP 1 without ORDER BY means that, if several active rows exist, which one is
                // used is up to SQL Server.
                sqlDateTimeQuery = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    
                    // Customer
                    minimumCustomerNumber = Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
                    // Each numbering series has a minimum and an increment. Both are stored here
                    // for whatever code issues new customer, ticket, order, agreement, fee, bill
                    // and credit bill numbers.
                    increamentCustomerNumber = Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());

                    // Ticket
                    minimumTicketNumber = Convert.ToInt64(myReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());

                    // Price Group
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
                    // Exactly five price groups always exist after this method, one for each
                    // PriceGroupName column, and each slot holds a new PriceGroup object.
                    priceGroup = new PriceGroup[5];
                    Int32 i = 0;
                    do
                    {
                        priceGroup[i] = new PriceGroup();
                        i++;
                    }
                    while (i < priceGroup.Length);
                    // Names map in order: PriceGroupName1 goes to index 0 and PriceGroupName5 to
                    // index 4.
                    priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = myReader["PriceGroupName5"].ToString();
                    // In case the Pricegroup1 name is not set it will be given the name 1 in order to avoid errors
                    if (priceGroup[0].Name.Trim() == "") { priceGroup[0].Name = "1"; }

                    // Orders
                    minimumOrderNumber = Convert.ToInt64(myReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(myReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(myReader["OrderNumberUseSeparate"].ToString());

                    // Agreements
                    minimumAgreementNumber = Convert.ToInt64(myReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(myReader["OrderAgreementNumberIncrement"].ToString());

                    // Fees
                    minimumFeeNumber = Convert.ToInt64(myReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(myReader["OrderFeeNumberIncrement"].ToString());

                    // Bills
                    minimumBillNumber = Convert.ToInt64(myReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(myReader["BillNumberIncrement"].ToString());

                    // Credit Bills
                    minimumCreditBillNumber = Convert.ToInt64(myReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(myReader["CreditBillNumberIncrement"].ToString());

                    // Bill Reminds
                    maxBillRemind = (Int16)Convert.ToInt32(myReader["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(myReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(myReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    // The description is taken from the row as it is and replaces any earlier
                    // text.
                    strUpdateFeeDescription = myReader["BillRemindUpdateDescription"].ToString();

                    // Note Option
                    noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                    noteFileFolder = myReader["NoteFileFolder"].ToString();

                    // Customer Option
                    customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                    customerFileFolder = myReader["CustomerFileFolder"].ToString();

                }
                else
                {
                    // If no settings are saved all variables will be set to default values

                    // Customer
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    // Ticket
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    // Price Group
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
                    Int32 i = 0;
                    do
                    {
                        priceGroup[i] = new PriceGroup();
                        i++;
                    }
                    while (i < priceGroup.Length);
                    // Only the first price group gets a name by default, "1", matching the
                    // fallback used when the stored name is blank.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    // Orders
                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    separateOrderNumber = true;

                    // Agreements
                    minimumAgreementNumber = 1;
                    increamentAgreementNumber = 1;

                    // Fees
                    minimumFeeNumber = 1;
                    increamentFeeNumber = 1;

                    // Bills
                    minimumBillNumber = 1;
                    increamentBillNumber = 1;

                    // Credit Bills
                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;

                    // Bills Reminds
                    maxBillRemind = 1;
                    feeBillRemind = 1;
                    maxOneBillRemind = false;
                    boolRebillRees = false;
                    boolUpdateFeeDescription = false;
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    strUpdateFeeDescription = "";
                }
            }
            catch (SqlException ex)
            {
                // On a database error no defaults are applied. Fields already assigned before the
                // failure keep their new values and the rest keep their old ones.
                SqlExceptionError(ex);
            }
            finally
            {
                wrappedSqlConnection.Close();
            }
        }
        #endregion


        #region Generic Functions

        #region Methods
        // Count rows using table and conditions
        private Int64 CountRowsInTable(String table, String conditions)
        {
            Int64 count = -1;
            SqlConnection wrappedSqlConnection = new SqlConnection();
            wrappedSqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                String sqlDateTimeQuery = "";
                // Both arguments go into the SQL text verbatim, and conditions must be a non-empty
                // WHERE expression. For example, table "Bill" with conditions "Active = 'True'"
                // gives SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
                sqlDateTimeQuery = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);

                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
                // An aggregate COUNT always returns one row, so in practice count is replaced
                // here. -1 survives only when an exception occurs.
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    // The count is parsed as Int32 and widened to the Int64 result.
                    count = Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }
            finally
            {
                wrappedSqlConnection.Close();
            }
            return count;
        }
        #endregion


        #region Create Posts

        // Copy AgreementPost to new bill
        private void CopyAgreementPostToBill(String searchString, String newBillID)
        {
            SqlConnection wrappedSqlConnection = new SqlConnection();
            wrappedSqlConnection = ConnectToDatabase(databaseConnection2);

            #region Get AgreementPost
            // All copied values are held as the text produced by ToString, not in their database
            // types, and are sent back as string parameters.
            String orderAgreementID = "", templateAgreementID = "", amount = "", price = "", discount = "", vatText = "", vatPercent = "", length = "", billIntervall = "", billIntervallDays = "", description = "", startDate = "", billDate = "";
            // The new post number is obtained before the source post is read, so it is requested
            // even when nothing ends up being copied.
            String newPostNumber = GetNewPostNumber();

            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                // Get data from AgreementPost
                String sqlDateTimeQuery = "";
                // searchString is appended directly after the Active test, so it must start with "
                // AND" or be empty. Only the first matching row is read.
                sqlDateTimeQuery = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();

                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    orderAgreementID = myReader["OrderAgreementID"].ToString();
                    templateAgreementID = myReader["TemplateAgreementID"].ToString();
                    amount = myReader["Amount"].ToString();
                    price = myReader["Price"].ToString();
                    discount = myReader["Discount"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    length = myReader["Length"].ToString();
                    billIntervall = myReader["BillIntervall"].ToString();
                    billIntervallDays = myReader["BillIntervallDays"].ToString();
                    description = myReader["Description"].ToString();
                    startDate = myReader["StartDate"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // No matching post means no copy. The finally block still closes the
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
                wrappedSqlConnection.Close();
            }
            #endregion

            // A single timestamp is used for both DateCreated and DateModified, so the new row
            // starts with equal values.
            DateTime dt = DateTime.Now;
            #region Save data to Agreement post
            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                // Insert Agreement Post
                String sqlDateTimeQuery = "";
                sqlDateTimeQuery = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, '" +
                ConvertToSqlDateTime(dt) + "', '" + ConvertToSqlDateTime(dt) + "', @UserName, @UserName)";

                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                querySaveStaff.Parameters.AddWithValue("@BillID", newBillID ?? "");
                querySaveStaff.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                querySaveStaff.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                querySaveStaff.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // The culture-formatted text of a number may use a comma as the decimal separator.
                // Replacing it with a dot turns "12,50" into "12.50" before SQL Server converts
                // the string to the column type.
                querySaveStaff.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@VatText", vatText);
                querySaveStaff.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@Description", description);
                // Dates are passed as the text ToString produced when reading, so SQL Server has
                // to parse them back into dates.
                querySaveStaff.Parameters.AddWithValue("@StartDate", startDate);
                querySaveStaff.Parameters.AddWithValue("@BillDate", billDate);
                // Both the creating and the modifying user are set to the logged-in user, which
                // loggedInUser must provide.
                querySaveStaff.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");

                wrappedSqlConnection.Open();
                // ExecuteReader runs the INSERT. No rows come back, and the reader is released
                // when the connection is closed.
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                wrappedSqlConnection.Close();
            }
            #endregion
        }

        // Copy ServicePost to new bill
        private void CopyServicePostToBill(String searchString, String newBillID)
        {
            SqlConnection wrappedSqlConnection = new SqlConnection();
            wrappedSqlConnection = ConnectToDatabase(databaseConnection2);

            #region Get ServicePost
            String orderServiceID = "", templateServiceID = "", amount = "", price = "", discount = "", vatText = "", vatPercent = "", description = "", billDate = "";
            String newPostNumber = GetNewPostNumber();

            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                // Get data from ServicePost
                String sqlDateTimeQuery = "";
                // As with agreement posts, searchString must be empty or begin with " AND", and
                // only the first returned row is copied.
                sqlDateTimeQuery = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                wrappedSqlConnection.Open();
                SqlDataReader myReader = querySaveStaff.ExecuteReader();

                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    orderServiceID = myReader["OrderServiceID"].ToString();
                    templateServiceID = myReader["TemplateServiceID"].ToString();
                    amount = myReader["Amount"].ToString();
                    price = myReader["Price"].ToString();
                    discount = myReader["Discount"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    description = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // Returning here skips the insert entirely, so no half-built service post is
                    // written.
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
                wrappedSqlConnection.Close();
            }
            #endregion
            
            // Created and modified timestamps share this one value.
            DateTime dt = DateTime.Now;
            #region Save data to Service post
            try
            {
                SqlCommand querySaveStaff = new SqlCommand();
                querySaveStaff.Connection = wrappedSqlConnection;
                querySaveStaff.CommandType = CommandType.Text;

                // Insert Service Post
                String sqlDateTimeQuery = "";
                sqlDateTimeQuery = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, '" +
                    ConvertToSqlDateTime(dt) + "', '" + ConvertToSqlDateTime(dt) + "', @UserName, @UserName)";

                querySaveStaff.CommandText = String.Format(sqlDateTimeQuery, this.Name);
                querySaveStaff.Parameters.AddWithValue("@BillID", newBillID ?? "");
                querySaveStaff.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                querySaveStaff.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                querySaveStaff.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Decimal commas are replaced by dots for the same reason as in the agreement
                // copy. VatText and Description are copied unchanged.
                querySaveStaff.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@VatText", vatText);
                querySaveStaff.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                querySaveStaff.Parameters.AddWithValue("@Description", description);
                querySaveStaff.Parameters.AddWithValue("@BillDate", billDate);
                querySaveStaff.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");

                wrappedSqlConnection.Open();
                // The INSERT runs here. A SqlException is reported and the method returns, with no
                // retry or partial insert to undo.
                SqlDataReader myReader = querySaveStaff.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                wrappedSqlConnection.Close();
            }
            #endregion
        }

        #endregion
        #endregion
    }
}
