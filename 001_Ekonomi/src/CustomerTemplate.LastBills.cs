/*
 * Marks pending bills as last bills by setting the LastBill flag. Each method follows the same
 * five steps: count the candidate bills, read their IDs into a fixed-size array, blank out entries
 * tied to agreements that keep running, blank out entries that fail date rules, then update and
 * log every entry still set. Both methods share one connection from ConnectToDatabase and open and
 * close it around each query. An empty string in the ID array means the bill is excluded, so later
 * steps test entries with string.IsNullOrEmpty. GetBillAmount picks one amount from the array
 * returned by GetBillAmountArray.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerTemplate : Form
    {
        /// <summary>
        /// Sets the LastBill flag on the appropriate bills.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // [1] Get the number of bills to modify.
            bool a = true;
            SqlConnection sq = new SqlConnection();
            // The same connection is reused for every query in this method; each finally block
            // closes it so that the next Open call works.
            sq = ConnectToDatabase(databaseConnection2);
            int b = 0;
            string stt="";
           

            try
            {
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sq;
                sqlCommand3.CommandType = CommandType.Text;
                stt ="";
                // Candidates are unbilled active bills linked through AgreementPost to an active,
                // unterminated agreement that is canceled or not renewing and has KeepBilling off.
                stt = "SELECT COUNT (Bill.BillID) AS 'COUNT'" +
                    " FROM Bill, OrderAgreement, AgreementPost" +
                    " WHERE Bill.Active = 'True'" +
                    " AND Bill.Billed = 'False'" +
                    " AND Bill.BillID = AgreementPost.BillID" +
                    " AND AgreementPost.Active = 'True'" +
                    " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                    " AND OrderAgreement.Active = 'True'" +
                    " AND OrderAgreement.Terminated = 'False'" +
                    " AND ( OrderAgreement.Canceled = 'True'" +
                    " OR OrderAgreement.Renew = 'False' )" +
                    " AND OrderAgreement.KeepBilling = 'False'";
                // The SQL holds no placeholder, so string.Format leaves it as it is; a brace added
                // to the SQL text would be read as a format item.
                sqlCommand3.CommandText = string.Format(stt, this.Name);
                sq.Open();
                SqlDataReader sqlDataReader29 = sqlCommand3.ExecuteReader();
                if (sqlDataReader29.HasRows)
                {
                    sqlDataReader29.Read();
                    // COUNT returns one row even when nothing matches, so b becomes the candidate
                    // count, possibly zero.
                    b = Convert.ToInt32(sqlDataReader29["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sq.Close();
            }

            // With no candidates nothing is updated and the caller gets false, the same result as
            // a database error.
            if (b == 0)
            {
                return false;
            }

            // [2] Retrieve the billIDs of the newly uninvoiced bills.
            string[] array = new string[b];
            // Blank entries mean "excluded" to steps 3 to 5, so every slot starts blank before the
            // IDs are written.
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = "";
            }
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sq;
                sqlCommand2.CommandType = CommandType.Text;
                stt = "";
                stt =
                    "SELECT Bill.BillID" +
                    " FROM Bill, OrderAgreement, AgreementPost" +
                    " WHERE Bill.Active = 'True'" +
                    " AND Bill.Billed = 'False'" +
                    " AND Bill.BillID = AgreementPost.BillID" +
                    " AND AgreementPost.Active = 'True'" +
                    " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                    " AND OrderAgreement.Active = 'True'" +
                    " AND OrderAgreement.Terminated = 'False'" +
                    " AND ( OrderAgreement.Canceled = 'True'" +
                    " OR OrderAgreement.Renew = 'False' )" +
                    " AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand2.CommandText = string.Format(stt, this.Name);
                sq.Open();
                SqlDataReader sqlDataReader28 = sqlCommand2.ExecuteReader();
                // b is reused here as the write index into the array sized from the count in step
                // 1.
                b = 0;
                if (sqlDataReader28.HasRows)
                {
                    while (sqlDataReader28.Read())
                    {
                        array[b] = sqlDataReader28["BillID"].ToString();
                        b++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                SqlExceptionError(ex2);
                return false;
            }
            finally
            {
                sq.Close();
            }

            // [3] Remove all bills that belongs to a non canceled order.
            for (int j = 0; j < array.Length; j++)
            {
                try
                {
                    SqlCommand sqlCommand5 = new SqlCommand();
                    sqlCommand5.Connection = sq;
                    sqlCommand5.CommandType = CommandType.Text;
                    stt = "";
                    stt =
                    "SELECT OrderAgreement.OrderAgreementID" +
                        " FROM Bill, OrderAgreement, AgreementPost" +
                        " WHERE Bill.BillID = @BillID" +
                        " AND Bill.BillID = AgreementPost.BillID" +
                        " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                        " AND OrderAgreement.Active = 'True'" +
                        " AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True'" +
                        " AND OrderAgreement.Terminated = 'False'";

                    sqlCommand5.CommandText = string.Format(stt, this.Name);
                    sqlCommand5.Parameters.AddWithValue("@BillID", array[j]);
                    sq.Open();
                    SqlDataReader sqlDataReader31 = sqlCommand5.ExecuteReader();
                    
                    if (sqlDataReader31.HasRows)
                    {
                        while (sqlDataReader31.Read())
                        {
                            // The value is read but not kept; only the presence of a matching row
                            // decides the outcome.
                            sqlDataReader31["OrderAgreementID"].ToString();
                            // A single linked agreement that is active, renewing, not canceled and not
                            // terminated is enough to clear the entry. Only bills whose linked
                            // agreements are all canceled or not renewed go on to step 4.
                            array[j] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    SqlExceptionError(ex3);
                    return false;
                }
                finally
                {
                    sq.Close();
                }
            }

            // [4] Remove all bills that have not payed the specified numbers of months.
            DateTime dateTime = System.DateTime.Now;
            DateTime t = new DateTime();
            string text3 = "";
            DateTime t2;
            for (int k = 0; k < array.Length; k++)
            {
                // Entries blanked in step 3 are skipped, so only bills whose linked agreements all
                // stop renewing reach the date checks.
                if (!string.IsNullOrEmpty(array[k]))
                {
                    try
                    {
                        SqlCommand sqlCommand6 = new SqlCommand();
                        sqlCommand6.Connection = sq;
                        sqlCommand6.CommandType = CommandType.Text;
                        stt = "";
                        stt =
                            "SELECT CustomerID" +
                            " FROM Bill" +
                            " WHERE Bill.BillID = @BillID";
                        sqlCommand6.CommandText = string.Format(stt, this.Name);
                        sqlCommand6.Parameters.AddWithValue("@BillID", array[k]);
                        sq.Open();
                        SqlDataReader sqlDataReader32 = sqlCommand6.ExecuteReader();
                        if (sqlDataReader32.HasRows)
                        {
                            sqlDataReader32.Read();
                            text3 = sqlDataReader32["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill without a row ends the whole method with false, and step 5
                            // never runs, so no bill is flagged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    catch (SqlException ex4)
                    {
                        SqlExceptionError(ex4);
                        return false;
                    }
                    finally
                    {
                        sq.Close();
                    }

                    try
                    {
                        SqlCommand sqlCommand7 = new SqlCommand();
                        sqlCommand7.Connection = sq;
                        sqlCommand7.CommandType = CommandType.Text;
                        stt = "";
                        stt =
                            "SELECT StartDate,Length,BillDate,KeepBilling" +
                            " FROM OrderAgreement" +
                            " WHERE CustomerID = @CustomerID" +
                            " AND Active = 'True'" +
                            " AND Terminated = 'False'";
                        sqlCommand7.CommandText = string.Format(stt, this.Name);
                        // This query takes every active, unterminated agreement of the customer,
                        // not only the ones linked to this bill, so any one of them can drop the
                        // bill.
                        sqlCommand7.Parameters.AddWithValue("@CustomerID", text3);
                        sq.Open();
                        SqlDataReader sqlDataReader33 = sqlCommand7.ExecuteReader();
                        if (sqlDataReader33.HasRows)
                        {
                            while (sqlDataReader33.Read())
                            {
                                dateTime = Convert.ToDateTime(((IDataRecord)sqlDataReader33)["StartDate"].ToString());
                                // Length is read as a short, so a value outside the Int16 range
                                // throws OverflowException, which the SqlException handler does
                                // not catch.
                                t2 = dateTime.AddMonths((int)Convert.ToInt16(((IDataRecord)sqlDataReader33)["Length"].ToString()));
                                t = t2;
                                // The bill is dropped if any agreement's BillDate is before
                                // StartDate plus Length months, or if KeepBilling is true (a is
                                // always true). For example, StartDate 1 March and Length 12 give
                                // a term end of 1 March a year later. A BillDate of 1 February
                                // that year drops the bill, and a BillDate of 1 March keeps it
                                // unless KeepBilling is set.
                                if (Convert.ToDateTime(((IDataRecord)sqlDataReader33)["BillDate"].ToString()) < t2 || Convert.ToBoolean(((IDataRecord)sqlDataReader33)["KeepBilling"].ToString()) == a)
                                {
                                    array[k] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex5)
                    {
                        SqlExceptionError(ex5);
                        return false;
                    }
                    finally
                    {
                        sq.Close();
                    }
                }
            }

            // [5] Update all remaining bills.
            DateTime dateTime2 = dateTime = System.DateTime.Now;
            // The timestamp is taken once before the loop, so every bill updated in this run gets
            // the same DateModified.
            for (int l = 0; l < array.Length; l++)
            {
                if (!string.IsNullOrEmpty(array[l]))
                {
                    try
                    {
                        SqlCommand sqlCommand15 = new SqlCommand();
                        sqlCommand15.Connection = sq;
                        sqlCommand15.CommandType = CommandType.Text;
                        stt = "";
                        stt = "UPDATE Bill" +
                                 " SET LastBill = 'True',"
                                 + " DateModified = @DateModified,"
                                 + " UserModified = @UserModified"
                                 + " WHERE BillID = @BillID";
                        sqlCommand15.CommandText = string.Format(stt, this.Name);
                        sqlCommand15.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime2));
                        // A null user name is stored as an empty string.
                        sqlCommand15.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand15.Parameters.AddWithValue("@BillID", array[l]);
                        sq.Open();
                        int num4 = sqlCommand15.ExecuteNonQuery();
                    }
                    catch (SqlException ex6)
                    {
                        SqlExceptionError(ex6);
                        return false;
                    }
                    finally
                    {
                        sq.Close();
                    }

                    // The log entry is written only after the update has run without a
                    // SqlException, once for each bill that reaches step 5.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", array[l]);
                }
            }
            // True means the steps finished; it does not show whether any bill survived the
            // filters.
            return true;
        }



        /// <summary>
        /// Sets the LastBill flag on the appropriate bills.
        /// </summary>

        private bool NewUpdateLastBills()
        {
            // [1] Get the number of bills to modify.

            SqlConnection sq = new SqlConnection();
            sq = ConnectToDatabase(databaseConnection2);
            int b = 0;
            string stt = "";


            try
            {
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sq;
                sqlCommand3.CommandType = CommandType.Text;
                stt = "";
                // Candidates are chosen from Bill alone: active, not billed, not terminated and
                // with Collect false. No agreement join is involved.
                stt = "SELECT COUNT (Bill.BillID) AS 'COUNT'" +
                    " FROM Bill" +
                    " WHERE Bill.Active = 'True'" +
                    " AND Bill.Billed = 'False'" +
                    " AND Bill.Terminated = 'False'" +
                    " AND Bill.Collect = 'False'";
                sqlCommand3.CommandText = string.Format(stt, this.Name);
                sq.Open();
                SqlDataReader sqlDataReader29 = sqlCommand3.ExecuteReader();
                if (sqlDataReader29.HasRows)
                {
                    sqlDataReader29.Read();
                    b = Convert.ToInt32(sqlDataReader29["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sq.Close();
            }

            // As in OLD_UpdateLastBills, an empty candidate set returns false without touching the
            // database.
            if (b == 0)
            {
                return false;
            }

            // [2] Retrieve the billIDs of the newly uninvoiced bills.
            string[] array = new string[b];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = "";
            }
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sq;
                sqlCommand2.CommandType = CommandType.Text;
                stt = "";
                stt =
                    "SELECT Bill.BillID" +
                    " FROM Bill" +
                    " WHERE Bill.Active = 'True'" +
                    " AND Bill.Billed = 'False'" +
                    " AND Bill.Terminated = 'False'" +
                    " AND Bill.Collect = 'False'";
                sqlCommand2.CommandText = string.Format(stt, this.Name);
                sq.Open();
                SqlDataReader sqlDataReader28 = sqlCommand2.ExecuteReader();
                // b is reset to act as the write index for the IDs read below.
                b = 0;
                if (sqlDataReader28.HasRows)
                {
                    while (sqlDataReader28.Read())
                    {
                        array[b] = sqlDataReader28["BillID"].ToString();
                        b++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                SqlExceptionError(ex2);
                return false;
            }
            finally
            {
                sq.Close();
            }

            // [3] Remove all bills that belongs to a non canceled or renewed order.
            for (int j = 0; j < array.Length; j++)
            {
                try
                {
                    SqlCommand sqlCommand5 = new SqlCommand();
                    sqlCommand5.Connection = sq;
                    sqlCommand5.CommandType = CommandType.Text;
                    stt = "";
                    // Agreements are matched through the customer rather than through
                    // AgreementPost. Any active, unterminated, uncanceled agreement of the same
                    // customer blanks the entry, whatever its Renew value. A bill therefore moves
                    // on only when none of its customer's active, unterminated agreements is
                    // uncanceled.
                    stt =
                    "SELECT OrderAgreement.OrderAgreementID" +
                        " FROM Bill, OrderAgreement" +
                        " WHERE Bill.BillID = @BillID" +
                        " AND Bill.CustomerID = OrderAgreement.CustomerID" +
                        " AND OrderAgreement.Active = 'True'" +
                        " AND OrderAgreement.Canceled = 'False'" +
                        " AND OrderAgreement.Terminated = 'False'";

                    sqlCommand5.CommandText = string.Format(stt, this.Name);
                    sqlCommand5.Parameters.AddWithValue("@BillID", array[j]);
                    sq.Open();
                    SqlDataReader sqlDataReader31 = sqlCommand5.ExecuteReader();

                    if (sqlDataReader31.HasRows)
                    {
                        while (sqlDataReader31.Read())
                        {
                            // Only the existence of a row matters; the ID read here is discarded.
                            sqlDataReader31["OrderAgreementID"].ToString();
                            array[j] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    SqlExceptionError(ex3);
                    return false;
                }
                finally
                {
                    sq.Close();
                }
            }

            // [4] Remove all bills that have not payed the specified numbers of months (if canceled).
            DateTime now = DateTime.Now;
            DateTime dateTime2 = now = DateTime.Now;
            DateTime now2 = System.DateTime.Now;
            DateTime dateTime3;
            DateTime t;

            // Bills blanked in step 3 are skipped. The query below returns the customer's active,
            // unterminated agreements, so when step 3 kept a bill these rows are normally canceled
            // ones.
            for (int k = 0; k < array.Length; k++)
            {
                if (!string.IsNullOrEmpty(array[k]))
                {
                    try
                    {
                        SqlCommand sqlCommand7 = new SqlCommand();
                        sqlCommand7.Connection = sq;
                        sqlCommand7.CommandType = CommandType.Text;
                        stt = "";
                        // Only SqlException is handled here, so an empty or malformed date or
                        // number in these columns makes the Convert calls below throw out of the
                        // method.
                        stt =
                            "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate" +
                            " FROM Bill, OrderAgreement" +
                            " WHERE Bill.BillID = @BillID" +
                            " AND Bill.CustomerID = OrderAgreement.CustomerID" +
                            " AND OrderAgreement.Active = 'True'" +
                            " AND OrderAgreement.Terminated = 'False'";
                        sqlCommand7.CommandText = string.Format(stt, this.Name);
                        sqlCommand7.Parameters.AddWithValue("@BillID", array[k]);
                        sq.Open();
                        SqlDataReader sqlDataReader33 = sqlCommand7.ExecuteReader();
                        if (sqlDataReader33.HasRows)
                        {
                            // Reading stops as soon as the entry is blanked, so the customer's
                            // remaining agreements are neither read nor converted.
                            while (sqlDataReader33.Read() && array[k] != "")
                            {
                                now = Convert.ToDateTime(((IDataRecord)sqlDataReader33)["StartDate"].ToString());
                                dateTime3 = now.AddMonths((int)Convert.ToInt16(((IDataRecord)sqlDataReader33)["Length"].ToString()));
                                t = dateTime3;

                                // CancelDate plus CancelTime months gives the end of the notice
                                // period, which the second rule below compares with BillDate.
                                dateTime2 = Convert.ToDateTime(((IDataRecord)sqlDataReader33)["CancelDate"].ToString());
                                now2 = dateTime2.AddMonths((int)Convert.ToInt16(((IDataRecord)sqlDataReader33)["CancelTime"].ToString()));
                                DateTime t2 = now2;
                                // The first rule drops a bill dated before the term end, StartDate
                                // plus Length months. For example, StartDate 1 January and Length
                                // 6 give a term end of 1 July, so a bill dated 1 June is dropped.
                                if (Convert.ToDateTime(((IDataRecord)sqlDataReader33)["BillDate"].ToString()) < dateTime3)
                                {
                                    array[k] = "";
                                }
                                // The second rule drops the bill when the notice end (CancelDate
                                // plus CancelTime months) is later than the bill date. A bill
                                // survives only if BillDate is on or after the term end and the
                                // notice end is on or before it. For example, a term end of 1
                                // June, a CancelDate of 1 April and a CancelTime of 3 give a
                                // notice end of 1 July, so a bill dated 15 June is dropped.
                                if (Convert.ToDateTime(((IDataRecord)sqlDataReader33)["BillDate"].ToString()) >= dateTime3 && now2 > Convert.ToDateTime(((IDataRecord)sqlDataReader33)["BillDate"].ToString()))
                                {
                                    array[k] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex5)
                    {
                        SqlExceptionError(ex5);
                        return false;
                    }
                    finally
                    {
                        sq.Close();
                    }
                }
            }

            // [5] Update all remaining bills.
            DateTime dateTime4 = System.DateTime.Now;
            // A single timestamp serves every update in this run.
            for (int l = 0; l < array.Length; l++)
            {
                if (!string.IsNullOrEmpty(array[l]))
                {
                    try
                    {
                        SqlCommand sqlCommand15 = new SqlCommand();
                        sqlCommand15.Connection = sq;
                        sqlCommand15.CommandType = CommandType.Text;
                        stt = "";
                        stt = "UPDATE Bill" +
                                 " SET LastBill = 'True',"
                                 + " DateModified = @DateModified,"
                                 + " UserModified = @UserModified"
                                 + " WHERE BillID = @BillID AND LastBill = 'False'";
                        sqlCommand15.CommandText = string.Format(stt, this.Name);
                        sqlCommand15.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime4));
                        sqlCommand15.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand15.Parameters.AddWithValue("@BillID", array[l]);
                        sq.Open();
                        int num4 = sqlCommand15.ExecuteNonQuery();
                    }
                    catch (SqlException ex6)
                    {
                        SqlExceptionError(ex6);
                        return false;
                    }
                    finally
                    {
                        sq.Close();
                    }

                    // The log entry is written even when the UPDATE matched no row because the
                    // bill was already flagged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", array[l]);
                }
            }
            // True is returned once all steps finish, including when every candidate was filtered
            // out.
            return true;
        }

        private double GetBillAmount(string billID, short type)
        {
            // GetBillAmountArray returns several amounts for the bill, and type is used directly
            // as the index of the one returned.
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
