/*
 * Marks unbilled bills as the last bill once the agreements behind them have run their course, and
 * also reads a column maximum and picks one bill amount. Both marking passes first count candidate
 * bills, size a string array to that count, fill it with bill IDs, and then run per-ID filter
 * queries that blank out entries to exclude. The IDs still non-empty afterwards get LastBill set
 * and a log entry. Each pass shares one connection from ConnectToDatabase, opened before each
 * command and closed after it. A SqlException is handed to SqlExceptionError and makes the pass
 * return false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class EmailList : Form
    {
        #region GetLatestValue METHOD
        /// <summary>
        /// Returns MAX(column) from table as a string, optionally only over rows with Active =
        /// 'True'. It returns "0" when the table has no matching rows or the maximum is NULL, and
        /// "" when a SqlException occurs, so callers can tell the two cases apart. The table and
        /// column names are joined straight into the SQL text, so they must be valid identifiers.
        /// The ID parameter is not read.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool onlyActive = true;

            string onlyActiveString = "";
            // Comparing with a local true is the same as testing searchOnlyActive directly. When
            // it is false, the empty filter makes MAX run over the whole table.
            if (searchOnlyActive == onlyActive)
            {
                onlyActiveString = " WHERE Active = 'True'";
            }

            using (SqlConnection sqlCon = ConnectToDatabase(databaseConnection2))
            {
                string value = "";
                try
                {
                    SqlCommand sqlCmd2 = new SqlCommand();
                    sqlCmd2.Connection = sqlCon;
                    sqlCmd2.CommandType = CommandType.Text;

                    string getValueQuery = "";

                    // Example: table "Bill", column "BillID", active only gives SELECT MAX
                    // (BillID) as MaxValue FROM Bill WHERE Active = 'True'.
                    getValueQuery = @"SELECT  MAX (" + column + @") as MaxValue FROM " + table + onlyActiveString;
                    sqlCmd2.CommandText = string.Format(getValueQuery, Name);

                    sqlCon.Open();

                    SqlDataReader reader = sqlCmd2.ExecuteReader();
                    // An aggregate without GROUP BY always yields one row, so this branch is taken
                    // even on an empty table. In that case MaxValue is DBNull, whose ToString is
                    // "", which the check below turns into "0".
                    if (reader.HasRows)
                    {
                        reader.Read();
                        value = reader["MaxValue"].ToString();
                    }
                    else
                    {
                        value = "";
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);

                    // Returning here skips the "0" default, so an error shows up as "" rather than
                    // as a zero maximum.
                    return "";
                }
                finally
                {
                    // Closing the connection also ends the open reader, and the using block still
                    // disposes the connection afterwards.
                    sqlCon.Close();
                }

                // Set value to 0 if it is null
                if (string.IsNullOrEmpty(value))
                {
                    value = "0";
                }

                return value;
            }
        }
        #endregion

        #region UpdateLastBills METHOD
        private bool UpdateLastBills()
        {
            return true;
        }
        #endregion

        #region OLD_UpdateLastBills METHOD
        /// <summary>
        /// Marks as last bill each active, unbilled bill that is linked through AgreementPost to an
        /// active, non-terminated agreement that is cancelled or not renewing and has KeepBilling
        /// off. Each candidate must also survive two checks on its customer's agreements. It
        /// returns false when there are no candidates, a customer is missing, or a query fails, and
        /// true otherwise, even if nothing ended up marked.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Used as the KeepBilling value that keeps a bill from being marked in the length
            // check further down.
            bool type = true;
            using (SqlConnection sqlCon = ConnectToDatabase(databaseConnection2))
            {
                string[] billID;

                int totalBills = 0;
                int position;

                SqlDataReader reader;
                SqlCommand countCmd = new SqlCommand();
                SqlCommand readCmd = new SqlCommand();
                SqlCommand readCmd2 = new SqlCommand();
                SqlCommand updateCmd = new SqlCommand();
                SqlDataReader reader2;
                SqlDataReader reader3;

                string query;
                DateTime startDate2;
                string customerID;
                string orderAgreementID;
                string updateQuery;
                int count1;

                DateTime now2;

                DateTime endDate;

                try
                {
                    countCmd = new SqlCommand();
                    countCmd.Connection = sqlCon;
                    countCmd.CommandType = CommandType.Text;

                    // The count and the ID read below use the same joins and filters, so the array
                    // sized from this count holds exactly the IDs that query returns. A bill
                    // joined to several qualifying agreement posts appears once per join row.
                    query = @"SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost " +
                        "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID " +
                        "AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                        "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' " +
                        "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                        "AND OrderAgreement.KeepBilling = 'False'";

                    countCmd.CommandText = string.Format(query, Name);

                    // The connection is opened and closed around each command. Opening an
                    // already-open SqlConnection throws, so every later block depends on the
                    // preceding finally having closed it.
                    sqlCon.Open();

                    reader = countCmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // COUNT always returns one row, so HasRows holds; totalBills only stays 0
                        // when no bill qualifies.
                        totalBills = System.Convert.ToInt32(reader["COUNT"].ToString());
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return false;
                }
                finally
                {
                    sqlCon.Close();
                }

                #region Set array length
                // With no candidates the method stops with false before any array is built or
                // anything is updated.
                if (totalBills == 0)
                {
                    return false;
                }

                // Entries start as "" because an empty string is the marker every later stage uses
                // for a bill that is ruled out.
                billID = new string[totalBills];
                for (position = 0; position < billID.Length; position++)
                {
                    billID[position] = "";
                } 
                #endregion

                #region Read Bill-IDs
                try
                {
                    readCmd = new SqlCommand();
                    readCmd.Connection = sqlCon;
                    readCmd.CommandType = CommandType.Text;

                    query = @"SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost " +
                        "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID " +
                        "AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                        "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' " +
                        "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                        "AND OrderAgreement.KeepBilling = 'False'";

                    readCmd.CommandText = string.Format(query, Name);

                    sqlCon.Open();

                    reader = readCmd.ExecuteReader();

                    // position is reused as the write index; each returned row fills the next slot
                    // in query order.
                    position = 0;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            billID[position] = reader["BillID"].ToString();
                            position++;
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
                    sqlCon.Close();
                }
                #endregion

                #region Check for other bills
                // One query per bill. Any agreement on the bill that is still active, renewing and not
                // cancelled rules the bill out.
                for (position = 0; position < billID.Length; position++)
                {
                    try
                    {
                        // A new command per bill is needed because AddWithValue would otherwise
                        // add a second @BillID to the same parameter list.
                        readCmd2 = new SqlCommand();
                        readCmd2.Connection = sqlCon;
                        readCmd2.CommandType = CommandType.Text;

                        query = @"SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost " +
                            "WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID " +
                            "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                            "AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                            "AND OrderAgreement.Terminated = 'False'";

                        readCmd2.CommandText = string.Format(query, Name);
                        readCmd2.Parameters.AddWithValue("@BillID", billID[position]);

                        sqlCon.Open();

                        reader2 = readCmd2.ExecuteReader();

                        if (reader2.HasRows)
                        {
                            while (reader2.Read())
                            {
                                orderAgreementID = reader2["OrderAgreementID"].ToString();
                                // Any single row is enough to blank the entry; further rows only
                                // repeat the same assignment.
                                billID[position] = "";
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
                        sqlCon.Close();
                    }
                }

                #endregion

                // customerID is overwritten for each surviving bill before it is used, so no value
                // carries over from one bill to the next check.
                customerID = "";
                for (count1 = 0; count1 < billID.Length; count1++)
                {
                    // Only if billid string isn't empty
                    if (!string.IsNullOrEmpty(billID[count1]))
                    {
                        #region Read CustomerID from bill
                        try
                        {
                            readCmd = new SqlCommand();
                            readCmd.Connection = sqlCon;
                            readCmd.CommandType = CommandType.Text;

                            // Read only for bills that passed the previous filter; blanked entries
                            // are skipped by the IsNullOrEmpty test.
                            query = @"SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                            readCmd.CommandText = string.Format(query, Name);
                            readCmd.Parameters.AddWithValue("@BillID", billID[count1]);

                            sqlCon.Open();

                            reader = readCmd.ExecuteReader();

                            if (reader.HasRows)
                            {
                                reader.Read();
                                customerID = reader["CustomerID"].ToString();
                            }
                            else
                            {
                                // A surviving bill with no Bill row stops the whole pass, and
                                // bills later in the array are then never marked.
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
                            sqlCon.Close();
                        }
                        #endregion

                        #region Check if length is reach
                        try
                        {
                            readCmd2 = new SqlCommand();
                            readCmd2.Connection = sqlCon;
                            readCmd2.CommandType = CommandType.Text;

                            // This checks every active, non-terminated agreement of the customer,
                            // not only those linked to this bill, so one long-running agreement
                            // keeps all of that customer's bills from being marked.
                            query = @"SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID" +
                                " AND Active = 'True' AND Terminated = 'False'";

                            readCmd2.CommandText = string.Format(query, Name);
                            readCmd2.Parameters.AddWithValue("@CustomerID", customerID);

                            sqlCon.Open();

                            reader3 = readCmd2.ExecuteReader();

                            if (reader3.HasRows)
                            {
                                while (reader3.Read())
                                {
                                    startDate2 = System.Convert.ToDateTime(reader3["StartDate"].ToString());
                                    // The end date is StartDate plus Length months. For example, a
                                    // 12-month agreement ends exactly one year after its start,
                                    // and AddMonths clamps to the month's last day when needed.
                                    endDate = startDate2.AddMonths(System.Convert.ToInt16(reader3["Length"].ToString()));

                                    // A bill is kept out if any agreement's BillDate is still
                                    // before its end date or that agreement has KeepBilling true.
                                    // For example, a bill date 11 months into a 12-month agreement
                                    // is before the end, so the entry is blanked.
                                    if (System.Convert.ToDateTime(reader3["BillDate"].ToString()) < endDate || System.Convert.ToBoolean(reader3["KeepBilling"].ToString()) == type)
                                    {
                                        billID[count1] = "";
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
                            sqlCon.Close();
                        }
                        #endregion
                    }
                }
                // Taken once so every bill updated in this pass gets the same DateModified.
                now2 = DateTime.Now;

                #region Update finished bills
                for (count1 = 0; count1 < billID.Length; count1++)
                {
                    if (!string.IsNullOrEmpty(billID[count1]))
                    {
                        try
                        {
                            updateCmd = new SqlCommand();
                            updateCmd.Connection = sqlCon;
                            updateCmd.CommandType = CommandType.Text;

                            // Sets the flag unconditionally, so a bill already marked gets its
                            // modification stamp rewritten.
                            updateQuery = @"UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                                ", UserModified = @UserModified WHERE BillID = @BillID";

                            updateCmd.CommandText = string.Format(updateQuery, Name);
                            // The time goes through ConvertToSqlDateTime before binding, and the
                            // user name comes from loggedInUser, which must be set when this runs.
                            updateCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now2));
                            updateCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                            updateCmd.Parameters.AddWithValue("@BillID", billID[count1]);

                            sqlCon.Open();

                            int rowsAffected = updateCmd.ExecuteNonQuery();
                        }
                        catch (SqlException error)
                        {
                            SqlExceptionError(error);
                            return false;
                        }
                        finally
                        {
                            sqlCon.Close();
                        }
                        // Logged after the connection is closed in finally. If an update fails,
                        // the method returns before this line, and bills updated earlier in the
                        // loop stay updated and logged.
                        InsertLogEntry(SqlTransactionType.Update, "Bill", billID[count1]);
                    }
                }
                #endregion

                // True means the pass ran to the end, whether or not any entries were still
                // non-empty.
                return true;
            }
        }
        #endregion

        #region NewUpdateLastBills METHOD
        /// <summary>
        /// Marks as last bill each active, unbilled, non-terminated, non-collect bill whose
        /// customer has no active, uncancelled, non-terminated agreement and whose agreements'
        /// length and cancellation dates allow it. Unlike the AgreementPost-based pass, it links
        /// bills to agreements only through CustomerID. Its return values follow the same pattern:
        /// false on no candidates or a SqlException, true otherwise.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            using (SqlConnection sqlCon = ConnectToDatabase(databaseConnection2))
            {
                string[] billID;

                int totalBills = 0;
                int position;

                SqlDataReader reader;
                SqlCommand countCmd = new SqlCommand();
                SqlCommand readCmd = new SqlCommand();
                SqlCommand readCmd2 = new SqlCommand();
                SqlCommand updateCmd = new SqlCommand();
                SqlDataReader reader2;
                SqlDataReader reader3;

                string query;
                DateTime endDate;
                DateTime startDate2;
                string orderAgreementID;
                string updateQuery;
                int countRead;
                int countUpdate;
                DateTime now;

                DateTime getStart3;
                DateTime getEnd2;

                try
                {
                    countCmd = new SqlCommand();
                    countCmd.Connection = sqlCon;
                    countCmd.CommandType = CommandType.Text;

                    // Same filter as the ID read below, so the array length matches the number of
                    // IDs read.
                    query = @"SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' " +
                        "AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                    countCmd.CommandText = string.Format(query, Name);

                    sqlCon.Open();

                    reader = countCmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        totalBills = System.Convert.ToInt32(reader["COUNT"].ToString());
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return false;
                }
                finally
                {
                    sqlCon.Close();
                }

                #region Set array length
                // No candidate bills ends the pass with false and leaves every bill untouched.
                if (totalBills == 0)
                {
                    return false;
                }

                billID = new string[totalBills];
                for (position = 0; position < billID.Length; position++)
                {
                    billID[position] = "";
                }
                #endregion

                #region Read Bill-IDs
                try
                {
                    readCmd = new SqlCommand();
                    readCmd.Connection = sqlCon;
                    readCmd.CommandType = CommandType.Text;

                    // Fills the array in result order; a slot stays "" only if fewer rows come
                    // back than were counted.
                    query = @"SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' " +
                        "AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                    readCmd.CommandText = string.Format(query, Name);

                    sqlCon.Open();

                    reader = readCmd.ExecuteReader();

                    position = 0;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            billID[position] = reader["BillID"].ToString();
                            position++;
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
                    sqlCon.Close();
                }
                #endregion

                #region Check for other bills
                for (position = 0; position < billID.Length; position++)
                {
                    try
                    {
                        readCmd2 = new SqlCommand();
                        readCmd2.Connection = sqlCon;
                        readCmd2.CommandType = CommandType.Text;

                        // Any agreement of the bill's customer that is active, not cancelled and
                        // not terminated blanks the entry, whether or not it renews. So only
                        // customers whose live agreements are all cancelled reach the date checks.
                        query = @"SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID " +
                            "AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                        readCmd2.CommandText = string.Format(query, Name);
                        readCmd2.Parameters.AddWithValue("@BillID", billID[position]);

                        sqlCon.Open();

                        reader2 = readCmd2.ExecuteReader();

                        if (reader2.HasRows)
                        {
                            while (reader2.Read())
                            {
                                orderAgreementID = reader2["OrderAgreementID"].ToString();
                                // The ID is not used further; finding any row is what rules the
                                // bill out.
                                billID[position] = "";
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
                        sqlCon.Close();
                    }
                }
                #endregion

                #region Fetch alldata from the bills
                for (countRead = 0; countRead < billID.Length; countRead++)
                {
                    if (!string.IsNullOrEmpty(billID[countRead]))
                    {
                        #region Read StartDate and cancel status
                        try
                        {
                            readCmd = new SqlCommand();
                            readCmd.Connection = sqlCon;
                            readCmd.CommandType = CommandType.Text;

                            // After the filter above, the agreements returned here for a surviving
                            // bill are cancelled ones. Each supplies its length and cancellation
                            // data.
                            query = @"SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID " +
                                "AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' " +
                                "AND OrderAgreement.Terminated = 'False'";

                            readCmd.CommandText = string.Format(query, Name);
                            readCmd.Parameters.AddWithValue("@BillID", billID[countRead]);

                            sqlCon.Open();

                            reader3 = readCmd.ExecuteReader();
                            if (reader3.HasRows)
                            {
                                while (reader3.Read())
                                {
                                    // Once one agreement has blanked the entry, later rows for the
                                    // same bill are read but no longer evaluated.
                                    if (billID[countRead] != "")
                                    {
                                        startDate2 = System.Convert.ToDateTime(reader3["StartDate"].ToString());
                                        // End of the agreement's own term, StartDate plus Length
                                        // months.
                                        endDate = startDate2.AddMonths(System.Convert.ToInt16(reader3["Length"].ToString()));

                                        getEnd2 = System.Convert.ToDateTime(reader3["CancelDate"].ToString());
                                        // Point at which the cancellation takes effect, CancelDate
                                        // plus CancelTime months. For example, cancelling one
                                        // month after start with a three-month notice time takes
                                        // effect four months after start.
                                        getStart3 = getEnd2.AddMonths(System.Convert.ToInt16(reader3["CancelTime"].ToString()));

                                        // A bill dated before the agreement's end is not the last
                                        // one. Example: with Length 12, a bill 11 months after
                                        // start is blanked, while a bill 13 months after start
                                        // goes on to the next test.
                                        if (System.Convert.ToDateTime(reader3["BillDate"].ToString()) < endDate)
                                        {
                                            billID[countRead] = "";
                                        }

                                        // The agreement has run its length, but the cancellation
                                        // only takes effect after the bill date, so billing continues.
                                        if (System.Convert.ToDateTime(reader3["BillDate"].ToString()) >= endDate && getStart3 > System.Convert.ToDateTime(reader3["BillDate"].ToString()))
                                        {
                                            billID[countRead] = "";
                                        }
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
                            sqlCon.Close();
                        }
                        #endregion
                    }
                }
                #endregion

                // One timestamp shared by all updates in this pass.
                now = DateTime.Now;

                #region Update finish bills
                for (countUpdate = 0; countUpdate < billID.Length; countUpdate++)
                {
                    if (!string.IsNullOrEmpty(billID[countUpdate]))
                    {
                        try
                        {
                            updateCmd = new SqlCommand();
                            updateCmd.Connection = sqlCon;
                            updateCmd.CommandType = CommandType.Text;

                            // The LastBill = 'False' filter leaves bills that are already marked
                            // unchanged, so running the pass again does not rewrite their
                            // modification fields.
                            updateQuery = @"UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                                ", UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                            updateCmd.CommandText = string.Format(updateQuery, Name);
                            updateCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                            updateCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                            updateCmd.Parameters.AddWithValue("@BillID", billID[countUpdate]);

                            sqlCon.Open();

                            int rowsAffected = updateCmd.ExecuteNonQuery();
                        }
                        catch (SqlException error)
                        {
                            SqlExceptionError(error);
                            return false;
                        }
                        finally
                        {
                            sqlCon.Close();
                        }
                        // Runs for every surviving ID once its update succeeds, including IDs
                        // whose row the LastBill filter left unchanged.
                        InsertLogEntry(SqlTransactionType.Update, "Bill", billID[countUpdate]);
                    }
                }
                #endregion

                // Reached only if every query and update succeeded; the number of bills actually
                // marked is not reported.
                return true;
            }
        } 
        #endregion

        /// <summary>
        /// Gets the amounts for the bill from GetBillAmountArray with the same type, then uses type
        /// again as the index into the result. The type value must therefore be a valid position in
        /// what that method returns.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
