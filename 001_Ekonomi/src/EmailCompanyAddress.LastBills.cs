/*
 * Holds database routines of the EmailCompanyAddress form that read a column maximum, flag bills
 * as the last bill of an ended agreement, and read a bill amount. Each routine gets a connection
 * from ConnectToDatabase(databaseConnection2) and reuses that one object, opening it before each
 * command and closing it in a finally block afterwards. NewUpdateLastBills and OLD_UpdateLastBills
 * run the same pipeline: count candidate bills, size an array from the count, fill it with bill
 * IDs, clear the slot of any bill an agreement still keeps open, then update and log each
 * remaining ID. SQL errors go to SqlExceptionError and become a failure return.
 */
using BarcodeLib;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Management;
using ZXing;
using ZXing.Common;
using System.Data;

namespace Ekonomi
{
    public partial class EmailCompanyAddress : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the largest value of column in table as a string, limited to rows with Active =
        /// 'True' when searchOnlyActive is set. If no rows match, MAX yields NULL, whose DBNull
        /// text is empty and is turned into "0". On a SqlException the method returns "" instead,
        /// so the two cases give different strings.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool useTrue = true;


            // Stays empty when searchOnlyActive is false, so the query covers the whole table.
            string sWhere = "";

            if (searchOnlyActive == useTrue)
                sWhere = " WHERE Active = 'True'";

            SqlConnection SQLconn = new SqlConnection();
            SQLconn = ConnectToDatabase(databaseConnection2);

            string retString = "";


            try
            {
                SqlCommand SQLcmd = new SqlCommand();
                SQLcmd.Connection = SQLconn;
                SQLcmd.CommandType = CommandType.Text;

                string SQLquery = "";

                // table and column are placed into the SQL text as given, so they must be names
                // the server accepts; for table Bill, column BillID and only active rows the text
                // becomes SELECT  MAX (BillID) as MaxValue FROM Bill WHERE Active = 'True'.
                SQLquery = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + sWhere;

                SQLcmd.CommandText = string.Format(SQLquery, this.Name);

                SQLconn.Open();

                SqlDataReader dr;

                dr = SQLcmd.ExecuteReader();

                // An aggregate without GROUP BY returns one row even when nothing matches, so this
                // branch is the usual path.
                if (dr.HasRows)
                {
                    dr.Read();
                    retString = dr["MaxValue"].ToString();
                }
                else
                {
                    retString = "";
                }
            }
            catch (SqlException SQLexc)
            {
                // Returns "" rather than "0" after reporting; the finally block still closes the
                // connection.
                SqlExceptionError(SQLexc);
                return "";
            }
            finally
            {
                SQLconn.Close();
            }

            // Covers a NULL maximum, which arrives here as an empty string.
            if (string.IsNullOrEmpty(retString))
                retString = "0";

            return retString;
        }
        /// <summary>
        /// Always returns true without querying or updating anything.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
        /// <summary>
        /// Flags as LastBill each unbilled active bill whose agreement is canceled or not renewing
        /// and that no other agreement keeps open. Returns false when there is no candidate or any
        /// SQL step fails, and true otherwise, even if every candidate was cleared and nothing was
        /// updated. A failure partway through the update loop leaves earlier bills flagged and
        /// logged.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            bool useTrue = true;

            SqlConnection SQLconn = new SqlConnection();
            SQLconn = ConnectToDatabase(databaseConnection2);
            // n first holds the candidate count, then serves as the write index while IDs are
            // read.
            int n = 0;

            try
            {
                SqlCommand SQLcmd = new SqlCommand();
                SQLcmd.Connection = SQLconn;
                SQLcmd.CommandType = CommandType.Text;

                string SQLquery = "";

                // The join runs through AgreementPost, so COUNT counts bill and agreement pairs; a
                // bill with two matching AgreementPost rows is counted twice and later appears
                // twice in the array.
                SQLquery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                SQLcmd.CommandText = string.Format(SQLquery, this.Name);

                SQLconn.Open();

                SqlDataReader dr;

                dr = SQLcmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    n = Convert.ToInt32(dr["COUNT"].ToString());
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SQLconn.Close();
            }

            // No candidates means nothing to flag, and that is reported as false rather than as
            // success.
            if (n == 0)
                return false;

            // The array is sized by the count query and filled by a second query with the same
            // conditions, so both must return the same number of rows.
            string[] s_BillIDs = new string[n];

            // Every slot starts as "", the same marker later used to drop a bill, so an unfilled
            // slot is skipped by the later loops.
            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                s_BillIDs[i] = "";
            }

            try
            {
                SqlCommand SQLcmd = new SqlCommand();
                SQLcmd.Connection = SQLconn;
                SQLcmd.CommandType = CommandType.Text;

                string SQLquery = "";

                SQLquery = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                SQLcmd.CommandText = string.Format(SQLquery, this.Name);

                SQLconn.Open();

                SqlDataReader dr;

                dr = SQLcmd.ExecuteReader();
                // Resets n so it indexes the next slot to fill.
                n = 0;
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        s_BillIDs[n] = dr["BillID"].ToString();
                        n++;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SQLconn.Close();
            }

            // Any linked agreement that is active, renewing, not canceled and not terminated keeps the bill
            // open, so its slot is cleared.
            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                // Runs one query per slot, duplicates included.
                try
                {
                    SqlCommand SQLcmd = new SqlCommand();
                    SQLcmd.Connection = SQLconn;
                    SQLcmd.CommandType = CommandType.Text;

                    string SQLquery = "";

                    SQLquery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    SQLcmd.CommandText = string.Format(SQLquery, this.Name);
                    SQLcmd.Parameters.AddWithValue("@BillID", s_BillIDs[i]);

                    SQLconn.Open();

                    SqlDataReader dr;

                    dr = SQLcmd.ExecuteReader();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // A single row is enough to drop the bill; the agreement ID read here
                            // is not used.
                            string tOrderAgreementID = dr["OrderAgreementID"].ToString();
                            s_BillIDs[i] = "";
                        }
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return false;
                }
                finally
                {
                    SQLconn.Close();
                }
            }

            // Starting values only; both are overwritten for each agreement row read below.
            DateTime timeFrom = DateTime.Now;
            DateTime timeTo = DateTime.Now;

            string s_CustomerID;

            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(s_BillIDs[i]))
                {
                    s_CustomerID = "";

                    try
                    {
                        SqlCommand SQLcmd = new SqlCommand();
                        SQLcmd.Connection = SQLconn;
                        SQLcmd.CommandType = CommandType.Text;

                        string SQLquery = "";

                        SQLquery = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        SQLcmd.CommandText = string.Format(SQLquery, this.Name);
                        SQLcmd.Parameters.AddWithValue("@BillID", s_BillIDs[i]);

                        SQLconn.Open();

                        SqlDataReader dr;

                        dr = SQLcmd.ExecuteReader();

                        if (dr.HasRows)
                        {
                            dr.Read();
                            s_CustomerID = dr["CustomerID"].ToString();
                        }
                        else
                        {
                            // A missing bill row stops the run with false before any bill has been
                            // flagged, since flagging only happens in the last loop.
                            System.Windows.Forms.MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SQLconn.Close();
                    }

                    try
                    {
                        SqlCommand SQLcmd = new SqlCommand();
                        SQLcmd.Connection = SQLconn;
                        SQLcmd.CommandType = CommandType.Text;

                        string SQLquery = "";

                        // Reads every active, non-terminated agreement of the customer, not only
                        // the ones posted to this bill, so another agreement of the same customer
                        // can keep the bill open.
                        SQLquery = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                        SQLcmd.CommandText = string.Format(SQLquery, this.Name);
                        SQLcmd.Parameters.AddWithValue("@CustomerID", s_CustomerID);

                        SQLconn.Open();

                        SqlDataReader dr;

                        dr = SQLcmd.ExecuteReader();

                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                timeFrom = Convert.ToDateTime(dr["StartDate"].ToString());
                                // The term ends Length months after StartDate; StartDate
                                // 2020-03-31 with Length 11 gives 2021-02-28, as AddMonths clamps
                                // to the last day of the month. Length must fit in a short.
                                timeTo = timeFrom.AddMonths((Convert.ToInt16(dr["Length"].ToString())));
                                DateTime timeSpan = timeTo;

                                // A bill dated before the term end of an agreement with
                                // KeepBilling set is dropped. Values are read as text and
                                // converted, so a NULL date or flag raises a format error that the
                                // SqlException handler does not catch.
                                if (Convert.ToDateTime(dr["BillDate"].ToString()) < timeTo && Convert.ToBoolean(dr["KeepBilling"].ToString()) == (useTrue))
                                {
                                    s_BillIDs[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SQLconn.Close();
                    }
                }
            }



            // One timestamp serves the whole run, so every bill flagged here gets the same
            // DateModified.
            DateTime timeNow = DateTime.Now;

            int noOfRows;

            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(s_BillIDs[i]))
                {
                    try
                    {
                        SqlCommand SQLcmd = new SqlCommand();
                        SQLcmd.Connection = SQLconn;
                        SQLcmd.CommandType = CommandType.Text;

                        string SQLquery = "";

                        // This update does not test LastBill, so an already flagged bill is
                        // written and logged again.
                        SQLquery = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";

                        SQLcmd.CommandText = string.Format(SQLquery, this.Name);
                        SQLcmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                        // A null user name is stored as DBNull.
                        SQLcmd.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        SQLcmd.Parameters.AddWithValue("@BillID", s_BillIDs[i]);

                        SQLconn.Open();

                        // noOfRows is not checked; the log entry below is written whatever the
                        // update affected.
                        noOfRows = SQLcmd.ExecuteNonQuery();

                    }
                    catch (SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SQLconn.Close();
                    }

                    // Written after the connection is closed, once per array slot, so a bill ID
                    // that appears twice gets two log entries.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", s_BillIDs[i]);
                }
            }
            return true;
        }
        /// <summary>
        /// Flags as LastBill each active, unbilled, non-terminated bill not under collection that
        /// no agreement of its customer holds open. Returns false when there is no candidate or a
        /// SQL step fails, true otherwise; bills flagged before a failure stay flagged.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection SQLconn = new SqlConnection();
            SQLconn = ConnectToDatabase(databaseConnection2);

            int n = 0;

            try
            {
                SqlCommand SQLcmd = new SqlCommand();
                SQLcmd.Connection = SQLconn;
                SQLcmd.CommandType = CommandType.Text;

                string SQLquery = "";

                // Candidates come from Bill alone, with no join, so each matching bill row is
                // counted once.
                SQLquery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                SQLcmd.CommandText = string.Format(SQLquery, this.Name);

                SQLconn.Open();

                SqlDataReader dr;

                dr = SQLcmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    n = Convert.ToInt32(dr["COUNT"].ToString());
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SQLconn.Close();
            }

            if (n == 0)
                return false;

            // Sized by the count and filled by a second query with the same WHERE clause, so both
            // must return the same number of rows.
            string[] s_BillIDs = new string[n];

            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                s_BillIDs[i] = "";
            }

            try
            {
                SqlCommand SQLcmd = new SqlCommand();
                SQLcmd.Connection = SQLconn;
                SQLcmd.CommandType = CommandType.Text;

                string SQLquery = "";

                SQLquery = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                SQLcmd.CommandText = string.Format(SQLquery, this.Name);

                SQLconn.Open();

                SqlDataReader dr;

                dr = SQLcmd.ExecuteReader();
                n = 0;
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        s_BillIDs[n] = dr["BillID"].ToString();
                        n++;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return false;
            }
            finally
            {
                SQLconn.Close();
            }

            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                try
                {
                    SqlCommand SQLcmd = new SqlCommand();
                    SQLcmd.Connection = SQLconn;
                    SQLcmd.CommandType = CommandType.Text;

                    string SQLquery = "";

                    // Any active, non-canceled, non-terminated agreement of the bill's customer
                    // keeps the bill open; the match is by CustomerID, and Renew is not checked.
                    SQLquery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    SQLcmd.CommandText = string.Format(SQLquery, this.Name);
                    SQLcmd.Parameters.AddWithValue("@BillID", s_BillIDs[i]);

                    SQLconn.Open();

                    SqlDataReader dr;

                    dr = SQLcmd.ExecuteReader();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            string tOrderAgreementID = dr["OrderAgreementID"].ToString();
                            // One row is enough to clear the slot; the agreement ID read above is
                            // not used.
                            s_BillIDs[i] = "";
                        }
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return false;
                }
                finally
                {
                    SQLconn.Close();
                }
            }


            DateTime timeFrom = DateTime.Now;
            DateTime timeTo = DateTime.Now;

            string s_CustomerID;

            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                // Slots still set here belong to customers whose active, non-terminated
                // agreements, if any, are all canceled, because a non-canceled one would already
                // have cleared the slot.
                if (!string.IsNullOrEmpty(s_BillIDs[i]))
                {
                    try
                    {
                        SqlCommand SQLcmd = new SqlCommand();
                        SQLcmd.Connection = SQLconn;
                        SQLcmd.CommandType = CommandType.Text;

                        string SQLquery = "";

                        // A customer with no active, non-terminated agreement returns no rows,
                        // which leaves the bill to be flagged.
                        SQLquery = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        SQLcmd.CommandText = string.Format(SQLquery, this.Name);
                        SQLcmd.Parameters.AddWithValue("@BillID", s_BillIDs[i]);

                        SQLconn.Open();

                        SqlDataReader dr;

                        dr = SQLcmd.ExecuteReader();

                        if (dr.HasRows)
                        {
                            // Stops at the first agreement that clears the slot, so later rows are
                            // not converted.
                            while (dr.Read() && s_BillIDs[i] != "")
                            {
                                timeFrom = Convert.ToDateTime(dr["StartDate"].ToString());
                                timeTo = timeFrom.AddMonths((Convert.ToInt16(dr["Length"].ToString())));
                                DateTime timeSpan = timeTo;

                                DateTime cancelDateTime = Convert.ToDateTime(dr["CancelDate"].ToString());
                                // The notice period ends CancelTime months after CancelDate;
                                // CancelDate 2021-01-01 with CancelTime 1 gives 2021-02-01. A NULL
                                // CancelDate or CancelTime fails conversion with an exception the
                                // SqlException handler does not catch.
                                DateTime cancelEndTime = cancelDateTime.AddMonths((Convert.ToInt16(dr["CancelTime"].ToString())));
                                DateTime cancelEndTimeSpan = cancelEndTime;

                                // A bill dated inside the agreement term stays open.
                                if (Convert.ToDateTime(dr["BillDate"].ToString()) < timeTo)
                                {
                                    s_BillIDs[i] = "";
                                }

                                // Past the term, the bill stays open while the notice period
                                // reaches beyond its bill date. With a term from 2020-01-15 for 12
                                // months, ending 2021-01-15, and a notice end of 2021-02-01, a bill
                                // dated 2021-01-20 stays open. A bill dated 2021-02-01 or later
                                // can be flagged.
                                if (Convert.ToDateTime(dr["BillDate"].ToString()) >= timeTo && cancelEndTime > Convert.ToDateTime(dr["BillDate"].ToString()))
                                {
                                    s_BillIDs[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SQLconn.Close();
                    }
                }
            }

            DateTime timeNow = DateTime.Now;

            int noOfRows;

            for (int i = 0; i < s_BillIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(s_BillIDs[i]))
                {
                    try
                    {
                        SqlCommand SQLcmd = new SqlCommand();
                        SQLcmd.Connection = SQLconn;
                        SQLcmd.CommandType = CommandType.Text;

                        string SQLquery = "";

                        // The LastBill = 'False' condition leaves already flagged bills unchanged
                        // on a rerun, though the log entry below is still written for them.
                        SQLquery = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                        SQLcmd.CommandText = string.Format(SQLquery, this.Name);
                        SQLcmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                        SQLcmd.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        SQLcmd.Parameters.AddWithValue("@BillID", s_BillIDs[i]);

                        SQLconn.Open();

                        noOfRows = SQLcmd.ExecuteNonQuery();

                    }
                    catch (SqlException SQLexc)
                    {
                        SqlExceptionError(SQLexc);
                        return false;
                    }
                    finally
                    {
                        SQLconn.Close();
                    }

                    // Written once per remaining slot, after the connection is closed, whether or
                    // not the update changed a row.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", s_BillIDs[i]);
                }
            }
            return true;
        }
        /// <summary>
        /// Calls GetBillAmountArray with the same arguments and returns its element at index type,
        /// so type must be a valid index into that array.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
