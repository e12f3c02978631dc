/*
 * Computes totals for a credit bill and keeps the form's cached lookup data in step with the
 * database. It also counts rows and copies agreement and service posts onto a new bill. Every
 * method gets its own connection from ConnectToDatabase(databaseConnection2) and opens and closes
 * it around each query, so one connection object is reused by several sequential try/finally
 * blocks. Results land in form fields (currency, priceGroup, the numbering minimums and
 * increments, the reminder and file settings), which other parts of the form read afterwards. SQL
 * errors go to SqlExceptionError, and the method then returns a neutral value (0, -1 or nothing)
 * instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Management;
using System.Net.Mail;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Management.Instrumentation;
using System.Data.Common;
using Ekonomi;
/**
 * Template of a customer
 **/
namespace Ekonomi
{
	public partial class CustomerTemplate: System.Windows.Forms.Form
	{

        /// <summary>
        /// Sums the active agreement, service and fee posts linked to one credit bill and returns
        /// one of four aggregates chosen by type. The credit bill is picked either by its ID or by
        /// bill number plus optional currency. The three sections run in a fixed order, each adding
        /// to the same accumulators, so a failure in a later section discards the earlier sums and
        /// returns 0.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string  currency)
        {

            // Callers must pass non-null strings, since Trim is called on both; with neither an ID
            // nor a number there is nothing to match and the result is 0 for every type.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            // Per-row net price, reused by all three sections and overwritten on each row.
            double price;
            double total = 0;

            double vat;
            double amount;
            double rows;


            // Despite their names, vat accumulates the gross (net plus VAT) and amount accumulates
            // only the VAT part; total is the net sum and rows counts posts across all three
            // sections.
            vat = 0;
            amount = 0;
            rows = 0;
            SqlDataReader sqlReader = null;
            SqlConnection myConnection = new SqlConnection();
            // The same connection is opened and closed again by each section below, so each query
            // runs on a freshly opened connection after the previous finally has closed it.
            myConnection = ConnectToDatabase(databaseConnection2);

            // The parameter is reused to hold an SQL fragment, so the original currency code is
            // kept in currencyValue for the @Currency parameter. An empty currency adds no filter
            // at all.
            string currencyValue = currency;
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            #region -- Agreement Posts --
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                // Agreement posts carry an interval and interval-days pair besides price, amount
                // and discount; all of these feed CalculateAgreementPrice.
                myString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // A non-empty ID takes priority: the number and currency are then ignored and the
                // join goes straight through CreditAgreementPost.CreditBillID.
                if (creditBillID != "")
                {
                    myString += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    // Matching by number goes through the CreditBill table and also requires the
                    // credit bill itself to be active; the currency fragment, when present, is
                    // appended to the end of the WHERE clause.
                    myString += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }

                // The query text has no format placeholders, so Format returns it unchanged.
                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        short billIntervallDays;
                        DateTime dateTime;

                        billIntervallDays = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());

                        // The agreement row's net price comes entirely from
                        // CalculateAgreementPrice; this method only adds VAT on top of whatever it
                        // returns.
                        price = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()), Convert.ToDouble(sqlReader["Discount"].ToString()), Convert.ToDouble(sqlReader["BillIntervall"].ToString()), Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));

                        total += price;
                        // With VatPercent 25 and price 100, the gross adds (25 + 100) / 100 * 100
                        // = 125 and the VAT part below adds 25 * 100 / 100 = 25.
                        vat += ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100) * price;
                        amount += ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price) / 100);
                        rows += 1;
                    }
                }
            }
            catch (SqlException excSql)
            {
                // Any SQL error aborts the whole calculation with 0, which callers cannot tell
                // apart from a credit bill with no posts.
                SqlExceptionError(excSql);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            #region -- Service Posts --
            // Service posts are added to the same accumulators, so a credit bill's totals always
            // include agreement, service and fee posts together.
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                myString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {
                    myString += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    myString += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }

                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        double price1;
                        // Service net price is unit price times quantity, then reduced by the
                        // discount percentage.
                        price1 = Convert.ToDouble(sqlReader["Price"].ToString()) * Convert.ToDouble(sqlReader["Amount"].ToString());
                        // Example: Price 50, Amount 2 and Discount 10 give 100 before discount and
                        // (100 - 10) / 100 * 100 = 90 net.
                        price = ((100 - Convert.ToDouble(sqlReader["Discount"].ToString())) / 100) * price1;

                        total = total + price;
                        vat = vat + (((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100) * price);
                        amount = amount + ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price) / 100);
                        rows = rows + 1;
                    }
                }
            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            #region -- Fee Posts --
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                // Fee posts have no quantity or discount, so their stored Price is taken as the
                // net price directly.
                myString = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    myString += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    myString += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }

                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        price = Convert.ToDouble(sqlReader["Price"].ToString());
                        total = total + price;
                        vat = vat + (((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100) * price);
                        amount = amount + ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price) / 100);
                        rows = rows + 1;
                    }
                }
            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            // Selects the result: 1 is the VAT part, 2 the net total, 3 the gross total and 4 the
            // number of posts. Any other value yields 0.
            if (type == 1) { return amount; }
            else if (type == 2) { return total; }
            else if (type == 3) { return vat; }
            else if (type == 4) { return rows; }

            return 0;
        }

        /// <summary>
        /// Same calculation with no currency filter, since an empty currency adds nothing to the
        /// WHERE clause.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }


        /// <summary>
        /// Refreshes the form's currency array from the active Currency rows. It first counts the
        /// rows, sizes the array to that count, then fills it in reader order.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader sqlReader = null;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // When currencies are already loaded, the reload happens only if some Currency row was
            // modified in the last eight hours; the first load always proceeds.
            if (currency != null && currency.Length > 0)
            {
                //Check that there has been no changes to the currencies on the server, if there is
                //no reason to update the locally stored currencies then exit sub
                try
                {
                    SqlCommand myCommand5 = new SqlCommand();
                    myCommand5.Connection = myConnection;
                    myCommand5.CommandType = CommandType.Text;

                    string myString5 = "";
                    // The window is measured from the local clock, and the date is written into
                    // the SQL as text produced by ConvertToSqlDateTime.
                    DateTime check = DateTime.Now.AddHours(-8);

                    myString5 = "SELECT TOP 1  CurrencyID FROM Currency WHERE " +
                        " DateModified > '" + ConvertToSqlDateTime(check) + "' ";

                    myCommand5.CommandText = string.Format(myString5, this.Name);
                    myConnection.Open();

                    //Execute the DataReader and get the results.
                    sqlReader = myCommand5.ExecuteReader();

                    // Finding one recently modified row is enough to trigger a full reload; no row
                    // means the cached array is kept and the method returns.
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                    }
                    else
                    {
                        // This early return and the finally below both close the connection;
                        // closing an already closed SqlConnection has no further effect.
                        myConnection.Close();
                        return;
                    }
                }
                catch (SqlException excSql)
                {
                    SqlExceptionError(excSql);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }

            // The count decides the array size; if the count query fails, the method returns
            // before the existing array is replaced.
            int counter = 0;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                myString = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // COUNT always returns one row, so counter is the number of active currencies,
                    // possibly 0.
                    counter = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
                else
                {
                    counter = 0;
                }
            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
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
            catch (Exception)
            {}

            // Every slot is pre-filled with a new Currencies object, so slots left unfilled by the
            // read below still hold default objects rather than null.
            currency = new Currencies[counter];
            for (int i = 0; i < currency.Length; i++)
            {
                currency[i] = new Currencies();
            }
            // With zero active currencies the array stays empty and no second query is run.
            if (currency.Length != 0)
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string myString = "";

                    // Filters on the same Active condition as the count, so the two normally
                    // agree; the fill loop stops at the array length in case more rows appeared in
                    // between.
                    myString = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE " +
                        " Active = 'True'";

                    myCommand.CommandText = string.Format(myString, this.Name);
                    myConnection.Open();
                    //Execute the DataReader and get the results.
                    sqlReader = myCommand.ExecuteReader();

                    int index = 0;
                    if (sqlReader.HasRows)
                    {
                        while (sqlReader.Read() && index < currency.Length)
                        {
                            currency[index].International = sqlReader["International"].ToString();
                            currency[index].Name = sqlReader["Name"].ToString();
                            currency[index].Abbreviation = sqlReader["Abbreviation"].ToString();
                            currency[index].Suffix = Convert.ToBoolean(sqlReader["Suffix"].ToString());
                            currency[index].Decimals = Convert.ToInt16(sqlReader["Decimals"].ToString());
                            currency[index].Round = Convert.ToDouble(sqlReader["Round"].ToString());
                            currency[index].Divider = Convert.ToBoolean(sqlReader["Divider"].ToString());
                            currency[index].StringDivider = sqlReader["StringDivider"].ToString();
                            currency[index].UseInternational = Convert.ToBoolean(sqlReader["UseInternational"].ToString());
                            currency[index].UseAbbreviation = Convert.ToBoolean(sqlReader["UseAbbreviation"].ToString());
                            currency[index].Ignore = Convert.ToDouble(sqlReader["Ignore"].ToString());
                            currency[index].Redebit = Convert.ToDouble(sqlReader["Redebit"].ToString());
                            currency[index].RoundUp = Convert.ToBoolean(sqlReader["RoundUp"].ToString());
                            currency[index].RoundDown = Convert.ToBoolean(sqlReader["RoundDown"].ToString());
                            currency[index].Default = Convert.ToBoolean(sqlReader["DefaultCurrency"].ToString());
                            index = index + 1;
                        }
                    }
                }
                catch (SqlException excSql)
                {
                    // An error here leaves the freshly allocated array partly filled, with the
                    // remaining slots at their defaults.
                    SqlExceptionError(excSql);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Loads the numbering, price group, reminder and file settings from one active Settings
        /// row into form fields. When no active row exists, built-in defaults are used instead.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            #region -- Load database settings --
            SqlDataReader sqlReader = null;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                // Takes a single active row with TOP 1; if several rows are active, only one of
                // them is used.
                myString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    sqlReader.Read();

                    minimumCustomerNumber = Convert.ToInt64(sqlReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(sqlReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(sqlReader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(sqlReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(sqlReader["TicketNumberIncrement"].ToString());

                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {}
                    }
                    // The price-group array is always rebuilt with exactly five entries, matching
                    // the five name columns read below.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

                    priceGroup[0].Name = sqlReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = sqlReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = sqlReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = sqlReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = sqlReader["PriceGroupName5"].ToString();


                    // The first price group must have a name, so a blank one falls back to "1",
                    // the same value the no-settings branch uses.
                    if (priceGroup[0].Name.Trim() == "") { priceGroup[0].Name = "1"; }

                    minimumOrderNumber = Convert.ToInt64(sqlReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(sqlReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(sqlReader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(sqlReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(sqlReader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(sqlReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(sqlReader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(sqlReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(sqlReader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(sqlReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(sqlReader["CreditBillNumberIncrement"].ToString());

                    // The reminder values are read as Int32 and then cast to short, so only values
                    // within the short range keep their value.
                    maxBillRemind = (short)Convert.ToInt32(sqlReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(sqlReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(sqlReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(sqlReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(sqlReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The stored description always replaces whatever was held before.
                    strUpdateFeeDescription = sqlReader["BillRemindUpdateDescription"].ToString();

                    // The file options are numeric codes stored as Int16; their meaning is decided
                    // elsewhere, and the folder strings are kept as read.
                    noteFileOption = Convert.ToInt16(sqlReader["NoteFileOption"].ToString());
                    noteFileFolder = sqlReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(sqlReader["CustomerFileOption"].ToString());
                    customerFileFolder = sqlReader["CustomerFileFolder"].ToString();
                }
                else
                {

                    // Defaults when no active Settings row exists: every number series starts at 1
                    // and steps by 1, and automatic customer numbering is off.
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
                        {}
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
                    // In the defaults, separate order numbering is on, unlike the other flags,
                    // which are all false.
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
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
        }

        #region -- Count rows in table --
        /// <summary>
        /// Counts rows in a table that meet an SQL condition and returns -1 if the query fails.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand myCommand = new SqlCommand();
            SqlDataReader sqlReader = null;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            string myString = "";
            // -1 marks failure and stays the result unless a count is read.
            long rows = -1;

            try
            {
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                myString = "";


                // The counted column is built from the table name by the naming convention table
                // plus "ID", for example Bill.BillID for table "Bill". The conditions text is
                // pasted in as SQL, so it must be a complete predicate; an empty string leaves a
                // bare WHERE, which fails and yields -1.
                myString = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;


                // Format runs over the assembled text, conditions included, so literal braces in
                // the conditions would be read as format items.
                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // The count is read through Int32 and widened to the long return value.
                    rows = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }
            return rows;
        }
        #endregion

        /// <summary>
        /// Copies the first active agreement post matching searchString onto the bill newBillID as
        /// a new active post with a fresh post number. It reads the source row into strings first,
        /// closes the connection, then inserts in a second step on the reopened connection.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader sqlReader = null;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            string orderAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string theDouble = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string length = "";
            string billIntervall = "";
            string billIntervallDays = "";
            string postDescription = "";
            string startDate = "";
            string date = "";

            // A new post number is requested before the source is read, so one is taken even when
            // no matching post is found.
            string number = GetNewPostNumber();

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                // searchString is appended right after the Active condition, so it must begin with
                // its own connector such as " AND ..." and is used as raw SQL text.
                myString = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                // Only the first matching row is read; no match ends the method without inserting
                // anything.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();

                    orderAgreementID = sqlReader["OrderAgreementID"].ToString();
                    templateAgreementID = sqlReader["TemplateAgreementID"].ToString();
                    amount = sqlReader["Amount"].ToString();
                    theDouble = sqlReader["Price"].ToString();
                    discount = sqlReader["Discount"].ToString();
                    vatText = sqlReader["VatText"].ToString();
                    vatPercent = sqlReader["VatPercent"].ToString();
                    length = sqlReader["Length"].ToString();
                    billIntervall = sqlReader["BillIntervall"].ToString();
                    billIntervallDays = sqlReader["BillIntervallDays"].ToString();
                    postDescription = sqlReader["Description"].ToString();
                    startDate = sqlReader["StartDate"].ToString();
                    date = sqlReader["BillDate"].ToString();
                }
                else
                {
                    // Returning inside the try still runs the finally, so the connection is closed
                    // on this path too.
                    return;
                }
            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // One timestamp serves both DateCreated and DateModified, so the new post shows
            // identical creation and modification times.
            DateTime now = DateTime.Now;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                // The new row takes the order and template links, values and dates of the source,
                // but gets the new BillID, the new post number and the current user as creator and
                // modifier.
                myString = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, '" + ConvertToSqlDateTime(now) + "', '" + ConvertToSqlDateTime(now) + "', @UserName, @UserName)";

                // A null bill ID or number is sent as an empty string, not as a database NULL.
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                myCommand.Parameters.AddWithValue("@Number", number ?? "");
                // Values were read with the reader's culture-formatted ToString, so a decimal
                // comma is swapped for a point before the string is sent as a parameter, for
                // example "12,5" becomes "12.5".
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", theDouble.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", postDescription);
                // Dates are passed back exactly as the reader's string form produced them, without
                // reformatting.
                myCommand.Parameters.AddWithValue("@StartDate", startDate);
                myCommand.Parameters.AddWithValue("@BillDate", date);
                myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                // The insert runs through ExecuteReader, and its result is not used; success is
                // shown only by the absence of an SqlException.
                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Does the same as the agreement copy for service posts: it copies the first active
        /// matching service post onto newBillID with a new post number and the current user.
        /// Service posts have no length, interval or start date, so fewer columns are carried over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader sqlReader = null;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string theDouble = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string postDescription = "";
            string date = "";
            string number;

            // As with agreement posts, the number is reserved before knowing whether a source row
            // exists.
            number = GetNewPostNumber();


            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                // searchString must supply its own leading " AND" because it is appended directly
                // after the Active condition.
                myString = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    sqlReader.Read();

                    orderServiceID = sqlReader["OrderServiceID"].ToString();
                    templateServiceID = sqlReader["TemplateServiceID"].ToString();
                    amount = sqlReader["Amount"].ToString();
                    theDouble = sqlReader["Price"].ToString();
                    discount = sqlReader["Discount"].ToString();
                    vatText = sqlReader["VatText"].ToString();
                    vatPercent = sqlReader["VatPercent"].ToString();
                    postDescription = sqlReader["Description"].ToString();
                    date = sqlReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            DateTime now = DateTime.Now;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string myString = "";

                // Both timestamps are taken from the same now value, and the user name fills
                // UserCreated and UserModified alike.
                myString = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, '" + ConvertToSqlDateTime(now) + "', '" + ConvertToSqlDateTime(now) + "', @UserName, @UserName)";

                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                myCommand.Parameters.AddWithValue("@Number", number ?? "");
                // Decimal commas from culture formatting become points so the numeric columns
                // receive point-separated text.
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", theDouble.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", postDescription);
                myCommand.Parameters.AddWithValue("@BillDate", date);
                myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                myCommand.CommandText = string.Format(myString, this.Name);
                myConnection.Open();
                //Execute the DataReader and get the results.
                sqlReader = myCommand.ExecuteReader();

            }
            catch (SqlException excSql)
            {
                SqlExceptionError(excSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }

    }
}
