/*
 * Flags unbilled bills as last bills by setting LastBill to 'True' once their agreements have run
 * out, and reads one amount from a bill's amount array. OLD_UpdateLastBills and NewUpdateLastBills
 * follow the same pipeline: count the candidate bills, load their IDs into an array of that size,
 * clear entries that agreement queries disqualify, then update and log each entry that is left.
 * The array is the state every pass shares, and an empty string in a slot marks a bill that must
 * not be updated. Each command opens the one SqlConnection and closes it again. Both methods
 * return false when there are no candidates or a SqlException occurs (after SqlExceptionError),
 * and true otherwise.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BackupFiles : Form
    {
        /// <summary>
        /// Candidate bills are active, unbilled bills linked through AgreementPost to an active,
        /// unterminated agreement that is canceled or not renewing and does not keep billing. The
        /// later passes narrow that set before LastBill is set.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {

            // Holds true only so that the KeepBilling check further down can compare against it;
            // it is never changed.
            bool exitCode = true;

            SqlConnection cnn = new SqlConnection();

            // The same connection object is opened and closed around every command below. Each
            // finally block closes it so that the next Open call does not fail on a connection
            // that is already open.
            cnn = ConnectToDatabase(databaseConnection2);

            //Script for checking how many that will be updated
            int updateLastBillCount = 0;
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = cnn;
                cmd2.CommandType = CommandType.Text;

                string scriptX = "";
                // The WHERE clause is the same as in the ID query below, so this count is the
                // number of rows that query is expected to return.
                scriptX = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                // The script has no format placeholders, so string.Format returns it unchanged and
                // this.Name is not inserted.
                cmd2.CommandText = string.Format(scriptX, this.Name);
                cnn.Open();

                SqlDataReader rdr2 = cmd2.ExecuteReader();
                // COUNT returns a single row, so this branch runs whenever the query succeeds; a
                // count of zero leaves updateLastBillCount at 0.
                if (rdr2.HasRows == true)
                {
                    rdr2.Read();
                    updateLastBillCount = Convert.ToInt32(rdr2["COUNT"].ToString());
                }

            }
            catch (SqlException oSqlException)
            {
                SqlExceptionError(oSqlException);
                // An SQL failure ends the whole run with false once SqlExceptionError has handled
                // it; nothing has been written at this point.
                return false;
            }
            finally
            {
                cnn.Close();
            }


            //Script for gatting all BillID that will be updated
            string[] updateLastBillIDs = new string[updateLastBillCount];
            
            // Every slot starts as an empty string because that is the marker later passes use for
            // a bill that must not be updated. With zero candidates the method returns false, the
            // same result as an SQL error.
            if (updateLastBillIDs.Length > 0)
            {
                for (int i3 = 0; i3 < updateLastBillIDs.Length; i3++)
                {
                    updateLastBillIDs[i3] = "";
                }
            }
            else
            {
                return false;
            }

     

            try
            {
                int updateLastBillIDCount = 0;

                SqlCommand cmd3 = new SqlCommand();
                cmd3.Connection = cnn;
                cmd3.CommandType = CommandType.Text;

                string scriptX2 = "";
                scriptX2 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                cmd3.CommandText = string.Format(scriptX2, this.Name);
                cnn.Open();

                SqlDataReader rdr3 = cmd3.ExecuteReader();

                updateLastBillIDCount = 0;
                if (rdr3.HasRows == true)
                {
                    while (rdr3.Read())
                    {
                        // Slots are filled in reader order. A bill joined to several qualifying
                        // agreement posts yields one row per post, so the same BillID can fill
                        // more than one slot.
                        updateLastBillIDs[updateLastBillIDCount] = rdr3["BillID"].ToString();
                        updateLastBillIDCount++;
                    }
                }
            }
            catch (SqlException oSqlException)
            {
                SqlExceptionError(oSqlException);
                return false;
            }
            finally
            {
                cnn.Close();
            }



            // First exclusion pass, one query per slot. A single matching row is enough to clear
            // the slot, and any further rows only clear it again.
            for (int l = 0; l < updateLastBillIDs.Length; l++)
            {
                try
                {

                    SqlCommand cmd5 = new SqlCommand();
                    cmd5.Connection = cnn;
                    cmd5.CommandType = CommandType.Text;

                    string scriptX44 = "";
                    scriptX44 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    cmd5.CommandText = string.Format(scriptX44, this.Name);
                    cmd5.Parameters.AddWithValue("@BillID", updateLastBillIDs[l]);
                    cnn.Open();

                    SqlDataReader rdr5 = cmd5.ExecuteReader();

                    string returnOrderAgreementID = "";

                    if (rdr5.HasRows == true)
                    {
                        while (rdr5.Read())
                        {
                            returnOrderAgreementID = rdr5["OrderAgreementID"].ToString();

                            // Any active, renewing agreement on this bill that is neither
                            // canceled nor terminated keeps the bill out of the update.
                            updateLastBillIDs[l] = "";

                        }
                    }
                }
                catch (SqlException oSqlException)
                {
                    SqlExceptionError(oSqlException);
                    return false;
                }
                finally
                {
                    cnn.Close();
                }
            }



            DateTime billableYearDate = DateTime.Now;
            DateTime currentDateTime = DateTime.Now;

            string customerID = "";

            // Second exclusion pass, run only for slots that still hold an ID. It finds the bill's
            // customer and then checks every active, unterminated agreement of that customer, not
            // only the agreements linked to the bill.
            for (int l = 0; l < updateLastBillIDs.Length; l++)
            {

                if (!string.IsNullOrEmpty(updateLastBillIDs[l]))
                {

                    try
                    {

                        SqlCommand cmd4 = new SqlCommand();
                        cmd4.Connection = cnn;
                        cmd4.CommandType = CommandType.Text;

                        string scriptX2x = "";
                        scriptX2x = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        cmd4.CommandText = string.Format(scriptX2x, this.Name);
                        cmd4.Parameters.AddWithValue("@BillID", updateLastBillIDs[l]);
                        cnn.Open();

                        SqlDataReader rdr4 = cmd4.ExecuteReader();

                            // A bill with no row stops the whole run after the message box, and no
                            // bill is flagged because the update loop has not started yet.
                            if (rdr4.HasRows == true)
                            {
                            rdr4.Read();
                               
                                    // customerID is shared across iterations but is reassigned
                                    // here before each use.
                                    customerID = rdr4["CustomerID"].ToString();
                            }
                            else
                            {
                                MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            
                        }
                    catch (SqlException oSqlException)
                    {
                        SqlExceptionError(oSqlException);
                        return false;
                    }
                    finally
                    {
                        cnn.Close();
                    }



                    try
                    {

                        SqlCommand cmd3 = new SqlCommand();
                        cmd3.Connection = cnn;
                        cmd3.CommandType = CommandType.Text;

                        string scriptX3 = "";
                        scriptX3 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                        cmd3.CommandText = string.Format(scriptX3, this.Name);
                        cmd3.Parameters.AddWithValue("@CustomerID", customerID);
                        cnn.Open();

                        SqlDataReader rdr3 = cmd3.ExecuteReader();

                        if (rdr3.HasRows == true)
                        {
                            while (rdr3.Read())
                            {
                                currentDateTime = Convert.ToDateTime(rdr3["StartDate"].ToString());
                                // Term end is StartDate plus Length months; a StartDate of
                                // 2020-01-01 with Length 12 gives 2021-01-01. Length goes through
                                // Convert.ToInt16, so it must be a whole number within the Int16
                                // range.
                                billableYearDate = currentDateTime.AddMonths(Convert.ToInt16(rdr3["Length"].ToString()));

                                // The slot is cleared if any one of the customer's agreements has
                                // a BillDate before its term end or has KeepBilling set, since
                                // exitCode is true. With a term end of 2021-01-01, a BillDate of
                                // 2020-12-01 clears the slot, while 2021-01-01 leaves it unless
                                // KeepBilling is true.
                                if(Convert.ToDateTime(rdr3["BillDate"].ToString()) < billableYearDate || Convert.ToBoolean(rdr3["KeepBilling"].ToString()) == exitCode)
                                {
                                    updateLastBillIDs[l] = "";
                                }

                            }
                        }
                    }
                    catch (SqlException oSqlException)
                    {
                        SqlExceptionError(oSqlException);
                        return false;
                    }
                    finally
                    {
                        cnn.Close();
                    }

                }
            }



            DateTime currentDate = DateTime.Now;

            //Variable for counting
            int updateCount = 0;

            //Uppdatera Bill med LastBill
            for (int k = 0; k < updateLastBillIDs.Length; k++)
            {
                // Each remaining ID gets its own UPDATE and its own connection open. Bills updated
                // before a later SQL error stay updated, because no transaction spans the loop.
                if (!string.IsNullOrEmpty(updateLastBillIDs[k]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = cnn;
                        cmd.CommandType = CommandType.Text;

                        string script = "";
                        script = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";

                        cmd.CommandText = string.Format(script, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                        // A null user name is sent as DBNull so that the parameter still carries a
                        // value; a plain null value would leave the parameter unsupplied when the
                        // command runs.
                        cmd.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@BillID", updateLastBillIDs[k]);
                        cnn.Open();
                        updateCount = cmd.ExecuteNonQuery();
                    }
                    catch (SqlException oSqlException)
                    {
                        SqlExceptionError(oSqlException);
                        return false;
                    }
                    finally
                    {
                        cnn.Close();
                    }
                    // The log entry is written after the connection is closed, once per updated
                    // ID, and only when the update did not throw.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", updateLastBillIDs[k]);
                }
            }

            return true;
        }



        /// <summary>
        /// Chooses candidates from Bill's own flags instead of agreement posts and links bills to
        /// agreements by CustomerID. It also takes the notice period into account before setting
        /// LastBill.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection cnn = new SqlConnection();

            cnn = ConnectToDatabase(databaseConnection2);

            //Script for checking how many bills will be updated
            int updateLastBillCount = 0;
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = cnn;
                cmd2.CommandType = CommandType.Text;

                string scriptX = "";
                // Candidates are active bills that are not billed, not terminated and not marked
                // Collect. No join is involved, so each bill appears once.
                scriptX = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                cmd2.CommandText = string.Format(scriptX, this.Name);
                cnn.Open();

                SqlDataReader rdr2 = cmd2.ExecuteReader();
                if (rdr2.HasRows == true)
                {
                    rdr2.Read();
                    updateLastBillCount = Convert.ToInt32(rdr2["COUNT"].ToString());
                }
            }
            catch (SqlException oSqlException)
            {
                SqlExceptionError(oSqlException);
                return false;
            }
            finally
            {
                cnn.Close();
            }


            //Script for gatting all BillID that will be updated
            string[] updateLastBillIDs;
            updateLastBillIDs = new string[updateLastBillCount];

            if (updateLastBillIDs.Length > 0)
            {
                for (int i3 = 0; i3 < updateLastBillIDs.Length; i3++)
                {
                    updateLastBillIDs[i3] = "";
                }
            }
            else
            {
                // As in OLD_UpdateLastBills, zero candidates returns false before any database
                // write.
                return false;
            }



            try
            {
                int updateLastBillIDCount = 0;

                SqlCommand cmd3 = new SqlCommand();
                cmd3.Connection = cnn;
                cmd3.CommandType = CommandType.Text;

                string scriptX2 = "";
                scriptX2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                cmd3.CommandText = string.Format(scriptX2, this.Name);
                cnn.Open();

                SqlDataReader rdr3 = cmd3.ExecuteReader();

                updateLastBillIDCount = 0;
                if (rdr3.HasRows == true)
                {
                    while (rdr3.Read())
                    {
                        // The array was sized from the count query, and this query uses the same
                        // filter, so the reader is expected to yield that many rows.
                        updateLastBillIDs[updateLastBillIDCount] = rdr3["BillID"].ToString();
                        updateLastBillIDCount++;
                    }
                }
            }
            catch (SqlException oSqlException)
            {
                SqlExceptionError(oSqlException);
                return false;
            }
            finally
            {
                cnn.Close();
            }



            //Kolla om fakturan finns i aktiva avtal

            for (int l = 0; l < updateLastBillIDs.Length; l++)
            {
                try
                {

                    // A bill whose customer has any active agreement that is neither canceled nor
                    // terminated is excluded. Unlike the old pass, renewal is not checked, and
                    // agreements are matched through the customer rather than through
                    // AgreementPost.
                    SqlCommand cmd5 = new SqlCommand();
                    cmd5.Connection = cnn;
                    cmd5.CommandType = CommandType.Text;

                    string scriptX44 = "";
                    scriptX44 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    cmd5.CommandText = string.Format(scriptX44, this.Name);
                    cmd5.Parameters.AddWithValue("@BillID", updateLastBillIDs[l]);
                    cnn.Open();

                    SqlDataReader rdr5 = cmd5.ExecuteReader();

                    string returnOrderAgreementID = "";

                    if (rdr5.HasRows == true)
                    {
                        while (rdr5.Read())
                        {
                            returnOrderAgreementID = rdr5["OrderAgreementID"].ToString();

                            updateLastBillIDs[l] = "";

                        }
                    }
                }
                catch (SqlException oSqlException)
                {
                    SqlExceptionError(oSqlException);
                    return false;
                }
                finally
                {
                    cnn.Close();
                }
            }



            // These hold values from the agreement row read most recently. Each row is judged on
            // its own values, so earlier rows do not affect the checks on later ones.
            DateTime startDate = new DateTime();
            DateTime plusDate = new DateTime();
            DateTime currentYearDate = new DateTime();
            DateTime billableYearDate = DateTime.Now;

            DateTime newBillableYearDate = DateTime.Now;
            DateTime newPlusDate = new DateTime();

            for (int l = 0; l < updateLastBillIDs.Length; l++)
            {
                if (!string.IsNullOrEmpty(updateLastBillIDs[l]))
                {

                    try
                    {

                        SqlCommand cmd3 = new SqlCommand();
                        cmd3.Connection = cnn;
                        cmd3.CommandType = CommandType.Text;

                        string scriptX3 = "";
                        // Canceled agreements are not filtered out here. A bill still in the array
                        // has no active agreement that is both uncanceled and unterminated, so
                        // every row returned belongs to a canceled agreement.
                        scriptX3 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        cmd3.CommandText = string.Format(scriptX3, this.Name);
                        cmd3.Parameters.AddWithValue("@BillID", updateLastBillIDs[l]);
                        cnn.Open();

                        SqlDataReader rdr3 = cmd3.ExecuteReader();

                        if (rdr3.HasRows == true)
                        {
                            // The loop stops as soon as the slot is cleared, so the remaining
                            // agreement rows are not read.
                            while (rdr3.Read()  && updateLastBillIDs[l] !="" )
                            {
                                startDate = Convert.ToDateTime(rdr3["StartDate"].ToString());
                                billableYearDate = startDate.AddMonths(Convert.ToInt16(rdr3["Length"].ToString()));
                                newBillableYearDate = billableYearDate;

                                // Notice end is CancelDate plus CancelTime months; a CancelDate of
                                // 2020-11-01 with CancelTime 3 gives 2021-02-01. Values pass
                                // through ToString, and only SqlException is caught here, so a
                                // conversion failure on a column value propagates to the caller.
                                plusDate = Convert.ToDateTime(rdr3["CancelDate"].ToString());
                                newPlusDate = plusDate.AddMonths(Convert.ToInt16(rdr3["CancelTime"].ToString()));

                                currentYearDate = newPlusDate;

                                // A bill dated before the agreement's term end is excluded; with a
                                // term end of 2021-01-01, a BillDate of 2020-12-15 clears the
                                // slot.
                                if (Convert.ToDateTime(rdr3["BillDate"].ToString()) < billableYearDate)
                                {
                                    updateLastBillIDs[l] = "";
                                }

                                // A bill dated at or after the term end is still kept out while
                                // the notice period runs past its bill date. With a term ending
                                // 2021-01-01 and notice ending 2021-02-01, a bill dated 2021-01-15
                                // is skipped; one dated 2021-02-01 stays a candidate.
                                if (Convert.ToDateTime(rdr3["BillDate"].ToString()) >= billableYearDate && currentYearDate > Convert.ToDateTime(rdr3["BillDate"].ToString()))
                                {
                                    updateLastBillIDs[l] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException oSqlException)
                    {
                        SqlExceptionError(oSqlException);
                        return false;
                    }
                    finally
                    {
                        cnn.Close();
                    }
                }
            }



            DateTime currentDate = DateTime.Now;

            int updateCount = 0;

            //Uppdatera Bill med LastBill
            for (int k = 0; k < updateLastBillIDs.Length; k++)
            {
                // A bill gets here only if each agreement row read for it passed both date checks,
                // or if its customer has no active, unterminated agreement at all, since an empty
                // result clears nothing.
                if (!string.IsNullOrEmpty(updateLastBillIDs[k]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = cnn;
                        cmd.CommandType = CommandType.Text;

                        string script = "";
                        // The extra LastBill = 'False' condition means the update changes no row
                        // for a bill that is already flagged, so its DateModified and UserModified
                        // stay as they were.
                        script = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                        cmd.CommandText = string.Format(script, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                        cmd.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@BillID", updateLastBillIDs[k]);
                        cnn.Open();
                        updateCount = cmd.ExecuteNonQuery();
                    }
                    catch (SqlException oSqlException)
                    {
                        SqlExceptionError(oSqlException);
                        return false;
                    }
                    finally
                    {
                        cnn.Close();
                    }
                    // The log entry is written even when the update changed no row because the
                    // bill already had LastBill set.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", updateLastBillIDs[k]);
                }
            }

            return true;
        }



        /// <summary>
        /// type is passed to GetBillAmountArray and is also used as the index into the collection
        /// it returns, so it must lie within that collection's bounds.
        /// </summary>
        private double GetBillAmount( string billID , short type)
        {
            var billAmountArray = GetBillAmountArray(billID,type);
            return billAmountArray[type];
        }


    }

}
