/*
 * Works out the totals of a credit bill, refreshes the form's cached currency and settings data
 * from SQL Server, counts table rows, and copies single agreement and service posts onto a bill.
 * Every method gets a connection from ConnectToDatabase(databaseConnection2) and runs its queries
 * one after another. Each query opens the connection, and a finally block closes it again, so one
 * SqlConnection object serves several commands in turn. SQL errors go to SqlExceptionError, after
 * which the method returns early, with 0 or -1 where a value is expected. The currency array, the
 * priceGroup array and the numbering and reminder fields belong to the Print form and are
 * overwritten here for other code to read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    /// <summary>
    /// Summary description for Print.
    /// </summary>
	public partial class Print : System.Windows.Forms.Form
	{  
        /// <summary>
        /// Get the credit bill amount from the connected database
        /// </summary>
        /// <param name="type">1 = vat, 2 = amount (without vat), 3 = amount (with vat), 4 = number of posts</param>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Nothing is looked up when both the ID and the bill number are blank, and Trim means
            // that whitespace-only values count as blank too. Both arguments must be non-null,
            // because Trim is called on each of them.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            // Connect

            SqlConnection creditBillPostConnection = ConnectToDatabase(databaseConnection2);

            // The raw currency code is kept for the @Currency parameter, because the currency
            // variable itself is reused just below to hold an SQL fragment.
            string currencyValue = currency ?? "";

            // Currency
            if (currency != "")
            {
                // From here on, currency holds either an empty string or this WHERE fragment,
                // which only the bill-number queries append. A code such as EUR therefore becomes
                // the fragment, with EUR bound as @Currency. The currency filter applies only when
                // the bill is found by number, never when it is found by ID.
                currency = " AND CreditBill.Currency = @Currency";
            }

            SqlDataReader mySqlDataReader;
            SqlDataReader mySqlDataReader2;
            SqlDataReader mySqlDataReader3;

            // Credit Agreement Post
            double creditBillAgreementPostAmount;
            // These running totals collect net, gross, VAT and the row count. The service and fee
            // loops below also add into them, so by the end they hold the totals for all three
            // post kinds together.
            double creditBillAgreementPostAmountWithVat = 0;
            double creditBillAgreementPostAmountWithoutVat = 0;
            double creditBillAgreementPostVatAmount = 0;

            creditBillAgreementPostAmountWithoutVat = 0;
            creditBillAgreementPostAmountWithVat = 0;
            creditBillAgreementPostVatAmount = 0;
            // This counts every row read by the three queries, whatever each row's quantity, and
            // is returned when type is 4.
            double creditBillAgreementPostAmountNumber = 0;
            double agreementPostAmount;
            double agreementPostPrice;
            double agreementPostDiscount;
            double agreementPostBillIntervall;
            double agreementPostBillIntervallDays;
            double agreementPostVatPercent;

            string singlePostMySqlCommandString;
            // For agreement posts, the selected columns are passed to CalculateAgreementPrice,
            // which turns each row's price, amount, discount and billing interval into one net
            // amount.
            SqlCommand singlePostMySqlCommand = new SqlCommand();
            singlePostMySqlCommand.Connection = creditBillPostConnection;
            singlePostMySqlCommand.CommandType = CommandType.Text;
            singlePostMySqlCommandString = "";
            singlePostMySqlCommandString = "SELECT ";
            singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.Amount,";
            singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.Price,";
            singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.Discount,";
            singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.Length,";
            singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.BillIntervall,";
            singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.BillIntervallDays,";
            singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.VatPercent";

            // A non-empty ID selects the posts linked to that credit bill directly through
            // CreditAgreementPost. The check is not trimmed, so an ID made only of spaces still
            // takes this branch. Only active posts reached through active links are counted.
            if (creditBillID != "")
            {
                singlePostMySqlCommandString = singlePostMySqlCommandString + " FROM AgreementPost,CreditAgreementPost ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "WHERE ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.Active = 'True' AND ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditAgreementPost.Active = 'True' AND ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditAgreementPost.CreditBillID = @CreditBillID";
                singlePostMySqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
            }
            else
            {
                // Without an ID, the credit bill is found by its bill number through a join on
                // CreditBill, and only active credit bills match. If several active credit bills
                // share the number, their posts are all summed together.
                singlePostMySqlCommandString = singlePostMySqlCommandString + " FROM AgreementPost, CreditAgreementPost, CreditBill ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "WHERE ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "AgreementPost.Active = 'True' AND ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditAgreementPost.Active = 'True' AND ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND ";
                
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND ";
                
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditBill.BillNumber = @Number AND ";
                singlePostMySqlCommandString = singlePostMySqlCommandString + "CreditBill.Active = 'True'";
                // This appends either nothing or the currency filter built above, so it narrows
                // the number match to bills in that currency.
                singlePostMySqlCommandString = singlePostMySqlCommandString + currency;
                singlePostMySqlCommand.Parameters.AddWithValue("@Number", number);
                singlePostMySqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
            }

            // string.Format with the form's Name only replaces {0} items. This text has no braces,
            // so it passes through unchanged, but any brace later added to the SQL would be read
            // as a format item.
            singlePostMySqlCommand.CommandText = string.Format(singlePostMySqlCommandString, this.Name);

            try
            {
                // The connection is opened just for this query, and the finally block closes it,
                // which also ends the reader. That is why the same connection object can be opened
                // again for the service query.
                creditBillPostConnection.Open();
                mySqlDataReader = singlePostMySqlCommand.ExecuteReader();
                // An empty result leaves the totals untouched, and the method moves on to the next
                // post kind.
                if (mySqlDataReader.HasRows)
                {
                    while (mySqlDataReader.Read())
                    {
                        agreementPostAmount = Convert.ToDouble(mySqlDataReader["Amount"].ToString());
                        agreementPostPrice = Convert.ToDouble(mySqlDataReader["Price"].ToString());
                        agreementPostDiscount = Convert.ToDouble(mySqlDataReader["Discount"].ToString());
                        agreementPostBillIntervall = Convert.ToDouble(mySqlDataReader["BillIntervall"].ToString());
                        agreementPostBillIntervallDays = Convert.ToDouble(mySqlDataReader["BillIntervallDays"].ToString());
                        agreementPostVatPercent = Convert.ToDouble(mySqlDataReader["VatPercent"].ToString());

                        // CalculateAgreementPrice gives the net amount for one agreement post, and
                        // VAT is applied to that net amount on the next lines.
                        creditBillAgreementPostAmount = CalculateAgreementPrice(
                        agreementPostPrice,
                        agreementPostAmount,
                        agreementPostDiscount,
                        agreementPostBillIntervall,
                        agreementPostBillIntervallDays);
                        
                        creditBillAgreementPostAmountWithoutVat = creditBillAgreementPostAmountWithoutVat + creditBillAgreementPostAmount;
                        // Gross puts VAT on top of net. With a net of 200 and VatPercent 25, (25 +
                        // 100) / 100 * 200 = 250 is added.
                        creditBillAgreementPostAmountWithVat = (agreementPostVatPercent + 100) / 100 * creditBillAgreementPostAmount + creditBillAgreementPostAmountWithVat;
                        
                        // VAT alone is the given percentage of net, so 25 * 200 / 100 = 50. Net
                        // plus VAT therefore equals the gross added above.
                        creditBillAgreementPostVatAmount = (agreementPostVatPercent) * creditBillAgreementPostAmount / 100 + creditBillAgreementPostVatAmount;
                        creditBillAgreementPostAmountNumber = creditBillAgreementPostAmountNumber + 1; 
                    }

                }
            }
            catch (SqlException mySqlException)
            {
                // Any SQL error abandons the whole calculation and returns 0, throwing away the
                // totals gathered so far. A caller cannot tell a failed lookup from an empty
                // credit bill.
                SqlExceptionError(mySqlException);
                return 0;
            }
            finally
            {
                // Closing here is what lets the service query below open the same connection
                // again.
                creditBillPostConnection.Close();
            }

            // Service Post

            double creditBillServicePostAmountWithVat = 0;
            double creditBillServicePostAmountWithoutVat = 0;
            double creditBillServicePostVatAmount = 0;

            creditBillServicePostAmountWithVat = 0;
            creditBillServicePostVatAmount = 0;
            double creditBillServicePostAmountNumber = 0;

            double servicePostAmount;
            double servicePostPrice;
            double servicePostDiscount;
            double servicePostVatPercent;

            string servicePostMySqlCommandString;
            // Service posts are filtered in the same two ways as agreement posts, but their net
            // amount is computed inline from price, quantity and discount.
            SqlCommand servicePostMySqlCommand = new SqlCommand();
            servicePostMySqlCommand.Connection = creditBillPostConnection;
            servicePostMySqlCommand.CommandType = CommandType.Text;
            servicePostMySqlCommandString = "";
            servicePostMySqlCommandString = "SELECT ";
            servicePostMySqlCommandString = servicePostMySqlCommandString + "ServicePost.Amount,";
            servicePostMySqlCommandString = servicePostMySqlCommandString + "ServicePost.Price,";
            servicePostMySqlCommandString = servicePostMySqlCommandString + "ServicePost.Discount,";
            servicePostMySqlCommandString = servicePostMySqlCommandString + "ServicePost.VatPercent";

            // This is the same branch choice as for agreement posts: match on the credit bill ID
            // through CreditServicePost, or fall back to the bill number with the optional
            // currency filter.
            if (creditBillID != "")
            {
                servicePostMySqlCommandString = servicePostMySqlCommandString + " FROM ServicePost,CreditServicePost ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "WHERE ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "ServicePost.Active = 'True' AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditServicePost.Active = 'True' AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditServicePost.CreditBillID = @CreditBillID";
                servicePostMySqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
            }
            else
            {
                servicePostMySqlCommandString = servicePostMySqlCommandString + " FROM ServicePost, CreditServicePost, CreditBill ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "WHERE ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "ServicePost.Active = 'True' AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditServicePost.Active = 'True' AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditServicePost.CreditBillID = CreditBill.CreditBillID AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditBill.BillNumber = @Number AND ";
                servicePostMySqlCommandString = servicePostMySqlCommandString + "CreditBill.Active = 'True'";
                servicePostMySqlCommandString = servicePostMySqlCommandString + currency;
                servicePostMySqlCommand.Parameters.AddWithValue("@Number", number);
                servicePostMySqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
            }
                
            servicePostMySqlCommand.CommandText = string.Format(servicePostMySqlCommandString, this.Name);

            try
            {
                // This reopens the connection that the previous finally block closed.
                creditBillPostConnection.Open();
                mySqlDataReader2 = servicePostMySqlCommand.ExecuteReader();
                if (mySqlDataReader2.HasRows)
                {
                    while (mySqlDataReader2.Read())
                    {
                        // These columns are parsed the same way as above, so a NULL in any of them
                        // throws a FormatException here as well.
                        servicePostAmount = Convert.ToDouble(mySqlDataReader2["Amount"].ToString());
                        servicePostPrice = Convert.ToDouble(mySqlDataReader2["Price"].ToString());
                        servicePostDiscount = Convert.ToDouble(mySqlDataReader2["Discount"].ToString());
                        servicePostVatPercent = Convert.ToDouble(mySqlDataReader2["VatPercent"].ToString());

                        double creditBillQuantity =  servicePostAmount;
                        // Net is price times quantity minus a percentage discount. Price 100 and
                        // Amount 3 give 300, and Discount 10 then gives (100 - 10) / 100 * 300 =
                        // 270.
                        creditBillAgreementPostAmount = servicePostPrice * creditBillQuantity;
                        creditBillAgreementPostAmount = (100 - servicePostDiscount) / 100 * creditBillAgreementPostAmount;
                            
                        // Service rows add into the same running totals as agreement rows, so
                        // after this loop those totals cover both kinds. With VatPercent 25, the
                        // 270 above adds 270 net, 337.5 gross and 67.5 VAT.
                        creditBillAgreementPostAmountWithoutVat = creditBillAgreementPostAmountWithoutVat + creditBillAgreementPostAmount;
                        creditBillAgreementPostAmountWithVat = (servicePostVatPercent + 100) / 100 * creditBillAgreementPostAmount + creditBillAgreementPostAmountWithVat;
                            
                        creditBillAgreementPostVatAmount = (servicePostVatPercent) * creditBillAgreementPostAmount / 100 + creditBillAgreementPostVatAmount;
                        creditBillAgreementPostAmountNumber = creditBillAgreementPostAmountNumber + 1;
                    }
                }
            }
            catch (SqlException mySqlException)
            {
                // A failure here also discards the agreement totals already summed, and the method
                // returns 0.
                SqlExceptionError(mySqlException);
                return 0;
            }
            finally
            {
                creditBillPostConnection.Close();
            }

            // Credit Fee Post
                
            double creditBillFeePostAmount;
            double creditBillFeePostAmountWithVat = 0;
            double creditBillFeePostAmountWithoutVat = 0;
            double creditBillFeePostVatAmount = 0;

            creditBillFeePostAmount = 0;
            creditBillFeePostAmountWithVat = 0;
            creditBillFeePostVatAmount = 0;

            double creditBillFeePostAmountNumber = 0;

            double feePostPrice;
            double feePostVatPercent;

            string feePostMySqlCommandString;
            // Fee posts are priced as a flat amount per row, with no quantity and no discount.
            SqlCommand feePostMySqlCommand = new SqlCommand();
            feePostMySqlCommand.Connection = creditBillPostConnection;

            feePostMySqlCommand.CommandType = CommandType.Text;
            feePostMySqlCommandString = "";
            feePostMySqlCommandString = "SELECT ";
            feePostMySqlCommandString = feePostMySqlCommandString + "FeePost.Price,";
            feePostMySqlCommandString = feePostMySqlCommandString + "FeePost.VatPercent";

            // The same ID-or-number choice applies, with the currency filter used only on the
            // number path.
            if (creditBillID != "")
            {
                feePostMySqlCommandString = feePostMySqlCommandString + " FROM FeePost,CreditFeePost ";
                feePostMySqlCommandString = feePostMySqlCommandString + "WHERE ";
                feePostMySqlCommandString = feePostMySqlCommandString + "FeePost.Active = 'True' AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditFeePost.Active = 'True' AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditFeePost.FeePostID = FeePost.FeePostID AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditFeePost.CreditBillID = @CreditBillID";
                feePostMySqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
            }
            else
            {
                feePostMySqlCommandString = feePostMySqlCommandString + " FROM FeePost, CreditFeePost, CreditBill ";
                feePostMySqlCommandString = feePostMySqlCommandString + "WHERE ";
                feePostMySqlCommandString = feePostMySqlCommandString + "FeePost.Active = 'True' AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditFeePost.Active = 'True' AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditFeePost.FeePostID = FeePost.FeePostID AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditFeePost.CreditBillID = CreditBill.CreditBillID AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditBill.BillNumber = @Number AND ";
                feePostMySqlCommandString = feePostMySqlCommandString + "CreditBill.Active = 'True'";
                feePostMySqlCommandString = feePostMySqlCommandString + currency;
                feePostMySqlCommand.Parameters.AddWithValue("@Number", number);
                feePostMySqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
            }
                
            feePostMySqlCommand.CommandText = string.Format(feePostMySqlCommandString, this.Name);
                
            try
            {
                // The connection is opened a third time for the fee query and closed again in
                // finally.
                creditBillPostConnection.Open();
                mySqlDataReader3 = feePostMySqlCommand.ExecuteReader();
                if (mySqlDataReader3.HasRows)
                {
                    while (mySqlDataReader3.Read())
                    {
                        feePostPrice = Convert.ToDouble(mySqlDataReader3["Price"].ToString());
                        feePostVatPercent = Convert.ToDouble(mySqlDataReader3["VatPercent"].ToString());

                        // The fee price is taken as the net amount as it stands. With Price 50 and
                        // VatPercent 25, this row adds 50 net, 62.5 gross and 12.5 VAT.
                        creditBillFeePostAmount = feePostPrice;
                   
                        // The fee goes through the shared per-row variable, so the accumulation
                        // lines below match the other two loops and add fees into the same running
                        // totals.
                        creditBillAgreementPostAmount = creditBillFeePostAmount;
                            
                        creditBillAgreementPostAmountWithoutVat = creditBillAgreementPostAmountWithoutVat + creditBillAgreementPostAmount;
                        creditBillAgreementPostAmountWithVat = (feePostVatPercent + 100) / 100 * creditBillAgreementPostAmount + creditBillAgreementPostAmountWithVat;
                            
                        creditBillAgreementPostVatAmount = (feePostVatPercent) * creditBillAgreementPostAmount / 100 + creditBillAgreementPostVatAmount;
                        creditBillAgreementPostAmountNumber = creditBillAgreementPostAmountNumber + 1;
                    }
                }
            }
            catch (SqlException mySqlException)
            {
                // As with the other queries, a failure here returns 0 and drops all the totals
                // read from agreement and service posts.
                SqlExceptionError(mySqlException);
                return 0;
            }
            finally
            {
                creditBillPostConnection.Close();
            }

            // Return correct value depending on parameters

            if (type == 1)
            {
                // Type picks the figure to return: 1 is total VAT, 2 is net, 3 is gross and 4 is
                // the row count, and any other value gives 0. All three loops added into the
                // agreement totals, so the fee and service terms add zero to each sum.
                return creditBillFeePostVatAmount + creditBillServicePostVatAmount + creditBillAgreementPostVatAmount;
            }
            else if (type == 2)
            {
                return creditBillFeePostAmountWithoutVat + creditBillServicePostAmountWithoutVat + creditBillAgreementPostAmountWithoutVat;
            }
            else if (type == 3)
            {
                return creditBillFeePostAmountWithVat + creditBillServicePostAmountWithVat + creditBillAgreementPostAmountWithVat;
            }
            else if (type == 4)
            {
                // The row count comes back as a double. For example, two agreement rows, one
                // service row and one fee row give 4.
                return creditBillFeePostAmountNumber + creditBillServicePostAmountNumber + creditBillAgreementPostAmountNumber;
            }
            else
            {
                return 0;
            }
            
        }
        
        /// <summary>
        /// Overload
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // This calls the full version with an empty currency, so a lookup by bill number
            // appends no currency filter.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Update the currency from the connected database
        /// Only run if various rows are different from the standard currency
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            
            // Create a new SQL connection

            SqlConnection currencyConnection = new SqlConnection();
            
            // Connect

            currencyConnection = ConnectToDatabase(databaseConnection2);

            // Check if any currency is changed
            
            if(currency != null)
            {
                // A non-empty cached array is reloaded only when some Currency row was modified
                // recently. A null or empty array skips this check and always goes on to a full
                // reload.
                if(currency.Length > 0) // if a currency exists
                {
                    SqlCommand currencyCheckIfCommand;
                    
                    try
                    {
                        currencyCheckIfCommand = new SqlCommand();
                        currencyCheckIfCommand.Connection = currencyConnection;
                        currencyCheckIfCommand.CommandType = CommandType.Text;
                        
                        string currencyCheckIfString;
                        currencyCheckIfString = "";
                        currencyCheckIfString = "SELECT TOP 1 ";
                        currencyCheckIfString = currencyCheckIfString + "CurrencyID ";
                        currencyCheckIfString = currencyCheckIfString + "FROM Currency ";
                        currencyCheckIfString = currencyCheckIfString + "WHERE ";
                        // The cutoff is eight hours before now, formatted by ConvertToSqlDateTime
                        // and embedded as a quoted literal. At 14:00, any row modified after 06:00
                        // triggers a reload, even if an earlier call has already loaded that
                        // change.
                        currencyCheckIfString = currencyCheckIfString + " DateModified > '" +  ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";
                        currencyCheckIfCommand.CommandText = string.Format(currencyCheckIfString, this.Name);
                        
                        currencyConnection.Open();
                        SqlDataReader currencyCheckIfSqlDataReader = currencyCheckIfCommand.ExecuteReader();
                        int currencyCheckIfRows = 0;
                        // TOP 1 returns at most one row. Whether that row exists decides the path;
                        // its CurrencyID value itself is not used.
                        if (currencyCheckIfSqlDataReader.HasRows)
                        {
                             // has changed
                            currencyCheckIfSqlDataReader.Read();
                        }
                        else
                        {
                            // has not changed 
                            currencyConnection.Close();
                            // With no recent change, the cached currency array is kept as it is.
                            // The finally block still runs and closes the connection a second
                            // time, which SqlConnection allows.
                            return;
                        }
                        
                    }
                    catch (SqlException currencyCheckIfException)
                    {
                        SqlExceptionError(currencyCheckIfException);
                        // If the change check fails, the method stops and the cached array stays
                        // unchanged.
                        return;
                    }
                    finally
                    {
                        currencyConnection.Close();
                    }
                    
                }
                
            }
            
            // Get number of rows
            
            int numberOfRows = 0;

            SqlCommand currencyRowCommand;
            
            try
            {
                currencyRowCommand = new SqlCommand();
                currencyRowCommand.Connection = currencyConnection;
                currencyRowCommand.CommandType = CommandType.Text;


                string currencyRowCommandString;
                currencyRowCommandString = "";
                currencyRowCommandString = "SELECT ";
                // Active currencies are counted first so the array can be sized before the rows
                // are read.
                currencyRowCommandString = currencyRowCommandString + "COUNT (CurrencyID) AS 'COUNT' ";
                currencyRowCommandString = currencyRowCommandString + "FROM Currency ";
                currencyRowCommandString = currencyRowCommandString + "WHERE ";
                currencyRowCommandString = currencyRowCommandString + "Active = 'True'";
                currencyRowCommand.CommandText = string.Format(currencyRowCommandString, this.Name);

                currencyConnection.Open();
                SqlDataReader currencyRowSqlDataReader = currencyRowCommand.ExecuteReader();
                if (currencyRowSqlDataReader.HasRows)
                {
                    currencyRowSqlDataReader.Read();
                    numberOfRows = Convert.ToInt32(currencyRowSqlDataReader["COUNT"].ToString());
                }
                else
                {
                    numberOfRows = 0;
                }
            }
            catch (SqlException currencyRowException)
            {
                SqlExceptionError(currencyRowException);
                // A failed count also leaves the existing array in place, because the array is
                // only replaced after this point.
                return;
            }
            finally
            {
                currencyConnection.Close();
            }
            try // To empty the currency array settings
            {
                currency = null;
            }
            catch (System.Exception)
            {
            }

            // The field is replaced with a new array holding one fresh Currencies object per
            // active row, so no entry is null even if fewer rows are read below. Code that still
            // holds the old array keeps the old objects.
            currency = new Currencies[numberOfRows];

            for (int currencyCount = 0; currencyCount < currency.Length; currencyCount++)
            {
                currency[currencyCount] = new Currencies();
            }

            // With no active currencies, the field stays an empty array and no settings query
            // runs. Because the array is empty, the next call skips the change check and reloads
            // again.
            if (currency.Length > 0)
            {
                // Get currency settings

                SqlCommand currencyCommand;
            
                try
                {
                    currencyCommand = new SqlCommand();
                    currencyCommand.Connection = currencyConnection;
                    currencyCommand.CommandType = CommandType.Text;

                    string currencyCommandString;
                    currencyCommandString = "";
                    currencyCommandString = "SELECT ";
                    currencyCommandString = currencyCommandString + "International,";
                    currencyCommandString = currencyCommandString + "Name,";
                    currencyCommandString = currencyCommandString + "Abbreviation,";
                    currencyCommandString = currencyCommandString + "Suffix,";
                    currencyCommandString = currencyCommandString + "Decimals,";
                    currencyCommandString = currencyCommandString + "Round,";
                    currencyCommandString = currencyCommandString + "RoundUp,";
                    currencyCommandString = currencyCommandString + "RoundDown,";
                    currencyCommandString = currencyCommandString + "DefaultCurrency,";
                    currencyCommandString = currencyCommandString + "Divider,";
                    currencyCommandString = currencyCommandString + "StringDivider,";
                    currencyCommandString = currencyCommandString + "UseInternational,";
                    currencyCommandString = currencyCommandString + "UseAbbreviation,";
                    currencyCommandString = currencyCommandString + "Ignore,";
                    currencyCommandString = currencyCommandString + "Redebit ";
                    currencyCommandString = currencyCommandString + "FROM Currency ";
                    currencyCommandString = currencyCommandString + "WHERE ";
                    // This uses the same Active filter as the count. With no ORDER BY, the
                    // server's row order decides which index each currency gets.
                    currencyCommandString = currencyCommandString + " Active = 'True'";
                    currencyCommand.CommandText = string.Format(currencyCommandString, this.Name);

                    currencyConnection.Open();
                    SqlDataReader currencySqlDataReader = currencyCommand.ExecuteReader();
                    int currencyRows = 0;
                    if (currencySqlDataReader.HasRows)
                    {
                        // The index bound guards against more active rows appearing between the
                        // count and this query, and any extra rows are dropped. If fewer rows come
                        // back, the remaining entries keep their default values.
                        while (currencySqlDataReader.Read() && currencyRows < currency.Length)
                        {
                            currency[currencyRows].International = currencySqlDataReader["International"].ToString();
                            currency[currencyRows].Name = currencySqlDataReader["Name"].ToString();
                            currency[currencyRows].Abbreviation = currencySqlDataReader["Abbreviation"].ToString();
                            // Bit columns give True or False as text, which Convert.ToBoolean
                            // accepts. Numeric columns are parsed with the current culture, and a
                            // NULL in any of them becomes an empty string that Convert rejects
                            // with a FormatException, which is not caught here.
                            currency[currencyRows].Suffix = Convert.ToBoolean(currencySqlDataReader["Suffix"].ToString());
                            currency[currencyRows].Decimals = Convert.ToInt16(currencySqlDataReader["Decimals"].ToString());
                            currency[currencyRows].Round = Convert.ToDouble(currencySqlDataReader["Round"].ToString());
                            currency[currencyRows].Divider = Convert.ToBoolean(currencySqlDataReader["Divider"].ToString());
                            currency[currencyRows].StringDivider = currencySqlDataReader["StringDivider"].ToString();
                            currency[currencyRows].UseInternational = Convert.ToBoolean(currencySqlDataReader["UseInternational"].ToString());
                            currency[currencyRows].UseAbbreviation = Convert.ToBoolean(currencySqlDataReader["UseAbbreviation"].ToString());
                            currency[currencyRows].Ignore = Convert.ToDouble(currencySqlDataReader["Ignore"].ToString());
                            currency[currencyRows].Redebit = Convert.ToDouble(currencySqlDataReader["Redebit"].ToString());
                            currency[currencyRows].RoundUp = Convert.ToBoolean(currencySqlDataReader["RoundUp"].ToString());
                            currency[currencyRows].RoundDown = Convert.ToBoolean(currencySqlDataReader["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the Default property.
                            currency[currencyRows].Default = Convert.ToBoolean(currencySqlDataReader["DefaultCurrency"].ToString());
                            currencyRows = currencyRows + 1;
                        }
                    }
                }
                catch (SqlException currencyException)
                {
                    // A failure here leaves the newly allocated array full of blank entries
                    // instead of the previous currencies.
                    SqlExceptionError(currencyException);
                    return;
                }
                finally
                {
                    currencyConnection.Close();
                }
            }
        }
        
        /// <summary>
        /// Load the database settings from the connected database
        /// </summary>
        private void LoadDatabaseSettings()
        {
            // Create a new SQL connection

            SqlConnection databaseConnection = new SqlConnection();
            
            // Connect

            databaseConnection = ConnectToDatabase(databaseConnection2);

            // Grab settings

            SqlCommand databaseCommand;
            
            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string databaseCommandString;
                databaseCommandString = "";
                // This reads one active Settings row. With no ORDER BY, the server decides which
                // row is returned when several are active.
                databaseCommandString = "SELECT TOP 1 ";
                databaseCommandString = databaseCommandString + "CustomerNumberMin,";
                databaseCommandString = databaseCommandString + "CustomerNumberIncrement,";
                databaseCommandString = databaseCommandString + "CustomerNumberGenerate,";
                databaseCommandString = databaseCommandString + "TicketNumberMin,";
                databaseCommandString = databaseCommandString + "TicketNumberIncrement,";
                databaseCommandString = databaseCommandString + "PriceGroupName1,";
                databaseCommandString = databaseCommandString + "PriceGroupName2,";
                databaseCommandString = databaseCommandString + "PriceGroupName3,";
                databaseCommandString = databaseCommandString + "PriceGroupName4,";
                databaseCommandString = databaseCommandString + "PriceGroupName5,";
                databaseCommandString = databaseCommandString + "OrderNumberMin,";
                databaseCommandString = databaseCommandString + "OrderNumberIncrement,";
                databaseCommandString = databaseCommandString + "OrderNumberUseSeparate,";
                databaseCommandString = databaseCommandString + "OrderAgreementNumberMin,";
                databaseCommandString = databaseCommandString + "OrderAgreementNumberIncrement,";
                databaseCommandString = databaseCommandString + "OrderFeeNumberMin,";
                databaseCommandString = databaseCommandString + "OrderFeeNumberIncrement,";
                databaseCommandString = databaseCommandString + "BillNumberMin,";
                databaseCommandString = databaseCommandString + "BillNumberIncrement,";
                databaseCommandString = databaseCommandString + "CreditBillNumberMin,";
                databaseCommandString = databaseCommandString + "CreditBillNumberIncrement,";
                databaseCommandString = databaseCommandString + "BillRemindMax,";
                databaseCommandString = databaseCommandString + "BillRemindFee,";
                databaseCommandString = databaseCommandString + "BillRemindMaxOneFee,";
                databaseCommandString = databaseCommandString + "BillRemindRebill,";
                databaseCommandString = databaseCommandString + "BillRemindUpdate,";
                databaseCommandString = databaseCommandString + "BillRemindUpdateDescription,";
                databaseCommandString = databaseCommandString + "NoteFileOption,";
                databaseCommandString = databaseCommandString + "NoteFileFolder,";
                databaseCommandString = databaseCommandString + "CustomerFileOption,";
                databaseCommandString = databaseCommandString + "CustomerFileFolder ";
                databaseCommandString = databaseCommandString + "FROM Settings ";
                databaseCommandString = databaseCommandString + "WHERE ";
                databaseCommandString = databaseCommandString + "Active = 'True'";
                databaseCommand.CommandText = string.Format(databaseCommandString, this.Name);

                databaseConnection.Open();
                SqlDataReader databaseSqlDataReader = databaseCommand.ExecuteReader();
                // When a row is found, every numbering, price group, reminder and file setting is
                // copied from it into the form's fields.
                if (databaseSqlDataReader.HasRows == true)
                {
                    // Read the result
                    databaseSqlDataReader.Read();
                    // Numeric settings are parsed from text with the current culture. A NULL
                    // column gives an empty string, and Convert then throws a FormatException,
                    // which is not caught.
                    minimumCustomerNumber = Convert.ToInt64(databaseSqlDataReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(databaseSqlDataReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(databaseSqlDataReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(databaseSqlDataReader["TicketNumberMin"].ToString());	
                    increamentTicketNumber = Convert.ToInt32(databaseSqlDataReader["TicketNumberIncrement"].ToString());
                    
                    if (priceGroup != null)
                    {
                        try // To empty the priceGroup array settings
                        {
                            priceGroup = null;
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    
                    // There are always exactly five price groups, one per PriceGroupName column.
                    // Each is a fresh object, so objects held from an earlier load are not
                    // changed.
                    priceGroup = new PriceGroup[5];

                    for (int priceGroupCount = 0; priceGroupCount < priceGroup.Length; priceGroupCount++)
                    {
                        priceGroup[priceGroupCount] = new PriceGroup();
                    }

                    priceGroup[0].Name = databaseSqlDataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = databaseSqlDataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = databaseSqlDataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = databaseSqlDataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = databaseSqlDataReader["PriceGroupName5"].ToString();
                    
                    // The first price group always ends up with a name: a blank name becomes "1",
                    // the same value the fallback branch uses. Groups two to five may stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    minimumOrderNumber = Convert.ToInt64(databaseSqlDataReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(databaseSqlDataReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(databaseSqlDataReader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = Convert.ToInt64(databaseSqlDataReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(databaseSqlDataReader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(databaseSqlDataReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(databaseSqlDataReader["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = Convert.ToInt64(databaseSqlDataReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(databaseSqlDataReader["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(databaseSqlDataReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(databaseSqlDataReader["CreditBillNumberIncrement"].ToString());
                    // Reminder counts are parsed as int and then cast down to the short fields.
                    maxBillRemind = (short) Convert.ToInt32(databaseSqlDataReader["BillRemindMax"].ToString());
                    feeBillRemind = (short) Convert.ToInt32(databaseSqlDataReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(databaseSqlDataReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(databaseSqlDataReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(databaseSqlDataReader["BillRemindUpdate"].ToString());
                    
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    
                    // The description is taken as stored, and a NULL column becomes an empty
                    // string.
                    strUpdateFeeDescription = databaseSqlDataReader["BillRemindUpdateDescription"].ToString();

                    // The file options are parsed as short values, and the folders are kept as the
                    // stored text.
                    noteFileOption = Convert.ToInt16(databaseSqlDataReader["NoteFileOption"].ToString());
                    noteFileFolder = databaseSqlDataReader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(databaseSqlDataReader["CustomerFileOption"].ToString());
                    customerFileFolder = databaseSqlDataReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // if no defaults exist
                    minimumCustomerNumber = 1;
                    // With no active Settings row, every number series starts at 1 and steps by 1.
                    // Separate order numbering is switched on, while customer number generation
                    // and the reminder flags are off.
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;
                    
                    if (priceGroup != null)
                    {
                        priceGroup = null;
                    }
                    
                    priceGroup = new PriceGroup[5];
                    
                    for (int priceGroupCount = 0; priceGroupCount < priceGroup.Length; priceGroupCount++)
                    {
                        priceGroup[priceGroupCount] = new PriceGroup();
                    }

                    // The same naming rule as in the found branch applies: group one is named "1"
                    // and the rest are empty.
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
                    // The reminder maximum and the reminder fee are both set to 1 when no settings
                    // exist.
                    maxBillRemind = 1;
                    feeBillRemind = 1;
                    maxOneBillRemind = false;
                    boolRebillRees = false;
                    boolUpdateFeeDescription = false;
                    
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    
                    // This branch does not assign the note and customer file settings, so they
                    // keep whatever values they had before.
                    strUpdateFeeDescription = "";
                }

            }
            catch (SqlException databaseException)
            {
                // On failure, the settings keep their earlier values, apart from any already
                // assigned if the error happened partway through reading the row.
                SqlExceptionError(databaseException);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

        }
        
        /// <summary>
        /// Count the number of rows in a table
        /// </summary>
        /// <param name="table">Table to be checked</param>
        /// <param name="conditions">Conditions, ex: Active = 'True' </param>
        private long CountRowsInTable(string table, string conditions)
        {
            // -1 marks a failed query or a missing result row, which lets callers tell it apart
            // from a real count of 0.
            long numberOfRows = -1;

            // Connect

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;


                string databaseCommandString = "";
                databaseCommandString = "SELECT ";
                // The counted column is the table name followed by ID. For table Customer and
                // conditions Active = 'True', the text is SELECT COUNT (Customer.CustomerID) AS
                // 'COUNT' FROM Customer WHERE Active = 'True'. COUNT on a column skips rows where
                // that column is NULL.
                databaseCommandString = databaseCommandString + "COUNT (" + table + "." + table + "ID) AS 'COUNT' ";
                databaseCommandString = databaseCommandString + "FROM " + table + " ";
                databaseCommandString = databaseCommandString + "WHERE ";
                // conditions is inserted word for word after WHERE. It must be non-empty SQL,
                // because WHERE is always written.
                databaseCommandString = databaseCommandString + conditions;
                // Table and conditions end up inside the format string. A {0} in them is replaced
                // by the form's Name, and a stray brace makes string.Format throw a
                // FormatException, which is not caught here.
                databaseCommand.CommandText = string.Format(databaseCommandString, this.Name);

                databaseConnection.Open();
                SqlDataReader databaseSqlDataReader = databaseCommand.ExecuteReader();
                if (databaseSqlDataReader.HasRows)
                {
                    databaseSqlDataReader.Read();
                    // The count is parsed as an Int32 and widened to the long result.
                    numberOfRows = Convert.ToInt32(databaseSqlDataReader["COUNT"].ToString());
                }
                // Returning inside the try still runs the finally block, so the connection is
                // closed on this path as well.
                return numberOfRows;
            }
            catch (SqlException databaseException)
            {
                SqlExceptionError(databaseException);
                return -1;
            }
            finally
            {
                databaseConnection.Close();
            }
        }

        /// <summary>
        /// Copies Agreement Post to a Bill
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            // Create a new SQL connection

            SqlConnection agreementPostConnection = new SqlConnection();
            
            // Connect

            agreementPostConnection = ConnectToDatabase(databaseConnection2);

            // commands and data readers
            
            SqlCommand agreementPostCommand;
            SqlDataReader agreementPostSqlDataReader;

            // data holder text
            
            string orderAgreementID = ""; 
            string templateAgreementID = "";
            string agreementPostAmount = "";
            string agreementPostPrice = "";
            string agreementPostDiscount = ""; 
            string agreementPostVatText = "";
            string agreementPostVatPercent = "";
            string agreementPostLength = "";
            string agreementPostBillIntervall = "";
            string agreementPostBillIntervallDays = "";
            string agreementPostDescription = "";
            string agreementPostStartDate = "";
            string agreementPostBillDate = "";

            // The new post number is fetched before the source row is read, so it is obtained even
            // when no row matches and nothing is inserted.
            string newPostBillID = GetNewPostNumber();
            
            // Grab the data first
            
            try
            {
                agreementPostCommand = new SqlCommand();
                agreementPostCommand.Connection = agreementPostConnection;
                agreementPostCommand.CommandType = CommandType.Text;

                string agreementPostCommandString;
                agreementPostCommandString = "";
                agreementPostCommandString = "SELECT ";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.OrderAgreementID,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.TemplateAgreementID,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.Amount,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.Price,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.Discount,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.Length,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.BillIntervall,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.BillIntervallDays,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.Description,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.StartDate,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.BillDate,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.VatPercent,";
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.VatText ";
                agreementPostCommandString = agreementPostCommandString + "FROM AgreementPost ";
                agreementPostCommandString = agreementPostCommandString + "WHERE ";
                // searchString is appended straight after the Active test, so it must start with a
                // conjunction such as AND, or be empty to match any active post. Any braces in it
                // are also read by string.Format below.
                agreementPostCommandString = agreementPostCommandString + "AgreementPost.Active = 'True'" + searchString;
                agreementPostCommand.CommandText = string.Format(agreementPostCommandString, this.Name);

                agreementPostConnection.Open();
                agreementPostSqlDataReader = agreementPostCommand.ExecuteReader();
                if (agreementPostSqlDataReader.HasRows == true)
                {
                    // Only the first matching row is copied, even when searchString matches
                    // several. With no ORDER BY, the server decides which row comes first.
                    agreementPostSqlDataReader.Read();
                    // Values are kept as the reader's text so they can be passed back into the
                    // insert without any numeric parsing.
                    orderAgreementID = agreementPostSqlDataReader["OrderAgreementID"].ToString();	
                    templateAgreementID = agreementPostSqlDataReader["TemplateAgreementID"].ToString();			
                    agreementPostAmount = agreementPostSqlDataReader["Amount"].ToString();			
                    agreementPostPrice = agreementPostSqlDataReader["Price"].ToString();
                    agreementPostDiscount = agreementPostSqlDataReader["Discount"].ToString();				
                    agreementPostVatText = agreementPostSqlDataReader["VatText"].ToString();				
                    agreementPostVatPercent = agreementPostSqlDataReader["VatPercent"].ToString(); 
                    agreementPostLength = agreementPostSqlDataReader["Length"].ToString();
                    agreementPostBillIntervall = agreementPostSqlDataReader["BillIntervall"].ToString();			
                    agreementPostBillIntervallDays = agreementPostSqlDataReader["BillIntervallDays"].ToString();			
                    agreementPostDescription = agreementPostSqlDataReader["Description"].ToString();
                    agreementPostStartDate = agreementPostSqlDataReader["StartDate"].ToString();			
                    agreementPostBillDate = agreementPostSqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // When no post matches, nothing is inserted and the caller gets no signal. The
                    // finally block still closes the connection.
                    return;
                }

            }
            catch (SqlException agreementPostException)
            {
                SqlExceptionError(agreementPostException);
                return;
            }
            finally
            {
                agreementPostConnection.Close();
            }
            
            // Get date

            DateTime currentDate = DateTime.Now;
            
            // Insert the data
            
            try
            {
                // A new command is built for the insert on the same connection, which the finally
                // block above has closed.
                agreementPostCommand = new SqlCommand();
                agreementPostCommand.Connection = agreementPostConnection;
                agreementPostCommand.CommandType = CommandType.Text;


                string agreementPostCommandString = "";
                // The copy is set Active and gets the target bill's ID and the new post number.
                // All other business columns come from the source row, and the audit columns get
                // the current time and the logged-in user.
                agreementPostCommandString = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                agreementPostCommandString = agreementPostCommandString + "'True', ";					// Active
                agreementPostCommandString = agreementPostCommandString + "@BillID, ";			// BillID
                agreementPostCommandString = agreementPostCommandString + "@OrderAgreementID, ";	// OrderAgreementID
                agreementPostCommandString = agreementPostCommandString + "@TemplateAgreementID, ";	// TemplateAgreementID
                agreementPostCommandString = agreementPostCommandString + "@Number, ";		// Number
                agreementPostCommandString = agreementPostCommandString + "@Amount, ";	// Amount
                agreementPostCommandString = agreementPostCommandString + "@Price, ";	// Price
                agreementPostCommandString = agreementPostCommandString + "@Discount, ";	// Discount
                agreementPostCommandString = agreementPostCommandString + "@VatText, ";	// VatText
                agreementPostCommandString = agreementPostCommandString + "@VatPercent, ";	// VatPercent
                agreementPostCommandString = agreementPostCommandString + "@Length, ";	// Length
                agreementPostCommandString = agreementPostCommandString + "@BillIntervall, ";	// BillIntervall
                agreementPostCommandString = agreementPostCommandString + "@BillIntervallDays, ";	// BillIntervallDays
                agreementPostCommandString = agreementPostCommandString + "@Description, ";	// Description
                agreementPostCommandString = agreementPostCommandString + "@StartDate, ";	// StartDate
                agreementPostCommandString = agreementPostCommandString + "@BillDate, ";	// BillDate
                agreementPostCommandString = agreementPostCommandString + "@DateCreated, ";		// DateCreated
                agreementPostCommandString = agreementPostCommandString + "@DateModified, ";	// DateModified
                agreementPostCommandString = agreementPostCommandString + "@UserCreated, ";						// UserCreated
                agreementPostCommandString = agreementPostCommandString + "@UserModified)";							// UserModified
                agreementPostCommand.CommandText = string.Format(agreementPostCommandString, this.Name);

                // An empty string is bound wherever the bill ID or post number is null, so every
                // parameter carries a value.
                agreementPostCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                agreementPostCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                agreementPostCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                agreementPostCommand.Parameters.AddWithValue("@Number", newPostBillID ?? "");
                // Numbers were read as text in the current culture, which may use a comma as the
                // decimal separator. Replacing commas with dots turns text such as 12,5 into 12.5,
                // which the server can convert to the numeric column.
                agreementPostCommand.Parameters.AddWithValue("@Amount", agreementPostAmount.Replace(",", "."));
                agreementPostCommand.Parameters.AddWithValue("@Price", agreementPostPrice.Replace(",", "."));
                agreementPostCommand.Parameters.AddWithValue("@Discount", agreementPostDiscount.Replace(",", "."));
                agreementPostCommand.Parameters.AddWithValue("@VatText", agreementPostVatText);
                agreementPostCommand.Parameters.AddWithValue("@VatPercent", agreementPostVatPercent.Replace(",", "."));
                agreementPostCommand.Parameters.AddWithValue("@Length", agreementPostLength.Replace(",", "."));
                agreementPostCommand.Parameters.AddWithValue("@BillIntervall", agreementPostBillIntervall.Replace(",", "."));
                agreementPostCommand.Parameters.AddWithValue("@BillIntervallDays", agreementPostBillIntervallDays.Replace(",", "."));
                agreementPostCommand.Parameters.AddWithValue("@Description", agreementPostDescription);
                // Dates are passed as the text the reader produced in the current culture, and the
                // server converts that text back into the date column.
                agreementPostCommand.Parameters.AddWithValue("@StartDate", agreementPostStartDate);
                agreementPostCommand.Parameters.AddWithValue("@BillDate", agreementPostBillDate);
                // Both stamps use the same moment, so a fresh copy has equal DateCreated and
                // DateModified.
                agreementPostCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDate) ?? "");
                agreementPostCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate) ?? "");
                agreementPostCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                agreementPostCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                agreementPostConnection.Open();
                // ExecuteReader runs the INSERT. The reader it returns holds no rows and is ended
                // when finally closes the connection.
                SqlDataReader agreementPostSqlDataReader2 = agreementPostCommand.ExecuteReader();
                
            }
            catch (SqlException agreementPostException)
            {
                // A failed insert is reported, and the method returns without any indication to
                // the caller.
                SqlExceptionError(agreementPostException);
                return;
            }
            finally
            {
                agreementPostConnection.Close();
            }
        }

        /// <summary>
        /// Copies Service Post to a Bill
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            // Create a new SQL connection

            SqlConnection servicePostConnection = new SqlConnection();

            // Connect

            servicePostConnection = ConnectToDatabase(databaseConnection2);

            // command and data reader
            
            SqlCommand servicePostCommand;
            SqlDataReader servicePostSqlDataReader;

            // data holder text
            
            string orderServiceID = ""; 
            string templateServiceID = "";
            string servicePostAmount = "";
            string servicePostPrice = "";
            string servicePostDiscount = ""; 
            string servicePostVatText = "";
            string servicePostVatPercent = "";
            string servicePostDescription = "";
            string servicePostBillDate = "";

            // As with agreement posts, the new post number is fetched before the lookup, so it is
            // obtained even when nothing ends up being copied.
            string newServicePostBillID = GetNewPostNumber();
            
            // Grab the data first
            
            try
            {
                servicePostCommand = new SqlCommand();
                servicePostCommand.Connection = servicePostConnection;
                servicePostCommand.CommandType = CommandType.Text;

                string servicePostCommandString;
                servicePostCommandString = "";
                servicePostCommandString = "SELECT ";
                servicePostCommandString = servicePostCommandString + "ServicePost.OrderServiceID,";
                servicePostCommandString = servicePostCommandString + "ServicePost.TemplateServiceID,";
                servicePostCommandString = servicePostCommandString + "ServicePost.Amount,";
                servicePostCommandString = servicePostCommandString + "ServicePost.Price,";
                servicePostCommandString = servicePostCommandString + "ServicePost.Discount,";
                servicePostCommandString = servicePostCommandString + "ServicePost.Description,";
                servicePostCommandString = servicePostCommandString + "ServicePost.BillDate,";
                servicePostCommandString = servicePostCommandString + "ServicePost.VatPercent,";
                servicePostCommandString = servicePostCommandString + "ServicePost.VatText ";
                servicePostCommandString = servicePostCommandString + "FROM ServicePost ";
                servicePostCommandString = servicePostCommandString + "WHERE ";
                // searchString follows the Active test directly, so it must begin with a
                // conjunction such as AND or be empty. It is also part of the string.Format input,
                // so braces in it matter there.
                servicePostCommandString = servicePostCommandString + "ServicePost.Active = 'True'" + searchString;
                servicePostCommand.CommandText = string.Format(servicePostCommandString, this.Name);

                servicePostConnection.Open();
                servicePostSqlDataReader = servicePostCommand.ExecuteReader();
                if (servicePostSqlDataReader.HasRows == true)
                {
                    // Only the first matching service post is read, and with no ORDER BY the
                    // server chooses which one that is.
                    servicePostSqlDataReader.Read();
                    orderServiceID = servicePostSqlDataReader["OrderServiceID"].ToString();	
                    templateServiceID = servicePostSqlDataReader["TemplateServiceID"].ToString();			
                    servicePostAmount = servicePostSqlDataReader["Amount"].ToString();			
                    servicePostPrice = servicePostSqlDataReader["Price"].ToString();
                    servicePostDiscount = servicePostSqlDataReader["Discount"].ToString();				
                    servicePostVatText = servicePostSqlDataReader["VatText"].ToString();				
                    servicePostVatPercent = servicePostSqlDataReader["VatPercent"].ToString(); 
                    servicePostDescription = servicePostSqlDataReader["Description"].ToString();
                    servicePostBillDate = servicePostSqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // When no service post matches, the method ends without inserting anything and
                    // without telling the caller.
                    return;
                }

            }
            catch (SqlException servicePostException)
            {
                SqlExceptionError(servicePostException);
                return;
            }
            finally
            {
                servicePostConnection.Close();
            }
            
            // Get date

            DateTime currentDate = DateTime.Now;
            
            // Insert the data
            
            try
            {
                servicePostCommand = new SqlCommand();
                servicePostCommand.Connection = servicePostConnection;
                servicePostCommand.CommandType = CommandType.Text;


                string servicePostCommandString = "";
                // The copy gets Active, the target bill's ID and the new post number. Its order,
                // template, pricing, VAT, description and bill date come from the source row, and
                // the audit columns come from now and the logged-in user.
                servicePostCommandString = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                servicePostCommandString = servicePostCommandString + "'True', ";					// Active
                servicePostCommandString = servicePostCommandString + "@BillID, ";				// BillID
                servicePostCommandString = servicePostCommandString + "@OrderServiceID, ";		// OrderServiceID
                servicePostCommandString = servicePostCommandString + "@TemplateServiceID, ";		// TemplateServiceID
                servicePostCommandString = servicePostCommandString + "@Number, ";		// Number
                servicePostCommandString = servicePostCommandString + "@Amount, ";	// Amount
                servicePostCommandString = servicePostCommandString + "@Price, ";	// Price
                servicePostCommandString = servicePostCommandString + "@Discount, ";	// Discount
                servicePostCommandString = servicePostCommandString + "@VatText, ";	// VatText
                servicePostCommandString = servicePostCommandString + "@VatPercent, ";	// VatPercent
                servicePostCommandString = servicePostCommandString + "@Description, ";	// Description
                servicePostCommandString = servicePostCommandString + "@BillDate, ";	// BillDate
                servicePostCommandString = servicePostCommandString + "@DateCreated, ";		// DateCreated
                servicePostCommandString = servicePostCommandString + "@DateModified, ";	// DateModified
                servicePostCommandString = servicePostCommandString + "@UserCreated, ";						// UserCreated
                servicePostCommandString = servicePostCommandString + "@UserModified)";							// UserModified
                servicePostCommand.CommandText = string.Format(servicePostCommandString, this.Name);

                servicePostCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                servicePostCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                servicePostCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                servicePostCommand.Parameters.AddWithValue("@Number", newServicePostBillID ?? "");
                // Comma decimal separators from culture-formatted text are turned into dots, so
                // the server can convert values such as 99,5 to the numeric columns.
                servicePostCommand.Parameters.AddWithValue("@Amount", servicePostAmount.Replace(",", "."));
                servicePostCommand.Parameters.AddWithValue("@Price", servicePostPrice.Replace(",", "."));
                servicePostCommand.Parameters.AddWithValue("@Discount", servicePostDiscount.Replace(",", "."));
                servicePostCommand.Parameters.AddWithValue("@VatText", servicePostVatText);
                servicePostCommand.Parameters.AddWithValue("@VatPercent", servicePostVatPercent.Replace(",", "."));
                servicePostCommand.Parameters.AddWithValue("@Description", servicePostDescription);
                // The bill date is passed as the reader's culture-formatted text, which the server
                // converts back into a date.
                servicePostCommand.Parameters.AddWithValue("@BillDate", servicePostBillDate);
                servicePostCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDate) ?? "");
                servicePostCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate) ?? "");
                servicePostCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                servicePostCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                servicePostConnection.Open();
                // ExecuteReader performs the INSERT, and the returned reader is ended when finally
                // closes the connection.
                SqlDataReader servicePostSqlDataReader2 = servicePostCommand.ExecuteReader();
                
            }
            catch (SqlException servicePostException)
            {
                // A failed insert is reported through SqlExceptionError, and the method returns
                // with nothing copied.
                SqlExceptionError(servicePostException);
                return;
            }
            finally
            {
                servicePostConnection.Close();
            }
        }
    }
}
