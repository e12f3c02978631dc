/*
 * Finds or creates credit bills and the credit rows that tie service, agreement and fee posts to
 * them, on a form that also raises admin users to full rights. CreateCreditBill reuses an open
 * credit bill for a customer and currency, or inserts a new one numbered from GetLatestValue; its
 * shorter overloads fill in the bill date and the finalise flag. The three post methods each check
 * whether their post is already on a live credit bill, and otherwise insert a link row under the
 * given bill. Each database step gets a connection from ConnectToDatabase and closes it in a
 * finally block. A SqlException is passed to SqlExceptionError and the method returns an empty
 * string, and every insert is followed by an InsertLogEntry call.
 */
using System;
using System.Data;
using System.Management;
using System.Windows.Forms;
using ZXing;
using BarcodeLib;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Data.Odbc;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms.DataVisualization.Charting;
using Ekonomi;
using System.DirectoryServices.ActiveDirectory;

namespace Ekonomi
{
    public partial class PrintBill : Form
    {
        /// <summary>
        /// Acts only when loggedInUser.Admin is true. It overwrites the read, save-new,
        /// save-changes and delete rights of each area with UserAccess.Full, sets the search-result
        /// caps to 32766 and switches on the feature flags, so whatever rights were loaded for an
        /// admin are replaced. A non-admin user is left exactly as loaded.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full; 
                // Search caps are set only for the areas that have a MaxSearchResults member here:
                // customer, order, bill, payment, document and offer.
                loggedInUser.CustomerMaxSearchResults = 32766;

                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;

                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;

                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;

                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;

                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;

                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;

                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;

                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;

                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;   
                           
                // Feature switches are plain booleans rather than UserAccess levels, so they are
                // simply set to true.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }


        // ***** Create CreditBill methods *****
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // Returns the ID of an open credit bill for this customer and currency, creating one
            // if none exists; an empty string means a database error or a failed number lookup.
            // Open means Active, not Billed, not Accounted and not Terminated, so a bill that was
            // finalised or accounted is never reused and a new one is started instead. When an
            // existing bill is found, billDate and finaliseCreditBill are not used and no log
            // entry is written.
            string    resultString = "";

            // The same SqlConnection object serves all three queries below. Each step closes it in
            // its finally block because Open on an already open connection throws, and that close
            // is what lets the next step reopen it.
            SqlConnection    conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmdFindCreditBill = new SqlCommand();
                cmdFindCreditBill.Connection = conn;
                cmdFindCreditBill.CommandType = CommandType.Text;
                string    sqlString = "";
                // If several open bills match, only the first row returned is read, and with no
                // ORDER BY the server decides which one that is.
                sqlString = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";

                // The query has no {0} placeholder, so string.Format returns it unchanged and
                // this.Name never reaches the SQL; the same holds for every Format call in this
                // class.
                cmdFindCreditBill.CommandText = string.Format(sqlString, this.Name);
                // Null arguments are sent as empty strings, so a null customer or currency matches
                // only rows stored with an empty value.
                cmdFindCreditBill.Parameters.AddWithValue("@Currency", currency ?? "");
                cmdFindCreditBill.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                conn.Open();
                SqlDataReader drFindCreditBill = cmdFindCreditBill.ExecuteReader();

                if (drFindCreditBill.HasRows == true)
                {
                    drFindCreditBill.Read();
                    resultString = drFindCreditBill["CreditBillID"].ToString();
                }
            }
            catch (SqlException Ex)
            {
                SqlExceptionError(Ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            if (string.IsNullOrEmpty(resultString))
            {
                DateTime dateTime = System.DateTime.Now;

                // Takes the highest BillNumber over every credit bill, active or not, because
                // searchOnlyActive is false. An SQL error there yields "" and stops here without
                // creating a bill, whereas an empty table yields "0".
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is that maximum plus increamentCreditBillNumber, raised to
                // minimumCreditBillNumber when lower. Example: a maximum of 1040 with an increment
                // of 1 gives 1041, and with a minimum of 5000 the bill would get 5000 instead.
                // Convert.ToInt32 throws FormatException when the stored maximum is not integer
                // text.
                String venueBillNumber = Convert.ToString((Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber));

                if (Convert.ToInt32(venueBillNumber) < minimumCreditBillNumber)
                { venueBillNumber = minimumCreditBillNumber.ToString(); }

                // Address fields default to empty, so a customer ID with no Customer row still
                // gets a credit bill, just with a blank billing address.
                String billSelectName = "", billSelectAddress1 = "", billSelectAddress2 = "", billSelectZipCode = "", billSelectCity = "", billSelectCountry = "";

                try
                {
                    SqlCommand cmdCustomer = new SqlCommand();
                    cmdCustomer.Connection = conn;
                    cmdCustomer.CommandType = CommandType.Text;
                    string sqlStringCustomer = "";
                    // The billing address is read here and written as values into the new credit
                    // bill row, so the bill carries its own copy of the address.
                    sqlStringCustomer = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";

                    cmdCustomer.CommandText = string.Format(sqlStringCustomer, this.Name);
                    cmdCustomer.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    conn.Open();
                    SqlDataReader drCustomer = cmdCustomer.ExecuteReader();

                    if (drCustomer.HasRows == true)
                    {
                        drCustomer.Read();
                        billSelectName = drCustomer["BillName"].ToString();
                        billSelectAddress1 = drCustomer["BillAddress1"].ToString();
                        billSelectAddress2 = drCustomer["BillAddress2"].ToString();
                        billSelectZipCode = drCustomer["BillZipCode"].ToString();
                        billSelectCity = drCustomer["BillCity"].ToString();
                        billSelectCountry = drCustomer["BillCountry"].ToString();
                    }
                }
                catch (SqlException Ex)
                {
                    SqlExceptionError(Ex);
                    return "";
                }
                finally
                {
                    conn.Close();
                }

                try
                {
                    SqlCommand    cmdInsertNewCreditBill = new SqlCommand();
                    cmdInsertNewCreditBill.Connection = conn;
                    cmdInsertNewCreditBill.CommandType = CommandType.Text;
                    string sqlString2 = "";     
                    
                    // Bill number, dates and the boolean flags are written as literal text, while
                    // customer, currency, address and user values go in as parameters. Billed
                    // takes finaliseCreditBill as "True" or "False", so passing true creates a
                    // bill that the open-bill search above will not find again. The trailing
                    // select @@identity returns the new CreditBillID in the same batch, read as
                    // IdentityNo1.
                    sqlString2 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', '" + venueBillNumber + "', @CustomerID, '" + ConvertToSqlDate(billDate) + "', '" + finaliseCreditBill.ToString() + "', @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + ConvertToSqlDateTime(dateTime) + "', '" + ConvertToSqlDateTime(dateTime) + "', @UserName, @UserName); select @@identity as IdentityNo1";

                    cmdInsertNewCreditBill.CommandText = string.Format(sqlString2, this.Name);
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@BillName", billSelectName);
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@BillAddress1", billSelectAddress1);
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@BillAddress2", billSelectAddress2);
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@BillZipCode", billSelectZipCode);
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@BillCity", billSelectCity);
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@BillCountry", billSelectCountry);
                    cmdInsertNewCreditBill.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    conn.Open();
                    SqlDataReader drInsertNewCreditBill = cmdInsertNewCreditBill.ExecuteReader();

                    // If the insert returns no row, resultString stays empty, and that empty ID is
                    // both logged and returned.
                    if (drInsertNewCreditBill.HasRows == true)
                    {
                        drInsertNewCreditBill.Read();
                        resultString = drInsertNewCreditBill["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException Ex)
                {
                    SqlExceptionError(Ex);
                    return "";
                }
                finally
                {
                    conn.Close();
                }

                // Logged as an Insert against CreditBill with the new ID; this is reached only
                // when the number lookup and all three queries ran without a SqlException.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", resultString);
            }
            return resultString;
        }


        /// <summary>
        /// Creates or reuses an open credit bill with the given date, with Billed set to false on a
        /// new bill.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }


        /// <summary>
        /// Same as above, with the current local time as the bill date.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime dateTime = System.DateTime.Now;
            return CreateCreditBill(customerID, currency, dateTime, false);
        }


        /// <summary>
        /// Returns the ID of the CreditServicePost that links servicePostID to a credit bill,
        /// inserting one under creditBillID if none exists; an empty string means a database error.
        /// The search covers active links on any active, non-terminated credit bill, not only
        /// creditBillID. A service post already credited elsewhere therefore returns that existing
        /// link and is not linked twice, while a link whose bill was terminated no longer counts.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string    resultString = "";

            SqlConnection    conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmdFindCreditServicePost = new SqlCommand();
                cmdFindCreditServicePost.Connection = conn;
                cmdFindCreditServicePost.CommandType = CommandType.Text;
                string sqlString1 = "";
                
                sqlString1 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                // As in CreateCreditBill, the connection is closed in finally so the insert below
                // can reopen the same object.
                cmdFindCreditServicePost.CommandText = string.Format(sqlString1, this.Name);
                cmdFindCreditServicePost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                conn.Open();
                SqlDataReader drCreditServicePost = cmdFindCreditServicePost.ExecuteReader();

                if (drCreditServicePost.HasRows == true)
                {
                    drCreditServicePost.Read();
                    resultString = drCreditServicePost["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException Ex)
            {
                SqlExceptionError(Ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            if (string.IsNullOrEmpty(resultString))
            {
                DateTime dateTime = System.DateTime.Now;

                try
                {
                    SqlCommand    cmdInsertNewCreditServicePost = new SqlCommand();
                    cmdInsertNewCreditServicePost.Connection = conn;
                    cmdInsertNewCreditServicePost.CommandType = CommandType.Text;
                    string sqlString2 = "";     

                    // The link is inserted with Active true and Terminated false, so the search
                    // above finds it on the next call; the new identity comes back as IdentityNo2.
                    sqlString2 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateTime) + "', '" + ConvertToSqlDateTime(dateTime) + "', @UserName, @UserName); select @@identity as IdentityNo2";

                    cmdInsertNewCreditServicePost.CommandText = string.Format(sqlString2, this.Name);
                    cmdInsertNewCreditServicePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsertNewCreditServicePost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    cmdInsertNewCreditServicePost.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    conn.Open();
                    SqlDataReader drInsertNewCreditServicePost = cmdInsertNewCreditServicePost.ExecuteReader();

                    if (drInsertNewCreditServicePost.HasRows == true)
                    {
                        drInsertNewCreditServicePost.Read();
                        resultString = drInsertNewCreditServicePost["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException Ex)
                {
                    SqlExceptionError(Ex);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                // A new link is logged as an Update of the parent credit bill, not as an insert
                // into CreditServicePost; a link that already existed logs nothing.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return resultString;
        }


        /// <summary>
        /// Same find-or-insert as CreateCreditServicePost, for agreement posts: an agreement post
        /// already on any live credit bill returns its existing CreditAgreementPostID, and
        /// creditBillID is then ignored.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string resultString = "";

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmdFindCreditAgreementPost = new SqlCommand();
                cmdFindCreditAgreementPost.Connection = conn;
                cmdFindCreditAgreementPost.CommandType = CommandType.Text;
                string sqlString1 = "";

                sqlString1 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                cmdFindCreditAgreementPost.CommandText = string.Format(sqlString1, this.Name);
                cmdFindCreditAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                conn.Open();
                SqlDataReader drCreditAgreementPost = cmdFindCreditAgreementPost.ExecuteReader();

                if (drCreditAgreementPost.HasRows == true)
                {
                    drCreditAgreementPost.Read();
                    resultString = drCreditAgreementPost["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException Ex)
            {
                SqlExceptionError(Ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            if (string.IsNullOrEmpty(resultString))
            {
                DateTime dateTime = System.DateTime.Now;

                try
                {
                    SqlCommand cmdInsertNewCreditAgreementPost = new SqlCommand();
                    cmdInsertNewCreditAgreementPost.Connection = conn;
                    cmdInsertNewCreditAgreementPost.CommandType = CommandType.Text;
                    string sqlString2 = "";

                    // The new identity is read as IdentityNo3. If no row comes back the method
                    // returns an empty ID, yet the credit bill below is still logged as updated.
                    sqlString2 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateTime) + "', '" + ConvertToSqlDateTime(dateTime) + "', @UserName, @UserName); select @@identity as IdentityNo3";

                    cmdInsertNewCreditAgreementPost.CommandText = string.Format(sqlString2, this.Name);
                    cmdInsertNewCreditAgreementPost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsertNewCreditAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    cmdInsertNewCreditAgreementPost.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    conn.Open();
                    SqlDataReader drInsertNewCreditAgreementPost = cmdInsertNewCreditAgreementPost.ExecuteReader();

                    if (drInsertNewCreditAgreementPost.HasRows == true)
                    {
                        drInsertNewCreditAgreementPost.Read();
                        resultString = drInsertNewCreditAgreementPost["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException Ex)
                {
                    SqlExceptionError(Ex);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return resultString;
        }


        /// <summary>
        /// Find-or-insert for fee posts under the same rules: a live link on any credit bill wins;
        /// otherwise a CreditFeePost row is added under creditBillID and the credit bill gets an
        /// Update log entry.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string resultString = "";

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmdFindCreditFeePost = new SqlCommand();
                cmdFindCreditFeePost.Connection = conn;
                cmdFindCreditFeePost.CommandType = CommandType.Text;
                string sqlString1 = "";

                sqlString1 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                cmdFindCreditFeePost.CommandText = string.Format(sqlString1, this.Name);
                cmdFindCreditFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                conn.Open();
                SqlDataReader drCreditFeePost = cmdFindCreditFeePost.ExecuteReader();

                if (drCreditFeePost.HasRows == true)
                {
                    drCreditFeePost.Read();
                    resultString = drCreditFeePost["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException Ex)
            {
                SqlExceptionError(Ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            if (string.IsNullOrEmpty(resultString))
            {
                DateTime dateTime = System.DateTime.Now;

                try
                {
                    SqlCommand cmdInsertNewCreditFeePost = new SqlCommand();
                    cmdInsertNewCreditFeePost.Connection = conn;
                    cmdInsertNewCreditFeePost.CommandType = CommandType.Text;
                    string sqlString2 = "";

                    // The new identity is read as IdentityNo4.
                    sqlString2 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateTime) + "', '" + ConvertToSqlDateTime(dateTime) + "', @UserName, @UserName); select @@identity as IdentityNo4";

                    cmdInsertNewCreditFeePost.CommandText = string.Format(sqlString2, this.Name);
                    cmdInsertNewCreditFeePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsertNewCreditFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    cmdInsertNewCreditFeePost.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    conn.Open();
                    SqlDataReader drInsertNewCreditFeePost = cmdInsertNewCreditFeePost.ExecuteReader();

                    if (drInsertNewCreditFeePost.HasRows == true)
                    {
                        drInsertNewCreditFeePost.Read();
                        resultString = drInsertNewCreditFeePost["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException Ex)
                {
                    SqlExceptionError(Ex);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return resultString;
        }


        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table. With searchOnlyActive that row must also be active. If
        /// no row matches, for example when that latest row is inactive or gone, the result is "0";
        /// a SqlException gives "". The while loop keeps the value of the last row read if several
        /// match.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            String resultString;
            String onlyActiveSearchSqlString = "";
            SqlCommand cmdSearchValue;
            SqlDataReader drSearchValue;
            SqlConnection conn = new SqlConnection();

            if (searchOnlyActive == true)
                onlyActiveSearchSqlString = " AND Active = 'True'";
            
            conn = ConnectToDatabase(databaseConnection2);
            resultString = "";
            
            try
            {
                cmdSearchValue = new SqlCommand();
                cmdSearchValue.Connection = conn;
                cmdSearchValue.CommandType = CommandType.Text;
                String sqlString = "";
                // table, column and ID are placed into the SQL as raw text, so they must be valid
                // identifiers, and the optional filter is joined on with AND after the identity
                // condition.
                sqlString = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + onlyActiveSearchSqlString;
                cmdSearchValue.CommandText = string.Format(sqlString, this.Name);
                conn.Open();
                drSearchValue = cmdSearchValue.ExecuteReader();

                if (drSearchValue.HasRows == true)
                {
                    while (drSearchValue.Read())
                        resultString = drSearchValue[column].ToString();
                }
                else
                    resultString = "0";
            }
            catch (SqlException Ex)
            {
                SqlExceptionError(Ex);
                return "";
            }
            finally
            {
                conn.Close();
            }
            
            if (string.IsNullOrEmpty(resultString))
                resultString = "0";
            return resultString;
        }


        /// <summary>
        /// Returns the largest value of column in table, optionally over active rows only, as a
        /// string. MAX over zero rows still returns one row holding NULL, whose ToString is empty,
        /// so an empty table ends up as "0". Only a SqlException returns "", which lets
        /// CreateCreditBill tell a failure apart from an empty table. Example: BillNumber values
        /// 1040 and 1012 give "1040".
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            String resultString;
            String onlyActiveSearchSqlString = "";
            SqlCommand cmdSearchValue;
            SqlDataReader drSearchValue;
            SqlConnection conn = new SqlConnection();

            // The filter starts with WHERE because it is appended straight after the table name.
            // table and column are concatenated into the SQL as raw text, so they must be valid
            // identifiers.
            if (searchOnlyActive == true)
                onlyActiveSearchSqlString = " WHERE Active = 'True'";

            // Each call gets its own connection, which is closed in finally whether the query
            // succeeds or throws.
            conn = ConnectToDatabase(databaseConnection2);
            resultString = "";

            try
            {
                cmdSearchValue = new SqlCommand();
                cmdSearchValue.Connection = conn;
                cmdSearchValue.CommandType = CommandType.Text;
                String sqlString = "";

                sqlString = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + onlyActiveSearchSqlString;

                cmdSearchValue.CommandText = string.Format(sqlString, this.Name);
                conn.Open();
                drSearchValue = cmdSearchValue.ExecuteReader();

                if (drSearchValue.HasRows == true)
                {
                    drSearchValue.Read();
                    resultString = drSearchValue["MaxValue"].ToString();   
                }
                else
                    resultString = "";
            }
            catch (SqlException Ex)
            {
                SqlExceptionError(Ex);
                return "";
            }
            finally
            {
                conn.Close();
            }
            
            if (string.IsNullOrEmpty(resultString))
                resultString = "0";
            return resultString;
        }


        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
