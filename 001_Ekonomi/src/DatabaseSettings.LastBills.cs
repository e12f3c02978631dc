/*
 * Flags unbilled bills as last bills when their customer's agreements are running out, and writes
 * a log entry for each bill it flags. OLD_UpdateLastBills and NewUpdateLastBills follow the same
 * pipeline. They count candidate bills, load the candidate IDs into an array of that size, and
 * blank out IDs whose customer still has a qualifying agreement. They then blank more IDs by
 * comparing each agreement's BillDate with the end of its period, and finally update every ID
 * still present. An empty string in the array means "not a last bill", and each later pass skips
 * blank slots. Every block opens and closes the one connection from ConnectToDatabase; any
 * SqlException goes to SqlExceptionError and ends the run with false.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns false when there are no candidates or a step fails, and true otherwise, even if
        /// no bill ends up flagged. Candidates are active, unbilled bills linked through active
        /// AgreementPost rows to active, unterminated agreements. Those agreements must be canceled
        /// or not renewing, and must have KeepBilling off.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            SqlConnection catalogCon = new System.Data.SqlClient.SqlConnection();
            SqlConnection con;
            // con is shared by every command below. Each block opens it and its finally block
            // closes it, so the connection is not held open between blocks.
            con = ConnectToDatabase(databaseConnection2);

            string[] billings;
            int count = 0;

            try
            {
                SqlCommand com = new SqlCommand();
                com.Connection = con;
                com.CommandType = CommandType.Text;
                string query = "";

                // The count sizes the billings array, so its FROM and WHERE must match the ID
                // query below exactly. If the filters differ, the read loop can index past the end
                // of the array or leave slots unfilled.
                query = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost ";
                query = query + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' ";
                query = query + "AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' ";
                query = query + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                query = query + "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' ";
                query = query + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) ";
                query = query + "AND OrderAgreement.KeepBilling = 'False'";

                com.CommandText = String.Format(query, (this.Name));

                con.Open();
                SqlDataReader reader = com.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // COUNT counts join rows rather than distinct bills. A bill linked through two
                    // posts is counted twice, which matches the two rows the ID query returns for
                    // it.
                    count = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }            
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                con.Close();
            }

            // An empty candidate set returns false, the same value used for a failed query, so a
            // caller cannot tell the two cases apart from the result.
            if (count == 0)
            {
                return false;
            }
            
            // Every slot starts as an empty string, which the later loops treat as "skip this
            // bill".
            billings = new string[count];

            for (int i = 0; i < billings.Length; i++)
            {
                billings[i] = "";
            }

            try
            {
                SqlCommand com = new SqlCommand();
                com.Connection = con;
                com.CommandType = CommandType.Text;
                string query = "";

                query = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost ";
                query = query + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' ";
                query = query + "AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' ";
                query = query + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                query = query + "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' ";
                query = query + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) ";
                query = query + "AND OrderAgreement.KeepBilling = 'False'";

                com.CommandText = String.Format(query, (this.Name));

                con.Open();
                SqlDataReader reader = com.ExecuteReader();
                // count is reused here as the write index into billings while the rows are read.
                count = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billings[count] = reader["BillID"].ToString();
                        count++;
                    }
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                con.Close();
            }

            // Any active, renewing, uncancelled, unterminated agreement linked to the bill through
            // AgreementPost means the customer is still under contract. In that case the bill is
            // dropped.
            for (int i = 0; i < billings.Length; i++)
            {
                //Checks if customer has a new agreement.

                try
                {
                    SqlCommand com = new SqlCommand();
                    com.Connection = con;
                    com.CommandType = CommandType.Text;
                    string query = "";

                    // The match goes through AgreementPost, so only agreements linked to this bill
                    // are considered. It requires Canceled False and Renew True, the opposite of
                    // the candidate filter above.
                    query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID ";
                    query = query + "AND Bill.BillID = AgreementPost.BillID ";
                    query = query + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID ";
                    query = query + "AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    com.CommandText = String.Format(query, (this.Name));
                    com.Parameters.AddWithValue("@BillID", billings[i]);

                    con.Open();
                    SqlDataReader reader = com.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // The loop runs once per matching row, but only the first assignment
                            // changes anything. One matching agreement is enough to drop the bill.
                            billings[i] = "";
                        }
                    }
                }
                catch (SqlException sqlex)
                {
                    SqlExceptionError(sqlex);
                    return false;
                }
                finally
                {
                    con.Close();
                }


            }

            
            // currDate and EndDate are overwritten for every agreement row read below, so after
            // the loop they hold only the last row's values.
            DateTime currDate = DateTime.Now;
            //Going to check the date that the current order agreement will start the new agreement.

            DateTime EndDate = DateTime.Now;

            string CustomerID = "";

            for (int i = 0; i < billings.Length; i++)
            {                
                // Blank slots were dropped by the earlier check and are skipped here and in the
                // update loop.
                if (!string.IsNullOrEmpty(billings[i]))
                {
                    try
                    {
                        SqlCommand com = new SqlCommand();
                        com.Connection = con;
                        com.CommandType = CommandType.Text;
                        string query = "";

                        // The customer is looked up from the bill because the next query selects
                        // agreements by CustomerID. That query therefore sees every active,
                        // unterminated agreement of the customer, not only those linked to this
                        // bill.
                        query = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        com.CommandText = String.Format(query, (this.Name));
                        com.Parameters.AddWithValue("@BillID", billings[i]);

                        con.Open();
                        SqlDataReader reader = com.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            CustomerID = reader["CustomerID"].ToString();
                        }
                        else
                        {
                            // No bill has been updated yet at this point, because updates happen
                            // only in the last loop. A missing customer row therefore stops the
                            // run before anything is written.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }

                    try
                    {
                        SqlCommand com = new SqlCommand();
                        com.Connection = con;
                        com.CommandType = CommandType.Text;
                        string query = "";

                        query = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID";                        
                        query = query + " AND Active = 'True' AND Terminated = 'False'";
                        com.CommandText = String.Format(query, (this.Name));
                        com.Parameters.AddWithValue("@CustomerID", CustomerID);

                        con.Open();
                        SqlDataReader reader = com.ExecuteReader();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                currDate = Convert.ToDateTime(reader["StartDate"].ToString());
                                // Length is a number of months added with AddMonths, which clamps
                                // to the month's last day. For example, a start on the 31st plus 1
                                // month lands on the 30th in a 30-day month. Convert.ToInt16
                                // throws for values outside the short range.
                                DateTime EndDateTemp = currDate.AddMonths(Convert.ToInt16(reader["Length"].ToString()));
                                EndDate = EndDateTemp;
                                // If any single agreement of the customer has its BillDate before
                                // its end date, or has KeepBilling set, the bill is dropped. Later
                                // rows never restore it. For example, Length 12 with BillDate in
                                // month 11 of the period drops the bill.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < EndDateTemp || Convert.ToBoolean(reader["KeepBilling"].ToString()) == true)
                                {
                                    billings[i] = "";
                                }
                            }                            
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }
                }
                
            }

            
            // The timestamp is taken once, so every bill updated in this run gets the same
            // DateModified.
            DateTime myTransTime = DateTime.Now;
            for (int i = 0; i < billings.Length; i++)
            {
                if (!string.IsNullOrEmpty(billings[i]))
                {
                    try
                    {
                        SqlCommand com = new SqlCommand();
                        com.Connection = con;
                        com.CommandType = CommandType.Text;
                        string query = "";
                        // ConvertToSqlDateTime puts the shared timestamp into the statement text.
                        // The user name and bill ID are passed as parameters.
                        query = "UPDATE Bill SET LastBill = 'True', DateModified = '";
                        query = query + string.Concat(ConvertToSqlDateTime(myTransTime), "', UserModified = @UserModified WHERE BillID = @BillID");
                        com.CommandText = String.Format(query, (this.Name));
                        com.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        com.Parameters.AddWithValue("@BillID", billings[i]);

                        con.Open();
                        // The affected row count is not checked, so the log entry after this block
                        // is written even when the update changes no row.
                        int retcode = com.ExecuteNonQuery();


                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }

                    //Creates a history log on the transaction made.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billings[i]);
                }
            }
                

    
            return true;
        }

        /// <summary>
        /// The attribute asks interop marshalling to pass the bool result as one byte; ordinary
        /// managed calls are not affected. Candidates are all active, unbilled, unterminated bills
        /// with Collect off, with no join to agreements. All agreement filtering is done later by
        /// matching on the bill's CustomerID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool NewUpdateLastBills()
        {            
            SqlConnection catalogCon = new System.Data.SqlClient.SqlConnection();
            SqlConnection con;
            con = ConnectToDatabase(databaseConnection2);

            string[] billings;
            int count = 0;

            try
            {
                SqlCommand com = new SqlCommand();
                com.Connection = con;
                com.CommandType = CommandType.Text;
                string query = "";                

                // This count sizes the array filled by the ID query below, so its WHERE clause
                // must stay identical to that query's.
                query = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill ";
                query = query + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                com.CommandText = String.Format(query, (this.Name));

                con.Open();
                SqlDataReader reader = com.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    count = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                con.Close();
            }

            // With no candidate bills the method returns false, the same value it returns when a
            // query fails.
            if (count == 0)
            {
                return false;
            }

            billings = new string[count];

            for (int i = 0; i < billings.Length; i++)
            {
                billings[i] = "";
            }

            try
            {
                SqlCommand com = new SqlCommand();
                com.Connection = con;
                com.CommandType = CommandType.Text;
                string query = "";

                query = "SELECT Bill.BillID FROM Bill ";
                query = query + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                com.CommandText = String.Format(query, (this.Name));

                con.Open();
                SqlDataReader reader = com.ExecuteReader();
                // count is reset and reused as the write index while the IDs are read.
                count = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billings[count] = reader["BillID"].ToString();
                        count++;
                    }
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                con.Close();
            }

            for (int i = 0; i < billings.Length; i++)
            {
                //Checks if customer has a new agreement.

                try
                {
                    SqlCommand com = new SqlCommand();
                    com.Connection = con;
                    com.CommandType = CommandType.Text;
                    string query = "";

                    // A bill is dropped if its customer has any active, uncanceled, unterminated
                    // agreement. This holds whether or not the agreement renews and whether or not
                    // it is linked to the bill, unlike the AgreementPost-based check in
                    // OLD_UpdateLastBills.
                    query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID ";
                    query = query + "AND Bill.CustomerID = OrderAgreement.CustomerID ";
                    query = query + "AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    com.CommandText = String.Format(query, (this.Name));
                    com.Parameters.AddWithValue("@BillID", billings[i]);

                    con.Open();
                    SqlDataReader reader = com.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            billings[i] = "";
                        }
                    }
                }
                catch (SqlException sqlex)
                {
                    SqlExceptionError(sqlex);
                    return false;
                }
                finally
                {
                    con.Close();
                }


            }


            DateTime currDate = DateTime.Now;
            //Going to check the date that the current order agreement will start the new agreement.

            DateTime EndDate = DateTime.Now;
            // CancelDate, like currDate and EndDate, is overwritten for each agreement row read
            // below.
            DateTime CancelDate = DateTime.Now;

            for (int i = 0; i < billings.Length; i++)
            {
                if (!string.IsNullOrEmpty(billings[i]))
                {                    
                    try
                    {
                        SqlCommand com = new SqlCommand();
                        com.Connection = con;
                        com.CommandType = CommandType.Text;
                        string query = "";

                        // This query has no Canceled filter. Bills that survived the previous pass
                        // belong to customers whose active, unterminated agreements are all
                        // canceled, so every row read here is a canceled agreement.
                        query = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID ";
                        query = query + "AND Bill.CustomerID = OrderAgreement.CustomerID ";
                        query = query + "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        com.CommandText = String.Format(query, (this.Name));
                        com.Parameters.AddWithValue("@BillID", billings[i]);

                        con.Open();
                        SqlDataReader reader = com.ExecuteReader();
                        if (reader.HasRows)
                        {
                            // The loop stops at the first row that blanks the bill, so later rows
                            // for that customer are not read.
                            while (reader.Read() && billings[i] != "")
                            {
                                currDate = Convert.ToDateTime(reader["StartDate"].ToString());
                                DateTime EndDateTemp = currDate.AddMonths(Convert.ToInt16(reader["Length"].ToString()));
                                EndDate = EndDateTemp;

                                CancelDate = Convert.ToDateTime(reader["CancelDate"].ToString());
                                // CancelTime is a number of months added to CancelDate. For
                                // example, an agreement with Length 12 ends at month 12 and has
                                // BillDate at month 13. With CancelDate at month 11 and CancelTime
                                // 3, the cancel end is month 14, later than the bill date, so the
                                // second test drops the bill. With CancelTime 1 the cancel end is
                                // month 12, so the bill stays unless another row drops it.
                                DateTime CancelDateTemp = CancelDate.AddMonths(Convert.ToInt16(reader["CancelTime"].ToString()));
                                CancelDate = CancelDateTemp;
                                
                                // A bill date still inside the agreement period means the bill is
                                // not the last one.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < EndDateTemp)
                                {
                                    billings[i] = "";
                                }
                                // The agreement period is over, but the notice period runs past
                                // the bill date. Billing continues, so the bill is not marked last.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) >= EndDateTemp && CancelDateTemp > Convert.ToDateTime(reader["BillDate"].ToString()))
                                {
                                    billings[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }
                }

            }


            DateTime myTransTime = DateTime.Now;
            for (int i = 0; i < billings.Length; i++)
            {
                if (!string.IsNullOrEmpty(billings[i]))
                {
                    try
                    {
                        SqlCommand com = new SqlCommand();
                        com.Connection = con;
                        com.CommandType = CommandType.Text;
                        string query = "";
                        query = "UPDATE Bill SET LastBill = 'True', DateModified = '";
                        // The added LastBill = 'False' condition means a rerun leaves already
                        // flagged bills unchanged, keeping their DateModified and UserModified.
                        // The log entry is still written for them.
                        query = query + string.Concat(ConvertToSqlDateTime(myTransTime), "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'");
                        com.CommandText = String.Format(query, (this.Name));
                        com.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        com.Parameters.AddWithValue("@BillID", billings[i]);

                        con.Open();
                        int retcode = com.ExecuteNonQuery();


                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }

                    //Creates a history log on the transaction made.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billings[i]);
                }
            }



            return true;
        }

        /// <summary>
        /// Get the amount for a bill
        /// </summary>
        /// <param name="billID">Bill ID</param>
        /// <param name="type">Bill type</param>
        /// <returns>Amount to bill</returns>
        private double GetBillAmount(String billID, short type)
        {
            // type is used both as an argument and as the index into the returned array. It must
            // be non-negative and less than the array's length, otherwise an
            // IndexOutOfRangeException is thrown.
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
