/*
 * Flags open bills as last bills through a chain of SQL queries on one shared connection, which
 * each step opens and its finally block closes again. Both update routines count the candidate
 * bills, fill a string array of that size with their BillIDs, then blank the slot of each bill
 * that an agreement still keeps open, so an empty slot means the bill is left alone. Only bills
 * whose slots survive every check get LastBill set and a log entry written. A SqlException goes to
 * SqlExceptionError and ends the run with false, as does finding no candidates; true is returned
 * once the update pass finishes. A small helper picks one amount out of the array
 * GetBillAmountArray returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Media;
using System.Management;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Drawing.Printing;
using System.Web;
using Microsoft.Win32;
using System.Data;
using System.Management.Instrumentation;
using System.Net.Mail;


using BarcodeLib;
using ZXing;

namespace Ekonomi
{
    public partial class DatabaseRowInfo:Form
    {
        // Marks unbilled bills whose order agreements have run out as last bills
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OLD_UpdateLastBills()
        {
            SqlConnection sqlConnection3 = new SqlConnection();

            // Every query below reuses this one connection; each try block opens it and its
            // finally closes it, so the next step can open it again without hitting an
            // already-open connection.
            SqlConnection sqlConnection4 = ConnectToDatabase(databaseConnection2);

            int num2;

            int m;

            int n;
            int n2;

            string[] array;

            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();

                sqlCommand4.Connection = sqlConnection4;

                sqlCommand4.CommandType = CommandType.Text;

                string str15 = "";

                // A candidate has at least one active agreement post on an agreement that is
                // active, not terminated, not set to keep billing, and either cancelled or not
                // renewing.
                str15 += "SELECT COUNT (Bill.BillID) AS 'COUNT' ";

                str15 += "FROM Bill, OrderAgreement, AgreementPost ";

                str15 += "WHERE Bill.Active = 'True' ";

                str15 += "AND Bill.Billed = 'False' ";

                str15 += "AND Bill.BillID = AgreementPost.BillID ";

                str15 += "AND AgreementPost.Active = 'True' ";

                str15 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";

                str15 += "AND OrderAgreement.Active = 'True' ";

                str15 += "AND OrderAgreement.Terminated = 'False' ";

                str15 += "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) ";

                str15 += "AND OrderAgreement.KeepBilling = 'False'";

                // The query text holds no format placeholders or braces, so string.Format returns
                // it unchanged and this.Name plays no part.
                sqlCommand4.CommandText = string.Format(str15, this.Name);

                sqlConnection4.Open();

                SqlDataReader sqlDataReader7 = sqlCommand4.ExecuteReader();

                // A COUNT query without GROUP BY returns one row, so the else branch only guards
                // against a missing row and treats it like a failure.
                if (sqlDataReader7.HasRows)
                {
                    sqlDataReader7.Read();

                    num2 = Convert.ToInt32(sqlDataReader7["COUNT"].ToString());
                }
                else
                {
                    return false;
                }
            }
            catch (SqlException ex10)
            {
                // SqlExceptionError reports the error; leaving here happens before any bill has
                // been changed.
                SqlExceptionError(ex10);
                return false;
            }
            finally
            {
                sqlConnection4.Close();
            }

            // No candidates ends the run with false, the same result as an error, so the return
            // value alone does not tell the two apart.
            if (num2 == 0)
            {
                return false;
            }

            // Slots start as empty strings; every later loop treats an empty slot as a bill that
            // is not to be marked.
            array = new string[num2];
            for (m = 0; m < array.Length; m++)
            {
                array[m] = "";
            }

            // This query repeats the joins and filters of the count so that the number of IDs read
            // matches the array size.
            try
            {
                SqlCommand sqlCommand5 = new SqlCommand();

                sqlCommand5.Connection = sqlConnection4;

                sqlCommand5.CommandType = CommandType.Text;

                string str16 = "";

                str16 += "SELECT Bill.BillID ";

                str16 += "FROM Bill, OrderAgreement, AgreementPost ";

                str16 += "WHERE Bill.Active = 'True' ";

                str16 += "AND Bill.Billed = 'False' ";

                str16 += "AND Bill.BillID = AgreementPost.BillID ";

                str16 += "AND AgreementPost.Active = 'True' ";

                str16 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";

                str16 += "AND OrderAgreement.Active = 'True' ";

                str16 += "AND OrderAgreement.Terminated = 'False' ";

                str16 += "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) ";

                str16 += "AND OrderAgreement.KeepBilling = 'False'";

                sqlCommand5.CommandText = string.Format(str16, this.Name);

                sqlConnection4.Open();

                SqlDataReader sqlDataReader8 = sqlCommand5.ExecuteReader();

                // num2 is reused as the write index, so the IDs fill the array from slot 0 in
                // reader order.
                num2 = 0;

                if (sqlDataReader8.HasRows)
                {
                    while (sqlDataReader8.Read())
                    {

                        // The joins yield one row per matching agreement post, so a bill with two
                        // such posts fills two slots and is then handled once per slot.
                        array[num2] = sqlDataReader8["BillID"].ToString();

                        num2++;
                    }

                }
            }
            catch (SqlException ex11)
            {
                SqlExceptionError(ex11);
                return false;
            }
            finally
            {
                sqlConnection4.Close();
            }


            // A bill that is still tied to an agreement that is active, renewing, not cancelled and not
            // terminated has its slot cleared, so a single such agreement is enough to keep the
            // bill open.
            for (n = 0; n < array.Length; n++)
            {
                try
                {
                    SqlCommand sqlCommand6 = new SqlCommand();

                    sqlCommand6.Connection = sqlConnection4;

                    sqlCommand6.CommandType = CommandType.Text;

                    string str17 = "";

                    str17 += "SELECT OrderAgreement.OrderAgreementID ";

                    str17 += "FROM Bill, OrderAgreement, AgreementPost ";

                    str17 += "WHERE Bill.BillID = @BillID ";

                    str17 += "AND Bill.BillID = AgreementPost.BillID ";

                    str17 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";

                    str17 += "AND OrderAgreement.Active = 'True' ";

                    str17 += "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' ";

                    str17 += "AND OrderAgreement.Terminated = 'False'";


                    sqlCommand6.CommandText = string.Format(str17, this.Name);

                    // The ID read as text is bound as a parameter, and the bill is matched through
                    // its own agreement posts.
                    sqlCommand6.Parameters.AddWithValue("@BillID", array[n]);

                    sqlConnection4.Open();

                    SqlDataReader sqlDataReader9 = sqlCommand6.ExecuteReader();

                    string s4 = "";

                    if (sqlDataReader9.HasRows)
                    {
                        while (sqlDataReader9.Read())
                        {
                            s4 = sqlDataReader9["OrderAgreementID"].ToString();

                            // Any returned row is enough to clear the slot; no value from the row
                            // decides the outcome.
                            array[n] = "";
                        }
                    }
                }
                catch (SqlException ex12)
                {
                    SqlExceptionError(ex12);
                    return false;
                }
                finally
                {
                    sqlConnection4.Close();
                }
            }


            DateTime dd = DateTime.Now;

            DateTime dateTime4 = DateTime.Now;

            string s3 = "";

            // Bills still in the array are checked against every active, non-terminated agreement
            // of their customer, not only the agreements linked to the bill.
            for (int i = 0; i < array.Length; i++)
            {


                if (string.IsNullOrEmpty(array[i]) == false)
                {
                    try
                    {
                        SqlCommand sqlCommand7 = new SqlCommand();

                        sqlCommand7.Connection = sqlConnection4;

                        sqlCommand7.CommandType = CommandType.Text;

                        string str18 = "";

                        str18 += "SELECT CustomerID ";

                        str18 += "FROM Bill ";

                        str18 += "WHERE Bill.BillID = @BillID";

                        sqlCommand7.CommandText = string.Format(str18, this.Name);

                        // The customer is looked up first because the agreement query below
                        // filters by CustomerID.
                        sqlCommand7.Parameters.AddWithValue("@BillID", array[i]);

                        sqlConnection4.Open();

                        SqlDataReader sqlDataReader10 = sqlCommand7.ExecuteReader();

                        if (sqlDataReader10.HasRows)
                        {
                            sqlDataReader10.Read();

                            s3 = sqlDataReader10["CustomerID"].ToString();


                        }
                        else
                        {

                            // A bill row that cannot be found stops the whole run; no UPDATE has
                            // run yet at this point, so no bill is changed.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                            return false;
                        }
                    }

                    catch (SqlException ifgf)
                    {

                        SqlExceptionError(ifgf);

                        return false;
                    }
                    finally
                    {
                        sqlConnection4.Close();
                    }

                    try
                    {
                        SqlCommand sqlCommand8 = new SqlCommand();

                        sqlCommand8.Connection = sqlConnection4;

                        sqlCommand8.CommandType = CommandType.Text;

                        string str19 = "";

                        str19 += "SELECT StartDate,Length,BillDate,KeepBilling ";

                        str19 += "FROM OrderAgreement ";

                        str19 += "WHERE CustomerID = @CustomerID ";

                        str19 += "AND Active = 'True' ";

                        str19 += "AND Terminated = 'False'";


                        sqlCommand8.CommandText = string.Format(str19, this.Name);

                        sqlCommand8.Parameters.AddWithValue("@CustomerID", s3);

                        sqlConnection4.Open();

                        SqlDataReader sqlDataReader11 = sqlCommand8.ExecuteReader();

                        if (sqlDataReader11.HasRows)
                        {
                            while (sqlDataReader11.Read())
                            {
                                dd = Convert.ToDateTime(sqlDataReader11["StartDate"].ToString());

                                // The contract end is StartDate plus Length months; a start of 1
                                // March with a Length of 12 gives an end of 1 March one year
                                // later.
                                DateTime dateTime5 = dd.AddMonths(Convert.ToInt16(sqlDataReader11["Length"].ToString()));

                                dateTime4 = dateTime5;



                                // With that end, a bill dated 1 June is before it and is kept
                                // open; so is any bill when an agreement has KeepBilling set. A
                                // bill is marked only if every returned agreement has ended by its
                                // bill date and none keeps billing, or if the customer has no such
                                // agreement at all.
                                if (Convert.ToDateTime(sqlDataReader11["BillDate"].ToString()) < dateTime5 || Convert.ToBoolean(sqlDataReader11["KeepBilling"].ToString()) == true)
                                {

                                    array[i] = "";
                                }
                            }

                        }
                    }
                    catch (SqlException lcgj)
                    {

                        SqlExceptionError(lcgj);
                        return false;
                    }
                    finally
                    {
                        sqlConnection4.Close();
                    }


                }

            }

            // One timestamp is taken before the update loop, so every bill marked in this run gets
            // the same DateModified.
            DateTime dateTime1 = DateTime.Now;

            for (n2 = 0; n2 < array.Length; n2++)
            {

                if (string.IsNullOrEmpty(array[n2]) == false)
                {
                    try
                    {

                        SqlCommand sqlCommand9 = new SqlCommand();

                        sqlCommand9.Connection = sqlConnection4;

                        sqlCommand9.CommandType = CommandType.Text;

                        string str20 = "";

                        // Updates run one bill at a time with no transaction, so an error part way
                        // leaves the bills already updated in place while the method returns
                        // false.
                        str20 += "UPDATE Bill ";

                        str20 += "SET LastBill = 'True', ";

                        str20 += "DateModified = @DateModified, ";

                        str20 += "UserModified = @UserModified ";

                        str20 += "WHERE BillID = @BillID";

                        sqlCommand9.CommandText = string.Format(str20, this.Name);

                        sqlCommand9.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime1));

                        // A null user name is replaced by an empty string before it is bound.
                        sqlCommand9.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        sqlCommand9.Parameters.AddWithValue("@BillID", array[n2]);

                        sqlConnection4.Open();

                        num2 = sqlCommand9.ExecuteNonQuery();
                    }

                    catch (SqlException ex17)
                    {

                        SqlExceptionError(ex17);

                        return false;
                    }

                    finally
                    {

                        sqlConnection4.Close();
                    }

                    // The log entry is written only after the connection is closed and only if the
                    // update raised no SqlException.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", array[n2]);
                }
            }

            // The row counts held in num2 do not affect the result.
            return true;
        }

        /// <summary>
        /// Same staged flow as the routine above, but the candidates are all active bills that are
        /// not billed, terminated or marked Collect, and agreements are matched through the bill's
        /// customer instead of through agreement posts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool NewUpdateLastBills()
        {
            SqlConnection sqlConnection3 = new SqlConnection();

            SqlConnection sqlConnection4 = ConnectToDatabase(databaseConnection2);

            int num2;

            int n;
            int n2;

            string[] array;

            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();

                sqlCommand4.Connection = sqlConnection4;

                sqlCommand4.CommandType = CommandType.Text;

                string str15 = "";

                // The candidate set needs no agreement join, so each bill appears once and the
                // count equals the number of distinct rows read next.
                str15 += "SELECT COUNT (Bill.BillID) AS 'COUNT' ";

                str15 += "FROM Bill ";

                str15 += "WHERE Bill.Active = 'True' ";

                str15 += "AND Bill.Billed = 'False' ";

                str15 += "AND Bill.Terminated = 'False' ";

                str15 += "AND Bill.Collect = 'False'";

                sqlCommand4.CommandText = string.Format(str15, this.Name);

                sqlConnection4.Open();

                SqlDataReader sqlDataReader7 = sqlCommand4.ExecuteReader();

                if (sqlDataReader7.HasRows)
                {
                    sqlDataReader7.Read();

                    num2 = Convert.ToInt32(sqlDataReader7["COUNT"].ToString());
                }
                else
                {
                    return false;
                }
            }
            catch (SqlException ex10)
            {
                SqlExceptionError(ex10);
                return false;
            }
            finally
            {
                sqlConnection4.Close();
            }

            // Zero open bills ends the run with false, as in the routine above.
            if (num2 == 0)
            {
                return false;
            }

            array = new string[num2];
            for (int m = 0; m < array.Length; m++)
            {
                array[m] = "";
            }

            try
            {
                SqlCommand sqlCommand5 = new SqlCommand();

                sqlCommand5.Connection = sqlConnection4;

                sqlCommand5.CommandType = CommandType.Text;

                string str16 = "";

                str16 += "SELECT Bill.BillID ";

                str16 += "FROM Bill ";

                str16 += "WHERE Bill.Active = 'True' ";

                str16 += "AND Bill.Billed = 'False' ";

                str16 += "AND Bill.Terminated = 'False' ";

                str16 += "AND Bill.Collect = 'False'";

                sqlCommand5.CommandText = string.Format(str16, this.Name);

                sqlConnection4.Open();

                SqlDataReader sqlDataReader8 = sqlCommand5.ExecuteReader();

                // num2 again becomes the write index for the IDs.
                num2 = 0;

                if (sqlDataReader8.HasRows)
                {
                    while (sqlDataReader8.Read())
                    {

                        array[num2] = sqlDataReader8["BillID"].ToString();

                        num2++;
                    }

                }
            }
            catch (SqlException ex11)
            {
                SqlExceptionError(ex11);
                return false;
            }
            finally
            {
                sqlConnection4.Close();
            }

            for (n = 0; n < array.Length; n++)
            {
                try
                {
                    SqlCommand sqlCommand6 = new SqlCommand();

                    sqlCommand6.Connection = sqlConnection4;

                    sqlCommand6.CommandType = CommandType.Text;

                    string str17 = "";

                    // Any active agreement of the customer that is neither cancelled nor
                    // terminated keeps the bill open; the renewal flag is not considered here.
                    str17 += "SELECT OrderAgreement.OrderAgreementID ";

                    str17 += "FROM Bill, OrderAgreement ";

                    str17 += "WHERE Bill.BillID = @BillID ";

                    str17 += "AND Bill.CustomerID = OrderAgreement.CustomerID ";

                    str17 += "AND OrderAgreement.Active = 'True' ";

                    str17 += "AND OrderAgreement.Canceled = 'False' ";

                    str17 += "AND OrderAgreement.Terminated = 'False'";

                    sqlCommand6.CommandText = string.Format(str17, this.Name);

                    sqlCommand6.Parameters.AddWithValue("@BillID", array[n]);

                    sqlConnection4.Open();

                    SqlDataReader sqlDataReader9 = sqlCommand6.ExecuteReader();

                    string s4 = "";

                    if (sqlDataReader9.HasRows)
                    {
                        while (sqlDataReader9.Read())
                        {
                            s4 = sqlDataReader9["OrderAgreementID"].ToString();

                            // One matching row clears the slot, so only bills whose customer's
                            // remaining active agreements are all cancelled, or who has none,
                            // reach the next check.
                            array[n] = "";
                        }
                    }
                }
                catch (SqlException ex12)
                {
                    SqlExceptionError(ex12);
                    return false;
                }
                finally
                {
                    sqlConnection4.Close();
                }
            }

            DateTime dateTime5;

            // These start values are overwritten for each agreement row read below.
            DateTime dateTime1 = DateTime.Now;

            DateTime dateTime2 = DateTime.Now;

            DateTime dateTime3 = DateTime.Now;


            for (n2 = 0; n2 < array.Length; n2++)
            {

                if (string.IsNullOrEmpty(array[n2]) == false)
                {
                    try
                    {

                        SqlCommand sqlCommand8 = new SqlCommand();

                        sqlCommand8.Connection = sqlConnection4;

                        sqlCommand8.CommandType = CommandType.Text;

                        string s5 = "";

                        // The customer's active, non-terminated agreements are read again with
                        // their cancel data; a customer with no such agreement returns no rows, so
                        // the bill keeps its slot and is marked.
                        s5 += "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate ";

                        s5 += "FROM Bill, OrderAgreement ";

                        s5 += "WHERE Bill.BillID = @BillID ";

                        s5 += "AND Bill.CustomerID = OrderAgreement.CustomerID ";

                        s5 += "AND OrderAgreement.Active = 'True' ";

                        s5 += "AND OrderAgreement.Terminated = 'False'";


                        sqlCommand8.CommandText = string.Format(s5, this.Name);

                        sqlCommand8.Parameters.AddWithValue("@BillID", array[n2]);

                        sqlConnection4.Open();

                        SqlDataReader sqlDataReader11 = sqlCommand8.ExecuteReader();

                        if (sqlDataReader11.HasRows)
                        {
                            // Reading stops as soon as the slot is cleared, so later agreement
                            // rows and their date conversions are skipped once the bill is known
                            // to stay open.
                            while (sqlDataReader11.Read() && !String.IsNullOrEmpty(array[n2]))
                            {

                                dateTime1 = Convert.ToDateTime(sqlDataReader11["StartDate"].ToString());

                                // The contract end is StartDate plus Length months; a start of 1
                                // January with a Length of 9 gives 1 October.
                                dateTime5 = dateTime1.AddMonths(Convert.ToInt16(sqlDataReader11["Length"].ToString()));

                                dateTime3 = dateTime5;

                                dateTime2 = Convert.ToDateTime(sqlDataReader11["CancelDate"].ToString());

                                // dateTime1 is reused as the cancel end, CancelDate plus
                                // CancelTime months; a CancelDate of 1 August with a CancelTime of
                                // 3 gives 1 November.
                                dateTime1 = dateTime2.AddMonths(Convert.ToInt16(sqlDataReader11["CancelTime"].ToString()));


                                // A bill dated before the contract end, such as 1 September
                                // against an end of 1 October, stays open.
                                if (Convert.ToDateTime(sqlDataReader11["BillDate"].ToString()) < dateTime5)
                                {

                                    array[n2] = "";
                                }


                                // Even after the contract end, the bill stays open while the
                                // cancel end is still later than its bill date. Using the
                                // example figures above, 1 November is later than a bill of
                                // 1 October, so the bill is kept.
                                if (Convert.ToDateTime(sqlDataReader11["BillDate"].ToString()) >= dateTime5 && dateTime1 > Convert.ToDateTime(sqlDataReader11["BillDate"].ToString()))
                                {

                                    array[n2] = "";
                                }
                            }

                        }
                    }
                    catch (SqlException lcgj)
                    {

                        SqlExceptionError(lcgj);
                        return false;
                    }
                    finally
                    {
                        sqlConnection4.Close();
                    }

                }

            }

            // A bill reaching this point has a bill date on or after both the contract end and the
            // cancel end of every agreement read for its customer.
            DateTime dateTime6 = DateTime.Now;

            for (int num4 = 0; num4 < array.Length; num4++)
            {
                if (string.IsNullOrEmpty(array[num4]) == false)
                {
                    try
                    {
                        SqlCommand sqlCommand11 = new SqlCommand();

                        sqlCommand11.Connection = sqlConnection4;

                        sqlCommand11.CommandType = CommandType.Text;

                        string str20 = "";

                        str20 += "UPDATE Bill ";

                        str20 += "SET LastBill = 'True', ";

                        str20 += "DateModified = @DateModified, ";

                        str20 += "UserModified = @UserModified ";

                        str20 += "WHERE BillID = @BillID ";

                        // The LastBill = 'False' condition skips bills already marked, so a
                        // repeated run leaves their DateModified and UserModified as they were.
                        str20 += "AND LastBill = 'False'";

                        sqlCommand11.CommandText = string.Format(str20, this.Name);

                        sqlCommand11.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime6));

                        sqlCommand11.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        sqlCommand11.Parameters.AddWithValue("@BillID", array[num4]);

                        sqlConnection4.Open();

                        int num5 = sqlCommand11.ExecuteNonQuery();
                    }

                    catch (SqlException ex17)
                    {

                        SqlExceptionError(ex17);

                        return false;
                    }

                    finally
                    {

                        sqlConnection4.Close();
                    }

                    // The log entry is written for each remaining bill even when the guarded
                    // update changed no row, since num5 is not checked.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", array[num4]);
                }
            }
            return true;
        }

        private double GetBillAmount(string billID, short type)
        {
            // type is both passed on and used as the index, so it must be a valid position in the
            // array GetBillAmountArray returns for that bill and type.
            return GetBillAmountArray(billID, type)[type];
        }

    }
}
