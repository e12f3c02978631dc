/*
 * Two TemplateSearch methods each pick out unbilled bills and set Bill.LastBill to true on those
 * that pass a series of filters, and a small helper returns one entry of a bill's amount array.
 * Each method counts its candidate bills, fills a string array with their BillIDs, and then blanks
 * out entries through several query passes, with an empty string meaning the bill is dropped. The
 * bills still listed at the end are updated and logged one at a time. Every command shares one
 * connection from ConnectToDatabase, which each step opens and closes again. Any SqlException is
 * handed to SqlExceptionError, and the method returns false.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class TemplateSearch : Form
    {
        #region Functions

        /// <summary>
        /// Flags bills tied through AgreementPost to agreements that are canceled or not renewing
        /// and do not keep billing. Returns false when nothing qualifies, on a missing customer, or
        /// on an SQL error, and true otherwise. No transaction is used, so bills updated before a
        /// later failure stay updated.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OLD_UpdateLastBills()
        {
            bool flag = true;
            SqlConnection sqlConnection = new SqlConnection();
            // This one connection serves every command below. Each finally closes it so that the
            // next Open can succeed, because opening a SqlConnection that is already open throws.
            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            // num first holds the candidate count and is later reused as the write index while
            // BillIDs are read.
            int num = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                // The WHERE clause matches the list query below, so an array sized from this count
                // fits the rows read there. A bill joined to several AgreementPost rows is counted
                // and listed once per row.
                str = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The query text has no placeholder, so Format returns it unchanged.
                sqlCommand.CommandText = string.Format(str, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // A COUNT query yields one row, and HasRows only guards the Read.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // With no candidates the method stops before building the array, returning the same
            // false that it returns for an SQL error.
            if (num == 0)
            {
                return false;
            }
            // Each slot holds a BillID, and an empty slot means the bill is dropped from flagging.
            string[] array = new string[num];

            // Every slot is pre-filled with an empty string so that slots left unfilled count as
            // dropped in the IsNullOrEmpty checks later.
            int num2 = 0;
            if (0 < array.Length)
            {
                do
                {
                    array[num2] = "";
                    num2 = checked(num2 + 1);
                }
                while (num2 < array.Length);
            }

            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection2;
                sqlCommand2.CommandType = CommandType.Text;
                string str2 = "";
                str2 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand2.CommandText = string.Format(str2, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                // num is reset here so it can serve as the write position into the array.
                num = 0;
                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        array[num] = sqlDataReader2["BillID"].ToString();
                        num = num + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // First filter pass: a bill that is also linked to an active, uncanceled, renewing,
            // non-terminated agreement is blanked. This loop runs over every slot, including ones
            // already empty.
            int i = 0;
            int num6 = array.Length - 1;
            while (i <= num6)
            {
                try
                {
                    SqlCommand sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = sqlConnection2;
                    sqlCommand3.CommandType = CommandType.Text;
                    string str3 = "";
                    str3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand3.CommandText = string.Format(str3, this.Name);
                    sqlCommand3.Parameters.AddWithValue("@BillID", array[i]);
                    sqlConnection2.Open();
                    SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
                    bool flag3 = true;
                    string str4 = "";
                    bool flag4 = true;
                    if (sqlDataReader3.HasRows)
                    {
                        while (sqlDataReader3.Read())
                        {
                            str4 = sqlDataReader3["OrderAgreementID"].ToString();
                            // Any returned row is enough to drop the bill, and the loop only
                            // drains the reader.
                            array[i] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    sqlConnection2.Close();
                }
                i = i + 1;
            }

            // Second filter pass: each bill still listed is checked against every active,
            // non-terminated agreement of its customer.
            string str5 = "";
            string str6 = "";
            DateTime now = DateTime.Now;
            DateTime now2 = DateTime.Now;
            string text = "";
            int num7 = 0;
            int num8 = array.Length - 1;
            while (num7 <= num8)
            {
                if (!string.IsNullOrEmpty(array[num7]))
                {
                    try
                    {
                        SqlCommand sqlCommand4 = new SqlCommand();
                        sqlCommand4.Connection = sqlConnection2;
                        sqlCommand4.CommandType = CommandType.Text;
                        text = "";
                        // The customer is read from the bill, so that the next query can reach all
                        // of that customer's agreements and not only the one linked to this bill.
                        text = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlCommand4.CommandText = string.Format(text, this.Name);
                        sqlCommand4.Parameters.AddWithValue("@BillID", array[num7]);
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
                        if (sqlDataReader4.HasRows)
                        {
                            sqlDataReader4.Read();
                            text = sqlDataReader4["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill without a customer row aborts the whole run. No bill has been
                            // flagged at this point, so the table is left unchanged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }

                    try
                    {
                        SqlCommand sqlCommand5 = new SqlCommand();
                        sqlCommand5.Connection = sqlConnection2;
                        sqlCommand5.CommandType = CommandType.Text;
                        str5 = "";
                        // Any one matching agreement of the customer can drop the bill, whichever
                        // agreement the bill came from.
                        str5 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlCommand5.CommandText = string.Format(str5, this.Name);
                        sqlCommand5.Parameters.AddWithValue("@CustomerID", text);
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
                        if (sqlDataReader5.HasRows)
                        {
                            while (sqlDataReader5.Read())
                            {
                                // The term end is StartDate plus Length months. For example, a
                                // start in March with Length 6 ends in September, so a BillDate in
                                // August drops the bill. A BillDate in October keeps it unless
                                // KeepBilling is true.
                                now2 = Convert.ToDateTime(sqlDataReader5["StartDate"].ToString());
                                DateTime dateTime = now2.AddMonths((int)Convert.ToInt16(sqlDataReader5["Length"].ToString()));
                                DateTime date = dateTime;
                                DateTime date2 = Convert.ToDateTime(sqlDataReader5["BillDate"].ToString());
                                string value = sqlDataReader5["KeepBilling"].ToString();
                                // flag is set to true at the top of the method and is not changed,
                                // so this tests whether KeepBilling is true. Only SqlException is
                                // caught, so a date or Length that fails to convert throws out of
                                // the method.
                                if (date2 < dateTime || Convert.ToBoolean(value) == flag)
                                {
                                    array[num7] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                }
                num7 = num7 + 1;
            }

            // One timestamp is taken for the whole run, so every bill flagged here gets the same
            // DateModified.
            DateTime now3 = DateTime.Now;
            int num9 = 0;
            int num10 = array.Length - 1;
            while (num9 <= num10)
            {
                if (!string.IsNullOrEmpty(array[num9]))
                {
                    try
                    {
                        SqlCommand sqlCommand6 = new SqlCommand();
                        sqlCommand6.Connection = sqlConnection2;
                        sqlCommand6.CommandType = CommandType.Text;
                        str6 = "";
                        // The date is placed in the SQL text through ConvertToSqlDateTime, while
                        // the user and the BillID go in as parameters. A null UserName is sent as
                        // DBNull.
                        str6 = string.Concat(new string[]
                        {
                            "UPDATE Bill SET LastBill = 'True', DateModified = '",
                            this.ConvertToSqlDateTime(now3),
                            "', UserModified = @UserModified WHERE BillID = @BillID"
                        });
                        sqlCommand6.CommandText = string.Format(str6, this.Name);
                        sqlCommand6.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand6.Parameters.AddWithValue("@BillID", array[num9]);
                        sqlConnection2.Open();
                        int num12 = sqlCommand6.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                    // The log entry is written after the connection is closed, once for each bill
                    // that was updated.
                    this.InsertLogEntry(SqlTransactionType.Update, "Bill", array[num9]);
                }
                num9 = num9 + 1;
            }
            return true;
        }

        #region NEW CODE (IN PLACE OF OLD_UpdateLastBills)

        /// <summary>
        /// Flags active, unbilled, non-terminated bills that are not in collection, reading
        /// candidates from Bill alone. It drops a bill when its customer still has an active,
        /// uncanceled agreement, or when the term and cancel dates do not yet allow a last bill. It
        /// returns false when nothing qualifies or on an SQL error, and true after the update pass.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool NewUpdateLastBills()
        {
            SqlConnection sqlConnection = new SqlConnection();
            // As in the method above, each step opens and closes this shared connection in turn.
            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);

            //query extracts bills that are active, not billed, not terminated and not sent to collection
            int num = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                // The count and the list query below share the same filter, so the array sized
                // here holds the listed BillIDs.
                str = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand.CommandText = string.Format(str, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // No candidate bills ends the run with false before any array is built.
            if (num == 0)
            {
                return false;
            }
            string[] array = new string[num];

            // Slots are pre-filled with empty strings, which the later passes treat as dropped
            // bills.
            int num2 = 0;
            if (0 < array.Length)
            {
                do
                {
                    array[num2] = "";
                    num2 = checked(num2 + 1);
                }
                while (num2 < array.Length);
            }

            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection2;
                sqlCommand2.CommandType = CommandType.Text;
                string str2 = "";
                str2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand2.CommandText = string.Format(str2, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                // num is reused as the write index for the BillIDs.
                num = 0;
                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        array[num] = sqlDataReader2["BillID"].ToString();
                        num = num + 1;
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
                sqlConnection2.Close();
            }
            int num4 = 0;
            int num5 = array.Length - 1;
            //bills whose customer still has an active, uncanceled agreement are dropped from the list

            while (num4 <= num5)
            {
                try
                {
                    SqlCommand sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = sqlConnection2;
                    sqlCommand3.CommandType = CommandType.Text;
                    string str3 = "";
                    // The join here goes through CustomerID instead of AgreementPost, and Renew is
                    // not checked. Any active, uncanceled, non-terminated agreement of the
                    // customer is enough to drop the bill.
                    str3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand3.CommandText = string.Format(str3, this.Name);
                    sqlCommand3.Parameters.AddWithValue("@BillID", array[num4]);
                    sqlConnection2.Open();
                    SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
                    bool flag3 = true;
                    string str4 = "";
                    bool flag4 = true;
                    if (sqlDataReader3.HasRows)
                    {
                        while (sqlDataReader3.Read())
                        {
                            str4 = sqlDataReader3["OrderAgreementID"].ToString();
                            array[num4] = "";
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
                    sqlConnection2.Close();
                }
                num4 = num4 + 1;
            }

            // At this point a listed bill's customer has no agreement that the previous query
            // counted as active and uncanceled.
            string str5 = "";
            string str6 = "";
            DateTime now = DateTime.Now;

            DateTime now2 = DateTime.Now;
            DateTime now3 = DateTime.Now;
            string text = "";

            int num7 = 0;
            int num8 = array.Length - 1;

            while (num7 <= num8)
            {
                if (!string.IsNullOrEmpty(array[num7]))
                {
                    try
                    {
                        SqlCommand sqlCommand4 = new SqlCommand();
                        sqlCommand4.Connection = sqlConnection2;
                        sqlCommand4.CommandType = CommandType.Text;
                        text = "";
                        // If the customer has no active, non-terminated agreement, no rows come
                        // back and the bill stays listed for flagging.
                        text = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        sqlCommand4.CommandText = string.Format(text, this.Name);
                        sqlCommand4.Parameters.AddWithValue("@BillID", array[num7]);
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
                        if (sqlDataReader4.HasRows)
                        {
                            // The extra test stops reading once the bill is dropped, so the
                            // remaining agreements of that customer are skipped.
                            while (sqlDataReader4.Read() && array[num7] != "")
                            {
                                now2 = Convert.ToDateTime(sqlDataReader4["StartDate"].ToString());
                                DateTime dateTime = now2.AddMonths((int)Convert.ToInt16(sqlDataReader4["Length"].ToString()));
                                DateTime date = dateTime;
                                // The cancel end is CancelDate plus CancelTime months, computed in
                                // the same way as the term end above.
                                now3 = Convert.ToDateTime(sqlDataReader4["CancelDate"].ToString());
                                DateTime dateTime2 = now3.AddMonths((int)Convert.ToInt16(sqlDataReader4["CancelTime"].ToString()));
                                DateTime date2 = dateTime2;
                                DateTime date3 = Convert.ToDateTime(sqlDataReader4["BillDate"].ToString());

                                // A BillDate before the term end drops the bill whatever the
                                // cancel fields hold. A bill survives only when, for every
                                // agreement read, its BillDate is at or after the term end and
                                // also at or after the cancel end.
                                if (date3 < dateTime )
                                {
                                    array[num7] = "";
                                }
                                // A bill past the end of the agreement term is still kept off the
                                // list when the cancel date plus the cancel time runs beyond its
                                // bill date; e.g. start 2020-01-01 with Length 12 ends 2021-01-01,
                                // and CancelDate 2020-11-01 with CancelTime 3 gives 2021-02-01, so
                                // a BillDate of 2021-01-15 is dropped.
                                if (date3 >= dateTime && dateTime2 > date3)
                                {
                                    array[num7] = "";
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
                        sqlConnection2.Close();
                    }
                }
                num7 = num7 + 1;
            }

            DateTime now4 = DateTime.Now; //designates date at which we actually lastbill our bills
            int num9 = 0;

            // The loop reuses num8, which is still array.Length - 1 from the pass above.
            while (num9 <= num8)
            {
                if (!string.IsNullOrEmpty(array[num9]))
                {
                    try
                    {
                        SqlCommand sqlCommand6 = new SqlCommand();
                        sqlCommand6.Connection = sqlConnection2;
                        sqlCommand6.CommandType = CommandType.Text;
                        str6 = "";
                        // The LastBill = 'False' condition leaves an already flagged bill with its
                        // earlier DateModified and UserModified. For such a bill ExecuteNonQuery
                        // returns 0.
                        str6 = "UPDATE Bill SET LastBill = 'True', DateModified = '" + this.ConvertToSqlDateTime(now4) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        sqlCommand6.CommandText = string.Format(str6, this.Name);
                        sqlCommand6.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? DBNull.Value);
                        sqlCommand6.Parameters.AddWithValue("@BillID", array[num9]);
                        sqlConnection2.Open();
                        int num12 = sqlCommand6.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                    // The entry is written for every listed bill, including one whose UPDATE
                    // changed no row.
                    this.InsertLogEntry(SqlTransactionType.Update, "Bill", array[num9]); //logs the lastbilling operation
                }

                num9 = num9 + 1;
            }
            return true;
        }

        /// <summary>
        /// Fetches the whole amount array for the bill and returns the slot at index type. type
        /// must be a valid index into that array, or the indexer throws IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] billAmountArray = GetBillAmountArray(billID, type);

            return billAmountArray[type];
        }

        #endregion

        #endregion
    }
}
