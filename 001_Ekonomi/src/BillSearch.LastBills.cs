/*
 * Marks unbilled invoices as last bills by setting Bill.LastBill once their agreements no longer
 * cover later billing, and reads one amount of a bill. Both update routines follow the same path:
 * a count query sizes a string array, a second query fills it with candidate BillIDs, and later
 * per-bill queries blank out the slots of bills that must stay open. Only the BillIDs still
 * non-empty at the end are updated and logged. One connection is shared within each routine,
 * opened just before every command and closed in a finally block. Each routine returns false when
 * there are no candidates or on any SqlException, and true once the loop finishes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Windows.Forms;
using BarcodeLib;
using ZXing;

namespace Ekonomi
{
    public partial class BillSearch : Form
    {
        /// <summary>
        /// Older selection rule: candidates come through AgreementPost links to agreements that are
        /// canceled or not renewing. A bill is dropped if any linked agreement still renews, or if
        /// any active agreement of its customer has not yet reached its end, or if that agreement
        /// is set to keep billing.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            bool returnValue = true;
            // Every query below reuses this one connection, opening it right before execution and
            // closing it in finally, so the next Open finds it closed again.
            SqlConnection databaseConnection = new SqlConnection();
            //Setup connection to database
            databaseConnection = ConnectToDatabase(databaseConnection2);

            int noOfRecords = 0;
            try
            {
                SqlCommand SqlCommand1 = new SqlCommand();
                SqlCommand1.Connection = databaseConnection;
                SqlCommand1.CommandType = CommandType.Text;
                string sqlCommandText1 = "";
                // The join counts one row per qualifying AgreementPost link, so a bill linked
                // twice is counted twice; the ID query below uses the same conditions so its row
                // count matches this number.
                sqlCommandText1 += "SELECT COUNT (Bill.BillID) AS 'COUNT' ";
                sqlCommandText1 += "FROM Bill, OrderAgreement, AgreementPost ";
                sqlCommandText1 += "WHERE Bill.Active = 'True' ";
                sqlCommandText1 += "AND Bill.Billed = 'False' ";
                sqlCommandText1 += "AND Bill.BillID = AgreementPost.BillID ";
                sqlCommandText1 += "AND AgreementPost.Active = 'True' ";
                sqlCommandText1 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                sqlCommandText1 += "AND OrderAgreement.Active = 'True' ";
                sqlCommandText1 += "AND OrderAgreement.Terminated = 'False' ";
                sqlCommandText1 += "AND (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False') ";
                sqlCommandText1 += "AND OrderAgreement.KeepBilling = 'False'";

                // The command text holds no format placeholders, so String.Format returns it
                // unchanged and this.Name is not inserted anywhere.
                SqlCommand1.CommandText = String.Format(sqlCommandText1, this.Name);

                databaseConnection.Open();
                SqlDataReader SqlReader1 = null;
                SqlReader1 = SqlCommand1.ExecuteReader();

                if (SqlReader1.HasRows)
                {
                    SqlReader1.Read();
                    // COUNT returns a single row even when nothing matches, so this reads 0 rather
                    // than skipping the assignment.
                    noOfRecords = Convert.ToInt32(SqlReader1["COUNT"].ToString());
                }
            }
            catch (SqlException exc1)
            {
                SqlExceptionError(exc1);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // No candidates gives false, the same result a database error produces, and no bill is
            // touched.
            if (noOfRecords == 0)
            {
                return false;
            }

            // An empty string marks an excluded or unused slot; every later pass tests
            // IsNullOrEmpty to skip it.
            string[] billsToBeUpdated = new string[noOfRecords];

            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                billsToBeUpdated[i] = "";
            }

            try
            {
                SqlCommand SqlCommand2 = new SqlCommand();
                SqlCommand2.Connection = databaseConnection;
                SqlCommand2.CommandType = CommandType.Text;
                string sqlCommandText2 = "";
                sqlCommandText2 += "SELECT Bill.BillID ";
                sqlCommandText2 += "FROM Bill, OrderAgreement, AgreementPost ";
                sqlCommandText2 += "WHERE Bill.Active = 'True' ";
                sqlCommandText2 += "AND Bill.Billed = 'False' ";
                sqlCommandText2 += "AND Bill.BillID = AgreementPost.BillID ";
                sqlCommandText2 += "AND AgreementPost.Active = 'True' ";
                sqlCommandText2 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                sqlCommandText2 += "AND OrderAgreement.Active = 'True' ";
                sqlCommandText2 += "AND OrderAgreement.Terminated = 'False' ";
                sqlCommandText2 += "AND (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False') ";
                sqlCommandText2 += "AND OrderAgreement.KeepBilling = 'False'";

                SqlCommand2.CommandText = String.Format(sqlCommandText2, this.Name);

                databaseConnection.Open();
                SqlDataReader SqlReader2 = null;
                SqlReader2 = SqlCommand2.ExecuteReader();

                // The counter is reused as the write index, so IDs land in query order from slot
                // 0; this needs the second query to return no more rows than the count.
                noOfRecords = 0;
                if (SqlReader2.HasRows)
                {
                    while (SqlReader2.Read())
                    {
                        billsToBeUpdated[noOfRecords] = SqlReader2["BillID"].ToString();
                        noOfRecords++;
                    }
                }
            }
            catch (SqlException exc1)
            {
                SqlExceptionError(exc1);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // Second filter: a bill linked through AgreementPost to an agreement that is active,
            // uncanceled, renewing and not terminated is still under contract and loses its slot.
            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                try
                {
                    SqlCommand SqlCommand3 = new SqlCommand();
                    SqlCommand3.Connection = databaseConnection;
                    SqlCommand3.CommandType = CommandType.Text;
                    string sqlCommandText3 = "";
                    // An active, renewing, uncanceled, unterminated agreement linked to the invoice through
                    // AgreementPost removes the invoice from the candidates.
                    sqlCommandText3 += "SELECT OrderAgreement.OrderAgreementID ";
                    sqlCommandText3 += "FROM Bill, OrderAgreement, AgreementPost ";
                    sqlCommandText3 += "WHERE Bill.BillID = @BillID ";
                    sqlCommandText3 += "AND Bill.BillID = AgreementPost.BillID ";
                    sqlCommandText3 += "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                    sqlCommandText3 += "AND OrderAgreement.Active = 'True' ";
                    sqlCommandText3 += "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' ";
                    sqlCommandText3 += "AND OrderAgreement.Terminated = 'False'";

                    SqlCommand3.CommandText = String.Format(sqlCommandText3, this.Name);
                    SqlCommand3.Parameters.AddWithValue("@BillID", billsToBeUpdated[i]);

                    databaseConnection.Open();
                    SqlDataReader SqlReader3 = null;
                    SqlReader3 = SqlCommand3.ExecuteReader();

                    string CustomerID = "";
                    if (SqlReader3.HasRows)
                    {
                        while (SqlReader3.Read())
                        {
                            CustomerID = SqlReader3["OrderAgreementID"].ToString();
                            billsToBeUpdated[i] = "";
                        }
                    }
                }
                catch (SqlException exc1)
                {
                    SqlExceptionError(exc1);
                    return false;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }

            // CustomerID2 carries the customer found by the first query of each iteration into the
            // agreement query that follows it.
            DateTime LefthandDate = DateTime.Now;
            DateTime RighthandDate = DateTime.Now;
            string CustomerID2 = "";

            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                // Only bills that survived the renewal filter are checked against their customer's
                // agreement dates.
                if (!String.IsNullOrEmpty(billsToBeUpdated[i]))
                {
                    //Get CustomerID from bill
                    try
                    {
                        SqlCommand SqlCommand4 = new SqlCommand();
                        SqlCommand4.Connection = databaseConnection;
                        SqlCommand4.CommandType = CommandType.Text;
                        string sqlCommandText4 = "";
                        sqlCommandText4 += "SELECT CustomerID FROM Bill ";
                        sqlCommandText4 += "WHERE Bill.BillID = @BillID";

                        SqlCommand4.CommandText = String.Format(sqlCommandText4, this.Name);
                        SqlCommand4.Parameters.AddWithValue("@BillID", billsToBeUpdated[i]);

                        databaseConnection.Open();
                        SqlDataReader SqlReader4 = null;
                        SqlReader4 = SqlCommand4.ExecuteReader();

                        if (SqlReader4.HasRows)
                        {
                            SqlReader4.Read();
                            CustomerID2 = SqlReader4["CustomerID"].ToString();
                        }
                        else
                        {
                            // Updates only happen in the final loop, so aborting here returns
                            // false with no bill changed yet.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    catch (SqlException exc1)
                    {
                        SqlExceptionError(exc1);
                        return false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    //Get OrderAgreement Date
                    try
                    {
                        SqlCommand SqlCommand2 = new SqlCommand();
                        SqlCommand2.Connection = databaseConnection;
                        SqlCommand2.CommandType = CommandType.Text;
                        string sqlCommandText2 = "";
                        sqlCommandText2 += "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement ";
                        // This reads every active, unterminated agreement of the customer, not
                        // only the ones linked to this bill.
                        sqlCommandText2 += "WHERE CustomerID = @CustomerID " + "AND Active = 'True' " + "AND Terminated = 'False'";

                        SqlCommand2.CommandText = String.Format(sqlCommandText2, this.Name);
                        SqlCommand2.Parameters.AddWithValue("@CustomerID", CustomerID2);

                        databaseConnection.Open();
                        SqlDataReader SqlReader2 = null;
                        SqlReader2 = SqlCommand2.ExecuteReader();

                        if (SqlReader2.HasRows)
                        {
                            while (SqlReader2.Read())
                            {
                                LefthandDate = Convert.ToDateTime(SqlReader2["StartDate"].ToString());
                                // The agreement ends Length months after StartDate, e.g. StartDate
                                // 2020-01-15 with Length 12 gives 2021-01-15; AddMonths clamps the
                                // day, so 2020-01-31 plus 1 gives 2020-02-29.
                                RighthandDate = LefthandDate.AddMonths(Convert.ToInt16(SqlReader2["Length"].ToString()));
                                LefthandDate = RighthandDate;
                                // returnValue stays true throughout, so the second test means
                                // KeepBilling is true. A single row passing either test clears the
                                // slot, e.g. BillDate 2020-12-01 before an end of 2021-01-15; the
                                // loop keeps reading remaining rows.
                                if (Convert.ToDateTime(SqlReader2["BillDate"].ToString()) < RighthandDate || Convert.ToBoolean(SqlReader2["KeepBilling"].ToString()) == returnValue)
                                {
                                    billsToBeUpdated[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException exc1)
                    {
                        SqlExceptionError(exc1);
                        return false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
            }
            // One timestamp is taken before the loop so every bill flagged in this run gets the
            // same DateModified.
            DateTime ModifyDate = DateTime.Now;

            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                if (!String.IsNullOrEmpty(billsToBeUpdated[i]))
                {
                    try
                    {
                        SqlCommand SqlCommand2 = new SqlCommand();
                        SqlCommand2.Connection = databaseConnection;
                        SqlCommand2.CommandType = CommandType.Text;

                        string sqlCommandText2 = "";

                        // Only the flag and the audit columns change; the bill's other data stays
                        // as it is.
                        sqlCommandText2 += "UPDATE Bill SET " + "LastBill = 'True'" + ", " + "DateModified = @DateModified" + ", " +
                                           "UserModified = @UserModified";

                        //RecordID
                        sqlCommandText2 += " WHERE " + "BillID = @BillID";
                        SqlCommand2.CommandText = String.Format(sqlCommandText2, this.Name);
                        SqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(ModifyDate));
                        SqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        SqlCommand2.Parameters.AddWithValue("@BillID", billsToBeUpdated[i]);
                        databaseConnection.Open();
                        int SqlResult2 = SqlCommand2.ExecuteNonQuery();
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        // An error here returns false after earlier bills in this loop have
                        // already been updated and logged, and those changes remain.
                        return false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // The log entry is written only after the update ran without a SqlException
                    // and the connection was closed.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billsToBeUpdated[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Newer selection rule: candidates are taken from Bill alone, and agreements are matched
        /// through the bill's CustomerID instead of AgreementPost. A bill is dropped if its
        /// customer has any active, uncanceled, unterminated agreement, or if its BillDate falls
        /// before an agreement's end or inside a notice period extending past that end.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection databaseConnection = new SqlConnection();

            //Setup connection to database
            databaseConnection = ConnectToDatabase(databaseConnection2);

            int noOfRecords = 0;
            try
            {
                SqlCommand SqlCommand1 = new SqlCommand();
                SqlCommand1.Connection = databaseConnection;
                SqlCommand1.CommandType = CommandType.Text;
                string sqlCommandText1 = "";
                // Candidates are active, unbilled, not terminated and not marked Collect;
                // agreement state plays no part in this count.
                sqlCommandText1 += "SELECT COUNT (Bill.BillID) AS 'COUNT' ";
                sqlCommandText1 += "FROM Bill ";
                sqlCommandText1 += "WHERE Bill.Active = 'True' ";
                sqlCommandText1 += "AND Bill.Billed = 'False' ";
                sqlCommandText1 += "AND Bill.Terminated = 'False' ";
                sqlCommandText1 += "AND Bill.Collect = 'False'";

                SqlCommand1.CommandText = String.Format(sqlCommandText1, this.Name);

                databaseConnection.Open();
                SqlDataReader SqlReader1 = null;
                SqlReader1 = SqlCommand1.ExecuteReader();

                if (SqlReader1.HasRows)
                {
                    SqlReader1.Read();
                    noOfRecords = Convert.ToInt32(SqlReader1["COUNT"].ToString());
                }
            }
            catch (SqlException exc1)
            {
                SqlExceptionError(exc1);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            if (noOfRecords == 0)
            {
                return false;
            }

            // The array is sized from the count, so the ID query below must not return more rows
            // than this number; both queries share the same WHERE conditions.
            string[] billsToBeUpdated = new string[noOfRecords];

            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                billsToBeUpdated[i] = "";
            }

            try
            {
                SqlCommand SqlCommand2 = new SqlCommand();
                SqlCommand2.Connection = databaseConnection;
                SqlCommand2.CommandType = CommandType.Text;
                string sqlCommandText2 = "";
                sqlCommandText2 += "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' " + "AND Bill.Billed = 'False' " + "AND Bill.Terminated = 'False' ";
                sqlCommandText2 += "AND Bill.Collect = 'False'";
                SqlCommand2.CommandText = String.Format(sqlCommandText2, this.Name);

                databaseConnection.Open();
                SqlDataReader SqlReader2 = null;
                SqlReader2 = SqlCommand2.ExecuteReader();

                noOfRecords = 0;
                if (SqlReader2.HasRows)
                {
                    while (SqlReader2.Read())
                    {
                        billsToBeUpdated[noOfRecords] = SqlReader2["BillID"].ToString();
                        noOfRecords++;
                    }
                }
            }
            catch (SqlException exc1)
            {
                SqlExceptionError(exc1);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                try
                {
                    SqlCommand SqlCommand3 = new SqlCommand();
                    SqlCommand3.Connection = databaseConnection;
                    SqlCommand3.CommandType = CommandType.Text;
                    string sqlCommandText3 = "";
                    // Any row here means the customer still has a running agreement, so the bill
                    // is not a last bill whichever agreement it came from.
                    sqlCommandText3 += "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    SqlCommand3.CommandText = String.Format(sqlCommandText3, this.Name);
                    SqlCommand3.Parameters.AddWithValue("@BillID", billsToBeUpdated[i]);

                    databaseConnection.Open();
                    SqlDataReader SqlReader3 = null;
                    SqlReader3 = SqlCommand3.ExecuteReader();

                    string CustomerID = "";
                    if (SqlReader3.HasRows)
                    {
                        while (SqlReader3.Read())
                        {
                            CustomerID = SqlReader3["OrderAgreementID"].ToString();
                            billsToBeUpdated[i] = "";
                        }
                    }
                }
                catch (SqlException exc1)
                {
                    SqlExceptionError(exc1);
                    return false;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }

            DateTime LefthandDate = DateTime.Now;
            DateTime RighthandDate = DateTime.Now;
            // newRighthandDate holds the end of the notice period: CancelDate plus CancelTime
            // months.
            DateTime newRighthandDate = DateTime.Now;   //added 2550803 to cater for cancel date / onmonth

            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                if (!String.IsNullOrEmpty(billsToBeUpdated[i]))
                {
                    //Get OrderAgreement Date
                    try
                    {
                        SqlCommand SqlCommand2 = new SqlCommand();
                        SqlCommand2.Connection = databaseConnection;
                        SqlCommand2.CommandType = CommandType.Text;
                        string sqlCommandText2 = "";
                        // Rows here are active, unterminated agreements of the same customer that
                        // failed the previous query's Canceled = 'False' test. If there are none,
                        // the slot survives and the bill is flagged.
                        sqlCommandText2 += "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate, OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";


                        SqlCommand2.CommandText = String.Format(sqlCommandText2, this.Name);
                        SqlCommand2.Parameters.AddWithValue("@BillID", billsToBeUpdated[i]);

                        databaseConnection.Open();
                        SqlDataReader SqlReader2 = null;
                        SqlReader2 = SqlCommand2.ExecuteReader();

                        if (SqlReader2.HasRows)
                        {
                            while (SqlReader2.Read())
                            {
                                LefthandDate = Convert.ToDateTime(SqlReader2["StartDate"].ToString());
                                // Agreement end, e.g. StartDate 2023-01-01 with Length 12 gives
                                // 2024-01-01.
                                RighthandDate = LefthandDate.AddMonths(Convert.ToInt16(SqlReader2["Length"].ToString()));

                                //added 2550803 to cater for cancel date / onmonth
                                DateTime cancelDate = Convert.ToDateTime(SqlReader2["CancelDate"].ToString());
                                // Notice end, e.g. CancelDate 2023-12-01 with CancelTime 3 gives
                                // 2024-03-01. Every row needs a convertible CancelDate and
                                // CancelTime, since this runs before either test.
                                newRighthandDate = cancelDate.AddMonths(Convert.ToInt16(SqlReader2["CancelTime"].ToString()));
                                LefthandDate = newRighthandDate;
                                //added 2550803 to cater for cancel date / onmonth
                                if(Convert.ToDateTime(SqlReader2["BillDate"].ToString()) < RighthandDate)
                                {
                                    billsToBeUpdated[i] = "";
                                    break;

                                }
                                
                                // The bill date falls on or after the agreement end, but the
                                // notice period runs past that end and past the bill date, so
                                // the invoice is still covered.
                                if(Convert.ToDateTime(SqlReader2["BillDate"].ToString()) >= RighthandDate && newRighthandDate > RighthandDate && Convert.ToDateTime(SqlReader2["BillDate"].ToString()) < newRighthandDate)
                                {
                                    // With the dates above, BillDate 2024-02-01 lies on or after
                                    // 2024-01-01 and before 2024-03-01, so it is excluded;
                                    // BillDate 2024-03-15 passes both tests and the bill is
                                    // flagged.
                                    billsToBeUpdated[i] = "";
                                    break;
                                }
                                
                            }
                        }
                    }
                    catch (SqlException exc1)
                    {
                        SqlExceptionError(exc1);
                        return false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
            }
            // One timestamp is shared by every bill flagged in this run.
            DateTime ModifyDate = DateTime.Now;

            for (int i = 0; i < billsToBeUpdated.Length; i++)
            {
                if (!String.IsNullOrEmpty(billsToBeUpdated[i]))
                {
                    try
                    {
                        SqlCommand SqlCommand2 = new SqlCommand();
                        SqlCommand2.Connection = databaseConnection;
                        SqlCommand2.CommandType = CommandType.Text;

                        string sqlCommandText2 = "";

                        sqlCommandText2 += "UPDATE Bill SET " + "LastBill = 'True'" + ", " + "DateModified = @DateModified" + ", " + "UserModified = @UserModified";
                        //RecordID
                        sqlCommandText2 += " WHERE " +  "BillID = @BillID";
                        // Bills already flagged are not stamped again, so their DateModified and
                        // UserModified keep earlier values and ExecuteNonQuery returns 0 for them.
                        sqlCommandText2 += " AND LastBill = 'False'";
                        SqlCommand2.CommandText = String.Format(sqlCommandText2, this.Name);
                        SqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(ModifyDate));
                        SqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        SqlCommand2.Parameters.AddWithValue("@BillID", billsToBeUpdated[i]);
                        databaseConnection.Open();
                        int SqlResult2 = SqlCommand2.ExecuteNonQuery();
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        // Returning false here leaves bills flagged earlier in this loop updated
                        // and logged.
                        return false;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // The log entry is written for each surviving BillID, even when the LastBill =
                    // 'False' condition matched no row.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billsToBeUpdated[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// type serves both as the amount kind passed to GetBillAmountArray and as the index into
        /// the array it returns, so it must fall within that array's bounds.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
