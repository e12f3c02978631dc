/*
 * Finds or creates credit posts for agreement and fee posts, reads the latest or highest value of
 * a table column, and marks unbilled bills as the last bill of a customer. Every method that
 * queries gets its connection from ConnectToDatabase(databaseConnection2) and opens and closes it
 * around each statement, so no two statements share a transaction. Each write is stamped with
 * loggedInUser.UserName and followed by an InsertLogEntry call. A SqlException is passed to
 * SqlExceptionError, and the method then returns "" or false. The last-bill pass runs in stages:
 * it collects candidate BillIDs into an array, blanks out entries that later checks exclude, and
 * updates only the entries left non-empty.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;


namespace Ekonomi
{
    public partial class BillDivide : Form
    {
        /// <summary>
        /// Returns the ID of an active CreditAgreementPost for the agreement post, or inserts one
        /// linked to creditBillID and returns the new identity. If a SqlException occurs in either
        /// step, it returns "".
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string returnVariable = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;

                //Get information
                string insertCommand = "";
                // The lookup is not filtered by creditBillID. Any active post for this agreement
                // post on any active, non-terminated credit bill counts as existing, so an
                // agreement post gets at most one open credit post across all credit bills.
                insertCommand = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill " +
                    "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                // The SQL text has no format items, so String.Format returns it unchanged. Any
                // brace added to this SQL would be read as a format item and must be doubled.
                cmd.CommandText = String.Format(insertCommand, this.Name);
                // A null ID is sent as an empty string, which matches no post, so the method goes
                // on to the insert path.
                cmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                // Only the first matching row is read. If several active posts exist, which ID
                // comes back depends on the row order the database returns.
                if (reader.HasRows)
                {
                    reader.Read();
                    returnVariable = reader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                // Closing in finally puts the connection back in a state where the insert block
                // below can open the same object again.
                connection.Close();
            }
            // For example, if agreement post 17 already has active post 42 on an open credit bill,
            // the method returns "42" with no insert and no log entry. If no such post exists, it
            // inserts a row and returns the new ID.
            if (string.IsNullOrEmpty(returnVariable))
            {
                DateTime dateNow = DateTime.Now;
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.Text;

                    string insertCommand = "";
                    // The new row starts Active and not Terminated, and the trailing select
                    // returns the identity generated by the insert in the same batch. The reader
                    // then returns that identity under the alias IdentityNo3.
                    insertCommand = "INSERT INTO [CreditAgreementPost] " +
                        "([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES('" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "', @DateCreated, " +
                        "@DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";

                    cmd.CommandText = String.Format(insertCommand, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    // Both date columns get the same timestamp, so a freshly created post shows
                    // DateCreated equal to DateModified.
                    cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        returnVariable = reader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                // The log entry is written only on the insert path and is filed as an update to
                // the credit bill, not to the new post. It is written even when the identity row
                // came back empty and "" is returned.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                return returnVariable;
            }
            else
            {
                return returnVariable;
            }
        }

        /// <summary>
        /// Follows the same find-or-insert steps as CreateCreditAgreementPost, but for fee posts. A
        /// fee post counts as existing when it has an active CreditFeePost on any active,
        /// non-terminated credit bill, and the new identity is read as IdentityNo4.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string returnVariable = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;

                //Get information
                string insertCommand = "";
                // As with agreement posts, creditBillID takes no part in the lookup. It is used
                // only when a new row is inserted.
                insertCommand = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill " +
                    "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = String.Format(insertCommand, this.Name);
                cmd.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    returnVariable = reader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(returnVariable))
            {
                DateTime dateNow = DateTime.Now;
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.Text;

                    string insertCommand = "";
                    // The insert sets the same Active/Terminated defaults and audit columns as the
                    // agreement-post insert, so both credit post tables stay in step.
                    insertCommand = "INSERT INTO [CreditFeePost] " +
                        "([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES('" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "', @DateCreated, " +
                        "@DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";

                    cmd.CommandText = String.Format(insertCommand, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        returnVariable = reader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                // The log entry is keyed by the credit bill ID, which ties the new fee post to the
                // credit bill it was added to.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                return returnVariable;
            }
            else
            {
                return returnVariable;
            }
        }

        //If searchOnlyActive is TRUE we only search for all active records in DB!

        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // The comparison is simply a test of searchOnlyActive being true. When it is, an
            // Active filter is appended to the WHERE clause below.
            bool activeOnly = true;
            string phrase = "";
            if (searchOnlyActive == activeOnly)
            {
                phrase = " AND Active = 'True'";
            }
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string returnVariable = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;

                //Get information
                string updateCommand = "";
                // Selects the column from the row whose ID column equals IDENT_CURRENT(table), the
                // last identity value generated for that table. table, column and ID go into the
                // SQL text as written, so they must be plain identifier names.
                updateCommand = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + phrase + "";
                cmd.CommandText = String.Format(updateCommand, this.Name);
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    // If several rows match, the loop keeps the value of the last row read.
                    while (reader.Read())
                    {
                        returnVariable = reader[column].ToString();
                    }
                }
                else
                {
                    // With no matching row the result is "0". For example, if the last identity is
                    // 120 but row 120 is inactive and searchOnlyActive is true, the query returns
                    // nothing and "0" comes back.
                    returnVariable = "0";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // "" marks a database error, unlike the "0" given for no data, so callers can tell
                // the two apart.
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(returnVariable))
            {
                // A NULL column value converts to "" through ToString and is turned into "0" here.
                returnVariable = "0";
            }
            return returnVariable;
        }

        /// <summary>
        /// Returns the highest value of a column as a string, either across the whole table or
        /// across its active rows only. It returns "0" when there is nothing to compare and ""
        /// after a SqlException.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool activeOnly = true;
            string phrase = "";
            if (searchOnlyActive == activeOnly)
            {
                // Unlike OLD_GetLatestValue, the filter here is the whole WHERE clause, because
                // the query has no other condition.
                phrase = " WHERE Active = 'True'";
            }
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string returnVariable = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;

                //Get information
                string updateCommand = "";
                // table and column are placed into the SQL text as written. The MAX aggregate
                // always yields exactly one row, even on an empty table.
                updateCommand = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + "" + phrase + "";
                cmd.CommandText = String.Format(updateCommand, this.Name);
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // On an empty table or with no active rows, MAX is NULL, and its ToString
                    // gives "".
                    returnVariable = reader["MaxValue"].ToString();
                }
                else
                {
                    returnVariable = "";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(returnVariable))
            {
                // For example, with values 3, 7 and 9 where only 3 and 7 are active,
                // searchOnlyActive true returns "7" and false returns "9". On an empty table both
                // return "0".
                returnVariable = "0";
            }
            return returnVariable;
        }

        private bool UpdateLastBills()
        {
            // Returns true without touching the database, so any caller sees success and no bill
            // is marked.
            return true;
        }

        /// <summary>
        /// Marks as LastBill the unbilled bills whose agreement posts belong to canceled or
        /// non-renewing order agreements. A bill is skipped when any renewing agreement still
        /// covers it or when its bill date is not past the agreement term. Returns false when there
        /// are no candidates, on a SqlException, or when a customer is missing.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            bool activeOnly = true;
            SqlConnection connection2 = new SqlConnection();
            connection2 = ConnectToDatabase(databaseConnection2);

            //Första sökning
            int count = 0;
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = connection2;
                cmd2.CommandType = CommandType.Text;

                string insertCommand2 = "";
                // The count is taken over the joined rows, not distinct bills. A bill linked
                // through two agreement posts is counted twice.
                insertCommand2 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                cmd2.CommandText = String.Format(insertCommand2, this.Name);
                connection2.Open();
                SqlDataReader reader2 = cmd2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    count = Convert.ToInt32(reader2["COUNT"].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection2.Close();
            }


            // false is also the result when there is simply nothing to do, so callers cannot tell
            // this case from a database error.
            if (count == 0)
            {
                return false;
            }
            // Entries start as "" rather than null. Throughout the later stages, "" means the bill
            // is excluded.
            string[] lastBills = new string[count];
            for (int i = 0; i < lastBills.Length; i++)
            {
                lastBills[i] = "";
            }

            //Andra söning
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = connection2;
                cmd2.CommandType = CommandType.Text;

                string insertCommand2 = "";
                // Runs the same join as the count query, so a bill with several matching agreement
                // posts fills several array slots.
                insertCommand2 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                cmd2.CommandText = String.Format(insertCommand2, this.Name);
                connection2.Open();
                SqlDataReader reader2 = cmd2.ExecuteReader();
                count = 0;
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        // This relies on the second query returning no more rows than were
                        // counted. If rows were added in between, the index would run past the end
                        // of the array.
                        lastBills[count] = reader2["BillID"].ToString();
                        count++;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection2.Close();
            }


            //Exkludera räkningar som har en agreemnet post till kund i OrderAgreement
            //Ta bara bort den ändra till null istället
            for (int i = 0; i < lastBills.Length; i++)
            {
                try
                {
                    SqlCommand cmd2 = new SqlCommand();
                    cmd2.Connection = connection2;
                    cmd2.CommandType = CommandType.Text;

                    string insertCommand2 = "";
                    // Looks for an active, non-canceled, renewing, non-terminated agreement linked
                    // to this bill through its agreement posts. Such an agreement will go on
                    // billing, so the bill is not the last one.
                    insertCommand2 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    cmd2.CommandText = String.Format(insertCommand2, this.Name);
                    cmd2.Parameters.AddWithValue("@BillID", lastBills[i] ?? "");
                    connection2.Open();
                    SqlDataReader reader2 = cmd2.ExecuteReader();
                    string orderAgreementID = "";
                    if (reader2.HasRows)
                    {
                        while (reader2.Read())
                        {
                            orderAgreementID = reader2["OrderAgreementID"].ToString();
                            // Only the blanking matters here; orderAgreementID is read but not
                            // used afterward. A slot that is already "" is queried again and
                            // simply stays "".
                            lastBills[i] = "";
                        }
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return false;
                }
                finally
                {
                    connection2.Close();
                }
            }

            //Seach for the correct Bill date for the customer and then update the count on all the bills
            DateTime maxDate = DateTime.Now;
            DateTime calcDate = DateTime.Now;
            string customerID = "";
            for (int i = 0; i < lastBills.Length; i++)
            {
                // Slots blanked by the previous stage are skipped, so they need no further
                // queries.
                if (!string.IsNullOrEmpty(lastBills[i]))
                {
                    try
                    {
                        SqlCommand cmd2 = new SqlCommand();
                        cmd2.Connection = connection2;
                        cmd2.CommandType = CommandType.Text;

                        string insertCommand2 = "";
                        insertCommand2 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        cmd2.CommandText = String.Format(insertCommand2, this.Name);
                        cmd2.Parameters.AddWithValue("@BillID", lastBills[i]);
                        connection2.Open();
                        SqlDataReader reader2 = cmd2.ExecuteReader();
                        if (reader2.HasRows)
                        {
                            reader2.Read();
                            customerID = reader2["CustomerID"].ToString();
                        }
                        else
                        {
                            // A missing customer stops the whole run before any update. Bills
                            // already checked are not marked.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException e)
                    {
                        SqlExceptionError(e);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }

                    try
                    {
                        SqlCommand cmd2 = new SqlCommand();
                        cmd2.Connection = connection2;
                        cmd2.CommandType = CommandType.Text;

                        string insertCommand2 = "";
                        // Reads every active, non-terminated agreement of the customer, not only
                        // the agreement behind this bill, so any one of them can exclude the bill.
                        insertCommand2 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID" +
                            " AND Active = 'True' AND Terminated = 'False'";
                        cmd2.CommandText = String.Format(insertCommand2, this.Name);
                        cmd2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        connection2.Open();
                        SqlDataReader reader2 = cmd2.ExecuteReader();
                        if (reader2.HasRows)
                        {
                            while (reader2.Read())
                            {
                                maxDate = Convert.ToDateTime(reader2["StartDate"].ToString());
                                // The term end is StartDate plus Length months. A Length outside
                                // the Int16 range, or a NULL date read as "", throws a conversion
                                // exception that the SqlException handler does not catch.
                                calcDate = maxDate.AddMonths((int)Convert.ToInt16(reader2["Length"].ToString()));

                                // For example, with a Length of 12, a BillDate one month before
                                // StartDate plus 12 months falls inside the term, so the bill is
                                // excluded. Any agreement with KeepBilling true also excludes it.
                                // Once blanked, a slot is never restored by a later row.
                                if (Convert.ToDateTime(reader2["BillDate"].ToString()) < calcDate || Convert.ToBoolean(reader2["KeepBilling"].ToString()) == activeOnly)
                                {
                                    lastBills[i] = "";
                                }

                            }
                        }

                    }
                    catch (SqlException e)
                    {
                        SqlExceptionError(e);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                }
            }

            DateTime dateNow = DateTime.Now;
            //Update Bills
            for (int i = 0; i < lastBills.Length; i++)
            {
                if (!string.IsNullOrEmpty(lastBills[i]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = connection2;
                        cmd.CommandType = CommandType.Text;

                        string updateCommand = "";
                        // Sets LastBill on every remaining slot, even if it is already true, and
                        // refreshes the audit columns. A bill that appears in two slots is updated
                        // and logged twice.
                        updateCommand = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                            ", UserModified = @UserModified WHERE BillID = @BillID";
                        cmd.CommandText = String.Format(updateCommand, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                        cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@BillID", lastBills[i]);

                        connection2.Open();
                        // The affected row count is not checked, so a BillID that no longer exists
                        // still counts as done.
                        int rows = cmd.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        SqlExceptionError(e);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }

                    // Each update is its own statement. If a later bill fails, the bills already
                    // marked stay marked while the method returns false.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", lastBills[i]);
                }
            }

            return true;
        }

        /// <summary>
        /// Marks as LastBill the active, unbilled, non-terminated, non-collect bills of customers
        /// who have no active, non-canceled, non-terminated agreement. A bill is marked only when
        /// its bill date lies past both the agreement term and the cancellation notice period. The
        /// result follows the same false and true rules as OLD_UpdateLastBills.
        /// </summary>
        private bool NewUpdateLastBills()
        {

            SqlConnection connection2 = new SqlConnection();
            connection2 = ConnectToDatabase(databaseConnection2);

            //Första sökning
            int count = 0;
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = connection2;
                cmd2.CommandType = CommandType.Text;

                string insertCommand2 = "";
                // This query reads only the Bill table, so each BillID is counted once. The array
                // sizing below depends on the second query using the same WHERE clause.
                insertCommand2 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd2.CommandText = String.Format(insertCommand2, this.Name);
                connection2.Open();
                SqlDataReader reader2 = cmd2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    count = Convert.ToInt32(reader2["COUNT"].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection2.Close();
            }


            if (count == 0)
            {
                // false here means no candidate bills, the same result a database error gives.
                return false;
            }
            string[] lastBills = new string[count];
            for (int i = 0; i < lastBills.Length; i++)
            {
                lastBills[i] = "";
            }

            //Andra söning
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = connection2;
                cmd2.CommandType = CommandType.Text;

                string insertCommand2 = "";
                // These conditions must match the count query exactly. Otherwise a bill could land
                // at an index beyond the array length.
                insertCommand2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd2.CommandText = String.Format(insertCommand2, this.Name);
                connection2.Open();
                SqlDataReader reader2 = cmd2.ExecuteReader();
                count = 0;
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        lastBills[count] = reader2["BillID"].ToString();
                        count++;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection2.Close();
            }


            //Exkludera räkningar som har en agreemnet post till kund i OrderAgreement
            //Ta bara bort den ändra till null istället
            for (int i = 0; i < lastBills.Length; i++)
            {
                try
                {
                    SqlCommand cmd2 = new SqlCommand();
                    cmd2.Connection = connection2;
                    cmd2.CommandType = CommandType.Text;

                    string insertCommand2 = "";
                    // Joins on CustomerID rather than on agreement posts, so any active,
                    // non-canceled, non-terminated agreement of the customer excludes the bill,
                    // whether or not it renews.
                    insertCommand2 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID" +
                        " AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False'" +
                        " AND OrderAgreement.Terminated = 'False'";
                    cmd2.CommandText = String.Format(insertCommand2, this.Name);
                    cmd2.Parameters.AddWithValue("@BillID", lastBills[i] ?? "");
                    connection2.Open();
                    SqlDataReader reader2 = cmd2.ExecuteReader();
                    string orderAgreementID = "";
                    if (reader2.HasRows)
                    {
                        while (reader2.Read())
                        {
                            orderAgreementID = reader2["OrderAgreementID"].ToString();
                            // Bills that pass this stage belong to customers whose active,
                            // non-terminated agreements all have Canceled set to something other
                            // than 'False'.
                            lastBills[i] = "";
                        }
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return false;
                }
                finally
                {
                    connection2.Close();
                }
            }

            //Seach for the correct Bill date for the customer and then update the count on all the bills
            DateTime maxDate = DateTime.Now;
            DateTime calcDate = DateTime.Now;
            DateTime calcDate2 = DateTime.Now;
            DateTime cancelDate = DateTime.Now;
            for (int i = 0; i < lastBills.Length; i++)
            {
                if (!string.IsNullOrEmpty(lastBills[i]))
                {
                    try
                    {
                        SqlCommand cmd2 = new SqlCommand();
                        cmd2.Connection = connection2;
                        cmd2.CommandType = CommandType.Text;

                        string insertCommand2 = "";
                        // CancelDate and CancelTime are read for every such agreement. A NULL in
                        // either, or in any date column, gives "" and makes the conversions below
                        // throw an exception the SqlException handler does not catch.
                        insertCommand2 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate" +
                            " FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID" +
                            " AND Bill.CustomerID = OrderAgreement.CustomerID" +
                            " AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        cmd2.CommandText = String.Format(insertCommand2, this.Name);
                        cmd2.Parameters.AddWithValue("@BillID", lastBills[i]);
                        connection2.Open();
                        SqlDataReader reader2 = cmd2.ExecuteReader();
                        if (reader2.HasRows)
                        {
                            // The condition stops reading rows once the bill is blanked, because
                            // later agreements cannot restore it.
                            while (reader2.Read() && lastBills[i] != "")
                            {
                                maxDate = Convert.ToDateTime(reader2["StartDate"].ToString());
                                calcDate = maxDate.AddMonths((int)Convert.ToInt16(reader2["Length"].ToString()));
                                cancelDate = Convert.ToDateTime(reader2["CancelDate"].ToString());
                                // calcDate2 is the end of the notice period, which is CancelDate
                                // plus CancelTime months.
                                calcDate2 = cancelDate.AddMonths((int)Convert.ToInt16(reader2["CancelTime"].ToString()));

                                // A bill is kept only when its BillDate is at or after both the
                                // term end and the notice end. For example, with a Length of 12, a
                                // CancelTime of 3 and a CancelDate two months before the term end,
                                // the notice ends one month after the term. A BillDate at the term
                                // end is then excluded, and one a month later is kept.
                                if (Convert.ToDateTime(reader2["BillDate"].ToString()) < calcDate)
                                {
                                    lastBills[i] = "";
                                }
                                //If duplicate Bill
                                if (Convert.ToDateTime(reader2["BillDate"].ToString()) >= calcDate && calcDate2 > Convert.ToDateTime(reader2["BillDate"].ToString()))
                                {
                                    // A BillDate inside the notice period means another bill still
                                    // falls due before the agreement ends.
                                    lastBills[i] = "";
                                }
                            }
                        }

                    }
                    catch (SqlException e)
                    {
                        SqlExceptionError(e);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                }
            }

            DateTime dateNow = DateTime.Now;
            //Update Bills
            for (int i = 0; i < lastBills.Length; i++)
            {
                if (!string.IsNullOrEmpty(lastBills[i]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = connection2;
                        cmd.CommandType = CommandType.Text;

                        string updateCommand = "";
                        // The LastBill = 'False' guard leaves already-marked bills and their
                        // DateModified untouched, so repeated runs do not rewrite them.
                        updateCommand = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                            ", UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        cmd.CommandText = String.Format(updateCommand, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                        cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@BillID", lastBills[i]);

                        connection2.Open();
                        // The row count is ignored, so a bill skipped by the guard is still
                        // treated as done.
                        int rows = cmd.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        SqlExceptionError(e);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }

                    // A log entry is written for every remaining slot, including bills the guard
                    // left unchanged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", lastBills[i]);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the element at index type of the array from GetBillAmountArray. type must be a
        /// valid index into that array, or the indexing throws IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double returnAmount = 0;
            // type is passed to GetBillAmountArray and is also used to pick the element from the
            // array it returns.
            returnAmount = GetBillAmountArray(billID, type)[type];

            return returnAmount;
        }
    }
}
