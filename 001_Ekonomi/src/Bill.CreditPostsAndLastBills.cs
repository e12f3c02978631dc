#pragma warning disable 1591

using System;
using System.Data.SqlClient;

namespace Ekonomi {
	public partial class Bill : System.Windows.Forms.Form {
		#region SQLFunctions

        /// <summary>
        /// Returns the ID of a live CreditAgreementPost for agreementPostID, inserting one under
        /// creditBillID when none exists. It returns "" when either SQL step fails, or when the
        /// insert yields no identity row.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID,string agreementPostID) {
            string _thisReturn = "";

            SqlConnection databaseConnection = new SqlConnection();
            // Every command below uses the connection returned here. Each step opens it, and the
            // finally block closes it before the next step opens it again.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                string newQueryText7 = "";
                // The lookup filters on agreementPostID and on the owning CreditBill being active
                // and not terminated, but not on creditBillID. A post already attached to any
                // other live credit bill is returned as it is, and no row is inserted for this
                // bill.
                newQueryText7 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                // The query holds no {0} placeholder, so String.Format returns it unchanged. Any
                // literal braces added to the SQL would have to be doubled for Format to accept
                // them.
                selectCommand.CommandText = String.Format(newQueryText7, this.Name);
                selectCommand.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                // If several live posts match, only the first row read is used.
                if (dataReader.HasRows) // data found,
                {
                    dataReader.Read();
                    _thisReturn = dataReader["CreditAgreementPostID"].ToString();
                }
            } catch (SqlException err5) {
                SqlExceptionError(err5);
                // A failed lookup returns at once, so no insert is tried when the existence check
                // did not complete.
                return "";
            } finally {
                databaseConnection.Close();
            }

            // Only reached with an empty result, which means the lookup ran and matched no row.
            if (string.IsNullOrEmpty(_thisReturn)) {

                DateTime thisDateTime;
                thisDateTime = System.DateTime.Now;

                try {
                    SqlCommand insertCommand = new SqlCommand();
                    insertCommand.Connection = databaseConnection;
                    insertCommand.CommandType = System.Data.CommandType.Text;
                    string newQueryText = "";
                    // The batch inserts the row and then selects @@identity as IdentityNo3. That
                    // identity becomes the returned ID, so the caller gets the new key without a
                    // second query.
                    newQueryText =
                    "INSERT INTO [CreditAgreementPost] " +
                    "([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES(" +
                        "'" + "True" + "', " +
                        "@creditBillID, " +
                        "@agreementPostID, " +
                        "'" + "False" + "', " +
                        "@thisDateTime, " +
                        "@thisDateTime, " +
                        "@userName, " +
                        "@userName); " +
                        "select @@identity as IdentityNo3";
                    insertCommand.CommandText = String.Format(newQueryText, this.Name);
                    insertCommand.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    insertCommand.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    // The same timestamp fills DateCreated and DateModified, so a fresh row shows
                    // identical values in both.
                    insertCommand.Parameters.AddWithValue("@thisDateTime", ConvertToSqlDateTime(thisDateTime) ?? "");
                    insertCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                    databaseConnection.Open();
                    SqlDataReader dataReader = insertCommand.ExecuteReader();
                    if (dataReader.HasRows) // data found,
                    {
                        dataReader.Read();
                        _thisReturn = dataReader["IdentityNo3"].ToString();
                    }
                } catch (SqlException err) {
                    SqlExceptionError(err);
                    return "";
                } finally {
                    databaseConnection.Close();
                }
                // Logged against the CreditBill and creditBillID, not against the new post. This
                // runs only when the insert did not throw, and an existing post found by the
                // lookup writes no log entry.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Holds either the existing post's ID or the new identity value, both as strings.
            return _thisReturn;
        }

        /// <summary>
        /// Same find-or-create steps as CreateCreditAgreementPost, applied to CreditFeePost and
        /// keyed by feePostID. It returns the existing or new CreditFeePostID, or "" on a SQL
        /// error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID,string feePostID) {
            string _thisReturn = "";

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                string newQueryText7 = "";
                // As with agreement posts, creditBillID is not part of the lookup, so a fee post
                // on any live credit bill counts as existing.
                newQueryText7 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCommand.CommandText = String.Format(newQueryText7, this.Name);
                selectCommand.Parameters.AddWithValue("@feePostID", feePostID ?? "");

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                if (dataReader.HasRows) // data found,
                {
                    dataReader.Read();
                    _thisReturn = dataReader["CreditFeePostID"].ToString();
                }

            } catch (SqlException err5) {
                SqlExceptionError(err5);
                return "";
            } finally {
                databaseConnection.Close();
            }

            // The insert runs only when the lookup succeeded and found nothing.
            if (string.IsNullOrEmpty(_thisReturn)) {
                DateTime thisDateTime;
                thisDateTime = System.DateTime.Now;

                try {
                    SqlCommand insertCommand = new SqlCommand();
                    insertCommand.Connection = databaseConnection;
                    insertCommand.CommandType = System.Data.CommandType.Text;
                    string newQueryText = "";
                    newQueryText =
                        "INSERT INTO [CreditFeePost] " +
                        "([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES(" +
                        "'" + "True" + "', " +
                        "@creditBillID, " +
                        "@feePostID, " +
                        "'" + "False" + "', " +
                        "@thisDateTime, " +
                        "@thisDateTime, " +
                        "@userName, " +
                        "@userName); " +
                        "select @@identity as IdentityNo4";
                    insertCommand.CommandText = String.Format(newQueryText, this.Name);
                    insertCommand.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    insertCommand.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    insertCommand.Parameters.AddWithValue("@thisDateTime", ConvertToSqlDateTime(thisDateTime) ?? "");
                    insertCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                    databaseConnection.Open();
                    SqlDataReader dataReader = insertCommand.ExecuteReader();
                    if (dataReader.HasRows) // data found,
                    {
                        dataReader.Read();
                        // The identity comes back under the alias IdentityNo4, which must match
                        // the alias in the batch above.
                        _thisReturn = dataReader["IdentityNo4"].ToString();
                    }
                } catch (SqlException err) {
                    SqlExceptionError(err);
                    return "";
                } finally {
                    databaseConnection.Close();
                }
                // The log entry again names the CreditBill, and it is written only after an
                // insert.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return _thisReturn;
        }

        /// <summary>
        /// Reads the given column from the row whose ID column equals the table's current identity
        /// value. Optionally it also requires Active = 'True'. It returns "0" when no row matches
        /// or the value is empty, and "" on a SQL error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            string _activeString = "";

            // Sök aktiva?
            if (searchOnlyActive == true) { _activeString = " AND Active = 'True'"; }

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string _thisReturn = "";
            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                String SQL = "";
                // IDENT_CURRENT(@tableName) is the last identity value SQL Server generated for
                // that table, so this targets the newest inserted row. If that row was deleted or
                // is inactive under searchOnlyActive, nothing matches. table, column and ID go
                // straight into the SQL text, so each must be a name the query can use as written.
                SQL = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT(@tableName) " + _activeString;
                selectCommand.CommandText = String.Format(SQL, this.Name);
                selectCommand.Parameters.AddWithValue("@tableName", table ?? "");

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                if (dataReader.HasRows) // data found,
                {
                    // Every returned row is read, and the value from the last one is kept.
                    while (dataReader.Read()) {
                        _thisReturn = dataReader[column].ToString();
                    }
                } else {
                    // "0" also stands for no match, so callers cannot tell a missing row from a
                    // stored zero.
                    _thisReturn = "0";
                }
            } catch (SqlException err) {
                SqlExceptionError(err);
                return "";
            } finally {
                databaseConnection.Close();
            }
            // A NULL column value turns into "" through ToString on DBNull, which this check then
            // maps to "0".
            if (string.IsNullOrEmpty(_thisReturn)) {
                _thisReturn = "0";
            }

            return _thisReturn;
        }

        /// <summary>
        /// Returns the largest value of column in table as a string, optionally only over rows with
        /// Active = 'True'. For example, values 3 and 7 give "7", and an empty table gives "0". A
        /// SQL error gives "" instead.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            string _activeString = "";

            // Sök aktiva?
            if (searchOnlyActive == true) { _activeString = " WHERE Active = 'True'"; }

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string _thisReturn = "";
            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                String SQL = "";
                // With searchOnlyActive the WHERE clause follows the table name directly. table
                // and column are spliced into the text, so they must be valid names for this
                // query.
                SQL = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + _activeString;
                selectCommand.CommandText = String.Format(SQL, this.Name);

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                // MAX is an aggregate and always returns one row. On an empty table or filter,
                // that row holds NULL, so the else branch is not reached in practice.
                if (dataReader.HasRows) // data found,
                {
                    dataReader.Read();
                    _thisReturn = dataReader["MaxValue"].ToString();
                } else {
                    _thisReturn = "";
                }
            } catch (SqlException err) {
                SqlExceptionError(err);
                return "";
            } finally {
                databaseConnection.Close();
            }
            // A NULL maximum reads as "" and is turned into "0" here. The early return on error
            // keeps "" as the failure value.
            if (string.IsNullOrEmpty(_thisReturn)) {
                _thisReturn = "0";
            }

            return _thisReturn;
        }


        /// <summary>
        /// Reports success without reading or changing any bill.
        /// </summary>
        private bool UpdateLastBills() {
            return true;
        }




        /// <summary>
        /// Marks bills with LastBill = 'True' in four stages. It counts and loads candidate bills,
        /// drops those linked through an agreement post to a renewing agreement, drops those whose
        /// customer has an agreement not yet past its end or set to keep billing, and updates the
        /// rest. It returns false when there are no candidates, a customer is missing or a SQL step
        /// fails.
        /// </summary>
        private bool OLD_UpdateLastBills() {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            #region getCustomers
            int max = 0;
            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                String SQL = "";
                // Candidates are active, not yet billed bills joined through active agreement
                // posts to an active, unterminated OrderAgreement that is canceled or not
                // renewing, and has KeepBilling = 'False'. Because it is a join, a bill with
                // several matching posts is counted once per post.
                SQL = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                selectCommand.CommandText = String.Format(SQL, this.Name);

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                if (dataReader.HasRows) // data found,
               {
                    dataReader.Read();
                    max = Convert.ToInt32(dataReader["COUNT"].ToString());
                }

            } catch (SqlException err0) {
                SqlExceptionError(err0);
                return false;
            } finally {
                databaseConnection.Close();
            }
            // No candidates returns false, the same value as a failure.
            if (max == 0) {
                return false;
            }

            // The array is sized from the count above, and the next query uses the same join and
            // filters so that each returned row has a slot.
            string[] Cuid = new string[max];

            int p = 0;
            // Empty strings mark free or removed slots. The later stages skip empty entries with
            // IsNullOrEmpty.
            while (p < Cuid.Length) {
                Cuid[p] = "";
                p++;
            }
            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                String SQL = "";
                SQL = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                selectCommand.CommandText = String.Format(SQL, this.Name);

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                int count = 0;
                if (dataReader.HasRows) // data found,
               {
                    while (dataReader.Read()) {
                        Cuid[count] = dataReader["BillID"].ToString();
                        count++;
                    }
                }

            } catch (SqlException err) {
                SqlExceptionError(err);
                return false;
            } finally {
                databaseConnection.Close();
            }
            #endregion

            // Every slot is checked. A bill with at least one active, not canceled, renewing,
            // unterminated agreement reached through its posts is blanked, even if other
            // agreements matched the candidate filter.
            for (int w = 0; w < Cuid.Length; w++) {
                try {
                    SqlCommand selectCommand2 = new SqlCommand();
                    selectCommand2.Connection = databaseConnection;
                    selectCommand2.CommandType = System.Data.CommandType.Text;
                    String SQL = "";
                    SQL = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @billID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    selectCommand2.CommandText = String.Format(SQL, this.Name);
                    selectCommand2.Parameters.AddWithValue("@billID", Cuid[w] ?? "");

                    databaseConnection.Open();
                    SqlDataReader dataReader2 = selectCommand2.ExecuteReader();
                    if (dataReader2.HasRows) // data found,
                   {
                        while (dataReader2.Read()) {
                            string id = dataReader2["OrderAgreementID"].ToString();
                            // Any uncancelled, renewing active agreement linked through the bill's posts
                            // keeps the bill out of the update.
                            Cuid[w] = "";
                        }
                    }
                } catch (SqlException err) {
                    SqlExceptionError(err);
                    return false;
                } finally {
                    databaseConnection.Close();
                }
            }

            DateTime startDateBefore;
            DateTime endDateBefore;
            startDateBefore = System.DateTime.Now;
            endDateBefore = System.DateTime.Now;

            #region sortLastBills
            // cid is overwritten for each remaining bill before its agreements are read, so it
            // only ever holds the current bill's customer.
            string cid = "";
            for (int n = 0; n < Cuid.Length; n++) {
                if (!string.IsNullOrEmpty(Cuid[n])) {
                    try {
                        SqlCommand selectCommand = new SqlCommand();
                        selectCommand = new SqlCommand();
                        selectCommand.Connection = databaseConnection;
                        selectCommand.CommandType = System.Data.CommandType.Text;
                        string newQueryText = "";
                        newQueryText = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @billID";
                        selectCommand.CommandText = String.Format(newQueryText, this.Name);
                        selectCommand.Parameters.AddWithValue("@billID", Cuid[n] ?? "");
                        databaseConnection.Open();
                        SqlDataReader dataReader = selectCommand.ExecuteReader();

                        if (dataReader.HasRows) // data found,
					{
                            dataReader.Read();
                            cid = dataReader["CustomerID"].ToString();
                        } else {
                            // A surviving bill without a customer row stops the whole run with an
                            // error dialog. Earlier stages wrote nothing, so no bill has been
                            // updated yet.
                            System.Windows.Forms.MessageBox.Show("Could not find the selected CustomerID", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            return false;
                        }
                    } catch (SqlException err) {
                        SqlExceptionError(err);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                    try {
                        SqlCommand selectCommand = new SqlCommand();
                        selectCommand = new SqlCommand();
                        selectCommand.Connection = databaseConnection;
                        selectCommand.CommandType = System.Data.CommandType.Text;
                        string newQueryText = "";
                        // This reads all of the customer's active, unterminated agreements, not
                        // only the ones linked to this bill.
                        newQueryText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @customerID AND Active = 'True' AND Terminated = 'False'";
                        selectCommand.CommandText = String.Format(newQueryText, this.Name);
                        selectCommand.Parameters.AddWithValue("@customerID", cid ?? "");
                        databaseConnection.Open();
                        SqlDataReader dataReader = selectCommand.ExecuteReader();

                        if (dataReader.HasRows) // data found,
					{
                            while (dataReader.Read()) {
                                startDateBefore = Convert.ToDateTime(dataReader["StartDate"].ToString());
                                // The agreement end is StartDate plus Length months. Length 12,
                                // for example, puts the end one year after the start.
                                System.DateTime end = startDateBefore.AddMonths(Convert.ToInt16(dataReader["Length"].ToString()));
                                endDateBefore = end;
                                // One agreement is enough to keep the bill out: one whose BillDate
                                // is still before its end, or one flagged KeepBilling. With Length
                                // 12, a BillDate eleven months after the start is before the end,
                                // so the bill is blanked.
                                if (Convert.ToDateTime(dataReader["BillDate"].ToString()) < end || Convert.ToBoolean(dataReader["KeepBilling"].ToString()) == true) {
                                    Cuid[n] = "";
                                }
                            }
                        }
                    } catch (SqlException err) {
                        SqlExceptionError(err);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                }
            }
            #endregion

            DateTime setTime;
            // One timestamp is taken before the loop, so all bills updated in this run share the
            // same DateModified.
            setTime = System.DateTime.Now;
            #region UpdateLBand3i
            for (int i = 0; i < Cuid.Length; i++) {
                if (!string.IsNullOrEmpty(Cuid[i])) {
                    try {
                        SqlCommand UpdateCommand = new SqlCommand();
                        UpdateCommand = new SqlCommand();
                        UpdateCommand.Connection = databaseConnection;
                        UpdateCommand.CommandType = System.Data.CommandType.Text;
                        String SQL3 = "";
                        // Sets LastBill whatever its current value is, so a bill already marked is
                        // written and logged again.
                        SQL3 = "UPDATE Bill SET LastBill = 'True', DateModified = @setTime, UserModified = @userName WHERE BillID = @billID";
                        UpdateCommand.CommandText = String.Format(SQL3, this.Name);
                        UpdateCommand.Parameters.AddWithValue("@setTime", ConvertToSqlDateTime(setTime) ?? "");
                        UpdateCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        UpdateCommand.Parameters.AddWithValue("@billID", Cuid[i] ?? "");

                        databaseConnection.Open();
                        int updateOneUserLevel = UpdateCommand.ExecuteNonQuery();
                    } catch (SqlException err5) {
                        SqlExceptionError(err5);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                    // Each updated bill gets its own log entry, written only after its update did
                    // not throw.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", Cuid[i]);
                }
            }
            #endregion
            // True means the run finished, not that any bill was changed.
            return true;
        }




        /// <summary>
        /// Marks bills as last bills, working through customers rather than agreement posts.
        /// Candidates are active, unbilled, unterminated and not set to Collect. A bill is dropped
        /// if its customer has any active, not canceled, unterminated agreement, or if a remaining
        /// agreement's end or cancel notice still runs past its BillDate. It returns false on no
        /// candidates or a SQL error.
        /// </summary>
        private bool NewUpdateLastBills() {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            #region getCustomers
            int max = 0;
            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                String SQL = "";
                // This query and the one that fills billID below share the same WHERE clause, so
                // the count matches the rows loaded.
                SQL = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                selectCommand.CommandText = String.Format(SQL, this.Name);

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                if (dataReader.HasRows) // data found,
               {
                    dataReader.Read();
                    max = Convert.ToInt32(dataReader["COUNT"].ToString());
                }

            } catch (SqlException err0) {
                SqlExceptionError(err0);
                return false;
            } finally {
                databaseConnection.Close();
            }
            // An empty candidate set returns false, the same as an error.
            if (max == 0) {
                return false;
            }

            // Slots start as "" so that removed and unfilled entries look alike to the later
            // IsNullOrEmpty checks.
            string[] billID = new string[max];

            int p = 0;
            while (p < billID.Length) {
                billID[p] = "";
                p++;
            }
            try {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand = new SqlCommand();
                selectCommand.Connection = databaseConnection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                String SQL = "";
                SQL = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                selectCommand.CommandText = String.Format(SQL, this.Name);

                databaseConnection.Open();
                SqlDataReader dataReader = selectCommand.ExecuteReader();
                int count = 0;
                if (dataReader.HasRows) // data found,
               {
                    while (dataReader.Read()) {
                        billID[count] = dataReader["BillID"].ToString();
                        count++;
                    }
                }

            } catch (SqlException err) {
                SqlExceptionError(err);
                return false;
            } finally {
                databaseConnection.Close();
            }
            #endregion

            // Remove any billings that are still active

            for (int w = 0; w < billID.Length; w++) {
                try {
                    SqlCommand selectCommand2 = new SqlCommand();
                    selectCommand2.Connection = databaseConnection;
                    selectCommand2.CommandType = System.Data.CommandType.Text;
                    String SQL = "";
                    // Agreements are matched by CustomerID, so any live agreement of the customer
                    // clears the bill, whether or not it is tied to this bill's posts.
                    SQL = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @billID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    selectCommand2.CommandText = String.Format(SQL, this.Name);
                    selectCommand2.Parameters.AddWithValue("@billID", billID[w] ?? "");

                    databaseConnection.Open();
                    SqlDataReader dataReader2 = selectCommand2.ExecuteReader();
                    if (dataReader2.HasRows) // data found,
                    {
                        while (dataReader2.Read()) {
                            string id = dataReader2["OrderAgreementID"].ToString();
                            // Any row read is enough to clear the slot; id itself is not used.
                            billID[w] = "";
                        }
                    }
                } catch (SqlException err) {
                    SqlExceptionError(err);
                    return false;
                } finally {
                    databaseConnection.Close();
                }
            }

            DateTime startDateBefore;
            DateTime endDateBefore;
            DateTime cancelDateBefore;
            DateTime cancelTimeBefore;
            startDateBefore = System.DateTime.Now;
            endDateBefore = System.DateTime.Now;
            cancelDateBefore = System.DateTime.Now;
            cancelTimeBefore = System.DateTime.Now;

            #region sortLastBills
            for (int i = 0; i < billID.Length; i++) {
                if (!string.IsNullOrEmpty(billID[i])) {
                    try {
                        SqlCommand select2Command = new SqlCommand();
                        select2Command = new SqlCommand();
                        select2Command.Connection = databaseConnection;
                        select2Command.CommandType = System.Data.CommandType.Text;
                        string newQueryText3 = "";
                        // After the earlier step, every remaining customer's active, unterminated
                        // agreements are canceled ones, because a non-canceled one would already
                        // have cleared the bill. Every row needs StartDate, Length, BillDate,
                        // CancelDate and CancelTime in a convertible form; only SqlException is
                        // caught here.
                        newQueryText3 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @billID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        select2Command.CommandText = String.Format(newQueryText3, this.Name);
                        select2Command.Parameters.AddWithValue("@billID", billID[i] ?? "");
                        databaseConnection.Open();
                        SqlDataReader dataReader3 = select2Command.ExecuteReader();

                        if (dataReader3.HasRows) // data found,
					{
                            // Reading stops as soon as one agreement has cleared the bill, so
                            // later rows cannot bring it back.
                            while (dataReader3.Read() && billID[i] != "") {
                                startDateBefore = Convert.ToDateTime(dataReader3["StartDate"].ToString());
                                // end is StartDate plus Length months. For example, with Length
                                // 12, end falls twelve months after the start.
                                System.DateTime end = startDateBefore.AddMonths(Convert.ToInt16(dataReader3["Length"].ToString()));
                                endDateBefore = end;
                                cancelDateBefore = Convert.ToDateTime(dataReader3["CancelDate"].ToString());
                                // cTime is CancelDate plus CancelTime months. For example, a
                                // cancel ten months after the start with CancelTime 3 gives
                                // thirteen months after the start. A BillDate at month 12 is at or
                                // past end but before cTime, so it is cleared; a BillDate at month
                                // 14 passes both checks.
                                System.DateTime cTime = cancelDateBefore.AddMonths(Convert.ToInt16(dataReader3["CancelTime"].ToString()));
                                cancelTimeBefore = cTime;
                                // A BillDate before the agreement end means the agreement is still
                                // running, so this is not the last bill.
                                if (Convert.ToDateTime(dataReader3["BillDate"].ToString()) < end) {
                                    billID[i] = "";
                                }
                                // Cleared when the bill date is before the agreement end, or when
                                // it is on or after the end but the cancel notice period still
                                // runs past the bill date; only bills past both dates survive to be
                                // marked.
                                if (Convert.ToDateTime(dataReader3["BillDate"].ToString()) >= end && cTime > Convert.ToDateTime(dataReader3["BillDate"].ToString())) {
                                    billID[i] = "";
                                }
                            }
                        }
                    } catch (SqlException err) {
                        SqlExceptionError(err);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                }
            }
            #endregion

            DateTime setTime;
            setTime = System.DateTime.Now;
            #region UpdateLBand3i
            for (int i = 0; i < billID.Length; i++) {
                if (!string.IsNullOrEmpty(billID[i])) {
                    try {
                        SqlCommand UpdateCommand = new SqlCommand();
                        UpdateCommand = new SqlCommand();
                        UpdateCommand.Connection = databaseConnection;
                        UpdateCommand.CommandType = System.Data.CommandType.Text;
                        String SQL3 = "";
                        // The LastBill = 'False' guard leaves bills that are already marked
                        // unchanged, so a rerun does not rewrite them.
                        SQL3 = "UPDATE Bill SET LastBill = 'True', DateModified = @setTime, UserModified = @userName WHERE BillID = @billID AND LastBill = 'False'";
                        UpdateCommand.CommandText = String.Format(SQL3, this.Name);
                        UpdateCommand.Parameters.AddWithValue("@setTime", ConvertToSqlDateTime(setTime) ?? "");
                        UpdateCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        UpdateCommand.Parameters.AddWithValue("@billID", billID[i] ?? "");

                        databaseConnection.Open();
                        int updateOneUserLevel = UpdateCommand.ExecuteNonQuery();
                    } catch (SqlException err5) {
                        SqlExceptionError(err5);
                        return false;
                    } finally {
                        databaseConnection.Close();
                    }
                    // The log entry is written even when the guard matched no row, because the
                    // affected-row count is not checked.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[i]);
                }
            }
            #endregion
            // True means every step finished, whether or not any bill was updated.
            return true;
        }
        #endregion

        /// <summary>
        /// Returns the element at index type of the array GetBillAmountArray builds for this bill.
        /// type is passed to that method and is also used as the index, so it must lie within the
        /// array GetBillAmountArray returns.
        /// </summary>
        private double GetBillAmount(string billID,short type) {
            return GetBillAmountArray(billID,type)[type];
        }
	}
}
