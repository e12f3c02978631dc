/*
 * Finds or creates a customer's open credit bill, and the rows that attach service, agreement and
 * fee posts to a credit bill, in the database reached through databaseConnection2. Each Create
 * method first runs a search for an existing active record and returns its ID if it finds one.
 * Only when nothing is found does it insert a new row, read the new identity back in the same
 * batch, and write a log entry through InsertLogEntry. Within one call a single SqlConnection
 * object is created and then opened and closed around each command in turn. SQL errors go to
 * SqlExceptionError and come back to the caller as an empty string. GetLatestValue supplies the
 * current highest bill number, from which a new credit bill number is derived.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.SqlClient;

namespace Ekonomi
{
	partial class VerificationExport
	{
        /// <summary>
        /// Gives an admin user every right by overwriting each access field on loggedInUser with
        /// UserAccess.Full and switching on every boolean feature flag. A user whose Admin flag is
        /// false is left unchanged. Because loggedInUser is shared by the class, any rights check
        /// made after this call sees the raised values.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            const bool admin = true;

            if (loggedInUser.Admin == admin)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The same search cap is set for Customer, Order, Bill, Payment, Document and
                // Offer. Template, Verification, Company and Ticket get no cap field in this
                // method.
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
                // These rights are plain booleans rather than UserAccess levels, so they are set
                // to true instead of Full.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        /// <summary>
        /// Returns the ID of the customer's open credit bill in the given currency, creating one
        /// when none exists. "Open" means Active, and not Billed, Accounted or Terminated. When an
        /// open bill is reused, billDate and finaliseCreditBill have no effect. A new bill gets a
        /// number derived from GetLatestValue and a copy of the customer's billing name and
        /// address, and Billed is stored from finaliseCreditBill. Returns "" on any SQL error, or
        /// when the latest bill number can't be read.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string returnValue = "";

            // This one connection serves up to three commands below. Each block opens it before
            // executing and closes it in its finally, so the next block can open it again.
            SqlConnection myConnection = new SqlConnection();
            myConnection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string commandText1 = "";
                // If several open bills match the customer and currency, only the first row the
                // server returns is used, because the reader is read once.
                commandText1 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'" +
                               "  AND Currency = @Currency AND CustomerID = @CustomerID";
                myCommand1.CommandText = String.Format(commandText1, this.Name);
                // A null customer ID or currency is sent as an empty string, so it matches only
                // rows stored with empty values.
                myCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                myCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                myConnection.Open();
                SqlDataReader myReader = myCommand1.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    returnValue = myReader["CreditBillID"].ToString();
                }
            }
            catch (SqlException error)
            {
                // A failed search returns "" at once instead of falling through to the insert, so
                // a database error here never creates a bill.
                this.SqlExceptionError(error);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // An empty value here can only mean the search found no row, because the error path
            // has already returned.
            if (String.IsNullOrEmpty(returnValue))
            {
                // One timestamp is taken before the number lookup and used for both DateCreated
                // and DateModified, so the two are identical on a new row.
                DateTime ActualDateTime = System.DateTime.Now;
                // With searchOnlyActive false, this reads the highest BillNumber over every
                // CreditBill row, inactive ones included. GetLatestValue turns an empty table into
                // "0" and returns "" only after a SQL error, so this early return is the error
                // case.
                string latestCreditBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestCreditBillNumber))
                {
                    return "";
                }
                // Worked example: latest "1005" with an increment of 1 gives "1006".
                // Convert.ToInt32 throws if the stored number is not numeric or does not fit in an
                // int, and that exception is not caught here.
                string latestBillNumber = Convert.ToString(Convert.ToInt32(latestCreditBillNumber) + this.increamentCreditBillNumber);
                long minimumBillNumber = this.minimumCreditBillNumber;
                // Applies a floor to the bill number. On an empty table, latest "0" plus an
                // increment of 1 gives 1, and with a minimum of 5000 the new bill gets "5000".
                // Once numbers pass the minimum, this branch no longer fires.
                if (Convert.ToInt32(latestBillNumber) < minimumBillNumber)
                {
                    long newBillNumber = minimumBillNumber;
                    latestBillNumber = newBillNumber.ToString();
                }

                // These default to empty strings, so a customer ID with no Customer row still
                // produces a bill, just with blank billing details.
                string customerBillName = "";
                string customerBillAddress1 = "";
                string customerBillAddress2 = "";
                string customerBillZipCode = "";
                string customerBillCity = "";
                string customerBillCountry = "";

                try
                {
                    SqlCommand myCommand2 = new SqlCommand();
                    myCommand2.Connection = myConnection;
                    myCommand2.CommandType = CommandType.Text;

                    string commandText2 = "";
                    commandText2 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    myCommand2.CommandText = String.Format(commandText2, this.Name);
                    myCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    myConnection.Open();
                    SqlDataReader myReader1 = myCommand2.ExecuteReader();
                    // Only the first matching customer row is read. When there is none, the empty
                    // defaults above are kept.
                    if (myReader1.HasRows)
                    {
                        myReader1.Read();
                        customerBillName = myReader1["BillName"].ToString();
                        customerBillAddress1 = myReader1["BillAddress1"].ToString();
                        customerBillAddress2 = myReader1["BillAddress2"].ToString();
                        customerBillZipCode = myReader1["BillZipCode"].ToString();
                        customerBillCity = myReader1["BillCity"].ToString();
                        customerBillCountry = myReader1["BillCountry"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    this.SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //
                // First time you enter into a client's credit bill, we store all important client information.
                // Insert second time into same credit bill or return old credit bill, we do not bother about billing information since we use the old one stored.
                //
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    string commandText3 = "";
                    // Active is fixed to 'True'. Accounted, SuspectedLoss, ActualLoss and
                    // Terminated are fixed to 'False', and Comment to an empty string. Billed
                    // takes bool.ToString(), which is "True" or "False". The bill number and the
                    // dates are written into the text, while the customer ID, currency, address
                    // and user names go through parameters.
                    commandText3 = "INSERT INTO [CreditBill] " +
                                                "([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                                "VALUES" +
                                                "('" + "True" + "', " +
                                                "'" + latestBillNumber + "', " +
                                                "@CustomerID, " +
                                                "'" + ConvertToSqlDate(billDate) + "', " +
                                                "'" + finaliseCreditBill.ToString() + "', " +
                                                "@Currency, " +
                                                "'" + "False" + "', " +
                                                "'" + "" + "', " +
                                                "@BillName, " +
                                                "@BillAddress1, " +
                                                "@BillAddress2, " +
                                                "@BillZipCode, " +
                                                "@BillCity, " +
                                                "@BillCountry, " +
                                                "'" + "False" + "', " +
                                                "'" + "False" + "', " +
                                                "'" + "False" + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "@UserCreated, " +
                                                "@UserModified" + "); " +
                                    "select @@identity as IdentityNo1";
                    // The trailing select in the same batch returns the identity of the row just
                    // inserted on this connection as IdentityNo1. That alias must match the column
                    // name read below.
                    myCommand.CommandText = String.Format(commandText3, this.Name);
                    myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    myCommand.Parameters.AddWithValue("@BillName", customerBillName);
                    myCommand.Parameters.AddWithValue("@BillAddress1", customerBillAddress1);
                    myCommand.Parameters.AddWithValue("@BillAddress2", customerBillAddress2);
                    myCommand.Parameters.AddWithValue("@BillZipCode", customerBillZipCode);
                    myCommand.Parameters.AddWithValue("@BillCity", customerBillCity);
                    myCommand.Parameters.AddWithValue("@BillCountry", customerBillCountry);
                    // Both audit columns get the current user name, or an empty string when it is
                    // null.
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader myReader1 = myCommand.ExecuteReader();
                    if (myReader1.HasRows)
                    {
                        myReader1.Read();
                        // The search result, which was empty, is replaced by the new bill's ID. If
                        // no identity row comes back, returnValue stays empty and is returned as
                        // such.
                        returnValue = myReader1["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    this.SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                // Only a newly created bill is logged, as an Insert on CreditBill. Reusing an
                // existing open bill writes no log entry.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Convenience overload that leaves a new bill unfinalised, with Billed stored as False.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        private string CreateCreditBill(string customerID, string currency)
        {
            // The bill date is the current local time. It only matters if no open bill exists and
            // a new one is created.
            DateTime billDate = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link's CreditServicePost ID. The
        /// search is not limited to creditBillID: an active link for this service post on any
        /// active, non-terminated bill is returned as it is. Repeated calls for the same service
        /// post therefore give back the existing link instead of adding a second one. Returns "" on
        /// a SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string returnValue = "";

            SqlConnection myConnection = new SqlConnection();
            myConnection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string commandText1 = "";
                // The join is written in the WHERE clause, and it also requires the parent bill to
                // be Active and not Terminated. A link on a terminated bill is not found, so a new
                // link for the same service post can then be inserted.
                commandText1 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID" + " AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand1.CommandText = String.Format(commandText1, this.Name);
                myCommand1.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                myConnection.Open();
                SqlDataReader myReader = myCommand1.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    returnValue = myReader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                // Returning here on an error means a failed search never leads to an insert.
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            if (String.IsNullOrEmpty(returnValue))
            {
                // The same timestamp fills both DateCreated and DateModified of the new link.
                DateTime ActualDateTime = System.DateTime.Now;

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    string commandText = "";
                    // The new link is marked Active and not Terminated. Its identity is read back
                    // in the same batch under the alias IdentityNo2, which the reader below
                    // expects.
                    commandText = "INSERT INTO [CreditServicePost] " +
                                                "([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                                "VALUES" +
                                                "('" + "True" + "', " +
                                                "@CreditBillID, " +
                                                "@ServicePostID, " +
                                                "'" + "False" + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "@UserCreated, " +
                                                "@UserModified" + "); " +
                                    "select @@identity as IdentityNo2";
                    myCommand.CommandText = String.Format(commandText, this.Name);
                    // creditBillID is stored as given, without checking that such a bill exists
                    // here. A null value is sent as an empty string.
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader myReader1 = myCommand.ExecuteReader();
                    if (myReader1.HasRows)
                    {
                        myReader1.Read();
                        returnValue = myReader1["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    this.SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
                // The change is logged as an Update on the parent CreditBill under creditBillID,
                // not as an insert on CreditServicePost. It is logged only when a new link was
                // actually inserted.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }

        /// <summary>
        /// Does the same find-or-insert as CreateCreditServicePost, for agreement posts, using
        /// CreditAgreementPost and the identity alias IdentityNo3. Returns the existing or new
        /// CreditAgreementPost ID, or "" on a SQL error.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string returnValue = "";

            SqlConnection myConnection = new SqlConnection();
            myConnection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string commandText1 = "";
                // Finds an active link for this agreement post on any active, non-terminated
                // credit bill, whichever bill that is. So one agreement post is attached to at
                // most one open bill through this method.
                commandText1 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID" + " AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand1.CommandText = String.Format(commandText1, this.Name);
                myCommand1.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                myConnection.Open();
                SqlDataReader myReader = myCommand1.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    returnValue = myReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            if (String.IsNullOrEmpty(returnValue))
            {
                DateTime ActualDateTime = System.DateTime.Now;

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    string commandText = "";
                    // The row is inserted as Active and not Terminated, with both audit dates set
                    // from the single timestamp taken above.
                    commandText = "INSERT INTO [CreditAgreementPost] " +
                                                "([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                                "VALUES" +
                                                "('" + "True" + "', " +
                                                "@CreditBillID, " +
                                                "@AgreementPostID, " +
                                                "'" + "False" + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "@UserCreated, " +
                                                "@UserModified" + "); " +
                                    "select @@identity as IdentityNo3";
                    myCommand.CommandText = String.Format(commandText, this.Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader myReader1 = myCommand.ExecuteReader();
                    if (myReader1.HasRows)
                    {
                        myReader1.Read();
                        // If no identity row is returned, returnValue stays empty even though the
                        // insert ran.
                        returnValue = myReader1["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    this.SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
                // Like the other post methods, this logs an Update on the parent bill, and only
                // after a new link was created.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }

        /// <summary>
        /// Does the same find-or-insert for fee posts, using CreditFeePost and the identity alias
        /// IdentityNo4. Returns the existing or new CreditFeePost ID, or "" on a SQL error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string returnValue = "";

            SqlConnection myConnection = new SqlConnection();
            myConnection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string commandText1 = "";
                // As with service and agreement posts, a fee post already linked to any active,
                // non-terminated credit bill is reused, whatever creditBillID was passed.
                commandText1 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID" + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand1.CommandText = String.Format(commandText1, this.Name);
                myCommand1.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                myConnection.Open();
                SqlDataReader myReader = myCommand1.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    returnValue = myReader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            if (String.IsNullOrEmpty(returnValue))
            {
                DateTime ActualDateTime = System.DateTime.Now;

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    string commandText = "";
                    // The row is inserted as Active and not Terminated. The user name and bill ID
                    // are passed as parameters, and the timestamps are written into the text.
                    commandText = "INSERT INTO [CreditFeePost] " +
                                                "([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                                "VALUES" +
                                                "('" + "True" + "', " +
                                                "@CreditBillID, " +
                                                "@FeePostID, " +
                                                "'" + "False" + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "'" + ConvertToSqlDateTime(ActualDateTime) + "', " +
                                                "@UserCreated, " +
                                                "@UserModified" + "); " +
                                    "select @@identity as IdentityNo4";
                    myCommand.CommandText = String.Format(commandText, this.Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader myReader1 = myCommand.ExecuteReader();
                    if (myReader1.HasRows)
                    {
                        myReader1.Read();
                        returnValue = myReader1["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    this.SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
                // Logs an Update on the parent CreditBill, and only when a new fee link was
                // inserted.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }

        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            var returnValue = "";

            string searchOnlyActiveClause = "";
            if (searchOnlyActive == true)
            {
                searchOnlyActiveClause = " AND Active = 'True'";
            }

            SqlConnection myConnection = new SqlConnection();
            myConnection = this.ConnectToDatabase(this.databaseConnection2);

            returnValue = "";

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string commandText = "";
                commandText = "SELECT " +
                                    " " +
                                    column +
                                    " FROM " +
                                    table +
                                    "  WHERE " +
                                    ID +
                                    " = IDENT_CURRENT('" +
                                    table +
                                    "') " +
                                    searchOnlyActiveClause;
                myCommand.CommandText = String.Format(commandText, this.Name);

                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        returnValue = myReader[column].ToString();
                    }
                }
                else
                {
                    returnValue = "0";
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            if (String.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the highest value in column across table as a string, optionally counting only
        /// rows whose Active is 'True'. The table and column names are joined into the SQL text as
        /// they stand, so they must be valid identifiers. The ID argument is not used in this
        /// query. Returns "0" when there is no value to read, and "" only when a SQL error
        /// occurred.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            var returnValue = "";

            string searchOnlyActiveClause = "";
            if (searchOnlyActive == true)
            {
                // The clause starts with WHERE because the query has no other filter to add it to.
                searchOnlyActiveClause = " WHERE Active = 'True'";
            }

            SqlConnection myConnection = new SqlConnection();
            myConnection = this.ConnectToDatabase(this.databaseConnection2);

            returnValue = "";

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                string commandText = "";
                // Worked example: for table "CreditBill" and column "BillNumber" with
                // searchOnlyActive false, the text becomes "SELECT  MAX (BillNumber) as MaxValue
                // FROM CreditBill".
                commandText = "SELECT " +
                                    " MAX (" + column + ") as MaxValue" +
                                    " FROM " +
                                    table +
                                    searchOnlyActiveClause;
                myCommand.CommandText = String.Format(commandText, this.Name);

                myConnection.Open();
                // An aggregate without GROUP BY returns exactly one row even on an empty table,
                // with a NULL MaxValue. DBNull.ToString() yields "", which the check below turns
                // into "0".
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    returnValue = myReader["MaxValue"].ToString();
                }
                else
                {
                    returnValue = "";
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                // An empty string is used only for errors, so callers can tell a failure apart
                // from an empty table, which gives "0".
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // Turns an empty or all-NULL column into "0", so callers such as CreateCreditBill can
            // add their increment to it.
            if (String.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }

            return returnValue;
        }

        private bool UpdateLastBills()
        {
            return true;
        }
    }
}

#pragma warning restore 1591
