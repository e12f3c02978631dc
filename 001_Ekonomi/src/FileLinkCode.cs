/*
 * Computes credit-bill totals from agreement, service and fee posts, refreshes the form's currency
 * array and settings fields from the database, counts table rows, and copies one agreement or
 * service post onto another bill. Every method gets its connection from
 * ConnectToDatabase(databaseConnection2). It opens that connection only around a single command
 * and closes it in a finally block, so the same connection object can be reopened for the next
 * step. SQL errors go to SqlExceptionError, and the method then returns a neutral value (0, -1 or
 * nothing) instead of throwing. State shared with the rest of the form, such as currency,
 * priceGroup and the number-range settings, lives in fields that these methods overwrite in place.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Drawing.Imaging;

namespace Ekonomi
{
    public partial class FileLink : System.Windows.Forms.Form
    {
    #region Internal Functions
        /// <summary>
        /// Sums the active agreement, service and fee posts linked to one credit bill and returns
        /// one figure picked by type: 1 gives total VAT, 2 the total without VAT, 3 the total with
        /// VAT and 4 the number of post rows read. The bill is found by creditBillID when that is
        /// non-empty, otherwise by bill number, optionally limited to one currency. The three
        /// tables are read one after another on the same connection.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With both identifiers blank there is nothing to look up, so 0 is returned before any
            // connection is made, whatever type was asked for.
            if ((creditBillID.Trim() == "") && (number.Trim() == "")) { return 0; }

            // Running totals shared by the three sections below; each row adds to them and none is
            // reset between sections.
            double totalPriceWithoutVat = 0;
            double totalPriceWithVat = 0;
            double totalVat = 0;
            // Held as a double even though it only grows by 1 per row, because the method returns
            // every result as double.
            double totalPostTypes = 0;

            // Reused by every row in all three sections; it always holds the net amount of the row
            // currently being added.
            double priceAfterDiscount = 0;

            SqlDataReader agreementPostReader;
            SqlDataReader fixedPriceReader;
            SqlDataReader feePostReader;
            SqlConnection sqlMyConnectionIn = new SqlConnection();
            SqlConnection sqlMyConnectionInAgreement = new SqlConnection();
            SqlConnection sqlMyConnectionInServicePost = new SqlConnection();
            SqlConnection sqlMyConnectionInFeePost = new SqlConnection();
            SqlCommand sqlCommandSelect;
            SqlCommand sqlCommandSelectServicePost;
            SqlCommand sqlCommandSelectFeePost;

            string sqlSelect = "";
            string currencyValue = currency ?? "";

            sqlMyConnectionIn = ConnectToDatabase(databaseConnection2);
            // All three names refer to the same connection object, so each section must close it
            // in its finally block before the next section opens it again; opening an already open
            // SqlConnection throws.
            sqlMyConnectionInAgreement = sqlMyConnectionIn;
            sqlMyConnectionInServicePost = sqlMyConnectionIn;
            sqlMyConnectionInFeePost = sqlMyConnectionIn;

            // A non-empty code becomes an extra WHERE clause that only the bill-number queries
            // append; the creditBillID queries never filter on currency.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            #region Agreement Posts
            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = sqlMyConnectionInAgreement;
                sqlCommandSelect.CommandType = CommandType.Text;

                sqlSelect = "";
                sqlSelect = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // Lookup by ID joins only the link table; lookup by number also joins CreditBill
                // so it can match BillNumber, require the bill to be active and apply the currency
                // clause.
                if (creditBillID != "")
                {
                    sqlSelect = sqlSelect + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    sqlCommandSelect.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    // The currency clause is appended last so it lands inside the WHERE; @Currency
                    // is added either way and is only referenced when the clause is present.
                    sqlSelect = sqlSelect + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                    sqlCommandSelect.Parameters.AddWithValue("@BillNumber", number);
                    sqlCommandSelect.Parameters.AddWithValue("@Currency", currencyValue);
                }

                // The query contains no {0} placeholder, so Format returns it unchanged; a literal
                // brace added to the SQL would make Format throw FormatException.
                sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionInAgreement.Open();
                agreementPostReader = sqlCommandSelect.ExecuteReader();

                // When HasRows is false, the totals keep their current values and the code moves
                // on to the next section.
                if (agreementPostReader.HasRows)
                {
                    while (agreementPostReader.Read())
                    {
                        short billIntervallDays;

                        billIntervallDays = Convert.ToInt16(agreementPostReader["BillIntervallDays"].ToString());

                        priceAfterDiscount = CalculateAgreementPrice(Convert.ToDouble(agreementPostReader["Price"].ToString()), Convert.ToDouble(agreementPostReader["Amount"].ToString()), Convert.ToDouble(agreementPostReader["Discount"].ToString()), Convert.ToDouble(agreementPostReader["BillIntervall"].ToString()), Convert.ToDouble(agreementPostReader["BillIntervallDays"].ToString()));
                        totalPriceWithoutVat = totalPriceWithoutVat + priceAfterDiscount;
                        // VatPercent is a whole percentage. With 25 and a net of 200, the gross
                        // total gains (25 + 100) / 100 × 200 = 250 and the VAT total gains 25 ×
                        // 200 / 100 = 50, so gross always equals net plus VAT.
                        totalPriceWithVat = (((Convert.ToDouble(agreementPostReader["VatPercent"].ToString()) + 100) / 100) * priceAfterDiscount) + totalPriceWithVat;
                        totalVat = ((Convert.ToDouble(agreementPostReader["VatPercent"].ToString()) * priceAfterDiscount) / 100) + totalVat;
                        // Counts rows, not quantities; the same counter continues through the
                        // service and fee posts.
                        totalPostTypes = totalPostTypes + 1;
                    } // While                    
                } // If
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);

                // Any SQL failure returns 0 for every type and discards whatever was summed; the
                // finally block still closes the connection before the return takes effect.
                return 0;
            }
            finally
            {
                sqlMyConnectionInAgreement.Close(); // close  
            }
            #endregion

            #region Fixed Post
            try
            {
                sqlCommandSelectServicePost = new SqlCommand();
                sqlCommandSelectServicePost.Connection = sqlMyConnectionInServicePost;
                sqlCommandSelectServicePost.CommandType = CommandType.Text;

                sqlSelect = "";
                // Service posts carry no interval columns, so their net amount is computed inline
                // rather than through CalculateAgreementPrice.
                sqlSelect = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {
                    sqlSelect = sqlSelect + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    sqlCommandSelectServicePost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    sqlSelect = sqlSelect + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                    sqlCommandSelectServicePost.Parameters.AddWithValue("@BillNumber", number);
                    sqlCommandSelectServicePost.Parameters.AddWithValue("@Currency", currencyValue);
                }

                sqlCommandSelectServicePost.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionInServicePost.Open();
                fixedPriceReader = sqlCommandSelectServicePost.ExecuteReader();

                if (fixedPriceReader.HasRows)
                {
                    while (fixedPriceReader.Read())
                    {
                        // Line value before discount: price times amount.
                        priceAfterDiscount = Convert.ToDouble(fixedPriceReader["Price"].ToString()) * Convert.ToDouble(fixedPriceReader["Amount"].ToString());

                        // Discount is a percentage taken off the line: price 100, amount 3 and
                        // discount 10 give 300 × (100 − 10) / 100 = 270 net.
                        priceAfterDiscount = ((100 - Convert.ToDouble(fixedPriceReader["Discount"].ToString())) / 100) * priceAfterDiscount;
                        totalPriceWithoutVat = totalPriceWithoutVat + priceAfterDiscount;
                        totalPriceWithVat = (((Convert.ToDouble(fixedPriceReader["VatPercent"].ToString()) + 100) / 100) * priceAfterDiscount) + totalPriceWithVat;
                        totalVat = ((Convert.ToDouble(fixedPriceReader["VatPercent"].ToString()) * priceAfterDiscount) / 100) + totalVat;
                        totalPostTypes = totalPostTypes + 1;
                    } // While
                } // If
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);

                // As with agreement posts, a failure here drops the agreement totals already
                // gathered and returns 0.
                return 0;
            }
            finally
            {
                // Closing here is what lets the fee section open the same connection next.
                sqlMyConnectionInServicePost.Close(); // close
            }
            #endregion

            #region Fee Post
            try
            {
                sqlCommandSelectFeePost = new SqlCommand();
                sqlCommandSelectFeePost.Connection = sqlMyConnectionInFeePost;
                sqlCommandSelectFeePost.CommandType = CommandType.Text;

                sqlSelect = "";
                // Fee posts have only a price and a VAT rate, with no amount or discount, so each
                // row adds its price as the net amount.
                sqlSelect = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    sqlSelect = sqlSelect + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    sqlCommandSelectFeePost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    sqlSelect = sqlSelect + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                    sqlCommandSelectFeePost.Parameters.AddWithValue("@BillNumber", number);
                    sqlCommandSelectFeePost.Parameters.AddWithValue("@Currency", currencyValue);
                }

                sqlCommandSelectFeePost.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionInFeePost.Open();
                feePostReader = sqlCommandSelectFeePost.ExecuteReader();

                if (feePostReader.HasRows)
                {
                    while (feePostReader.Read())
                    {
                        priceAfterDiscount = Convert.ToDouble(feePostReader["Price"].ToString());
                        totalPriceWithoutVat = totalPriceWithoutVat + priceAfterDiscount;
                        totalPriceWithVat = (((Convert.ToDouble(feePostReader["VatPercent"].ToString()) + 100) / 100) * priceAfterDiscount) + totalPriceWithVat;
                        totalVat = ((Convert.ToDouble(feePostReader["VatPercent"].ToString()) * priceAfterDiscount) / 100) + totalVat;
                        // After this loop totalPostTypes is the count of matching rows from all
                        // three tables; for example, 2 agreement posts, 1 service post and 1 fee
                        // post give 4.
                        totalPostTypes = totalPostTypes + 1;
                    } // While
                } // If
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);

                return 0;
            }
            finally
            {
                // Closed after the last section, so every path that reaches the type selection
                // leaves the connection closed.
                sqlMyConnectionInFeePost.Close(); // close
            }
            #endregion

            // Any type outside 1 to 4 returns 0 even when posts were found, so 0 does not by
            // itself mean the bill is empty.
            if (type == 1) { return totalVat; }
            else if (type == 2) { return totalPriceWithoutVat; }
            else if (type == 3) { return totalPriceWithVat; }
            else if (type == 4) { return totalPostTypes; }
            else { return 0; }
        }

        /// <summary>
        /// Same totals without a currency filter; the empty string skips the currency clause in the
        /// main overload.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
     
        /// <summary>
        /// Rebuilds the form-level currency array from the active rows of the Currency table. When
        /// the array is already filled, it first asks whether any currency row was modified in the
        /// last eight hours and keeps the current array if none was. A reload counts the active
        /// rows, allocates a new array of that size and fills it from a second query in result
        /// order.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection sqlMyConnectionIn = new SqlConnection();
            SqlCommand sqlCommandSelect;
            SqlDataReader sqlReaderSelect;
            int countCurrencies = 0;
            int k;
            string sqlSelect = "";

            sqlMyConnectionIn = ConnectToDatabase(databaseConnection2);

            // A null or empty array skips the freshness check, so the first call always loads.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    sqlCommandSelect = new SqlCommand();
                    sqlCommandSelect.Connection = sqlMyConnectionIn;
                    sqlCommandSelect.CommandType = CommandType.Text;

                    sqlSelect = "";
                    // The cut-off is now minus eight hours, formatted by ConvertToSqlDateTime and
                    // embedded in quotes; only whether a row exists matters, not which ID it has.
                    sqlSelect = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(System.DateTime.Now.AddHours(-8)) + "' ";

                
                    sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                    sqlMyConnectionIn.Open();
                    sqlReaderSelect = sqlCommandSelect.ExecuteReader();

                    if (sqlReaderSelect.HasRows == false)
                    {
                        // The early exit keeps the existing array untouched; closing here and
                        // again in finally does no harm, because Close on a closed SqlConnection
                        // does nothing.
                        sqlMyConnectionIn.Close(); // close
                        return;
                    }
                    else
                    {
                        // A recent change was found, so control falls through to the full reload
                        // below.
                        sqlReaderSelect.Read();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    // On error the old array is kept, since nothing has been replaced yet.
                    return;
                }
                finally
                {
                    sqlMyConnectionIn.Close(); // close
                }
            }

            countCurrencies = 0;
          
            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = sqlMyConnectionIn;
                sqlCommandSelect.CommandType = CommandType.Text;

                sqlSelect = "";
                sqlSelect = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

            
                sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionIn.Open();
                sqlReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlReaderSelect.HasRows)
                {
                    sqlReaderSelect.Read();

                    countCurrencies = Convert.ToInt32(sqlReaderSelect["COUNT"].ToString());
                }
                else
                {
                    countCurrencies = 0;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                // A failed count returns before the array is replaced, leaving the previous
                // currencies in place.
                return;
            }
            finally
            {
                sqlMyConnectionIn.Close(); // close
            }

            // Release Old CUrrencies Array
            try { currency = null; }
            catch (Exception sqlTest) { }

            // With zero active currencies this creates an empty array and the data query is
            // skipped. Later readers then see Length 0, which also makes the next call skip the
            // freshness check and reload.
            currency = new Currencies[countCurrencies];

            for (k = 0; k < currency.Length; k++)
            {
                // Every slot is allocated up front, so a short read still leaves default objects
                // rather than null entries.
                currency[k] = new Currencies();
            }

            if (currency.Length > 0)
            {
                try
                {
                    sqlCommandSelect = new SqlCommand();
                    sqlCommandSelect.Connection = sqlMyConnectionIn;
                    sqlCommandSelect.CommandType = CommandType.Text;

                    sqlSelect = "";
                    sqlSelect = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                
                    sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                    // Reopened here because the count query's finally has already closed it.
                    sqlMyConnectionIn.Open();
                    sqlReaderSelect = sqlCommandSelect.ExecuteReader();

                    k = 0;
                    if (sqlReaderSelect.HasRows)
                    {
                        while (sqlReaderSelect.Read())
                        {

                            // Guards against more rows arriving than were counted, for example a
                            // currency activated between the two queries; the extra rows are
                            // dropped. If fewer rows arrive, the trailing slots keep their default
                            // values.
                            if (k >= currency.Length)
                            {
                                break;
                            }

                            currency[k].International = sqlReaderSelect["International"].ToString();
                            currency[k].Name = sqlReaderSelect["Name"].ToString();
                            currency[k].Abbreviation = sqlReaderSelect["Abbreviation"].ToString();
                            // Boolean columns arrive as "True" or "False" text through ToString,
                            // which Convert.ToBoolean parses.
                            currency[k].Suffix = Convert.ToBoolean(sqlReaderSelect["Suffix"].ToString());
                            currency[k].Decimals = Convert.ToInt16(sqlReaderSelect["Decimals"].ToString());
                            currency[k].Round = Convert.ToDouble(sqlReaderSelect["Round"].ToString());
                            currency[k].Divider = Convert.ToBoolean(sqlReaderSelect["Divider"].ToString());
                            currency[k].StringDivider = sqlReaderSelect["StringDivider"].ToString();
                            currency[k].UseInternational = Convert.ToBoolean(sqlReaderSelect["UseInternational"].ToString());
                            currency[k].UseAbbreviation = Convert.ToBoolean(sqlReaderSelect["UseAbbreviation"].ToString());
                            currency[k].Ignore = Convert.ToDouble(sqlReaderSelect["Ignore"].ToString());
                            currency[k].Redebit = Convert.ToDouble(sqlReaderSelect["Redebit"].ToString());
                            currency[k].RoundUp = Convert.ToBoolean(sqlReaderSelect["RoundUp"].ToString());
                            currency[k].RoundDown = Convert.ToBoolean(sqlReaderSelect["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the Default member.
                            currency[k].Default = Convert.ToBoolean(sqlReaderSelect["DefaultCurrency"].ToString());

                            k++;
                        }
                    }
                }
                catch (SqlException sqlError)
                {
                    // A failure partway through leaves the new array partly filled, with the
                    // remaining entries at their defaults; the old array has already been
                    // replaced.
                    SqlExceptionError(sqlError);
                    
                }
                finally
                {
                    sqlMyConnectionIn.Close(); // close
                }
            }
        }
     
        /// <summary>
        /// Loads the single active Settings row into the form's number-range, price-group, reminder
        /// and file fields. When no active row exists, the same fields get fixed defaults, mostly 1
        /// or false. A SqlException raised while running the query leaves the fields as they were.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            
            SqlConnection sqlMyConnectionIn = new SqlConnection();
            SqlCommand sqlCommandSelect;
            SqlDataReader sqlReaderSelect;

            string sqlSelect = "";

            sqlMyConnectionIn = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = sqlMyConnectionIn;
                sqlCommandSelect.CommandType = CommandType.Text;

                sqlSelect = "";
                // TOP 1 means only one active row is used even if several exist; with no ORDER BY,
                // the server decides which one.
                sqlSelect = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";


                sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionIn.Open();
                sqlReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlReaderSelect.HasRows)
                {
                    sqlReaderSelect.Read();

                    // Each number series has a starting minimum, read as Int64, and an increment,
                    // read as Int32.
                    minimumCustomerNumber = Convert.ToInt64(sqlReaderSelect["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(sqlReaderSelect["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(sqlReaderSelect["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(sqlReaderSelect["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(sqlReaderSelect["TicketNumberIncrement"].ToString());

                    if (priceGroup != null)
                    {
                        try { priceGroup = null; }
                        catch (Exception sqlTest) { }
                    }
                    
                    // There are always five price groups, matching the five PriceGroupName
                    // columns; a fresh array replaces any old one.
                    priceGroup = new PriceGroup[5];

                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

                    priceGroup[0].Name = sqlReaderSelect["PriceGroupName1"].ToString();
                    priceGroup[1].Name = sqlReaderSelect["PriceGroupName2"].ToString();
                    priceGroup[2].Name = sqlReaderSelect["PriceGroupName3"].ToString();
                    priceGroup[3].Name = sqlReaderSelect["PriceGroupName4"].ToString();
                    priceGroup[4].Name = sqlReaderSelect["PriceGroupName5"].ToString();

                    // The first price group must have a name, so a blank one becomes "1", which is
                    // also its default when no settings row exists. Groups 2 to 5 may stay blank.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    minimumOrderNumber = Convert.ToInt64(sqlReaderSelect["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(sqlReaderSelect["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(sqlReaderSelect["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(sqlReaderSelect["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(sqlReaderSelect["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(sqlReaderSelect["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(sqlReaderSelect["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(sqlReaderSelect["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(sqlReaderSelect["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(sqlReaderSelect["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(sqlReaderSelect["CreditBillNumberIncrement"].ToString());

                    // Read as Int32 and then cast down to short to fit the fields.
                    maxBillRemind = (short)Convert.ToInt32(sqlReaderSelect["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(sqlReaderSelect["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(sqlReaderSelect["BillRemindMaxOneFee"].ToString());

                    boolRebillRees = Convert.ToBoolean(sqlReaderSelect["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(sqlReaderSelect["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The column value always replaces the field, so the null check above has no
                    // effect on the result.
                    strUpdateFeeDescription = sqlReaderSelect["BillRemindUpdateDescription"].ToString();

                    // The file option and folder fields are only set when a settings row exists;
                    // the default branch below leaves them unchanged.
                    noteFileOption = Convert.ToInt16(sqlReaderSelect["NoteFileOption"].ToString());
                    noteFileFolder = sqlReaderSelect["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(sqlReaderSelect["CustomerFileOption"].ToString());
                    customerFileFolder = sqlReaderSelect["CustomerFileFolder"].ToString();
                }
                else 
                { 
                    // Defaults used when no active Settings row exists: every series starts at 1
                    // and steps by 1.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    if (priceGroup != null)
                    {
                        try { priceGroup = null; }
                        catch (Exception sqlTest) { }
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
                    // Unlike the other defaults, separate order numbering is switched on.
                    separateOrderNumber = true;

                    minimumAgreementNumber = 1;
                    increamentAgreementNumber = 1;

                    minimumFeeNumber = 1;
                    increamentFeeNumber = 1;

                    minimumBillNumber = 1;
                    increamentBillNumber = 1;

                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;

                    // Reminder defaults: one reminder, a fee value of 1 and no single-fee limit.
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
            catch (SqlException sqlError)
            {
                // Only SqlException is handled and it is not rethrown; fields assigned before the
                // failure keep their new values and the rest keep their old ones.
                SqlExceptionError(sqlError);
            }
            finally
            {
                sqlMyConnectionIn.Close(); // close

            }
        }
    
        /// <summary>
        /// Returns how many rows of table match conditions, or -1 when the query fails. The key
        /// column is taken to be the table name plus ID: for table Bill and conditions "Active =
        /// 'True'", the query is SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active =
        /// 'True'. Both arguments go straight into the SQL text, so conditions must be a complete
        /// predicate; an empty string leaves a bare WHERE and the call returns -1.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand sqlCommandSelect;
            SqlDataReader sqlReaderSelect;
            string sqlSelect;

            // -1 marks failure; a successful count is never negative, so callers can tell the two
            // apart.
            long lResult = -1;

            SqlConnection sqlMyConnectionIn = new SqlConnection();

            sqlMyConnectionIn = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = sqlMyConnectionIn;
                sqlCommandSelect.CommandType = CommandType.Text;

                sqlSelect = "";
                sqlSelect = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionIn.Open();
                sqlReaderSelect = sqlCommandSelect.ExecuteReader();

                // COUNT always returns one row, so this branch is normally taken, and a table with
                // no matches yields 0.
                if (sqlReaderSelect.HasRows)
                {
                    sqlReaderSelect.Read();

                    // Converted as Int32 and then widened to long.
                    lResult = Convert.ToInt32(sqlReaderSelect["COUNT"].ToString());
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return -1;
            }
            finally
            {
                sqlMyConnectionIn.Close(); // close
            }

            return lResult;
        }
    
        /// <summary>
        /// Copies the first active agreement post matched by searchString into a new active
        /// AgreementPost row attached to newBillID. searchString is appended right after the Active
        /// condition, so it must begin with a connective such as " AND ". The copy gets a fresh
        /// number from GetNewPostNumber and creation and modification stamps with the current time
        /// and the logged-in user; every other value comes from the source row.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlMyConnectionIn = new SqlConnection();
            SqlCommand sqlCommandSelect;
            SqlCommand sqlCommandInsert;
            SqlDataReader sqlReaderSelect;
            string sqlSelect;
            string sqlInsert;
            DateTime dateTimeNow;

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

            string cnumber = "";
            
            orderAgreementID = "";
            templateAgreementID = "";
            amount = "";
            price = "";
            discount = "";
            vatText = "";
            vatPercent = "";
            length = "";
            billIntervall = "";
            billIntervallDays = "";
            description = "";
            startDate = "";
            billDate = "";

            sqlMyConnectionIn = ConnectToDatabase(databaseConnection2);

            // The post number is fetched before the source row is read, so it is taken even when
            // no matching row exists and nothing is inserted.
            cnumber = GetNewPostNumber();

            #region Get Data From Database

            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = sqlMyConnectionIn;
                sqlCommandSelect.CommandType = CommandType.Text;

                sqlSelect = "";
                sqlSelect = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText " +
                "FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;


                sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionIn.Open();
                sqlReaderSelect = sqlCommandSelect.ExecuteReader();

                // Only the first row is copied; with no match the method returns without
                // inserting.
                if (sqlReaderSelect.HasRows)
                {
                    sqlReaderSelect.Read();

                    orderAgreementID = sqlReaderSelect["OrderAgreementID"].ToString();
                    templateAgreementID = sqlReaderSelect["TemplateAgreementID"].ToString();
                    amount = sqlReaderSelect["Amount"].ToString();
                    price = sqlReaderSelect["Price"].ToString();
                    discount = sqlReaderSelect["Discount"].ToString();
                    vatText = sqlReaderSelect["VatText"].ToString();
                    vatPercent = sqlReaderSelect["VatPercent"].ToString();
                    length = sqlReaderSelect["Length"].ToString();
                    billIntervall = sqlReaderSelect["BillIntervall"].ToString();
                    billIntervallDays = sqlReaderSelect["BillIntervallDays"].ToString();
                    description = sqlReaderSelect["Description"].ToString();
                    startDate = sqlReaderSelect["StartDate"].ToString();
                    // Every value, including dates and numbers, is carried as its ToString text,
                    // so the insert relies on SQL Server converting the strings back to the column
                    // types.
                    billDate = sqlReaderSelect["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                sqlMyConnectionIn.Close(); // close
            } // finally

            // One timestamp feeds both DateCreated and DateModified, so the two match exactly.
            dateTimeNow = System.DateTime.Now;
            #endregion

            #region Insert New Data
            try
            {
                sqlCommandInsert = new SqlCommand();
                // The same connection object is reused; the select's finally has already closed
                // it, so it can be opened again below.
                sqlCommandInsert.Connection = sqlMyConnectionIn;
                sqlCommandInsert.CommandType = CommandType.Text;

                sqlInsert = "";
 
                sqlInsert = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                "VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                sqlCommandInsert.CommandText = string.Format(sqlInsert, this.Name);

                sqlCommandInsert.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommandInsert.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                sqlCommandInsert.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                sqlCommandInsert.Parameters.AddWithValue("@Number", cnumber ?? "");
                // Decimal values read through ToString may use a comma separator under the current
                // culture; replacing it with a dot turns "12,50" into "12.50" for the server to
                // convert.
                sqlCommandInsert.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@VatText", vatText);
                sqlCommandInsert.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@Description", description);
                sqlCommandInsert.Parameters.AddWithValue("@StartDate", startDate);
                sqlCommandInsert.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommandInsert.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow) ?? "");
                sqlCommandInsert.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow) ?? "");
                // The user name comes from the form's loggedInUser; a null name is stored as an
                // empty string.
                sqlCommandInsert.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommandInsert.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlMyConnectionIn.Open();
                SqlDataReader sqlReaderInsert = sqlCommandInsert.ExecuteReader();
            }
            catch (SqlException sqlError)
            {
                // A failed insert is reported and the method returns normally, so the caller
                // cannot tell success from failure.
                SqlExceptionError(sqlError);
            }
            finally
            {
                sqlMyConnectionIn.Close(); // close
            } // finally
            #endregion
        }
    
        /// <summary>
        /// Service-post counterpart of CopyAgreementPostToBill: it reads the first active
        /// ServicePost matched by searchString and inserts a copy on newBillID with a new number,
        /// current timestamps and the logged-in user. Service posts have no length, interval or
        /// start date, so only the order and template IDs, amount, price, discount, VAT,
        /// description and bill date are copied.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlMyConnectionIn = new SqlConnection();
            SqlCommand sqlCommandSelect;
            SqlCommand sqlCommandInsert;
            SqlDataReader sqlReaderSelect;
            string sqlSelect;
            string sqlInsert;
            DateTime dateTimeNow;

            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";

            string cnumber = "";

            orderServiceID = "";
            templateServiceID = "";
            amount = "";
            price = "";
            discount = "";
            vatText = "";
            vatPercent = "";
            description = "";
            billDate = "";

            sqlMyConnectionIn = ConnectToDatabase(databaseConnection2);

            // As in the agreement copy, the number is fetched before the lookup, even if nothing
            // ends up being copied.
            cnumber = GetNewPostNumber();

            #region Get Data From Database
            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = sqlMyConnectionIn;
                sqlCommandSelect.CommandType = CommandType.Text;

                sqlSelect = "";
                sqlSelect = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText " +
                "FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

            
                sqlCommandSelect.CommandText = string.Format(sqlSelect, this.Name);

                sqlMyConnectionIn.Open();
                sqlReaderSelect = sqlCommandSelect.ExecuteReader();

                // Only the first matching row is used; no match means no insert.
                if (sqlReaderSelect.HasRows)
                {
                    sqlReaderSelect.Read();

                    orderServiceID = sqlReaderSelect["OrderServiceID"].ToString();
                    templateServiceID = sqlReaderSelect["TemplateServiceID"].ToString();
                    amount = sqlReaderSelect["Amount"].ToString();
                    price = sqlReaderSelect["Price"].ToString();
                    discount = sqlReaderSelect["Discount"].ToString();
                    vatText = sqlReaderSelect["VatText"].ToString();
                    vatPercent = sqlReaderSelect["VatPercent"].ToString();
                  
                    description = sqlReaderSelect["Description"].ToString();
                    billDate = sqlReaderSelect["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                sqlMyConnectionIn.Close(); // close
            } // finally

            // One shared timestamp for both date columns of the new row.
            dateTimeNow = System.DateTime.Now;
            #endregion

            #region Insert New Data
            try
            {
                sqlCommandInsert = new SqlCommand();
                sqlCommandInsert.Connection = sqlMyConnectionIn;
                sqlCommandInsert.CommandType = CommandType.Text;

                sqlInsert = "";

                sqlInsert = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                "VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                sqlCommandInsert.CommandText = string.Format(sqlInsert, this.Name);

                sqlCommandInsert.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommandInsert.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                sqlCommandInsert.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                sqlCommandInsert.Parameters.AddWithValue("@Number", cnumber ?? "");
                // Comma decimal separators become dots, as in the agreement copy.
                sqlCommandInsert.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@VatText", vatText);
                sqlCommandInsert.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommandInsert.Parameters.AddWithValue("@Description", description);
                sqlCommandInsert.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommandInsert.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow) ?? "");
                sqlCommandInsert.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow) ?? "");
                sqlCommandInsert.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommandInsert.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlMyConnectionIn.Open();
                SqlDataReader sqlReaderInsert = sqlCommandInsert.ExecuteReader();
            }
            catch (SqlException sqlError)
            {
                // Errors are only reported; the caller gets no sign that the copy failed.
                SqlExceptionError(sqlError);
            }
            finally
            {
                sqlMyConnectionIn.Close(); // close
            } // finally
            #endregion
        }
    #endregion
    }
}
