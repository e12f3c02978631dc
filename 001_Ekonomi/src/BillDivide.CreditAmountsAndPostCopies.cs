/*
 * Sums the posts tied to a credit bill, reloads the currency array, reads the Settings row into
 * number ranges and options, counts rows in any table, and copies one agreement or service post
 * onto another bill. Every method takes its connection from
 * ConnectToDatabase(databaseConnection2), opens and closes it around each single query, and reuses
 * the same connection object for the next query. SQL errors go to SqlExceptionError and end the
 * method early with a default result instead of being rethrown. Agreement posts are priced through
 * CalculateAgreementPrice, while service and fee posts are priced inline here.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class BillDivide : System.Windows.Forms.Form
    {
        // METHODS

        // Get amount that the creditbill applies to (type - 1 = vat amount, 2 = without vat, 3 = with vat, 4 = number of rows)
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Returns 0 without touching the database when both ID and number are blank. Otherwise
            // agreement, service and fee posts are summed in three separate queries. A non-empty
            // creditBillID selects by ID and ignores number and currency; otherwise the credit
            // bills with that bill number are used.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0.0;
            }
            else
            {
                double amount;

                // Connect to database
                SqlDataReader myReader;
                SqlConnection myConnection = new SqlConnection();
                myConnection = ConnectToDatabase(databaseConnection2);

                // Net sum, gross sum, VAT sum and row count all accumulate across the three post
                // kinds; type decides at the end which of them is returned.
                double totalAmount = 0.0;
                double vatAmountSum = 0.0;
                double totalAmountSum = 0.0;
                double totalRows = 0;

                // The caller's currency code is kept here because the currency parameter is
                // overwritten with a SQL fragment just below, and @currency still needs the
                // original code.
                string currencyValue = currency;

                // An empty currency adds no condition, so every credit bill with the number counts
                // in any currency; a code turns into a condition that only the number branch
                // appends.
                if (currency != "")
                {
                    currency = " AND CreditBill.Currency = @currency";
                }

                try
                {
                    SqlCommand cmdAgreementPost = new SqlCommand();
                    cmdAgreementPost.Connection = myConnection;
                    cmdAgreementPost.CommandType = CommandType.Text;

                    string searchAgreementPost = "";

                    searchAgreementPost = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                    if (creditBillID != "")
                    {
                        // By ID, an agreement post counts when both it and its credit link row are
                        // active; the CreditBill row itself is not checked in this branch.
                        searchAgreementPost += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                    }
                    else
                    {
                        // By number, the credit bill must also be active, and the currency
                        // condition, when set, is added only here.
                        searchAgreementPost += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    }

                    cmdAgreementPost.CommandText = string.Format(searchAgreementPost, this.Name);
                    // All three parameters are bound on every query; each text refers only to
                    // those its branch uses.
                    cmdAgreementPost.Parameters.AddWithValue("@creditBillID", creditBillID);
                    cmdAgreementPost.Parameters.AddWithValue("@number", number);
                    cmdAgreementPost.Parameters.AddWithValue("@currency", currencyValue ?? "");

                    myConnection.Open();
                    myReader = cmdAgreementPost.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            short intervallLength = 0;
                            DateTime startDate;
                            DateTime billDate;
                            intervallLength = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                            // Each agreement post's net value comes from CalculateAgreementPrice,
                            // given price, amount, discount, billing interval and interval days in
                            // that order.
                            amount = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                            totalAmount += amount;
                            // VAT is a percentage of net: net 200 at VatPercent 25 adds (25 + 100)
                            // / 100 * 200 = 250 to the gross sum and 25 * 200 / 100 = 50 to the
                            // VAT sum, so gross always equals net plus VAT.
                            totalAmountSum = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * amount + totalAmountSum;
                            vatAmountSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100 + vatAmountSum;
                            totalRows += 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // A SQL error in any of the three queries ends the method with 0 whatever the
                    // type, the same value a credit with no posts gives; the finally block still
                    // closes the connection.
                    SqlExceptionError(ex); return 0.0;
                }
                finally
                {
                    // Closing here lets the next query open the same connection object again; the
                    // reader is never closed on its own.
                    myConnection.Close();
                }

                try
                {
                    SqlCommand cmdServicePost = new SqlCommand();
                    cmdServicePost.Connection = myConnection;
                    cmdServicePost.CommandType = CommandType.Text;

                    string searchServicePost = "";

                    searchServicePost = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                    if (creditBillID != "")
                    {
                        searchServicePost += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                    }
                    else
                    {
                        searchServicePost += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    }

                    cmdServicePost.CommandText = string.Format(searchServicePost, this.Name);
                    cmdServicePost.Parameters.AddWithValue("@creditBillID", creditBillID);
                    cmdServicePost.Parameters.AddWithValue("@number", number);
                    cmdServicePost.Parameters.AddWithValue("@currency", currencyValue ?? "");

                    myConnection.Open();
                    myReader = cmdServicePost.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // Service posts are priced inline: price times amount, then reduced by
                            // the discount percentage. For price 50, amount 4 and discount 10 this
                            // is 200 and then (100 - 10) / 100 * 200 = 180.
                            double totalServicePostAmount = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());

                            amount = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100 * totalServicePostAmount;

                            totalAmount += amount;
                            totalAmountSum = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * amount + totalAmountSum;
                            vatAmountSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100 + vatAmountSum;

                            totalRows += 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex); return 0.0;
                }
                finally
                {
                    myConnection.Close();
                }

                try
                {
                    SqlCommand cmdFeePost = new SqlCommand();
                    cmdFeePost.Connection = myConnection;
                    cmdFeePost.CommandType = CommandType.Text;

                    string searchFeePost = "";

                    searchFeePost = "SELECT FeePost.Price,FeePost.VatPercent";

                    if (creditBillID != "")
                    {
                        searchFeePost += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                    }
                    else
                    {
                        searchFeePost += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    }

                    cmdFeePost.CommandText = string.Format(searchFeePost, this.Name);
                    cmdFeePost.Parameters.AddWithValue("@creditBillID", creditBillID);
                    cmdFeePost.Parameters.AddWithValue("@number", number);
                    cmdFeePost.Parameters.AddWithValue("@currency", currencyValue ?? "");

                    myConnection.Open();
                    myReader = cmdFeePost.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // A fee post counts its price as the net amount, with no quantity or
                            // discount; VAT is added the same way as for the other kinds.
                            amount = Convert.ToDouble(myReader["Price"].ToString());
                            totalAmount += amount;
                            totalAmountSum = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * amount + totalAmountSum;
                            vatAmountSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100 + vatAmountSum;

                            // Rows of all three kinds go into one count, so type 4 gives the
                            // number of credited posts of every kind together.
                            totalRows += 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex); return 0.0;
                }
                finally
                {
                    myConnection.Close();
                }

                // Types 1 to 4 pick VAT, net, gross or row count; any other type returns 0, but
                // only after all three queries have run.
                if (type == 1)
                {
                    return vatAmountSum;
                }
                else if (type == 2)
                {
                    return totalAmount;
                }
                else if (type == 3)
                {
                    return totalAmountSum;
                }
                else if (type == 4)
                {
                    return totalRows;
                }
                else
                {
                    return 0.0;
                }
            }
        }

        // Get amount that the creditbill applies to in any currency (type - 1 = vat amount, 2 = without vat, 3 = with vat, 4 = number of rows)
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // Passing an empty currency leaves out the currency condition, so posts in every
            // currency are summed.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        // Delete all currencies in memory and load currencies from database
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            int i;

            myConnection = ConnectToDatabase(databaseConnection2);

            // The change check runs only when currencies are already loaded; a null or empty array
            // always leads to a full reload.
            if (currency != null)
            {
                if (currency.Length > 0)
                {
                    try
                    {
                        SqlCommand cmdChanged = new SqlCommand();
                        cmdChanged.Connection = myConnection;
                        cmdChanged.CommandType = CommandType.Text;

                        string searchChanged = "";

                        // Looks for any currency row, active or not, whose DateModified lies
                        // within the last eight hours; only whether such a row exists matters, not
                        // its ID.
                        searchChanged = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";

                        cmdChanged.CommandText = string.Format(searchChanged, this.Name);

                        myConnection.Open();
                        myReader = cmdChanged.ExecuteReader();


                        if (myReader.HasRows)
                        {
                            myReader.Read();
                        }
                        else
                        {
                            // No recent change keeps the loaded array as it is and skips the
                            // reload.
                            myConnection.Close();
                            return;
                        }
                    }
                    catch (SqlException ex)
                    {
                        // On a SQL error the method stops and the current array is left unchanged.
                        SqlExceptionError(ex); return;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                }
            }

            int currencyCount = 0;
            try
            {
                SqlCommand cmdCount = new SqlCommand();
                cmdCount.Connection = myConnection;
                cmdCount.CommandType = CommandType.Text;

                string searchCount = "";

                // The number of active currencies sets the array size before the rows themselves
                // are read.
                searchCount = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                cmdCount.CommandText = string.Format(searchCount, this.Name);

                myConnection.Open();
                myReader = cmdCount.ExecuteReader();


                if (myReader.HasRows)
                {
                    myReader.Read();
                    currencyCount = Convert.ToInt32(myReader["COUNT"].ToString());
                }
                else
                {
                    // With no row the size falls to 0, which leads to an empty array below.
                    currencyCount = 0;
                }
            }
            catch (SqlException ex)
            {
                // A failed count also leaves the existing array in place, since the array is only
                // replaced after this point.
                SqlExceptionError(ex); return;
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
            {
            }

            // The old array is replaced here; a count of 0 gives an empty array, and the load
            // below is skipped.
            currency = new Currencies[currencyCount];

            // Initialize currencies
            i = 0;

            // The length check is needed because a do-while runs its body at least once and would
            // index past an empty array.
            if (0 < currency.Length)
            {
                do
                {
                    currency[i] = new Currencies();
                    i++;
                } while (i < currency.Length);
            }

            if (currency.Length > 0)
            {
                try
                {
                    SqlCommand cmdPost = new SqlCommand();
                    cmdPost.Connection = myConnection;
                    cmdPost.CommandType = CommandType.Text;

                    string searchPost = "";

                    // Reads the same active rows that were counted, in whatever order the server
                    // returns them, since the query has no ORDER BY.
                    searchPost = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    cmdPost.CommandText = string.Format(searchPost, this.Name);

                    myConnection.Open();
                    myReader = cmdPost.ExecuteReader();

                    i = 0;
                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // If active rows were added between the count and this read, the extra
                            // ones are dropped; if rows went away, the remaining entries keep a
                            // fresh Currencies instance with no values read into it.
                            if (i < currency.Length)
                            {
                                currency[i].International = myReader["International"].ToString();
                                currency[i].Name = myReader["Name"].ToString();
                                currency[i].Abbreviation = myReader["Abbreviation"].ToString();
                                // Bit and numeric columns are converted from their string form;
                                // only SqlException is caught, so a value that cannot be
                                // converted, such as the empty string from a NULL column, throws
                                // out of the method.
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
                                currency[i].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());
                                i++;
                            }
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex); return;
                }
                finally
                {
                    myConnection.Close();
                }
            }
        }

        // Import settings from database
        private void LoadDatabaseSettings()
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            int i;

            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmdPost2 = new SqlCommand();
                cmdPost2.Connection = myConnection;
                cmdPost2.CommandType = CommandType.Text;

                string searchPost = "";

                // Only the first active Settings row is used; with several active rows, which one
                // comes first is up to the server since there is no ORDER BY.
                searchPost = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                cmdPost2.CommandText = string.Format(searchPost, this.Name);

                myConnection.Open();
                myReader = cmdPost2.ExecuteReader();

                // With a row, every number range, price group name, reminder option and file
                // option is taken from it; without one, all minimums and increments are 1 and the
                // options get fixed defaults.
                if (myReader.HasRows)
                {
                    myReader.Read();

                    // Customer
                    minimumCustomerNumber = Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());

                    // Ticket number
                    minimumTicketNumber = Convert.ToInt64(myReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());

                    // Pricegroup

                    try
                    {
                        priceGroup = null;
                    }
                    catch (Exception)
                    {
                    }


                    // There are always exactly five price groups, filled from PriceGroupName1 to
                    // PriceGroupName5 in order.
                    priceGroup = new PriceGroup[5];

                    // Initialize price groups
                    i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i++;
                    }

                    priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = myReader["PriceGroupName5"].ToString();

                    // A blank first name becomes "1", so the first price group always has a name;
                    // the other four may stay blank.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    // Order number
                    minimumOrderNumber = Convert.ToInt64(myReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(myReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(myReader["OrderNumberUseSeparate"].ToString());

                    // Agreement number
                    minimumAgreementNumber = Convert.ToInt64(myReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(myReader["OrderAgreementNumberIncrement"].ToString());

                    // Fee number
                    minimumFeeNumber = Convert.ToInt64(myReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(myReader["OrderFeeNumberIncrement"].ToString());

                    // Bill number
                    minimumBillNumber = Convert.ToInt64(myReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(myReader["BillNumberIncrement"].ToString());

                    // Creditbill number
                    minimumCreditBillNumber = Convert.ToInt64(myReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(myReader["CreditBillNumberIncrement"].ToString());

                    // Bill remind
                    maxBillRemind = Convert.ToInt16(myReader["BillRemindMax"].ToString());
                    // Reminder limit and fee are read as short, so a stored value outside that
                    // range throws an OverflowException, which is not caught here.
                    feeBillRemind = Convert.ToInt16(myReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(myReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());

                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The reminder description always comes from the row, even when it is empty.
                    strUpdateFeeDescription = myReader["BillRemindUpdateDescription"].ToString();

                    // Note files
                    noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                    noteFileFolder = myReader["NoteFileFolder"].ToString();

                    // Customer files
                    customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                    customerFileFolder = myReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Customer
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    // Ticket number
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    // Pricegroup

                    try
                    {
                        priceGroup = null;
                    }
                    catch (Exception)
                    {
                    }


                    priceGroup = new PriceGroup[5];

                    // Initialize price groups
                    i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i++;
                    }

                    // The default follows the blank-name rule above: the first group is named "1"
                    // and the rest are blank.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    // Order number
                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // Without a Settings row, order numbers are kept separate by default, while
                    // customer numbers are not generated.
                    separateOrderNumber = true;

                    // Agreement number
                    minimumAgreementNumber = 1;
                    increamentAgreementNumber = 1;

                    // Fee number
                    minimumFeeNumber = 1;
                    increamentFeeNumber = 1;

                    // Bill number
                    minimumBillNumber = 1;
                    increamentBillNumber = 1;

                    // Creditbill number
                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;

                    // Bill remind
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
            catch (SqlException ex)
            {
                // A SQL error is reported and the method returns without applying the defaults
                // from the other branch.
                SqlExceptionError(ex); return;
            }
            finally
            {
                myConnection.Close();
            }
        }

        // Count the rows in a table that match the conditions
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand myCommand;
            SqlDataReader myReader;
            SqlConnection myConnection;
            string search;
            // -1 is returned both on a SQL error and when the count query yields no row, so the
            // value alone does not tell these apart.
            long i = -1;

            //Connect to database
            myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                search = "";
                // The table name serves as the table and as the prefix of its key column, so the
                // table needs a column named after it plus ID. For table Bill and conditions
                // Active = 'True' the text is SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill
                // WHERE Active = 'True'. Both arguments go into the text as given, and conditions
                // must not be empty.
                search = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                // string.Format reads braces as format items, so conditions containing { or }
                // throw a FormatException here.
                myCommand.CommandText = string.Format(search, this.Name);

                myConnection.Open();
                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // The count is converted as Int32 before it is stored in the long result.
                    i = Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex); return -1;
            }
            finally
            {
                myConnection.Close();
            }

            return i;
        }

        // Copy Post from order to bill
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            string orderAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string length = "";
            string billIntervall = "";
            string billIntervallDays = "";
            string description = "";
            string startDate = "";
            string billDate = "";

            // Connects to the database
            myConnection = ConnectToDatabase(databaseConnection2);

            // The copy gets a fresh number from GetNewPostNumber instead of keeping the source
            // post's number.
            string postNumber = GetNewPostNumber();

            //Copy from the database
            try
            {
                SqlCommand cmdPost2 = new SqlCommand();
                cmdPost2.Connection = myConnection;
                cmdPost2.CommandType = CommandType.Text;

                string searchPost = "";

                // searchString is appended right after the Active condition, so it must start with
                // its own AND, for example " AND AgreementPost.AgreementPostID = 7"; only the
                // first matching row is read and copied.
                searchPost = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                cmdPost2.CommandText = string.Format(searchPost, this.Name);

                myConnection.Open();
                myReader = cmdPost2.ExecuteReader();

                if (myReader.HasRows)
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
                    // When no active post matches, nothing is inserted.
                    return;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex); return;
            }
            finally
            {
                myConnection.Close();
            }

            // One timestamp serves both DateCreated and DateModified, so the two are equal on the
            // new row.
            DateTime dateTime = DateTime.Now;

            //Send to the database
            try
            {
                SqlCommand cmdPost = new SqlCommand();
                cmdPost.Connection = myConnection;
                cmdPost.CommandType = CommandType.Text;

                string insertPost = "";
                // The new row is active, belongs to newBillID, keeps its order and template
                // agreement links, prices, amounts and dates, and takes the fresh post number.
                insertPost = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                cmdPost.CommandText = string.Format(insertPost, this.Name);
                cmdPost.Parameters.AddWithValue("@billID", newBillID);
                cmdPost.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                cmdPost.Parameters.AddWithValue("@templateAgreementID", templateAgreementID);
                cmdPost.Parameters.AddWithValue("@number", postNumber);
                // ToString of a numeric column writes the current culture's decimal separator;
                // replacing commas with dots turns, for example, 12,5 into 12.5 before it is sent
                // as a string parameter.
                cmdPost.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@price", price.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@vatText", vatText);
                cmdPost.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@length", length.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@billIntervall", billIntervall.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@billIntervallDays", billIntervallDays.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@description", description);
                // Start and bill dates are passed as the text read from the source row, while the
                // created and modified dates go through ConvertToSqlDateTime.
                cmdPost.Parameters.AddWithValue("@startDate", startDate);
                cmdPost.Parameters.AddWithValue("@billDate", billDate);
                cmdPost.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime));
                cmdPost.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTime));
                // The logged-in user is recorded as both creator and modifier of the copy.
                cmdPost.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                cmdPost.Parameters.AddWithValue("@userModified", loggedInUser.UserName);

                myConnection.Open();
                // The INSERT runs through ExecuteReader; closing the connection in the finally
                // block ends that reader.
                SqlDataReader myReader2 = cmdPost.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // A failed insert is reported and the method returns; the source post is never
                // changed either way.
                SqlExceptionError(ex); return;
            }
            finally
            {
                myConnection.Close();
            }
        }

        // Copy Post from order to bill
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";


            // Connects to the database
            myConnection = ConnectToDatabase(databaseConnection2);

            // As with agreement posts, the copy gets a fresh number from GetNewPostNumber.
            string postNumber = GetNewPostNumber();

            //Copy from the database
            try
            {
                SqlCommand cmdPost2 = new SqlCommand();
                cmdPost2.Connection = myConnection;
                cmdPost2.CommandType = CommandType.Text;

                string searchPost = "";

                // Service posts have no length, interval or start date, so only the order and
                // template links, amount, price, discount, VAT and bill date are copied;
                // searchString must again begin with AND, and only the first match is used.
                searchPost = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                cmdPost2.CommandText = string.Format(searchPost, this.Name);

                myConnection.Open();
                myReader = cmdPost2.ExecuteReader();

                if (myReader.HasRows)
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
                    // When no active service post matches, nothing is inserted.
                    return;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex); return;
            }
            finally
            {
                myConnection.Close();
            }

            // Created and modified dates share this one timestamp.
            DateTime dateTime = DateTime.Now;

            //Send to the database
            try
            {
                SqlCommand cmdPost = new SqlCommand();
                cmdPost.Connection = myConnection;
                cmdPost.CommandType = CommandType.Text;

                string insertPost = "";
                // The inserted row is active and attached to newBillID with the fresh post number.
                insertPost = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                cmdPost.CommandText = string.Format(insertPost, this.Name);
                cmdPost.Parameters.AddWithValue("@billID", newBillID);
                cmdPost.Parameters.AddWithValue("@orderServiceID", orderServiceID);
                cmdPost.Parameters.AddWithValue("@templateServiceID", templateServiceID);
                cmdPost.Parameters.AddWithValue("@number", postNumber);
                // Commas become dots as in the agreement copy, so culture-formatted numbers such
                // as 3,75 are sent as 3.75.
                cmdPost.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@price", price.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@vatText", vatText);
                cmdPost.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                cmdPost.Parameters.AddWithValue("@description", description);
                cmdPost.Parameters.AddWithValue("@billDate", billDate);
                cmdPost.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime));
                cmdPost.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTime));
                cmdPost.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                cmdPost.Parameters.AddWithValue("@userModified", loggedInUser.UserName);

                myConnection.Open();
                var myReader2 = cmdPost.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // Errors go to SqlExceptionError and are not rethrown; the method just returns to
                // its caller.
                SqlExceptionError(ex); return;
            }
            finally
            {
                myConnection.Close();
            }
        }
    }
}
