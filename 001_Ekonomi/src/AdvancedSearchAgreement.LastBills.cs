/*
 * Marks unbilled bills as LastBill for the AdvancedSearchAgreement form by querying the Bill and
 * OrderAgreement tables over one SQL connection. Each of the two routines works in the same order.
 * It counts candidate bills, sizes a string array of BillIDs by that count and fills it with a
 * second query that uses the same filter. Per-bill queries then blank out entries that still have
 * ongoing agreements, so an empty string means excluded. Surviving IDs get LastBill = 'True' with
 * a modification date and user, followed by an InsertLogEntry call. Every command opens the shared
 * connection and closes it in a finally block, which lets the next command open it again.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using BarcodeLib;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement : Form
    {
        /// <summary>
        /// Candidate bills here are reached through AgreementPost. A bill survives only if none of
        /// its posted agreements still renews, and if every active, unterminated agreement of its
        /// customer has a BillDate at or past StartDate plus Length months and has KeepBilling off.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // blError only carries false into the SqlException returns; the successful path
            // returns the literal true.
            bool blError = true;

            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            int iCount = 0;
            try
            {
                // find out how many bills are not billed
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string sqlCommand1 = "";
                // Bill is joined to OrderAgreement through AgreementPost, so COUNT counts join
                // rows, not distinct bills: a bill linked by two qualifying AgreementPost rows is
                // counted twice and is read twice by the next query.
                sqlCommand1 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE ";
                sqlCommand1 += "Bill.Active = 'True' ";
                sqlCommand1 += "AND Bill.Billed = 'False' ";
                sqlCommand1 += "AND Bill.BillID = AgreementPost.BillID ";
                sqlCommand1 += "AND AgreementPost.Active = 'True' ";
                sqlCommand1 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                sqlCommand1 += "AND OrderAgreement.Active = 'True' ";
                sqlCommand1 += "AND OrderAgreement.Terminated = 'False' ";
                // The agreement qualifies when it was cancelled or will not renew, and only if
                // KeepBilling is off.
                sqlCommand1 += "AND ( ";
                sqlCommand1 += "OrderAgreement.Canceled = 'True' ";
                sqlCommand1 += "OR OrderAgreement.Renew = 'False' ";
                sqlCommand1 += ") ";
                sqlCommand1 += "AND OrderAgreement.KeepBilling = 'False'";
                // The text has no {0} placeholder, so String.Format returns it unchanged and the
                // form's Name is not inserted; the same holds for every query below.
                sqlCommand.CommandText = String.Format(sqlCommand1, Name);
                sqlConnection1.Open();
                SqlDataReader DataSqlReader1 = sqlCommand.ExecuteReader();
                // COUNT yields one row, so HasRows is only a guard; iCount stays 0 if it is false.
                if (DataSqlReader1.HasRows)
                {
                    DataSqlReader1.Read();
                    iCount = Convert.ToInt32(DataSqlReader1["COUNT"].ToString());
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                blError = false;
                return blError;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // No candidate returns false, the same value a SqlException produces, so the result
            // alone does not tell "nothing to mark" from a failed query.
            if (iCount == 0)
            {
                return false;
            }
            // The array is sized from the count so the next query can fill it by index; entries
            // are preset to "" because an empty string is the marker every later loop uses for an
            // excluded bill.
            string[] sBillIDs = new string[iCount];
            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                sBillIDs[iBillID] = "";  // clear
            }

            try
            {
                // get all bills that are not Billed
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection1;
                sqlCommand2.CommandType = System.Data.CommandType.Text;
                string sqlCommand21 = "";
                // The WHERE clause must stay identical to the count query, because each returned
                // row is written to the next slot of the fixed-size array.
                sqlCommand21 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE ";
                sqlCommand21 += "Bill.Active = 'True' ";
                sqlCommand21 += "AND Bill.Billed = 'False' ";
                sqlCommand21 += "AND Bill.BillID = AgreementPost.BillID ";
                sqlCommand21 += "AND AgreementPost.Active = 'True' ";
                sqlCommand21 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                sqlCommand21 += "AND OrderAgreement.Active = 'True' ";
                sqlCommand21 += "AND OrderAgreement.Terminated = 'False' ";
                sqlCommand21 += "AND ( ";
                sqlCommand21 += "OrderAgreement.Canceled = 'True' ";
                sqlCommand21 += "OR OrderAgreement.Renew = 'False' ";
                sqlCommand21 += ") ";
                sqlCommand21 += "AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand2.CommandText = String.Format(sqlCommand21, Name);
                sqlConnection1.Open();
                SqlDataReader DataSqlReader2 = sqlCommand2.ExecuteReader();
                // iCount is reused as the write index, starting again at slot 0.
                iCount = 0;
                if (DataSqlReader2.HasRows)
                {
                    while (DataSqlReader2.Read())
                    {
                        sBillIDs[iCount] = DataSqlReader2["BillID"].ToString();
                        iCount++;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                blError = false;
                return blError;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // delete those bills with active orderagreements (renewed, not Canceled and not Terminated)
            // they aint ready to be LastBills
            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                // One query per entry. Closing in finally matters here: SqlConnection.Open throws
                // on a connection that is already open, and closing also ends the reader so the
                // next command can run.
                try
                {
                    SqlCommand sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = sqlConnection1;
                    sqlCommand3.CommandType = System.Data.CommandType.Text;
                    string sqlCommand31 = "";
                    // Only agreements tied to this bill through AgreementPost are checked, and
                    // without the AgreementPost.Active test of the earlier queries; a single
                    // active, uncancelled, renewing, unterminated agreement is enough to exclude
                    // the bill.
                    sqlCommand31 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE ";
                    sqlCommand31 += "Bill.BillID = @BillID ";
                    sqlCommand31 += "AND Bill.BillID = AgreementPost.BillID ";
                    sqlCommand31 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                    sqlCommand31 += "AND OrderAgreement.Active = 'True' ";
                    sqlCommand31 += "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' ";
                    sqlCommand31 += "AND OrderAgreement.Terminated = 'False'";
                    sqlCommand3.CommandText = String.Format(sqlCommand31, Name);
                    sqlCommand3.Parameters.AddWithValue("@BillID", sBillIDs[iBillID]);
                    sqlConnection1.Open();
                    SqlDataReader DataSqlReader3 = sqlCommand3.ExecuteReader();
                    String sOrderAgreementID = "";
                    if (DataSqlReader3.HasRows)
                    {
                        while (DataSqlReader3.Read())
                        {
                            sOrderAgreementID = DataSqlReader3["OrderAgreementID"].ToString();
                            // Any returned row blanks the entry; the loop only drains the reader.
                            sBillIDs[iBillID] = "";  // clear
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    blError = false;
                    return blError;
                }
                finally
                {
                    sqlConnection1.Close();
                }
            }

            DateTime dtNow;
            DateTime dtPluss;
            DateTime dtNew;
            DateTime dtNew2;
            dtNow = DateTime.Now;
            dtNew = DateTime.Now;
            string sBillID = "";
            // This second filter works per customer. For each bill still listed it looks up the
            // customer, then checks that customer's agreements against their own billing dates.
            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                if (!String.IsNullOrEmpty(sBillIDs[iBillID]))
                {
                    try
                    {
                        // find out what customer this bill is about
                        SqlCommand sqlCommand5 = new SqlCommand();
                        sqlCommand5.Connection = sqlConnection1;
                        sqlCommand5.CommandType = System.Data.CommandType.Text;
                        String sqlCommand51 = "";
                        sqlCommand51 = "SELECT CustomerID FROM Bill WHERE ";
                        sqlCommand51 += "Bill.BillID = @BillID";
                        sqlCommand5.CommandText = String.Format(sqlCommand51, Name);
                        sqlCommand5.Parameters.AddWithValue("@BillID", sBillIDs[iBillID]);
                        sqlConnection1.Open();
                        SqlDataReader DataSqlReader5 = sqlCommand5.ExecuteReader();
                        // The customer's ID is kept in sBillID and passed as @CustomerID to the
                        // next query.
                        if (DataSqlReader5.HasRows)
                        {
                            DataSqlReader5.Read();
                            sBillID = DataSqlReader5["CustomerID"].ToString();
                        }
                        else
                        {
                            // A listed bill with no Bill row stops the whole run with a message
                            // box and false, before any bill is updated, since updates happen only
                            // in the last loop.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        blError = false;
                        return blError;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    try
                    {
                        // check the customer's active orderagreements
                        SqlCommand sqlCommand6 = new SqlCommand();
                        sqlCommand6.Connection = sqlConnection1;
                        sqlCommand6.CommandType = System.Data.CommandType.Text;
                        String sqlCommand61 = "";
                        // All of the customer's active, unterminated agreements are read, not only
                        // those posted to this bill, and BillDate here comes from OrderAgreement
                        // rather than from Bill.
                        sqlCommand61 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE ";
                        sqlCommand61 += "CustomerID = @CustomerID ";
                        sqlCommand61 += "AND Active = 'True' ";
                        sqlCommand61 += "AND Terminated = 'False'";
                        sqlCommand6.CommandText = String.Format(sqlCommand61, Name);
                        sqlCommand6.Parameters.AddWithValue("@CustomerID", sBillID);
                        sqlConnection1.Open();
                        SqlDataReader DataSqlReader6 = sqlCommand6.ExecuteReader();
                        if (DataSqlReader6.HasRows)
                        {
                            while (DataSqlReader6.Read())
                            {
                                dtNew = Convert.ToDateTime(DataSqlReader6["StartDate"].ToString());
                                // Agreement end is StartDate plus Length months, e.g. a start in
                                // month 1 with Length 12 gives month 13; Length goes through
                                // Convert.ToInt16, so its text must be a whole number within the
                                // short range.
                                dtNew2 = dtNew.AddMonths(Convert.ToInt16(DataSqlReader6["Length"].ToString()));
                                dtPluss = dtNew2;
                                // One row is enough to exclude the bill: BillDate month 12 against
                                // end month 13 blanks it, as does KeepBilling true; BillDate month
                                // 13 with KeepBilling false lets that row pass.
                                if ((Convert.ToDateTime(DataSqlReader6["BillDate"].ToString()) < dtNew2) ||
                                    Convert.ToBoolean(DataSqlReader6["KeepBilling"].ToString()) == true)
                                {
                                    sBillIDs[iBillID] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        blError = false;
                        return blError;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                }
            }
            DateTime dtNow2 = DateTime.Now;
            // Only entries that survived both filters are updated, each with its own command and
            // its own open and close.
            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                if (!String.IsNullOrEmpty(sBillIDs[iBillID]))
                {
                    try
                    {
                        SqlCommand sqlCommand8 = new SqlCommand();
                        sqlCommand8.Connection = sqlConnection1;
                        sqlCommand8.CommandType = System.Data.CommandType.Text;
                        String sqlCommand81 = "";
                        String[] strings8 = new string[3];
                        // LastBill is set without checking its current value, so a bill already
                        // marked gets a new DateModified and UserModified, and an ID listed twice
                        // is updated and logged twice.
                        strings8[0] = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified";
                        strings8[1] = ", UserModified = @UserModified";
                        strings8[2] = " WHERE BillID = @BillID";
                        sqlCommand81 = String.Concat(strings8);
                        sqlCommand8.CommandText = String.Format(sqlCommand81, Name);
                        // All bills in one run share the timestamp taken before the loop.
                        sqlCommand8.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtNow2));
                        // A null UserName is sent as DBNull because a parameter whose value is
                        // plain null is not sent with the command and the query would fail for
                        // lack of it.
                        sqlCommand8.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand8.Parameters.AddWithValue("@BillID", sBillIDs[iBillID]);
                        sqlConnection1.Open();
                        int iRowsAffected = sqlCommand8.ExecuteNonQuery();
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        blError = false;
                        return blError;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                    // This runs after the finally has closed the connection, and only when the
                    // update did not throw, since the catch returns first.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", sBillIDs[iBillID]);
                }
            }
            // true also covers the case where every entry was blanked and nothing was updated.
            return true;
        }

        /// <summary>
        /// Candidates come from Bill alone, with Active true and Billed, Terminated and Collect all
        /// 'False'. Every later filter goes by the bill's customer rather than by AgreementPost. A
        /// bill survives only if no active, unterminated agreement of that customer has Canceled =
        /// 'False'. Each remaining agreement must also have its BillDate at or past both its term
        /// end and its cancellation end.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            /*
             * hitta bills du vet inte ar sent klara
             */
            int iCount = 0;
            try
            {
                // find out how many bills are not billed
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string sqlCommand1 = "";
                // Without a join, COUNT counts one per matching Bill row, so each bill fills one
                // array slot.
                sqlCommand1 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE ";
                sqlCommand1 += "Bill.Active = 'True' ";
                sqlCommand1 += "AND Bill.Billed = 'False' ";
                sqlCommand1 += "AND Bill.Terminated = 'False' ";
                sqlCommand1 += "AND Bill.Collect = 'False'";
                sqlCommand.CommandText = String.Format(sqlCommand1, Name);
                sqlConnection1.Open();
                SqlDataReader DataSqlReader1 = sqlCommand.ExecuteReader();
                if (DataSqlReader1.HasRows)
                {
                    DataSqlReader1.Read();
                    iCount = Convert.ToInt32(DataSqlReader1["COUNT"].ToString());
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Zero candidates gives false, as a SqlException does.
            if (iCount == 0)
            {
                return false;
            }
            string[] sBillIDs = new string[iCount];

            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                sBillIDs[iBillID] = "";  // clear
            }

            try
            {
                // get all bills that are not Billed
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection1;
                sqlCommand2.CommandType = System.Data.CommandType.Text;
                string sqlCommand21 = "";
                // The WHERE clause must match the count above, since each row fills the next slot
                // of an array sized by it.
                sqlCommand21 = "SELECT Bill.BillID FROM Bill WHERE ";
                sqlCommand21 += "Bill.Active = 'True' ";
                sqlCommand21 += "AND Bill.Billed = 'False' ";
                sqlCommand21 += "AND Bill.Terminated = 'False' ";
                sqlCommand21 += "AND Bill.Collect = 'False'";
                sqlCommand2.CommandText = String.Format(sqlCommand21, Name);
                sqlConnection1.Open();
                SqlDataReader DataSqlReader2 = sqlCommand2.ExecuteReader();
                iCount = 0;

                if (DataSqlReader2.HasRows)
                {
                    while (DataSqlReader2.Read())
                    {
                        sBillIDs[iCount] = DataSqlReader2["BillID"].ToString();
                        iCount++;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            /*
             * Radera bills som har active orderAgreements (som inte ar Canceled eller Terminated) de aer inte reddiga att vara LastBills!
             * sparar med andra ord bills som inte har tillhoerande orderAgreements som ar "andrade"
             */
            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                try
                {
                    // Agreements are linked through Bill.CustomerID, so any active, unterminated
                    // agreement of the customer with Canceled = 'False' excludes the bill,
                    // whatever its Renew value.
                    SqlCommand OrderAgreement = new SqlCommand();
                    OrderAgreement.Connection = sqlConnection1;
                    OrderAgreement.CommandType = System.Data.CommandType.Text;
                    String OrderAgreement1 = "";
                    OrderAgreement1 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE ";
                    OrderAgreement1 += "Bill.BillID = @BillID ";
                    OrderAgreement1 += "AND Bill.CustomerID = OrderAgreement.CustomerID ";
                    OrderAgreement1 += "AND OrderAgreement.Active = 'True' ";
                    OrderAgreement1 += "AND OrderAgreement.Canceled = 'False' ";
                    OrderAgreement1 += "AND OrderAgreement.Terminated = 'False'";
                    OrderAgreement.CommandText = String.Format(OrderAgreement1, Name);
                    OrderAgreement.Parameters.AddWithValue("@BillID", sBillIDs[iBillID]);
                    sqlConnection1.Open();
                    SqlDataReader DataSqlOrderAgreement = OrderAgreement.ExecuteReader();

                    if (DataSqlOrderAgreement.HasRows)
                    {
                        while (DataSqlOrderAgreement.Read())
                        {
                            string asd = DataSqlOrderAgreement["OrderAgreementID"].ToString();
                            // One row is enough to blank the entry.
                            sBillIDs[iBillID] = "";
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return false;
                }
                finally
                {
                    sqlConnection1.Close();
                }

            }

            DateTime dtNow;
            DateTime dtPluss;
            DateTime dtNew;
            DateTime dtNew2;
            dtNew = DateTime.Now;
            dtNow = DateTime.Now;
            dtPluss = DateTime.Now;
            /*
             * filtrera foeregaaende lista med bills,
             * Spara bills vars active orderagreements har tagit slut vid BillDate
             * Aer de som ska vara LastBills
             * */
            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                // Entries blanked above are skipped without a query.
                if (!String.IsNullOrEmpty(sBillIDs[iBillID]))
                {
                    try
                    {
                        // For a bill still listed, the rows returned are the customer's active,
                        // unterminated agreements whose Canceled value is not 'False', since the
                        // previous loop removed bills whose customer had such an agreement.
                        SqlCommand CustomerID = new SqlCommand();
                        CustomerID.Connection = sqlConnection1;
                        CustomerID.CommandType = System.Data.CommandType.Text;
                        String CustomerID1 = "";
                        // find the selected customers active orderagreements and check if the bill date is within the agreement
                        CustomerID1 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE ";
                        CustomerID1 += "Bill.BillID = @BillID ";
                        CustomerID1 += "AND Bill.CustomerID = OrderAgreement.CustomerID ";
                        CustomerID1 += "AND OrderAgreement.Active = 'True' ";
                        CustomerID1 += "AND OrderAgreement.Terminated = 'False'";
                        CustomerID.CommandText = String.Format(CustomerID1, Name);
                        CustomerID.Parameters.AddWithValue("@BillID", sBillIDs[iBillID]);
                        sqlConnection1.Open();
                        SqlDataReader DataSqlCustomerID = CustomerID.ExecuteReader();

                        // The two tests below keep a bill only if, for every row, BillDate is on
                        // or after both the term end and the cancellation end: term end month 13,
                        // cancellation end month 15 and BillDate month 16 pass both.
                        if (DataSqlCustomerID.HasRows)
                        {
                            // Reading stops as soon as the entry is blanked, since one failing
                            // agreement is enough; unread rows are discarded when the connection
                            // closes.
                            while (DataSqlCustomerID.Read() && sBillIDs[iBillID] != "")
                            {
                                // StartDate, Length, CancelDate, CancelTime and BillDate must all
                                // be set: a DBNull becomes "" through ToString, which
                                // Convert.ToDateTime and Convert.ToInt16 reject with a
                                // FormatException that the SqlException handler does not catch.
                                dtNow = Convert.ToDateTime(DataSqlCustomerID["StartDate"].ToString());
                                // dtNew is the term end, StartDate plus Length months.
                                dtNew = dtNow.AddMonths(Convert.ToInt16(DataSqlCustomerID["Length"].ToString()));
                                dtPluss = dtNew;
                                dtNow = Convert.ToDateTime(DataSqlCustomerID["CancelDate"].ToString());
                                // dtNew2 is the cancellation end, CancelDate plus CancelTime
                                // months.
                                dtNew2 = dtNow.AddMonths(Convert.ToInt16(DataSqlCustomerID["CancelTime"].ToString()));
                                dtPluss = dtNew2;

                                // Billing has not reached the term end yet, e.g. term end month 13
                                // with BillDate month 12.
                                if ((Convert.ToDateTime(DataSqlCustomerID["BillDate"].ToString()) < dtNew))
                                {
                                    sBillIDs[iBillID] = "";
                                }
                                // If billing has reached the agreement's end but the cancellation
                                // period runs past the bill date, the bill is also kept back. For
                                // example, an end in month 13 with CancelDate in month 12 and
                                // CancelTime 3 gives month 15, which is later than a bill in month 14.
                                if ((Convert.ToDateTime(DataSqlCustomerID["BillDate"].ToString()) >= dtNew) && (dtNew2 > Convert.ToDateTime(DataSqlCustomerID["BillDate"].ToString())))
                                {
                                    sBillIDs[iBillID] = "";
                                }

                            }
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        return false;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                }
            }

            /*
             * Uppdatera de bills som aer sent klara
             * */
            DateTime dtNow2 = DateTime.Now;
            // Final pass over the surviving entries, one UPDATE per bill, all sharing the
            // timestamp taken just above.
            for (int iBillID = 0; iBillID < sBillIDs.Length; iBillID++)
            {
                if (!String.IsNullOrEmpty(sBillIDs[iBillID]))
                {
                    try
                    {
                        SqlCommand UpdateLastBill = new SqlCommand();
                        UpdateLastBill.Connection = sqlConnection1;
                        UpdateLastBill.CommandType = System.Data.CommandType.Text;
                        string UpdateLastBill1 = "";
                        string[] advancedSearch = new string[3];
                        advancedSearch[0] = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified";
                        advancedSearch[1] = ", UserModified = @UserModified";
                        // LastBill = 'False' in the WHERE leaves a bill that is already marked
                        // untouched, so its DateModified and UserModified keep their values and
                        // iRowsAffected is 0.
                        advancedSearch[2] = " WHERE BillID = @BillID AND LastBill = 'False'";
                        UpdateLastBill1 = String.Concat(advancedSearch);
                        UpdateLastBill.CommandText = String.Format(UpdateLastBill1, Name);
                        UpdateLastBill.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtNow2));
                        UpdateLastBill.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        UpdateLastBill.Parameters.AddWithValue("@BillID", sBillIDs[iBillID]);
                        sqlConnection1.Open();
                        int iRowsAffected = UpdateLastBill.ExecuteNonQuery();


                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        return false;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                    // The log entry is written for each surviving bill once its update has run
                    // without error, whether or not a row changed.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", sBillIDs[iBillID]);
                }
            }
            // true even when no bill was marked.
            return true;
        }

        private double GetBillAmount(string billID, short type)
        {
            // type is passed to GetBillAmountArray and also indexes the array it returns, so it
            // must lie within that array's bounds or an IndexOutOfRangeException follows.
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
