/*
 * Sets Bill.LastBill to 'True' on open bills whose customer's agreements have run past their term,
 * using one of two similar pipelines, and separately reads one amount for a bill. Each pipeline
 * counts the candidate bills, reads their IDs into an array of that size, and narrows the array in
 * passes by blanking entries that fail a check. It then updates and logs every entry still
 * non-blank. All queries share one SqlConnection from ConnectToDatabase, opened per block and
 * closed in a finally block, so the passes run strictly in sequence. A SqlException goes to
 * SqlExceptionError and the method returns false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Management;
using System.Management.Instrumentation;
using System.Security.Principal;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class OrderAgreementInfo : Form
    {
        /// <summary>
        /// Candidates are unbilled, active bills linked through AgreementPost to an active,
        /// unterminated agreement that is cancelled or not renewing and has KeepBilling off.
        /// Returns false for a SQL error, for zero candidates, or when a bill's customer row is
        /// missing, and true otherwise, even if nothing was updated.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            bool flagError = true;
            SqlConnection sqlConnection = new SqlConnection();
            // The connection is closed after each query and reopened by the next one, so this
            // object lives for the whole method.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            int counted = 0;
            string[] BillIDs;
            try
            {
                SqlCommand clearSelect = new SqlCommand();
                clearSelect.Connection = sqlConnection;
                clearSelect.CommandType = CommandType.Text;

                string sqlCommand = "";

                // COUNT returns one row even when nothing matches, so the count reads as 0 rather
                // than being skipped.
                sqlCommand = @"SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                             @"FROM Bill, OrderAgreement, AgreementPost " +
                             @"WHERE Bill.Active = 'True' " +
                             @"AND Bill.Billed = 'False' " +
                             @"AND Bill.BillID = AgreementPost.BillID " +
                             @"AND AgreementPost.Active = 'True' " +
                             @"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                             @"AND OrderAgreement.Active = 'True' " +
                             @"AND OrderAgreement.Terminated = 'False' " +
                             @"AND ( OrderAgreement.Canceled = 'True' " +
                             @"OR OrderAgreement.Renew = 'False' ) " +
                             @"AND OrderAgreement.KeepBilling = 'False'";

                clearSelect.CommandText = string.Format(sqlCommand, this.Name);

                // SqlConnection.Open throws if the connection is already open, which is why every
                // block closes it in finally before the next block opens it.
                sqlConnection.Open();
                SqlDataReader clearReader = clearSelect.ExecuteReader();

                if (clearReader.HasRows)
                {
                    clearReader.Read();

                    counted = (Convert.ToInt32(clearReader["COUNT"].ToString()));
                }
            }
            catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); flagError = false; return flagError; }
            finally
            {
                sqlConnection.Close();
            }

            // No candidates means nothing to mark, and the caller gets the same false as for a SQL
            // error.
            if (counted == 0)
            {
                return false;
            }

            // The array is sized from the count, and the second query fills it slot by slot in row
            // order.
            BillIDs = new string[counted];

            // Pre-filling with blanks means any slot the next query does not fill is skipped later
            // by the IsNullOrEmpty checks, just like a dropped bill.
            for (int q = 0; q < BillIDs.Length; q += 1) { BillIDs[q] = ""; }

            try
            {
                SqlCommand clearSelect = new SqlCommand();
                clearSelect.Connection = sqlConnection;
                clearSelect.CommandType = CommandType.Text;

                string sqlCommand = "";

                // This uses the same filter as the count query, so the rows line up with the array
                // length taken from it.
                sqlCommand = @"SELECT Bill.BillID " +
                             @"FROM Bill, OrderAgreement, AgreementPost " +
                             @"WHERE Bill.Active = 'True' " +
                             @"AND Bill.Billed = 'False' " +
                             @"AND Bill.BillID = AgreementPost.BillID " +
                             @"AND AgreementPost.Active = 'True' " +
                             @"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                             @"AND OrderAgreement.Active = 'True' " +
                             @"AND OrderAgreement.Terminated = 'False' " +
                             @"AND ( OrderAgreement.Canceled = 'True' " +
                             @"OR OrderAgreement.Renew = 'False' ) " +
                             @"AND OrderAgreement.KeepBilling = 'False'";

                clearSelect.CommandText = string.Format(sqlCommand, this.Name);

                sqlConnection.Open();
                SqlDataReader clearReader = clearSelect.ExecuteReader();

                // The counter is reused here as the write index into BillIDs.
                counted = 0;
                if (clearReader.HasRows)
                {
                    while (clearReader.Read())
                    {
                        BillIDs[counted] = clearReader["BillID"].ToString();
                        counted += 1;
                    }
                }
            }
            catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); flagError = false; return flagError; }
            finally
            {
                sqlConnection.Close();
            }

            // Every slot is queried, blank ones included; a blank ID matches no bill and leaves
            // the slot unchanged.
            for (int w = 0; w < BillIDs.Length; w += 1)
            {
                try
                {
                    SqlCommand clearSelect = new SqlCommand();
                    clearSelect.Connection = sqlConnection;
                    clearSelect.CommandType = CommandType.Text;

                    string sqlCommand = "";

                    // This matches the opposite agreement state to the candidate query: a
                    // renewing, uncancelled agreement on the same bill.
                    sqlCommand = @"SELECT OrderAgreement.OrderAgreementID " +
                                 @"FROM Bill, OrderAgreement, AgreementPost " +
                                 @"WHERE Bill.BillID = @BillID " +
                                 @"AND Bill.BillID = AgreementPost.BillID " +
                                 @"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                                 @"AND OrderAgreement.Active = 'True' " +
                                 @"AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                                 @"AND OrderAgreement.Terminated = 'False'";

                    clearSelect.CommandText = string.Format(sqlCommand, this.Name);
                    // The bill ID is passed as a parameter, never joined into the SQL text.
                    clearSelect.Parameters.AddWithValue("@BillID", BillIDs[w]);

                    sqlConnection.Open();
                    SqlDataReader clearReader = clearSelect.ExecuteReader();

                    string CZ_OrderAgreementID = "";

                    if (clearReader.HasRows)
                    {
                        while (clearReader.Read())
                        {
                            CZ_OrderAgreementID = clearReader["OrderAgreementID"].ToString();

                            // A bill linked to any active, renewing, uncancelled, unterminated agreement is
                            // dropped from the candidates.
                            BillIDs[w] = "";
                        }
                    }

                }
                catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); flagError = false; return flagError; }
                finally
                {
                    sqlConnection.Close();
                }
            }

            // These are reassigned for each agreement row read below; the initial values are never
            // compared.
            DateTime CZ_StartDate = DateTime.Now;
            DateTime CZ_StartDateEnd = DateTime.Now;
            string CZ_CustomerID = "" ;

            // Only bills that survived the renewal check are examined, and each needs its customer
            // ID before the customer's agreements can be read.
            for (int z = 0; z < BillIDs.Length; z += 1)
            {
                if (!string.IsNullOrEmpty(BillIDs[z]))
                {
                    try
                    {
                        SqlCommand clearSelect = new SqlCommand();
                        clearSelect.Connection = sqlConnection;
                        clearSelect.CommandType = CommandType.Text;

                        string sqlCommand = "";

                        sqlCommand = @"SELECT CustomerID " +
                                     @"FROM Bill " +
                                     @"WHERE Bill.BillID = @BillID";

                        clearSelect.CommandText = string.Format(sqlCommand, this.Name);
                        clearSelect.Parameters.AddWithValue("@BillID", BillIDs[z]);

                        sqlConnection.Open();
                        SqlDataReader clearReader = clearSelect.ExecuteReader();

                        if (clearReader.HasRows)
                        {
                            clearReader.Read();

                            CZ_CustomerID = (clearReader["CustomerID"].ToString());
                        }
                        else
                        {
                            // A bill with no matching row stops the whole run with false, and
                            // bills already marked earlier in the loop stay marked.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); flagError = false; return flagError; }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    try
                    {
                        SqlCommand clearSelect = new SqlCommand();
                        clearSelect.Connection = sqlConnection;
                        clearSelect.CommandType = CommandType.Text;

                        string sqlCommand = "";

                        // This reads every active, unterminated agreement of the customer, not
                        // only the one linked to the bill, so any one of them can drop the bill.
                        sqlCommand = @"SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement " +
                                     @"WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                        clearSelect.CommandText = string.Format(sqlCommand, this.Name);
                        clearSelect.Parameters.AddWithValue("@CustomerID", CZ_CustomerID);

                        sqlConnection.Open();
                        SqlDataReader clearReader = clearSelect.ExecuteReader();

                        if (clearReader.HasRows)
                        {
                            while (clearReader.Read())
                            {
                                // The values go through ToString and Convert, so a NULL column
                                // becomes an empty string and fails conversion with a
                                // FormatException, which the SqlException handler does not catch.
                                CZ_StartDate = Convert.ToDateTime(clearReader["StartDate"].ToString());

                                // The term end is StartDate plus Length months. For example, with
                                // Length 12, a BillDate eleven months after StartDate is before
                                // the end, so the bill is dropped; a BillDate exactly twelve
                                // months after it is kept.
                                CZ_StartDateEnd = CZ_StartDate.AddMonths(Convert.ToInt16(clearReader["Length"].ToString()));

                                // Last Bill Check
                                if ((Convert.ToDateTime(clearReader["BillDate"].ToString()) < (CZ_StartDateEnd) || Convert.ToBoolean(clearReader["KeepBilling"].ToString()) == true))
                                {
                                    BillIDs[z] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); flagError = false; return flagError; }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }

           // The time is captured once, so every bill updated in this run gets the same
           // DateModified.
           DateTime currentDate = DateTime.Now;

            for (int q = 0; q < BillIDs.Length; q += 1)
            {
                if (!string.IsNullOrEmpty(BillIDs[q]))
                {
                    try
                    {
                        SqlCommand updateBillCommand = new SqlCommand();
                        updateBillCommand.Connection = sqlConnection;
                        updateBillCommand.CommandType = CommandType.Text;

                        string sqlCommand = "";

                        // Only LastBill and the audit columns change; Billed and Active are left
                        // as they are.
                        sqlCommand = @"UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                                         ", UserModified = @UserModified WHERE BillID = @BillID";

                        updateBillCommand.CommandText = string.Format(sqlCommand, this.Name);
                        updateBillCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                        // A null user name is sent as DBNull so the column receives SQL NULL; a
                        // plain null parameter value would leave the parameter unsupplied.
                        updateBillCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        updateBillCommand.Parameters.AddWithValue("@BillID", BillIDs[q]);

                        sqlConnection.Open();
                        int UpdateBill = updateBillCommand.ExecuteNonQuery();

                    }
                    catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); flagError = false; return flagError; }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    // The log entry is written after the connection is closed, once per updated
                    // bill.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", BillIDs[q]);
                }
            }
            return true;
        }

        // this will grab bills waiting for action and decide if they are last bills
        private bool NewUpdateLastBills()
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            int counted = 0;
            string[] BillIDs;
            try
            {
                SqlCommand clearSelect = new SqlCommand();
                clearSelect.Connection = sqlConnection;
                clearSelect.CommandType = CommandType.Text;

                string sqlCommand = "";

                // Candidates are chosen from the Bill table alone: active, unbilled, not
                // terminated and not marked Collect, with no agreement join.
                sqlCommand = @"SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                             @"FROM Bill " +
                             @"WHERE Bill.Active = 'True' " +
                             @"AND Bill.Billed = 'False' " +
                             @"AND Bill.Terminated = 'False' " +
                             @"AND Bill.Collect = 'False'";

                clearSelect.CommandText = string.Format(sqlCommand, this.Name);

                sqlConnection.Open();
                SqlDataReader clearReader = clearSelect.ExecuteReader();

                if (clearReader.HasRows)
                {
                    clearReader.Read();

                    counted = (Convert.ToInt32(clearReader["COUNT"].ToString()));
                }
            }
            catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); return false; }
            finally
            {
                sqlConnection.Close();
            }

            // Zero candidates returns false, the same result as a SQL error.
            if (counted == 0)
            {
                return false;
            }

            BillIDs = new string[counted];

            // Blank slots left by a short read are skipped by the later IsNullOrEmpty checks.
            for (int q = 0; q < BillIDs.Length; q += 1) { BillIDs[q] = ""; }

            try
            {
                SqlCommand clearSelect = new SqlCommand();
                clearSelect.Connection = sqlConnection;
                clearSelect.CommandType = CommandType.Text;

                string sqlCommand = "";

                sqlCommand = @"SELECT Bill.BillID " +
                             @"FROM Bill " +
                             @"WHERE Bill.Active = 'True' " +
                             @"AND Bill.Billed = 'False' " +
                             @"AND Bill.Terminated = 'False' " +
                             @"AND Bill.Collect = 'False'";

                clearSelect.CommandText = string.Format(sqlCommand, this.Name);

                sqlConnection.Open();
                SqlDataReader clearReader = clearSelect.ExecuteReader();

                // The counter is reused here as the write index into BillIDs.
                counted = 0;
                if (clearReader.HasRows)
                {
                    while (clearReader.Read())
                    {
                        BillIDs[counted] = clearReader["BillID"].ToString();
                        counted += 1;
                    }
                }
            }
            catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); return false; }
            finally
            {
                sqlConnection.Close();
            }

            // Matching is by the bill's CustomerID, so any active, uncancelled, unterminated
            // agreement of that customer removes the bill, whichever agreement produced it.
            for (int w = 0; w < BillIDs.Length; w += 1)
            {
                try
                {
                    SqlCommand clearSelect = new SqlCommand();
                    clearSelect.Connection = sqlConnection;
                    clearSelect.CommandType = CommandType.Text;

                    string sqlCommand = "";

                    // The CustomerID join here replaces the AgreementPost link used in
                    // OLD_UpdateLastBills.
                    sqlCommand = @"SELECT OrderAgreement.OrderAgreementID " +
                                 @"FROM Bill, OrderAgreement " +
                                 @"WHERE Bill.BillID = @BillID " +
                                 @"AND Bill.CustomerID = OrderAgreement.CustomerID " +
                                 @"AND OrderAgreement.Active = 'True' " +
                                 @"AND OrderAgreement.Canceled = 'False' " +
                                 @"AND OrderAgreement.Terminated = 'False'";

                    clearSelect.CommandText = string.Format(sqlCommand, this.Name);
                    clearSelect.Parameters.AddWithValue("@BillID", BillIDs[w]);

                    sqlConnection.Open();
                    SqlDataReader clearReader = clearSelect.ExecuteReader();

                    string CZ_OrderAgreementID = "";

                    if (clearReader.HasRows)
                    {
                        while (clearReader.Read())
                        {
                            CZ_OrderAgreementID = clearReader["OrderAgreementID"].ToString();

                            BillIDs[w] = "";
                        }
                    }

                }
                catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); return false; }
                finally
                {
                    sqlConnection.Close();
                }
            }

            // These hold the values of the agreement row currently being read; the initial Now
            // values are only placeholders before the first row.
            DateTime CZ_StartDate = DateTime.Now;
            DateTime CZ_StartDateEnd = DateTime.Now;
            DateTime CZ_CancelDate = DateTime.Now;
            DateTime CZ_CancelDateEnd = DateTime.Now;

            for (int z = 0; z < BillIDs.Length; z += 1)
            {
                if (!string.IsNullOrEmpty(BillIDs[z]))
                {
                    try
                    {
                        SqlCommand clearSelect = new SqlCommand();
                        clearSelect.Connection = sqlConnection;
                        clearSelect.CommandType = CommandType.Text;

                        string sqlCommand = "";

                        // Both the term and the cancellation notice period are read for each of
                        // the customer's active, unterminated agreements.
                        sqlCommand = @"SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement " +
                                     @"WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        clearSelect.CommandText = string.Format(sqlCommand, this.Name);
                        clearSelect.Parameters.AddWithValue("@BillID", BillIDs[z]);

                        sqlConnection.Open();
                        SqlDataReader clearReader = clearSelect.ExecuteReader();

                        if (clearReader.HasRows)
                        {
                            while (clearReader.Read())
                            {
                                // Once one agreement row has blanked the bill, later rows are
                                // skipped, so their dates are never converted.
                                if(BillIDs[z]!="")
                                {
                                    CZ_StartDate = Convert.ToDateTime(clearReader["StartDate"].ToString());

                                    CZ_StartDateEnd = CZ_StartDate.AddMonths(Convert.ToInt16(clearReader["Length"].ToString()));

                                    // CancelDate is converted unconditionally, so a NULL
                                    // CancelDate raises a FormatException that escapes this
                                    // method.
                                    CZ_CancelDate = Convert.ToDateTime(clearReader["CancelDate"].ToString());

                                    // Example: Length 12, CancelTime 3, CancelDate ten months
                                    // after StartDate, so the cancel end is thirteen months after
                                    // StartDate. A BillDate at month 12 passes the first check but
                                    // is still inside the notice period, so it is dropped. A
                                    // BillDate at month 13 passes both checks and stays a last
                                    // bill.
                                    CZ_CancelDateEnd = CZ_CancelDate.AddMonths(Convert.ToInt16(clearReader["CancelTime"].ToString()));

                                    // Last Bill Check
                                    if (Convert.ToDateTime(clearReader["BillDate"].ToString()) < (CZ_StartDateEnd))
                                    {
                                        // The bill is dropped while it still falls inside the
                                        // agreement's term.
                                        BillIDs[z] = "";
                                    }

                                    // Inactive Bill Check
                                    if (Convert.ToDateTime(clearReader["BillDate"].ToString()) >= (CZ_StartDateEnd) && CZ_CancelDateEnd > Convert.ToDateTime(clearReader["BillDate"].ToString()))
                                    {
                                        // The bill is dropped after the term when the cancellation
                                        // notice period has not yet run out at the bill date.
                                        BillIDs[z] = "";
                                    }
                                }
                            }
                        }
                    }
                    catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); return false; }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }

            // All updates in this run share this timestamp.
            DateTime currentDate = DateTime.Now;
            int updateBill;

            for (int q = 0; q < BillIDs.Length; q += 1)
            {
                if (!string.IsNullOrEmpty(BillIDs[q]))
                {
                    try
                    {
                        SqlCommand updateBillCommand = new SqlCommand();
                        updateBillCommand.Connection = sqlConnection;
                        updateBillCommand.CommandType = CommandType.Text;

                        string sqlCommand = "";

                        // The LastBill = 'False' condition makes re-running harmless: a bill
                        // already marked, or with a NULL LastBill, matches no row and gets 0 rows
                        // affected.
                        sqlCommand = @"UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                                         ", UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                        updateBillCommand.CommandText = string.Format(sqlCommand, this.Name);
                        updateBillCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                        updateBillCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        updateBillCommand.Parameters.AddWithValue("@BillID", BillIDs[q]);

                        sqlConnection.Open();
                        // The affected row count is stored but not checked.
                        updateBill = updateBillCommand.ExecuteNonQuery();

                    }
                    catch (SqlException SQLERROR) { SqlExceptionError(SQLERROR); return false; }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    // The log entry is written for every surviving bill, even when the update
                    // above changed no row.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", BillIDs[q]);
                }
            }
            // True is returned even if every candidate was dropped and nothing was updated.
            return true;
        }

        // takes a bill and returns the total amount due
        private double GetBillAmount(string billID, short type)
        {
            // The bill ID and type are passed through unchanged; the amounts come from
            // GetBillAmountArray.
            double[] stagedCharges = GetBillAmountArray(billID, type);

            // Type is used directly as the array index, so a negative or too-large value throws
            // IndexOutOfRangeException.
            return stagedCharges[type];
        }
    }
}
