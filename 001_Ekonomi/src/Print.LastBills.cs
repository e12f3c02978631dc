/*
 * Finds unbilled bills that are a customer's last bill and sets their LastBill flag, using one of
 * two selection rules, and also reads a single amount for a bill. Both update methods work in
 * stages over one string array of BillIDs. They count the candidates, size the array to that
 * count, and fill it. Later checks then blank out entries by setting them to an empty string, and
 * only the non-empty entries reaching the end are updated and logged. Every query opens and closes
 * the same connection inside try/finally. Any SqlException goes to SqlExceptionError and makes the
 * method return false at once, leaving earlier updates in place.
 */
namespace Ekonomi {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class Print : Form {

        /// <summary>
        /// Candidates are active, unbilled bills linked through AgreementPost to an active,
        /// non-terminated agreement that is canceled or not renewing and has KeepBilling false. It
        /// returns false when there are no candidates, on any SQL error, or when a bill's
        /// CustomerID row is missing. Otherwise it returns true after marking the survivors.
        /// </summary>
        private bool OLD_UpdateLastBills() {
            // Compared against each agreement's KeepBilling in the date check further down.
            // Because it is true, any customer agreement with KeepBilling set removes the bill
            // from marking.
            bool keepBillingValue = true;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // Holds the candidate count first, then is reset and reused as the write index while
            // BillIDs are read.
            int num4 = 0;
            try {
                SqlCommand command5 = new SqlCommand();
                command5.Connection = connection;
                command5.CommandType = CommandType.Text;
                string str5 = "";
                // COUNT counts joined rows, not distinct bills, so a bill with two matching posts
                // counts twice. The next query returns the same rows, so the array size and the
                // number of rows read stay in step, and such a bill simply appears twice.
                str5 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The query text has no {0} placeholder, so Format returns it unchanged and
                // base.Name is not used.
                command5.CommandText = string.Format(str5, base.Name);
                connection.Open();
                SqlDataReader countReader = command5.ExecuteReader();
                if (countReader.HasRows) {
                    countReader.Read();
                    num4 = Convert.ToInt32(countReader["COUNT"].ToString());
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                connection.Close();
            }
            // False here means there is nothing to mark, not only that an error occurred.
            if (num4 == 0) {
                return false;
            }
            // Every slot starts as an empty string so that a slot the next query does not fill is
            // treated like an excluded bill by the IsNullOrEmpty checks further down.
            string[] strArray = new string[num4];
            for (int i = 0; i < strArray.Length; i++) {
                strArray[i] = "";
            }
            try {
                SqlCommand command4 = new SqlCommand();
                command4.Connection = connection;
                command4.CommandType = CommandType.Text;
                string str4 = "";
                str4 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                command4.CommandText = string.Format(str4, base.Name);
                connection.Open();
                SqlDataReader reader2 = command4.ExecuteReader();
                // Restarts at zero so that the i-th returned row lands in slot i.
                num4 = 0;
                if (reader2.HasRows) {
                    while (reader2.Read()) {
                        strArray[num4] = reader2["BillID"].ToString();
                        num4++;
                    }
                }
            } catch (SqlException exception2) {
                this.SqlExceptionError(exception2);
                return false;
            } finally {
                connection.Close();
            }
            // Runs once per slot, blanked or not, with a separate connection round trip for each
            // bill.
            for (int j = 0; j < strArray.Length; j++) {
                try {
                    SqlCommand command3 = new SqlCommand();
                    command3.Connection = connection;
                    command3.CommandType = CommandType.Text;
                    string str3 = "";
                    // If the bill's agreements include any that are still active, renewing, not canceled and
                    // not terminated, the bill is not a last bill and is cleared.
                    str3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    command3.CommandText = string.Format(str3, base.Name);
                    command3.Parameters.AddWithValue("@BillID", strArray[j]);
                    connection.Open();
                    SqlDataReader reader4 = command3.ExecuteReader();
                    if (reader4.HasRows) {
                        while (reader4.Read()) {
                            // A single returned row is enough to exclude the bill, so writing the
                            // empty string again on later rows changes nothing.
                            strArray[j] = "";
                        }
                    }
                } catch (SqlException exception3) {
                    this.SqlExceptionError(exception3);
                    return false;
                } finally {
                    connection.Close();
                }
            }
            // The initial value is never read. The loop overwrites it with each agreement's
            // StartDate before use.
            DateTime now1 = DateTime.Now;
            // Holds the customer of the bill currently being checked and is overwritten for each
            // surviving slot.
            string customerID = "";
            for (int k = 0; k < strArray.Length; k++) {
                if (!string.IsNullOrEmpty(strArray[k])) {
                    try {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string str2 = "";
                        str2 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        command2.CommandText = string.Format(str2, base.Name);
                        command2.Parameters.AddWithValue("@BillID", strArray[k]);
                        connection.Open();
                        SqlDataReader reader = command2.ExecuteReader();
                        if (reader.HasRows) {
                            reader.Read();
                            customerID = reader["CustomerID"].ToString();
                        } else {
                            // Stops the whole pass with false even if earlier bills already passed
                            // their checks. No bills have been updated yet at this point.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    } catch (SqlException exception4) {
                        this.SqlExceptionError(exception4);
                        return false;
                    } finally {
                        connection.Close();
                    }
                    // Looks at every active, non-terminated agreement of the bill's customer, not
                    // only those posted on this bill. Any one that fails the date or KeepBilling
                    // test blanks the slot.
                    try {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = CommandType.Text;
                        string str = "";
                        str = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        command.CommandText = string.Format(str, base.Name);
                        command.Parameters.AddWithValue("@CustomerID", customerID);
                        connection.Open();
                        SqlDataReader reader3 = command.ExecuteReader();
                        if (reader3.HasRows) {
                            while (reader3.Read()) {
                                now1 = Convert.ToDateTime(reader3["StartDate"].ToString());
                                // Term end is StartDate plus Length months. For example, a
                                // StartDate of 2020-03-01 with a Length of 12 gives 2021-03-01.
                                DateTime time2 = now1.AddMonths(Convert.ToInt16(reader3["Length"].ToString()));
                                // The BillDate here is the agreement's column, not the bill's.
                                // With a term end of 2021-03-01, a BillDate of 2021-02-01 blanks
                                // the slot. A BillDate of 2021-04-01 leaves it, unless KeepBilling
                                // is true.
                                if ((Convert.ToDateTime(reader3["BillDate"].ToString()) < time2) || (Convert.ToBoolean(reader3["KeepBilling"].ToString()) == keepBillingValue)) {
                                    strArray[k] = "";
                                }
                            }
                        }
                    } catch (SqlException exception5) {
                        this.SqlExceptionError(exception5);
                        return false;
                    } finally {
                        connection.Close();
                    }
                }
            }
            // One timestamp is taken for the whole batch, so every bill marked in this pass gets
            // the same DateModified.
            DateTime modified = DateTime.Now;
            for (int m = 0; m < strArray.Length; m++) {
                if (!string.IsNullOrEmpty(strArray[m])) {
                    try {
                        // No LastBill condition is applied, so a bill already marked is written
                        // again with a new DateModified and user.
                        string str9 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        str9 = string.Format(str9, base.Name);
                        SqlCommand command6 = new SqlCommand();
                        command6.Connection = connection;
                        command6.CommandType = CommandType.Text;
                        command6.CommandText = str9;
                        command6.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(modified));
                        command6.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                        command6.Parameters.AddWithValue("@BillID", strArray[m]);
                        connection.Open();
                        command6.ExecuteNonQuery();
                    } catch (SqlException exception6) {
                        this.SqlExceptionError(exception6);
                        return false;
                    } finally {
                        connection.Close();
                    }
                    // Logging happens only after the update succeeds, because a failure returns
                    // before reaching this line.
                    this.InsertLogEntry(Print.SqlTransactionType.Update, "Bill", strArray[m]);
                }
            }
            return true;
        }

        /// <summary>
        /// Candidates are active, unbilled, non-terminated bills with Collect false, chosen without
        /// looking at agreements at all. Agreements are matched by the bill's CustomerID rather
        /// than through AgreementPost. The return values follow the same pattern as
        /// OLD_UpdateLastBills: false for no candidates or an SQL error, true otherwise.
        /// </summary>
        private bool NewUpdateLastBills() {
            // This placeholder is replaced by the sized array once the count is known.
            string[] strArray = new string[0];
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            int num4 = 0;
            try {
                SqlCommand command6 = new SqlCommand();
                command6.Connection = connection;
                command6.CommandType = CommandType.Text;
                string str12 = "";
                // Only the Bill table is queried, so each bill is counted once and the array holds
                // no duplicates.
                str12 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command6.CommandText = string.Format(str12, base.Name);
                connection.Open();
                SqlDataReader reader = command6.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    num4 = Convert.ToInt32(reader["COUNT"].ToString());
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                connection.Close();
            }
            if (num4 == 0) {
                return false;
            }
            strArray = new string[num4];
            for (int i = 0; i < strArray.Length; i++) {
                strArray[i] = "";
            }
            try {
                SqlCommand command7 = new SqlCommand();
                command7.Connection = connection;
                command7.CommandType = CommandType.Text;
                string str11 = "";
                str11 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command7.CommandText = string.Format(str11, base.Name);
                connection.Open();
                SqlDataReader reader2 = command7.ExecuteReader();
                // A separate write index keeps the count in num4 untouched, although the array
                // length is what the rest of the method uses.
                int num5 = 0;
                if (reader2.HasRows) {
                    while (reader2.Read()) {
                        strArray[num5] = reader2["BillID"].ToString();
                        num5++;
                    }
                }
            } catch (SqlException exception2) {
                this.SqlExceptionError(exception2);
                return false;
            } finally {
                connection.Close();
            }
            for (int j = 0; j < strArray.Length; j++) {
                try {
                    SqlCommand command8 = new SqlCommand();
                    command8.Connection = connection;
                    command8.CommandType = CommandType.Text;
                    string str10 = "";
                    // A customer holding any active, non-canceled, non-terminated agreement has
                    // every candidate bill excluded, whatever agreement the bill came from.
                    str10 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    command8.CommandText = string.Format(str10, base.Name);
                    command8.Parameters.AddWithValue("@BillID", strArray[j]);
                    connection.Open();
                    SqlDataReader reader3 = command8.ExecuteReader();
                    if (reader3.HasRows) {
                        while (reader3.Read()) {
                            strArray[j] = "";
                        }
                    }
                } catch (SqlException exception3) {
                    this.SqlExceptionError(exception3);
                    return false;
                } finally {
                    connection.Close();
                }
            }
            DateTime now1 = DateTime.Now;
            for (int num3 = 0; num3 < strArray.Length; num3++) {
                if (!string.IsNullOrEmpty(strArray[num3])) {
                    try {
                        SqlCommand command9 = new SqlCommand();
                        command9.Connection = connection;
                        command9.CommandType = CommandType.Text;
                        string str9 = "";
                        // After the previous loop, the customer of any surviving bill has no
                        // active, non-canceled, non-terminated agreement. So the rows here are
                        // canceled agreements. If no rows come back, the bill stays marked.
                        str9 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        command9.CommandText = string.Format(str9, base.Name);
                        command9.Parameters.AddWithValue("@BillID", strArray[num3]);
                        connection.Open();
                        SqlDataReader reader4 = command9.ExecuteReader();
                        if (reader4.HasRows) {
                            // Read runs before the empty-string test, so once a row has blanked
                            // the slot the loop ends on the next iteration, and later agreements
                            // are not checked.
                            while (reader4.Read() && (strArray[num3] != "")) {
                                now1 = Convert.ToDateTime(reader4["StartDate"].ToString());
                                DateTime time3 = now1.AddMonths(Convert.ToInt16(reader4["Length"].ToString()));
                                DateTime time4 = Convert.ToDateTime(reader4["CancelDate"].ToString());
                                // Notice end is CancelDate plus CancelTime months. For example, a
                                // CancelDate of 2021-01-10 with a CancelTime of 3 gives
                                // 2021-04-10.
                                DateTime time = time4.AddMonths(Convert.ToInt16(reader4["CancelTime"].ToString()));
                                // Term end is StartDate plus Length months. A StartDate of
                                // 2020-01-15 with a Length of 12 gives 2021-01-15, so a BillDate
                                // of 2020-12-01 is still inside the term and the slot is blanked.
                                if (Convert.ToDateTime(reader4["BillDate"].ToString()) < time3) {
                                    strArray[num3] = "";
                                }
                                // The bill has reached the term end, but the notice period runs
                                // past its bill date, so billing continues. A bill stays marked only
                                // when BillDate >= term end and notice end <= BillDate. For example,
                                // a term end of 2021-01-15 with a notice end of 2021-06-10 keeps a
                                // bill dated 2021-02-01 open.
                                if ((Convert.ToDateTime(reader4["BillDate"].ToString()) >= time3) && (time > Convert.ToDateTime(reader4["BillDate"].ToString()))) {
                                    strArray[num3] = "";
                                }
                            }
                        }
                    } catch (SqlException exception4) {
                        this.SqlExceptionError(exception4);
                        return false;
                    } finally {
                        connection.Close();
                    }
                }
            }
            // A single modification time is shared by all updates in this pass.
            DateTime local2 = DateTime.Now;
            for (int num7 = 0; num7 < strArray.Length; num7++) {
                if (!string.IsNullOrEmpty(strArray[num7])) {
                    try {
                        SqlCommand command10 = new SqlCommand();
                        command10.Connection = connection;
                        command10.CommandType = CommandType.Text;
                        string str8 = "";
                        // The LastBill = 'False' condition leaves bills that are already marked
                        // untouched, so running the pass again does not change their DateModified.
                        str8 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        command10.CommandText = string.Format(str8, base.Name);
                        command10.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(local2));
                        command10.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                        command10.Parameters.AddWithValue("@BillID", strArray[num7]);
                        connection.Open();
                        command10.ExecuteNonQuery();
                    } catch (SqlException exception5) {
                        this.SqlExceptionError(exception5);
                        return false;
                    } finally {
                        connection.Close();
                    }
                    // A log entry is written for every surviving BillID, even when the update
                    // matched no row because the bill was already marked.
                    this.InsertLogEntry(Print.SqlTransactionType.Update, "Bill", strArray[num7]);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns one entry from the array built by GetBillAmountArray for the same bill and type.
        /// The type value also serves as the index into that array, so a type at or beyond the
        /// array's length raises IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] amounts = this.GetBillAmountArray(billID, type);
            double amount = amounts[type];

            return amount;
        }
    }
}
