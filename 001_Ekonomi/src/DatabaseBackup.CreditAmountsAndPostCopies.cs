/*
 * Computes credit-bill sums, loads shared settings and the currency list for the form from SQL
 * Server, and copies single agreement or service posts onto another bill. Every method gets a
 * connection from ConnectToDatabase with the form's databaseConnection2 and runs its commands on
 * it one after another. It opens the connection before each command and closes it in a finally
 * block, so the next command can open it again. Results either go back to the caller or into form
 * fields such as currency, priceGroup and the number ranges, which other code of the form reads
 * later. SQL errors go to SqlExceptionError and end the method early with a neutral result such as
 * 0, -1 or unchanged fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.DirectoryServices;

namespace Ekonomi
{
    public partial class DatabaseBackup: Form
    {
        #region Metoder

        #region Beräkna

        #region Hämta kreditfakturasumma

        /// <summary>
        /// Returns the summary based on selection
        /// </summary>
        /// <param name="creditBillID">The creditBillID in database.</param>
        /// <param name="number">The number of the bill.</param>
        /// <param name="type">the type of summary to return. <para>If 1 then VAT</para> <para>If 2 then Without VAT</para><para>If 3 then Total</para></param>
        double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // Passes an empty currency, so a lookup by bill number is not limited to any currency.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Sums three groups of credited posts (agreement, service and fee posts) into four running
        /// totals and returns the one chosen by type. When creditBillID is non-empty, posts are
        /// found through their credit link tables by that ID. Otherwise they are found through
        /// CreditBill by bill number, optionally narrowed to one currency. All three queries share
        /// the same connection and accumulators, so each total spans all groups. A SqlException in
        /// any group returns 0 for every type and discards what earlier groups added.
        /// </summary>
        double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // postSumNoVat gathers net prices, postSum gathers only the VAT part of each price,
            // and vat gathers prices including VAT, whatever the names suggest; type 1 returns
            // postSum and type 3 returns vat.
            double postSumNoVat = 0d;
            double postSum = 0d;
            double vat = 0d;
            double numberOfPosts = 0d, price = 0d;

            // With neither an ID nor a bill number there is nothing to match, so 0 is returned
            // before any connection is made.
            if (creditBillID.Trim() == "" && number.Trim() == "")
                return 0d;

            SqlConnection databaseConnection = new SqlConnection();
            // The connection returned by ConnectToDatabase is the one object used by all three
            // queries below.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // currencyValue keeps the caller's currency code for the @currency parameter, because
            // currency itself is overwritten on the next line with the SQL fragment that refers to
            // that parameter.
            string currencyValue = currency ?? "";
            // Only a non-empty code adds the filter. The fragment is appended only in the
            // bill-number form of each query, so a lookup by creditBillID ignores currency.
            if (currency != "")
                currency = " AND CreditBill.Currency = @currency";

            #region Summera avtalsposter

            // Each post group runs in its own try block, and a failure in any of them ends the
            // whole method.
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";

                // Agreement posts carry their own billing interval columns, which
                // CalculateAgreementPrice receives; service and fee prices are computed inline
                // further down.
                sql = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // Only posts whose own row and credit link row are both active are counted; the
                // bill-number form also requires the credit bill itself to be active.
                if (creditBillID != "")
                    sql += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                else
                    sql += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;

                // The SQL text has no format items, so String.Format returns it unchanged; the
                // values are supplied as parameters instead.
                command.CommandText = String.Format(sql, this.Name);
                // All three parameters are always added, even when the chosen SQL text does not
                // refer to some of them.
                command.Parameters.AddWithValue("@creditBillID", creditBillID);
                command.Parameters.AddWithValue("@number", number ?? "");
                command.Parameters.AddWithValue("@currency", currencyValue);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                // Every column is read through ToString and converted back, so a NULL value
                // becomes an empty string and makes the numeric conversion throw a
                // FormatException, which this method does not catch.
                if (reader.HasRows)
                    while (reader.Read())
                    {
                        short intervallDays = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        // Price, Amount, Discount, BillIntervall and BillIntervallDays go to
                        // CalculateAgreementPrice in that order, and its result is the net price
                        // added to every total.
                        price = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        postSumNoVat += price;
                        // Gross and VAT parts per post: with price 400 and VatPercent 25, vat
                        // grows by (25 + 100) / 100 * 400 = 500 and postSum by 25 * 400 / 100 =
                        // 100, while postSumNoVat grows by 400.
                        vat = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100d) / 100 * price + vat;
                        postSum = (Convert.ToDouble(reader["VatPercent"].ToString()) * price) / 100 + postSum;

                        // numberOfPosts counts rows across all three groups and is returned as a
                        // double for type 4.
                        numberOfPosts += 1;
                    }

                // Closing here and again in finally does no harm, because closing an already
                // closed SqlConnection does nothing. The connection must be closed before the next
                // group opens it, since opening an open connection throws.
                databaseConnection.Close();
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                // Returning 0 makes a failed query look the same as a bill with no posts,
                // whichever type was asked for.
                SqlExceptionError(sqlError);
                return 0d;
            }
            finally
            {
                databaseConnection.Close();
            }

            #endregion

            #region Summera servicearbeten

            // Service posts use the same join pattern through CreditServicePost, matched either by
            // credit bill ID or by bill number and currency.
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";

                sql = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                    sql += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                else
                    sql += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;

                command.CommandText = String.Format(sql, this.Name);
                command.Parameters.AddWithValue("@creditBillID", creditBillID);
                command.Parameters.AddWithValue("@number", number ?? "");
                command.Parameters.AddWithValue("@currency", currencyValue);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows)
                    while (reader.Read())
                    {
                        // Service price is unit price times amount, then reduced by the discount
                        // percentage: price 200, amount 3 and Discount 10 give 600, then (100 -
                        // 10) / 100 * 600 = 540 as the net price.
                        price = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        price = ((100d - Convert.ToDouble(reader["Discount"].ToString())) / 100d) * price;
                        postSumNoVat += price;
                        // With VatPercent 25, that 540 adds 675 to vat and 135 to postSum.
                        vat = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100d) / 100 * price + vat;
                        postSum = (Convert.ToDouble(reader["VatPercent"].ToString()) * price) / 100 + postSum;

                        numberOfPosts += 1;
                    }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return 0d;
            }
            finally
            {
                databaseConnection.Close();
            }

            #endregion

            #region Summera avgiftsposter

            // Fee posts have no amount or discount; each fee's Price is used directly as its net
            // price.
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                    sql += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                else
                    sql += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;

                command.CommandText = String.Format(sql, this.Name);
                command.Parameters.AddWithValue("@creditBillID", creditBillID);
                command.Parameters.AddWithValue("@number", number ?? "");
                command.Parameters.AddWithValue("@currency", currencyValue);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows)
                    while (reader.Read())
                    {
                        price = Convert.ToDouble(reader["Price"].ToString());
                        postSumNoVat += price;
                        vat = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100d) / 100 * price + vat;
                        postSum = (Convert.ToDouble(reader["VatPercent"].ToString()) * price) / 100 + postSum;

                        numberOfPosts += 1;
                    }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return 0d;
            }
            finally
            {
                databaseConnection.Close();
            }
            #endregion

            #region Returnera resultat
            // type 1 gives the VAT amount, 2 the net sum, 3 the sum including VAT and 4 the post
            // count; any other value gives 0.
            if (type == 1)
                return postSum; //moms
            else if (type == 2)
                return postSumNoVat; //ex moms
            else if (type == 3)
                return vat; //in moms
            else if (type == 4)
                return numberOfPosts; //antal poster
            else
                return 0d;
            #endregion

        }
        #endregion

        #endregion

        #region Databas

        #region Hämta

        #region HämtaValutor

        /// <summary>
        /// Refreshes the form-wide currency array from active Currency rows. When currencies are
        /// already loaded, a first query checks whether any Currency row changed in the last eight
        /// hours; if none did, the array is left as it is. A null or empty array is always
        /// reloaded. The reload counts the active rows, allocates that many Currencies objects,
        /// then fills them in the order the server returns the rows.
        /// </summary>
        void UpdateCurrenciesFromDatabase()
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // The freshness test runs only when the array already has entries.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = databaseConnection;
                    command.CommandType = CommandType.Text;
                    string sql = "";
                    // The cutoff is the current local time minus eight hours, formatted by
                    // ConvertToSqlDateTime and embedded as a literal. Active is not tested, so a
                    // change to an inactive row also triggers a reload.
                    sql = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";

                    command.CommandText = String.Format(sql, this.Name);
                    databaseConnection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    // A row means some currency changed recently, so execution falls through to
                    // the reload; no row means the cached array is kept.
                    if (reader.HasRows)
                    {
                        reader.Read();
                    }
                    else
                    {
                        // Returning inside try still runs finally, which closes the connection
                        // again without effect.
                        databaseConnection.Close();
                        return;
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }

            // count2 sizes the new array. If the count query fails, the method returns before the
            // old array is touched, so the previous currencies stay in place.
            int count2 = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";
                // COUNT always yields exactly one row, so after a successful query count2 is the
                // number of active currencies, possibly 0.
                sql = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                command.CommandText = String.Format(sql, this.Name);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    count2 = Convert.ToInt32(reader["COUNT"].ToString());
                }
                else
                    count2 = 0;
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            try
            {
                currency = null;
            }
            catch { }

            // From here the old array is replaced. Three active currencies give an array of three
            // blank Currencies objects at indexes 0 to 2; zero currencies give an empty array and
            // no further query runs.
            currency = new Currencies[count2];
            int i = 0;
            if (currency.Length > 0)
                do
                {
                    currency[i] = new Currencies();
                    i += 1;
                } while (i < currency.Length);

            // If this query fails, the array keeps its blank entries, because it was already
            // replaced above.
            if (currency.Length != 0)
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = databaseConnection;
                    command.CommandType = CommandType.Text;
                    string sql = "";
                    sql = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    command.CommandText = String.Format(sql, this.Name);
                    databaseConnection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    int i2 = 0;
                    // The i2 bound stops filling when more rows arrive than were counted, and if
                    // fewer arrive the remaining entries stay blank; both can happen if Currency
                    // rows change between the count and this query.
                    if (reader.HasRows)
                        while (reader.Read() && i2 < currency.Length)
                        {
                            // Text columns are copied as read. The boolean and numeric columns go
                            // through ToString and Convert, so bit columns must read as True or
                            // False and none of the converted columns may be NULL.
                            currency[i2].International = reader["International"].ToString();
                            currency[i2].Name = reader["Name"].ToString();
                            currency[i2].Abbreviation = reader["Abbreviation"].ToString();
                            currency[i2].Suffix = Convert.ToBoolean(reader["Suffix"].ToString());
                            currency[i2].Decimals = Convert.ToInt16(reader["Decimals"].ToString());
                            currency[i2].Round = Convert.ToDouble(reader["Round"].ToString());
                            currency[i2].Divider = Convert.ToBoolean(reader["Divider"].ToString());
                            currency[i2].StringDivider = reader["StringDivider"].ToString();
                            currency[i2].UseInternational = Convert.ToBoolean(reader["UseInternational"].ToString());
                            currency[i2].UseAbbreviation = Convert.ToBoolean(reader["UseAbbreviation"].ToString());
                            currency[i2].Ignore = Convert.ToDouble(reader["Ignore"].ToString());
                            currency[i2].Redebit = Convert.ToDouble(reader["Redebit"].ToString());
                            currency[i2].RoundUp = Convert.ToBoolean(reader["RoundUp"].ToString());
                            currency[i2].RoundDown = Convert.ToBoolean(reader["RoundDown"].ToString());
                            // The DefaultCurrency column fills the Default property.
                            currency[i2].Default = Convert.ToBoolean(reader["DefaultCurrency"].ToString());
                            i2 += 1;
                        }
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }
        }
        #endregion 

        #region Ladda databasinställningar
        /// <summary>
        /// Loads number ranges, price group names, reminder options and file options from the first
        /// active Settings row into form fields. When no active row exists, built-in defaults are
        /// used, with every minimum and increment set to 1. On a SqlException the fields are not
        /// reset.
        /// </summary>
        void LoadDatabaseSettings()
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";
                // TOP 1 without ORDER BY means that, with several active Settings rows, whichever
                // row the server returns first is used.
                sql = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                command.CommandText = String.Format(sql, this.Name);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();

                    // Minimums are converted as Int64 and increments as Int32; a NULL in any
                    // converted column throws a FormatException that is not caught here.
                    minimumCustomerNumber = Convert.ToInt64(reader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(reader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(reader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(reader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(reader["TicketNumberIncrement"].ToString());

                    #region Prisgrupper
                    if (priceGroup != null)
                        try
                        {
                            priceGroup = null;
                        }
                        catch { }

                    // The price group array is always rebuilt with exactly five entries, one per
                    // PriceGroupName column, replacing any earlier array.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                        priceGroup[i] = new PriceGroup();

                    priceGroup[0].Name = reader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = reader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = reader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = reader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = reader["PriceGroupName5"].ToString();

                    // The first price group must have a name, so a blank one becomes "1"; the
                    // other four may stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                        priceGroup[0].Name = "1";
                    #endregion

                    minimumOrderNumber = Convert.ToInt64(reader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(reader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(reader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(reader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(reader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(reader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(reader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(reader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(reader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(reader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(reader["CreditBillNumberIncrement"].ToString());

                    // The reminder count and fee are converted as Int32 and then narrowed to
                    // short.
                    maxBillRemind = (short)Convert.ToInt32(reader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(reader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(reader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(reader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(reader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null) strUpdateFeeDescription = "";
                    // A NULL description reads as an empty string, since ToString of DBNull gives
                    // one.
                    strUpdateFeeDescription = reader["BillRemindUpdateDescription"].ToString();

                    // Note and customer file options are set only from a Settings row; the default
                    // branch below leaves them and their folders as they were.
                    noteFileOption = Convert.ToInt16(reader["NoteFileOption"].ToString());
                    noteFileFolder = reader["NoteFileFolder"].ToString();
                    
                    customerFileOption = Convert.ToInt16(reader["CustomerFileOption"].ToString());
                    customerFileFolder = reader["CustomerFileFolder"].ToString();

                }
                else
                {
                    // Defaults when no active Settings row exists: ranges start at 1 and step by
                    // 1, customer numbers are not generated, and order numbers use a separate
                    // series.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    if (priceGroup != null)
                        try
                        {
                            priceGroup = null;
                        }
                        catch { }

                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                        priceGroup[i] = new PriceGroup();

                    // Same five-slot shape as above with only the first group named, so both
                    // branches leave a named first group.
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

                    maxBillRemind = (short)1;
                    feeBillRemind = (short)1;
                    maxOneBillRemind = false;
                    boolRebillRees = false;
                    boolUpdateFeeDescription = false;
                    if (strUpdateFeeDescription == null) strUpdateFeeDescription = "";
                    strUpdateFeeDescription = "";
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                // Reports the error and leaves the remaining fields as they are; conversion errors
                // are not caught here and propagate to the caller.
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }
        }
        #endregion

        #region Övrigt

        ///<param name="table">tabellen som ska söka.</param>
        ///<param name="conditions">Villkoren i SQL som ska användas.</param>
        Int64 CountRowsInTable(string table, string conditions)
        {
            // Counts the rows of table that match conditions and returns -1 when the query fails.
            // The counted column is the table name followed by ID, so the table must have a key
            // column named that way. conditions is inserted as written after WHERE and must be a
            // complete, non-empty SQL condition.
            Int64 count = -1;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";
                // Example: table Customer with conditions Active = 'True' gives SELECT COUNT
                // (Customer.CustomerID) AS 'COUNT' FROM Customer WHERE Active = 'True'.
                sql = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                command.CommandText = String.Format(sql, this.Name);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                // COUNT returns one row on success, so -1 remains only on the error path below.
                if (reader.HasRows)
                {
                    reader.Read();
                    // The count is converted as Int32 and widened to the Int64 return type.
                    count = System.Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return -1;
            }
            finally
            {
                databaseConnection.Close();
            }

            return count;
        }
        #endregion 

        #endregion

        #region Skapa kopia

        #region Avtalsposter

        /// <summary>
        /// Copies the first active AgreementPost row matching searchString as a new active post on
        /// bill newBillID. The copy keeps the source's agreement references, amounts, VAT,
        /// interval, description and dates, and gets a fresh post number, the current time and the
        /// logged-in user. searchString is appended right after the Active test, so it must start
        /// with a space and AND, for example " AND AgreementPost.AgreementPostID = 5". When no row
        /// matches, nothing is inserted.
        /// </summary>
        void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // Every column travels as a string from the reader to the insert parameters, so values
            // pass through ToString and the current culture on the way.
            string orderAgreementID = "", agreementID = "", amount = "", price = "", discount = "", length = "", billIntervall = "", billIntervallDays = "", description = "", startDate = "", billDate = "", postNR = "", vatPercent = "", vatText = "";

            // The post number comes from GetNewPostNumber before the lookup, so it is fetched even
            // when no row matches.
            postNR = GetNewPostNumber();

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";

                sql = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                command.CommandText = String.Format(sql, this.Name);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                // Only the first row is read; further matching rows are not copied.
                if (reader.HasRows)
                {
                    reader.Read();
                    orderAgreementID = reader["OrderAgreementID"].ToString();
                    // TemplateAgreementID is held in agreementID and written back to the same
                    // column of the copy.
                    agreementID = reader["TemplateAgreementID"].ToString();
                    amount = reader["Amount"].ToString();
                    price = reader["Price"].ToString();
                    discount = reader["Discount"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    length = reader["Length"].ToString();
                    billIntervall = reader["BillIntervall"].ToString();
                    billIntervallDays = reader["BillIntervallDays"].ToString();
                    description = reader["Description"].ToString();
                    startDate = reader["StartDate"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                    return;
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            // One timestamp serves as both the creation and the modification time of the copy.
            DateTime dateTime = DateTime.Now;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";

                // The copy always starts active and gets the new bill, number, timestamps and
                // user; all other columns come from the source row.
                sql = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

                command.CommandText = String.Format(sql, this.Name);
                command.Parameters.AddWithValue("@billID", newBillID ?? "");
                command.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                command.Parameters.AddWithValue("@templateAgreementID", agreementID);
                command.Parameters.AddWithValue("@number", postNR ?? "");
                // A number turned into text under a culture that uses a comma as decimal separator
                // is rewritten with a dot, so 12,5 reaches the server as 12.5 and converts as a
                // number.
                command.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                command.Parameters.AddWithValue("@price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                command.Parameters.AddWithValue("@vatText", vatText);
                command.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@length", length.Replace(",", "."));
                command.Parameters.AddWithValue("@billIntervall", billIntervall.Replace(",", "."));
                command.Parameters.AddWithValue("@billIntervallDays", billIntervallDays.Replace(",", "."));
                command.Parameters.AddWithValue("@description", description);
                // Dates are passed as the strings the reader produced, without the
                // ConvertToSqlDateTime step used for the timestamps.
                command.Parameters.AddWithValue("@startDate", startDate);
                command.Parameters.AddWithValue("@billDate", billDate);
                command.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                command.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTime) ?? "");
                // loggedInUser is form state; a null user name is stored as an empty string.
                command.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                databaseConnection.Open();
                // Executing the command performs the insert; the returned reader has no rows.
                SqlDataReader reader = command.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }
        }
        #endregion

        #region Servicearbeten

        /// <summary>
        /// Copies ServicePost rows the same way CopyAgreementPostToBill copies agreement posts;
        /// service posts have no length, interval or start date. The first active row matching
        /// searchString is copied onto newBillID with a fresh post number, current timestamps and
        /// the logged-in user, and nothing is inserted when no row matches.
        /// </summary>
        void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            string orderServiceID = "", serviceID = "", amount = "", price = "", discount = "", vatPercent = "", vatText = "", description = "", billDate = "", postNR = "";

            postNR = GetNewPostNumber();

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";

                // searchString is appended after the Active test and must begin with a space and
                // AND.
                sql = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                command.CommandText = String.Format(sql, this.Name);
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                // Only the first matching row is copied.
                if (reader.HasRows)
                {
                    reader.Read();
                    orderServiceID = reader["OrderServiceID"].ToString();
                    serviceID = reader["TemplateServiceID"].ToString();
                    amount = reader["Amount"].ToString();
                    price = reader["Price"].ToString();
                    discount = reader["Discount"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                    return;
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            DateTime dateTime = DateTime.Now;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string sql = "";

                // OrderServiceID and TemplateServiceID are kept, so the copy refers to the same
                // order and template service as the source.
                sql = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

                command.CommandText = String.Format(sql, this.Name);
                command.Parameters.AddWithValue("@billID", newBillID ?? "");
                command.Parameters.AddWithValue("@orderServiceID", orderServiceID);
                command.Parameters.AddWithValue("@templateServiceID", serviceID);
                command.Parameters.AddWithValue("@number", postNR ?? "");
                // The comma-to-dot replacement works as in the agreement copy, so decimal text
                // reaches the server with a dot separator.
                command.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                command.Parameters.AddWithValue("@price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                command.Parameters.AddWithValue("@vatText", vatText);
                command.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@description", description);
                command.Parameters.AddWithValue("@billDate", billDate);
                command.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                command.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTime) ?? "");
                command.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                databaseConnection.Open();
                // The insert happens when the command executes; a SqlException is reported and the
                // method returns without inserting again.
                SqlDataReader reader = command.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }
        }
        #endregion

        #endregion
        #endregion
        #endregion
    }
}
