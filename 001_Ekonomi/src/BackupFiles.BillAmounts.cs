/*
 * Works out money totals for a bill, updates flags on search results, sums a customer's
 * transactions and picks the next free post number, all against SQL Server tables. Each database
 * method gets a connection from ConnectToDatabase(databaseConnection2), opens it for one query at
 * a time and closes it in a finally block, so the same connection object can be opened again for
 * the next query. On a SqlException the error goes to SqlExceptionError and the method returns a
 * default: an all-zero array, 0 or nothing. GetBillAmountArray runs its queries in stages and
 * stops as soon as the stage holding the requested type is done, so higher type numbers cost more
 * queries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BackupFiles : System.Windows.Forms.Form
    {
        /// <summary>
        /// Adds up one bill's active agreement, service and fee posts, its billed reminder fees,
        /// the credits against it and its payments into a 19-slot array whose indices are the same
        /// numbers callers pass as type. Only the slots computed before the stage that returns are
        /// filled; the others stay 0. Slot 0 is never written. A SqlException in any query returns
        /// a separate all-zero array, so callers never get totals from only some of the queries.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            double amount;
            double totalAmount = 0;
            double totalAmountVAT = 0;
            double VATAmount = 0;
            double VATAmount2 = 0;
            double compensation = 0;
            double amount2 = 0;
            double fee2 = 0;
            double balance;
            double amount3;
            double rows = 0;
            double[] values;
            short index;
            double[] returnValue;
            double VATAmount3 = 0;
            double totalAmount2 = 0;
            // Sets every slot to 0, so slots that an early return never reaches read as 0 for the
            // caller.
            values = new double[19];
            index = 0;
            if (index <= (short)(values.Length - 1))
            {
                do
                {
                    values[index] = 0;
                    index = (short)(index + 1);
                }
                while (index <= (short)(values.Length - 1));
            }
            // Kept all zero and returned from every catch block, so a database error gives zeros
            // rather than half-built totals.
            returnValue = new double[19];
            short index2 = 0;
            if (index2 <= (short)(returnValue.Length - 1))
            {
                do
                {
                    returnValue[index2] = 0;
                    index2 = (short)(index2 + 1);
                }
                while (index2 <= (short)(returnValue.Length - 1));
            }

            SqlDataReader myReader;

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // For agreement posts the net price of each row comes from
                // CalculateAgreementPrice, using price, amount, discount, bill interval and
                // interval days. VAT is applied from the row's own percentage.
                string sqlSearch = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The query text has no {0} placeholder, so Format returns it unchanged; the bill
                // ID goes in only through the @BillID parameter.
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                // A null ID is sent as an empty string rather than as DBNull.
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                // A bill with no active posts skips the loop and leaves every running total at 0.
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        short intDays;
                        DateTime dateA;
                        // Only SqlException is caught. A BillIntervallDays value that is not
                        // numeric or does not fit a short makes this conversion throw, and that
                        // exception leaves the method.
                        intDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                        amount = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        totalAmount = totalAmount + amount;
                        // Gross and VAT use the same percentage. For example, a net amount of 200
                        // at VatPercent 25 adds 1.25 × 200 = 250 to the gross total and 25 × 200 /
                        // 100 = 50 to the VAT total.
                        totalAmountVAT = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100d) / 100d * amount + totalAmountVAT;
                        VATAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100d + VATAmount;
                        // Counts posts across the agreement, service and fee tables. The credit
                        // stages further down subtract one for each credited post.
                        rows = rows + 1d;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                // Closing here, even after an exception, lets the next block call Open on the same
                // connection object.
                connection.Close();
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Net for a service post is price times amount, reduced by the discount percent.
                // For example, price 100, amount 3 and discount 10 give 300, then (100 − 10) / 100
                // × 300 = 270.
                string sqlSearch = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        amount2 = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        amount = (100d - Convert.ToDouble(myReader["Discount"].ToString())) / 100d * amount2;

                        totalAmount = totalAmount + amount;
                        totalAmountVAT = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100d) / 100d * amount + totalAmountVAT;
                        VATAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100d + VATAmount;
                        rows = rows + 1d;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Fee posts use their Price as the net amount, with no quantity or discount.
                string sqlSearch = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        amount = Convert.ToDouble(myReader["Price"].ToString());

                        totalAmount = totalAmount + amount;
                        totalAmountVAT = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100d) / 100d * amount + totalAmountVAT;
                        VATAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100d + VATAmount;
                        rows = rows + 1d;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            // Slot 1 is VAT, slot 2 the net total, slot 3 the gross total and slot 8 the post
            // count, all before reminder fees, credits and payments.
            values[1] = VATAmount;
            values[2] = totalAmount;
            values[3] = totalAmountVAT;
            values[8] = rows;

            // The single | does not short-circuit on bools, but the result is the same as with ||.
            // These types need none of the later queries.
            if (type == 1 | type == 2 | type == 3 | type == 8)
            {
                return values;
            }


            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Reminder fees count only when they belong to a reminder of this bill that is
                // active, billed and not terminated. fee2 holds their net sum; VATAmount2 holds
                // their price including VAT, not only the VAT part.
                string sqlSearch = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        amount = Convert.ToDouble(myReader["Price"].ToString());

                        fee2 = fee2 + amount;
                        VATAmount2 = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100d) / 100d * amount + VATAmount2;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            // Slot 10 is the net total and slot 11 the gross total, both including reminder fees.
            // Slot 18 is the reminder fees alone, including VAT.
            values[10] = fee2 + totalAmount;
            values[11] = VATAmount2 + totalAmountVAT;
            values[18] = VATAmount2;

            if (type == 10 | type == 11 | type == 18)
            {
                return values;
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Credited agreement posts are those linked to an active, not terminated credit
                // bill. Their net amounts go into totalAmount2 and their VAT into VATAmount3,
                // which are subtracted from the bill's totals further down.
                string sqlSearch = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        short intDays;
                        DateTime dateA;
                        intDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                        amount = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        amount2 = amount;
                        totalAmount2 = totalAmount2 + amount;
                        VATAmount3 = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100d + VATAmount3;
                        rows = rows - 1d;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Uses the same discount formula as the service posts above, but for service posts
                // that have been credited.
                string sqlSearch = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        amount3 = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        amount2 = (100d - Convert.ToDouble(myReader["Discount"].ToString())) / 100d * amount3;

                        totalAmount2 = totalAmount2 + amount2;
                        VATAmount3 = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount2 / 100d + VATAmount3;
                        rows = rows - 1d;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Credited fee posts reduce the totals by their full Price plus VAT at the row's
                // percentage.
                string sqlSearch = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        amount = Convert.ToDouble(myReader["Price"].ToString());

                        totalAmount2 = totalAmount2 + amount;
                        VATAmount3 = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100d + VATAmount3;
                        rows = rows - 1d;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Free credit-bill rows carry their VAT as an amount, so Vat is added directly
                // rather than used as a percentage. These rows do not change the post count.
                string sqlSearch = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        amount = Convert.ToDouble(myReader["Price"].ToString());

                        totalAmount2 = totalAmount2 + amount;
                        VATAmount3 = Convert.ToDouble(myReader["Vat"].ToString()) + VATAmount3;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            // Slot 4 is VAT after credits, slot 5 net after credits and slot 6 gross after
            // credits. For example, a gross total of 1250 with credits of 200 net and 50 VAT gives
            // 1250 − 200 − 50 = 1000. Slot 9 is the post count less credited posts.
            values[4] = VATAmount - VATAmount3;
            values[5] = totalAmount - totalAmount2;
            // Reminder fees are not part of totalAmountVAT, so slot 6 leaves them out, unlike slot
            // 11.
            values[6] = totalAmountVAT - totalAmount2 - VATAmount3;
            values[9] = rows;

            if (type == 4 | type == 5 | type == 6 | type == 9)
            {
                return values;
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Credited reminder fees are added to the credit totals only after slots 4–6 have
                // been set, so only the slots filled below include them.
                string sqlSearch = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        amount = Convert.ToDouble(myReader["Price"].ToString());

                        totalAmount2 = totalAmount2 + amount;
                        VATAmount3 = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100d + VATAmount3;
                        rows = rows - 1d;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                // Adds up every active payment on the bill into compensation.
                string sqlSearch = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                MyCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        compensation = Convert.ToDouble(myReader["Amount"].ToString()) + compensation;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return returnValue;
            }
            finally
            {
                connection.Close();
            }

            // The gross amount charged: reminder fees including VAT plus the bill's own gross
            // total.
            balance = VATAmount2 + totalAmountVAT;

            // Slot 7 is what is still owed after credits and payments. For example, a balance of
            // 1300, payments of 500 and credits of 200 net plus 50 VAT leave 1300 − 500 − 200 − 50
            // = 550.
            values[7] = balance - compensation - totalAmount2 - VATAmount3;
            // Slot 12 is the net amount after credits, including reminder fees and leaving out
            // VAT.
            values[12] = fee2 + totalAmount - totalAmount2;
            // Slot 13 is slot 7 before payments are taken off. Slots 14–16 are the credits (net,
            // VAT, gross) and slot 17 is the payments.
            values[13] = balance - totalAmount2 - VATAmount3;
            values[14] = totalAmount2;
            values[15] = VATAmount3;
            values[16] = VATAmount3 + totalAmount2;
            values[17] = compensation;

            return values;
        }
        /// <summary>
        /// Clears the New flag on active search-order-agreement results. The automatic mode takes
        /// precedence over the day-count mode; if neither flag is true, nothing is updated.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool boolTrue = true;

            if (boolUnmarkNewAuto == boolTrue)
            {
                // In automatic mode only results that have been opened lose their New flag.
                string sqlSearch = " AND Opened = 'True'";
                SqlConnection connection = new SqlConnection();
                connection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = connection;
                    MyCommand.CommandType = System.Data.CommandType.Text;
                    string sqlUpdate = "";
                    // The appended condition is a fixed string, not user input; the day-count
                    // branch below supplies its value through a parameter.
                    sqlUpdate = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlSearch;
                    MyCommand.CommandText = String.Format(sqlUpdate, this.Name);
                    connection.Open();
                    int tmp = MyCommand.ExecuteNonQuery();
                }
                catch (SqlException myException)
                {
                    // A failure is only reported; the caller carries on as if the update had run.
                    SqlExceptionError(myException);
                }
                finally
                {
                    connection.Close();
                }

            }
            else if (boolUnmarkNewDays == boolTrue)
            {
                string sqlSearch;
                DateTime newTime = System.DateTime.Now;
                DateTime DateTimeDays;
                // intUnmarkNewDays is counted back from the current time, so results are cleared
                // if they were created more than that many days ago.
                DateTimeDays = newTime.AddDays(-intUnmarkNewDays);

                // The strict < keeps a result created exactly at the cutoff. For example, with
                // intUnmarkNewDays = 7 and the current time at noon on the 10th, only results
                // created before noon on the 3rd are cleared.
                sqlSearch = " AND DateCreated < @DateCreated";
                SqlConnection connection = new SqlConnection();
                connection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = connection;
                    MyCommand.CommandType = System.Data.CommandType.Text;
                    string sqlUpdate = "";
                    sqlUpdate = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlSearch;
                    MyCommand.CommandText = String.Format(sqlUpdate, this.Name);
                    MyCommand.Parameters.AddWithValue("@DateCreated", DateTimeDays);
                    connection.Open();
                    int tmp = MyCommand.ExecuteNonQuery();
                }
                catch (SqlException myException)
                {
                    SqlExceptionError(myException);
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Marks finalised, active results as inactive once their search order agreement has
        /// Inactive set and the result is older than that agreement's InactiveDays. For example, a
        /// result created on the 1st with InactiveDays 30 is flagged by the first run after the
        /// 31st.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                string sqlUpdate = "";
                DateTime newTime = System.DateTime.Now;
                // DATEADD runs on the server for each row, so each result is measured against its
                // own agreement's InactiveDays.
                sqlUpdate = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateNow";
                MyCommand.CommandText = String.Format(sqlUpdate, this.Name);
                // The cutoff is the client's clock, passed as a parameter, not the server's
                // current time.
                MyCommand.Parameters.AddWithValue("@DateNow", newTime);
                connection.Open();
                int tmp = MyCommand.ExecuteNonQuery();
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
            }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Returns the sum of Amount over all of the customer's transactions in the given currency.
        /// No Active filter is applied, so every row counts. With no matching rows the result is 0.
        /// A database error also returns 0, so the caller cannot tell it apart from a zero balance.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {

            double balance = 0;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            SqlDataReader myReader;

            try
            {
                SqlCommand MyCommand = new SqlCommand();

                MyCommand.Connection = connection;
                MyCommand.CommandType = System.Data.CommandType.Text;
                string sqlSearch = "";
                sqlSearch = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                MyCommand.CommandText = String.Format(sqlSearch, this.Name);
                // Null customer or currency values are sent as empty strings.
                MyCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                MyCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                connection.Open();
                myReader = MyCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        balance = Convert.ToDouble(myReader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return 0;
            }
            finally
            {
                connection.Close();
            }
            return balance;
        }

        /// <summary>
        /// Agreement, service and fee posts share one number sequence: the new number is one more
        /// than the largest Number in any of the three tables. For example, largest numbers of 41,
        /// 57 and 12 give "58". The number is only read, not reserved, so nothing here stops two
        /// calls made before either post is saved from getting the same value.
        /// </summary>
        private string GetNewPostNumber()
        {
            Int64 largestNumber;
            Int64 largestNumber2;
            Int64 largestNumber3;

            // Largest agreement post number
            Int64 largestAgreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            // Largest service post number
            largestNumber2 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            // Largest fee post number
            largestNumber3 = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            // Largest post number
            largestNumber = largestAgreementPostNumber;
            // A strict > keeps the earlier value when two are equal; the result is the same either
            // way.
            if (largestNumber2 > largestAgreementPostNumber)
            {
                largestNumber = largestNumber2;
            }
            if (largestNumber3 > largestNumber)
            {
                largestNumber = largestNumber3;
            }

            // Returned as text in the invariant digits of Int64.ToString, with no padding.
            return (largestNumber + 1).ToString();
        }
    }
}
