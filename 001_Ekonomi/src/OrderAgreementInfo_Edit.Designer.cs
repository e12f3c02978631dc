namespace Ekonomi {
    using System;
    
    
    public partial class OrderAgreementInfo : System.Windows.Forms.Form {
        /// <summary>
        /// Check if the logged in user has unlimited rights if administartor.
        /// </summary>
        private void EnsureFullRightsForAdmin() {
            bool isThisTheAdmin = true;
            OrderAgreementInfo.Users2 tempLoggedInUser = loggedInUser;
            if ((tempLoggedInUser.Admin == isThisTheAdmin)) {
                tempLoggedInUser.CustomerRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CustomerSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CustomerSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CustomerDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CustomerMaxSearchResults = 32766;
                loggedInUser.TemplateRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.TemplateSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.TemplateSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.TemplateDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OrderRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OrderSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OrderSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OrderDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;
                loggedInUser.BillRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.BillSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.BillSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.BillDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;
                loggedInUser.PaymentRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.PaymentSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.PaymentSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.PaymentDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;
                loggedInUser.VerificationRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.VerificationSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.VerificationSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.VerificationDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CompanyRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CompanySaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CompanySaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.CompanyDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.TicketRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.TicketSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.TicketSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.TicketDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.DocumentRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.DocumentSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.DocumentSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.DocumentDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;
                loggedInUser.OfferRead = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OfferSaveNew = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OfferSaveChanges = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OfferDelete = OrderAgreementInfo.UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;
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
        /// Create a new credit bill.
        /// </summary>
        /// <param name="customerID">ID of the customer</param>
        /// <param name="currency">The currency to use</param>
        /// <param name="billDate">Date of bill</param>
        /// <param name="finaliseCreditBill">Close the bill right away (i.e. no further additions can be made)</param>
        /// <returns>The ID of the created credit bill or "" if failed</returns>
        private string CreateCreditBill(
                    string customerID,
                    string currency,
                    System.DateTime billDate,
                    bool finaliseCreditBill) {
            string existingCreditBill = "";
            System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand myCommandMethod;
            System.Data.SqlClient.SqlDataReader myReaderMethod;
            string credbcreateString;
            System.Data.SqlClient.SqlDataReader exrSCBcR;
            string retExrSCBc;
            string billNumber;
            string billToName = "";
            string billToAddress1 = "";
            string billToAddress2 = "";
            string billToZipcode = "";
            string billToCity = "";
            string billToCountry = "";
            string sqlquery;
            try {
                myCommandMethod = new System.Data.SqlClient.SqlCommand();
                myCommandMethod.Connection = sqlConnection1;
                myCommandMethod.CommandType = System.Data.CommandType.Text;
                string sqlsearchstring = "";
                sqlsearchstring = "SELECT CreditBillID FROM CreditBill " + "WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False' " + " AND Currency = @Currency AND CustomerID = @CustomerID";
                myCommandMethod.Parameters.AddWithValue("@Currency", (object)currency ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@CustomerID", (object)customerID ?? System.DBNull.Value);
                myCommandMethod.CommandText = string.Format(sqlsearchstring, this.Name);
                sqlConnection1.Open();
                exrSCBcR = myCommandMethod.ExecuteReader();
                if (exrSCBcR.HasRows) {
                    exrSCBcR.Read();
                    existingCreditBill = exrSCBcR["CreditBillID"].ToString();
                }
            } catch (System.Data.SqlClient.SqlException mySqlException1) {
                SqlExceptionError(mySqlException1);
                retExrSCBc = "";
                return retExrSCBc;
            } finally {
                sqlConnection1.Close();
            }
            if (string.IsNullOrEmpty(existingCreditBill)) {
                // No existing credit bill, create one
                System.DateTime systemToday = System.DateTime.Now;
                // Create bill number
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber)) {
                    return "";
                }
                billNumber = ((System.Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber)).ToString();
                // Ensure the bill number is not below the minimum
                if (System.Convert.ToInt32(billNumber) < this.minimumCreditBillNumber) {
                    long minimumBillNumberTemp = this.minimumCreditBillNumber;
                    billNumber = minimumBillNumberTemp.ToString();
                }
                // Get relevant bill to info from customer information
                try {
                    // Create search command string
                    myCommandMethod = new System.Data.SqlClient.SqlCommand();
                    myCommandMethod.Connection = sqlConnection1;
                    myCommandMethod.CommandType = System.Data.CommandType.Text;
                    credbcreateString = "";
                    // Create SQL search string
                    credbcreateString = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer " + "Where CustomerID = @CustomerID";
                    myCommandMethod.Parameters.AddWithValue("@CustomerID", (object)customerID ?? System.DBNull.Value);
                    // Add the search command to the command object and open database
                    myCommandMethod.CommandText = string.Format(credbcreateString, this.Name);
                    sqlConnection1.Open();
                    // Execute query and create a data reader
                    myReaderMethod = myCommandMethod.ExecuteReader();
                    if (myReaderMethod.HasRows) {
                        // Read the bill to information
                        myReaderMethod.Read();
                        billToName = (myReaderMethod["BillName"].ToString());
                        billToAddress1 = (myReaderMethod["BillAddress1"].ToString());
                        billToAddress2 = (myReaderMethod["BillAddress2"].ToString());
                        billToZipcode = (myReaderMethod["BillZipCode"].ToString());
                        billToCity = (myReaderMethod["BillCity"].ToString());
                        billToCountry = (myReaderMethod["BillCountry"].ToString());
                    }
                } catch (System.Data.SqlClient.SqlException mySqlException1) {
                    SqlExceptionError(mySqlException1);
                    return "";
                } finally {
                    sqlConnection1.Close();
                }
                // Create SQL query
                myCommandMethod = new System.Data.SqlClient.SqlCommand();
                myCommandMethod.Connection = sqlConnection1;
                myCommandMethod.CommandType = System.Data.CommandType.Text;
                sqlquery = "";
                sqlquery = "INSERT INTO [CreditBill] (" + "[Active]," + "[BillNumber]," + "[CustomerID]," + "[BillDate]," + "[Billed]," + "[Currency]," + "[Accounted]," + "[Comment]," + "[BillName]," + "[BillAddress1]," + "[BillAddress2]," + "[BillZipCode]," + "[BillCity]," + "[BillCountry]," + "[SuspectedLoss]," + "[ActualLoss]," + "[Terminated]," + "[DateCreated]," + "[DateModified]," + "[UserCreated]," + "[UserModified]) " + "VALUES(" + "'True', " + "'" + billNumber + "', " + "@CustomerID, " + "'" + ConvertToSqlDate(billDate) + "', " + "'" + finaliseCreditBill + "', " + "@Currency, " + "'False', " + "'', " + "@BillName, " + "@BillAddress1, " + "@BillAddress2, " + "@BillZipCode, " + "@BillCity, " + "@BillCountry, " + "'False', " + "'False', " + "'False', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "@UserCreated, " + "@UserModified); " + "select @@identity as IdentityNo1";
                myCommandMethod.Parameters.AddWithValue("@CustomerID", (object)customerID ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@Currency", (object)currency ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@BillName", billToName);
                myCommandMethod.Parameters.AddWithValue("@BillAddress1", billToAddress1);
                myCommandMethod.Parameters.AddWithValue("@BillAddress2", billToAddress2);
                myCommandMethod.Parameters.AddWithValue("@BillZipCode", billToZipcode);
                myCommandMethod.Parameters.AddWithValue("@BillCity", billToCity);
                myCommandMethod.Parameters.AddWithValue("@BillCountry", billToCountry);
                myCommandMethod.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.CommandText = string.Format(sqlquery, this.Name);
                try {
                    sqlConnection1.Open();
                    myReaderMethod = myCommandMethod.ExecuteReader();
                    if (myReaderMethod.HasRows) {
                        //Add results to result string
                        myReaderMethod.Read();
                        existingCreditBill = (myReaderMethod["IdentityNo1"].ToString());
                    }
                } catch (System.Data.SqlClient.SqlException mySqlException2) {
                    SqlExceptionError(mySqlException2);
                    string ret31 = "";
                    return ret31;
                } finally {
                    sqlConnection1.Close();
                }

                // Log this transaction
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", existingCreditBill);
            }
            // Return the ID of the credit bill
            return existingCreditBill;
        }

        /// <summary>
        /// Create a new credit bill.
        /// </summary>
        /// <param name="customerID">ID of the customer</param>
        /// <param name="currency">The currency to use</param>
        /// <param name="billDate">Date of bill</param>
        /// <returns>The ID of the created credit bill or "" if failed</returns>
        private string CreateCreditBill(
                    string customerID,
                    string currency,
                    System.DateTime billDate) {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Create a new credit bill with todays date.
        /// </summary>
        /// <param name="customerID">ID of the customer</param>
        /// <param name="currency">The currency to use</param>
        /// <returns>The ID of the created credit bill or "" if failed</returns>
        private string CreateCreditBill(
                    string customerID,
                    string currency) {
            //Just call to 4 param method with todays date
            System.DateTime systemToday = System.DateTime.Now;
            return CreateCreditBill(customerID, currency, systemToday, false);
        }

        /// <summary>
        /// Create a new credit service post.
        /// </summary>
        /// <param name="creditBillID">ID of the credit bill it should be added to</param>
        /// <param name="servicePostID">ID of the service post to be added</param>
        /// <returns>The ID of the created credit service post, or "" if failed</returns>
        private string CreateCreditServicePost(
                    string creditBillID,
                    string servicePostID) {
            System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand myCommandMethod;
            System.Data.SqlClient.SqlDataReader myReaderMethod;
            string existingInvoicePost = "";
            string sqlquery;
            System.DateTime systemToday;
            try {
                System.Data.SqlClient.SqlCommand myCommandMethodValid = new System.Data.SqlClient.SqlCommand();
                myCommandMethodValid.Connection = sqlConnection1;
                myCommandMethodValid.CommandType = System.Data.CommandType.Text;
                string sqlsearchstring = "";
                sqlsearchstring = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill " + "WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " + "AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommandMethodValid.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? System.DBNull.Value);
                myCommandMethodValid.CommandText = string.Format(sqlsearchstring, this.Name);
                sqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader mySQLValidResults = myCommandMethodValid.ExecuteReader();
                if (mySQLValidResults.HasRows) {
                    mySQLValidResults.Read();
                    existingInvoicePost = (mySQLValidResults["CreditServicePostID"].ToString());
                }
            } catch (System.Data.SqlClient.SqlException mySqlException1) {
                SqlExceptionError(mySqlException1);
                string ret1 = "";
                return ret1;
            } finally {
                sqlConnection1.Close();
            }
            if (string.IsNullOrEmpty(existingInvoicePost)) {
                // No existing credit service post, create one
                systemToday = System.DateTime.Now;
                // Create SQL query
                myCommandMethod = new System.Data.SqlClient.SqlCommand();
                myCommandMethod.Connection = sqlConnection1;
                myCommandMethod.CommandType = System.Data.CommandType.Text;
                sqlquery = "";
                sqlquery = "INSERT INTO [CreditServicePost] (" + "[Active]," + "[CreditBillID]," + "[ServicePostID]," + "[Terminated]," + "[DateCreated]," + "[DateModified]," + "[UserCreated]," + "[UserModified]) " + "VALUES(" + "'True', " + "@CreditBillID, " + "@ServicePostID, " + "'False', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "@UserCreated, " + "@UserModified); " + "select @@identity as IdentityNo2";
                myCommandMethod.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.CommandText = string.Format(sqlquery, this.Name);
                try {
                    sqlConnection1.Open();
                    myReaderMethod = myCommandMethod.ExecuteReader();
                    if (myReaderMethod.HasRows) {
                        // Add results to result string
                        myReaderMethod.Read();
                        existingInvoicePost = (myReaderMethod["IdentityNo2"].ToString());
                    }
                } catch (System.Data.SqlClient.SqlException mySqlException2) {
                    SqlExceptionError(mySqlException2);
                    string ret32 = "";
                    return ret32;
                } finally {
                    sqlConnection1.Close();
                }
                //Log transaction
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Return the ID
            return existingInvoicePost;
        }

        /// <summary>
        /// Create a new credit agreement post.
        /// </summary>
        /// <param name="creditBillID">ID of the credit bill it should be added to</param>
        /// <param name="agreementPostID">ID of the agreement post to be added</param>
        /// <returns>The ID of the created credit agreement post, or "" if failed</returns>
        private string CreateCreditAgreementPost(
                    string creditBillID,
                    string agreementPostID) {
            System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand myCommandMethod;
            System.Data.SqlClient.SqlDataReader myReaderMethod;
            string existingInvoicePost = "";
            string sqlquery;
            System.DateTime systemToday;
            try {
                System.Data.SqlClient.SqlCommand myCommandMethodValid = new System.Data.SqlClient.SqlCommand();
                myCommandMethodValid.Connection = sqlConnection1;
                myCommandMethodValid.CommandType = System.Data.CommandType.Text;
                string sqlsearchstring = "";
                sqlsearchstring = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill " + "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " + "AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommandMethodValid.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? System.DBNull.Value);
                myCommandMethodValid.CommandText = string.Format(sqlsearchstring, this.Name);
                sqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader mySQLValidResults = myCommandMethodValid.ExecuteReader();
                if (mySQLValidResults.HasRows) {
                    mySQLValidResults.Read();
                    existingInvoicePost = (mySQLValidResults["CreditAgreementPostID"].ToString());
                }
            } catch (System.Data.SqlClient.SqlException mySqlException1) {
                SqlExceptionError(mySqlException1);
                string ret2 = "";
                return ret2;
            } finally {
                sqlConnection1.Close();
            }
            if (string.IsNullOrEmpty(existingInvoicePost)) {
                // No existing credit agreement post, create one
                systemToday = System.DateTime.Now;
                // Create SQL query
                myCommandMethod = new System.Data.SqlClient.SqlCommand();
                myCommandMethod.Connection = sqlConnection1;
                myCommandMethod.CommandType = System.Data.CommandType.Text;
                sqlquery = "";
                sqlquery = "INSERT INTO [CreditAgreementPost] (" + "[Active]," + "[CreditBillID]," + "[AgreementPostID]," + "[Terminated]," + "[DateCreated]," + "[DateModified]," + "[UserCreated]," + "[UserModified]) " + "VALUES(" + "'True', " + "@CreditBillID, " + "@AgreementPostID, " + "'False', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "@UserCreated, " + "@UserModified); " + "select @@identity as IdentityNo3";
                myCommandMethod.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.CommandText = string.Format(sqlquery, this.Name);
                try {
                    sqlConnection1.Open();
                    myReaderMethod = myCommandMethod.ExecuteReader();
                    if (myReaderMethod.HasRows) {
                        // Add results to result string
                        myReaderMethod.Read();
                        existingInvoicePost = (myReaderMethod["IdentityNo3"].ToString());
                    }
                } catch (System.Data.SqlClient.SqlException mySqlException2) {
                    SqlExceptionError(mySqlException2);
                    string ret33 = "";
                    return ret33;
                } finally {
                    sqlConnection1.Close();
                }
                //Log transaction
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Return the ID
            return existingInvoicePost;
        }

        /// <summary>
        /// Create a new credit fee post.
        /// </summary>
        /// <param name="creditBillID">ID of the credit bill it should be added to</param>
        /// <param name="feePostID">ID of the fee post to be added</param>
        /// <returns>The ID of the created credit fee post, or "" if failed</returns>
        private string CreateCreditFeePost(
                    string creditBillID,
                    string feePostID) {
            System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand myCommandMethod;
            System.Data.SqlClient.SqlDataReader myReaderMethod;
            string existingInvoicePost = "";
            string sqlquery;
            System.DateTime systemToday;
            try {
                System.Data.SqlClient.SqlCommand myCommandMethodValid = new System.Data.SqlClient.SqlCommand();
                myCommandMethodValid.Connection = sqlConnection1;
                myCommandMethodValid.CommandType = System.Data.CommandType.Text;
                string sqlsearchstring = "";
                sqlsearchstring = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill " + "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " + "AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommandMethodValid.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? System.DBNull.Value);
                myCommandMethodValid.CommandText = string.Format(sqlsearchstring, this.Name);
                sqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader mySQLValidResults = myCommandMethodValid.ExecuteReader();
                if (mySQLValidResults.HasRows) {
                    mySQLValidResults.Read();
                    existingInvoicePost = (mySQLValidResults["CreditFeePostID"].ToString());
                }
            } catch (System.Data.SqlClient.SqlException mySqlException1) {
                SqlExceptionError(mySqlException1);
                string ret3 = "";
                return ret3;
            } finally {
                sqlConnection1.Close();
            }
            if (string.IsNullOrEmpty(existingInvoicePost)) {
                // No existing fee post, create one
                systemToday = System.DateTime.Now;
                // Create SQL query
                myCommandMethod = new System.Data.SqlClient.SqlCommand();
                myCommandMethod.Connection = sqlConnection1;
                myCommandMethod.CommandType = System.Data.CommandType.Text;
                sqlquery = "";
                sqlquery = "INSERT INTO [CreditFeePost] (" + "[Active]," + "[CreditBillID]," + "[FeePostID]," + "[Terminated]," + "[DateCreated]," + "[DateModified]," + "[UserCreated]," + "[UserModified]) " + "VALUES(" + "'True', " + "@CreditBillID, " + "@FeePostID, " + "'False', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "'" + ConvertToSqlDateTime(systemToday) + "', " + "@UserCreated, " + "@UserModified); " + "select @@identity as IdentityNo4";
                myCommandMethod.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? System.DBNull.Value);
                myCommandMethod.CommandText = string.Format(sqlquery, this.Name);
                
                try {
                    sqlConnection1.Open();
                    myReaderMethod = myCommandMethod.ExecuteReader();
                    if (myReaderMethod.HasRows) {
                        // Add results to result string
                        myReaderMethod.Read();
                        existingInvoicePost = (myReaderMethod["IdentityNo4"].ToString());
                    }
                } catch (System.Data.SqlClient.SqlException mySqlException2) {
                    SqlExceptionError(mySqlException2);
                    string ret34 = "";
                    return ret34;
                } finally {
                    sqlConnection1.Close();
                }
                //Log transaction
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Return the ID
            return existingInvoicePost;
        }

        /// <summary>
        /// Get the highest ID of the selected value in the selected table
        /// </summary>
        /// <param name="table">The table to search, for example "InvoiceBill"</param>
        /// <param name="column">The column to retrieve, for example "BillNumber"</param>
        /// <param name="ID">The ID of the table, for example, "InvoiceBillID"</param>
        /// <param name="searchOnlyActive">Only search active records</param>
        /// <returns>The highest ID</returns>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            bool onlyActive = true;
            System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand myCommandMethod;
            System.Data.SqlClient.SqlDataReader myReaderMethod;
            string sqlsearchstring;
            string retgLlVSMethod;
            string result = "";
            string activeExpression = "";
            if ((searchOnlyActive == onlyActive)) {
                activeExpression = " AND Active = 'True'";
            }
            // Create and execute the query
            try {
                myCommandMethod = new System.Data.SqlClient.SqlCommand();
                myCommandMethod.Connection = sqlConnection1;
                myCommandMethod.CommandType = System.Data.CommandType.Text;
                sqlsearchstring = "";
                sqlsearchstring = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + activeExpression;
                myCommandMethod.CommandText = string.Format(sqlsearchstring, this.Name);
                sqlConnection1.Open();
                myReaderMethod = myCommandMethod.ExecuteReader();
                if (myReaderMethod.HasRows) {
                    while (myReaderMethod.Read()) {
                        // Retrieve all columns in record
                        result = (myReaderMethod[column].ToString());
                    }
                } else {
                    result = "0";
                }
            } catch (System.Data.SqlClient.SqlException mySqlException1) {
                SqlExceptionError(mySqlException1);
                retgLlVSMethod = "";
                return retgLlVSMethod;
            } finally {
                sqlConnection1.Close();
            }
            if (string.IsNullOrEmpty(result)) {
                // No results found, return 0
                result = "0";
            }
            // Return the result
            return result;
        }

        /// <summary>
        /// Get the highest ID of the selected value in the selected table
        /// </summary>
        /// <param name="table">The table to search, for example "InvoiceBill"</param>
        /// <param name="column">The column to retrieve, for example "BillNumber"</param>
        /// <param name="ID">The ID of the table, for example, "InvoiceBillID"</param>
        /// <param name="searchOnlyActive">Only search active records</param>
        /// <returns>The highest ID</returns>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            bool onlyActive = true;
            System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand myCommandMethod;
            System.Data.SqlClient.SqlDataReader myReaderMethod;
            string sqlsearchstring;
            string retgLVSdevmethod;
            string result = "";
            string activeExpression = "";
            if ((searchOnlyActive == onlyActive)) {
                activeExpression = " WHERE Active = 'True'";
            }
            // Create and execute the query
            try {
                myCommandMethod = new System.Data.SqlClient.SqlCommand();
                myCommandMethod.Connection = sqlConnection1;
                myCommandMethod.CommandType = System.Data.CommandType.Text;
                sqlsearchstring = "";
                sqlsearchstring = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + activeExpression;
                myCommandMethod.CommandText = string.Format(sqlsearchstring, this.Name);
                sqlConnection1.Open();
                myReaderMethod = myCommandMethod.ExecuteReader();
                if (myReaderMethod.HasRows) {
                    myReaderMethod.Read();
                    // Retrieve all columns in record
                    result = (myReaderMethod["MaxValue"].ToString());
                } else {
                    result = "";
                }
            } catch (System.Data.SqlClient.SqlException mySqlException1) {
                SqlExceptionError(mySqlException1);
                retgLVSdevmethod = "";
                return retgLVSdevmethod;
            } finally {
                sqlConnection1.Close();
            }
            if (string.IsNullOrEmpty(result)) {
                // No results found, return 0
                result = "0";
            }
            // Return the result
            return result;
        }

        /// <summary>
        /// Update ID of the last used bills (Invoice, credit, support and service).
        /// </summary>
        /// <returns>True if successful</returns>
        private bool UpdateLastBills() {
            return true;
        }
    }
}
