/*
 * Marks unbilled bills as final bills by setting Bill.LastBill to 'True' once the agreements
 * behind them are ending, and reads a single bill amount. Both update methods take the same path.
 * A COUNT query sizes a string array, a second query fills it with candidate BillIDs, filtering
 * passes blank out entries, and a last pass updates and logs each entry that is still non-empty.
 * They share one connection from ConnectToDatabase, which each query block opens and its finally
 * closes again, so the blocks run strictly one after another. A SqlException goes to
 * SqlExceptionError and makes the method return false, as does finding no candidate bills.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class FileLink :
        Form
    {

        /// <summary>
        /// Older rule set. Candidates are active, unbilled bills posted on an active, unterminated
        /// agreement with KeepBilling off that is canceled or not renewing. A candidate survives
        /// only if none of its posting agreements is still active, renewing, non-canceled and
        /// unterminated. It must also pass a check on every active, unterminated agreement of its
        /// customer: each agreement's BillDate has reached StartDate plus Length months, and its
        /// KeepBilling is off. Returns true after marking, and false when there are no candidates,
        /// a customer is missing or a SqlException occurs.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            int
                numberOfBills = 0;
            int
                i;
            int
                ii;
            string[]
                billID;
            SqlConnection
                databaseConnection = new SqlConnection();
            // The connection returned here serves every command below. Each try opens it and its
            // finally closes it, because opening a SqlConnection that is already open throws.
            databaseConnection =
                ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand
                    cmd = new SqlCommand();
                cmd.Connection =
                    databaseConnection;
                cmd.CommandType =
                    CommandType.Text;
                // The join runs through AgreementPost, so a bill posted on several matching
                // agreements is counted once per posting. The ID query below lists it the same
                // number of times, so it can fill several array slots.
                string
                    ColdQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                cmd.CommandText =
                    string.Format(ColdQuery, this.Name);
                databaseConnection.Open();
                SqlDataReader
                    myReader = cmd.ExecuteReader();
                // The count comes back as one row in the COUNT column and is parsed through its
                // string form. Without a row, numberOfBills stays 0.
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    numberOfBills =
                        Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return
                    false;
            }
            finally
            {
                databaseConnection.Close();
            }
            // No candidates ends the run with false, the same result a SQL error gives, so the
            // return value alone does not separate the two cases.
            if (numberOfBills == 0)
            {
                return false;
            }
            billID =
                new string[numberOfBills];
            // Pre-filling with empty strings makes any slot the ID query does not reach count as
            // dropped, because every later pass skips empty entries.
            for (ii = 0; ii < billID.Length; ii++)
            {
                billID[ii] =
                    "";
            }
            try
            {
                SqlCommand
                    cmd = new SqlCommand();
                cmd.Connection =
                    databaseConnection;
                cmd.CommandType =
                    CommandType.Text;
                // This uses the same WHERE clause as the count, so with unchanged data the rows
                // fill the array exactly; i is the next free slot.
                string
                    ColdQuery = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                cmd.CommandText =
                    string.Format(ColdQuery, this.Name);
                databaseConnection.Open();
                SqlDataReader
                    myReader = cmd.ExecuteReader();
                i = 0;
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        billID[i] =
                            myReader["BillID"].ToString();
                        i = i + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return
                    false;
            }
            finally
            {
                databaseConnection.Close();
            }
            // A bill that is still linked to any active, renewing, non-canceled, unterminated agreement is
            // dropped. Its agreement is still running, so this is not a final bill.
            for (i = 0; i < billID.Length; i++)
            {
                try
                {
                    SqlCommand
                        cmd = new SqlCommand();
                    cmd.Connection =
                        databaseConnection;
                    cmd.CommandType =
                        CommandType.Text;
                    string
                        ColdQuery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    cmd.CommandText =
                        string.Format(ColdQuery, this.Name);
                    // The bill ID is bound as a parameter rather than placed into the SQL text.
                    cmd.Parameters.AddWithValue("@BillID", billID[i]);
                    databaseConnection.Open();
                    SqlDataReader
                        myReader = cmd.ExecuteReader();
                    string
                        orderAgreementID =
                            "";
                    // Any returned row blanks the bill. Blanking is the only way a bill is
                    // dropped, and no later step puts a blanked ID back.
                    if (myReader.HasRows == true)
                    {
                        while (myReader.Read() == true)
                        {
                            orderAgreementID =
                                myReader["OrderAgreementID"].ToString();
                            billID[i] =
                                "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return
                        false;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }
            DateTime
                billDate =
                    DateTime.Now,
                startDate =
                    DateTime.Now;
            string
                customerID =
                    "";
            // Second filter. It finds the bill's customer, then checks every active, unterminated
            // agreement of that customer, not only the agreements the bill is posted on.
            for (i = 0; i < billID.Length;  i++)
            {
                if (String.IsNullOrEmpty(billID[i]) == false)
                {                    
                    try
                    {
                        SqlCommand
                            cmd = new SqlCommand();
                        cmd.Connection =
                            databaseConnection;
                        cmd.CommandType =
                            CommandType.Text;
                        string
                            ColdQuery = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        cmd.CommandText =
                            string.Format(ColdQuery, this.Name);
                        cmd.Parameters.AddWithValue("@BillID", billID[i]);
                        databaseConnection.Open();
                        SqlDataReader
                            myReader = cmd.ExecuteReader();
                        if (myReader.HasRows == true)
                        {
                            myReader.Read();
                            customerID =
                                myReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // A missing Bill row aborts the whole run. No UPDATE has run at this
                            // point, so no bill has been marked yet.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return
                                false;
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return
                            false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                    try
                    {
                        SqlCommand
                            cmd = new SqlCommand();
                        cmd.Connection =
                            databaseConnection;
                        cmd.CommandType =
                            CommandType.Text;
                        string
                            ColdQuery = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        cmd.CommandText =
                            string.Format(ColdQuery, this.Name);
                        cmd.Parameters.AddWithValue("@CustomerID", customerID);
                        databaseConnection.Open();
                        SqlDataReader
                            myReader = cmd.ExecuteReader();
                        if (myReader.HasRows == true)
                        {
                            // One failing agreement is enough to drop the bill. For example, a
                            // StartDate in March with Length 12 gives an end in March of the next
                            // year; a BillDate in February of that year is earlier, so the bill is
                            // blanked. KeepBilling true blanks it regardless of dates.
                            while (myReader.Read() == true)
                            {
                                startDate =
                                    Convert.ToDateTime(myReader["StartDate"].ToString());
                                //Slut är StartDate + Length.
                                DateTime
                                    slut =
                                        startDate.AddMonths(Convert.ToInt16(myReader["Length"].ToString()));
                                if (Convert.ToDateTime(myReader["BillDate"].ToString()) < slut || Convert.ToBoolean(myReader["KeepBilling"].ToString()) == true)
                                {
                                    billID[i] =
                                        "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return
                            false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
            }
            // One timestamp, taken once here, is written as DateModified for every bill marked in
            // this pass.
            billDate =
                DateTime.Now;
            for (ii = 0; ii < billID.Length; ii++)
            {
                if (String.IsNullOrEmpty(billID[ii]) == false)
                {
                    // Each UPDATE commits on its own, outside any transaction. A SqlException
                    // returns false after the earlier bills in this loop were already marked and
                    // logged.
                    try
                    {
                        SqlCommand
                            cmd = new SqlCommand();
                        cmd.Connection =
                            databaseConnection;
                        cmd.CommandType =
                            CommandType.Text;
                        string
                            ColdQuery = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        cmd.CommandText =
                            string.Format(ColdQuery, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(billDate));
                        // A null UserName is stored as an empty string.
                        cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@BillID", billID[ii]);
                        databaseConnection.Open();
                        int
                            noOfrows =
                                cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return
                            false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                    // The log entry is written only after the UPDATE ran without throwing and the
                    // finally has closed the connection.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[ii]);
                }
            }
            return
                true;
        }

        /// <summary>
        /// Current rule set. Candidates are active bills that are not billed, not terminated and
        /// not marked Collect, with no agreement join. A candidate is dropped if its customer has
        /// any active, non-canceled, unterminated agreement. Survivors are then tested against each
        /// remaining active, unterminated agreement of that customer, using the term end and the
        /// notice end. Bills that pass and are not yet marked get LastBill set. Returns true after
        /// marking, and false when there are no candidates or a SqlException occurs.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            int
                numberOfBills = 0;
            int
                i;
            int
                ii;
            string[]
                billID;
            SqlConnection
                databaseConnection = new SqlConnection();
            databaseConnection =
                ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand
                    cmd = new SqlCommand();
                cmd.Connection =
                    databaseConnection;
                cmd.CommandType =
                    CommandType.Text;
                // This count reads only Bill, so each bill is counted once and takes exactly one
                // array slot.
                string
                    ColdQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd.CommandText =
                    string.Format(ColdQuery, this.Name);
                databaseConnection.Open();
                SqlDataReader
                    myReader = cmd.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    numberOfBills =
                        Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return
                    false;
            }
            finally
            {
                databaseConnection.Close();
            }
            if (numberOfBills == 0)
            {
                return false;
            }
            billID =
                new string[numberOfBills];
            // Empty slots mean a dropped bill here as well; the later passes test each entry with
            // IsNullOrEmpty.
            for (ii = 0; ii < billID.Length; ii++)
            {
                billID[ii] =
                    "";
            }
            try
            {
                SqlCommand
                    cmd = new SqlCommand();
                cmd.Connection =
                    databaseConnection;
                cmd.CommandType =
                    CommandType.Text;
                string
                    ColdQuery = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd.CommandText =
                    string.Format(ColdQuery, this.Name);
                databaseConnection.Open();
                SqlDataReader
                    myReader = cmd.ExecuteReader();
                i = 0;
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        billID[i] =
                            myReader["BillID"].ToString();
                        i = i + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return
                    false;
            }
            finally
            {
                databaseConnection.Close();
            }
            // First filter. Agreements are matched through the bill's CustomerID, so any active,
            // non-canceled, unterminated agreement of that customer drops the bill, whichever
            // agreement the bill belongs to.
            for (i = 0; i < billID.Length; i++)
            {
                try
                {
                    SqlCommand
                        cmd = new SqlCommand();
                    cmd.Connection =
                        databaseConnection;
                    cmd.CommandType =
                        CommandType.Text;
                    string
                        ColdQuery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    cmd.CommandText =
                        string.Format(ColdQuery, this.Name);
                    cmd.Parameters.AddWithValue("@BillID", billID[i]);
                    databaseConnection.Open();
                    SqlDataReader
                        myReader = cmd.ExecuteReader();
                    string
                        orderAgreementID =
                            "";
                    if (myReader.HasRows == true)
                    {
                        while (myReader.Read() == true)
                        {
                            orderAgreementID =
                                myReader["OrderAgreementID"].ToString();
                            billID[i] =
                                "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return
                        false;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }
            DateTime
                billDate =
                    DateTime.Now,
                startDate =
                    DateTime.Now,
                cancelDate =
                    DateTime.Now,
                cleanCancelDate =
                    DateTime.Now;
            // Second filter. It reads the customer's active, unterminated agreements, which after
            // the first filter can only be canceled ones. When the query returns no rows, the
            // entry stays non-empty and the bill is marked.
            for (i = 0; i < billID.Length; i++)
            {
                if (String.IsNullOrEmpty(billID[i]) == false)
                {
                    try
                    {
                        SqlCommand
                            cmd = new SqlCommand();
                        cmd.Connection =
                            databaseConnection;
                        cmd.CommandType =
                            CommandType.Text;
                        string
                            ColdQuery = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        cmd.CommandText =
                            string.Format(ColdQuery, this.Name);
                        cmd.Parameters.AddWithValue("@BillID", billID[i]);
                        databaseConnection.Open();
                        SqlDataReader
                            myReader = cmd.ExecuteReader();
                        if (myReader.HasRows == true)
                        {
                            // The != "" test stops reading further agreements as soon as one of
                            // them has dropped the bill.
                            while (myReader.Read() == true && billID[i] != "")
                            {
                                startDate =
                                    Convert.ToDateTime(myReader["StartDate"].ToString());
                                //Slut är StartDate + Length och ELLER Kort uppsägn.
                                DateTime
                                    slut =
                                        startDate.AddMonths(Convert.ToInt16(myReader["Length"].ToString()));
                                // The notice end kort is CancelDate plus CancelTime months. For
                                // example, a CancelDate in January with CancelTime 3 gives a
                                // notice end in April of that year.
                                cancelDate =
                                    Convert.ToDateTime(myReader["CancelDate"].ToString());
                                DateTime
                                    kort =
                                        cancelDate.AddMonths(Convert.ToInt16(myReader["CancelTime"].ToString()));
                                cleanCancelDate =
                                    kort;
                                // The bill is kept only when its BillDate has reached the term end
                                // (StartDate plus Length months) and the notice end does not fall
                                // after the BillDate. Otherwise the agreement is still binding at
                                // that bill.
                                if (Convert.ToDateTime(myReader["BillDate"].ToString()) < slut)
                                {
                                    billID[i] =
                                        "";
                                }
                                // For example, with a term end of 2021-01-15 and a notice end of
                                // 2021-06-10, a bill dated 2021-02-01 is dropped, because the
                                // notice period outlasts the bill date.
                                if (Convert.ToDateTime(myReader["BillDate"].ToString()) >= slut && kort > Convert.ToDateTime(myReader["BillDate"].ToString()))
                                {
                                    billID[i] =
                                        "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return
                            false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
            }
            // As in the older method, one timestamp is shared by every UPDATE in the marking pass.
            billDate =
                DateTime.Now;
            for (i = 0; i < billID.Length; i++)
            {
                if (String.IsNullOrEmpty(billID[i]) == false)
                {
                    try
                    {
                        SqlCommand
                            cmd = new SqlCommand();
                        cmd.Connection =
                            databaseConnection;
                        cmd.CommandType =
                            CommandType.Text;
                        // The LastBill = 'False' condition leaves bills marked by an earlier run
                        // unchanged, including their DateModified and UserModified.
                        string
                            ColdQuery = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        cmd.CommandText =
                            string.Format(ColdQuery, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(billDate));
                        cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@BillID", billID[i]);
                        databaseConnection.Open();
                        int
                            noOfrows =
                                cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return
                            false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                    // Runs for each surviving bill once its UPDATE did not throw, whether or not
                    // the UPDATE matched a row.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[i]);
                }
            }
            return
                true;
        }

        /// <summary>
        /// Calls GetBillAmountArray for the bill, then returns the element at index type. The same
        /// type value is passed to that call and used as the index, so it must lie within the
        /// bounds of the returned array.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return
                GetBillAmountArray(billID, type)[type];
        }
    }
}
