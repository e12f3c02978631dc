/*
 * Flags unbilled bills as the last bill of their customer by setting Bill.LastBill and stamping
 * who changed them and when. Each of the two flagging methods works in the same phases: it counts
 * the candidate bills, loads their IDs into an array, and blanks the entries that a later check
 * rules out. Whatever IDs are still non-empty at the end get the UPDATE and a log entry. The two
 * methods differ in how candidates are chosen and how agreements are tied to a bill: the first
 * goes through AgreementPost, the second matches on the customer. Every query opens and closes the
 * one shared connection on its own, and nothing runs inside a transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;
using BarcodeLib;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using System.Windows.Forms.VisualStyles;
using System.Management.Instrumentation;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Net.Mail;
using System.Dynamic;

namespace Ekonomi
{
    public partial class PrintCustomerLabels : Form
    {
        #region --Events--
        /// <summary>
        /// Older rule set. A candidate is an unbilled bill linked through AgreementPost to an
        /// agreement that is cancelled or not renewing, and that does not keep billing. The bill is
        /// then dropped if a renewing agreement is linked to it, or if any active agreement of its
        /// customer is still within its term or keeps billing. Returns false on zero candidates, on
        /// any SqlException and on a missing customer. Otherwise it returns true.
        /// </summary>
        bool OLD_UpdateLastBills()
        {
            // The same connection object is reused by every query below; each block opens it and
            // its finally closes it, so the next block can open it again.
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            int counter = 0;

            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection2;
                sqlCommand4.CommandType = System.Data.CommandType.Text;
                string sqlString4 = "";
                // The count uses exactly the same joins and filters as the ID query further down,
                // because its result sizes the array that the IDs are written into.
                sqlString4 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost " +
                             "WHERE Bill.Active = 'True' " +
                             "AND Bill.Billed = 'False' " +
                             "AND Bill.BillID = AgreementPost.BillID " +
                             "AND AgreementPost.Active = 'True' " +
                             "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                             "AND OrderAgreement.Active = 'True' " +
                             "AND OrderAgreement.Terminated = 'False' " +
                             "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                             "AND OrderAgreement.KeepBilling = 'False'";

                // The SQL text has no format placeholders, so string.Format returns it unchanged
                // and Name is not used.
                sqlCommand4.CommandText = string.Format(sqlString4, Name);
                sqlConnection2.Open();

                SqlDataReader sqlReader4 = sqlCommand4.ExecuteReader();

                // COUNT returns a single row even when nothing matches, so counter is then set to
                // 0 from that row.
                if (sqlReader4.HasRows)
                {
                    sqlReader4.Read();
                    counter = Convert.ToInt32(sqlReader4["COUNT"].ToString());
                }
            }
            catch (SqlException e1)
            {
                SqlExceptionError(e1);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // With no candidates the method stops here, before any UPDATE, and reports false.
            if (counter == 0)
            {
                return false;
            }

            // Blank entries mean "not a last bill". The filters below blank entries rather than
            // removing them, so indexes stay stable across the phases.
            string[] id = new string[counter];

            for (int i = 0; i < id.Length; i++)
            {
                id[i] = "";
            }

            try
            {
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection2;
                sqlCommand3.CommandType = System.Data.CommandType.Text;
                string sqlString3 = "";

                sqlString3 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost " +
                             "WHERE Bill.Active = 'True' " +
                             "AND Bill.Billed = 'False' " +
                             "AND Bill.BillID = AgreementPost.BillID " +
                             "AND AgreementPost.Active = 'True' " +
                             "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                             "AND OrderAgreement.Active = 'True' " +
                             "AND OrderAgreement.Terminated = 'False' " +
                             "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                             "AND OrderAgreement.KeepBilling = 'False'";

                sqlCommand3.CommandText = string.Format(sqlString3, Name);
                sqlConnection2.Open();

                SqlDataReader sqlReader3 = sqlCommand3.ExecuteReader();

                // counter is reused here as the write position into id, starting again at slot 0.
                counter = 0;

                if (sqlReader3.HasRows)
                {
                    while (sqlReader3.Read())
                    {
                        id[counter] = sqlReader3["BillID"].ToString();
                        counter++;
                    }
                }
            }
            catch (SqlException e1)
            {
                SqlExceptionError(e1);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // First filter, run for every slot. A single matching agreement row is enough to blank
            // the entry.
            for (int i = 0; i < id.Length; i++)
            {
                try
                {
                    SqlCommand sqlCommand5 = new SqlCommand();
                    sqlCommand5.Connection = sqlConnection2;
                    sqlCommand5.CommandType = System.Data.CommandType.Text;
                    string sqlString5 = "";
                    // Matches agreements that are active, not cancelled, renewing and not
                    // terminated, reached through AgreementPost. Unlike the candidate query,
                    // AgreementPost.Active is not tested here.
                    sqlString5 = "SELECT OrderAgreement.OrderAgreementID " +
                                 "FROM Bill, OrderAgreement, AgreementPost " +
                                 "WHERE Bill.BillID = @billID " +
                                 "AND Bill.BillID = AgreementPost.BillID " +
                                 "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                                 "AND OrderAgreement.Active = 'True' " +
                                 "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                                 "AND OrderAgreement.Terminated = 'False'";

                    sqlCommand5.CommandText = string.Format(sqlString5, Name);
                    sqlCommand5.Parameters.AddWithValue("@billID", id[i]);
                    sqlConnection2.Open();

                    SqlDataReader sqlReader5 = sqlCommand5.ExecuteReader();

                    string orderAgreement = "";

                    if (sqlReader5.HasRows)
                    {
                        while(sqlReader5.Read())
                        {
                            // Any active, renewing, uncancelled agreement linked to the bill through
                            // AgreementPost drops the bill from the candidates.
                            orderAgreement = sqlReader5["OrderAgreementID"].ToString();
                            id[i] = "";
                        }
                    }
                }
                catch (SqlException e1)
                {
                    SqlExceptionError(e1);
                    return false;
                }
                finally
                {
                    sqlConnection2.Close();
                }
            }

            // Despite their names, today is later set to an agreement's StartDate, and oneMonthTag
            // to the end of that agreement's term.
            DateTime today = DateTime.Now;
            DateTime oneMonthTag = DateTime.Now;
            string customerID = "";

            // Second filter, run only on the IDs that survived the first one. It needs the bill's
            // customer before it can read the customer's agreements.
            for (int i = 0; i < id.Length; i++)
            {
                if (!string.IsNullOrEmpty(id[i]))
                {
                    try
                    {
                        SqlCommand sqlCommand7 = new SqlCommand();
                        sqlCommand7.Connection = sqlConnection2;
                        sqlCommand7.CommandType = System.Data.CommandType.Text;
                        string sqlString7 = "";
                        sqlString7 = "SELECT CustomerID " +
                                     "FROM Bill " +
                                     "WHERE Bill.BillID = @billID";

                        sqlCommand7.CommandText = string.Format(sqlString7, Name);
                        sqlCommand7.Parameters.AddWithValue("@billID", id[i]);
                        sqlConnection2.Open();

                        SqlDataReader sqlReader7 = sqlCommand7.ExecuteReader();

                        if (sqlReader7.HasRows)
                        {
                            sqlReader7.Read();
                            customerID = sqlReader7["CustomerID"].ToString();
                        }
                        else
                        {
                            // Until this point only SELECTs have run, so aborting here leaves
                            // every bill unchanged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException e1)
                    {
                        SqlExceptionError(e1);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }

                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection2;
                        sqlCommand1.CommandType = System.Data.CommandType.Text;
                        string sqlString1 = "";
                        // This reads all active, non-terminated agreements of the customer, not
                        // only the ones linked to this bill through AgreementPost.
                        sqlString1 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @customerID AND Active = 'True' AND Terminated = 'False'";

                        sqlCommand1.CommandText = string.Format(sqlString1, Name);
                        sqlCommand1.Parameters.AddWithValue("@customerID", customerID);
                        sqlConnection2.Open();

                        SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();

                        if (sqlReader1.HasRows)
                        {
                            while (sqlReader1.Read())
                            {
                                // The loop does not stop after a match. Later rows can only blank
                                // the entry again, never restore it.
                                today = Convert.ToDateTime(sqlReader1["StartDate"].ToString());
                                oneMonthTag = today.AddMonths(Convert.ToInt16(sqlReader1["Length"].ToString()));

                                // Example: a StartDate in month 3 with Length 6 gives an end in
                                // month 9. A BillDate in month 8 is before the end, so the bill is
                                // dropped. A BillDate in month 10 keeps it, unless KeepBilling is
                                // true on that row.
                                if (Convert.ToDateTime(sqlReader1["BillDate"].ToString()) < oneMonthTag || Convert.ToBoolean(sqlReader1["KeepBilling"].ToString()) == true)
                                {
                                    id[i] = "";
                                }
                            }
                        }

                    }
                    catch (SqlException e1)
                    {
                        SqlExceptionError(e1);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                }
            }

            // Taken once before the loop, so every bill flagged in this run gets the same
            // DateModified.
            DateTime updateTime = DateTime.Now;

            for (int i = 0; i < id.Length; i++)
            {
                if (!string.IsNullOrEmpty(id[i]))
                {
                    try
                    {
                        SqlCommand sqlCommand10 = new SqlCommand();
                        sqlCommand10.Connection = sqlConnection2;
                        sqlCommand10.CommandType = System.Data.CommandType.Text;
                        string sqlString10 = "";

                        // The timestamp is written into the SQL text through ConvertToSqlDateTime,
                        // while the user and the bill ID go in as parameters.
                        sqlString10 = "UPDATE " +
                                     "Bill SET LastBill = 'True'," +
                                     "DateModified = '" + ConvertToSqlDateTime(updateTime) + "'," +
                                     "UserModified = @userModified" +
                                     " WHERE BillID = @billID";
                        sqlCommand10.CommandText = string.Format(sqlString10, Name);
                        // A null user name is sent as DBNull, so UserModified is stored as NULL.
                        sqlCommand10.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand10.Parameters.AddWithValue("@billID", id[i]);
                        sqlConnection2.Open();

                        int billNumber = sqlCommand10.ExecuteNonQuery();
                    }
                    catch (SqlException e1)
                    {
                        SqlExceptionError(e1);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }

                    // The log entry is written after each successful UPDATE. A later SqlException
                    // returns false, but the bills already flagged stay flagged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", id[i]);
                }
            }

            // True means the run finished. It does not mean any bill was flagged: every entry may
            // have been blanked.
            return true;
        }

        /// <summary>
        /// Newer rule set. Candidates are unbilled bills that are active, not terminated and not
        /// set to Collect. A bill is dropped if its customer still has an active, uncancelled,
        /// non-terminated agreement. It is also dropped if its BillDate falls before the end of an
        /// agreement's term, or within the cancellation period that follows the agreement's
        /// CancelDate. Return values follow the same pattern as the older method, except that there
        /// is no missing-customer case.
        /// </summary>
        bool NewUpdateLastBills()
        {
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            int counter = 0;

            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection2;
                sqlCommand4.CommandType = System.Data.CommandType.Text;
                string sqlString4 = "";

                // As in the older method, this count must use the same filters as the ID query,
                // since it sizes the array.
                sqlString4 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill " +
                             "WHERE Bill.Active = 'True' " +
                             "AND Bill.Billed = 'False' " +
                             "AND Bill.Terminated = 'False' " +
                             "AND Bill.Collect = 'False'";

                sqlCommand4.CommandText = string.Format(sqlString4, Name);
                sqlConnection2.Open();

                SqlDataReader sqlReader4 = sqlCommand4.ExecuteReader();

                if (sqlReader4.HasRows)
                {
                    sqlReader4.Read();
                    counter = Convert.ToInt32(sqlReader4["COUNT"].ToString());
                }
            }
            catch (SqlException e1)
            {
                SqlExceptionError(e1);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }

            if (counter == 0)
            {
                return false;
            }

            var id = new string[counter];

            for (int i = 0; i < id.Length; i++)
            {
                id[i] = "";
            }

            try
            {
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection2;
                sqlCommand3.CommandType = System.Data.CommandType.Text;
                string sqlString3 = "";

                sqlString3 = "SELECT Bill.BillID FROM Bill " +
                             "WHERE Bill.Active = 'True' " +
                             "AND Bill.Billed = 'False' " +
                             "AND Bill.Terminated = 'False' " +
                             "AND Bill.Collect = 'False'";

                sqlCommand3.CommandText = string.Format(sqlString3, Name);
                sqlConnection2.Open();

                SqlDataReader sqlReader3 = sqlCommand3.ExecuteReader();

                counter = 0;

                if (sqlReader3.HasRows)
                {
                    while (sqlReader3.Read())
                    {
                        id[counter] = sqlReader3["BillID"].ToString();
                        counter++;
                    }
                }
            }
            catch (SqlException e1)
            {
                SqlExceptionError(e1);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }

            for (int i = 0; i < id.Length; i++)
            {
                try
                {
                    SqlCommand sqlCommand5 = new SqlCommand();
                    sqlCommand5.Connection = sqlConnection2;
                    sqlCommand5.CommandType = System.Data.CommandType.Text;
                    string sqlString5 = "";

                    // Agreements are tied to the bill through the customer. Any active,
                    // uncancelled, non-terminated agreement drops the bill, whether or not it
                    // renews.
                    sqlString5 = "SELECT OrderAgreement.OrderAgreementID " +
                                 "FROM Bill, OrderAgreement " +
                                 "WHERE Bill.BillID = @billID " +
                                 "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                                 "AND OrderAgreement.Active = 'True' " +
                                 "AND OrderAgreement.Canceled = 'False' " +
                                 "AND OrderAgreement.Terminated = 'False'"; 

                    sqlCommand5.CommandText = string.Format(sqlString5, Name);
                    sqlCommand5.Parameters.AddWithValue("@billID", id[i]);
                    sqlConnection2.Open();

                    SqlDataReader sqlReader5 = sqlCommand5.ExecuteReader();

                    string orderAgreement = "";

                    if (sqlReader5.HasRows)
                    {
                        while (sqlReader5.Read())
                        {
                            orderAgreement = sqlReader5["OrderAgreementID"].ToString();
                            id[i] = "";
                        }
                    }
                }
                catch (SqlException e1)
                {
                    SqlExceptionError(e1);
                    return false;
                }
                finally
                {
                    sqlConnection2.Close();
                }
            }

            DateTime today = DateTime.Now;
            DateTime oneMonthTag = DateTime.Now;
            // Holds CancelDate plus CancelTime months for the current agreement row.
            DateTime oneMonthTagCancel = DateTime.Now;

            for (int i = 0; i < id.Length; i++)
            {
                if (!string.IsNullOrEmpty(id[i]))
                {
                    try
                    {
                        SqlCommand sqlCommand7 = new SqlCommand();
                        sqlCommand7.Connection = sqlConnection2;
                        sqlCommand7.CommandType = System.Data.CommandType.Text;
                        string sqlString7 = "";
                        // After the first filter, a customer still on the list has no active,
                        // non-terminated agreement that is uncancelled. So the rows read here are
                        // its cancelled agreements. A customer with no such rows keeps its bill.
                        sqlString7 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
                                     "FROM Bill, OrderAgreement " +
                                     "WHERE Bill.BillID = @billID " +
                                     "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                                     "AND OrderAgreement.Active = 'True' " +
                                     "AND OrderAgreement.Terminated = 'False'"; 

                        sqlCommand7.CommandText = string.Format(sqlString7, Name);
                        sqlCommand7.Parameters.AddWithValue("@billID", id[i]);
                        sqlConnection2.Open();

                        SqlDataReader sqlReader7 = sqlCommand7.ExecuteReader();

                        if (sqlReader7.HasRows)
                        {
                            // Read() runs before the blank check. Once an agreement row drops the
                            // bill, the loop ends after at most one more read and no further rows
                            // are examined.
                            while (sqlReader7.Read() && id[i] != "")
                            {
                                today = Convert.ToDateTime(sqlReader7["StartDate"].ToString());
                                oneMonthTag = today.AddMonths(Convert.ToInt16(sqlReader7["Length"].ToString()));
                                // A NULL CancelDate or CancelTime reads as an empty string.
                                // Convert cannot parse that and throws a FormatException, which
                                // the SqlException handler below does not catch.
                                oneMonthTagCancel = Convert.ToDateTime(sqlReader7["CancelDate"].ToString()).AddMonths(Convert.ToInt16(sqlReader7["CancelTime"].ToString()));

                                // A BillDate before StartDate plus Length months is inside the
                                // agreement's term, so that bill is not the last one.
                                if (Convert.ToDateTime(sqlReader7["BillDate"].ToString()) < oneMonthTag)
                                {
                                    id[i] = "";
                                }
                                // Example: StartDate 2020-01-01 and Length 12 give an end of
                                // 2021-01-01; CancelDate 2020-10-01 plus CancelTime 6 gives
                                // 2021-04-01, which is later than the end, so a bill dated before
                                // 2021-04-01 is excluded even when BillDate is past the end.
                                if (Convert.ToDateTime(sqlReader7["BillDate"].ToString()) >= oneMonthTag && oneMonthTagCancel > Convert.ToDateTime(sqlReader7["BillDate"].ToString()))
                                {
                                    id[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException e1)
                    {
                        SqlExceptionError(e1);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                }
            }

            DateTime updateTime = DateTime.Now;

            for (int i = 0; i < id.Length; i++)
            {
                if (!string.IsNullOrEmpty(id[i]))
                {
                    try
                    {
                        SqlCommand sqlCommand10 = new SqlCommand();
                        sqlCommand10.Connection = sqlConnection2;
                        sqlCommand10.CommandType = System.Data.CommandType.Text;
                        string sqlString10 = "";

                        // The LastBill = 'False' condition means a bill already flagged is matched
                        // by no row, so its DateModified and UserModified are left as they were.
                        sqlString10 = "UPDATE " +
                                     "Bill SET LastBill = 'True'," +
                                     "DateModified = '" + ConvertToSqlDateTime(updateTime) + "'," +
                                     "UserModified = @userModified" +
                                     " WHERE BillID = @billID AND LastBill = 'False'";
                        sqlCommand10.CommandText = string.Format(sqlString10, Name);
                        sqlCommand10.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand10.Parameters.AddWithValue("@billID", id[i]);
                        sqlConnection2.Open();

                        int billNumber = sqlCommand10.ExecuteNonQuery();
                    }
                    catch (SqlException e1)
                    {
                        SqlExceptionError(e1);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }

                    // The log entry is inserted even when the UPDATE matched no row, because the
                    // affected-row count in billNumber is not checked.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", id[i]);
                }
            }

            // The result is also true when every candidate was filtered out or already flagged.
            return true;
        }
        #endregion

        /// <summary>
        /// Fetches the full array from GetBillAmountArray and returns the element at position type;
        /// for example, type 2 returns element [2]. So type must be a valid index into the returned
        /// array, and each call rebuilds the whole array for one value.
        /// </summary>
        double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
