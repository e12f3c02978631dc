/*
 * Totals credit notes, keeps the form's cached currency list and settings in step with a SQL
 * Server database, and copies single agreement and service posts onto a new bill. Every method
 * follows one pattern. It takes a connection from ConnectToDatabase(databaseConnection2), opens it
 * for one command, reads or writes, and closes it in a finally block so the same connection object
 * can be opened again for the next command. SQL errors go to SqlExceptionError, and the method
 * then returns a neutral value (0, -1 or nothing) rather than throwing. GetCreditBillAmount runs
 * three queries in sequence into shared running totals. UpdateCurrenciesFromDatabase and
 * LoadDatabaseSettings rebuild the currency and priceGroup arrays and the numbering and reminder
 * fields that the rest of the form reads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Management;
using BarcodeLib;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Drawing.Printing;

namespace Ekonomi
{
    public partial class BillSearch : Form
    {
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        //*** Credit Notes ***********************************************************************************************************
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Computes one figure for a credit note from its credited agreement, service and fee
            // posts. The note is found by CreditBillID, or, when the ID is empty, by its
            // BillNumber with an optional currency filter. The three queries run one after another
            // and all add into the same running totals. type then picks the total returned: 1 is
            // VAT only, 2 is net, 3 is net plus VAT, 4 is the number of rows summed, and any other
            // value gives 0. With both keys blank there is nothing to look up, so 0 is returned
            // without touching the database.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            // These running totals are shared by all three post queries below and are read only
            // after the fee query, so every row from every table adds to each of them.
            double amount = 0;
            double finalAmount = 0;
            double finalAmountWithVat = 0;
            double finalAmountOnlyVat = 0;
            double finalRows = 0;

            double priceWithDiscount;

            SqlDataReader queryReader = null;
            SqlConnection databaseConnection = new SqlConnection();

            // The connection from ConnectToDatabase replaces the freshly made one. Each block
            // below opens it and its finally closes it, and that close is what allows the next
            // block to call Open again.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // The currency condition is appended only in the BillNumber branches of the three
            // queries. When a CreditBillID is given, the ID alone selects the credit note and the
            // currency argument has no effect on the result.
            string currencyFilter = "";
            if (currency != "")
            {
                currencyFilter = " AND CreditBill.Currency = @Currency";
            }

            //CreditBill - AgreementPost *********************
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                // All three parameters are added whichever branch is taken. Parameters the
                // statement text does not mention are simply not referenced, so @Number and
                // @Currency do nothing in the ID branch, and @Currency matters only when
                // currencyFilter was appended.
                databaseCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                databaseCommand.Parameters.AddWithValue("@Number", number ?? "");
                databaseCommand.Parameters.AddWithValue("@Currency", currency ?? "");

                string sqlstatement = "";
                sqlstatement =
                    "SELECT " +
                        "AgreementPost.Amount," +
                        "AgreementPost.Price," +
                        "AgreementPost.Discount," +
                        "AgreementPost.Length," +
                        "AgreementPost.BillIntervall," +
                        "AgreementPost.BillIntervallDays," +
                        "AgreementPost.VatPercent";
                // With an ID, AgreementPost rows are reached through the CreditAgreementPost link
                // table alone. With a bill number, CreditBill is joined as well so the number, and
                // optionally the currency, can be matched, and only active credit notes count.
                if (creditBillID != "")
                {
                    sqlstatement +=
                        " FROM " +
                            "AgreementPost," +
                            "CreditAgreementPost " +
                        "WHERE " +
                            "AgreementPost.Active = 'True' AND " +
                            "CreditAgreementPost.Active = 'True' AND " +
                            "CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND " +
                            "CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    sqlstatement +=
                        " FROM " +
                            "AgreementPost, " +
                            "CreditAgreementPost," +
                            "CreditBill " +
                        "WHERE " +
                            "AgreementPost.Active = 'True' AND " +
                            "CreditAgreementPost.Active = 'True' AND " +
                            "CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND " +
                            "CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND " +
                            "CreditBill.BillNumber = @Number AND " +
                            "CreditBill.Active = 'True'" + currencyFilter;
                }
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open();
                // Each active link row is read and summed once, so an agreement post linked twice
                // to the same credit note adds to the totals twice.
                queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    short billIntervallDays;
                    DateTime billDate = new DateTime();
                    while (queryReader.Read())
                    {
                        billIntervallDays = Convert.ToInt16(queryReader["BillIntervallDays"].ToString());
                        amount = CalculateAgreementPrice(
                            Convert.ToDouble(queryReader["Price"].ToString()),
                            Convert.ToDouble(queryReader["Amount"].ToString()),
                            Convert.ToDouble(queryReader["Discount"].ToString()),
                            Convert.ToDouble(queryReader["BillIntervall"].ToString()),
                            Convert.ToDouble(queryReader["BillIntervallDays"].ToString()));
                        finalAmount = finalAmount + amount;
                        // VAT is applied per row with that row's own rate, so posts with mixed
                        // rates add up correctly. For example, with VatPercent 25 and amount 180,
                        // the gross total gains (25 + 100) / 100 * 180 = 225 and the VAT-only
                        // total gains 25 * 180 / 100 = 45.
                        finalAmountWithVat = ((Convert.ToDouble(queryReader["VatPercent"].ToString()) + 100) / 100) * amount + finalAmountWithVat;
                        finalAmountOnlyVat = Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount / 100 + finalAmountOnlyVat;
                        // finalRows counts rows across all three tables, not per table, and is the
                        // value returned for type 4.
                        finalRows = finalRows + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                // A failure in any of the three queries throws away what earlier queries already
                // summed and returns 0. A result of 0 can therefore mean an empty credit note, an
                // unknown key, or an error already reported by SqlExceptionError.
                SqlExceptionError(error);
                return 0;
            }
            finally
            {
                // The finally runs also after the early return in the catch, and it leaves the
                // connection closed so the service-post query can open it again.
                databaseConnection.Close();
            }

            //CreditBill - ServicePost *********************
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                databaseCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                databaseCommand.Parameters.AddWithValue("@Number", number ?? "");
                databaseCommand.Parameters.AddWithValue("@Currency", currency ?? "");

                string sqlstatement = "";
                sqlstatement =
                    "SELECT " +
                        "ServicePost.Amount," +
                        "ServicePost.Price," +
                        "ServicePost.Discount," +
                        "ServicePost.VatPercent";
                // This uses the same two lookup forms as the agreement query, here through the
                // CreditServicePost link table and its ServicePostID.
                if (creditBillID != "")
                {
                    sqlstatement +=
                        " FROM " +
                            "ServicePost," +
                            "CreditServicePost " +
                        "WHERE " +
                            "ServicePost.Active = 'True' AND " +
                            "CreditServicePost.Active = 'True' AND " +
                            "CreditServicePost.ServicePostID = ServicePost.ServicePostID AND " +
                            "CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    sqlstatement +=
                        " FROM " +
                            "ServicePost, " +
                            "CreditServicePost," +
                            "CreditBill " +
                        "WHERE " +
                            "ServicePost.Active = 'True' AND " +
                            "CreditServicePost.Active = 'True' AND " +
                            "CreditServicePost.ServicePostID = ServicePost.ServicePostID AND " +
                            "CreditServicePost.CreditBillID = CreditBill.CreditBillID AND " +
                            "CreditBill.BillNumber = @Number AND " +
                            "CreditBill.Active = 'True'" + currencyFilter;
                }
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open();
                queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    while (queryReader.Read())
                    {
                        // priceWithDiscount holds Price times Amount before any discount, and the
                        // next line applies the discount percent. For example, Price 100 and
                        // Amount 2 give 200, and Discount 10 then gives (100 - 10) / 100 * 200 =
                        // 180. A Discount of 100 makes the row 0, and one above 100 makes it
                        // negative.
                        priceWithDiscount = Convert.ToDouble(queryReader["Price"].ToString()) * Convert.ToDouble(queryReader["Amount"].ToString());
                        amount = ((100 - Convert.ToDouble(queryReader["Discount"].ToString())) / 100) * priceWithDiscount;
                        finalAmount = finalAmount + amount;
                        finalAmountWithVat = ((Convert.ToDouble(queryReader["VatPercent"].ToString()) + 100) / 100) * amount + finalAmountWithVat;
                        finalAmountOnlyVat = Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount / 100 + finalAmountOnlyVat;
                        // Service rows go into the same totals as the agreement rows above, with
                        // the same per-row VAT formulas.
                        finalRows = finalRows + 1;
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
                // Closing here again lets the fee-post query reuse the same connection object.
                databaseConnection.Close();
            }

            //CreditBill - FeePost *********************
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                databaseCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                databaseCommand.Parameters.AddWithValue("@Number", number ?? "");
                databaseCommand.Parameters.AddWithValue("@Currency", currency ?? "");

                string sqlstatement = "";
                sqlstatement =
                    "SELECT " +
                        "FeePost.Price," +
                        "FeePost.VatPercent";
                if (creditBillID != "")
                {
                    // Fee posts have no quantity, discount or interval; the fee query reads only a
                    // price and a VAT rate.
                    sqlstatement +=
                        " FROM " +
                            "FeePost," +
                            "CreditFeePost " +
                        "WHERE " +
                            "FeePost.Active = 'True' AND " +
                            "CreditFeePost.Active = 'True' AND " +
                            "CreditFeePost.FeePostID = FeePost.FeePostID AND " +
                            "CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    sqlstatement +=
                        " FROM " +
                            "FeePost, " +
                            "CreditFeePost," +
                            "CreditBill " +
                        "WHERE " +
                            "FeePost.Active = 'True' AND " +
                            "CreditFeePost.Active = 'True' AND " +
                            "CreditFeePost.FeePostID = FeePost.FeePostID AND " +
                            "CreditFeePost.CreditBillID = CreditBill.CreditBillID AND " +
                            "CreditBill.BillNumber = @Number AND " +
                            "CreditBill.Active = 'True'" + currencyFilter;
                }
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open();
                queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    while (queryReader.Read())
                    {
                        // The fee's Price is taken as its net amount. For example, a fee with
                        // Price 50 and VatPercent 25 adds 50 to the net total, 62.5 to the gross,
                        // 12.5 to the VAT total and one to the row count.
                        amount = Convert.ToDouble(queryReader["Price"].ToString());
                        finalAmount = finalAmount + amount;
                        finalAmountWithVat = ((Convert.ToDouble(queryReader["VatPercent"].ToString()) + 100) / 100) * amount + finalAmountWithVat;
                        finalAmountOnlyVat = Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount / 100 + finalAmountOnlyVat;
                        finalRows = finalRows + 1;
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
                databaseConnection.Close();
            }
            
            // The totals are returned as raw doubles, with no rounding to a currency's decimals in
            // this method.
            if (type == 1)
            {
                return finalAmountOnlyVat;
            }
            else if (type == 2)
            {
                return finalAmount;
            }
            else if (type == 3)
            {
                return finalAmountWithVat;
            }
            else if (type == 4)
            {
                return finalRows;
            }
            return 0;
        }

        /// <summary>
        /// This overload passes an empty currency, so a bill-number lookup is not restricted to any
        /// currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************
        //*** Database querys ********************************************************************************************************

        private void UpdateCurrenciesFromDatabase()
        {
            // Rebuilds the form's currency array from active rows of the Currency table in three
            // steps. It counts the active rows, allocates that many Currencies objects, then fills
            // them from a second query. When an array is already loaded, a check first looks for
            // any Currency row modified within the last eight hours, and the reload is skipped
            // when none exists.
            SqlDataReader queryReader = null;
            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            // The freshness check runs only when there is a loaded list to keep. A null or empty
            // array always goes straight to the count and reload.
            if (currency != null && currency.Length > 0)
            {
                //Se så det inte finns uppdateringar i databasen jämfört med det som finns i programmet, inte nödvändigt att uppdatera.
                try
                {
                    SqlCommand databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;

                    string sqlstatement = "";
                    // TOP 1 is enough because only existence matters. Any row returned means at
                    // least one currency changed since the cutoff of eight hours before now, and
                    // the code falls through to the full reload.
                    sqlstatement =
                        "SELECT TOP 1 " +
                            " CurrencyID " +
                        "FROM Currency " +
                        "WHERE " +
                            " DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";
                    databaseCommand.CommandText = String.Format(sqlstatement, Name);
                    databaseConnection.Open();
                    queryReader = databaseCommand.ExecuteReader();
                    int count3 = 0;
                    if (queryReader.HasRows)
                    {
                        queryReader.Read();
                    }
                    else
                    {
                        databaseConnection.Close();
                        // With no recent change, the method returns and keeps the current array
                        // untouched. The finally below still calls Close, which is harmless on a
                        // connection already closed.
                        return;
                    }
                }
                catch (SqlException error)
                {
                    // An error in the check also leaves the current array as it was, so a failing
                    // database does not empty a list that is already loaded.
                    SqlExceptionError(error);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }

            int count = 0;
            //Räknar hur många rader som blir det
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string sqlstatement = "";
                // The count sizes the array. It uses the same Active = 'True' filter as the read
                // query below, so both queries agree on which rows exist.
                sqlstatement = 
                    "SELECT " +
                        "COUNT (CurrencyID) AS 'COUNT' " +
                    "FROM Currency " +
                    "WHERE " + 
                        "Active = 'True'";
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open();
                queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    queryReader.Read();
                    count = Convert.ToInt32(queryReader["COUNT"].ToString());
                }
                else
                {
                    count = 0;
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                // A failed count returns before the array is touched, leaving the previous
                // currencies in place.
                return;
            }
            finally
            {
                databaseConnection.Close();
            }
            //Tömmer listan
            try
            {
                currency = null;
            }
            catch (Exception)
            {
            }
            //Skapar objekt..
            currency = new Currencies[count];
            int i1 = 0;
            if (0 < currency.Length)
            {
                // Every slot gets its own Currencies object before reading, so a slot that
                // receives no row still holds a default-constructed object rather than null.
                do
                {
                    currency[i1] = new Currencies();
                    i1++;
                } while (i1 < currency.Length);
            }

            if (currency.Length != 0)
            {
                //Skapar från databasen
                try
                {
                    SqlCommand databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;

                    string sqlstatement = "";
                    // Each selected column is read by name in the loop below, so this list and the
                    // assignments must be kept in step.
                    sqlstatement =
                        "SELECT " +
                            "International," +
                            "Name," +
                            "Abbreviation," +
                            "Suffix," +
                            "Decimals," +
                            "Round," +
                            "RoundUp," +
                            "RoundDown," +
                            "DefaultCurrency," +
                            "Divider," +
                            "StringDivider," +
                            "UseInternational," +
                            "UseAbbreviation," +
                            "Ignore," +
                            "Redebit " +
                        "FROM Currency " +
                        "WHERE " +
                            " Active = 'True'";
                    databaseCommand.CommandText = String.Format(sqlstatement, Name);
                    databaseConnection.Open(); queryReader = databaseCommand.ExecuteReader();
                    count = 0;
                    if (queryReader.HasRows)
                    {
                        // The count < currency.Length guard stops the fill if rows were added
                        // between the count and this query, so no index runs past the array. If
                        // rows disappeared instead, the trailing slots keep their defaults. With
                        // no ORDER BY, the row order is up to the server, so a currency's position
                        // in the array is not fixed between loads.
                        while (queryReader.Read() && count < currency.Length)
                        {
                            currency[count].International = queryReader["International"].ToString();
                            currency[count].Name = queryReader["Name"].ToString();
                            currency[count].Abbreviation = queryReader["Abbreviation"].ToString();
                            // SQL Server bit columns come back as bool, whose ToString gives True
                            // or False, which Convert.ToBoolean parses back. Numeric columns go
                            // through the current culture as in the totals above.
                            currency[count].Suffix = Convert.ToBoolean(queryReader["Suffix"].ToString());
                            currency[count].Decimals = Convert.ToInt16(queryReader["Decimals"].ToString());
                            currency[count].Round = Convert.ToDouble(queryReader["Round"].ToString());
                            currency[count].Divider = Convert.ToBoolean(queryReader["Divider"].ToString());
                            currency[count].StringDivider = queryReader["StringDivider"].ToString();
                            currency[count].UseInternational = Convert.ToBoolean(queryReader["UseInternational"].ToString());
                            currency[count].UseAbbreviation = Convert.ToBoolean(queryReader["UseAbbreviation"].ToString());
                            currency[count].Ignore = Convert.ToDouble(queryReader["Ignore"].ToString());
                            currency[count].Redebit = Convert.ToDouble(queryReader["Redebit"].ToString());
                            currency[count].RoundUp = Convert.ToBoolean(queryReader["RoundUp"].ToString());
                            currency[count].RoundDown = Convert.ToBoolean(queryReader["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the Default property, which
                            // is the one name that differs from its column.
                            currency[count].Default = Convert.ToBoolean(queryReader["DefaultCurrency"].ToString());
                            count++;
                        }
                    }
                }
                catch (SqlException error)
                {
                    // An error during the fill leaves the new array partly filled. Slots before
                    // the failing row hold database values, and the rest keep their defaults.
                    SqlExceptionError(error);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }
        }

        /// <summary>
        /// Loads numbering, price group, reminder and file settings from one active Settings row
        /// into form fields, or sets fixed defaults when no active row exists. Numbering comes in
        /// pairs of minimum and increment for customers, tickets, orders, agreements, fees, bills
        /// and credit bills. The priceGroup array is always rebuilt with exactly five entries, and
        /// the first group always gets a non-blank name. Only SqlException is handled. A blank or
        /// non-numeric value makes Convert throw out of the method after the finally closes the
        /// connection, with the fields assigned before that column already changed.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader queryReader = null;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            //Settings..
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string sqlstatement = "";
                // TOP 1 has no ORDER BY, so if several Settings rows are active, the server
                // decides which one is used.
                sqlstatement =
                    "SELECT TOP 1 " +
                        "CustomerNumberMin," +
                        "CustomerNumberIncrement," +
                        "CustomerNumberGenerate," +
                        "TicketNumberMin," +
                        "TicketNumberIncrement," +
                        "PriceGroupName1," +
                        "PriceGroupName2," +
                        "PriceGroupName3," +
                        "PriceGroupName4," +
                        "PriceGroupName5," +
                        "OrderNumberMin," +
                        "OrderNumberIncrement," +
                        "OrderNumberUseSeparate," +
                        "OrderAgreementNumberMin," +
                        "OrderAgreementNumberIncrement," +
                        "OrderFeeNumberMin," +
                        "OrderFeeNumberIncrement," +
                        "BillNumberMin," +
                        "BillNumberIncrement," +
                        "CreditBillNumberMin," +
                        "CreditBillNumberIncrement," +
                        "BillRemindMax," +
                        "BillRemindFee," +
                        "BillRemindMaxOneFee," +
                        "BillRemindRebill," +
                        "BillRemindUpdate," +
                        "BillRemindUpdateDescription," +
                        "NoteFileOption," +
                        "NoteFileFolder," +
                        "CustomerFileOption," +
                        "CustomerFileFolder " +
                    "FROM Settings " +
                    "WHERE " +
                        "Active = 'True'";
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open(); queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    queryReader.Read();                 
                    // Minimums are parsed as Int64 and increments as Int32, so a start value may
                    // exceed Int32 range but a step may not.
                    minimumCustomerNumber = Convert.ToInt64(queryReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(queryReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(queryReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(queryReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(queryReader["TicketNumberIncrement"].ToString());
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception) { }
                    }
                    // The five fixed slots match the five PriceGroupName columns, with
                    // PriceGroupName1 at index 0 through PriceGroupName5 at index 4.
                    priceGroup = new PriceGroup[5];
                    int count = 0;
                    while (count < priceGroup.Length)
                    {
                        priceGroup[count] = new PriceGroup();
                        count++;
                    }
                    priceGroup[0].Name = queryReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = queryReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = queryReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = queryReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = queryReader["PriceGroupName5"].ToString();
                    // Only the first group gets a fallback: a blank first name becomes "1", while
                    // blank names for groups 2 to 5 stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }
                    minimumOrderNumber = Convert.ToInt64(queryReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(queryReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(queryReader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = Convert.ToInt64(queryReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(queryReader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(queryReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(queryReader["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = Convert.ToInt64(queryReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(queryReader["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(queryReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(queryReader["CreditBillNumberIncrement"].ToString());
                    // The reminder limit and fee are parsed as Int32 and then narrowed to short. A
                    // stored value must therefore fit in short range; a larger one wraps in the
                    // unchecked cast rather than failing.
                    maxBillRemind = (short)(Convert.ToInt32(queryReader["BillRemindMax"].ToString()));
                    feeBillRemind = (short)(Convert.ToInt32(queryReader["BillRemindFee"].ToString()));
                    maxOneBillRemind = Convert.ToBoolean(queryReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(queryReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(queryReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = queryReader["BillRemindUpdateDescription"].ToString();
                    noteFileOption = Convert.ToInt16(queryReader["NoteFileOption"].ToString());
                    noteFileFolder = queryReader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(queryReader["CustomerFileOption"].ToString());
                    customerFileFolder = queryReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // These defaults apply when no active Settings row exists. Every number series
                    // starts at 1 and steps by 1, customer numbers are not generated, orders use
                    // their own series, one reminder is allowed with a fee of 1, and all reminder
                    // flags are off.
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
                        catch (Exception) { }
                    }
                    priceGroup = new PriceGroup[5];
                    int count = 0;
                    while (count < priceGroup.Length)
                    {
                        priceGroup[count] = new PriceGroup();
                        count++;
                    }
                    // This follows the same naming rule as the database branch: group 1 is named
                    // "1" and the other four are blank.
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
                // On a database error the fields keep whatever values they had, either from an
                // earlier load or their type defaults if none ran.
                SqlExceptionError(error);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }
        }

        /// <summary>
        /// Returns the number of rows in table that satisfy conditions, or -1 when the query fails.
        /// The key column is assumed to be named after the table plus ID, and conditions is
        /// inserted as the whole WHERE clause, so it must not be empty. For example, "Bill" with
        /// "Active = 'True'" gives SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active =
        /// 'True'. COUNT over a column skips NULLs, so rows with a NULL key are not counted.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            // The -1 survives only if no row comes back. An aggregate without GROUP BY always
            // returns one row, so -1 in practice comes from the catch after SqlExceptionError has
            // reported the error.
            long count = -1;

            SqlDataReader queryReader = null;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string sqlstatement = "";
                sqlstatement = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open(); queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    queryReader.Read();
                    // The count is parsed as Int32 and then widened to long for the return.
                    count = Convert.ToInt32(queryReader["COUNT"].ToString());
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return -1;
            }
            finally
            {
                databaseConnection.Close();
            }
            return count;
        }

        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************
        //*** Bill *******************************************************************************************************************

        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            // Copies one AgreementPost row, chosen by an extra condition, into a new active
            // AgreementPost on newBillID with a fresh post number. The first query reads the
            // source values as strings; the second inserts them along with the new bill, number,
            // timestamps and current user. Nothing is inserted when no row matches or the read
            // fails, and an insert error is only reported. The void return therefore gives the
            // caller no sign of whether a copy was made.
            SqlDataReader queryReader = null;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            //Copy the agreementPost..        
            string orderAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string length1 = "";
            string billIntervall = "";
            string billIntervallDays = "";
            string description = "";
            string startDate = "";
            string billDate = "";
            // GetNewPostNumber is called before the source lookup, so it runs even when no row
            // matches and nothing is inserted.
            string postNumber = GetNewPostNumber();
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string sqlstatement = "";
                // searchString is appended right after the Active condition with no separator of
                // its own, so it must be empty or begin with " AND ".
                sqlstatement =
                    "SELECT " +
                    "AgreementPost.OrderAgreementID," +
                    "AgreementPost.TemplateAgreementID," +
                    "AgreementPost.Amount," +
                    "AgreementPost.Price," +
                    "AgreementPost.Discount," +
                    "AgreementPost.Length," +
                    "AgreementPost.BillIntervall," +
                    "AgreementPost.BillIntervallDays," +
                    "AgreementPost.Description," +
                    "AgreementPost.StartDate," +
                    "AgreementPost.BillDate," +
                    "AgreementPost.VatPercent," +
                    "AgreementPost.VatText " +
                    "FROM " +
                        "AgreementPost " +
                    "WHERE " +
                        " AgreementPost.Active = 'True'" + searchString;
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open(); queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    // Only the first matching row is read. With several matches the others are
                    // ignored, and with none the method returns before the insert.
                    queryReader.Read();
                    orderAgreementID = queryReader["OrderAgreementID"].ToString();
                    templateAgreementID = queryReader["TemplateAgreementID"].ToString();
                    amount = queryReader["Amount"].ToString();
                    price = queryReader["Price"].ToString();
                    discount = queryReader["Discount"].ToString();
                    vatText = queryReader["VatText"].ToString();
                    vatPercent = queryReader["VatPercent"].ToString();
                    length1 = queryReader["Length"].ToString();
                    billIntervall = queryReader["BillIntervall"].ToString();
                    billIntervallDays = queryReader["BillIntervallDays"].ToString();
                    description = queryReader["Description"].ToString();
                    startDate = queryReader["StartDate"].ToString();
                    // Dates are carried as the reader's ToString text in the current culture and
                    // sent back as string parameters for the insert.
                    billDate = queryReader["BillDate"].ToString();
                }
                else
                {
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
                databaseConnection.Close();
            }

            // One timestamp is used for both DateCreated and DateModified, so the new row starts
            // with equal values.
            DateTime nowDate = DateTime.Now;
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string sqlstatement = "";
                sqlstatement =
                    "INSERT INTO [AgreementPost] (" +
                        "[Active]," +
                        "[BillID]," +
                        "[OrderAgreementID]," +
                        "[TemplateAgreementID]," +
                        "[Number]," +
                        "[Amount]," +
                        "[Price]," +
                        "[Discount]," +
                        "[VatText]," +
                        "[VatPercent]," +
                        "[Length]," +
                        "[BillIntervall]," +
                        "[BillIntervallDays]," +
                        "[Description]," +
                        "[StartDate]," +
                        "[BillDate]," +
                        "[DateCreated]," +
                        "[DateModified]," +
                        "[UserCreated]," +
                        "[UserModified]) VALUES(" +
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
                        "@UserModified" +
                    ")";
                // BillID comes from the caller. Every other business column is the source row's
                // value, so the copy differs from the original only in BillID, Number, the audit
                // columns and being forced active.
                databaseCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                databaseCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                databaseCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                databaseCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Numbers were read as culture-formatted strings. Replacing the comma with a point
                // turns a value such as "12,5" into "12.5" before it goes to the numeric column.
                databaseCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@VatText", vatText);
                databaseCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@Length", length1.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@Description", description);
                databaseCommand.Parameters.AddWithValue("@StartDate", startDate);
                databaseCommand.Parameters.AddWithValue("@BillDate", billDate);
                databaseCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(nowDate) ?? "");
                databaseCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(nowDate) ?? "");
                // loggedInUser must be set before this runs. Its UserName is written as both
                // creator and modifier of the new row.
                databaseCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                // The INSERT runs when ExecuteReader is called; no result set is read from it.
                databaseConnection.Open(); queryReader = databaseCommand.ExecuteReader();
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
            }
            finally
            {
                databaseConnection.Close();
            }
        }

        /// <summary>
        /// Does the same two-step copy as CopyAgreementPostToBill for a ServicePost row. It reads
        /// the first active row matching searchString, then inserts it as an active ServicePost on
        /// newBillID with a new post number, timestamps and the current user. Service posts have no
        /// length, billing interval or start date, so besides the order and template links only
        /// amount, price, discount, VAT, description and bill date are carried over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader queryReader = null;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            
            //Copy the servicePost..        
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // As with agreement posts, the new number is fetched before it is known whether a
            // source row exists.
            string postNumber = GetNewPostNumber();
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string sqlstatement = "";
                // searchString follows the Active condition directly, so it must be empty or begin
                // with " AND ".
                sqlstatement =
                    "SELECT " +
                        "ServicePost.OrderServiceID," +
                        "ServicePost.TemplateServiceID," +
                        "ServicePost.Amount," +
                        "ServicePost.Price," +
                        "ServicePost.Discount," +
                        "ServicePost.Description," +
                        "ServicePost.BillDate," +
                        "ServicePost.VatPercent," +
                        "ServicePost.VatText " +
                    "FROM " +
                        "ServicePost " +
                    "WHERE " +
                        " ServicePost.Active = 'True'" + searchString;
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open(); queryReader = databaseCommand.ExecuteReader();
                if (queryReader.HasRows)
                {
                    // Only the first matching row is copied; with no match the method returns
                    // before any insert.
                    queryReader.Read();
                    orderServiceID = queryReader["OrderServiceID"].ToString();
                    templateServiceID = queryReader["TemplateServiceID"].ToString();
                    amount = queryReader["Amount"].ToString();
                    price = queryReader["Price"].ToString();
                    discount = queryReader["Discount"].ToString();
                    vatText = queryReader["VatText"].ToString();
                    vatPercent = queryReader["VatPercent"].ToString();
                    description = queryReader["Description"].ToString();
                    billDate = queryReader["BillDate"].ToString();
                }
                else
                {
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
                databaseConnection.Close();
            }

            // A single timestamp again makes DateCreated and DateModified equal on the copy.
            DateTime nowDate = DateTime.Now;
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string sqlstatement = "";
                sqlstatement =
                    "INSERT INTO [ServicePost] (" +
                        "[Active]," +
                        "[BillID]," +
                        "[OrderServiceID]," +
                        "[TemplateServiceID]," +
                        "[Number]," +
                        "[Amount]," +
                        "[Price]," +
                        "[Discount]," +
                        "[VatText]," +
                        "[VatPercent]," +
                        "[Description]," +
                        "[BillDate]," +
                        "[DateCreated]," +
                        "[DateModified]," +
                        "[UserCreated]," +
                        "[UserModified]) VALUES(" +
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
                        "@UserModified" +
                    ")";
                databaseCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                databaseCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                databaseCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                databaseCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // As in the agreement copy, decimal commas from the culture-formatted strings
                // become points before the numeric columns receive them.
                databaseCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@VatText", vatText);
                databaseCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@Description", description);
                databaseCommand.Parameters.AddWithValue("@BillDate", billDate);
                databaseCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(nowDate) ?? "");
                databaseCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(nowDate) ?? "");
                databaseCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                databaseCommand.CommandText = String.Format(sqlstatement, Name);
                databaseConnection.Open(); queryReader = databaseCommand.ExecuteReader();
            }
            catch (SqlException error)
            {
                // An insert error is reported here and the method returns normally, so the caller
                // continues without knowing the copy failed.
                SqlExceptionError(error);
            }
            finally
            {
                databaseConnection.Close();
            }
        }
    }
}
