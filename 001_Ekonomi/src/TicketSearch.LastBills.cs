/*
 * Finds unbilled bills that should be marked as a customer's last bill and sets their LastBill
 * flag, in two variants that follow the same pipeline against the database reached through
 * ConnectToDatabase(databaseConnection2). Each variant counts the candidate bills, sizes a string
 * array to that count and fills it with their BillIDs. It then runs per-bill queries that blank an
 * entry whenever the bill is ruled out, and finally updates and logs each entry still non-empty.
 * The ID array is the only state passed between steps, with an empty string meaning excluded, and
 * all steps share one SqlConnection that each step opens and closes in turn.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Media;
using System.Management;
using System.Timers;
using System.DirectoryServices;
using System.Windows.Forms;
using Microsoft;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class TicketSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Agreement-link variant: candidates are active, unbilled bills tied through AgreementPost
        /// to an active, non-terminated, non-KeepBilling agreement that is canceled or not
        /// renewing. Returns false when there are no candidates, when a SqlException has been
        /// reported through SqlExceptionError, or when a bill's customer row is missing. Otherwise
        /// it returns true, even if no bill ends up flagged. Each update is its own statement with
        /// no transaction, so an error part way through returns false with earlier bills already
        /// flagged.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            System.Data.SqlClient.SqlConnection BillConn = new System.Data.SqlClient.SqlConnection();
            // Every step below opens this same connection and closes it in its finally block. The
            // close is what lets the next step call Open again, since SqlConnection.Open throws on
            // a connection that is already open.
            System.Data.SqlClient.SqlConnection SqlConnection = ConnectToDatabase(databaseConnection2);
            string[] IDArray;
            int i = 0;
            int j;


            try
            {
                var _with1 = new System.Data.SqlClient.SqlCommand();
                _with1.Connection = SqlConnection;
                _with1.CommandType = System.Data.CommandType.Text;
                string queryString = "";
                // Uses the same joins and filters as the BillID query further down, so the count
                // matches the number of IDs that query returns and can size the array they are
                // read into.
                queryString = "SELECT COUNT (Bill.BillID) AS 'COUNT' " + "FROM Bill, OrderAgreement, AgreementPost " + "WHERE Bill.Active = 'True' " + "AND Bill.Billed = 'False' " + "AND Bill.BillID = AgreementPost.BillID " + "AND AgreementPost.Active = 'True' " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Terminated = 'False' " + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " + "AND OrderAgreement.KeepBilling = 'False'";
                _with1.CommandText = string.Format(queryString, Name);

                SqlConnection.Open();
                System.Data.SqlClient.SqlDataReader SqlReader = _with1.ExecuteReader();
                if (SqlReader.HasRows)
                {
                    SqlReader.Read();
                    // COUNT always returns exactly one row, so HasRows holds and i receives the
                    // candidate count, which may be zero.
                    i = Convert.ToInt32(SqlReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SqlConnection.Close();
            }

            // Create an array with all the relevant
            if (i == 0)
                return false;
            // Entries start as empty strings because every later step treats an empty entry as an
            // excluded bill. If the next query returns fewer rows than were counted, the trailing
            // entries stay empty and are skipped.
            IDArray = new string[i];
            for (j = 0; j < IDArray.Length; j++)
                IDArray[j] = "";

            try
            {
                var _with2 = new System.Data.SqlClient.SqlCommand();
                _with2.Connection = SqlConnection;
                _with2.CommandType = System.Data.CommandType.Text;
                string queryString = "";
                queryString = "SELECT Bill.BillID " + "FROM Bill, OrderAgreement, AgreementPost " + "WHERE Bill.Active = 'True' " + "AND Bill.Billed = 'False' " + "AND Bill.BillID = AgreementPost.BillID " + "AND AgreementPost.Active = 'True' " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Terminated = 'False' " + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " + "AND OrderAgreement.KeepBilling = 'False'";
                _with2.CommandText = string.Format(queryString, Name);

                SqlConnection.Open();
                System.Data.SqlClient.SqlDataReader SqlReader = _with2.ExecuteReader();
                // Reset so that i now serves as the next free slot in IDArray for each returned
                // BillID.
                i = 0;
                if (SqlReader.HasRows)
                {
                    while (SqlReader.Read())
                    {
                        IDArray[i] = SqlReader["BillID"].ToString();
                        i += 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SqlConnection.Close();
            }

            // Remove all the bills that are NOT the last
            for (j = 0; j < IDArray.Length; j++)
            {
                // Excludes an invoice whose own agreement (through AgreementPost) is still active,
                // renewing, not canceled and not terminated.
                try
                {
                    var _with3 = new System.Data.SqlClient.SqlCommand();
                    _with3.Connection = SqlConnection;
                    _with3.CommandType = System.Data.CommandType.Text;
                    string queryString = "";
                    queryString = "SELECT OrderAgreement.OrderAgreementID " + "FROM Bill, OrderAgreement, AgreementPost " + "WHERE Bill.BillID = @BillID " + "AND Bill.BillID = AgreementPost.BillID " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " + "AND OrderAgreement.Terminated = 'False'";
                    _with3.CommandText = string.Format(queryString, Name);
                    _with3.Parameters.AddWithValue("@BillID", IDArray[j] ?? "");

                    SqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader SqlReader = _with3.ExecuteReader();
                    string OrderAgreementID = "";
                    if (SqlReader.HasRows)
                    {
                        while (SqlReader.Read())
                        {
                            OrderAgreementID = SqlReader["OrderAgreementID"].ToString();
                            // Any matching row blanks the entry, so a single renewing, uncanceled
                            // agreement linked to the bill is enough to drop it.
                            IDArray[j] = "";
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return false;
                }
                finally
                {
                    SqlConnection.Close();
                }
            }

            // Remove all the bills that are NOT the last
            DateTime StartDate = System.DateTime.Now;
            var Today = System.DateTime.Now;
            string CustomerID = "";
            // Only bills that survived the agreement check are examined here. Each one costs two
            // queries: one for its customer and one for that customer's agreements.
            for (j = 0; j < IDArray.Length; j++)
            {
                if (!string.IsNullOrEmpty(IDArray[j]))
                {
                    try
                    {    // Get CustomersID
                        var _with4 = new System.Data.SqlClient.SqlCommand();
                        _with4.Connection = SqlConnection;
                        _with4.CommandType = System.Data.CommandType.Text;
                        string queryString = "";
                        queryString = "SELECT CustomerID " + "FROM Bill " + "WHERE Bill.BillID = @BillID";
                        _with4.CommandText = string.Format(queryString, Name);
                        _with4.Parameters.AddWithValue("@BillID", IDArray[j]);

                        SqlConnection.Open();
                        System.Data.SqlClient.SqlDataReader SqlReader = _with4.ExecuteReader();
                        if (SqlReader.HasRows)
                        {
                            SqlReader.Read();
                            CustomerID = SqlReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // A surviving bill with no Bill row ends the whole run with false, and
                            // bills later in the array are neither checked nor updated.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (System.Data.SqlClient.SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }

                    try
                    {
                        var _with5 = new System.Data.SqlClient.SqlCommand();
                        _with5.Connection = SqlConnection;
                        _with5.CommandType = System.Data.CommandType.Text;
                        string queryString = "";
                        // Reads every active, non-terminated agreement of the bill's customer, not
                        // only the one linked through AgreementPost, so any agreement of that
                        // customer can drop the bill.
                        queryString = "SELECT StartDate,Length,BillDate,KeepBilling " + "FROM OrderAgreement " + "WHERE CustomerID = @CustomerID " + "AND Active = 'True' " + "AND Terminated = 'False'";

                        _with5.CommandText = string.Format(queryString, Name);
                        _with5.Parameters.AddWithValue("@CustomerID", CustomerID ?? "");

                        SqlConnection.Open();
                        System.Data.SqlClient.SqlDataReader SqlReader = _with5.ExecuteReader();
                        if (SqlReader.HasRows)
                        {
                            while (SqlReader.Read())
                            {
                                StartDate = Convert.ToDateTime(SqlReader["StartDate"].ToString());
                                DateTime EndDate;
                                // EndDate is StartDate plus Length months. For example, a
                                // StartDate on the 5th with Length 12 gives an EndDate on the 5th
                                // twelve months later. A BillDate one month before that is earlier
                                // than EndDate and drops the bill, while a BillDate on EndDate
                                // itself keeps it.
                                EndDate = StartDate.AddMonths(Convert.ToInt16(SqlReader["Length"].ToString()));
                                if (Convert.ToDateTime(SqlReader["BillDate"].ToString()) < EndDate)
                                    IDArray[j] = "";
                                // KeepBilling is read through its string form, which
                                // Convert.ToBoolean accepts as True or False. A true value on any
                                // of the customer's agreements drops the bill regardless of dates.
                                if (Convert.ToBoolean(SqlReader["KeepBilling"].ToString()) == true)
                                    IDArray[j] = "";
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                }
            }

            // Update each Bill to NOT TO BE BILLED
            var CurrentTime = System.DateTime.Now;
            // One timestamp taken before this loop is written as DateModified for every bill
            // updated in the pass, so all rows flagged together share the same modification time.
            for (i = 0; i < IDArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(IDArray[i]))
                {
                    try
                    {
                        System.Data.SqlClient.SqlCommand BillCommand = new System.Data.SqlClient.SqlCommand();
                        BillCommand.Connection = SqlConnection;
                        BillCommand.CommandType = System.Data.CommandType.Text;
                        string queryString = "";
                        queryString = "UPDATE Bill " + "SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(CurrentTime) + "', UserModified = @UserModified " + "WHERE BillID = @BillID";
                        BillCommand.CommandText = string.Format(queryString, Name);
                        BillCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        BillCommand.Parameters.AddWithValue("@BillID", IDArray[i]);

                        SqlConnection.Open();
                        int ret = BillCommand.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }

                    // The log entry is written only after the UPDATE ran without a SqlException,
                    // once for each flagged bill.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", IDArray[i]);

                }
            }
            return true;
        }

        /// <summary>
        /// Customer-level variant: candidates are active, unbilled, non-terminated bills with
        /// Collect false. A bill is flagged only when its customer has no active, uncanceled,
        /// non-terminated agreement and each of the customer's remaining active, non-terminated
        /// agreements has passed both its term end and its notice end by its BillDate. Return
        /// values and partial-update behaviour match OLD_UpdateLastBills.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            System.Data.SqlClient.SqlConnection BillConn = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection SqlConnection = ConnectToDatabase(databaseConnection2);

            int NoOfRows = 0;
            string[] IDArray;
            int i = 0;
            try
            {
                var _with1 = new System.Data.SqlClient.SqlCommand();
                _with1.Connection = SqlConnection;
                _with1.CommandType = System.Data.CommandType.Text;
                string queryString = "";
                // The filters match the BillID query below, so this count sizes the array those
                // IDs are read into.
                queryString = "SELECT COUNT (Bill.BillID) AS 'COUNT' "
                    + "FROM Bill "
                    + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' "
                    + "AND Bill.Collect = 'False'";
                _with1.CommandText = string.Format(queryString, Name);

                SqlConnection.Open();
                System.Data.SqlClient.SqlDataReader SqlReader = _with1.ExecuteReader();
                if (SqlReader.HasRows)
                {
                    SqlReader.Read();
                    NoOfRows = Convert.ToInt32(SqlReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SqlConnection.Close();
            }

            // Create an array with all the relevant unbilled bills
            if (NoOfRows == 0) return false;
            // Empty strings mark excluded bills for every later step. Slots left unfilled by a
            // shorter ID result also stay empty and are skipped.
            IDArray = new string[NoOfRows];
            for (i = 0; i < IDArray.Length; i++)
                IDArray[i] = "";

            try
            {
                var _with2 = new System.Data.SqlClient.SqlCommand();
                _with2.Connection = SqlConnection;
                _with2.CommandType = System.Data.CommandType.Text;
                string queryString = "";
                queryString = "SELECT Bill.BillID "
                    + "FROM Bill "
                    + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' "
                    + "AND Bill.Collect = 'False'";
                _with2.CommandText = string.Format(queryString, Name);

                SqlConnection.Open();
                System.Data.SqlClient.SqlDataReader SqlReader = _with2.ExecuteReader();
                // Reset so that i indexes the next free slot while the IDs are read.
                i = 0;
                if (SqlReader.HasRows)
                {
                    while (SqlReader.Read())
                    {
                        IDArray[i] = SqlReader["BillID"].ToString();
                        i += 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SqlConnection.Close();
            }

            // Set to BillID to empty if the customer have active orderagreements
            for (i = 0; i < IDArray.Length; i++)
            {
                try
                {
                    var _with3 = new System.Data.SqlClient.SqlCommand();
                    _with3.Connection = SqlConnection;
                    _with3.CommandType = System.Data.CommandType.Text;

                    // Get all orderagreements
                    string queryString;
                    // Joins on CustomerID rather than on an AgreementPost link, so any active,
                    // uncanceled, non-terminated agreement of the same customer drops the bill.
                    // Renewal status is not checked here.
                    queryString = "SELECT OrderAgreement.OrderAgreementID "
                        + "FROM Bill, OrderAgreement "
                        + "WHERE Bill.BillID = @BillID "
                        + "AND Bill.CustomerID = OrderAgreement.CustomerID "
                        + "AND OrderAgreement.Active = 'True' "
                        + "AND OrderAgreement.Canceled = 'False' "
                        + "AND OrderAgreement.Terminated = 'False'";
                    _with3.CommandText = string.Format(queryString, Name);
                    _with3.Parameters.AddWithValue("@BillID", IDArray[i] ?? "");

                    SqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader SqlReader = _with3.ExecuteReader();
                    string OrderAgreementID = "";
                    if (SqlReader.HasRows)
                    {
                        while (SqlReader.Read())
                        {
                            OrderAgreementID = SqlReader["OrderAgreementID"].ToString();
                            IDArray[i] = "";                                            // Make sure the bill is unused in next step
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return false;
                }
                finally
                {
                    SqlConnection.Close();
                }
            }

            // Remove all the bills that are not expired
            DateTime StartDate = System.DateTime.Now;
            var Today = System.DateTime.Now;
            var cancelDate = System.DateTime.Now;
            for (i = 0; i < IDArray.Length; i++)                  // Remove the bills that are not the last
            {
                if (!string.IsNullOrEmpty(IDArray[i]))
                {
                    try
                    {
                        var _with4 = new System.Data.SqlClient.SqlCommand();
                        _with4.Connection = SqlConnection;
                        _with4.CommandType = System.Data.CommandType.Text;
                        string queryString = "";
                        // The previous loop already dropped customers with an active, uncanceled,
                        // non-terminated agreement, so every row read here has a Canceled value
                        // other than 'False'. A customer with no such row leaves the entry intact,
                        // and the bill is flagged.
                        queryString = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate "
                            + "FROM Bill, OrderAgreement "
                            + "WHERE Bill.BillID = @BillID "
                            + "AND Bill.CustomerID = OrderAgreement.CustomerID "
                            + "AND OrderAgreement.Active = 'True' "
                            + "AND OrderAgreement.Terminated = 'False'";
                        _with4.CommandText = string.Format(queryString, Name);
                        _with4.Parameters.AddWithValue("@BillID", IDArray[i]);

                        SqlConnection.Open();
                        System.Data.SqlClient.SqlDataReader SqlReader = _with4.ExecuteReader();
                        if (SqlReader.HasRows)
                        {
                            // Read is evaluated before the emptiness test, so once one agreement
                            // has dropped the bill the loop ends after consuming at most one more
                            // row.
                            while (SqlReader.Read() && IDArray[i] != "")
                            {
                                StartDate = Convert.ToDateTime(SqlReader["StartDate"].ToString());
                                DateTime LengthDate = StartDate.AddMonths(Convert.ToInt16(SqlReader["Length"].ToString()));

                                // Values go through ToString before conversion. A NULL CancelDate
                                // therefore becomes an empty string, which Convert.ToDateTime
                                // rejects with a FormatException that the SqlException handler
                                // does not catch.
                                cancelDate = Convert.ToDateTime(SqlReader["CancelDate"].ToString());
                                // CancelthDate is the end of the notice period: CancelDate plus
                                // CancelTime months. For example, a CancelDate on the 1st with
                                // CancelTime 3 gives the 1st three months later. A BillDate on the
                                // 5th of the second month is still before it, so the second test
                                // below drops the bill.
                                DateTime CancelthDate = cancelDate.AddMonths(Convert.ToInt16(SqlReader["CancelTime"].ToString()));

                                // Only bill the bill if it is the last one
                                //       agreement starts 2012-12-05
                                //                        and ends 2013-12-05
                                //       Billing date     2013-12-05
                                if (Convert.ToDateTime(SqlReader["BillDate"].ToString()) < LengthDate) IDArray[i] = "";
                                // When the agreement has run its term but the notice period ends
                                // after the bill date, the invoice is not final. For example, if the
                                // term ends on the 5th and the notice ends two months after that,
                                // an invoice dated a month after the term end is excluded.
                                if (Convert.ToDateTime(SqlReader["BillDate"].ToString()) >= LengthDate && CancelthDate > Convert.ToDateTime(SqlReader["BillDate"].ToString())) IDArray[i] = "";
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                }
            }

            // This single timestamp becomes DateModified for every bill flagged in this pass.
            var CurrentTime = System.DateTime.Now;
            // Update each Bill to NOT TO BE BILLED
            for (i = 0; i < IDArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(IDArray[i]))
                {
                    try
                    {
                        System.Data.SqlClient.SqlCommand BillCommand = new System.Data.SqlClient.SqlCommand();
                        BillCommand.Connection = SqlConnection;
                        BillCommand.CommandType = System.Data.CommandType.Text;
                        string queryString = "";
                        // The added LastBill = 'False' condition leaves bills that are already
                        // flagged unchanged, and ExecuteNonQuery then returns zero. The log entry
                        // below does not depend on ret, so it is still written for such bills.
                        queryString = "UPDATE Bill "
                            + "SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(CurrentTime) + "', UserModified = @UserModified "
                            + "WHERE BillID = @BillID "
                            + "AND LastBill = 'False'";
                        BillCommand.CommandText = string.Format(queryString, Name);
                        BillCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        BillCommand.Parameters.AddWithValue("@BillID", IDArray[i]);
                        SqlConnection.Open();

                        int ret = BillCommand.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                    InsertLogEntry(SqlTransactionType.Update, "Bill", IDArray[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// type is passed to GetBillAmountArray and also used as the index into the array that call
        /// returns. A type outside that array's bounds throws IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
