/*
 * Computes the totals of a credit bill from its agreement, service and fee posts. It also loads
 * the active currencies and the program settings into fields of the form, counts rows, and copies
 * an agreement or service post onto another bill. All of this runs as SQL Server queries on the
 * connection returned by ConnectToDatabase(databaseConnection2). Each method reuses one
 * SqlConnection object, opening it for every query and closing it in a finally block so the next
 * step can reopen it. SQL errors go to SqlExceptionError, and the method then returns 0, -1 or
 * nothing instead of throwing. UpdateCurrenciesFromDatabase and LoadDatabaseSettings replace the
 * shared currency and priceGroup arrays and the numbering fields, so those fields hold usable
 * values only after these methods have run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Timers;

namespace Ekonomi
{
    public partial class VerificationList : System.Windows.Forms.Form
    {

        #region DB
        //Get Credit Bill Amount 
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Runs three queries, over agreement posts, service posts and fee posts, against one
            // credit bill and adds their rows into shared running sums; type then picks which sum
            // is returned. Both creditBillID and number must be non-null because Trim is called on
            // them. When both are blank the method returns 0 without touching the database.
            if ((creditBillID.Trim() == "" && number.Trim() == ""))
                return 0;

            // The names of these sums do not match their content. price is the net total, vat
            // collects the gross total (net plus VAT), amount collects only the VAT part, and
            // result counts every row read across all three tables.
            double vat = 0, amount = 0, price = 0, result = 0;
            price = 0;
            amount = 0;
            vat = 0;
            result = 0;
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            // The currency filter is used only in the branch that looks the bill up by number. A
            // lookup by creditBillID ignores currency.
            string currencyCondition = "";
            if (currency != "")
                currencyCondition = " AND CreditBill.Currency = @Currency";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                sqlCommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
								
                // A non-empty creditBillID joins straight on the credit link table. Otherwise the
                // bill is found through CreditBill by its BillNumber, and only active credit bills
                // count.
                if (creditBillID != "")
                    sqlCommandText = sqlCommandText + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                else
                    sqlCommandText = sqlCommandText + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number" +
                    " AND CreditBill.Active = 'True'" + currencyCondition;

                command.CommandText = String.Format(sqlCommandText, this.Name);
                // All three parameters are always added, even when the chosen SQL text does not
                // reference some of them.
                command.Parameters.AddWithValue("@CreditBillID", creditBillID);
                command.Parameters.AddWithValue("@Number", number ?? "");
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        short length = Convert.ToInt16(reader["Length"].ToString());

                        double price12 = CalculateAgreementPrice(
                            Convert.ToDouble(reader["Price"].ToString()),
                            Convert.ToDouble(reader["Amount"].ToString()),
                            Convert.ToDouble(reader["Discount"].ToString()),
                            Convert.ToDouble(reader["BillIntervall"].ToString()),
                            Convert.ToDouble(reader["BillIntervallDays"].ToString()));

                        price += price12;
                        // The gross amount scales the net amount by (VatPercent + 100) / 100. For
                        // example, a net of 200 at 25 percent adds 1.25 * 200 = 250 here and 25 *
                        // 200 / 100 = 50 to amount on the next line.
                        vat += ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100) * price12;
                        amount += (Convert.ToDouble(reader["VatPercent"].ToString())) * price12 / 100;
                        result++;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Any SQL error returns 0 for every type and discards whatever earlier sections
                // had already summed.
                SqlExceptionError(sqlEx);

                return 0;
            }
            finally
            {
                // Closing in finally means the same sqlCon can be opened again by the service
                // query below.
                sqlCon.Close();
            }



            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                // Service posts have no interval fields, so their net price is calculated inline
                // as price times quantity less the discount percentage.
                sqlCommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                    sqlCommandText = sqlCommandText + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                else
                    sqlCommandText = sqlCommandText + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number" +
                    " AND CreditBill.Active = 'True'" + currencyCondition;

                command.CommandText = String.Format(sqlCommandText, this.Name);
                command.Parameters.AddWithValue("@CreditBillID", creditBillID);
                command.Parameters.AddWithValue("@Number", number ?? "");
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCon.Open();

                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double tempPrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        // Example: Price 100, Amount 2 and Discount 10 give tempPrice 200 and
                        // servicePrice (90 / 100) * 200 = 180. With VatPercent 25 this adds 180 to
                        // price, 225 to vat and 45 to amount.
                        double servicePrice = ((100 - Convert.ToDouble(reader["Discount"].ToString())) / 100) * tempPrice;
                        price += servicePrice;
                        vat += ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100) * servicePrice;
                        amount += (Convert.ToDouble(reader["VatPercent"].ToString())) * servicePrice / 100;
                        result++;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return 0;
            }
            finally
            {
                sqlCon.Close();
            }

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                // Fee posts carry only a price and a VAT rate. Each fee row is taken at its full
                // price, with no quantity or discount applied.
                sqlCommandText = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                    sqlCommandText = sqlCommandText + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                else
                    sqlCommandText = sqlCommandText + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number" +
                    " AND CreditBill.Active = 'True'" + currencyCondition;

                command.CommandText = String.Format(sqlCommandText, this.Name);
                command.Parameters.AddWithValue("@CreditBillID", creditBillID);
                command.Parameters.AddWithValue("@Number", number ?? "");
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double feePrice = Convert.ToDouble(reader["Price"].ToString());
                        price += feePrice;
                        vat += ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100) * feePrice;
                        amount += (Convert.ToDouble(reader["VatPercent"].ToString())) * feePrice / 100;
                        result++;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return 0;
            }
            finally
            {
                sqlCon.Close();
            }

            // The type codes are 1 for the VAT part, 2 for the net total, 3 for the gross total
            // and 4 for the number of post rows. Any other code yields 0.
            if (type == 1)
                return amount;
            else if (type == 2)
                return price;
            else if (type == 3)
                return vat;
            else if (type == 4)
                return result;
            else return 0;
        }

        /// <summary>
        /// Uses an empty currency, which adds no currency filter to the lookup by bill number.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return (GetCreditBillAmount(creditBillID, number, type, ""));
        }


        #endregion

        

        #region Database:Load/Get


        /// <summary>
        /// Rebuilds the cached currency array from all active Currency rows. When a cache already
        /// exists, it first checks whether any currency was modified recently and keeps the cache
        /// unchanged if none was.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            // A null or empty array skips the freshness check, so the first call, or a call after
            // zero active currencies were found, always reloads.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlCon;
                    command.CommandType = CommandType.Text;
                    string sqlCommandText = "";
                    // The cutoff is eight hours before now. At 14:00, only rows with DateModified
                    // after 06:00 the same day count as changed.
                    DateTime DateOutOFDate = DateTime.Now.AddHours(-8);
                    sqlCommandText = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateOutOFDate) + "' ";
                    command.CommandText = String.Format(sqlCommandText, this.Name);
                    sqlCon.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                    }
                    else
                    {
                        // With no recent change, the method returns early and leaves the existing
                        // currency array in place.
                        sqlCon.Close();
                        return;
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    sqlCon.Close();
                }
            }

            #region Row Count
            // The count of active currencies sets the array size for the load below. On a SQL
            // error the method returns before the old array is discarded.
            int count = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                String sqlCommandText = "";
                sqlCommandText = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                command.CommandText = String.Format(sqlCommandText, this.Name);
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    count = Convert.ToInt32(reader["COUNT"].ToString());
                }
                else
                {
                    count = 0;
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion

            try
            {
                currency = null;
            }
            catch { }
            // From here on, the old cache is replaced. Each slot gets a fresh Currencies instance
            // so that missing rows still leave non-null entries.
            currency = new Currencies[count];
            for (int i = 0; i < currency.Length; i++)
            {
                currency[i] = new Currencies();
            }
            if (currency.Length > 0)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlCon;
                    command.CommandType = CommandType.Text;
                    string sqlCommandText = "";
                    sqlCommandText = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    command.CommandText = String.Format(sqlCommandText, this.Name);
                    sqlCon.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    int index = 0;
                    if (reader.HasRows)
                    {
                        // The index guard stops the loop from overrunning the array if more active
                        // rows exist now than when they were counted. If fewer exist, the trailing
                        // slots keep their default values.
                        while (reader.Read() && index < currency.Length)
                        {
                            currency[index].International = reader["International"].ToString();
                            currency[index].Name = reader["Name"].ToString();
                            currency[index].Abbreviation = reader["Abbreviation"].ToString();
                            // The bit columns arrive as "True" or "False" text through ToString,
                            // which Convert.ToBoolean parses. A NULL column produces an empty
                            // string and throws.
                            currency[index].Suffix = Convert.ToBoolean(reader["Suffix"].ToString());
                            currency[index].Decimals = Convert.ToInt16(reader["Decimals"].ToString());
                            currency[index].Round = Convert.ToDouble(reader["Round"].ToString());
                            currency[index].Divider = Convert.ToBoolean(reader["Divider"].ToString());
                            currency[index].StringDivider = reader["StringDivider"].ToString();
                            currency[index].UseInternational = Convert.ToBoolean(reader["UseInternational"].ToString());
                            currency[index].UseAbbreviation = Convert.ToBoolean(reader["UseAbbreviation"].ToString());
                            currency[index].Ignore = Convert.ToDouble(reader["Ignore"].ToString());
                            currency[index].Redebit = Convert.ToDouble(reader["Redebit"].ToString());
                            currency[index].RoundUp = Convert.ToBoolean(reader["RoundUp"].ToString());
                            currency[index].RoundDown = Convert.ToBoolean(reader["RoundDown"].ToString());
                            currency[index].Default = Convert.ToBoolean(reader["DefaultCurrency"].ToString());
                            index++;
                        }
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    sqlCon.Close();
                }
            }
        }




        /// <summary>
        /// Reads the first active Settings row into the form's numbering, price group, reminder and
        /// file fields. When no such row exists, it falls back to defaults of 1 for minimums and
        /// increments.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                String sqlCommandText = "";
                sqlCommandText = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                command.CommandText = String.Format(sqlCommandText, this.Name);
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    minimumCustomerNumber = Convert.ToInt64(reader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(reader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(reader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(reader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(reader["TicketNumberIncrement"].ToString());

                    if (priceGroup != null)
                    {
                        try
                        {
                                priceGroup = null;
                        }
                        catch { }
                    }
                    // Exactly five price groups are always created, one for each PriceGroupName
                    // column. Their names are the only values set here.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

                    priceGroup[0].Name=reader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = reader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = reader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = reader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = reader["PriceGroupName5"].ToString();
                    // The first price group must have a name, so a blank one becomes "1". The
                    // other four may stay blank.
                    if (priceGroup[0].Name.Trim() == "")
                        priceGroup[0].Name = "1";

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

                    // Values are parsed as Int32 and then cast to short, so a setting above 32767
                    // wraps instead of failing.
                    maxBillRemind = (short)Convert.ToInt32(reader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(reader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(reader["BillRemindMaxOneFee"].ToString());

                    boolRebillRees = Convert.ToBoolean(reader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(reader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                        strUpdateFeeDescription = "";
                    // The column value always overwrites strUpdateFeeDescription, so the null
                    // check above only matters if reading this column throws.
                    strUpdateFeeDescription = reader["BillRemindUpdateDescription"].ToString();
                    noteFileOption = Convert.ToInt16(reader["NoteFileOption"].ToString());
                    noteFileFolder = reader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(reader["CustomerFileOption"].ToString());
                    customerFileFolder = reader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // This default branch does not assign noteFileOption, noteFileFolder,
                    // customerFileOption or customerFileFolder, so those keep whatever values they
                    // held before the call.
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
                        catch { }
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
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
        }
        #endregion

        #region Database:Delete
       

        //Count Rows in Table
        private long CountRowsInTable(string table, string conditions)
        {
            // Returns the number of rows in table that match conditions, or -1 on a SQL error or
            // when no result row comes back. The table must have a key column named table plus
            // "ID".
            long rows = -1;

            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                // Both arguments are spliced into the SQL text as written, and WHERE is always
                // added, so conditions must be a non-empty SQL predicate. Example: table "Bill"
                // with conditions "Active = 'True'" gives SELECT COUNT (Bill.BillID) AS 'COUNT'
                // FROM Bill WHERE Active = 'True'.
                sqlCommandText = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                command.CommandText = String.Format(sqlCommandText, this.Name);
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The count is parsed as Int32 before being widened to long.
                    rows = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return -1;
            }
            finally
            {
                sqlCon.Close();
            }
            return rows;
        }


        /// <summary>
        /// Reads the first active AgreementPost that matches searchString and inserts a copy of it
        /// as a new active post under newBillID. The copy gets a fresh post number, the current
        /// time and the logged-in user. If nothing matches, nothing is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            #region Declarations
            string orderAgreementPostID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercentage = "";
            string length = "";
            string billIntervall = "";
            string billIntervallDays = "";
            string description = "";
            string startDate = "";
            string billDate = "";
            #endregion

            #region Get Data
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                // searchString is appended straight after the Active test, so it must begin with a
                // connector such as " AND ...", or be empty to match any active post.
                sqlCommandText = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" +  searchString;
                command.CommandText = String.Format(sqlCommandText, this.Name);
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Only the first returned row is copied, even when searchString matches
                    // several posts. With no ORDER BY, which row comes first is not fixed.
                    reader.Read();
                    orderAgreementPostID = reader["OrderAgreementID"].ToString();
                    templateAgreementID = reader["TemplateAgreementID"].ToString();
                    amount = reader["Amount"].ToString();
                    price = reader["Price"].ToString();
                    discount = reader["Discount"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercentage = reader["VatPercent"].ToString();
                    length = reader["Length"].ToString();
                    billIntervall = reader["BillIntervall"].ToString();
                    billIntervallDays = reader["BillIntervallDays"].ToString();
                    description = reader["Description"].ToString();
                    startDate = reader["StartDate"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    // Returning inside the try still runs the finally block, so the connection is
                    // closed.
                    return;
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion

            
            // The same timestamp is used for both DateCreated and DateModified, so the two columns
            // match on the new row.
            DateTime currentTime = DateTime.Now;

            #region Insert data
            try
            {

                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                sqlCommandText = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                   "'True', " //[Active]
                    + "@BillID, " //[BillID]
                    + "@OrderAgreementID, " //[OrderAgreementID]
                    + "@TemplateAgreementID, " //[TemplateAgreementID]
                    + "@Number, " //[Number]
                    + "@Amount, " //[Amount]
                    + "@Price, " //[Price]
                    + "@Discount, " //[Discount]
                    + "@VatText, " //[VatText]
                    + "@VatPercent, " //[VatPercent]
                    + "@Length, " //[Length]
                    + "@BillIntervall, " //[BillIntervall]
                    + "@BillIntervallDays, " //[BillIntervallDays]
                    + "@Description, " //[Description]
                    + "@StartDate, " //[StartDate]
                    + "@BillDate, " //[BillDate]
                    + "@DateCreated, " //[DateCreated]
                    + "@DateModified, " //[DateModified]
                    + "@UserCreated, " //[UserCreated]
                    + "@UserModified)"; //[UserModified]

                command.CommandText = String.Format(sqlCommandText, this.Name);
                command.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command.Parameters.AddWithValue("@OrderAgreementID", orderAgreementPostID);
                command.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                // The post number is requested only at insert time, after the source row has been
                // read successfully.
                command.Parameters.AddWithValue("@Number", GetNewPostNumber() ?? "");
                // The numeric values were read as text, and ToString under the current culture can
                // write a decimal comma. The comma becomes a dot before the value goes back to SQL
                // Server, so "12,5" is sent as "12.5".
                command.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                command.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatText);
                command.Parameters.AddWithValue("@VatPercent", vatPercentage.Replace(",", "."));
                command.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                command.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                command.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                // The dates are passed back as the text the reader produced, not as DateTime
                // values.
                command.Parameters.AddWithValue("@StartDate", startDate);
                command.Parameters.AddWithValue("@BillDate", billDate);
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime) ?? "");
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlCon.Open();
                // ExecuteReader runs the INSERT. The reader it returns holds no rows and is not
                // read.
                SqlDataReader reader = command.ExecuteReader();
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion
        }


        /// <summary>
        /// Does the same as CopyAgreementPostToBill for service posts. It copies the first active
        /// ServicePost that matches searchString onto newBillID, with a new number, the current
        /// time and the user. There are no length or interval fields to copy.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            #region Declarations
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercentage = "";
            string description = "";
            string billDate = "";
            #endregion

            #region Get Data
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                // As for agreement posts, searchString must start with " AND " or be empty,
                // because it is appended straight after the Active condition.
                sqlCommandText = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                command.CommandText = String.Format(sqlCommandText, this.Name);
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    orderServiceID = reader["OrderServiceID"].ToString();
                    templateServiceID = reader["TemplateServiceID"].ToString();
                    amount = reader["Amount"].ToString();
                    price = reader["Price"].ToString();
                    discount = reader["Discount"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercentage = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion

            // This one timestamp feeds both the created and modified columns of the copied service
            // post.
            DateTime currentTime = DateTime.Now;

            #region Insert data
            try
            {

                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon;
                command.CommandType = CommandType.Text;
                string sqlCommandText = "";
                sqlCommandText = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', " //[Active]
                    + "@BillID, " //[BillID]
                    + "@OrderServiceID, " //[OrderServiceID]
                    + "@TemplateServiceID, " //[TemplateServiceID]
                    + "@Number, " //[Number]
                    + "@Amount, " //[Amount]
                    + "@Price, " //[Price]
                    + "@Discount, " //[Discount]
                    + "@VatText, " //[VatText]
                    + "@VatPercent, " //[VatPercent]
                    + "@Description, " //[Description]
                    + "@BillDate, " //[BillDate]
                    + "@DateCreated, " //[DateCreated]
                    + "@DateModified, " //[DateModified]
                    + "@UserCreated, " //[UserCreated]
                    + "@UserModified)"; //[UserModified]

                command.CommandText = String.Format(sqlCommandText, this.Name);
                command.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                command.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                command.Parameters.AddWithValue("@Number", GetNewPostNumber() ?? "");
                // The commas in amount, price, discount and VAT rate are swapped for dots so the
                // decimal text parses in SQL Server. "1,5" is sent as "1.5".
                command.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                command.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatText);
                command.Parameters.AddWithValue("@VatPercent", vatPercentage.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                command.Parameters.AddWithValue("@BillDate", billDate);
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime) ?? "");
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlCon.Open();
                SqlDataReader reader = command.ExecuteReader();
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion
        }
        #endregion


    }
}
