/*
 * Marks bills as the last bill of their agreement by setting Bill.LastBill, in two variants that
 * each narrow a list of candidate BillIDs through a chain of queries before updating. Both count
 * the candidates first, size a string array to that count with empty entries, then fill it with
 * BillIDs. Setting an entry back to the empty string drops that bill, and every later step skips
 * empty entries. All steps share one connection from ConnectToDatabase, opened before each command
 * and closed in a finally block, so they run strictly one after another. GetBillAmount picks one
 * entry from GetBillAmountArray.
 */
using BarcodeLib;
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class ColorCode : Form
    {
        /// <summary>
        /// Candidates are unbilled active bills tied through AgreementPost to an active,
        /// non-terminated agreement that is cancelled or not renewing and not set to keep billing.
        /// Returns false when there are no candidates, when a customer lookup finds nothing, or
        /// after any SqlException, and true otherwise, even if no bill was changed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OLD_UpdateLastBills()
        {
            SqlCommand SqlCommand;
            string CommandText;
            string CustomerID;
            SqlDataReader SqlDataReader3;
            int j;
            int k = 0;
            DateTime Now;
            SqlConnection SqlConnection = new SqlConnection();
            SqlCommand SqlCommand2;
            SqlCommand SqlCommand3;
            SqlDataReader SqlDataReader2;
            bool result = true;
            // This one connection is reused by every step; each step opens it and closes it in
            // finally, because Open on a connection that is already open throws.
            SqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnection;
                SqlCommand.CommandType = CommandType.Text;
                // A bill linked through several AgreementPost rows is counted once per row, so the
                // count and the later ID list can both hold the same BillID more than once.
                CommandText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The command text has no format placeholders, so string.Format returns it
                // unchanged; this holds for every command below.
                SqlCommand.CommandText = string.Format(CommandText, this.Name);
                SqlConnection.Open();
                SqlDataReader3 = SqlCommand.ExecuteReader();
                if (SqlDataReader3.HasRows)
                {
                    SqlDataReader3.Read();
                    // k stays 0 if the reader has no rows, and the zero test below then ends the
                    // method.
                    k = Convert.ToInt32(SqlDataReader3["COUNT"].ToString());
                }
            }
            catch (SqlException ex1)
            {
                this.SqlExceptionError(ex1);
                result = false;
                return result;
            }
            finally
            {
                SqlConnection.Close();
            }
            // Nothing to mark: the method reports false rather than true when no candidate exists.
            if (k == 0)
            {
                return false;
            }
            // Pre-filling every slot with "" means a slot the reader never reaches counts as
            // already dropped.
            string[] array = new string[k];
            int num = 0;
            int num2 = array.Length - 1;
            int num3 = num;
            if (num3 <= num2)
            {
                do
                {
                    array[num3] = "";
                    num3++;
                }
                while (num3 <= num2);
            }
            try
            {
                SqlCommand2 = new SqlCommand();
                SqlCommand2.Connection = SqlConnection;
                SqlCommand2.CommandType = CommandType.Text;
                // Same filter as the count query, so the rows returned should match the array size
                // taken above.
                CommandText = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                SqlCommand2.CommandText = string.Format(CommandText, this.Name);
                SqlConnection.Open();
                SqlDataReader2 = SqlCommand2.ExecuteReader();
                // k is reused here as the write position into the array.
                k = 0;
                if (SqlDataReader2.HasRows)
                {
                    while (SqlDataReader2.Read())
                    {
                        array[k] = SqlDataReader2["BillID"].ToString();
                        k++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                this.SqlExceptionError(ex2);
                result = false;
                return result;
            }
            finally
            {
                SqlConnection.Close();
            }
            // First filter: a bill stays a candidate only if no renewing, active, non-cancelled,
            // non-terminated agreement is linked to it.
            int l = 0;
            int m = array.Length - 1;
            while (l <= m)
            {
                try
                {
                    SqlCommand3 = new SqlCommand();
                    SqlCommand3.Connection = SqlConnection;
                    SqlCommand3.CommandType = CommandType.Text;
                    // If any active, renewing, non-cancelled, non-terminated agreement is linked to the bill
                    // through AgreementPost, the bill is excluded. One matching row is enough.
                    CommandText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    SqlCommand3.CommandText = string.Format(CommandText, this.Name);
                    // Entries already emptied are not skipped in this pass; an empty BillID simply
                    // matches no bill.
                    SqlCommand3.Parameters.AddWithValue("@BillID", array[l]);
                    SqlConnection.Open();
                    var sqlDataReader1 = SqlCommand3.ExecuteReader();
                    // The returned ID is read but not kept; finding a row is what matters.
                    if (sqlDataReader1.HasRows)
                    {
                        while (sqlDataReader1.Read())
                        {
                            sqlDataReader1["OrderAgreementID"].ToString();
                            array[l] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    this.SqlExceptionError(ex3);
                    result = false;
                    return result;
                }
                finally
                {
                    SqlConnection.Close();
                }
                l++;
            }
            // Second filter: for each bill still present, find its customer and check every
            // active, non-terminated agreement of that customer.
            CustomerID = "";
            int kundagreering = array.Length - 1;
            int n = 0;
            while (n <= kundagreering)
            {
                if (!string.IsNullOrEmpty(array[n]))
                {
                    try
                    {
                        SqlCommand SqlCommand4 = new SqlCommand();
                        SqlCommand4.Connection = SqlConnection;
                        SqlCommand4.CommandType = CommandType.Text;
                        string CommandText2 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        SqlCommand4.CommandText = string.Format(CommandText2, this.Name);
                        SqlCommand4.Parameters.AddWithValue("@BillID", array[n]);
                        SqlConnection.Open();
                        SqlDataReader SqlDataReader4 = SqlCommand4.ExecuteReader();
                        if (SqlDataReader4.HasRows)
                        {
                            SqlDataReader4.Read();
                            // Only the first row's CustomerID is taken; BillID is expected to
                            // identify one bill.
                            CustomerID = SqlDataReader4["CustomerID"].ToString();
                        }
                        else
                        {
                            // A missing bill ends the whole run with false, leaving every bill
                            // unmarked, since no update has run yet.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    catch (SqlException ex4)
                    {
                        this.SqlExceptionError(ex4);
                        result = false;
                        return result;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                    try
                    {
                        SqlCommand SqlCommand5 = new SqlCommand();
                        SqlCommand5.Connection = SqlConnection;
                        SqlCommand5.CommandType = CommandType.Text;
                        // These are all the customer's agreements, not only the ones linked to
                        // this bill through AgreementPost.
                        CommandText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        SqlCommand5.CommandText = string.Format(CommandText, this.Name);
                        SqlCommand5.Parameters.AddWithValue("@CustomerID", CustomerID);
                        SqlConnection.Open();
                        SqlDataReader SqlDataReader5 = SqlCommand5.ExecuteReader();
                        if (SqlDataReader5.HasRows)
                        {
                            while (SqlDataReader5.Read())
                            {
                                DateTime startDate = Convert.ToDateTime(SqlDataReader5["StartDate"].ToString());
                                // Maturity is StartDate plus Length months; with Length 12, a
                                // BillDate 11 months after StartDate is before maturity and the
                                // bill is dropped.
                                DateTime maturityDate = startDate.AddMonths(Convert.ToInt16(SqlDataReader5["Length"].ToString()));
                                // result is still true here, because every path that sets it false
                                // also returns, so this drops the bill when any agreement has
                                // KeepBilling true or has not yet matured.
                                if (Convert.ToDateTime(SqlDataReader5["BillDate"].ToString()) < maturityDate || Convert.ToBoolean(SqlDataReader5["KeepBilling"].ToString()) == result)
                                {
                                    array[n] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex5)
                    {
                        this.SqlExceptionError(ex5);
                        result = false;
                        return result;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                }
                n++;
            }
            // One timestamp is taken before the loop, so every bill updated in this run gets the
            // same DateModified.
            Now = System.DateTime.Now;
            j = 0;
            int num4 = array.Length - 1;
            int num5 = j;
            while (num5 <= num4)
            {
                if (!string.IsNullOrEmpty(array[num5]))
                {
                    try
                    {
                        SqlCommand SqlCommand4 = new SqlCommand();
                        SqlCommand4.Connection = SqlConnection;
                        SqlCommand4.CommandType = CommandType.Text;
                        // No LastBill condition here, so a bill already marked is rewritten with
                        // the new date and user.
                        string CommandText2 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        SqlCommand4.CommandText = string.Format(CommandText2, this.Name);
                        SqlCommand4.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(Now));
                        SqlCommand4.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                        SqlCommand4.Parameters.AddWithValue("@BillID", array[num5]);
                        SqlConnection.Open();
                        SqlCommand4.ExecuteNonQuery();
                    }
                    catch (SqlException ex6)
                    {
                        this.SqlExceptionError(ex6);
                        result = false;
                        return result;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                    // The log entry is written after the connection is closed and only when the
                    // update raised no SqlException; a duplicated BillID is updated and logged
                    // once per occurrence.
                    this.InsertLogEntry(SqlTransactionType.Update, "Bill", array[num5]);
                }
                num5++;
            }
            // Reached only when every query succeeded.
            return true;
        }

        /// <summary>
        /// Candidates are active, unbilled, non-terminated bills not marked Collect. A bill stays
        /// only if all of its customer's active, non-terminated agreements are cancelled, past
        /// maturity and past the end of the notice period. Returns false when there are no
        /// candidates or after a SqlException, else true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool NewUpdateLastBills()
        {
            SqlConnection SqlConnection = new SqlConnection();
            SqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string[] array;
            int j = 0;
            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnection;
                SqlCommand.CommandType = CommandType.Text;
                // Unlike the older variant, candidates come from the Bill table alone, so each
                // BillID appears once.
                string CommandText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                SqlCommand.CommandText = string.Format(CommandText, this.Name);
                SqlConnection.Open();
                SqlDataReader SqlDataReader3 = SqlCommand.ExecuteReader();
                if (SqlDataReader3.HasRows)
                {
                    SqlDataReader3.Read();
                    j = Convert.ToInt32(SqlDataReader3["COUNT"].ToString());
                }
            }
            catch (SqlException ex1)
            {
                this.SqlExceptionError(ex1);
                return false;
            }
            finally
            {
                SqlConnection.Close();
            }
            // An empty candidate set is reported as false, the same as a failure.
            if (j == 0)
            {
                return false;
            }
            // Every slot starts as "" so a slot left unfilled is treated as dropped by the later
            // checks.
            array = new string[j];
            int num = array.Length - 1;
            int i = 0;
            if (i <= num)
            {
                do
                {
                    array[i] = "";
                    i++;
                }
                while (i <= num);
            }
            try
            {
                SqlCommand SqlCommand2 = new SqlCommand();
                SqlCommand2.Connection = SqlConnection;
                SqlCommand2.CommandType = CommandType.Text;
                string CommandText = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                SqlCommand2.CommandText = string.Format(CommandText, this.Name);
                SqlConnection.Open();
                SqlDataReader SqlDataReader2 = SqlCommand2.ExecuteReader();
                // j is reset and reused as the write position into the array.
                j = 0;
                if (SqlDataReader2.HasRows)
                {
                    while (SqlDataReader2.Read())
                    {
                        array[j] = SqlDataReader2["BillID"].ToString();
                        j++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                this.SqlExceptionError(ex2);
                return false;
            }
            finally
            {
                SqlConnection.Close();
            }
            int k = 0;
            int l = array.Length - 1;
            while (k <= l)
            {
                try
                {
                    SqlCommand SqlCommand3 = new SqlCommand();
                    SqlCommand3.Connection = SqlConnection;
                    SqlCommand3.CommandType = CommandType.Text;
                    // Agreements are matched by the bill's CustomerID, so any active,
                    // non-cancelled, non-terminated agreement of the customer drops the bill,
                    // whatever it is linked to.
                    string CommandText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    SqlCommand3.CommandText = string.Format(CommandText, this.Name);
                    SqlCommand3.Parameters.AddWithValue("@BillID", array[k]);
                    SqlConnection.Open();
                    var sqlDataReader1 = SqlCommand3.ExecuteReader();
                    // The ID is read and discarded; one row is enough to drop the bill.
                    if (sqlDataReader1.HasRows)
                    {
                        while (sqlDataReader1.Read())
                        {
                            sqlDataReader1["OrderAgreementID"].ToString();
                            array[k] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    this.SqlExceptionError(ex3);
                    return false;
                }
                finally
                {
                    SqlConnection.Close();
                }
                k++;
            }
            // Bills left at this point have only cancelled agreements among their customer's
            // active, non-terminated ones, so the remaining test is about dates alone.
            for (int i1 = 0; i1 < array.Length; i1++)
            {
                if (!string.IsNullOrEmpty(array[i1]))
                {
                    try
                    {
                        SqlCommand SqlCommand4 = new SqlCommand();
                        SqlCommand4.Connection = SqlConnection;
                        SqlCommand4.CommandType = CommandType.Text;
                        // CancelTime and CancelDate are needed because every agreement reaching
                        // this step is cancelled.
                        string CommandText = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        SqlCommand4.CommandText = string.Format(CommandText, this.Name);
                        SqlCommand4.Parameters.AddWithValue("@BillID", array[i1]);
                        SqlConnection.Open();
                        SqlDataReader SqlDataReader3 = SqlCommand4.ExecuteReader();
                        if (SqlDataReader3.HasRows)
                        {
                            // Read() runs before the emptiness test, so the loop stops at the
                            // first agreement that drops the bill, and later rows are not
                            // examined.
                            while (SqlDataReader3.Read() && array[i1] != "")
                            {
                                DateTime StartDate = Convert.ToDateTime(SqlDataReader3["StartDate"].ToString());
                                DateTime maturityDate = StartDate.AddMonths(Convert.ToInt16(SqlDataReader3["Length"].ToString()));
                                // The notice end is CancelDate plus CancelTime months; a
                                // CancelTime of 3 puts it three months after CancelDate.
                                DateTime CancelDate = Convert.ToDateTime(SqlDataReader3["CancelDate"].ToString());
                                DateTime cancelDate = CancelDate.AddMonths(Convert.ToInt16(SqlDataReader3["CancelTime"].ToString()));
                                // A bill dated before maturity is not the last one; Length 12 and
                                // a BillDate 11 months after StartDate drops it.
                                if (Convert.ToDateTime(SqlDataReader3["BillDate"].ToString()) < maturityDate)
                                {
                                    array[i1] = "";
                                }
                                // A bill on or after maturity is still not the last one if the
                                // notice period ends after the bill date. For example, with a bill
                                // dated Feb 1 and the notice ending Mar 1, the bill is cleared.
                                if (Convert.ToDateTime(SqlDataReader3["BillDate"].ToString()) >= maturityDate && cancelDate > Convert.ToDateTime(SqlDataReader3["BillDate"].ToString()))
                                {
                                    array[i1] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex4)
                    {
                        this.SqlExceptionError(ex4);
                        return false;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                }
            }
            // All updates in this run share this single timestamp.
            DateTime Now = System.DateTime.Now;
            j = 0;
            int num2 = array.Length - 1;
            int i2 = j;
            while (i2 <= num2)
            {
                if (!string.IsNullOrEmpty(array[i2]))
                {
                    try
                    {
                        SqlCommand SqlCommand5 = new SqlCommand();
                        SqlCommand5.Connection = SqlConnection;
                        SqlCommand5.CommandType = CommandType.Text;
                        // The LastBill = 'False' condition makes the update touch only bills not
                        // yet marked, so a rerun leaves DateModified of marked bills alone.
                        string CommandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        SqlCommand5.CommandText = string.Format(CommandText, this.Name);
                        SqlCommand5.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(Now));
                        SqlCommand5.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                        SqlCommand5.Parameters.AddWithValue("@BillID", array[i2]);
                        SqlConnection.Open();
                        SqlCommand5.ExecuteNonQuery();
                    }
                    catch (SqlException ex5)
                    {
                        this.SqlExceptionError(ex5);
                        return false;
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                    // The log entry is written even when the update matched no row because the
                    // bill was already marked.
                    this.InsertLogEntry(SqlTransactionType.Update, "Bill", array[i2]);
                }
                i2++;
            }
            // True means the queries succeeded, not that any bill was marked.
            return true;
        }

        /// <summary>
        /// type is used both as an argument to GetBillAmountArray and as the index into its result,
        /// so it must be a valid position in that array.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return this.GetBillAmountArray(billID, type)[(int)type];
        }
    }
}
