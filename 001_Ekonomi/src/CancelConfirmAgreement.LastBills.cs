/*
 * Flags unbilled bills as last bills by narrowing a list of bill IDs over several database passes.
 * Both update methods follow the same steps. First they count the candidate bills and size a
 * string array to that count, then fill it with BillIDs. Each later pass drops a bill by
 * overwriting its slot with an empty string. The final pass sets LastBill on every slot still
 * filled and writes a log entry for each one. Every command opens the shared connection and its
 * finally block closes it, so the connection is open for only one command at a time.
 */
using System;
using System.DirectoryServices;
using System.Data;
using System.Drawing.Drawing2D;
using System.Management;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Imaging;

namespace Ekonomi {
    public partial class CancelConfirmAgreement : Form {

        /// <summary>
        /// Candidates are active, unbilled bills posted through AgreementPost to an active,
        /// non-terminated agreement that is canceled or not renewing and has KeepBilling false.
        /// Returns false when there are no candidates, on any SqlException or when a bill's
        /// customer is missing. Otherwise it returns true, even if every candidate was filtered
        /// out.
        /// </summary>
        private bool OLD_UpdateLastBills() {

            // Create a new SqlConnection object called conn.
            SqlConnection conn = new SqlConnection();

            // Call the new connection with a connection string to the database.
            conn = ConnectToDatabase(databaseConnection2);

            // Holds the candidate count first, then is reused as the write position while the
            // array is filled.
            int billCount = 0;

            try {

                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;
                comm.CommandType = CommandType.Text;

                string sqlQuery = "";

                sqlQuery = "";
                // COUNT without GROUP BY always yields exactly one row, so HasRows is true even
                // when nothing matches and the value read is then 0.
                sqlQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                    "FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.Active = 'True' " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Terminated = 'False' " +
                    "AND (OrderAgreement.Canceled = 'True' " +
                    "OR OrderAgreement.Renew = 'False') " +
                    "AND OrderAgreement.KeepBilling = 'False'";
                comm.CommandText = String.Format(sqlQuery, this.Name);

                // Each pass opens the connection again because the finally block of the previous
                // command closed it.
                conn.Open();

                SqlDataReader readSingleRow = comm.ExecuteReader();

                if (readSingleRow.HasRows) {
                    readSingleRow.Read();
                    billCount = Convert.ToInt32(readSingleRow["COUNT"].ToString());
                }

            } catch (SqlException SQLexc) {
                // Nothing has been written at this point, so returning false leaves the database
                // unchanged.
                SqlExceptionError(SQLexc);
                return false;
            } finally {
                conn.Close();
            }

            // No candidates gives the same false result as a database error, and no further
            // queries run.
            if (billCount == 0) {
                return false;
            }

            // The array length is fixed by the count query, and an empty slot means the bill is
            // not a last bill in every later pass.
            string[] mydata = new string[billCount];

            for (int c = 0; c < mydata.Length; c++) {
                mydata[c] = "";
            }

            try {

                SqlCommand comm2 = new SqlCommand();
                comm2.Connection = conn;
                comm2.CommandType = CommandType.Text;

                string sqlQuery2 = "";

                // Uses exactly the same filter as the count query, so the number of rows returned
                // is expected to match the array length.
                sqlQuery2 = "SELECT Bill.BillID " +
                    "FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.Active = 'True' " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Terminated = 'False' " +
                    "AND (OrderAgreement.Canceled = 'True' " +
                    "OR OrderAgreement.Renew = 'False') " +
                    "AND OrderAgreement.KeepBilling = 'False'";
                comm2.CommandText = String.Format(sqlQuery2, this.Name);

                conn.Open();

                SqlDataReader readSeveralRows2 = comm2.ExecuteReader();

                // Restart the write position at zero. With a count of 3, the IDs land in slots 0,
                // 1 and 2.
                billCount = 0;

                if (readSeveralRows2.HasRows) {

                    while (readSeveralRows2.Read()) {

                        mydata[billCount] = readSeveralRows2["BillID"].ToString();

                        billCount++;

                    }
                }

            } catch (SqlException SQLexc) {
                SqlExceptionError(SQLexc);
                return false;
            } finally {
                conn.Close();
            }


            // Iterate through the bills.
            for (int c2 = 0; c2 < mydata.Length; c2++) {

                // This pass runs for every slot without checking for an empty value. A single
                // matching agreement row on any of the bill's posts is enough to clear the slot.
                try {
                    SqlCommand comm2 = new SqlCommand();
                    comm2.Connection = conn;
                    comm2.CommandType = CommandType.Text;

                    string sqlQuery2 = "";

                    sqlQuery2 = "SELECT OrderAgreement.OrderAgreementID " +
                        "FROM Bill, OrderAgreement, AgreementPost " +
                        "WHERE Bill.BillID = @BillID " +
                        "AND Bill.BillID = AgreementPost.BillID " +
                        "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                        "AND OrderAgreement.Active = 'True' " +
                        "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                        "AND OrderAgreement.Terminated = 'False'";
                    comm2.CommandText = String.Format(sqlQuery2, this.Name);
                    comm2.Parameters.AddWithValue("@BillID", mydata[c2]);

                    conn.Open();

                    SqlDataReader readSingleRow2 = comm2.ExecuteReader();

                    // If an active, renewing, uncanceled agreement is found for the bill,
                    // remove the bill from the list.
                    if (readSingleRow2.HasRows) {

                        while (readSingleRow2.Read()) {

                            string orderAgreementID = readSingleRow2["OrderAgreementID"].ToString();

                            mydata[c2] = "";

                        }

                    }

                } catch (SqlException SQLexc) {
                    SqlExceptionError(SQLexc);
                    return false;
                } finally {
                    conn.Close();
                }

            }

            DateTime myDate = DateTime.Now;
            DateTime todayDate = DateTime.Now;

            // Reassigned for each surviving bill before the agreement dates are checked.
            string selectedCustomerID = "";

            // Iterate through the bills.
            for (int c2 = 0; c2 < mydata.Length; c2++) {

                // Only bills that survived the renewal check reach the two customer queries below.
                if (!String.IsNullOrEmpty(mydata[c2])) {

                    try {
                        SqlCommand comm2 = new SqlCommand();
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;

                        string sqlQuery2 = "";

                        sqlQuery2 = "SELECT CustomerID FROM Bill " +
                            "WHERE Bill.BillID = @BillID";
                        comm2.CommandText = String.Format(sqlQuery2, this.Name);
                        comm2.Parameters.AddWithValue("@BillID", mydata[c2]);

                        conn.Open();

                        SqlDataReader readSingleRow2 = comm2.ExecuteReader();

                        // Find the selected customer's CustomerID.
                        if (readSingleRow2.HasRows) {
                            readSingleRow2.Read();
                            selectedCustomerID = readSingleRow2["CustomerID"].ToString();
                        } else {
                            // A bill with no Bill row stops the whole run with false. No LastBill
                            // update has been made yet, because all updates happen in the final
                            // pass.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                    } catch (SqlException SQLexc) {
                        SqlExceptionError(SQLexc);
                        return false;
                    } finally {
                        conn.Close();
                    }

                    try {
                        SqlCommand comm2 = new SqlCommand();
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;

                        string sqlQuery2 = "";

                        // Compare the bill date to the agreement length.  If the agreement is
                        // longer than the bill then don't close the agreement.
                        sqlQuery2 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement " +
                            "WHERE CustomerID = @CustomerID " +
                            "AND Active = 'True' " +
                            "AND Terminated = 'False'";
                        comm2.CommandText = String.Format(sqlQuery2, this.Name);
                        comm2.Parameters.AddWithValue("@CustomerID", selectedCustomerID);

                        conn.Open();

                        SqlDataReader readSeveralRows2 = comm2.ExecuteReader();

                        // The rows are every active, non-terminated agreement of the bill's
                        // customer, not only the agreement the bill was posted from. Any one row
                        // meeting either condition clears the slot.
                        if (readSeveralRows2.HasRows) {
                            while (readSeveralRows2.Read()) {
                                myDate = Convert.ToDateTime(readSeveralRows2["StartDate"].ToString());
                                // The period end is StartDate plus Length months, with Length
                                // parsed as a 16-bit integer. For example, a start in month 1 with
                                // Length 12 ends in month 13. A BillDate in month 10 is earlier,
                                // so the bill is dropped. A BillDate in month 13 is kept unless
                                // KeepBilling is true.
                                myDate = myDate.AddMonths(Convert.ToInt16(readSeveralRows2["Length"].ToString()));

                                if (Convert.ToDateTime(readSeveralRows2["BillDate"].ToString()) < myDate
                                    || Convert.ToBoolean(readSeveralRows2["KeepBilling"].ToString()) == true) {
                                    mydata[c2] = "";
                                }
                            }
                        }

                    } catch (SqlException SQLexc) {
                        SqlExceptionError(SQLexc);
                        return false;
                    } finally {
                        conn.Close();
                    }

                }

            }

            // Taken once before the update pass, so every bill flagged in this run gets the same
            // DateModified value.
            todayDate = DateTime.Now;


            // Iterate through the bills.
            for (int c2 = 0; c2 < mydata.Length; c2++) {

                if (!String.IsNullOrEmpty(mydata[c2])) {

                    try {
                        SqlCommand comm2 = new SqlCommand();
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;

                        string sqlQuery2 = "";

                        // Update the Bill table.
                        sqlQuery2 = "UPDATE Bill SET " +
                                    "LastBill = 'True', " +
                                    "DateModified = @DateModified, " +
                                    "UserModified = @UserModified " +
                                    "WHERE BillID = @BillID";
                        comm2.CommandText = String.Format(sqlQuery2, this.Name);
                        comm2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(todayDate));
                        comm2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        comm2.Parameters.AddWithValue("@BillID", mydata[c2]);

                        conn.Open();

                        int ret = comm2.ExecuteNonQuery();

                    } catch (SqlException SQLexc) {
                        // An error here stops the loop with false. Bills updated earlier in this
                        // loop keep their LastBill flag and log entries.
                        SqlExceptionError(SQLexc);
                        return false;
                    } finally {
                        conn.Close();


                    }

                    // Written after the connection has been closed, once for each bill whose
                    // update returned without a SqlException.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", mydata[c2]);


                }


            }


            return true;
        }

        /// <summary>
        /// Candidates are all active, unbilled, non-terminated bills with Collect false, with no
        /// agreement join. Bills are then dropped by the state of their customer's agreements
        /// rather than by the agreement they were posted from. Return values follow the same rules
        /// as the other update method.
        /// </summary>
        private bool NewUpdateLastBills() {

            // Create a new SqlConnection object called conn.
            SqlConnection conn = new SqlConnection();

            // Call the new connection with a connection string to the database.
            conn = ConnectToDatabase(databaseConnection2);

            int billCount = 0;

            try {

                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;
                comm.CommandType = CommandType.Text;

                string sqlQuery = "";

                sqlQuery = "";
                // There is no join here, so the count is of Bill rows alone and matches the ID
                // query below, which uses the same conditions.
                sqlQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                    "FROM Bill " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.Terminated = 'False' " +
                    "AND Bill.Collect = 'False'";
                comm.CommandText = String.Format(sqlQuery, this.Name);

                conn.Open();

                SqlDataReader readSingleRow = comm.ExecuteReader();

                if (readSingleRow.HasRows) {
                    readSingleRow.Read();
                    billCount = Convert.ToInt32(readSingleRow["COUNT"].ToString());
                }

            } catch (SqlException SQLexc) {
                SqlExceptionError(SQLexc);
                return false;
            } finally {
                conn.Close();
            }

            if (billCount == 0) {
                return false;
            }

            string[] mydataBills = new string[billCount];

            for (int c = 0; c < mydataBills.Length; c++) {
                mydataBills[c] = "";
            }

            try {

                SqlCommand comm2 = new SqlCommand();
                comm2.Connection = conn;
                comm2.CommandType = CommandType.Text;

                string sqlQuery2 = "";

                sqlQuery2 = "SELECT Bill.BillID " +
                    "FROM Bill " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.Terminated = 'False' " +
                    "AND Bill.Collect = 'False'";
                comm2.CommandText = String.Format(sqlQuery2, this.Name);

                conn.Open();

                SqlDataReader readSeveralRows2 = comm2.ExecuteReader();

                // Reset to use as the write position for the IDs, in the same way as the count
                // earlier.
                billCount = 0;

                if (readSeveralRows2.HasRows) {

                    while (readSeveralRows2.Read()) {

                        mydataBills[billCount] = readSeveralRows2["BillID"].ToString();

                        billCount++;

                    }
                }

            } catch (SqlException SQLexc) {
                SqlExceptionError(SQLexc);
                return false;
            } finally {
                conn.Close();
            }


            // Iterate through the bills.
            for (int c2 = 0; c2 < mydataBills.Length; c2++) {

                // The join is by CustomerID, so any active, uncanceled, non-terminated agreement
                // of the customer clears the bill. Renew is not tested in this pass.
                try {
                    SqlCommand comm2 = new SqlCommand();
                    comm2.Connection = conn;
                    comm2.CommandType = CommandType.Text;

                    string sqlQuery2 = "";

                    sqlQuery2 = "SELECT OrderAgreement.OrderAgreementID " +
                        "FROM Bill, OrderAgreement " +
                        "WHERE Bill.BillID = @BillID " +
                        "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                        "AND OrderAgreement.Active = 'True' " +
                        "AND OrderAgreement.Canceled = 'False' " +
                        "AND OrderAgreement.Terminated = 'False'";
                    comm2.CommandText = String.Format(sqlQuery2, this.Name);
                    comm2.Parameters.AddWithValue("@BillID", mydataBills[c2]);

                    conn.Open();

                    SqlDataReader readSingleRow2 = comm2.ExecuteReader();

                    // If the customer has an active, uncanceled agreement,
                    // remove the bill from the list.
                    if (readSingleRow2.HasRows) {

                        // Reading a single row is enough, because clearing the slot is the only
                        // effect of a match.
                        while (readSingleRow2.Read()) {
                            
                            readSingleRow2["OrderAgreementID"].ToString();
                            mydataBills[c2] = "";

                        }

                    }

                } catch (SqlException SQLexc) {
                    SqlExceptionError(SQLexc);
                    return false;
                } finally {
                    conn.Close();
                }

            }

            DateTime myDate = DateTime.Now;
            DateTime cancelDate = DateTime.Now;
            DateTime todayDate = DateTime.Now;

            // Iterate through the bills.
            for (int c2 = 0; c2 < mydataBills.Length; c2++) {

                // Bills reaching this pass belong to customers whose active, non-terminated
                // agreements are all canceled, because any uncanceled one cleared the slot above.
                // A customer with no such agreement returns no rows, and the bill stays flagged.
                if (!String.IsNullOrEmpty(mydataBills[c2])) {

                    try {
                        SqlCommand comm2 = new SqlCommand();
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;

                        string sqlQuery2 = "";

                        sqlQuery2 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
                            "FROM Bill, OrderAgreement " +
                            "WHERE Bill.BillID = @BillID " +
                            "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                            "AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Terminated = 'False'";
                        comm2.CommandText = String.Format(sqlQuery2, this.Name);
                        comm2.Parameters.AddWithValue("@BillID", mydataBills[c2]);

                        conn.Open();

                        SqlDataReader readSeveralRows2 = comm2.ExecuteReader();

                        if (readSeveralRows2.HasRows) {
                            // The loop stops at the first row that clears the slot, so later
                            // agreements of the same customer are not read for that bill.
                            while (readSeveralRows2.Read() && mydataBills[c2] != "") {

                                myDate = Convert.ToDateTime(readSeveralRows2["StartDate"].ToString());
                                myDate = myDate.AddMonths(Convert.ToInt16(readSeveralRows2["Length"].ToString()));

                                cancelDate = Convert.ToDateTime(readSeveralRows2["CancelDate"].ToString());
                                // The cancellation takes effect CancelTime months after
                                // CancelDate. For example, CancelDate in month 10 with CancelTime
                                // 3 gives month 13.
                                cancelDate = cancelDate.AddMonths(Convert.ToInt16(readSeveralRows2["CancelTime"].ToString()));

                                // A bill dated before the agreement's period end is still within
                                // the agreement, so it is not a last bill.
                                if (Convert.ToDateTime(readSeveralRows2["BillDate"].ToString()) < myDate) {
                                    mydataBills[c2] = "";
                                }

                                // This check is reached only when BillDate is on or after the
                                // period end. The bill is also dropped when the cancellation takes
                                // effect after its bill date. For example, with Length 12 and
                                // CancelTime 3, a cancellation made in month 10 takes effect in
                                // month 13, which is after a bill in month 12, so the bill is
                                // dropped. A cancellation made in month 8 takes effect in month
                                // 11, so the bill is kept.
                                if ((Convert.ToDateTime(readSeveralRows2["BillDate"].ToString()) >= myDate && cancelDate > Convert.ToDateTime(readSeveralRows2["BillDate"].ToString()))) {
                                    mydataBills[c2] = "";
                                }


                            }
                        }

                    } catch (SqlException SQLexc) {
                        SqlExceptionError(SQLexc);
                        return false;
                    } finally {
                        conn.Close();
                    }

                }


            }

            // Refreshed after the filtering passes, so DateModified records the time of the update
            // pass for all bills in this run.
            todayDate = DateTime.Now;

            // Iterate through the bills.
            for (int c2 = 0; c2 < mydataBills.Length; c2++) {

                if (!String.IsNullOrEmpty(mydataBills[c2])) {

                    try {
                        SqlCommand comm2 = new SqlCommand();
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;

                        string sqlQuery2 = "";

                        // Update the Bill table.
                        sqlQuery2 = "UPDATE Bill SET " +
                                    "LastBill = 'True', " +
                                    "DateModified = @DateModified, " +
                                    "UserModified = @UserModified " +
                                    "WHERE BillID = @BillID " +
                                    "AND LastBill = 'False'";
                        comm2.CommandText = String.Format(sqlQuery2, this.Name);
                        comm2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(todayDate));
                        comm2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        comm2.Parameters.AddWithValue("@BillID", mydataBills[c2]);

                        conn.Open();

                        int ret = comm2.ExecuteNonQuery();

                    } catch (SqlException SQLexc) {
                        // An error stops the loop with false. Bills already flagged earlier in
                        // this loop stay flagged.
                        SqlExceptionError(SQLexc);
                        return false;
                    } finally {
                        conn.Close();


                    }

                    // Called once for each bill still in the list after its update command
                    // returned without a SqlException.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", mydataBills[c2]);


                }


            }


            // Returns true whenever every query succeeded, including when all slots ended up empty
            // and nothing was updated.
            return true;
        }

        /// <summary>
        /// Passes type on to GetBillAmountArray and also uses it as the index of the element
        /// returned. For example, type 2 returns element 2 of the array built for that bill and
        /// type.
        /// </summary>
        private double GetBillAmount(string billID, short type) {
            double[] dBillAmount = GetBillAmountArray(billID, type);
            return dBillAmount[type];
        }

    }

}
