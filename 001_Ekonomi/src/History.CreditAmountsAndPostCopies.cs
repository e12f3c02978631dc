/*
 * Computes credit-bill totals and post counts from agreement, service and fee posts, loads
 * currency and numbering settings into the form's fields, counts table rows, and copies agreement
 * or service posts onto another bill, all with plain SqlClient queries. Every method gets its
 * connection from ConnectToDatabase(databaseConnection2). It opens the connection only around one
 * command and closes it in a finally block, so one connection object can serve several queries in
 * turn. SQL errors go to SqlExceptionError, and the method then returns a neutral value (0, -1 or
 * nothing) instead of throwing. The settings loaders replace the form's shared currency and
 * priceGroup arrays and its numbering fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.DirectoryServices;
using System.IO.Compression;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Management;
using Microsoft.Win32;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace Ekonomi
{
    public partial class History : Form
    {
        /// <summary>
        /// Sums one credit bill over its agreement, service and fee posts and returns the figure
        /// chosen by type. The bill is found by CreditBillID, or by BillNumber with an optional
        /// currency filter when the ID is empty. Type 1 gives the VAT portion, 2 the pre-VAT total,
        /// 3 the total including VAT and 4 the number of posts. Any other type returns 0, and so do
        /// two blank identifiers. A SqlException in any of the three queries also returns 0 and
        /// discards the partial sums.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
        {
            // TYPE 1 = Moms totalt
            // TYPE 2 = Att betala Belopp ex moms
            // TYPE 3 = Att betala Belopp med moms
            // TYPE 4 = Antal Poster i Fakturan

            if (creditBillID.Trim() == "" && number.Trim() == "")
                return 0;

            // The *FixedSum values hold pre-VAT amounts and *IncVat adds each amount with its VAT.
            // *ExVat adds the VatPercent share of each amount, which is the VAT itself. *Rows
            // counts posts, all as doubles, so type 4 returns a count as a double.
            double totalFixedSum = 0;
            double agreementFixedSum = 0;
            double serviceFixedSum = 0;
            double serviceAmountIncVat = 0;
            double serviceAmountExVat = 0;
            double serviceRows = 0;
            double agreementAmountIncVat = 0;
            double agreementAmountExVat = 0;
            double agreementRows = 0;
            double feeFixedSum = 0;
            double feeAmountIncVat = 0;
            double feeAmountExVat = 0;
            double feeRows = 0;

            // The connection is only created here; each query block below opens it and closes it
            // again before the next block reopens it.
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // The caller's currency value is kept for the @Currency parameter, and the variable
            // itself is reused for the SQL fragment that only the bill-number queries append; an
            // empty currency adds no filter.
            string currencyValue = currency;
            if (currency != "")
                currency = " AND CreditBill.Currency = @Currency";

            //Read agreement rows
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // The ID branch joins the link table on CreditBillID alone. The number branch also
                // joins CreditBill to match BillNumber, require an active bill and apply the
                // optional currency fragment. Only active posts with active links are counted.
                strCommand = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                if (creditBillID != "")
                    strCommand += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                else
                    strCommand += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                // All three parameters are added in both branches, and parameters the text does
                // not reference are simply ignored; the ?? guards keep null from reaching
                // AddWithValue.
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@BillNumber", number ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");

                // Name is the form's Name property; Format only fills {0}-style placeholders, and
                // these command texts contain none, so the text passes through unchanged.
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                    while (myReader.Read())
                    {
                        Int16 intBillIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                        // Each agreement post's pre-VAT amount comes from CalculateAgreementPrice,
                        // given Price, Amount, Discount, BillIntervall and BillIntervallDays in
                        // that order, each parsed from the column's string form.
                        agreementFixedSum = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        totalFixedSum = totalFixedSum + agreementFixedSum;

                        // With VatPercent 25 on a 400 pre-VAT amount, (25 + 100) / 100 * 400 = 500
                        // is added to the with-VAT sum and 25 * 400 / 100 = 100 to the VAT sum.
                        // Services and fees use the same two formulas.
                        agreementAmountIncVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * agreementFixedSum + agreementAmountIncVat;
                        agreementAmountExVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * agreementFixedSum / 100 + agreementAmountExVat;

                        agreementRows = agreementRows + 1;
                    }

                // Closing here and again in finally does no harm, because Close on a closed
                // connection does nothing; the connection must be closed before the next block
                // opens it.
                myConnection.Close();
            }
            catch (SqlException f)
            {
                // An SQL error ends the whole calculation with 0 rather than returning the totals
                // gathered so far.
                SqlExceptionError(f);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }

            //Read service rows
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // Service posts have no billing interval, so their amount is priced straight from
                // Price, Amount and Discount.
                strCommand = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                    strCommand += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                else
                    strCommand += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@BillNumber", number ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                    while (myReader.Read())
                    {
                        // Example: Price 100 and Amount 2 give 200. Discount 10, a percentage,
                        // keeps (100 - 10) / 100 of that, which is 180, and 180 is added to the
                        // pre-VAT total.
                        serviceFixedSum = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        serviceFixedSum = ((100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100) * serviceFixedSum;
                        totalFixedSum = totalFixedSum + serviceFixedSum;

                        serviceAmountIncVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * serviceFixedSum + serviceAmountIncVat;
                        serviceAmountExVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * serviceFixedSum / 100 + serviceAmountExVat;

                        serviceRows = serviceRows + 1;
                    }

                myConnection.Close();
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }


            //Read fee rows
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // Fee posts carry only a price and a VAT rate; no quantity or discount applies,
                // and each Price is added as it stands.
                strCommand = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                    strCommand += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                else
                    strCommand += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@BillNumber", number ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");

                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                    while (myReader.Read())
                    {
                        // A fee priced 50 with VatPercent 25 adds 50 to the pre-VAT total, 62.5 to
                        // the with-VAT sum and 12.5 to the VAT sum, and counts as one row.
                        feeFixedSum = Convert.ToDouble(myReader["Price"].ToString());
                        totalFixedSum = totalFixedSum + feeFixedSum;

                        feeAmountIncVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * feeFixedSum + feeAmountIncVat;
                        feeAmountExVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * feeFixedSum / 100 + feeAmountExVat;

                        feeRows = feeRows + 1;

                    }
                myConnection.Close();
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }

            //Calculate
            if (type == 1)
                return agreementAmountExVat + serviceAmountExVat + feeAmountExVat;
            else if (type == 2)
                return totalFixedSum;
            else if (type == 3)
                return agreementAmountIncVat + serviceAmountIncVat + feeAmountIncVat;
            else if (type == 4)
                return agreementRows + serviceRows + feeRows;
            else
                return 0;
        }
        /// <summary>
        /// Overload for callers with no currency; the empty string makes the bill-number queries
        /// skip the currency filter.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Reloads the form's currency array from active Currency rows. When the array already
        /// holds entries, it first checks whether any Currency row changed in the last eight hours
        /// and returns without reloading if none did; a null or empty array always reloads. The
        /// reload counts active rows, creates that many default Currencies and then fills them in
        /// query order.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // The freshness check runs only when there is a cached array to keep.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    string strCommand = "";
                    // The cutoff is local time minus eight hours, formatted by
                    // ConvertToSqlDateTime and written into the text as a literal. Any row
                    // modified after it lets the method go on to the reload.
                    DateTime dtPrint = DateTime.Now.AddHours(-8);
                    strCommand = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dtPrint) + "' ";
                    myCommand.CommandText = string.Format(strCommand, Name);
                    myConnection.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    Int32 i = 0;
                    // Only whether a row exists matters; its value is never read, and after
                    // finally closes the connection the method falls through to the reload.
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                    }
                    else
                    {
                        // No recent change, so the current array is kept as it is.
                        myConnection.Close();
                        return;
                    }
                }
                catch (SqlException f)
                {
                    SqlExceptionError(f);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }

            }
            Int32 rows = 0;
            Int32 i1 = 0;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // The active count sets the array size; if this query fails, the method returns
                // before the existing array is touched.
                strCommand = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    rows = Convert.ToInt32(myReader["COUNT"].ToString());
                }
                else
                {
                    rows = 0;
                }
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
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
            {

            }

            // From here on the old array is replaced, so a failure in the load query below leaves
            // default-built entries, not the earlier currencies.
            currency = new Currencies[rows];

            // Each slot gets its own instance so the field assignments below have an object to
            // write into.
            for (i1 = 0; i1 < currency.Length; i1++)
            {
                currency[i1] = new Currencies();
            }

            // With no active currencies the array stays empty and the load query is skipped.
            if (currency.Length != 0)
            {

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    string strCommand = "";
                    strCommand = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    myCommand.CommandText = string.Format(strCommand, Name);
                    myConnection.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();

                    Int32 i = 0;
                    if (myReader.HasRows)
                    {
                        // The i < currency.Length bound stops writes past the end if more active
                        // rows come back than were counted; if fewer come back, the remaining
                        // slots keep their default values.
                        while (myReader.Read() && i < currency.Length)
                        {
                            currency[i].International = myReader["International"].ToString();
                            currency[i].Name = myReader["Name"].ToString();
                            currency[i].Abbreviation = myReader["Abbreviation"].ToString();
                            // Bit columns turn into "True" or "False" strings, which
                            // Convert.ToBoolean parses. Numeric columns go through ToString and
                            // Convert, and both use the current culture, so the round trip
                            // matches.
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
                            // The Default property is filled from the DefaultCurrency column.
                            currency[i].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());
                            i++;
                        }
                    }
                }
                catch (SqlException f)
                {
                    SqlExceptionError(f);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }

        }

        /// <summary>
        /// Loads numbering series, price-group names, reminder rules and file-folder settings from
        /// the first active Settings row into form fields. With no active row, every series starts
        /// at 1 with step 1 and the flags get fixed defaults. On a SqlException only the error
        /// handler runs, so the fields keep their earlier values.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // Only one row is read, and the reader is indexed by column name, so every name
                // read below must appear in this column list.
                strCommand = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // Each number series is read as a minimum (Int64) and an increment (Int32),
                    // both parsed from the column's string form.
                    minimumCustomerNumber = Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(myReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());

                    if (priceGroup != null)
                        try
                        {
                            priceGroup = null;
                        }
                        catch
                        {

                        }

                    // Exactly five price groups are always created, matching PriceGroupName1 to
                    // PriceGroupName5; a blank first name becomes "1" so at least one group has a
                    // name.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = myReader["PriceGroupName5"].ToString();
                    if (priceGroup[0].Name.Trim() == "")
                        priceGroup[0].Name = "1";

                    minimumOrderNumber = Convert.ToInt64(myReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(myReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(myReader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(myReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(myReader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(myReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(myReader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(myReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(myReader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(myReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(myReader["CreditBillNumberIncrement"].ToString());

                    // The reminder values are parsed as Int32 and then cast to Int16; in the
                    // default unchecked context a value above 32767 wraps around instead of
                    // throwing.
                    maxBillRemind = (Int16)Convert.ToInt32(myReader["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(myReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());

                    boolRebillRees = Convert.ToBoolean(myReader["BillRemindRebill"].ToString());

                    boolUpdateFeeDescription = Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                        strUpdateFeeDescription = "";
                    // The description comes straight from the row and replaces any earlier value.
                    strUpdateFeeDescription = myReader["BillRemindUpdateDescription"].ToString();

                    // noteFileOption and customerFileOption are read as Int16 codes next to their
                    // folder paths.
                    noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                    noteFileFolder = myReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                    customerFileFolder = myReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Used when no active Settings row exists: series start at 1 and step by 1,
                    // separate order numbering is on and the reminder limit and fee are 1. The
                    // file options and folders are left as they were.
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
                        catch
                        {

                        }
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

                    // Same five-group shape as the loaded case, with only the first group named.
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
                        strUpdateFeeDescription = "";
                    strUpdateFeeDescription = "";
                }
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Counts the rows of table that match conditions by counting its table + "ID" column, so
        /// the table needs a column named that way. For table Bill and conditions Active = 'True',
        /// the text is SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            // -1 is returned on an SQL error and also stays the result when no row is read.
            long returnValue = -1;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // conditions follows WHERE directly, so it must be a complete, non-empty
                // predicate; both arguments become part of the SQL text.
                strCommand = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader mReader = myCommand.ExecuteReader();

                if (mReader.HasRows)
                {
                    mReader.Read();
                    // The count is parsed as Int32 and then widened to the long return value.
                    returnValue = Convert.ToInt32(mReader["COUNT"].ToString());
                }
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }
            return returnValue;
        }


        /// <summary>
        /// Copies the first active AgreementPost that matches searchString into a new active post
        /// on bill newBillID, with a new post number and the current user and time. It makes two
        /// round trips on one connection: a SELECT that reads the source columns as strings, then
        /// an INSERT of those strings. If no row matches or the SELECT fails, nothing is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            string strAPost = "";

            //Gather data from the agreement post
            string OrderAgreementID = strAPost;
            // Every field starts as the empty string and is overwritten only when a source row is
            // found.
            string AgreementTemplateID = strAPost;
            string Amount = strAPost;
            string Price = strAPost;
            string Discount = strAPost;
            string VatText = strAPost;
            string VatPercent = strAPost;
            string Length = strAPost;
            string BillIntervall = strAPost;
            string BillIntervallDays = strAPost;
            string Description = strAPost;
            string PostStart = strAPost;
            string BillDate = strAPost;
            // The post number is requested before the lookup, so GetNewPostNumber runs even when
            // no source row exists.
            string PostNumber = GetNewPostNumber(); //Get a new post number

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // searchString is appended right after the Active test, so callers pass a fragment
                // that starts with AND, such as " AND AgreementPost.AgreementPostID = 5". If
                // several rows match, only the first one returned is copied.
                strCommand = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();

                    OrderAgreementID = myReader["OrderAgreementID"].ToString();
                    AgreementTemplateID = myReader["TemplateAgreementID"].ToString();

                    Amount = myReader["Amount"].ToString();
                    Price = myReader["Price"].ToString();
                    Discount = myReader["Discount"].ToString();
                    VatText = myReader["VatText"].ToString();
                    VatPercent = myReader["VatPercent"].ToString();

                    Length = myReader["Length"].ToString();
                    BillIntervall = myReader["BillIntervall"].ToString();
                    BillIntervallDays = myReader["BillIntervallDays"].ToString();
                    Description = myReader["Description"].ToString();
                    PostStart = myReader["StartDate"].ToString();
                    BillDate = myReader["BillDate"].ToString();
                }
                else
                    return;
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // One timestamp is taken so DateCreated and DateModified of the copy are identical.
            DateTime dtPrint = DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // The copy keeps the source's order and template links, pricing, VAT, length,
                // interval and dates. It gets newBillID, the new number and fresh audit columns.
                strCommand = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, " +
                    "@Amount, @Price, @Discount, " +
                    "@VatText, @VatPercent, @Length, @BillIntervall, " +
                    "@BillIntervallDays, @Description, @StartDate, @BillDate, " +
                    "@DateCreated, @DateModified, " +
                    "@UserCreated, @UserModified)";
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderAgreementID", OrderAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", AgreementTemplateID);
                myCommand.Parameters.AddWithValue("@Number", PostNumber ?? "");
                // ToString wrote the numbers with the current culture's decimal separator. Turning
                // commas into dots gives a form such as 12.5, which SQL Server can convert from
                // the string parameter.
                myCommand.Parameters.AddWithValue("@Amount", Amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", Discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", VatText);
                myCommand.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", Length.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", BillIntervall.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", BillIntervallDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", Description);
                // The dates are passed as the strings the reader produced, and the server converts
                // them.
                myCommand.Parameters.AddWithValue("@StartDate", PostStart);
                myCommand.Parameters.AddWithValue("@BillDate", BillDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtPrint));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtPrint));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                // ExecuteReader runs the INSERT; no result is read, and finally closes the
                // connection.
                SqlDataReader myReader = myCommand.ExecuteReader();
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Service-post counterpart of CopyAgreementPostToBill, with the same read-then-insert
        /// steps on one connection and the same searchString rule against ServicePost. It has no
        /// length, interval or start-date columns. No match or an SQL error leaves the bill
        /// unchanged.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            //Gather data from the service post
            string strSPost = "";
            string OrderServiceID = strSPost;
            string ServiceTemplateID = strSPost;
            string Amount = strSPost;
            string Price = strSPost;
            string Discount = strSPost;
            string VatText = strSPost;
            string VatPercent = strSPost;
            string Description = strSPost;
            string BillDate = strSPost;
            // As with agreement posts, the number is fetched before it is known whether a source
            // row exists.
            string PostNumber = GetNewPostNumber(); //Get a new post number

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // Only the first matching active ServicePost is read; its numeric columns come
                // back as strings in the current culture's format.
                strCommand = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();

                    OrderServiceID = myReader["OrderServiceID"].ToString();
                    ServiceTemplateID = myReader["TemplateServiceID"].ToString();

                    Amount = myReader["Amount"].ToString();
                    Price = myReader["Price"].ToString();
                    Discount = myReader["Discount"].ToString();
                    VatText = myReader["VatText"].ToString();
                    VatPercent = myReader["VatPercent"].ToString();

                    Description = myReader["Description"].ToString();
                    BillDate = myReader["BillDate"].ToString();
                }
                else
                    return;
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            DateTime dtPrint = DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string strCommand = "";
                // The new row points at newBillID and keeps the source's OrderServiceID and
                // TemplateServiceID links.
                strCommand = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, " +
                    "@Amount, @Price, @Discount, " +
                    "@VatText, @VatPercent, @Description, @BillDate, " +
                    "@DateCreated, @DateModified, " +
                    "@UserCreated, @UserModified)";
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderServiceID", OrderServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", ServiceTemplateID);
                myCommand.Parameters.AddWithValue("@Number", PostNumber ?? "");
                // The comma-to-dot replacement covers Amount, Price, Discount and VatPercent, as
                // in the agreement copy.
                myCommand.Parameters.AddWithValue("@Amount", Amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", Discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", VatText);
                myCommand.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", Description);
                myCommand.Parameters.AddWithValue("@BillDate", BillDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtPrint));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtPrint));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myCommand.CommandText = string.Format(strCommand, Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }
    }
}
