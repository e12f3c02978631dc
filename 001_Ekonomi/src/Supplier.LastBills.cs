/*
 * Marks unbilled bills as each customer's last bill by setting Bill.LastBill, then logs each
 * marked bill. Both update methods follow the same path: count the candidate bills, load their IDs
 * into an array of that size, then run one or two filter passes that blank out (set to "") the IDs
 * whose customer still has an agreement that keeps billing. Every remaining ID gets an UPDATE and
 * a log entry. All queries share one SqlConnection, which each step opens and closes around its
 * own command, so no reader or connection stays open from one step to the next. GetBillAmount
 * picks a single entry from the array that GetBillAmountArray returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Supplier : Form
    {
        /// <summary>
        /// Candidates are bills linked through AgreementPost to an agreement that is cancelled or
        /// not renewing and has KeepBilling off. Returns false when there are no candidates or a
        /// SqlException occurs, and true once the update pass finishes, even if every candidate was
        /// filtered out.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // flag is never changed, so every if (flag) block below always runs.
            bool flag = true;
            // This one connection is reused for every command in the method; each try block opens
            // it and its finally block closes it.
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            int count = 0;
            if (flag)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text = "";
                    // COUNT counts joined rows, not distinct bills, so a bill with two matching
                    // AgreementPost rows counts twice and its ID later fills two slots of the
                    // array.
                    text = text + "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, " + "AgreementPost " + "WHERE Bill.Active = " + "'True'" + " AND Bill.Billed = 'False' " + "AND Bill.BillID = " + "AgreementPost" + ".BillID AND " + "AgreementPost" + ".Active = " + "'True'" + " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = " + "'True'" + " AND OrderAgreement.Terminated = " + "'False'" + " AND ( OrderAgreement.Canceled = " + "'True'" + " OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                    // The query text contains no {0} placeholder, so string.Format returns it
                    // unchanged and this.Name does not enter the SQL.
                    sqlCommand.CommandText = string.Format(text, this.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        // Without rows count stays 0, and the check below then returns false.
                        count = (int)Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                    }
                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            // false here means "nothing to mark", the same value used for a database error, so a
            // caller cannot tell the two apart from the result.
            if (flag && count == 0)
            {
                return false;
            }
            // An empty string in a slot means "not marked"; the later loops skip those slots, so
            // dropping a bill never resizes the array.
            string[] billIDArray = new string[count];
            int num = 0;
            // The do-while runs its body before testing, which stays in bounds only because count
            // is at least 1 at this point.
            do
            {
                billIDArray[num] = "";
                num++;
            }
            while (num < billIDArray.Length);
            if (flag)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text = "";
                    // Uses the same WHERE clause as the count query, so the rows it returns match
                    // the array size that was just allocated.
                    text = text + "SELECT Bill.BillID FROM Bill, OrderAgreement, " + "AgreementPost " + "WHERE Bill.Active = " + "'True'" + " AND Bill.Billed = 'False' " + "AND Bill.BillID = " + "AgreementPost" + ".BillID AND " + "AgreementPost" + ".Active = " + "'True'" + " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = " + "'True'" + " AND OrderAgreement.Terminated = " + "'False'" + " AND ( OrderAgreement.Canceled = " + "'True'" + " OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                    sqlCommand.CommandText = string.Format(text, this.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
                    count = 0;
                    if (sqlDataReader2.HasRows)
                    {
                        // Reading stops at the array length, so rows added after the count are
                        // ignored. Slots left over when fewer rows come back keep "" and are
                        // skipped by the later loops.
                        while (count < billIDArray.Length && sqlDataReader2.Read())
                        {
                            billIDArray[count] = sqlDataReader2["BillID"].ToString();
                            count++;
                        }
                    }
                }
                catch (SqlException e2)
                {
                    this.SqlExceptionError(e2);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            
            // A bill is dropped if any of its agreements, reached through AgreementPost, is still
            // active, renewing, not cancelled and not terminated. One such agreement is enough to mean
            // billing goes on.
            for (int i = 0; i < billIDArray.Length; i++)
            {
                if (flag)
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string text = "";
                        text = text + "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, " + "AgreementPost " + "WHERE Bill.BillID = " + "@BillID" + " AND " + "Bill.BillID" + " = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = " + "'True'" + " AND OrderAgreement.Canceled = " + "'False'" + " AND OrderAgreement.Renew = " + "'True'" + " AND OrderAgreement.Terminated = " + "'False'";
                        sqlCommand.CommandText = string.Format(text, this.Name);
                        // The bill ID is passed as a parameter, so its value is never spliced into
                        // the SQL text.
                        sqlCommand.Parameters.AddWithValue("@BillID", billIDArray[i]);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader3 = sqlCommand.ExecuteReader();
                        string text2 = "";
                        if (sqlDataReader3.HasRows)
                        {
                            while (sqlDataReader3.Read())
                            {
                                text2 = sqlDataReader3["OrderAgreementID"].ToString();
                                // Any returned row is enough to clear the slot. Extra rows only
                                // repeat the same assignment.
                                billIDArray[i] = "";
                            }
                        }
                    }
                    catch (SqlException e3)
                    {
                        this.SqlExceptionError(e3);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }
            DateTime now = DateTime.Now;
            DateTime now2 = DateTime.Now;
            // text3 carries the CustomerID from the first query to the agreement query below. A
            // successful read overwrites it for each bill.
            string text3 = "";
            for (int j = 0; j < billIDArray.Length; j++)
            {
                // Bills cleared by the renewal pass above are not queried again here.
                if (!string.IsNullOrEmpty(billIDArray[j]))
                {
                    if (flag)
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string text = "";
                            text = string.Concat(new string[]
                            {
                            "SELECT CustomerID FROM Bill WHERE Bill.BillID = ",
                            "@BillID"
                            });
                            sqlCommand.CommandText = string.Format(text, this.Name);
                            sqlCommand.Parameters.AddWithValue("@BillID", billIDArray[j]);
                            sqlConnection.Open();
                            SqlDataReader sqlDataReader4 = sqlCommand.ExecuteReader();
                            if (sqlDataReader4.HasRows)
                            {
                                sqlDataReader4.Read();
                                text3 = sqlDataReader4["CustomerID"].ToString();
                            }
                            else
                            {
                                // No UPDATE has run yet at this point, so returning false here
                                // leaves every Bill row unchanged.
                                MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return false;
                            }
                        }
                        catch (SqlException e4)
                        {
                            this.SqlExceptionError(e4);
                            return false;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                        if (flag)
                        {
                            try
                            {
                                SqlCommand sqlCommand = new SqlCommand();
                                sqlCommand.Connection = sqlConnection;
                                sqlCommand.CommandType = CommandType.Text;
                                string text = "";
                                text = string.Concat(new string[]
                                {
                                "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = ",
                                "@CustomerID",
                                " AND Active = ",
                                "'True'",
                                " AND Terminated = ",
                                "'False'"
                                });
                                sqlCommand.CommandText = string.Format(text, this.Name);
                                sqlCommand.Parameters.AddWithValue("@CustomerID", text3);
                                sqlConnection.Open();
                                
                                SqlDataReader sqlDataReader5 = sqlCommand.ExecuteReader();
                                if (sqlDataReader5.HasRows)
                                {
                                    while (sqlDataReader5.Read())
                                    {
                                        now = Convert.ToDateTime(sqlDataReader5["StartDate"].ToString());
                                        // The term end is StartDate plus Length months. For
                                        // example, a start plus 12 months ends the term exactly
                                        // one year after StartDate. Length must fit in an Int16.
                                        DateTime dateTime = now.AddMonths(Convert.ToInt16(sqlDataReader5["Length"].ToString()));
                                        now2 = dateTime;
                                        // If BillDate falls before the term end, or KeepBilling is
                                        // true, the bill is dropped. A BillDate equal to the term
                                        // end does not drop it. With Length 12, a bill dated 11
                                        // months after the start is dropped, and one dated 12
                                        // months after is kept unless KeepBilling is set.
                                        if (Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()) < dateTime || Convert.ToBoolean(sqlDataReader5["KeepBilling"].ToString()) == true)
                                        {
                                            billIDArray[j] = "";
                                        }
                                    }
                                }
                            }
                            catch (SqlException e5)
                            {
                                this.SqlExceptionError(e5);
                                return false;
                            }
                            finally
                            {
                                sqlConnection.Close();
                            }
                        }
                    }
                }
            }
            // The timestamp is taken once, so every bill marked in this run gets the same
            // DateModified.
            DateTime now3 = DateTime.Now;
            for (int k = 0; k < billIDArray.Length; k++)
            {
                if (!string.IsNullOrEmpty(billIDArray[k]))
                {
                    if (flag)
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string text4 = "";
                            string[] array = new string[7];
                            array[0] = "UPDATE Bill SET LastBill = 'True', DateModified = ";
                            array[1] = "@DateModified";
                            array[2] = ", UserModified = ";
                            array[3] = "@UserModified";
                            array[4] = " WHERE BillID = ";
                            array[5] = "@BillID";
                            array[6] = "";
                            text4 = string.Concat(array);
                            sqlCommand.CommandText = string.Format(text4, this.Name);
                            sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now3));
                            // A null user name is stored as an empty string rather than as a NULL
                            // parameter.
                            sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                            sqlCommand.Parameters.AddWithValue("@BillID", billIDArray[k]);
                            sqlConnection.Open();
                            // The affected row count is not checked, so a BillID that matches no
                            // row still goes on to the log entry below.
                            int num2 = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException e6)
                        {
                            this.SqlExceptionError(e6);
                            return false;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                        // The log entry is written after the connection closes, and only when the
                        // update raised no SqlException. Each update stands alone, so an exception
                        // partway through returns false with the earlier bills already marked and
                        // logged.
                        this.InsertLogEntry(Supplier.SqlTransactionType.Update, "Bill", billIDArray[k]);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Candidates are every active, unbilled bill that is neither terminated nor marked
        /// Collect. Agreements are matched through the bill's CustomerID rather than through
        /// AgreementPost. Return values mean the same as in OLD_UpdateLastBills: false when there
        /// are no candidates or a SqlException occurs, true otherwise.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            bool flag = true;
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            int num = 0;
            if (flag)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text = "";
                    // There is no join here, so each bill is counted once and each ID takes
                    // exactly one slot.
                    text = text + "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = " + "'True'" + " AND Bill.Billed = 'False' AND " + "Bill.Terminated = " + "'False'" + " AND Bill.Collect = " + "'False'";
                    sqlCommand.CommandText = string.Format(text, this.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        num = (int)Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                    }
                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // The zero check sits inside the if block, but because flag is always true it
                // still guards the array fill below.
                if (flag && num == 0)
                {
                    return false;
                }
            }
            
            // Slots start as ""; an empty slot later means the bill is not marked.
            string[] billIDArray = new string[num];
            int num2 = 0;
            do
            {
                billIDArray[num2] = "";
                num2++;
            }
            while (num2 < billIDArray.Length);
            if (flag)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text = "";
                    text = text + "SELECT Bill.BillID FROM Bill WHERE Bill.Active = " + "'True'" + " AND Bill.Billed = 'False' AND " + "Bill.Terminated = " + "'False'" + " AND Bill.Collect = " + "'False'";
                    sqlCommand.CommandText = string.Format(text, this.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
                    num = 0;
                    if (sqlDataReader2.HasRows)
                    {
                        // The array length caps the loop, so any rows added since the count are
                        // not read.
                        while (num < billIDArray.Length && sqlDataReader2.Read())
                        {
                            billIDArray[num] = sqlDataReader2["BillID"].ToString();
                            num++;
                        }
                    }
                }
                catch (SqlException e2)
                {
                    this.SqlExceptionError(e2);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            
            // A bill is dropped if its customer has any active agreement that is neither cancelled
            // nor terminated. Renew is not tested here, so a running agreement clears the bill
            // whatever its renewal setting.
            for (int i = 0; i < billIDArray.Length; i++)
            {
                if (flag)
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string text = "";
                        text = text + "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = " + "@BillID" + " AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = " + "'True'" + " AND OrderAgreement.Canceled = " + "'False'" + " AND OrderAgreement.Terminated = " + "'False'";
                        sqlCommand.CommandText = string.Format(text, this.Name);
                        sqlCommand.Parameters.AddWithValue("@BillID", billIDArray[i]);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader3 = sqlCommand.ExecuteReader();
                        string text2 = "";
                        if (sqlDataReader3.HasRows)
                        {
                            while (sqlDataReader3.Read())
                            {
                                text2 = sqlDataReader3["OrderAgreementID"].ToString();
                                billIDArray[i] = "";
                            }
                        }
                    }
                    catch (SqlException e3)
                    {
                        this.SqlExceptionError(e3);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }
            DateTime now = DateTime.Now;
            DateTime dateTime = DateTime.Now;
            int obj = 0;
            // Any bill still listed here has a customer whose active, non-terminated agreements
            // are all cancelled, since a single uncancelled one would have cleared it in the pass
            // above. This pass compares each of those agreements' term and notice period with the
            // bill's date.
            while (obj < billIDArray.Length)
            {
                if (!string.IsNullOrEmpty(billIDArray[obj]))
                {
                    if (flag)
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string text = "";
                            // The CustomerID join means every active, non-terminated agreement of
                            // the customer is checked against the same BillDate.
                            text = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = " + "@BillID" + " AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = " + "'True'" + " AND OrderAgreement.Terminated = " + "'False'";
                            sqlCommand.CommandText = string.Format(text, this.Name);
                            sqlCommand.Parameters.AddWithValue("@BillID", billIDArray[obj]);
                            sqlConnection.Open();
                            SqlDataReader sqlDataReader4 = sqlCommand.ExecuteReader();
                            if (sqlDataReader4.HasRows)
                            {
                                // Reading stops as soon as one agreement clears the slot, so the
                                // remaining agreement rows are not converted. The bill stays
                                // listed only if every agreement allows it.
                                while (sqlDataReader4.Read() && !(billIDArray[obj] == ""))
                                {
                                    now = Convert.ToDateTime(sqlDataReader4["StartDate"].ToString());
                                    DateTime dateTime2 = now.AddMonths(Convert.ToInt16(sqlDataReader4["Length"].ToString()));
                                    DateTime dateTime3 = dateTime2;
                                    // CancelDate, CancelTime, StartDate, Length and BillDate must
                                    // be non-NULL. A DBNull becomes an empty string,
                                    // Convert.ToDateTime and Convert.ToInt16 reject that with a
                                    // FormatException, and only SqlException is caught here.
                                    DateTime dateTime4 = Convert.ToDateTime(sqlDataReader4["CancelDate"].ToString());
                                    // The notice end is CancelDate plus CancelTime months. For
                                    // example, notice given in month 11 with CancelTime 3 ends in
                                    // month 14.
                                    dateTime = dateTime4.AddMonths(Convert.ToInt16(sqlDataReader4["CancelTime"].ToString()));
                                    DateTime dateTime5 = dateTime;
                                    // A bill dated inside the term is dropped. With Length 6, a
                                    // BillDate 4 months after StartDate is earlier than the term
                                    // end, so the slot is cleared.
                                    if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) < dateTime2)
                                    {
                                        billIDArray[obj] = "";
                                    }
                                    // The term has ended, but notice given late runs beyond the
                                    // bill date. For example, a 12-month term with notice ending in
                                    // month 14 keeps billing, so a bill in month 13 is dropped. The
                                    // bill stays listed only when BillDate is at or past the term end
                                    // and notice ends at or before BillDate.
                                    if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) >= dateTime2 && dateTime > Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()))
                                    {
                                        billIDArray[obj] = "";
                                    }
                                }
                            }
                        }
                        catch (SqlException e4)
                        {
                            this.SqlExceptionError(e4);
                            return false;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }

                }
                obj++;
            }
            // One timestamp is shared by every update in this run.
            DateTime now2 = DateTime.Now;
            for (int j = 0; j < billIDArray.Length; j++)
            {
                if (!string.IsNullOrEmpty(billIDArray[j]))
                {
                    if (flag)
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string text_comp = "";
                            string[] array = new string[7];
                            array[0] = "UPDATE Bill SET LastBill = 'True', DateModified = ";
                            array[1] = "@DateModified";
                            array[2] = ", UserModified = ";
                            array[3] = "@UserModified";
                            array[4] = " WHERE BillID = ";
                            array[5] = "@BillID";
                            // The extra condition leaves bills that are already marked untouched,
                            // so running this again does not change their DateModified or
                            // UserModified.
                            array[6] = " AND LastBill = 'False'";
                            text_comp = string.Concat(array);
                            sqlCommand.CommandText = string.Format(text_comp, this.Name);
                            sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now2));
                            sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                            sqlCommand.Parameters.AddWithValue("@BillID", billIDArray[j]);
                            sqlConnection.Open();
                            // The row count is not read, so a bill that was already marked, and so
                            // updated zero rows, still reaches the log call below.
                            int num3 = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException e6)
                        {
                            this.SqlExceptionError(e6);
                            return false;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                        // The log entry is written only when the update did not throw. Earlier
                        // bills in the loop stay updated if a later one fails and the method
                        // returns false.
                        this.InsertLogEntry(Supplier.SqlTransactionType.Update, "Bill", billIDArray[j]);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the entry at index type from the array that GetBillAmountArray builds for this
        /// bill. type is also passed to that method, and it must be a valid index into the returned
        /// array.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            // The short is widened to int for indexing. A negative type, or one at or past the
            // array length, throws IndexOutOfRangeException.
            return this.GetBillAmountArray(billID, type)[(int)type];
        }
    }
}
