using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Ekonomi
{
    public partial class NoteFollowUp : System.Windows.Forms.Form
    {

        /// <summary>
        /// Marks unpaid bills as last bills when their order agreement is canceled or not renewed
        /// and the customer has no other open agreement still running at the bill date. Returns
        /// false on any database error, on the first missing customer, or when nothing matched.
        /// Bills already updated before an error stay updated, because each statement runs on its
        /// own.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            SqlCommand cmTest;
            SqlCommand cmStrings;

            string[] Strings;

            int maxIndex = 0;


            // METODE 1
            // Count all active, unbilled bills on an active agreement post of an active order agreement
            // that is not terminated, is canceled or not renewed, and does not keep billing.
            try
            {
                cmTest = new SqlCommand(); 
                // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                cmTest.Connection = conn; 
                // Ange i vilket format innehållet i frågan som ska utföras i databasen
                cmTest.CommandType = CommandType.Text; 
                
                string firstQuery = "";
                
                firstQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " + 
                    "AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.Active = 'True' " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Terminated = 'False' " +
                    "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                    "AND OrderAgreement.KeepBilling = 'False'";

                // The query has no format placeholders, so String.Format leaves the text
                // unchanged, apart from failing on a stray brace.
                cmTest.CommandText = String.Format(firstQuery, this.Name);
                conn.Open();
                SqlDataReader dataReaderTest = cmTest.ExecuteReader();


                // COUNT always returns one row, so HasRows is true even when the count is zero.
                if (dataReaderTest.HasRows)
                {
                    dataReaderTest.Read();
                    // The count is read as text and then parsed. A result above int range would
                    // throw here, outside the SqlException handler.
                    maxIndex = Convert.ToInt32(dataReaderTest["COUNT"].ToString());
                    
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                // Stäng databaskopplingen
                conn.Close();

            }

            // With no matching bills the method returns false, the same value it returns on a
            // database error.
            if (maxIndex == 0)
            {

                return false;
                
            }

            // The array is sized from the count query, and every slot starts as an empty string.
            // An empty slot means "no bill" or "bill dropped" in every later pass.
            Strings = new string[maxIndex];
            for (int i = 0; i < Strings.Length; i++)
            {
                Strings[i] = "";
            }

            try
            {

                cmStrings = new SqlCommand(); 
                // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                cmStrings.Connection = conn; 
                // Ange i vilket format innehållet i frågan som ska utföras i databasen
                cmStrings.CommandType = CommandType.Text; 

                
                string query = "";
                
                    query = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.Active = 'True' " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Terminated = 'False' " +
                    "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                    "AND OrderAgreement.KeepBilling = 'False'";

                cmStrings.CommandText = String.Format(query, this.Name);
                conn.Open();
                SqlDataReader dataReaderTest2 = cmStrings.ExecuteReader();
                // maxIndex is reused as the write position. If more rows come back now than were
                // counted above, writing Strings[maxIndex] goes past the end of the array.
                maxIndex = 0;

                if (dataReaderTest2.HasRows)
                {
                    while (dataReaderTest2.Read())
                    {


                        Strings[maxIndex] = dataReaderTest2["BillID"].ToString();

                        maxIndex++;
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
                // Stäng databaskopplingen
                conn.Close();

            }


            // Metode 2
            // For each bill found above, drop it when it still belongs to an active, renewing order agreement that is neither canceled nor terminated.

            for (int l = 0; l < Strings.Length; l++)
            {



                try
                {

                    cmStrings = new SqlCommand(); 
                    // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                    cmStrings.Connection = conn; 
                    // Ange i vilket format innehållet i frågan som ska utföras i databasen
                    cmStrings.CommandType = CommandType.Text; 

                    
                    string query = "";
                   

                    query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.BillID = @BillID " +
                    "AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                    "AND OrderAgreement.Terminated = 'False'";

                    // The bill ID is sent as a string parameter, so the server converts it when it
                    // compares it with Bill.BillID.
                    cmStrings.Parameters.AddWithValue("@BillID", Strings[l]);

                    cmStrings.CommandText = String.Format(query, this.Name);
                    conn.Open();
                    SqlDataReader dataReaderTest2 = cmStrings.ExecuteReader();

                    // One matching agreement is enough to drop the bill, so it is not marked as a
                    // last bill.
                    if (dataReaderTest2.HasRows)
                    {
                        while (dataReaderTest2.Read())
                        {
                            // A blanked slot is still queried by later passes of this loop with an
                            // empty BillID, which matches nothing.
                            Strings[l] = "";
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
                    // Stäng databaskopplingen
                    conn.Close();

                }

            }


            // Only the modification time of the update pass below uses this value, and it is reset
            // there, so the value assigned here is overwritten.
            DateTime startDateTime = DateTime.Now;

            string customerID = "";

            for (int j = 0; j < Strings.Length; j++)
            {
                string query1 = "";
                string query2 = "";



                // Slots blanked in Metode 2 are skipped, so only candidates that are still left
                // look up their customer.
                if (!string.IsNullOrEmpty(Strings[j]))
                {

                    // Get the customer of the bill
                    try
                    {
                        cmStrings = new SqlCommand(); 
                        // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                        cmStrings.Connection = conn; 
                        // Ange i vilket format innehållet i frågan som ska utföras i databasen
                        cmStrings.CommandType = CommandType.Text; 

                        query1 = "";
                        query1 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        cmStrings.Parameters.AddWithValue("@BillID", Strings[j]);
                        cmStrings.CommandText = String.Format(query1, this.Name);
                        conn.Open();

                        SqlDataReader dataReaderBillID = cmStrings.ExecuteReader();
                        if (dataReaderBillID.HasRows)
                        {
                            dataReaderBillID.Read();
                            // customerID is shared across loop iterations and is overwritten for
                            // each bill before the agreement query uses it.
                            customerID = dataReaderBillID["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill without a customer row aborts the whole run and returns
                            // false. Bills not yet reached are not marked.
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
                        // Stäng databaskopplingen
                        conn.Close();

                    }



                    
                    try
                    {
                        cmStrings = new SqlCommand(); 
                        // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                        cmStrings.Connection = conn; 
                        // Ange i vilket format innehållet i frågan som ska utföras i databasen
                        cmStrings.CommandType = CommandType.Text; 


                        // The bill stays out when any of the customer's active order agreements
                        // has not yet reached its end date at the bill date, or keeps billing.

                        query2 = "";
                        query2 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        cmStrings.Parameters.AddWithValue("@CustomerID", customerID);


                        cmStrings.CommandText = String.Format(query2, this.Name);
                        conn.Open();

                        SqlDataReader dataReaderBillID = cmStrings.ExecuteReader();
                        if (dataReaderBillID.HasRows)
                        {
                            
                            
                            while (dataReaderBillID.Read())
                            {
                                startDateTime = Convert.ToDateTime(dataReaderBillID["StartDate"].ToString());
                                // Length is read as a count of months and must fit in a short. For
                                // example, a start of 2020-03-31 with Length 11 gives 2021-02-28,
                                // because AddMonths clamps to the month's last day.
                                DateTime temp = startDateTime.AddMonths(Convert.ToInt16(dataReaderBillID["Length"].ToString()));


                                // Any single active agreement of the customer that has not ended
                                // by the bill date, or that keeps billing, drops the bill. Later
                                // rows cannot restore it.
                                if ((Convert.ToDateTime(dataReaderBillID["BillDate"].ToString()) < temp) || (Convert.ToBoolean(dataReaderBillID["KeepBilling"].ToString()) == true))
                                {
                                    Strings[j] = "";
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
                        // Stäng databaskopplingen
                        conn.Close();

                    }



                }


            }


            // One timestamp is taken before the update loop, so all bills marked in this run share
            // the same DateModified.
            startDateTime = DateTime.Now;

            for (int j = 0; j < Strings.Length; j++)
            {

                if (!string.IsNullOrEmpty(Strings[j]))
                {

                    

                    try
                    {
                        cmStrings = new SqlCommand(); 
                        // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                        cmStrings.Connection = conn; 
                        // Ange i vilket format innehållet i frågan som ska utföras i databasen
                        cmStrings.CommandType = CommandType.Text; 

                        
                        string query1 = "";
                        
                        
                        query1 = "UPDATE Bill SET " +
                            "LastBill = 'True', " +
                            "DateModified = @DateModified, " +
                            "UserModified = @UserModified " +
                            "WHERE BillID = @BillID";
                        cmStrings.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(startDateTime));
                        // An empty user name is stored when loggedInUser.UserName is null. A null
                        // loggedInUser would throw here instead.
                        cmStrings.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        cmStrings.Parameters.AddWithValue("@BillID", Strings[j]);
                        
                  
                        cmStrings.CommandText = String.Format(query1, this.Name);
                        conn.Open();
                        cmStrings.ExecuteNonQuery();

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

                    // The log entry is written only after the update succeeded, and it runs on its
                    // own connection handling, outside the try block.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", Strings[j]);


                }
            }

            
            return true;
        }

        /// <summary>
        /// Same steps as OLD_UpdateLastBills, but it starts from all active, unbilled, unterminated
        /// bills that are not in collection and judges them by the customer's agreements rather
        /// than by the bill's agreement posts. An agreement's cancel period can also keep a bill
        /// out. Bills already marked are not changed again.
        /// </summary>
        private bool NewUpdateLastBills()
        {


            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            SqlCommand cmTest;
            SqlCommand cmStrings;

            string[] Strings;

            int maxIndex = 0;


            // METODE 1
            // Find the count of all bills that are unbilled.
            // Condition bill.active = 1 Condition bill.billed = 0 
            // Condition Bill.Terminated = 0
            // Condition Bill.Collect = 0


            try
            {
                cmTest = new SqlCommand(); 
                // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                cmTest.Connection = conn; 
                // Ange i vilket format innehållet i frågan som ska utföras i databasen
                cmTest.CommandType = CommandType.Text; 
                
                string firstQuery = "";
                
                firstQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.Terminated = 'False' " +
                    "AND Bill.Collect = 'False'";

                cmTest.CommandText = String.Format(firstQuery, this.Name);
                conn.Open();
                SqlDataReader dataReaderTest = cmTest.ExecuteReader();


                if (dataReaderTest.HasRows)
                {
                    dataReaderTest.Read();
                    maxIndex = Convert.ToInt32(dataReaderTest["COUNT"].ToString());
                    
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                // Stäng databaskopplingen
                conn.Close();

            }

            // With no matching bills the method returns false, the same value it returns on a
            // database error.
            if (maxIndex == 0)
            {

                return false;
                
            }

            Strings = new string[maxIndex];
            for (int i = 0; i < Strings.Length; i++)
            {
                Strings[i] = "";
            }

            try
            {

                cmStrings = new SqlCommand(); 
                // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                cmStrings.Connection = conn; 
                // Ange i vilket format innehållet i frågan som ska utföras i databasen
                cmStrings.CommandType = CommandType.Text; 

                
                string query = "";
                
                query = "SELECT Bill.BillID FROM Bill " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.Terminated = 'False' " +
                    "AND Bill.Collect = 'False'";

                cmStrings.CommandText = String.Format(query, this.Name);
                conn.Open();
                SqlDataReader dataReaderTest2 = cmStrings.ExecuteReader();
                maxIndex = 0;

                if (dataReaderTest2.HasRows)
                {
                    while (dataReaderTest2.Read())
                    {


                        // Fills the slots in reader order. This relies on the count and this query
                        // still giving the same number of rows.
                        Strings[maxIndex] = dataReaderTest2["BillID"].ToString();

                        maxIndex++;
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
                // Stäng databaskopplingen
                conn.Close();

            }



            // Metode 2
            // For each bill found above, drop it when its customer still has an active order agreement that is neither canceled nor terminated.

            for (int l = 0; l < Strings.Length; l++)
            {

                try
                {

                    cmStrings = new SqlCommand(); 
                    // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                    cmStrings.Connection = conn; 
                    // Ange i vilket format innehållet i frågan som ska utföras i databasen
                    cmStrings.CommandType = CommandType.Text; 

                    
                    string query = "";
                  

                    // The join goes through Bill.CustomerID, so any open agreement of the bill's
                    // customer drops the bill, whether or not it is linked to the bill by an
                    // agreement post.
                    query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement " +
                            "WHERE Bill.BillID = @BillID " +
                            "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                            "AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Canceled = 'False' " +
                            "AND OrderAgreement.Terminated = 'False'";

                    cmStrings.Parameters.AddWithValue("@BillID", Strings[l]);

                    cmStrings.CommandText = String.Format(query, this.Name);
                    conn.Open();
                    SqlDataReader dataReaderTest2 = cmStrings.ExecuteReader();

                    // One matching agreement is enough to drop the bill. Every row read blanks the
                    // same slot.
                    if (dataReaderTest2.HasRows)
                    {
                        while (dataReaderTest2.Read())
                        {
                            Strings[l] = "";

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
                    // Stäng databaskopplingen
                    conn.Close();

                }

            }


            DateTime startDateTime = DateTime.Now;
            DateTime endDateTime = DateTime.Now;
            DateTime otherDateTime = DateTime.Now;



            for (int j = 0; j < Strings.Length; j++)
            {
                string query2 = "";



                if (!string.IsNullOrEmpty(Strings[j]))
                {


                    try
                    {
                        cmStrings = new SqlCommand(); 
                        // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                        cmStrings.Connection = conn; 
                        // Ange i vilket format innehållet i frågan som ska utföras i databasen
                        cmStrings.CommandType = CommandType.Text; 
                        

                        query2 = "";
                        // Retrieve the dates of the customer's active order agreements
                        query2 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement " +
                            "WHERE Bill.BillID = @BillID " +
                            "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                            "AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Terminated = 'False'";
                        cmStrings.Parameters.AddWithValue("@BillID", Strings[j]);



                        cmStrings.CommandText = String.Format(query2, this.Name);
                        conn.Open();

                        SqlDataReader dataReaderBillID = cmStrings.ExecuteReader();
                        // With no agreement rows the bill stays a candidate and will be marked as
                        // a last bill.
                        if (dataReaderBillID.HasRows)
                        {


                            // Stops reading agreements as soon as the bill has been dropped, so
                            // later rows cannot bring it back. An emptied entry stays empty for
                            // the rest of the method.
                            for (; dataReaderBillID.Read() && (Strings[j] != ""); )
                            {
                                startDateTime = Convert.ToDateTime(dataReaderBillID["StartDate"].ToString());
                                DateTime temp = startDateTime.AddMonths(Convert.ToInt16(dataReaderBillID["Length"].ToString()));
                                endDateTime = temp;

                                // CancelDate and CancelTime are converted for every agreement row,
                                // even when the bill date check alone would settle the outcome.
                                otherDateTime = Convert.ToDateTime(dataReaderBillID["CancelDate"].ToString());
                                DateTime cancelDateTime = otherDateTime.AddMonths(Convert.ToInt16(dataReaderBillID["CancelTime"].ToString()));

                                // A bill dated before the end of any one of the customer's active
                                // agreements is dropped. The end is StartDate plus Length months.
                                if (Convert.ToDateTime(dataReaderBillID["BillDate"].ToString()) < endDateTime)
                                {
                                    Strings[j] = "";
                                }

                                // Even when the bill date has reached the agreement end, the bill
                                // stays out when the cancel date plus the cancel time in months
                                // lands after its bill date. Example: start 2020-01-01 with Length 12
                                // ends 2021-01-01, and a cancel date of 2020-11-01 with CancelTime
                                // 3 gives 2021-02-01, so a bill dated 2021-01-15 is dropped.
                                if (Convert.ToDateTime(dataReaderBillID["BillDate"].ToString()) >= endDateTime && cancelDateTime > Convert.ToDateTime(dataReaderBillID["BillDate"].ToString()))
                                {
                                    Strings[j] = "";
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
                        // Stäng databaskopplingen
                        conn.Close();

                    }



                }


            }


            // Mark the remaining bills as last bills, stamped with the same modification time,
            // and write a log entry for each updated bill.

            startDateTime = DateTime.Now;

            

            for (int j = 0; j < Strings.Length; j++)
            {

                if (!string.IsNullOrEmpty(Strings[j]))
                {

                    

                    try
                    {
                        cmStrings = new SqlCommand(); 
                        // Ange vilken databaskoppling vi vill använda (som skapats via metoden ConnectToDatabase)
                        cmStrings.Connection = conn; 
                        // Ange i vilket format innehållet i frågan som ska utföras i databasen
                        cmStrings.CommandType = CommandType.Text; 

                        
                        string query1 = "";
                        
                        
                        query1 = "UPDATE Bill SET " +
                            "LastBill = 'True', " +
                            "DateModified = @DateModified, " +
                            "UserModified = @UserModified " +
                            "WHERE BillID = @BillID AND LastBill = 'False'";
                        // Every bill marked in this run gets the same DateModified, because
                        // startDateTime is set once before the loop.
                        cmStrings.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(startDateTime));
                        cmStrings.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        cmStrings.Parameters.AddWithValue("@BillID", Strings[j]);
                        
                  
                        cmStrings.CommandText = String.Format(query1, this.Name);
                        conn.Open();
                        cmStrings.ExecuteNonQuery();
                        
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

                    // The log entry is written after the connection is closed and only when the
                    // update raised no SqlException. It is written whether or not the update
                    // changed a row.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", Strings[j]);


                }
            }


            return true;
        }

        /// <summary>
        /// Returns the single amount that GetBillAmountArray puts at position type. type must be a
        /// valid index into that array, or an IndexOutOfRangeException is thrown.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {

            return GetBillAmountArray(billID, type)[type];
        }




    }
    }
