/*
 * Credits finalised invoices (Bill rows) by creating a credit bill and attaching credit posts to
 * it. It also rewrites matching text in a ListView column. The main CreditSelectedBill first
 * checks that the bill is marked Billed and counts its active agreement, service and fee posts. It
 * then calls CreateCreditBill and, for each post category, collects matching post IDs into one
 * reused array and passes each ID to CreateCreditServicePost, CreateCreditAgreementPost or
 * CreateCreditFeePost, terminating the linked order rows for services and fees.
 * CreditSelectedBillRemainingAmount instead credits one lump sum, split from GetBillAmountArray
 * totals, as a single CreditBillPost row. Every database step opens the one connection from
 * ConnectToDatabase, runs a single command and closes it in a finally block; an SqlException goes
 * to SqlExceptionError and ends the method with an empty string, which is also the result of every
 * refusal.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SqlCommand = System.Data.SqlClient.SqlCommand;
using SqlConnection = System.Data.SqlClient.SqlConnection;
using SqlException = System.Data.SqlClient.SqlException;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Credits bill billID. numberArray lists post Number values to credit, and an empty array
        /// means every active post on the bill. billDate and finaliseCreditBill are passed
        /// unchanged to CreateCreditBill. Returns the new credit bill's ID, or an empty string when
        /// the bill is not finalised, has no active posts, the credit bill cannot be created, or
        /// any query throws SqlException.
        /// </summary>
        private string CreditSelectedBill(string billID, DateTime billDate, string[] numberArray, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            // One connection object serves every step below. Each step opens it and its finally
            // block closes it again, so the next step can open it afresh.
            SqlConnection this_connection = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd2;
            string amountValidationResults;
            string sqlCommand;
            string sqlCommand2;
            string sqlCommand3;
            string sqlCommand4;
            string sqlCommand5;
            // Both stay empty if no Bill row matches billID. The method then carries on and passes
            // the empty values to CreateCreditBill.
            string customerId = "";
            string billCurrency = "";

            TempText("numberArray: " + numberArray.Length.ToString());
            TempText("CreditSelectedBill 1");
            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                amountValidationResults = "";
                // Reads the customer, the finalised flag and the currency that the credit bill
                // needs later.
                amountValidationResults = "SELECT CustomerID,Billed,Currency FROM Bill WHERE BillID = @BillID";
                // string.Format leaves this text unchanged because it holds no {0}-style
                // placeholder. The bill ID is bound as a parameter, and a null ID is sent as an
                // empty string.
                cmd2.CommandText = string.Format(amountValidationResults, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dr2 = cmd2.ExecuteReader();

                if (dr2.HasRows)
                {
                    dr2.Read();
                    customerId = dr2["CustomerID"].ToString();
                    billCurrency = dr2["Currency"].ToString();
                    // Billed is turned into text and parsed by Convert.ToBoolean, which accepts
                    // "True" and "False" in any case. A DBNull value becomes an empty string,
                    // which Convert.ToBoolean rejects with a FormatException that the SqlException
                    // handler does not catch.
                    if (!Convert.ToBoolean(dr2["Billed"].ToString()))
                    {
                        string returnValue = "";
                        // The refusal text is chosen by selectedLanguage. Any code other than the
                        // four listed falls through to the last branch.
                        if (selectedLanguage == "en")
                        {
                            returnValue = "The invoice must be finalised before it can be credited.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            returnValue = "Fakturaen må fullføres før den kan krediteres.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            returnValue = "Fakturaen må afsluttes før den kan krediteres.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            returnValue = "Laskun on oltava valmis ennen kuin se voidaan hyvittää.";
                        }
                        else
                        {
                            returnValue = "Fakturan måste slutföras innan den kan krediteras.";
                        }

                        MessageBox.Show(returnValue, GetMessageTitle(returnValue), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Closing here and again in finally is harmless, since SqlConnection.Close
                        // may be called on an already closed connection.
                        this_connection.Close();
                        return "";
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            // Running total of active items on the bill, seeded by the first count plus one. For
            // example, 2 agreement posts, 3 service posts, 1 direct fee post and 0 paid-reminder
            // fees give 3 + 3 + 1 + 0 = 7.
            long numberOfServicePosts = 0;
            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                sqlCommand = "";
                // COUNT without GROUP BY returns exactly one row, so HasRows is true whenever the
                // query succeeds.
                sqlCommand = "SELECT COUNT (AgreementPost.AgreementPostID) AS 'COUNT' FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                cmd2.CommandText = string.Format(sqlCommand, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dgr2 = cmd2.ExecuteReader();
                sqlCommand = "";

                if (dgr2.HasRows)
                {
                    dgr2.Read();
                    // The added 1 keeps the total one above the real number of posts. That spare
                    // unit becomes the extra empty slot in productArray, and it is why the test
                    // below compares with 1 rather than 0.
                    numberOfServicePosts = Convert.ToInt32(dgr2["COUNT"].ToString()) + 1;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                sqlCommand = "";
                // Active service posts on the bill are added to the running total.
                sqlCommand = "SELECT COUNT (ServicePost.ServicePostID) AS 'COUNT' FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                cmd2.CommandText = string.Format(sqlCommand, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dgr3 = cmd2.ExecuteReader();
                sqlCommand = "";

                if (dgr3.HasRows)
                {
                    dgr3.Read();
                    numberOfServicePosts = Convert.ToInt32(dgr3["COUNT"].ToString()) + numberOfServicePosts;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                sqlCommand = "";
                // Active fee posts charged directly on the bill are added next.
                sqlCommand = "SELECT COUNT (FeePost.FeePostID) AS 'COUNT' FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                cmd2.CommandText = string.Format(sqlCommand, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dgr4 = cmd2.ExecuteReader();
                sqlCommand = "";

                if (dgr4.HasRows)
                {
                    dgr4.Read();
                    numberOfServicePosts = Convert.ToInt32(dgr4["COUNT"].ToString()) + numberOfServicePosts;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                sqlCommand = "";
                // Active fee posts on reminders of this bill that are marked Paid also count
                // toward the total.
                sqlCommand = "SELECT COUNT (FeePost.FeePostID) AS 'COUNT' FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Paid = 'True' AND BillRemind.BillID = @BillID";
                cmd2.CommandText = string.Format(sqlCommand, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dr4 = cmd2.ExecuteReader();
                sqlCommand = "";

                if (dr4.HasRows)
                {
                    dr4.Read();
                    numberOfServicePosts = Convert.ToInt32(dr4["COUNT"].ToString()) + numberOfServicePosts;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            // A total of 1 means all four counts were zero, so there is nothing to credit.
            if (numberOfServicePosts <= 1)
            {
                string returnValue = "";
                if (selectedLanguage == "en")
                {
                    returnValue = "The invoice contains no items to credit.";
                }
                else if (selectedLanguage == "no")
                {
                    returnValue = "Fakturaen inneholder ingen oppføringer å kredittere.";
                }
                else if (selectedLanguage == "de")
                {
                    returnValue = "Fakturaen indeholder ingen elementer til kreditering.";
                }
                else if (selectedLanguage == "fi")
                {
                    returnValue = "Laskussa ei ole luotettavia kohteita.";
                }
                else
                {
                    returnValue = "Fakturan innehåller inga poster att kreditera.";
                }

                MessageBox.Show(returnValue, GetMessageTitle(returnValue), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // This returns before any write, so the bill's reminders and orders are left as
                // they were.
                return "";
            }

            // Only a full credit (no Number filter) terminates the bill's reminders that are
            // neither Paid nor Accounted. A partial credit leaves them open.
            if (numberArray.Length == 0)
            {
                try
                {
                    cmd2 = new SqlCommand();
                    cmd2.Connection = this_connection;
                    cmd2.CommandType = CommandType.Text;
                    amountValidationResults = "";
                    // The modification time is formatted into the SQL text by
                    // ConvertToSqlDateTime. The user name and bill ID are sent as parameters.
                    amountValidationResults = "UPDATE BillRemind SET Terminated = 'True'," + "DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "'," + "UserModified = @UserName " + "From BillRemind WHERE BillRemind.BillID = @BillID AND " + "( BillRemind.Paid = 'False' AND BillRemind.Accounted = 'False' )";
                    cmd2.CommandText = string.Format(amountValidationResults, Name);
                    cmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                    this_connection.Open();
                    long count = cmd2.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    this_connection.Close();
                }
            }

            // Sized to the item total including the spare unit, so 7 gives 7 - 1 + 1 = 7 entries.
            // Each category below reuses this array from index 0 and stops reading at the first
            // empty entry, so entries must be reset to empty before each reuse.
            var productArray = new string[Convert.ToInt32(numberOfServicePosts) - 1 + 1];
            for (int i = 0; i <= productArray.Length - 1; i++)
                productArray[i] = "";
            // The credit bill is created only after every check has passed. Its ID is held in
            // billDescription and becomes the parent of each credit post created below.
            string billDescription = CreateCreditBill(customerId, billCurrency, billDate, finaliseCreditBill);
            // From here on, an early return leaves the credit bill in the database, together with
            // any credit posts and terminations already done. This method does not remove them.
            if (string.IsNullOrEmpty(billDescription))
            {
                MessageBox.Show("Could not create a CreditBill since the ID string is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }

            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                amountValidationResults = "";
                // Number is read so that a partial credit can match posts against numberArray.
                amountValidationResults = "SELECT ServicePostID,Number FROM ServicePost WHERE Active = 'True' AND BillID = @BillID";
                cmd2.CommandText = string.Format(amountValidationResults, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dgrSqlServicePost = cmd2.ExecuteReader();

                // The counter is reused as the next free index into productArray.
                numberOfServicePosts = 0;
                if (dgrSqlServicePost.HasRows)
                {
                    while (dgrSqlServicePost.Read())
                    {
                        // With an empty numberArray, every active service post is taken.
                        if (numberArray.Length == 0)
                        {
                            // IDs are stored as text in the order the reader returns the rows. The
                            // query sets no ORDER BY.
                            productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlServicePost["ServicePostID"].ToString();
                            numberOfServicePosts += 1;
                        }
                        else
                        {
                            // Otherwise a post is taken when its Number, as text, equals some
                            // entry of numberArray exactly. break stops after the first match, so
                            // a Number listed twice still adds the post once. For example,
                            // numberArray {"2","5"} with posts numbered 1, 2 and 5 collects the
                            // IDs of posts 2 and 5.
                            for (int i = 0, loopTo11 = numberArray.Length - 1; i <= loopTo11; i++)
                            {
                                if (dgrSqlServicePost["Number"].ToString() == numberArray[i])
                                {
                                    productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlServicePost["ServicePostID"].ToString();
                                    numberOfServicePosts += 1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            int y = 0;
            // Walks the collected IDs until the array ends or an unfilled entry is reached. The
            // length test comes first, so a fully filled array is never read past its end.
            while (y < productArray.Length && !string.IsNullOrEmpty(productArray[y]))
            {
                // The credit post is created before its order row is terminated. If the UPDATE
                // below fails, the credit post stays.
                CreateCreditServicePost(billDescription, productArray[y]);
                try
                {
                    cmd2 = new SqlCommand();
                    cmd2.Connection = this_connection;
                    cmd2.CommandType = CommandType.Text;
                    sqlCommand2 = "";
                    // Terminates the OrderService row linked to this service post through
                    // ServicePost.OrderServiceID. The @OrderServiceID parameter holds the
                    // ServicePostID taken from productArray.
                    sqlCommand2 = "UPDATE OrderService SET Terminated = 'True'," + "DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "'," + "UserModified = @UserName " + "From ServicePost, OrderService WHERE " + "ServicePost.OrderServiceID = OrderService.OrderServiceID AND " + "ServicePost.ServicePostID = @OrderServiceID";
                    cmd2.CommandText = string.Format(sqlCommand2, Name);
                    cmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    cmd2.Parameters.AddWithValue("@OrderServiceID", productArray[y]);
                    this_connection.Open();
                    long dgrX = cmd2.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    this_connection.Close();
                }

                y += 1;
            }

            // Clears the service IDs so that the agreement walk below cannot run on into leftover
            // entries.
            for (int i = 0, loopTo12 = productArray.Length - 1; i <= loopTo12; i++)
                productArray[i] = "";
            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                sqlCommand4 = "";
                // Agreement posts use the same selection rule: all active ones when numberArray is
                // empty, otherwise those whose Number is listed.
                sqlCommand4 = "SELECT AgreementPostID,Number FROM AgreementPost WHERE Active = 'True' AND BillID = @BillID";
                cmd2.CommandText = string.Format(sqlCommand4, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dgrSqlAgreementPost = cmd2.ExecuteReader();

                numberOfServicePosts = 0;
                if (dgrSqlAgreementPost.HasRows)
                {
                    while (dgrSqlAgreementPost.Read())
                    {
                        if (numberArray.Length == 0)
                        {
                            productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlAgreementPost["AgreementPostID"].ToString();
                            numberOfServicePosts += 1;
                        }
                        else
                        {
                            for (int i = 0, loopTo13 = numberArray.Length - 1; i <= loopTo13; i++)
                            {
                                if (dgrSqlAgreementPost["Number"].ToString() == numberArray[i])
                                {
                                    productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlAgreementPost["AgreementPostID"].ToString();
                                    numberOfServicePosts += 1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            y = 0;
            // The loop below reads productArray[0] before any length check, and this test guards
            // that read. Because the total passed the check above, the array has at least one
            // entry here.
            if (0 <= productArray.Length - 1)
            {
                while (!string.IsNullOrEmpty(productArray[y]))
                {
                    // Agreement posts get a credit post only. No order row is terminated for them.
                    CreateCreditAgreementPost(billDescription, productArray[y]);
                    y += 1;
                    // Stops at the end of the array when every entry was filled.
                    if (y >= productArray.Length)
                        break;
                }
            }

            // Reset before the direct fee posts reuse the array.
            for (int i = 0, loopTo14 = productArray.Length - 1; i <= loopTo14; i++)
                productArray[i] = "";
            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                sqlCommand3 = "";
                // Fee posts charged directly on the bill, selected with the same Number rule.
                sqlCommand3 = "SELECT FeePostID,Number FROM FeePost WHERE Active = 'True' AND BillID = @BillID";
                cmd2.CommandText = string.Format(sqlCommand3, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dgrSqlFeePost = cmd2.ExecuteReader();

                numberOfServicePosts = 0;
                if (dgrSqlFeePost.HasRows)
                {
                    while (dgrSqlFeePost.Read())
                    {
                        if (numberArray.Length == 0)
                        {
                            productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlFeePost["FeePostID"].ToString();
                            numberOfServicePosts += 1;
                        }
                        else
                        {
                            for (int i = 0, loopTo15 = numberArray.Length - 1; i <= loopTo15; i++)
                            {
                                if (dgrSqlFeePost["Number"].ToString() == numberArray[i])
                                {
                                    productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlFeePost["FeePostID"].ToString();
                                    numberOfServicePosts += 1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            int x = 0;
            // Same bounded walk as the service loop.
            while (x < productArray.Length && !string.IsNullOrEmpty(productArray[x]))
            {
                // Each fee credit is followed by terminating its OrderFee row, which is found
                // through FeePost.OrderFeeID.
                CreateCreditFeePost(billDescription, productArray[x]);
                try
                {
                    cmd2 = new SqlCommand();
                    cmd2.Connection = this_connection;
                    cmd2.CommandType = CommandType.Text;
                    sqlCommand2 = "";
                    sqlCommand2 = "UPDATE OrderFee SET Terminated = 'True'," + "DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "'," + "UserModified = @UserName " + "From FeePost, OrderFee WHERE " + "FeePost.OrderFeeID = OrderFee.OrderFeeID AND " + "FeePost.FeePostID = @OrderFeeID";
                    cmd2.CommandText = string.Format(sqlCommand2, Name);
                    cmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    cmd2.Parameters.AddWithValue("@OrderFeeID", productArray[x]);
                    this_connection.Open();
                    var dgrSqlFee = cmd2.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    this_connection.Close();
                }

                x += 1;
            }

            // Reset before the reminder fee posts reuse the array.
            for (int i = 0, loopTo16 = productArray.Length - 1; i <= loopTo16; i++)
                productArray[i] = "";
            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                sqlCommand5 = "";
                // Fee posts reached through this bill's reminders, where the reminder is Billed
                // and is either Paid or Accounted.
                sqlCommand5 = "SELECT FeePost.FeePostID,FeePost.Number FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = Billremind.BillRemindID AND BillRemind.Billed = 'True' AND " + "( BillRemind.Paid = 'True' OR BillRemind.Accounted = 'True' ) AND BillRemind.BillID = @BillID";
                cmd2.CommandText = string.Format(sqlCommand5, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dgrSqlBillReminde = cmd2.ExecuteReader();

                numberOfServicePosts = 0;
                if (dgrSqlBillReminde.HasRows)
                {
                    while (dgrSqlBillReminde.Read())
                    {
                        if (numberArray.Length == 0)
                        {
                            productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlBillReminde["FeePostID"].ToString();
                            numberOfServicePosts += 1;
                        }
                        else
                        {
                            for (int i = 0, loopTo17 = numberArray.Length - 1; i <= loopTo17; i++)
                            {
                                if (dgrSqlBillReminde["Number"].ToString() == numberArray[i])
                                {
                                    productArray[Convert.ToInt32(numberOfServicePosts)] = dgrSqlBillReminde["FeePostID"].ToString();
                                    numberOfServicePosts += 1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            y = 0;
            while (y < productArray.Length && !string.IsNullOrEmpty(productArray[y]))
            {
                // Same credit-then-terminate steps as for the direct fee posts above.
                CreateCreditFeePost(billDescription, productArray[y]);
                try
                {
                    cmd2 = new SqlCommand();
                    cmd2.Connection = this_connection;
                    cmd2.CommandType = CommandType.Text;
                    sqlCommand2 = "";
                    sqlCommand2 = "UPDATE OrderFee SET Terminated = 'True'," + "DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "'," + "UserModified = @UserName " + "From FeePost, OrderFee WHERE " + "FeePost.OrderFeeID = OrderFee.OrderFeeID AND " + "FeePost.FeePostID = @OrderFeeID";
                    cmd2.CommandText = string.Format(sqlCommand2, Name);
                    cmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    cmd2.Parameters.AddWithValue("@OrderFeeID", productArray[y]);
                    this_connection.Open();
                    var dgrSqlFee2 = cmd2.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    this_connection.Close();
                }

                y += 1;
            }

            // On success, returns the ID of the credit bill that now holds all credited posts.
            return billDescription;
        }

        /// <summary>
        /// Credits the posts whose Numbers are listed and leaves the credit bill unfinalised.
        /// </summary>
        private string CreditSelectedBill(string billID, DateTime billDate, string[] numberArray)
        {
            return CreditSelectedBill(billID, billDate, numberArray, false);
        }

        /// <summary>
        /// Credits every active post on the bill. The empty Number list selects all posts and also
        /// terminates the open reminders.
        /// </summary>
        private string CreditSelectedBill(string billID, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            return CreditSelectedBill(billID, billDate, new string[0], finaliseCreditBill);
        }

        /// <summary>
        /// Full credit dated at the current local time, with the credit bill left unfinalised.
        /// </summary>
        private string CreditSelectedBill(string billID)
        {
            DateTime localNow = DateTime.Now;
            return CreditSelectedBill(billID, localNow, new string[0], false);
        }

        /// <summary>
        /// Credits whatever remains on bill billID as one lump CreditBillPost with description as
        /// its text, instead of post by post. Returns the new credit bill's ID, or an empty string
        /// when the bill is not finalised, the remaining totals are zero, both parts fall below the
        /// currency threshold, the credit bill cannot be created, or a query throws SqlException.
        /// </summary>
        private string CreditSelectedBillRemainingAmount(string billID, DateTime billDate, string description, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            SqlConnection this_connection = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd2;
            string productArrayStr = "";
            string customerId = "";
            string billCurrency = "";

            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                productArrayStr = "";
                productArrayStr = "SELECT CustomerID,Billed,Currency FROM Bill WHERE BillID = @BillID";
                cmd2.CommandText = string.Format(productArrayStr, Name);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                var dr2 = cmd2.ExecuteReader();

                if (dr2.HasRows)
                {
                    dr2.Read();
                    customerId = dr2["CustomerID"].ToString();
                    billCurrency = dr2["Currency"].ToString();
                    // Same check and refusal as in CreditSelectedBill. If no Bill row matches,
                    // customerId and billCurrency stay empty and the method continues.
                    if (!Convert.ToBoolean(dr2["Billed"].ToString()))
                    {
                        string returnValue = "";
                        if (selectedLanguage == "en")
                        {
                            returnValue = "The invoice must be finalised before it can be credited.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            returnValue = "Fakturaen må fullføres før den kan krediteres.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            returnValue = "Fakturaen må afsluttes før den kan krediteres.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            returnValue = "Lasku on viimeisteltävä, jotta se voidaan hyvittää.";
                        }
                        else
                        {
                            returnValue = "Fakturan måste slutföras innan den kan krediteras.";
                        }

                        MessageBox.Show(returnValue, GetMessageTitle(returnValue), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this_connection.Close();
                        return "";
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;
                productArrayStr = "";
                // Open reminders are terminated before any amount is checked. They therefore stay
                // terminated even when a later test returns without crediting.
                productArrayStr = "UPDATE BillRemind SET Terminated = 'True'," + "DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "'," + "UserModified = @UserName " + "From BillRemind WHERE BillRemind.BillID = @BillID AND " + "( BillRemind.Paid = 'False' AND BillRemind.Accounted = 'False' )";
                cmd2.CommandText = string.Format(productArrayStr, Name);
                cmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                this_connection.Open();
                long dgr3 = cmd2.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            // Elements 1, 2 and 7 of the array from GetBillAmountArray are taken as remAmount,
            // remVatAmount and grandTotalBill. The second argument is passed as 0.
            var amountArray = GetBillAmountArray(billID, 0);
            double remVatAmount = amountArray[2];
            double remAmount = amountArray[1];
            double grandTotalBill = amountArray[7];
            // This gives the net share of the remaining amount. For example, with remAmount 800
            // and remVatAmount 200 it is 0.8. A zero total divides 0 by 0, which yields NaN, and
            // then nothing is credited.
            double vatPercent = remAmount / (remAmount + remVatAmount);
            if (double.IsNaN(vatPercent))
                return "";
            // Splits grandTotalBill by the net share: valueNok is the net part and ignoreAfs the
            // rest. With grandTotalBill 500 and vatPercent 0.8, ignoreAfs is 500 - 400 = 100 and
            // valueNok is 400, so together they make up the grand total.
            double ignoreAfs = grandTotalBill - vatPercent * grandTotalBill;
            double valueNok = grandTotalBill - ignoreAfs;
            // The threshold defaults to 1 when billCurrency matches no entry in currency.
            // Otherwise the first entry whose International code equals billCurrency supplies its
            // Ignore value.
            double ignore = 1d;
            for (int i = 0, loopTo7 = currency.Length - 1; i <= loopTo7; i++)
            {
                if (billCurrency == currency[i].International)
                {
                    ignore = currency[i].Ignore;
                    break;
                }
            }

            // The method stops only when both parts are below the threshold. With a threshold of
            // 1, parts of 0.3 and 0.5 stop here, while 0.3 and 400 go ahead. The single &
            // evaluates both comparisons and gives the same result as && would.
            if (ignoreAfs < ignore & valueNok < ignore)
                return "";
            // As in CreditSelectedBill, the credit bill is created only after the checks. A
            // failure after this point leaves it in place.
            string billIDCredit = CreateCreditBill(customerId, billCurrency, billDate, finaliseCreditBill);
            if (string.IsNullOrEmpty(billIDCredit))
            {
                MessageBox.Show("Could not create a CreditBill since the ID string is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }

            try
            {
                cmd2 = new SqlCommand();
                cmd2.Connection = this_connection;
                cmd2.CommandType = CommandType.Text;

                // Both timestamps come from the current local time and become DateCreated and
                // DateModified.
                DateTime kred_old4 = DateTime.Now;

                DateTime kred_old1 = DateTime.Now;

                productArrayStr = "";
                // Price receives ignoreAfs and Vat receives valueNok. Both are written as literals
                // from double.ToString(), with any comma replaced by a dot so that a decimal-comma
                // culture still yields an SQL number; for example, 100,5 becomes 100.5. The
                // trailing select @@identity returns the new row's identity as IdentityNo.
                productArrayStr = "INSERT INTO [CreditBillPost] ([Active],[CreditBillID],[BillID],[Price],[Vat],[Description],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @BillID, '" + ignoreAfs.ToString().Replace(",", ".") + "', '" + valueNok.ToString().Replace(",", ".") + "', @Description, '" + ConvertToSqlDateTime(kred_old4) + "', '" + ConvertToSqlDateTime(kred_old1) + "', @UserName, @UserName); select @@identity as IdentityNo";
                cmd2.CommandText = string.Format(productArrayStr, Name);
                cmd2.Parameters.AddWithValue("@CreditBillID", billIDCredit);
                cmd2.Parameters.AddWithValue("@BillID", billID ?? "");
                cmd2.Parameters.AddWithValue("@Description", description ?? "");
                cmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                this_connection.Open();
                // ExecuteReader is used instead of ExecuteNonQuery so that the identity SELECT
                // after the INSERT can be read back.
                var dgr = cmd2.ExecuteReader();

                if (dgr.HasRows)
                {
                    dgr.Read();
                    dgr["IdentityNo"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                this_connection.Close();
            }

            return billIDCredit;
        }

        /// <summary>
        /// Same lump-sum credit with an empty description.
        /// </summary>
        private string CreditSelectedBillRemainingAmount(string billID, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            return CreditSelectedBillRemainingAmount(billID, billDate, "", finaliseCreditBill);
        }

        /// <summary>
        /// Sets every subitem in the given column whose text equals oldValue to newValue, across
        /// all items of listView. The match is exact and case-sensitive. Column 0 is the item's own
        /// text, because a ListView item's first subitem is the item itself.
        /// </summary>
        private void ChangeTextInListView(ListView listView, Int16 column, string oldValue, string newValue)
        {
            int x = 0;
            // Skips the do-while on an empty list, because the loop body would otherwise read
            // Items[0] before testing the count.
            if (0 <= listView.Items.Count - 1)
            {
                do
                {
                    if (listView.Items[x].SubItems[column].Text == oldValue)
                    {
                        listView.Items[x].SubItems[column].Text = newValue;
                    }

                    x += 1;
                }
                while (x <= listView.Items.Count - 1);
            }
        }
    }
}
