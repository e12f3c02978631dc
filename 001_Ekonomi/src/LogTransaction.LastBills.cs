/*
 * Marks pending bills as last bills by setting LastBill = 'True' on the bills that survive a chain
 * of database filters. Both update methods first read candidate bill IDs into a string array sized
 * by a COUNT query. Each later query may drop a candidate by setting its slot to "", and later
 * loops skip empty slots. One SqlConnection from ConnectToDatabase is opened and closed around
 * every command, so the steps run one after another with no transaction spanning them.
 * GetBillAmount picks one figure out of the amounts returned for a bill.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class LogTransaction : Form
    {
        /// <summary>
        /// Picks bills that are unbilled and linked through AgreementPost to a canceled or
        /// non-renewing agreement. It drops any bill that still has a renewing agreement, or whose
        /// customer has an agreement whose term ends after the bill date or that keeps billing. It
        /// marks the rest as last bills and logs each one. Returns false when there is no candidate
        /// or on the first SqlException, and true otherwise.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            SqlConnection conn = new SqlConnection();

            // The SqlConnection created on the line above is replaced by the one ConnectToDatabase
            // returns; that connection is reused for every command below.
            conn = ConnectToDatabase(databaseConnection2);

            // hämta antal rader som ska uppdateras

            SqlCommand command2 = new SqlCommand();
            command2.Connection = conn;
            command2.CommandType = CommandType.Text;
            string sqlExpression2 = "";

            //hämta alla fakturanummer, antalet som ska underrättas
            int count = 0;
            // COUNT(Bill.BillID) counts joined rows, so a bill reached through several qualifying
            // agreement posts is counted once per post, the same way the select below returns it
            // once per post.
            sqlExpression2 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
            // The SQL text has no format placeholder, so string.Format returns it unchanged and
            // Name has no effect.
            command2.CommandText = string.Format(sqlExpression2, Name);

            try
            {
                conn.Open();
                SqlDataReader reader2 = command2.ExecuteReader();

                if (reader2.HasRows)
                {
                    reader2.Read();

                    count = Convert.ToInt32(reader2["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // SqlExceptionError handles reporting the error; the method stops before anything
                // has been written.
                return false;
            }
            finally
            {
                conn.Close();
            }

            // With no candidates the method returns false without updating or logging anything.
            if (count == 0)
                return false;

            // Hämta alla fakturanr till alla kunder som ska uppdateras med sista transporttillfälle
            string[] billID = new string[count];

            // An empty string marks a slot with no candidate, and every later loop skips such
            // slots.
            for (int i = 0; i < billID.Length; i++)
                billID[i] = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                command.CommandType = CommandType.Text;
                string sqlExpression = "";

                // Uses the same join and filter as the count query, so each row read fills the
                // next array slot in reading order.
                sqlExpression = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                command.CommandText = string.Format(sqlExpression, Name);

                conn.Open();

                SqlDataReader reader = command.ExecuteReader();

                // The count is reset to serve as the write index into billID.
                count = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billID[count] = reader["BillID"].ToString();
                        count++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            int i2;
            // leta upp alla fakturanr som före senaste transporttillfället, ta de endast som inte har det
            for (i2 = 0; i2 < billID.Length; i2++)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandType = CommandType.Text;
                    string sqlExpression = "";

                    // Any active, renewing, uncancelled, unterminated agreement linked to this bill means
                    // the customer continues, so the bill is cleared and never marked as last.
                    sqlExpression = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    command.CommandText = string.Format(sqlExpression, Name);
                    command.Parameters.AddWithValue("@BillID", billID[i2]);

                    conn.Open();

                    SqlDataReader reader = command.ExecuteReader();

                    // Only whether a row exists matters. The agreement ID read below is never
                    // used, and one row is enough to drop the bill.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string AgreementFound = reader["OrderAgreementID"].ToString();
                            // Hitta faktura och ta bort den
                            billID[i2] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }

            // tempStartDate is overwritten from each agreement row before use. startDate holds the
            // term end computed below.
            DateTime startDate = new DateTime();
            DateTime tempStartDate = new DateTime();
            tempStartDate = System.DateTime.Now;
            string tempCustomerID = "";

            for (i2 = 0; i2 < billID.Length; i2++)
            {
                // Only bills that survived the renewal check are looked up.
                if (string.IsNullOrEmpty(billID[i2]) == false)
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = conn;
                        command.CommandType = CommandType.Text;
                        string sqlExpression = "";

                        sqlExpression = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        command.CommandText = string.Format(sqlExpression, Name);
                        command.Parameters.AddWithValue("@BillID", billID[i2]);

                        conn.Open();

                        SqlDataReader reader = command.ExecuteReader();

                        if (reader.HasRows)
                        {
                            reader.Read();
                            tempCustomerID = reader["CustomerID"].ToString();
                        }
                        else
                        {
                            // No update has been made before this point, so returning here leaves
                            // the database unchanged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }


                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = conn;
                        command.CommandType = CommandType.Text;
                        string sqlExpression = "";

                        // Reads every active, unterminated agreement of the bill's customer, and
                        // any one of them can drop the bill.
                        sqlExpression = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                        command.CommandText = string.Format(sqlExpression, Name);
                        command.Parameters.AddWithValue("@CustomerID", tempCustomerID);

                        conn.Open();

                        SqlDataReader reader = command.ExecuteReader();

                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                tempStartDate = Convert.ToDateTime(reader["StartDate"].ToString());
                                // Term end is StartDate plus Length months. With Length 12, a bill
                                // dated 11 months after StartDate is before the term end. A Length
                                // outside the Int16 range, or an empty value from a NULL column,
                                // throws a non-SQL exception that is not caught here.
                                startDate = tempStartDate.AddMonths(Convert.ToInt16(reader["Length"].ToString()));

                                // A bill is dropped if its date is before this agreement's term
                                // end, or if the agreement has KeepBilling set. A later row cannot
                                // restore a slot once it has been emptied.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < startDate || Convert.ToBoolean(reader["KeepBilling"].ToString()) == true)
                                {
                                    // Hitta faktura och ta bort den
                                    billID[i2] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }

            // startDate is reused as the single timestamp written to DateModified for every bill
            // updated in this run.
            startDate = new DateTime();
            startDate = System.DateTime.Now;
            
            int count3;
            //Uppdatera alla fakturor som inte är efter senaste transporttillfället
            for (count3 = 0; count3 < billID.Length; count3++)
            {
                if (string.IsNullOrEmpty(billID[count3]) == false)
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = conn;
                        command.CommandType = CommandType.Text;
                        string sqlExpression = "";

                        // This update has no LastBill condition, so a bill already marked is
                        // written again with a new DateModified.
                        sqlExpression = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        command.CommandText = string.Format(sqlExpression, Name);
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(startDate));
                        // A null user name is stored as an empty string.
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", billID[count3]);

                        // открываем подключение
                        conn.Open();
                        // The affected-row count is not checked, so the log entry below is written
                        // even if no row matched.
                        int number = command.ExecuteNonQuery();

                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // The log entry is inserted after the connection is closed. A bill that
                    // occupies two slots is updated and logged twice.
                    InsertLogEntry(SqlTransactionType.Update,
                        "Bill", billID[count3]);
                }
            }

            // Returns true even when every candidate was dropped and nothing was updated.
            return true;
        }

        /// <summary>
        /// Picks bills that are active, unbilled, unterminated and not flagged Collect. It drops
        /// those whose customer still has an active, uncanceled, unterminated agreement. It then
        /// keeps a bill only when its date is at or past an agreement's term end and that
        /// agreement's notice period has ended by the bill date. The survivors get LastBill =
        /// 'True' if not already set, and each is logged. Return values follow the same rules as
        /// the older method.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);

            // hämta antal rader som ska uppdateras

            SqlCommand command2 = new SqlCommand();
            command2.Connection = conn;
            command2.CommandType = CommandType.Text;
            string sqlExpression2 = "";

            //hämta alla fakturanummer, antalet som ska underrättas
            int count = 0;
            // Filters on Bill alone, so each bill is counted once. This matches the select below
            // row for row.
            sqlExpression2 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
            command2.CommandText = string.Format(sqlExpression2, Name);

            try
            {
                conn.Open();
                SqlDataReader reader2 = command2.ExecuteReader();

                if (reader2.HasRows)
                {
                    reader2.Read();

                    count = Convert.ToInt32(reader2["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            // With no candidates the method returns false without updating or logging anything.
            if (count == 0)
                return false;

            // Hämta alla fakturanr till alla kunder som ska uppdateras med sista transporttillfälle
            string[] billID = new string[count];

            for (int i = 0; i < billID.Length; i++)
                billID[i] = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                command.CommandType = CommandType.Text;
                string sqlExpression = "";

                sqlExpression = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                command.CommandText = string.Format(sqlExpression, Name);

                conn.Open();

                SqlDataReader reader = command.ExecuteReader();

                // The count is reset to serve as the write index into billID.
                count = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billID[count] = reader["BillID"].ToString();
                        count++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            int i2;

            // leta upp alla fakturanr som före senaste transporttillfället, ta de endast som inte har det
            for (i2 = 0; i2 < billID.Length; i2++)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandType = CommandType.Text;
                    string sqlExpression = "";

                    // Matches agreements by the bill's CustomerID rather than through
                    // AgreementPost, and ignores Renew. Any active, uncanceled, unterminated
                    // agreement of the customer therefore drops the bill.
                    sqlExpression = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    command.CommandText = string.Format(sqlExpression, Name);
                    command.Parameters.AddWithValue("@BillID", billID[i2]);

                    conn.Open();

                    SqlDataReader reader = command.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string AgreementFound = reader["OrderAgreementID"].ToString();
                            // Hitta faktura och ta bort den
                            billID[i2] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }

            DateTime startDate = new DateTime();
            DateTime tempStartDate = new DateTime();
            // tempStartDate and tempStartDate2 hold the agreement start and cancel dates read from
            // each row.
            DateTime tempStartDate2 = new DateTime();

            tempStartDate = System.DateTime.Now;
            // Despite its name and starting value, now is overwritten with each agreement's notice
            // end before it is compared.
            DateTime now = new DateTime();
            now = System.DateTime.Now;

            for (i2 = 0; i2 < billID.Length; i2++)
            {
                if (string.IsNullOrEmpty(billID[i2]) == false)
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = conn;
                        command.CommandType = CommandType.Text;
                        string sqlExpression = "";

                        // Every row returned here belongs to an agreement that did not pass the
                        // Canceled = 'False' test above; otherwise the bill would already be
                        // empty.
                        sqlExpression = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        command.CommandText = string.Format(sqlExpression, Name);
                        command.Parameters.AddWithValue("@BillID", billID[i2]);

                        conn.Open();

                        SqlDataReader reader = command.ExecuteReader();

                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Once one row has dropped the bill, the remaining rows are
                                // skipped. A bill survives only if every row passes both tests.
                                if (billID[i2] != "")
                                {
                                    tempStartDate = Convert.ToDateTime(reader["StartDate"].ToString());
                                    // Term end is StartDate plus Length months, computed the same
                                    // way as in the older method.
                                    startDate = tempStartDate.AddMonths(Convert.ToInt16(reader["Length"].ToString()));

                                    tempStartDate2 = Convert.ToDateTime(reader["CancelDate"].ToString());
                                    // Notice end is CancelDate plus CancelTime months. With Length
                                    // 12 and CancelTime 3, a bill dated 12 months after StartDate
                                    // survives if the cancel came at month 8 (notice ends at month
                                    // 11). It is dropped if the cancel came at month 10 (notice
                                    // ends at month 13). An empty value from a NULL CancelDate
                                    // makes Convert.ToDateTime throw, and that exception is not
                                    // caught.
                                    now = tempStartDate2.AddMonths(Convert.ToInt16(reader["CancelTime"].ToString()));

                                    // Bills dated before the term end are dropped, the same as in
                                    // the older method but without the KeepBilling check.
                                    if (Convert.ToDateTime(reader["BillDate"].ToString()) < startDate)
                                    {
                                        // Hitta faktura och ta bort den
                                        billID[i2] = "";
                                    }

                                    // A bill dated at or past the term end is still dropped when
                                    // the notice period ends after the bill date, so the bill is kept
                                    // only when notice ends on or before the bill date.
                                    if (Convert.ToDateTime(reader["BillDate"].ToString()) >= startDate && now > Convert.ToDateTime(reader["BillDate"].ToString()))
                                    {
                                        // Hitta faktura och ta bort den
                                        billID[i2] = "";
                                    }
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }

            startDate = new DateTime();
            // startDate is reused as the single DateModified timestamp for every bill in this run.
            startDate = System.DateTime.Now;

            int count3;
            //Uppdatera alla fakturor som inte är efter senaste transporttillfället
            for (count3 = 0; count3 < billID.Length; count3++)
            {
                if(string.IsNullOrEmpty(billID[count3]) == false)
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = conn;
                        command.CommandType = CommandType.Text;
                        string sqlExpression = "";

                        // The LastBill = 'False' condition leaves bills that are already marked,
                        // and their DateModified, untouched.
                        sqlExpression = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        command.CommandText = string.Format(sqlExpression, Name);
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(startDate));
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", billID[count3]);

                        // открываем подключение
                        conn.Open();
                        // The affected-row count is ignored, so a bill already marked still gets
                        // the log entry below.
                        int number = command.ExecuteNonQuery();

                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // The entry is logged after the connection is closed, once per surviving slot.
                    InsertLogEntry(SqlTransactionType.Update,
                        "Bill", billID[count3]);
                }
            }

            // Returns true even when every candidate was dropped and nothing was updated.
            return true;
        }

        /// <summary>
        /// Returns the amount at index type from the array GetBillAmountArray builds for the bill.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] returnPrice = new double[4];
            // The four-element array allocated on the line above is replaced by the array this
            // call returns.
            returnPrice = GetBillAmountArray(billID, type);
            // type is used directly as the index, so a negative value or one past the returned
            // array's length throws IndexOutOfRangeException.
            return returnPrice[type];
        }
    }
}
