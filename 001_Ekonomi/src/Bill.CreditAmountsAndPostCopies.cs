/*
 * Computes credited totals and loads currencies, settings and row counts from the database for the
 * bill form, and copies agreement and service posts onto a bill. Every method gets its connection
 * from ConnectToDatabase(databaseConnection2), then opens and closes it once per query inside
 * try/finally, so one connection object serves several queries in a row. Results go into the
 * shared fields currency, priceGroup and the number and reminder settings, or are returned to the
 * caller. SQL errors go to SqlExceptionError, and the method then returns early with 0, -1 or no
 * change, depending on the method.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : System.Windows.Forms.Form
    {
        /// <summary>
        /// Metod för att hämta krediterad summa
        /// </summary>
        ///
        /// <param name="creditBillID">Krediteringsfakturans unika ID</param>
        /// <param name="number">Kreditfakturans nummer</param>
        /// <param name="type">Typen av summa som ska tas fram 1 = Momsbelopp, 2 = Centbelopp, 3 = Totalt Belopp, 4 = Antal rader</param>
        /// <param name="currency">Sökt valuta</param>
        ///
        /// <returns>Returnerar krediterad summa som Double</returns>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Both arguments are trimmed, so neither may be null. When both are blank, no query
            // runs and every type returns 0.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            //Koppla upp mot databasen
            SqlConnection SQLconn = new SqlConnection();
            // The same connection object is reused by all three queries below; each query opens it
            // and the finally block closes it again.
            SQLconn = ConnectToDatabase(databaseConnection2);

            // price holds one row's net amount. The three sums and the row counter build up across
            // the agreement, service and fee queries.
            double price;
            double priceVat = 0;
            double priceVatFood = 0;
            double priceInclVat = 0;
            double row = 0;

            // currencyValue keeps the currency text for the @Currency parameter, because currency
            // itself is then reused to hold the SQL clause that gets appended.
            string currencyValue = currency ?? "";
            if (currency != "")
            {
                // The clause is only appended in the branches that search by bill number, so a
                // call with a credit bill ID ignores the currency.
                currency = " AND CreditBill.Currency = @Currency";
            }

            //Hämta avtal
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                command = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A nonblank ID reads the credited rows of that credit bill directly. Otherwise
                // the query joins through CreditBill on BillNumber, which also requires the credit
                // bill to be active.
                if (creditBillID != "")
                {
                    command += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    command += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                // The command text contains no format placeholder, so String.Format returns it
                // unchanged.
                cmd.CommandText = String.Format(command, this.Name);
                // All three parameters are bound every time so both query shapes can share the
                // code; the text uses only one or two of them.
                cmd.Parameters.AddWithValue("@CreditBillID", creditBillID);
                cmd.Parameters.AddWithValue("@Number", number);
                cmd.Parameters.AddWithValue("@Currency", currencyValue);

                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();

                // With no matching rows the sums keep their values and the next query still runs.
                if (dataReader.HasRows == true)//Kolla om det fanns något
                {
                    //Hämta resultat
                    while (dataReader.Read())
                    {
                        short billIntervallDays = Convert.ToInt16(dataReader["BillIntervallDays"].ToString());

                        //Grunddata
                        price = CalculateAgreementPrice(Convert.ToDouble(dataReader["Price"].ToString()), Convert.ToDouble(dataReader["Amount"].ToString()), Convert.ToDouble(dataReader["Discount"].ToString()), Convert.ToDouble(dataReader["BillIntervall"].ToString()), Convert.ToDouble(dataReader["BillIntervallDays"].ToString()));

                        //Summera
                        priceInclVat += price;//Pris med moms
                        // This adds the price including VAT. For example, a price of 200 at 25
                        // percent VAT adds (25 + 100) / 100 * 200 = 250.
                        priceVatFood += ((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100.0) / 100.0) * price;//Hämta pris inkl moms
                        // This adds only the VAT part. For the same row, 25 * 200 / 100 adds 50,
                        // while priceInclVat gets the net 200.
                        priceVat += (Convert.ToDouble(dataReader["VatPercent"].ToString()) * price) / 100;//Hämta pris för moms

                        // Each credited row of any kind counts once, and type 4 returns this
                        // count.
                        row += 1;//Summera rader
                    }
                }
            }
            catch (SqlException exp)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exp);

                // An SQL error discards every sum gathered so far; the finally block closes the
                // connection before 0 is returned.
                return 0;
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }
            //Hämta tjänster
            try
            {
                // The connection was closed by the previous finally block, so it can be opened
                // again here for the service query.
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                // Service rows have no interval fields, so their price is computed here from
                // amount, price and discount, without CalculateAgreementPrice.
                command = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    command += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    command += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                cmd.CommandText = String.Format(command, this.Name);
                cmd.Parameters.AddWithValue("@CreditBillID", creditBillID);
                cmd.Parameters.AddWithValue("@Number", number);
                cmd.Parameters.AddWithValue("@Currency", currencyValue);
                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)//Kolla om det fanns något
                {
                    //Hämta resultat
                    while (dataReader.Read())
                    {
                        //Grunddata
                        price = Convert.ToDouble(dataReader["Price"].ToString()) * Convert.ToDouble(dataReader["Amount"].ToString());
                        // Discount is a percentage taken off the line total. For example, price 50
                        // and amount 4 give 200, and a 10 percent discount leaves 0.9 * 200 = 180.
                        price = ((100.0 - Convert.ToDouble(dataReader["Discount"].ToString())) / 100.0) * price;//Rabatt

                        //Summera
                        priceInclVat += price;//Pris med moms
                        // The VAT arithmetic matches the agreement rows, so all three kinds of
                        // post add into the same totals.
                        priceVatFood += ((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100.0) / 100.0) * price;//Hämta pris
                        priceVat += (Convert.ToDouble(dataReader["VatPercent"].ToString()) * price) / 100;//Hämta pris för moms

                        row += 1;//Summera rader
                    }
                }
            }
            catch (SqlException exp)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exp);

                // A failure in the second query also returns 0, even though the agreement rows
                // were already summed.
                return 0;
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }

            //Hämta avgifter
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                // Fee rows carry only a price and a VAT percent, with no amount or discount, so
                // the price goes into the sums as it is.
                command = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    command += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    command += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                cmd.CommandText = String.Format(command, this.Name);
                cmd.Parameters.AddWithValue("@CreditBillID", creditBillID);
                cmd.Parameters.AddWithValue("@Number", number);
                cmd.Parameters.AddWithValue("@Currency", currencyValue);
                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)//Kolla om det fanns något
                {
                    //Hämta resultat
                    while (dataReader.Read())
                    {
                        //Grunddata
                        price = Convert.ToDouble(dataReader["Price"].ToString());

                        //Summera
                        priceInclVat += price;//Pris med moms
                        priceVatFood += ((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100.0) / 100.0) * price;//Hämta pris inkl moms
                        priceVat += (Convert.ToDouble(dataReader["VatPercent"].ToString()) * price) / 100;//Hämta pris för moms

                        // After this loop, row holds the number of agreement, service and fee rows
                        // together.
                        row += 1;//Summera rader
                    }
                }
            }
            catch (SqlException exp)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exp);

                // A failure in the fee query likewise returns 0 rather than a partial total.
                return 0;
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }

            // The type selects one of the sums: 1 is the VAT, 2 is the sum of net prices, 3 is the
            // sum with VAT added, and 4 is the row count.
            if (type == 1)
            {
                return priceVat;//Returnera pris för moms
            }
            else if (type == 2)
            {
                return priceInclVat;//Returnera pris
            }
            else if (type == 3)
            {
                return priceVatFood;//Returnera pris med moms
            }
            else if (type == 4)
            {
                return row;//Returnera antal rader i fakturan
            }
            else
            {
                // Any other type returns 0, but only after all three queries have run.
                return 0;
            }
        }

        /// <summary>
        /// Metod för att hämta krediterad summa
        /// </summary>
        ///
        /// <param name="creditBillID">Krediteringsfakturans unika ID</param>
        /// <param name="number">Kreditfakturans nummer</param>
        /// <param name="type">Typen av summa som ska tas fram 1 = Momsbelopp, 2 = Centbelopp, 3 = Totalt Belopp, 4 = Antal rader</param>
        ///
        /// <returns>Returnerar krediterad summa som Double</returns>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // Passing an empty currency leaves out the currency clause, so credit bills of every
            // currency are summed.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        /// <summary>
        /// Metod för att hämta lagrade valutor från databasen
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            //Koppla upp mot databasen
            SqlConnection SQLconn = new SqlConnection();
            // The connection is created before the change check, because the count and load
            // queries below reuse it.
            SQLconn = ConnectToDatabase(databaseConnection2);

            //Kolla ifall det har ändrats
            if (currency != null)
                if (currency.Length > 0)
                {
                    // The change check runs only when currencies are already loaded; a null or
                    // empty array always leads to a full reload.
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        //Tilldela commandot vår koppling
                        cmd.Connection = SQLconn;
                        cmd.CommandType = CommandType.Text;
                        string command = "";
                        // This looks for any currency row whose DateModified lies within the last
                        // eight hours. Active is not tested, so changes to inactive rows also lead
                        // to a reload.
                        command = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";
                        cmd.CommandText = String.Format(command, this.Name);

                        //Öppna kopplingen
                        SQLconn.Open();

                        //Skicka command till SQL-servern
                        SqlDataReader dataReader = cmd.ExecuteReader();

                        if (dataReader.HasRows == true)//Kolla om det fanns någoting
                        {
                            // Finding a row only means the reload goes ahead; the row itself is
                            // not used.
                            dataReader.Read();
                            //Valutor har ändrats, ladda om dem
                        }
                        else//Finns inget, returnera
                        {
                            //Stäng anslutningen
                            SQLconn.Close();
                            // No recent change keeps the current array. The finally block calls
                            // Close again, and SqlConnection allows closing an already closed
                            // connection.
                            return;
                        }
                    }
                    catch (SqlException exception)
                    {
                        //Hantera SQL-felmeddelande
                        SqlExceptionError(exception);
                        // On an SQL error the check returns and leaves the loaded currencies as
                        // they are.
                        return;
                    }
                    finally
                    {
                        //Stäng anslutningen
                        SQLconn.Close();
                    }
                }

            //Hämta antal valutor i databasen
            int countCurrencies = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                // The rows are counted first so that the array can be sized before they are read.
                command = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                cmd.CommandText = String.Format(command, this.Name);

                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)//Kolla om det fanns någoting
                {
                    dataReader.Read();
                    // COUNT comes back as a single row, so this read always finds the value, and 0
                    // is a valid result.
                    countCurrencies = Convert.ToInt32(dataReader["COUNT"].ToString());
                }
                else
                {
                    countCurrencies = 0;
                }
            }
            catch (SqlException exception)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exception);
                // An error here returns before currency is cleared, so a failed reload keeps the
                // previous currencies.
                return;
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }

            //Rensa gamla valutor
            try
            {
                // The old array is dropped here and replaced right below by one sized to the
                // count.
                currency = null;
            }
            catch (Exception)
            {
            }

            //Anpassa array efter antalet valutor i databasen
            currency = new Currencies[countCurrencies];
            {
                // Every slot gets a fresh Currencies object, so a later read that returns fewer
                // rows than counted leaves blank instances, not null entries.
                int i = 0;
                // With a count of 0 the array stays empty, and the load query below is skipped.
                while (i < currency.Length)
                {
                    currency[i] = new Currencies();
                    i = i + 1;
                }
            }
            //Ladda från databasen om det finns någoting där
            if (currency.Length > 0)
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    //Tilldela commandot vår koppling
                    cmd.Connection = SQLconn;
                    cmd.CommandType = CommandType.Text;
                    string command = "";
                    // The load selects the same active rows that were counted, in whatever order
                    // the server returns them.
                    command = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    cmd.CommandText = String.Format(command, this.Name);

                    //Öppna kopplingen
                    SQLconn.Open();

                    //Skicka command till SQL-servern
                    SqlDataReader dataReader = cmd.ExecuteReader();

                    int count = 0;
                    if (dataReader.HasRows == true)//Kolla om det fanns någoting
                    {
                        while (dataReader.Read())//Hämta alla valutor
                        {
                            // This stops the loop if more active rows are returned than were
                            // counted between the two queries, so the array is never indexed past
                            // its end.
                            if (count >= currency.Length)
                                break;

                            currency[count].International = dataReader["International"].ToString();
                            currency[count].Name = dataReader["Name"].ToString();
                            currency[count].Abbreviation = dataReader["Abbreviation"].ToString();
                            // Bit columns read through ToString give "True" or "False", which
                            // Convert.ToBoolean parses back into bool.
                            currency[count].Suffix = Convert.ToBoolean(dataReader["Suffix"].ToString());
                            currency[count].Decimals = Convert.ToInt16(dataReader["Decimals"].ToString());
                            // Round is the step that prices are rounded to. RoundUp and RoundDown,
                            // read below, choose which way the rounding goes.
                            currency[count].Round = Convert.ToDouble(dataReader["Round"].ToString());
                            currency[count].Divider = Convert.ToBoolean(dataReader["Divider"].ToString());
                            currency[count].StringDivider = dataReader["StringDivider"].ToString();
                            currency[count].UseInternational = Convert.ToBoolean(dataReader["UseInternational"].ToString());
                            currency[count].UseAbbreviation = Convert.ToBoolean(dataReader["UseAbbreviation"].ToString());
                            currency[count].Ignore = Convert.ToDouble(dataReader["Ignore"].ToString());
                            currency[count].Redebit = Convert.ToDouble(dataReader["Redebit"].ToString());
                            currency[count].RoundUp = Convert.ToBoolean(dataReader["RoundUp"].ToString());
                            currency[count].RoundDown = Convert.ToBoolean(dataReader["RoundDown"].ToString());
                            // The database column DefaultCurrency fills the Default field.
                            currency[count].Default = Convert.ToBoolean(dataReader["DefaultCurrency"].ToString());

                            // count is the next slot to fill; it only advances after a row has
                            // been copied completely.
                            count = count + 1;
                        }
                    }
                }
                catch (SqlException exception)
                {
                    //Hantera SQL-felmeddelande
                    SqlExceptionError(exception);
                }
                finally
                {
                    //Stäng anslutningen
                    SQLconn.Close();
                }
        }
        /// <summary>
        /// Metod för att ladda inställningar från databasen
        /// </summary>
        private void LoadDatabaseSettings()
        {
            //Koppla upp mot databasen
            SqlConnection SQLconn = new SqlConnection();
            // Settings come from a single row, so one connection and one query are enough.
            SQLconn = ConnectToDatabase(databaseConnection2);

            //Hämta inställningar
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                // TOP 1 with no ORDER BY takes the first active Settings row that the server
                // returns.
                command = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                cmd.CommandText = String.Format(command, this.Name);

                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)//Kolla om det fanns någoting
                {
                    // Only one row is read, and every field below is assigned from it. If a
                    // conversion throws midway, the fields already set keep their new values.
                    dataReader.Read();
                    // Minimum numbers are read as 64-bit values and increments as 32-bit values.
                    minimumCustomerNumber = Convert.ToInt64(dataReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(dataReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(dataReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(dataReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(dataReader["TicketNumberIncrement"].ToString());
                    //Rensa gamla prisgrupper
                    if (priceGroup != null)
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                    // Exactly five price groups are always created, matching the five
                    // PriceGroupName columns.
                    priceGroup = new PriceGroup[5];
                    {
                        int i = 0;
                        while (i < priceGroup.Length)
                        {
                            priceGroup[i] = new PriceGroup();
                            i = i + 1;
                        }
                    }
                    priceGroup[0].Name = dataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = dataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = dataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = dataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = dataReader["PriceGroupName5"].ToString();
                    // A blank first group name becomes "1", so group one always has a name while
                    // the other four may stay blank.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }
                    minimumOrderNumber = Convert.ToInt64(dataReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(dataReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(dataReader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = Convert.ToInt64(dataReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(dataReader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(dataReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(dataReader["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = Convert.ToInt64(dataReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(dataReader["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(dataReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(dataReader["CreditBillNumberIncrement"].ToString());
                    // The value is converted to int and then cast to short without a check. A
                    // stored 70000 therefore becomes 70000 - 65536 = 4464.
                    maxBillRemind = (short)Convert.ToInt32(dataReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(dataReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(dataReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(dataReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(dataReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The description comes from the row, so the value from the null check above
                    // is replaced at once.
                    strUpdateFeeDescription = dataReader["BillRemindUpdateDescription"].ToString();

                    // The note and customer file options and folders are only set here. When no
                    // settings row exists, they keep their previous values.
                    noteFileOption = Convert.ToInt16(dataReader["NoteFileOption"].ToString());
                    noteFileFolder = dataReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(dataReader["CustomerFileOption"].ToString());
                    customerFileFolder = dataReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // With no active settings row, every number series starts at 1 with a step of
                    // 1.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;
                    //Rensa gamla prisgrupper
                    if (priceGroup != null)
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                    priceGroup = new PriceGroup[5];
                    {
                        int i = 0;
                        while (i < priceGroup.Length)
                        {
                            priceGroup[i] = new PriceGroup();
                            i = i + 1;
                        }
                    }
                    // The defaults give price group one the name "1" and leave the other four
                    // groups blank, just like the blank-name rule above.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";
                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // Unlike the other flags, separate order numbers default to true.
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
            catch (SqlException exception)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exception);
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }
        }
        /// <summary>
        /// Metod för att räkna antal av en rad i en viss tabell
        /// </summary>
        ///
        /// <param name="table">Tabell i databasen</param>
        /// <param name="conditions">SQL-striing med alla villkor</param>
        ///
        /// <returns>Returnerar antal sökta rader som Long</returns>
        private long CountRowsInTable(string table, string conditions)
        {
            // -1 stands for a count that could not be taken, so callers can tell it apart from a
            // real count of 0.
            long count = -1;
            //Koppla upp mot databasen
            SqlConnection SQLconn = new SqlConnection();
            SQLconn = ConnectToDatabase(databaseConnection2);

            //Hämta antal rader i den valda tabellen med angiven sökning
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                // The table name is used both as the table and as the prefix of its key column,
                // and conditions becomes the whole WHERE clause. For example, table "Bill" with
                // "Active = 'True'" gives SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE
                // Active = 'True'.
                command = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                cmd.CommandText = String.Format(command, this.Name);

                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)//Kolla om det fanns någoting
                {
                    dataReader.Read();
                    // COUNT without GROUP BY always returns one row, so no match yields 0. The
                    // value is read through Int32 and widened to long.
                    count = Convert.ToInt32(dataReader["COUNT"].ToString());
                }
                else
                {
                    count = -1;
                }
            }
            catch (SqlException exception)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exception);
                // An SQL error, such as a blank conditions string that leaves an empty WHERE,
                // gives -1.
                return -1;
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }

            return count;
        }
        /// <summary>
        /// Metod för att ge avtalsposter från ordern ett faktura ID
        /// </summary>
        ///
        /// <param name="searchString">Sökstring för det som ska hämtas ifrån ordern</param>
        /// <param name="newBillID">Fakturans ID som ska ges avtalsposterna</param>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            //Koppla upp mot databasen
            SqlConnection SQLconn = new SqlConnection();
            SQLconn = ConnectToDatabase(databaseConnection2);

            //Skapa variabler
            string OrderAgreementID = "", TemplateAgreementID = "", Amount = "", Price = "", Discount = "", Length = "", BillIntervall = "", BillIntervallDays = "", Description = "", StartDate = "", BillDate = "", VatPercent = "", VatText = "";

            // The post number is fetched before the source row is read, and it becomes the Number
            // of the inserted row.
            string postNumber = GetNewPostNumber();

            //Hämta information om avtalsposter som ska kopieras
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                // searchString is appended right after the Active test, so it must start with its
                // own " AND" and add the conditions that pick the order's post.
                command = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                cmd.CommandText = String.Format(command, this.Name);

                //Öppna kopplingen
                SQLconn.Open();

                SqlDataReader dataReader = cmd.ExecuteReader();

                // Only the first matching row is read, so one call copies at most one agreement
                // post.
                if (dataReader.HasRows == true)//Kolla om det fanns någonting
                {
                    //Hämta posten
                    dataReader.Read();
                    //Spara data
                    OrderAgreementID = dataReader["OrderAgreementID"].ToString();
                    TemplateAgreementID = dataReader["TemplateAgreementID"].ToString();
                    Amount = dataReader["Amount"].ToString();
                    Price = dataReader["Price"].ToString();
                    Discount = dataReader["Discount"].ToString();
                    VatText = dataReader["VatText"].ToString();
                    VatPercent = dataReader["VatPercent"].ToString();
                    Length = dataReader["Length"].ToString();
                    BillIntervall = dataReader["BillIntervall"].ToString();
                    BillIntervallDays = dataReader["BillIntervallDays"].ToString();
                    Description = dataReader["Description"].ToString();
                    StartDate = dataReader["StartDate"].ToString();
                    BillDate = dataReader["BillDate"].ToString();
                }
                else//Inget att kopiera
                {
                    // Returning inside the try still runs the finally block, which closes the
                    // connection; nothing is inserted.
                    return;
                }
            }
            catch (SqlException exception)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exception);
                return;
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }

            // One timestamp fills both DateCreated and DateModified, so the new row starts out as
            // unmodified.
            DateTime creationDate = DateTime.Now;

            //Skapa ny vara på fakturan
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                command = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                cmd.CommandText = String.Format(command, this.Name);
                // A null bill ID is sent as an empty string rather than as a null parameter.
                cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@OrderAgreementID", OrderAgreementID);
                cmd.Parameters.AddWithValue("@TemplateAgreementID", TemplateAgreementID);
                cmd.Parameters.AddWithValue("@Number", postNumber ?? "");
                // The values were read as text in the current culture. Replacing commas with dots
                // turns, for example, "12,5" into "12.5" before it is sent as a string parameter.
                cmd.Parameters.AddWithValue("@Amount", Amount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Discount", Discount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@VatText", VatText);
                cmd.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Length", Length.Replace(",", "."));
                cmd.Parameters.AddWithValue("@BillIntervall", BillIntervall.Replace(",", "."));
                cmd.Parameters.AddWithValue("@BillIntervallDays", BillIntervallDays.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Description", Description);
                // Dates are passed on as the text the reader produced, without any conversion.
                cmd.Parameters.AddWithValue("@StartDate", StartDate);
                cmd.Parameters.AddWithValue("@BillDate", BillDate);
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(creationDate));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(creationDate));
                // Both user columns get the logged-in user's name, or an empty string when the
                // name is null.
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();
            }
            catch (SqlException exception)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exception);
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }
        }
        /// <summary>
        /// Metod för att ge serviceposter från ordern ett faktura ID
        /// </summary>
        ///
        /// <param name="searchString">Sökstring för det som ska hämtas ifrån ordern</param>
        /// <param name="newBillID">Fakturans ID som ska ges serviceposterna</param>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            //Koppla upp mot databasen
            SqlConnection SQLconn = new SqlConnection();
            SQLconn = ConnectToDatabase(databaseConnection2);

            //Skapa variabler
            string OrderServiceID = "", TemplateServiceID = "", Amount = "", Price = "", Discount = "", Description = "", BillDate = "", VatPercent = "", VatText = "";

            // As with agreement posts, a new post number is taken before the source service post
            // is read.
            string postNumber = GetNewPostNumber();

            //Hämta information om serviceposter som ska kopieras
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                // Service posts carry no length or interval columns, so only the price, discount,
                // VAT and description fields are copied.
                command = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                cmd.CommandText = String.Format(command, this.Name);

                //Öppna kopplingen
                SQLconn.Open();

                SqlDataReader dataReader = cmd.ExecuteReader();

                // Only the first matching row is read and copied; any further matches are left as
                // they are.
                if (dataReader.HasRows == true)//Kolla om det fanns någonting
                {
                    //Hämta posten
                    dataReader.Read();
                    //Spara data
                    OrderServiceID = dataReader["OrderServiceID"].ToString();
                    TemplateServiceID = dataReader["TemplateServiceID"].ToString();
                    Amount = dataReader["Amount"].ToString();
                    Price = dataReader["Price"].ToString();
                    Discount = dataReader["Discount"].ToString();
                    VatText = dataReader["VatText"].ToString();
                    VatPercent = dataReader["VatPercent"].ToString();
                    Description = dataReader["Description"].ToString();
                    BillDate = dataReader["BillDate"].ToString();
                }
                else//Inget att kopiera
                {
                    // With no matching service post the method returns; the finally block still
                    // closes the connection.
                    return;
                }
            }
            catch (SqlException exception)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exception);
                return;
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }

            // The same timestamp is written as both the creation and the modification date of the
            // new row.
            DateTime creationDate = DateTime.Now;

            //Skapa ny vara på fakturan
            try
            {
                SqlCommand cmd = new SqlCommand();
                //Tilldela commandot vår koppling
                cmd.Connection = SQLconn;
                cmd.CommandType = CommandType.Text;
                string command = "";
                command = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                cmd.CommandText = String.Format(command, this.Name);
                cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@OrderServiceID", OrderServiceID);
                cmd.Parameters.AddWithValue("@TemplateServiceID", TemplateServiceID);
                cmd.Parameters.AddWithValue("@Number", postNumber ?? "");
                // The comma-to-dot replacement is the same as for agreement posts: numbers read as
                // culture text are sent with a dot as the decimal separator.
                cmd.Parameters.AddWithValue("@Amount", Amount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Discount", Discount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@VatText", VatText);
                cmd.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Description", Description);
                cmd.Parameters.AddWithValue("@BillDate", BillDate);
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(creationDate));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(creationDate));
                // The creator and modifier are the logged-in user, so the copy is recorded under
                // that user rather than under the source post's user.
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                //Öppna kopplingen
                SQLconn.Open();

                //Skicka command till SQL-servern
                SqlDataReader dataReader = cmd.ExecuteReader();
            }
            catch (SqlException exception)
            {
                //Hantera SQL-felmeddelande
                SqlExceptionError(exception);
            }
            finally
            {
                //Stäng anslutningen
                SQLconn.Close();
            }
        }
    }
}
