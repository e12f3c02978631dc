/*
 * Marks pending bills as a customer's final bill by setting Bill.LastBill. Two selection routines
 * share the same shape: count the matching unbilled bills, size a string array to that count, load
 * the bill IDs into it, then blank out IDs in successive filtering passes. Any ID still non-empty
 * at the end is updated and logged through InsertLogEntry. Every query runs on one SqlConnection
 * from ConnectToDatabase, which is opened before each command and closed in a finally block, so
 * each step starts on a closed connection. An SqlException at any step goes to SqlExceptionError
 * and makes the routine return false; false is also returned when there are no candidate bills.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Management;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class LogList : Form
    {
        /// <summary>
        /// Older selection rule. Candidates are unbilled bills linked through AgreementPost to an
        /// agreement that is cancelled or not renewing and has KeepBilling off. A candidate
        /// survives only if no renewing agreement is linked to it, and no live agreement of its
        /// customer still runs past its bill date or keeps billing. Returns true after the update
        /// pass, even when every candidate was filtered out.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Compared against the KeepBilling column further down, so only a true KeepBilling
            // value blanks a bill.
            bool flag = true;
            // Every command below reuses this connection object, and opening an already open
            // SqlConnection throws. That is why every block closes the connection in finally
            // before the next Open.
            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            int num = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The query text has no {0} placeholder, so string.Format with this.Name returns
                // it unchanged.
                sqlCommand.CommandText = string.Format(text, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // COUNT counts joined rows, so a bill linked through several matching
                    // AgreementPost rows is counted once per row, the same rows the ID query below
                    // returns.
                    num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // An empty result and a database error both return false, so the return value alone
            // does not tell them apart.
            if (num == 0)
            {
                return false;
            }
            int num2 = 0;
            // The array length is fixed by the count above, so the ID query must return no more
            // rows than were counted. Slots start as empty strings because an empty string marks
            // "not a last bill" in the passes that follow.
            string[] array = new string[num];
            int i = 0;
            while (i < array.Length)
            {
                array[i] = "";
                i++;
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string text2 = "";
                text2 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand.CommandText = string.Format(text2, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                num2 = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // A bill that appears in several joined rows fills several slots with the
                        // same ID, and each of those slots is filtered and updated on its own.
                        array[num2] = sqlDataReader["BillID"].ToString();
                        num2++;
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
                sqlConnection2.Close();
            }
            int j = 0;
            while (j < array.Length)
            {
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection2;
                    sqlCommand2.CommandType = CommandType.Text;
                    string text3 = "";
                    // Any active, renewing, non-cancelled, non-terminated agreement linked to the bill
                    // through AgreementPost removes the bill. The ID that is read is discarded;
                    // only the existence of a row matters.
                    text3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand2.CommandText = string.Format(text3, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@BillID", array[j]);
                    sqlConnection2.Open();
                    SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            sqlDataReader["OrderAgreementID"].ToString();
                            // The slot is cleared inside the read loop, so one matching row is
                            // enough; any further rows only clear it again.
                            array[j] = "";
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
                    sqlConnection2.Close();
                }
                j++;
            }
            // now is overwritten for each agreement row read below. now2 is read again after
            // filtering, so the timestamp used for updates is taken at that point.
            DateTime now = DateTime.Now;
            DateTime now2 = DateTime.Now;
            string text5 = "";
            int k;
            for (k = 0; k < array.Length; k++)
            {
                if (!string.IsNullOrEmpty(array[k]))
                {
                    try
                    {
                        SqlCommand sqlCommand3 = new SqlCommand();
                        sqlCommand3.Connection = sqlConnection2;
                        sqlCommand3.CommandType = CommandType.Text;
                        string text6 = "";
                        text6 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlCommand3.CommandText = string.Format(text6, this.Name);
                        sqlCommand3.Parameters.AddWithValue("@BillID", array[k]);
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader = sqlCommand3.ExecuteReader();
                        // Blank slots are skipped. This lookup returns false before the update
                        // pass runs, so no bill has been marked yet when a missing customer stops
                        // the routine.
                        if (!sqlDataReader.HasRows)
                        {
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                        sqlDataReader.Read();
                        text5 = sqlDataReader["CustomerID"].ToString();
                    }
                    catch (SqlException ex4)
                    {
                        this.SqlExceptionError(ex4);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                    try
                    {
                        SqlCommand sqlCommand4 = new SqlCommand();
                        sqlCommand4.Connection = sqlConnection2;
                        sqlCommand4.CommandType = CommandType.Text;
                        string text7 = "";
                        // Checks every live agreement of the bill's customer, not only the one
                        // linked to the bill, so any one of them can keep the bill from being
                        // marked.
                        text7 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlCommand4.CommandText = string.Format(text7, this.Name);
                        sqlCommand4.Parameters.AddWithValue("@CustomerID", text5);
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader = sqlCommand4.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            while (sqlDataReader.Read())
                            {
                                now = Convert.ToDateTime(sqlDataReader["StartDate"].ToString());
                                // Length is parsed as Int16 and then widened; a value outside the
                                // short range fails the conversion.
                                DateTime dateTime = now.AddMonths((int)Convert.ToInt16(sqlDataReader["Length"].ToString()));
                                // Example: StartDate 2020-03-01 with Length 12 gives an end of
                                // 2021-03-01. A BillDate of 2021-02-01 is earlier than that, so
                                // the bill falls inside the agreement term and its slot is
                                // blanked. A true KeepBilling value blanks the slot regardless of
                                // dates.
                                if (Convert.ToDateTime(sqlDataReader["BillDate"].ToString()) < dateTime || Convert.ToBoolean(sqlDataReader["KeepBilling"].ToString()) == flag)
                                {
                                    array[k] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex5)
                    {
                        this.SqlExceptionError(ex5);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                }
            }
            now2 = DateTime.Now;
            int l = 0;
            while (l < array.Length)
            {
                if (!string.IsNullOrEmpty(array[l]))
                {
                    try
                    {
                        SqlCommand sqlCommand5 = new SqlCommand();
                        sqlCommand5.Connection = sqlConnection2;
                        sqlCommand5.CommandType = CommandType.Text;
                        string text8 = "";
                        // The WHERE clause matches on the ID alone, so a bill that is already
                        // marked is marked again and gets a fresh DateModified.
                        text8 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        sqlCommand5.CommandText = string.Format(text8, this.Name);
                        sqlCommand5.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now2));
                        // A null user name is sent as DBNull, so the parameter carries a database
                        // NULL instead of having no value.
                        sqlCommand5.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand5.Parameters.AddWithValue("@BillID", array[l]);
                        sqlConnection2.Open();
                        sqlCommand5.ExecuteNonQuery();
                    }
                    catch (SqlException ex6)
                    {
                        this.SqlExceptionError(ex6);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                    // The log entry is written once per updated ID, after the connection is
                    // closed. No transaction wraps this loop, so updates already made stay in
                    // place if a later update fails.
                    this.InsertLogEntry(LogList.SqlTransactionType.Update, "Bill", array[l]);
                }
                l++;
            }
            return true;
        }
        /// <summary>
        /// Current selection rule, keyed by customer instead of AgreementPost. Candidates are
        /// active, unbilled bills that are neither terminated nor marked Collect. A candidate is
        /// dropped if its customer has any live non-cancelled agreement, or if a live agreement's
        /// term or cancellation notice period still covers the bill date.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            int num = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // Counting straight from Bill gives one row per bill, so the array holds each
                // candidate ID once.
                text = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand.CommandText = string.Format(text, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }
            if (num == 0)
            {
                return false;
            }
            int num2 = 0;
            string[] array = new string[num];
            int i = 0;
            while (i < array.Length)
            {
                array[i] = "";
                i++;
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string text2 = "";
                text2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand.CommandText = string.Format(text2, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                num2 = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // Each ID fills the next slot, so num2 ends equal to the number of rows
                        // read.
                        array[num2] = sqlDataReader["BillID"].ToString();
                        num2++;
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
                sqlConnection2.Close();
            }
            int j = 0;
            while (j < array.Length)
            {
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection2;
                    sqlCommand2.CommandType = CommandType.Text;
                    string text3 = "";
                    // The join is on CustomerID, so any active, non-cancelled, non-terminated
                    // agreement of the same customer keeps the bill from being the last one.
                    text3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand2.CommandText = string.Format(text3, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@BillID", array[j]);
                    sqlConnection2.Open();
                    SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            sqlDataReader["OrderAgreementID"].ToString();
                            array[j] = "";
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
                    sqlConnection2.Close();
                }
                j++;
            }
            DateTime now = DateTime.Now;
            DateTime now2 = DateTime.Now;
            int k = 0;
            while (k < array.Length)
            {
                if (!string.IsNullOrEmpty(array[k]))
                {
                    try
                    {
                        SqlCommand sqlCommand3 = new SqlCommand();
                        sqlCommand3.Connection = sqlConnection2;
                        sqlCommand3.CommandType = CommandType.Text;
                        string text5 = "";
                        // Customers that reach this step have no live non-cancelled agreement,
                        // because such an agreement blanked the slot in the pass above. Every row
                        // read here therefore belongs to a cancelled agreement.
                        text5 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        sqlCommand3.CommandText = string.Format(text5, this.Name);
                        sqlCommand3.Parameters.AddWithValue("@BillID", array[k]);
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader = sqlCommand3.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            // The loop stops at the first agreement that blanks the slot, so later
                            // rows are not read.
                            while (sqlDataReader.Read() && array[k] != "")
                            {
                                now = Convert.ToDateTime(sqlDataReader["StartDate"].ToString());
                                DateTime dateTime = now.AddMonths((int)Convert.ToInt16(sqlDataReader["Length"].ToString()));
                                DateTime dateTime2 = Convert.ToDateTime(sqlDataReader["CancelDate"].ToString());
                                DateTime dateTime3 = dateTime2.AddMonths((int)Convert.ToInt16(sqlDataReader["CancelTime"].ToString()));
                                // Example: StartDate 2020-01-01 with Length 12 ends on 2021-01-01.
                                // A bill dated 2020-12-01 is still inside the term and is blanked.
                                if (Convert.ToDateTime(sqlDataReader["BillDate"].ToString()) < dateTime)
                                {
                                    array[k] = "";
                                }
                                // A bill is also not the last one when the cancellation takes
                                // effect after its bill date. Example: StartDate 2020-01-01 with
                                // Length 12 ends on 2021-01-01. CancelDate 2020-11-15 with
                                // CancelTime 3 takes effect on 2021-02-15, which is later than a
                                // bill dated 2021-02-01, so billing continues.
                                if (Convert.ToDateTime(sqlDataReader["BillDate"].ToString()) >= dateTime && dateTime3 > Convert.ToDateTime(sqlDataReader["BillDate"].ToString()))
                                {
                                    array[k] = "";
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
                        sqlConnection2.Close();
                    }
                }
                k++;
            }
            // now2 is taken once here, so every bill marked in this pass shares one DateModified.
            now2 = DateTime.Now;
            int l = 0;
            while (l < array.Length)
            {
                if (!string.IsNullOrEmpty(array[l]))
                {
                    try
                    {
                        SqlCommand sqlCommand4 = new SqlCommand();
                        sqlCommand4.Connection = sqlConnection2;
                        sqlCommand4.CommandType = CommandType.Text;
                        string text6 = "";
                        // The LastBill = 'False' condition leaves bills that are already marked
                        // untouched, so a rerun does not change their DateModified or
                        // UserModified.
                        text6 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        sqlCommand4.CommandText = string.Format(text6, this.Name);
                        sqlCommand4.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now2));
                        sqlCommand4.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand4.Parameters.AddWithValue("@BillID", array[l]);
                        sqlConnection2.Open();
                        sqlCommand4.ExecuteNonQuery();
                    }
                    catch (SqlException ex5)
                    {
                        this.SqlExceptionError(ex5);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                    // The log entry is written for every surviving ID, whether or not the UPDATE
                    // changed a row.
                    this.InsertLogEntry(LogList.SqlTransactionType.Update, "Bill", array[l]);
                }
                l++;
            }
            return true;
        }
        /// <summary>
        /// Fetches the amount array for the bill from GetBillAmountArray and returns the element at
        /// index type, so type selects which amount is wanted. A type outside the array's bounds
        /// throws IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] billAmountArray = this.GetBillAmountArray(billID, type);
            return billAmountArray[(int)type];
        }
    }
}
