/*
 * Reads the latest or highest value from a table and chooses which open bills get flagged
 * LastBill. Each method takes a connection from ConnectToDatabase(databaseConnection2), runs one
 * query at a time, and closes the connection in finally; the same connection object is reopened
 * for the next step. Any SqlException goes to SqlExceptionError, and the method then returns "" or
 * false. The bill methods work in phases: count the candidates, collect their IDs into an array,
 * blank out IDs that fail the agreement rules, then update each remaining bill and log it through
 * InsertLogEntry. An empty string in that array always means the bill is left alone.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using System.Net.Mail;
using System.Management;

using BarcodeLib;

namespace Ekonomi
{
    public partial class Verification : Form
    {
        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), which is the last
        /// identity value generated for that table. If searchOnlyActive is true, the row must also
        /// have Active = 'True'. Returns the value as text. It returns "0" when no row matches or
        /// the value is null or empty, and "" after reporting a SqlException, so a caller can tell
        /// failure from an empty result only by "" versus "0".
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            #region Old function
            string queryAddition = "";
            // searchOnlyActive2 is always true, so the filter is added exactly when
            // searchOnlyActive is true.
            bool searchOnlyActive2 = true;

            if (searchOnlyActive == searchOnlyActive2)
            {
                // The filter starts with AND because it follows the ID condition in the WHERE
                // clause.
                queryAddition = " AND Active = 'True'";
            }

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string value = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                // table, column and ID go into the text as identifiers, so they must be names SQL
                // Server accepts in these positions; table is also passed as a string literal to
                // IDENT_CURRENT.
                sqlQuery = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + queryAddition;
                sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

                connection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    // If several rows share that identity value, the loop keeps the value of the
                    // last row read.
                    while (sqlReader.Read())
                    {
                        value = sqlReader[column].ToString();
                    }
                }
                else
                {
                    value = "0";
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return "";
            }
            finally
            {
                connection.Close();
            }

            // A DBNull column reads as "" through ToString and is turned into "0" here, so a null
            // latest value looks the same as zero.
            if (String.IsNullOrEmpty(value) == true)
            {
                value = "0";
            }

            return value;
            #endregion
        }
        /// <summary>
        /// Returns the largest value of column in table as text, taken over all rows or only over
        /// rows with Active = 'True'. Like the older variant, it returns "0" when there is no value
        /// and "" after a SqlException has been reported.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            #region New function
            string queryAddition = "";
            bool searchOnlyActive2 = true;

            if (searchOnlyActive == searchOnlyActive2)
            {
                // Here the filter opens the WHERE clause itself, because the MAX query has no
                // other condition.
                queryAddition = " WHERE Active = 'True'";
            }

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string value = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                // Example: if the column holds 3, 7 and 5, MaxValue is 7 and the method returns
                // "7". For a text column, MAX compares the values as strings.
                sqlQuery = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + " " + queryAddition;

                sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

                connection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                // An aggregate without GROUP BY always yields exactly one row, even for an empty
                // table. So this branch reads that single row, and a MAX over no rows arrives as
                // NULL.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    value = sqlReader["MaxValue"].ToString();
                }
                else
                {
                    value = "";
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return "";
            }
            finally
            {
                connection.Close();
            }

            // Example: on an empty table, MAX gives NULL, ToString gives "", and this step turns
            // it into "0".
            if (String.IsNullOrEmpty(value) == true)
            {
                value = "0";
            }

            return value;
            #endregion
        }

        /// <summary>
        /// Always returns true and changes nothing in the database.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }

        /// <summary>
        /// Flags as LastBill every active, unbilled bill posted on an agreement that is canceled or
        /// not set to renew, provided the customer's agreements are past their term and none of
        /// them keeps billing. Returns false when there are no candidates or a query fails, and
        /// true after the updates.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            #region Old function
            int counter = 0;

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                // A candidate is an active, unbilled bill linked through an active AgreementPost
                // to an agreement that is active, not terminated, either canceled or not renewing,
                // and not KeepBilling. The ID query below uses the same joins and filters, so the
                // array sized from this count holds every ID it returns.
                sqlQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

                connection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    counter = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }

                // Having no candidates returns false, the same value a SQL error gives; finally
                // still closes the connection.
                if (counter == 0)
                {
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

            // The array is sized from the count, and every slot starts as "", the marker later
            // steps read as "do not update".
            string[] billIDs = new string[counter];

            for (int i = 0; i < billIDs.Length; i++)
            {
                billIDs[i] = "";
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

                // Reopening works because the Close in the previous finally left the connection
                // closed but reusable.
                connection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                // counter is reset here and reused as the write index into billIDs.
                counter = 0;
                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read() == true)
                    {
                        // The count and this list both include a bill once per matching
                        // AgreementPost row, so one bill can fill several slots.
                        billIDs[counter] = sqlReader["BillID"].ToString();
                        counter++;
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

            for (int i = 0; i < billIDs.Length; i++)
            {
                //Skip bills that belong to an active, renewing agreement that is not canceled
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sqlQuery = "";
                    sqlQuery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDs[i]);

                    connection.Open();

                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                    if (sqlReader.HasRows == true)
                    {
                        // Any returned row blanks the slot; the agreement IDs themselves are not
                        // kept.
                        while (sqlReader.Read() == true)
                        {
                            billIDs[i] = "";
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

            DateTime startDate = DateTime.Now;
            DateTime finalDate;
            // customerID is overwritten for each bill that is still kept.
            string customerID = "";

            for (int i = 0; i < billIDs.Length; i++)
            {
                // Only bills that survived the renewal check are looked up here.
                if (string.IsNullOrEmpty(billIDs[i]) == false)
                {
                    //Get the CustomerID
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string sqlQuery = "";
                        sqlQuery = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
                        sqlCommand.Parameters.AddWithValue("@BillID", billIDs[i]);

                        connection.Open();

                        SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                        if (sqlReader.HasRows == true)
                        {
                            sqlReader.Read();
                            customerID = sqlReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // Updates happen only in the final loop, so stopping here leaves every
                            // bill unchanged.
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
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string sqlQuery = "";
                        // This checks every active, non-terminated agreement of the bill's
                        // customer, not only the agreement the bill is posted on.
                        sqlQuery = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID);

                        connection.Open();

                        SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                        if (sqlReader.HasRows == true)
                        {
                            while (sqlReader.Read() == true)
                            {
                                startDate = Convert.ToDateTime(sqlReader["StartDate"].ToString());
                                // finalDate is the end of the agreement term: StartDate plus
                                // Length months. Example: with Length 12, a BillDate 11 months
                                // after the start is before finalDate, so the bill is dropped; a
                                // BillDate 12 months after the start is not.
                                finalDate = startDate.AddMonths(Convert.ToInt16(sqlReader["Length"].ToString()));

                                // One matching agreement is enough to drop the bill, and
                                // KeepBilling set on any of the customer's agreements also drops
                                // it.
                                if ((Convert.ToDateTime(sqlReader["BillDate"].ToString()) < finalDate) || (Convert.ToBoolean(sqlReader["KeepBilling"].ToString()) == true))
                                {
                                    billIDs[i] = "";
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

            // The time is taken once, so every bill updated in this run gets the same
            // DateModified.
            DateTime dateModified = DateTime.Now;

            //Then update the bills
            for (int i = 0; i < billIDs.Length; i++)
            {
                if (String.IsNullOrEmpty(billIDs[i]) == false)
                {
                    // Attempt to update the bill
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string sqlQuery = "";
                        // The timestamp is formatted by ConvertToSqlDateTime and written into the
                        // text, while the user name and BillID are passed as parameters. A null
                        // user name becomes DBNull, which stores UserModified as NULL.
                        sqlQuery = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(dateModified) + "', UserModified = @UserModified WHERE BillID = @BillID";
                        sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
                        sqlCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand.Parameters.AddWithValue("@BillID", billIDs[i]);

                        connection.Open();

                        int result = sqlCommand.ExecuteNonQuery();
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
                    
                    // Attempt to create the logentry
                    InsertLogEntry(SqlTransactionType.Update,"Bill",billIDs[i]);
                }
            }
            // Also returns true when every candidate was dropped and nothing was updated.
            return true;
            #endregion
        }

        /// <summary>
        /// Flags as LastBill the open bills whose customer has no running agreement and whose
        /// agreements are past both the term end and the cancellation notice. Returns false when
        /// there are no candidates or a query fails, and true otherwise.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            #region New function
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            int counter = 0;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                // Candidates come from Bill alone: active, not billed, not terminated and not set
                // to Collect. There is no join, so each bill is counted once, and the ID query
                // below uses the same filter.
                sqlQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

                connection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    counter = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }

                if (counter == 0)
                {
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

            string[] billIDs = new string[counter];

            for (int i = 0; i < billIDs.Length; i++)
            {
                billIDs[i] = "";
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand.CommandText = String.Format(sqlQuery, this.Name);

                connection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                counter = 0;
                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read() == true)
                    {
                        billIDs[counter] = sqlReader["BillID"].ToString();
                        counter++;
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

            for (int i = 0; i < billIDs.Length; i++)
            {
                //Skip bills that belong to an active agreement that is not canceled
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sqlQuery = "";
                    // The join is on CustomerID, so a bill is dropped if its customer has any
                    // active, non-canceled, non-terminated agreement, whichever agreement the bill
                    // came from.
                    sqlQuery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDs[i]);

                    connection.Open();

                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                    if (sqlReader.HasRows == true)
                    {
                        while (sqlReader.Read() == true)
                        {
                            billIDs[i] = "";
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

            // After the previous loop, a kept bill's customer has only canceled agreements among
            // its active, non-terminated ones, or none at all; a customer with no such rows keeps
            // the bill, and it gets marked.
            DateTime startDate = DateTime.Now;
            DateTime cancelDate = DateTime.Now;
            DateTime finalDate;
            DateTime cancelDate2;

            for (int i = 0; i < billIDs.Length; i++)
            {
                if (string.IsNullOrEmpty(billIDs[i]) == false)
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string sqlQuery = "";
                        sqlQuery = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
                        sqlCommand.Parameters.AddWithValue("@BillID", billIDs[i]);

                        connection.Open();

                        SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                        if (sqlReader.HasRows == true)
                        {
                            // The billIDs[i] != "" test stops reading once the bill has been
                            // dropped, so the first agreement that drops it decides the outcome.
                            while ((sqlReader.Read() == true) && (billIDs[i] != ""))
                            {
                                startDate = Convert.ToDateTime(sqlReader["StartDate"].ToString());
                                finalDate = startDate.AddMonths(Convert.ToInt16(sqlReader["Length"].ToString()));

                                cancelDate = Convert.ToDateTime(sqlReader["CancelDate"].ToString());
                                // cancelDate2 is the end of the notice period: CancelDate plus
                                // CancelTime months.
                                cancelDate2 = cancelDate.AddMonths(Convert.ToInt16(sqlReader["CancelTime"].ToString()));


                                // A BillDate that is still inside the term drops the bill.
                                if (Convert.ToDateTime(sqlReader["BillDate"].ToString()) < finalDate)
                                {
                                    billIDs[i] = "";
                                }

                                // A bill past the term but still inside the notice period is also
                                // dropped, so a bill is kept only when BillDate is on or after
                                // both finalDate and cancelDate2. Example: Length 12, CancelTime
                                // 3, canceled 10 months after the start. The term ends at month 12
                                // and the notice ends at month 13, so a BillDate at month 12 is
                                // dropped here and one at month 13 is kept.
                                if ((Convert.ToDateTime(sqlReader["BillDate"].ToString()) >= finalDate) && (cancelDate2 > Convert.ToDateTime(sqlReader["BillDate"].ToString())))
                                {
                                    billIDs[i] = "";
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

            DateTime modifiedDate = DateTime.Now;

            //Then update the bills
            for (int i = 0; i < billIDs.Length; i++)
            {
                if (String.IsNullOrEmpty(billIDs[i]) == false)
                {
                    // Attempt to update the bill
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string sqlQuery = "";
                        // The LastBill = 'False' condition leaves bills that are already flagged
                        // untouched, so on a rerun their DateModified and UserModified keep their
                        // earlier values.
                        sqlQuery = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(modifiedDate) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        sqlCommand.CommandText = String.Format(sqlQuery, this.Name);
                        sqlCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand.Parameters.AddWithValue("@BillID", billIDs[i]);

                        connection.Open();

                        int result = sqlCommand.ExecuteNonQuery();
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

                    // Attempt to create the logentry
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIDs[i]);
                }
            }
            return true;
            #endregion
        }

        /// <summary>
        /// Passes billID and type to GetBillAmountArray, then uses type again as the index into the
        /// array it returns. A type outside that array's bounds throws IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] amount = GetBillAmountArray(billID, type);

            return amount[type];
        }
    }
}
