/*
 * Links credit bills to agreement and fee posts, reads the highest value of a table column, and
 * flags unbilled bills whose order agreements have run out as last bills. Each method gets its own
 * connection from ConnectToDatabase(databaseConnection2) and opens and closes it around every
 * single command, so no connection stays open between steps. Any SqlException goes to
 * SqlExceptionError, and the method then returns a sentinel: "" for the ID and value methods,
 * false for the bill methods. Every row these methods insert or update is followed by an
 * InsertLogEntry call.
 */
using System;

namespace Ekonomi {
    public partial class CreditAgreement : System.Windows.Forms.Form {

        /// <summary>
        /// Returns the ID of the CreditAgreementPost row for agreementPostID, creating one under
        /// creditBillID if none exists. The lookup filters only on agreementPostID and on its
        /// credit bill being active and not terminated, so a matching row under any open credit
        /// bill is returned as is, even if creditBillID differs. The result is "" after a SQL
        /// error, and also when the insert returns no identity row.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID) {
            System.Data.SqlClient.SqlConnection databaseConnection = new System.Data.SqlClient.SqlConnection();
            // The connection built on the line above is replaced by the one ConnectToDatabase
            // returns. That object is opened and closed once for the lookup and again for the
            // insert.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            System.Data.SqlClient.SqlCommand selectCommand = new System.Data.SqlClient.SqlCommand();
            System.Data.SqlClient.SqlCommand insertCommand;
            selectCommand.Connection = databaseConnection;
            selectCommand.CommandType = System.Data.CommandType.Text;
            string creditAgreementPostID = "";

            string sqlSelectCommand = "";
            sqlSelectCommand = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

            selectCommand.CommandText = string.Format(sqlSelectCommand, this.Name);
            // A null agreementPostID is sent as an empty string rather than DBNull.
            selectCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

            try {
                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader readerDatabase = selectCommand.ExecuteReader();
                // Only the first matching row is read. If several active links exist, whichever
                // one the server returns first is used.
                if (readerDatabase.HasRows) {
                    readerDatabase.Read();
                    creditAgreementPostID = readerDatabase["CreditAgreementPostID"].ToString();
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                // Returning here skips the insert, so a failed lookup never creates a duplicate
                // row.
                SqlExceptionError(sqlError);
                return "";
            } finally {
                // Closing in finally also ends the open reader, which lets the same connection
                // object be opened again for the insert below.
                databaseConnection.Close();
            }

            // An empty ID means no open link was found, so a new row is inserted. An existing link
            // is returned without any write or log entry.
            if (string.IsNullOrEmpty(creditAgreementPostID)) {

                // One timestamp is taken so DateCreated and DateModified get the same value.
                System.DateTime dateTime = System.DateTime.Now;

                try {
                    insertCommand = new System.Data.SqlClient.SqlCommand();
                    insertCommand.Connection = databaseConnection;
                    insertCommand.CommandType = System.Data.CommandType.Text;
                    string sqlInsertCommand = "";

                    // Active and Terminated are written as the literals 'True' and 'False'. The
                    // trailing SELECT @@identity in the same batch returns the identity value the
                    // insert produced, under the alias IdentityNo3.
                    sqlInsertCommand = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";

                    insertCommand.CommandText = string.Format(sqlInsertCommand, this.Name);
                    insertCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    insertCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    insertCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                    insertCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                    insertCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    insertCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    databaseConnection.Open();

                    // ExecuteReader rather than ExecuteNonQuery is used so the identity result set
                    // of the batch can be read.
                    System.Data.SqlClient.SqlDataReader sqlReader = insertCommand.ExecuteReader();

                    if (sqlReader.HasRows) {
                        sqlReader.Read();
                        // If the batch returns no row, creditAgreementPostID stays "" and the
                        // caller gets "" back.
                        creditAgreementPostID = sqlReader["IdentityNo3"].ToString();
                    }
                } catch (System.Data.SqlClient.SqlException sqlError) {
                    SqlExceptionError(sqlError);
                    return "";
                } finally {
                    databaseConnection.Close();
                }

                // The log entry is recorded as an Update of the CreditBill row, not of the new
                // post row. It is written only when the insert ran without a SQL error.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditAgreementPostID;
        }

        /// <summary>
        /// Follows the same find-or-create steps as CreateCreditAgreementPost, but for fee posts.
        /// It looks up an active CreditFeePost for feePostID under any active, non-terminated
        /// credit bill, and otherwise inserts one linked to creditBillID. It returns the existing
        /// or new ID, or "" on a SQL error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID) {
            System.Data.SqlClient.SqlConnection databaseConnection = new System.Data.SqlClient.SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            System.Data.SqlClient.SqlCommand selectCommand = new System.Data.SqlClient.SqlCommand();
            System.Data.SqlClient.SqlCommand insertCommand;
            selectCommand.Connection = databaseConnection;
            selectCommand.CommandType = System.Data.CommandType.Text;
            string creditFeePostID = "";

            string sqlSelectCommand = "";
            sqlSelectCommand = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

            selectCommand.CommandText = string.Format(sqlSelectCommand, this.Name);
            selectCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

            try {
                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader readerDatabase = selectCommand.ExecuteReader();
                // As with agreement posts, only the first matching fee post row is taken.
                if (readerDatabase.HasRows) {
                    readerDatabase.Read();
                    creditFeePostID = readerDatabase["CreditFeePostID"].ToString();
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                SqlExceptionError(sqlError);
                return "";
            } finally {
                databaseConnection.Close();
            }

            // Only an empty result leads to an insert; a found fee post is returned without
            // writing or logging.
            if (string.IsNullOrEmpty(creditFeePostID)) {

                System.DateTime dateTime = System.DateTime.Now;

                try {
                    insertCommand = new System.Data.SqlClient.SqlCommand();
                    insertCommand.Connection = databaseConnection;
                    insertCommand.CommandType = System.Data.CommandType.Text;
                    string sqlInsertCommand = "";

                    // The new identity is read back under the alias IdentityNo4 from the SELECT
                    // @@identity that follows the insert in the same batch.
                    sqlInsertCommand = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";

                    insertCommand.CommandText = string.Format(sqlInsertCommand, this.Name);
                    insertCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    insertCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    insertCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                    insertCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                    insertCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    insertCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    databaseConnection.Open();

                    System.Data.SqlClient.SqlDataReader sqlReader = insertCommand.ExecuteReader();

                    if (sqlReader.HasRows) {
                        sqlReader.Read();
                        creditFeePostID = sqlReader["IdentityNo4"].ToString();
                    }
                } catch (System.Data.SqlClient.SqlException sqlError) {
                    SqlExceptionError(sqlError);
                    return "";
                } finally {
                    databaseConnection.Close();
                }

                // The credit bill is logged as updated only on the insert path.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditFeePostID;
        }

        /// <summary>
        /// Reads the given column from the row whose ID column equals IDENT_CURRENT(table), the
        /// last identity value generated for that table. The table, column and ID names are pasted
        /// into the SQL text as given. The result is "0" when no row matches, and "" after a SQL
        /// error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            System.Data.SqlClient.SqlConnection databaseConnection = new System.Data.SqlClient.SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            System.Data.SqlClient.SqlCommand selectCommand = new System.Data.SqlClient.SqlCommand();
            selectCommand.Connection = databaseConnection;
            selectCommand.CommandType = System.Data.CommandType.Text;

            string sqlCommand = "";
            string latestValue = "";

            string activeCheck = "";
            // With searchOnlyActive the filter is added with AND, because a WHERE clause already
            // exists. If the newest row is inactive, nothing matches and "0" is returned.
            if (searchOnlyActive == true)
                activeCheck = " AND Active = 'True'";

            sqlCommand =
            "SELECT  " +
            column +
            " FROM " +
            table +
            "  WHERE " +
            ID +
            " = IDENT_CURRENT('" +
            table +
            "') " +
            activeCheck;

            selectCommand.CommandText = string.Format(sqlCommand, this.Name);

            try {
                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader readerDatabase = selectCommand.ExecuteReader();
                if (readerDatabase.HasRows) {
                    // Every returned row is read and the last one overwrites latestValue, so with
                    // several matches the value from the final row wins.
                    while (readerDatabase.Read()) {
                        latestValue = readerDatabase[column].ToString();
                    }
                } else {
                    latestValue = "0";
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                SqlExceptionError(sqlError);
                return "";
            } finally {
                databaseConnection.Close();
            }

            // A NULL column reads as "" through ToString and is reported as "0", the same as an
            // empty result.
            if (string.IsNullOrEmpty(latestValue)) {
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Returns MAX(column) over the table, as text, optionally counting only rows with Active =
        /// 'True'. An aggregate query yields one row even on an empty table, with a NULL value, so
        /// an empty or fully inactive table gives "0". For example, values 3, 7 and 12 return "12".
        /// A SQL error returns "", which callers can tell apart from "0".
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            System.Data.SqlClient.SqlConnection databaseConnection = new System.Data.SqlClient.SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            System.Data.SqlClient.SqlCommand selectCommand = new System.Data.SqlClient.SqlCommand();
            selectCommand.Connection = databaseConnection;
            selectCommand.CommandType = System.Data.CommandType.Text;

            string sqlCommand = "";
            string latestValue = "";

            string activeCheck = "";
            if (searchOnlyActive == true)
                activeCheck = " WHERE Active = 'True'";

            // The column and table names are concatenated into the SQL text as given, not passed
            // as parameters.
            sqlCommand =
            "SELECT  MAX (" +
            column +
            ") as MaxValue FROM " +
            table +
            activeCheck;

            selectCommand.CommandText = string.Format(sqlCommand, this.Name);

            try {
                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader readerDatabase = selectCommand.ExecuteReader();
                if (readerDatabase.HasRows) {
                    readerDatabase.Read();
                    latestValue = readerDatabase["MaxValue"].ToString();
                } else {
                    latestValue = "";
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                SqlExceptionError(sqlError);
                return "";
            } finally {
                databaseConnection.Close();
            }

            // A NULL maximum becomes "" through ToString and is turned into "0" here.
            if (string.IsNullOrEmpty(latestValue)) {
                latestValue = "0";
            }
            return latestValue;
        }

        private bool UpdateLastBills() {
            return true;
        }

        /// <summary>
        /// Flags bills as last bills in four passes over a shared array of bill IDs, where an empty
        /// string marks a bill that is dropped. Candidates are active, unbilled bills linked
        /// through AgreementPost to an active, non-terminated agreement that is canceled or not
        /// renewing and not set to keep billing. It returns false when there are no candidates, on
        /// a SQL error, or when a bill has no customer; otherwise it returns true.
        /// </summary>
        private bool OLD_UpdateLastBills() {
            System.Data.SqlClient.SqlConnection databaseConnection = new System.Data.SqlClient.SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // The candidates are counted first so the array can be given exactly that size before
            // the IDs are read.
            int billCount = 0;
            try {
                System.Data.SqlClient.SqlCommand countCommand = new System.Data.SqlClient.SqlCommand();
                countCommand.Connection = databaseConnection;
                countCommand.CommandType = System.Data.CommandType.Text;

                string sqlCountCommand = "";
                sqlCountCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                countCommand.CommandText = string.Format(sqlCountCommand, this.Name);

                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader countReader = countCommand.ExecuteReader();
                if (countReader.HasRows) {
                    countReader.Read();
                    billCount = Convert.ToInt32(countReader["COUNT"].ToString());
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                SqlExceptionError(sqlError);
                return false;
            } finally {
                databaseConnection.Close();
            }

            // Zero candidates returns false, the same value a SQL error gives, so callers cannot
            // tell the two apart.
            if (billCount == 0)
                return false;

            // Every slot starts as "", so a slot the ID query does not fill is treated as already
            // dropped by the later loops.
            string[] unchargedBillIDs = new string[billCount];

            for (int k = 0; k < unchargedBillIDs.Length; k++)
                unchargedBillIDs[k] = "";

            try {
                System.Data.SqlClient.SqlCommand selectCommand = new System.Data.SqlClient.SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;

                string sqlSelectCommand = "";
                // This uses the same joins and filters as the count query, so both should return
                // the same set of bills.
                sqlSelectCommand = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                selectCommand.CommandText = string.Format(sqlSelectCommand, this.Name);

                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader readerDatabase = selectCommand.ExecuteReader();
                // billCount is reused here as the write position into the array.
                billCount = 0;
                if (readerDatabase.HasRows) {
                    while (readerDatabase.Read()) {
                        unchargedBillIDs[billCount] = readerDatabase["BillID"].ToString();
                        billCount = billCount + 1;
                    }
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                SqlExceptionError(sqlError);
                return false;
            } finally {
                databaseConnection.Close();
            }

            // Drops every bill that is also linked to an active, uncanceled, renewing,
            // non-terminated agreement. Any one such row clears the slot. This loop also runs for
            // empty slots and queries them with "".
            for (int i = 0; i < unchargedBillIDs.Length; i++) {
                try {
                    System.Data.SqlClient.SqlCommand firstCommand = new System.Data.SqlClient.SqlCommand();
                    firstCommand.Connection = databaseConnection;
                    firstCommand.CommandType = System.Data.CommandType.Text;
                    string sqlCommand = "";

                    sqlCommand = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    firstCommand.CommandText = string.Format(sqlCommand, this.Name);
                    firstCommand.Parameters.AddWithValue("@BillID", unchargedBillIDs[i] ?? "");

                    databaseConnection.Open();
                    System.Data.SqlClient.SqlDataReader readerDatabase = firstCommand.ExecuteReader();
                    string orderAgreementID = "";
                    if (readerDatabase.HasRows) {
                        while (readerDatabase.Read()) {
                            orderAgreementID = readerDatabase["OrderAgreementID"].ToString();
                            // DE SOM HA EN FORLÄNGNING SOM INTE ÄR ÖVER ÄN SKA SKIPPAS, DESSA ÄR UNCANCELLED, DVS UNCONTRACTED
                            unchargedBillIDs[i] = "";
                        }
                    }
                } catch (System.Data.SqlClient.SqlException sqlError) {
                    SqlExceptionError(sqlError);
                    return false;
                } finally {
                    databaseConnection.Close();
                }
            }

            // These two dates are overwritten for each agreement row and carry no value from one
            // bill to the next.
            DateTime selectedDate = DateTime.Now;
            DateTime dateLimit = DateTime.Now;

            // customerID is declared outside the loop, but it is reassigned for every bill that is
            // still present.
            string customerID = "";
            for (int i = 0; i < unchargedBillIDs.Length; i++) {
                if (string.IsNullOrEmpty(unchargedBillIDs[i]) == false) {
                    try {
                        System.Data.SqlClient.SqlCommand firstCommand = new System.Data.SqlClient.SqlCommand();
                        firstCommand.Connection = databaseConnection;
                        firstCommand.CommandType = System.Data.CommandType.Text;
                        string sqlCommand = "";

                        // Finds the customer of the bill so that all of that customer's agreements
                        // can be checked below.
                        sqlCommand = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        firstCommand.CommandText = string.Format(sqlCommand, this.Name);
                        firstCommand.Parameters.AddWithValue("@BillID", unchargedBillIDs[i]);

                        databaseConnection.Open();
                        System.Data.SqlClient.SqlDataReader readerDatabase = firstCommand.ExecuteReader();
                        if (readerDatabase.HasRows) {
                            readerDatabase.Read();
                            customerID = readerDatabase["CustomerID"].ToString();
                        } else {
                            // Returning here shows an error box and stops before the update loop,
                            // so no bill has been flagged yet.
                            System.Windows.Forms.MessageBox.Show("Could not find the selected CustomerID", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            return false;
                        }
                    } catch (System.Data.SqlClient.SqlException sqlError) {
                        SqlExceptionError(sqlError);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }

                    try {
                        System.Data.SqlClient.SqlCommand firstCommand = new System.Data.SqlClient.SqlCommand();
                        firstCommand.Connection = databaseConnection;
                        firstCommand.CommandType = System.Data.CommandType.Text;
                        string sqlCommand = "";

                        // This reads every active, non-terminated agreement of the customer, not
                        // only the one linked to the bill.
                        sqlCommand = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                        firstCommand.CommandText = string.Format(sqlCommand, this.Name);
                        firstCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        databaseConnection.Open();
                        System.Data.SqlClient.SqlDataReader readerDatabase = firstCommand.ExecuteReader();
                        if (readerDatabase.HasRows) {
                            while (readerDatabase.Read()) {
                                // StartDate plus Length months gives the end of the agreement.
                                // These conversions expect non-null values, and a conversion
                                // failure is not a SqlException, so the catch below does not
                                // handle it.
                                selectedDate = Convert.ToDateTime(readerDatabase["StartDate"].ToString());
                                dateLimit = selectedDate.AddMonths(Convert.ToInt16(readerDatabase["Length"].ToString()));


                                // The bill is dropped if any agreement of the customer has a
                                // BillDate before its end, or keeps billing. For example, a
                                // StartDate in March with Length 6 ends in September, so a
                                // BillDate in August clears the slot.
                                if (Convert.ToDateTime(readerDatabase["BillDate"].ToString()) < dateLimit || Convert.ToBoolean(readerDatabase["KeepBilling"].ToString()) == true) {
                                    unchargedBillIDs[i] = "";
                                }
                            }
                        }
                    } catch (System.Data.SqlClient.SqlException sqlError) {
                        SqlExceptionError(sqlError);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                }
            }

            // One timestamp is shared by every bill updated in this pass.
            DateTime dateNow = DateTime.Now;
            for (int i = 0; i < unchargedBillIDs.Length; i++) {
                if (string.IsNullOrEmpty(unchargedBillIDs[i]) == false) {
                    try {
                        System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = System.Data.CommandType.Text;
                        string commandText = "";
                        // This sets LastBill to 'True' regardless of its current value.
                        commandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";

                        command.CommandText = string.Format(commandText, this.Name);
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow) ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", unchargedBillIDs[i]);

                        databaseConnection.Open();
                        int executeResult = command.ExecuteNonQuery();
                    } catch (System.Data.SqlClient.SqlException sqlError) {
                        SqlExceptionError(sqlError);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                    // Each flagged bill is logged only after its update has run and the connection
                    // is closed.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", unchargedBillIDs[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Flags bills as last bills starting from every active, unbilled, non-terminated bill that
        /// is not set to Collect. No agreement join is used here; agreements are matched through
        /// the bill's CustomerID. First, a bill is dropped if its customer has any active,
        /// uncanceled, non-terminated agreement. Second, each of the customer's remaining
        /// agreements may drop the bill while it is inside the term or an extended notice window.
        /// The surviving bills are flagged and logged. It returns false for zero candidates or a
        /// SQL error, and true otherwise, even if nothing was updated.
        /// </summary>
        private bool NewUpdateLastBills() {
            System.Data.SqlClient.SqlConnection databaseConnection = new System.Data.SqlClient.SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            int billCount = 0;
            try {
                System.Data.SqlClient.SqlCommand countCommand = new System.Data.SqlClient.SqlCommand();
                countCommand.Connection = databaseConnection;
                countCommand.CommandType = System.Data.CommandType.Text;

                string sqlCountCommand = "";
                // The count uses the same filters as the ID query below and is used to size the
                // array.
                sqlCountCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                countCommand.CommandText = string.Format(sqlCountCommand, this.Name);

                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader countReader = countCommand.ExecuteReader();
                if (countReader.HasRows) {
                    countReader.Read();
                    billCount = Convert.ToInt32(countReader["COUNT"].ToString());
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                SqlExceptionError(sqlError);
                return false;
            } finally {
                databaseConnection.Close();
            }

            // No candidate bills returns false, which callers cannot tell apart from a failure.
            if (billCount == 0)
                return false;

            // The slots default to "". An empty slot means the bill is skipped by every later loop
            // and is not flagged.
            string[] unchargedBillIDs = new string[billCount];

            for (int k = 0; k < unchargedBillIDs.Length; k++)
                unchargedBillIDs[k] = "";

            try {
                System.Data.SqlClient.SqlCommand selectCommand = new System.Data.SqlClient.SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;

                string sqlSelectCommand = "";
                sqlSelectCommand = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                selectCommand.CommandText = string.Format(sqlSelectCommand, this.Name);

                databaseConnection.Open();
                System.Data.SqlClient.SqlDataReader readerDatabase = selectCommand.ExecuteReader();
                // billCount is reset so it can serve as the write position into the array.
                billCount = 0;
                if (readerDatabase.HasRows) {
                    while (readerDatabase.Read()) {
                        unchargedBillIDs[billCount] = readerDatabase["BillID"].ToString();
                        billCount = billCount + 1;
                    }
                }
            } catch (System.Data.SqlClient.SqlException sqlError) {
                SqlExceptionError(sqlError);
                return false;
            } finally {
                databaseConnection.Close();
            }

            for (int i = 0; i < unchargedBillIDs.Length; i++) {
                try {
                    System.Data.SqlClient.SqlCommand firstCommand = new System.Data.SqlClient.SqlCommand();
                    firstCommand.Connection = databaseConnection;
                    firstCommand.CommandType = System.Data.CommandType.Text;
                    string sqlCommand = "";

                    // Canceled is the only status filter here, not Renew. A customer with any
                    // open, uncanceled agreement keeps all of their bills from being flagged.
                    sqlCommand = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    firstCommand.CommandText = string.Format(sqlCommand, this.Name);
                    firstCommand.Parameters.AddWithValue("@BillID", unchargedBillIDs[i] ?? "");

                    databaseConnection.Open();
                    System.Data.SqlClient.SqlDataReader readerDatabase = firstCommand.ExecuteReader();
                    string orderAgreementID = "";
                    if (readerDatabase.HasRows) {
                        while (readerDatabase.Read()) {
                            orderAgreementID = readerDatabase["OrderAgreementID"].ToString();
                            // DE SOM HA EN FORLÄNGNING SOM INTE ÄR ÖVER ÄN SKA SKIPPAS, DESSA ÄR UNCANCELLED, DVS UNCONTRACTED
                            unchargedBillIDs[i] = "";
                        }
                    }
                } catch (System.Data.SqlClient.SqlException sqlError) {
                    SqlExceptionError(sqlError);
                    return false;
                } finally {
                    databaseConnection.Close();
                }
            }

            DateTime selectedDate = DateTime.Now;
            DateTime dateLimit = DateTime.Now;
            // dateLimit2 holds the end of the notice period, counted from the cancellation date.
            DateTime dateLimit2 = DateTime.Now;

            for (int i = 0; i < unchargedBillIDs.Length; i++) {
                if (string.IsNullOrEmpty(unchargedBillIDs[i]) == false) {
                    try {
                        System.Data.SqlClient.SqlCommand firstCommand = new System.Data.SqlClient.SqlCommand();
                        firstCommand.Connection = databaseConnection;
                        firstCommand.CommandType = System.Data.CommandType.Text;
                        string sqlCommand = "";

                        // Canceled is not filtered here, so the agreements left to check for the
                        // remaining bills are canceled ones, or the customer has none.
                        sqlCommand = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        firstCommand.CommandText = string.Format(sqlCommand, this.Name);
                        firstCommand.Parameters.AddWithValue("@BillID", unchargedBillIDs[i]);

                        databaseConnection.Open();
                        System.Data.SqlClient.SqlDataReader readerDatabase = firstCommand.ExecuteReader();
                        if (readerDatabase.HasRows) {
                            // The loop stops as soon as the slot has been cleared, so later
                            // agreement rows are not read once one has dropped the bill.
                            while (readerDatabase.Read() && !(unchargedBillIDs[i] == "")) {
                                selectedDate = Convert.ToDateTime(readerDatabase["StartDate"].ToString());
                                // StartDate plus Length months gives the end of the agreement
                                // term. A NULL date or number makes the Convert call throw, and
                                // that exception is not caught here.
                                dateLimit = selectedDate.AddMonths(Convert.ToInt16(readerDatabase["Length"].ToString()));

                                // CancelDate plus CancelTime months gives the end of the notice
                                // period. For example, a cancellation in June with CancelTime 2
                                // ends in August.
                                dateLimit2 = Convert.ToDateTime(readerDatabase["CancelDate"].ToString()).AddMonths(Convert.ToInt16(readerDatabase["CancelTime"].ToString()));

                                // A bill dated inside the agreement term is not a last bill. For
                                // example, a StartDate in January with Length 12 drops every bill
                                // dated before the following January.
                                if (Convert.ToDateTime(readerDatabase["BillDate"].ToString()) < dateLimit) {
                                    unchargedBillIDs[i] = "";
                                }

                                // A bill dated on or after the agreement's end is still skipped
                                // when the notice period runs past that end and past the bill date. For example,
                                // StartDate January with Length 12 gives a January end one year
                                // later; a cancellation in December with CancelTime 3 ends in
                                // March, which is later, so a bill dated before March stays open.
                                if (Convert.ToDateTime(readerDatabase["BillDate"].ToString()) >= dateLimit && dateLimit2 > dateLimit && Convert.ToDateTime(readerDatabase["BillDate"].ToString()) < dateLimit2) {
                                    unchargedBillIDs[i] = "";
                                }
                            }
                        }
                    } catch (System.Data.SqlClient.SqlException sqlError) {
                        SqlExceptionError(sqlError);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                }
            }

            // A single timestamp is used as DateModified for all updates in this pass.
            DateTime dateNow = DateTime.Now;
            for (int i = 0; i < unchargedBillIDs.Length; i++) {
                if (string.IsNullOrEmpty(unchargedBillIDs[i]) == false) {
                    try {
                        System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = System.Data.CommandType.Text;
                        string commandText = "";
                        // The LastBill = 'False' condition leaves bills that are already flagged
                        // unchanged, so running this again does not change DateModified on them.
                        commandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                        command.CommandText = string.Format(commandText, this.Name);
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow) ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", unchargedBillIDs[i]);

                        databaseConnection.Open();
                        int executeResult = command.ExecuteNonQuery();
                    } catch (System.Data.SqlClient.SqlException sqlError) {
                        SqlExceptionError(sqlError);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                    // The log entry is written even when the update matched no row because the
                    // bill was already flagged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", unchargedBillIDs[i]);
                }
            }
            // Reaching this line returns true even if every slot was cleared and nothing was
            // flagged.
            return true;
        }

        /// <summary>
        /// Returns the element at position type from the array GetBillAmountArray builds for the
        /// bill. The same type value is passed as the argument and used as the index, so it must
        /// fall within that array's bounds.
        /// </summary>
        private double GetBillAmount(string billID, short type) {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
