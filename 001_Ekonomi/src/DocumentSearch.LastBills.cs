/*
 * Finds unbilled bills whose order agreements have ended and marks each one with Bill.LastBill =
 * 'True', in an older and a newer variant, and also reads a single bill amount. Both variants run
 * the same pipeline: count the candidate bills, load their IDs into a string array sized by that
 * count, blank out every entry that a later query ties to a still-running agreement, then update
 * and log each entry left non-blank. Every step borrows one connection from ConnectToDatabase,
 * opens it and closes it again in a finally block, so the steps must run one after another. A
 * blank array entry is the only signal passed between steps. An SqlException is shown through
 * SqlExceptionError and makes the method return false, while updates already executed stay in the
 * database. The older variant picks candidates through AgreementPost links and renewal flags; the
 * newer one matches bills to agreements by CustomerID and also weighs notice periods.
 */
using System;
using System.CodeDom;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Management;
using System.Security;
using BarcodeLib;


namespace Ekonomi
{
    public partial class DocumentSearch:Form
    {
        /// <summary>
        /// Returns false when there are no candidates or a query fails, and true after the marking
        /// loop has finished, even if every candidate was blanked out and nothing was updated.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            SqlConnection connection = new SqlConnection();
            // The connection from ConnectToDatabase replaces the one just constructed and is
            // shared by every block below, each of which opens it and closes it in its finally.
            connection = ConnectToDatabase(databaseConnection2);
            int count = 0;
            try
            {
                //läs in count
                SqlCommand command7 = new SqlCommand();
                command7.Connection = connection;
                command7.CommandType = CommandType.Text;
                string queryString = "";
                // Candidates are unbilled active bills linked through an active AgreementPost to
                // an active, unterminated agreement that is cancelled or not renewing and does not
                // keep billing; a bill linked through several such agreement posts is counted once
                // per join row.
                queryString = "SELECT COUNT (Bill.BillID) AS 'COUNT' "
                + "FROM Bill, OrderAgreement, AgreementPost "
                + "WHERE Bill.Active = 'True' "
                + "AND Bill.Billed = 'False' "
                + "AND Bill.BillID = AgreementPost.BillID "
                + "AND AgreementPost.Active = 'True' "
                + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "
                + "AND OrderAgreement.Active = 'True' "
                + "AND OrderAgreement.Terminated = 'False' "
                + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) "
                + "AND OrderAgreement.KeepBilling = 'False'";

                // The query text contains no format placeholders, so String.Format returns it
                // unchanged and Name has no effect; the same holds for every String.Format call
                // below.
                command7.CommandText = String.Format(queryString, Name);
                connection.Open();
                SqlDataReader reader7 = command7.ExecuteReader();
                // COUNT returns one row even when nothing matches, so count is read here whenever
                // the query succeeds.
                if (reader7.HasRows)
                {
                    reader7.Read();
                    count = Convert.ToInt32(reader7["COUNT"].ToString());
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                // Closing here is required because each later block calls Open on the same
                // connection, and SqlConnection.Open throws on a connection that is already open.
                connection.Close();
            }
            // Zero candidates means there is nothing to mark, and the method reports this as
            // false, the same result as an SQL error.
            if (count == 0)
            {
                return false;
            }

            //sätt antal BillIDs i arrayen
            String[] ArrayBillIDs = new string[count];
            // Every slot starts as an empty string, so slots not filled by the ID query read as
            // "already excluded" in the later steps.
            for (int j = 0; j < ArrayBillIDs.Length; j++)
            {
                ArrayBillIDs[j] = "";
            }

            try
            {
                SqlCommand command8 = new SqlCommand();
                command8.Connection = connection;
                command8.CommandType = CommandType.Text;
                string queryString8 = "";
                queryString8 = "SELECT Bill.BillID "
                + "FROM Bill, OrderAgreement, AgreementPost "
                + "WHERE Bill.Active = 'True' "
                + "AND Bill.Billed = 'False' "
                + "AND Bill.BillID = AgreementPost.BillID "
                + "AND AgreementPost.Active = 'True' "
                + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "
                + "AND OrderAgreement.Active = 'True' "
                + "AND OrderAgreement.Terminated = 'False' "
                + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) "
                + "AND OrderAgreement.KeepBilling = 'False'";

                command8.CommandText = String.Format(queryString8, Name);
                connection.Open();
                SqlDataReader reader8 = command8.ExecuteReader();
                // count is reused as the write index, so the IDs fill the array from slot 0 in
                // reader order.
                count = 0;
                if (reader8.HasRows)
                {
                    while (reader8.Read())
                    {
                        ArrayBillIDs[count] = reader8["BillID"].ToString();
                        count = count + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                connection.Close();
            }

            //kolla bill mot agreement CustomerID
            for (int j = 0; j < ArrayBillIDs.Length; j++)
            {
                // One query per ID, with the shared connection opened and closed for each; a
                // failure on any ID ends the whole method.
                try
                {
                    SqlCommand command3 = new SqlCommand();
                    command3.Connection = connection;
                    command3.CommandType = CommandType.Text;
                    string queryString3 = "";
                    // Any link from this bill to an active, uncancelled, renewing, unterminated
                    // agreement means billing goes on, so the bill is not final; this join does
                    // not check AgreementPost.Active.
                    queryString3 = "SELECT OrderAgreement.OrderAgreementID "
                    + "FROM Bill, OrderAgreement, AgreementPost "
                    + "WHERE Bill.BillID = @BillID "
                    + "AND Bill.BillID = AgreementPost.BillID "
                    + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "
                    + "AND OrderAgreement.Active = 'True' "
                    + "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' "
                    + "AND OrderAgreement.Terminated = 'False'";

                    command3.CommandText = String.Format(queryString3, Name);
                    command3.Parameters.AddWithValue("@BillID", ArrayBillIDs[j]);
                    connection.Open();
                    SqlDataReader reader3 = command3.ExecuteReader();
                    if (reader3.HasRows)
                    {
                        while (reader3.Read())
                        {
                            reader3["OrderAgreementID"].ToString();
                            // Reaching a row is enough; blanking the ID removes the bill from all
                            // later steps.
                            ArrayBillIDs[j] = "";
                        }
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }
            //kolla eankontrolldatum
            for (int j = 0; j < ArrayBillIDs.Length; j++)
            {
                // Only bills that survived the renewal check get the date check below.
                if (!string.IsNullOrEmpty(ArrayBillIDs[j]))
                {
                    string CustomerID = "";
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string queryString2 = "";
                        queryString2 = "SELECT CustomerID "
                        + "FROM Bill "
                        + "WHERE Bill.BillID = @BillID";

                        command2.CommandText = String.Format(queryString2, Name);
                        command2.Parameters.AddWithValue("@BillID", ArrayBillIDs[j]);
                        connection.Open();
                        SqlDataReader reader2 = command2.ExecuteReader();
                        if (reader2.HasRows)
                        {
                            reader2.Read();
                            CustomerID = reader2["CustomerID"].ToString();
                        }
                        else
                        {
                            // A surviving bill without a Bill row stops the whole run with false;
                            // bills checked before it have not been updated yet at this point.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    try
                    {
                        SqlCommand command4 = new SqlCommand();
                        command4.Connection = connection;
                        command4.CommandType = CommandType.Text;
                        string queryString4 = "";
                        // This reads every active, unterminated agreement of the bill's customer,
                        // not just the ones linked to this bill, so any running agreement of that
                        // customer can keep the bill from being final.
                        queryString4 = "SELECT StartDate,Length,BillDate,KeepBilling "
                        + "FROM OrderAgreement "
                        + "WHERE CustomerID = @CustomerID "
                        + "AND Active = 'True' "
                        + "AND Terminated = 'False'";

                        command4.CommandText = String.Format(queryString4, Name);
                        command4.Parameters.AddWithValue("@CustomerID", CustomerID);
                        connection.Open();
                        SqlDataReader reader4 = command4.ExecuteReader();
                        if (reader4.HasRows)
                        {
                            while (reader4.Read())
                            {
                                // The column values go through ToString and back through Convert;
                                // a null column gives an empty string, which Convert rejects with
                                // a FormatException that the SqlException handler does not catch.
                                DateTime startdate = Convert.ToDateTime(reader4["StartDate"].ToString());
                                // The agreement period ends Length months after StartDate; for
                                // example, Length 12 gives an end exactly one year after the
                                // start.
                                DateTime prolongeDate = startdate.AddMonths(Convert.ToInt16(reader4["Length"].ToString()));
                                // The bill is not final if it is dated before the period end (in
                                // the example, month 11 of 12) or if the agreement is flagged to
                                // keep billing.
                                if (Convert.ToDateTime(reader4["BillDate"].ToString()) < prolongeDate || Convert.ToBoolean(reader4["KeepBilling"].ToString()) == true)
                                {
                                    ArrayBillIDs[j] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            //sätt lastbill until new bill arrives
            DateTime dateTime2 = DateTime.Now;
            // DateTime.Now is read once above, so every bill marked in this run gets the same
            // DateModified.
            for (int i = 0; i < ArrayBillIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(ArrayBillIDs[i]))
                {
                    try
                    {
                        SqlCommand command3 = new SqlCommand();
                        command3.Connection = connection;
                        command3.CommandType = CommandType.Text;
                        string queryString2 = "";
                        // This variant updates the row whether or not LastBill is already 'True'.
                        queryString2 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, "
                        + "UserModified = @UserModified "
                        + "WHERE BillID = @BillID";
                        command3.CommandText = string.Format(queryString2, Name);
                        command3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime2));
                        // A null user name is stored as an empty string rather than NULL.
                        command3.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command3.Parameters.AddWithValue("@BillID", ArrayBillIDs[i]);
                        connection.Open();
                        command3.ExecuteNonQuery();
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // The log entry is written only after the update succeeded, because a failure
                    // returns before reaching this line.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", ArrayBillIDs[i]);
                }
            }

            // The result does not tell whether any bill was actually marked.
            return (true);
        }

        /// <summary>
        /// Same pipeline and return rules as the older variant, but candidates come straight from
        /// Bill and are matched to agreements by CustomerID instead of AgreementPost.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            //läs in alla bills
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            int count = 0;

            try
            {
                //hämta bills
                SqlCommand command7 = new SqlCommand();
                command7.Connection = connection;
                command7.CommandType = CommandType.Text;

                string queryString = "";
                // Candidates are active bills that are not billed, not terminated and not flagged
                // for collection, with no condition on any agreement yet.
                queryString = "SELECT COUNT (Bill.BillID) AS 'COUNT' "
                + "FROM Bill "
                + "WHERE Bill.Active = 'True' "
                + "AND Bill.Billed = 'False' "
                + "AND Bill.Terminated = 'False' "
                + "AND Bill.Collect = 'False'";

                command7.CommandText = String.Format(queryString, Name);
                connection.Open();
                SqlDataReader reader7 = command7.ExecuteReader();
                if (reader7.HasRows)
                {
                    reader7.Read();
                    count = Convert.ToInt32(reader7["COUNT"].ToString());
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                connection.Close();
            }
            if (count == 0)
            {
                return false;
            }

            //sätt antal BillIDs i arrayen
            String[] ArrayBillIDs = new string[count];
            for (int j = 0; j < ArrayBillIDs.Length; j++)
            {
                ArrayBillIDs[j] = "";
            }

            try
            {
                SqlCommand command8 = new SqlCommand();
                command8.Connection = connection;
                command8.CommandType = CommandType.Text;

                string queryString8 = "";
                queryString8 = "SELECT Bill.BillID "
                + "FROM Bill "
                + "WHERE Bill.Active = 'True' "
                + "AND Bill.Billed = 'False' "
                + "AND Bill.Terminated = 'False' "
                + "AND Bill.Collect = 'False'";

                command8.CommandText = String.Format(queryString8, Name);
                connection.Open();
                SqlDataReader reader8 = command8.ExecuteReader();
                // As in the older variant, the running index writes the IDs into slots 0 onward.
                count = 0;
                if (reader8.HasRows)
                {
                    while (reader8.Read())
                    {
                        ArrayBillIDs[count] = reader8["BillID"].ToString();
                        count = count + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                connection.Close();
            }

            //kolla bill mot agreement CustomerID
            for (int j = 0; j < ArrayBillIDs.Length; j++)
            {
                try
                {
                    SqlCommand command3 = new SqlCommand();
                    command3.Connection = connection;
                    command3.CommandType = CommandType.Text;
                    string queryString3 = "";
                    // A customer with any active, uncancelled, unterminated agreement keeps all of
                    // its bills out of the marking; renewal is not considered here.
                    queryString3 = "SELECT OrderAgreement.OrderAgreementID "
                    + "FROM Bill, OrderAgreement "
                    + "WHERE Bill.BillID = @BillID "
                    + "AND Bill.CustomerID = OrderAgreement.CustomerID "
                    + "AND OrderAgreement.Active = 'True' "
                    + "AND OrderAgreement.Canceled = 'False' "
                    + "AND OrderAgreement.Terminated = 'False'";

                    command3.CommandText = String.Format(queryString3, Name);
                    command3.Parameters.AddWithValue("@BillID", ArrayBillIDs[j]);
                    connection.Open();
                    SqlDataReader reader3 = command3.ExecuteReader();
                    if (reader3.HasRows)
                    {
                        while (reader3.Read())
                        {
                            reader3["OrderAgreementID"].ToString();
                            // Blanking on the first row is enough; further rows only blank the
                            // same slot again.
                            ArrayBillIDs[j] = "";
                        }
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }
            //kolla eankontrolldatum
            for (int j = 0; j < ArrayBillIDs.Length; j++)
            {
                // Slots only ever hold an ID or an empty string, never null, so comparing with ""
                // is enough here.
                if (ArrayBillIDs[j] != "")
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string queryString2 = "";
                        // Bills reaching this step have a customer whose active, unterminated
                        // agreements are all cancelled, so these rows describe cancelled
                        // agreements, including their notice data.
                        queryString2 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate "
                        + "FROM Bill, OrderAgreement "
                        + "WHERE Bill.BillID = @BillID "
                        + "AND Bill.CustomerID = OrderAgreement.CustomerID "
                        + "AND OrderAgreement.Active = 'True' "
                        + "AND OrderAgreement.Terminated = 'False'";

                        command2.CommandText = String.Format(queryString2, Name);
                        command2.Parameters.AddWithValue("@BillID", ArrayBillIDs[j]);
                        connection.Open();
                        SqlDataReader reader2 = command2.ExecuteReader();
                        if (reader2.HasRows)
                        {
                            // Read runs before the ID test, so after a slot is blanked one more
                            // row is consumed and then the loop stops; the remaining agreements
                            // are not looked at.
                            while (reader2.Read() && ArrayBillIDs[j] != "")
                            {
                                DateTime startdate = Convert.ToDateTime(reader2["StartDate"].ToString());
                                DateTime prolongeDate = startdate.AddMonths(Convert.ToInt16(reader2["Length"].ToString()));
                                // The notice period ends CancelTime months after CancelDate; a
                                // null CancelDate or CancelTime makes Convert throw a
                                // FormatException, which leaves the method without the
                                // SqlException handling.
                                DateTime CancelDate = Convert.ToDateTime(reader2["CancelDate"].ToString());
                                DateTime TempProlonjDate = CancelDate.AddMonths(Convert.ToInt16(reader2["CancelTime"].ToString()));
                                // A bill dated before the agreement period ends is not final, as
                                // in the older variant.
                                if (Convert.ToDateTime(reader2["BillDate"].ToString()) < prolongeDate)
                                {
                                    ArrayBillIDs[j] = "";
                                }
                                // If the period has ended but the notice period reaches past the bill,
                                // billing continues until the notice runs out. With the dates
                                // above, a bill dated 2022-04-01 is after the period end of
                                // 2022-03-15, but the notice ends 2022-02-01, which is earlier, so
                                // the bill stays final.
                                if (Convert.ToDateTime(reader2["BillDate"].ToString()) >= prolongeDate && TempProlonjDate > Convert.ToDateTime(reader2["BillDate"].ToString()))
                                {
                                    ArrayBillIDs[j] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            //sätt lastbill until new bill arrives
            DateTime dateTime2 = DateTime.Now;
            for (int i = 0; i < ArrayBillIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(ArrayBillIDs[i]))
                {
                    try
                    {
                        SqlCommand command3 = new SqlCommand();
                        command3.Connection = connection;
                        command3.CommandType = CommandType.Text;
                        string queryString2 = "";
                        // The LastBill = 'False' condition leaves bills that are already marked
                        // untouched, so running this again does not change their DateModified or
                        // UserModified.
                        queryString2 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, "
                        + "UserModified = @UserModified "
                        + "WHERE BillID = @BillID AND LastBill = 'False'";
                        command3.CommandText = string.Format(queryString2, Name);
                        command3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime2));
                        command3.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command3.Parameters.AddWithValue("@BillID", ArrayBillIDs[i]);
                        connection.Open();
                        command3.ExecuteNonQuery();
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // ExecuteNonQuery's row count is not checked, so a log entry is written for
                    // every surviving ID, including one whose update matched no row because it was
                    // already marked.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", ArrayBillIDs[i]);
                }
            }

            return (true);
        }

        /// <summary>
        /// type serves as an index into the array returned by GetBillAmountArray, so it must be
        /// non-negative and less than that array's length.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] BillAmountArray = GetBillAmountArray(billID, type);
            // An out-of-range type throws IndexOutOfRangeException here rather than returning a
            // default amount.
            return BillAmountArray[type];
        }
    }
}
