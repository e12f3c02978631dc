/*
 * Reads and updates billing data for the Vat form through SqlClient. The main method,
 * GetBillAmountArray, runs a fixed sequence of queries for one bill and adds the rows into running
 * totals for billed, credited, reminder-fee and paid amounts. It writes those totals into a
 * 19-slot array and can stop early depending on the slot group the caller asks for. The other
 * methods clear the New flag or set the Inactive flag on search results, sum a customer's
 * transactions for one currency, and derive the next post number from three tables. Each method
 * gets its connection from ConnectToDatabase(databaseConnection2), opens it for one statement and
 * closes it in a finally block. SQL errors go to SqlExceptionError.
 */
using System;


using System.Windows.Forms;


using System.IO.Compression;

using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class Vat : Form
    {
        /// <summary>
        /// Builds the bill's totals in up to nine steps, and each step reads one query into running
        /// totals. The type argument decides where to stop: types 1, 2, 3 and 8 stop after the
        /// regular posts, types 10, 11 and 18 after the reminder fees, and types 4, 5, 6 and 9
        /// after the credits. Every other type runs every query. Slots from stages that were not
        /// reached stay zero, and slot 0 is never written. On any SqlException the method returns
        /// the all-zero tempArray instead of partial totals.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            // Prepare a SQL command
            // Tell the command which method to use in the connection
            // The method to be used is a reader (not a scalar or nonquery)

            double[] billAmountArray = new double[19];
            // Holds the net price of the current row only; it is overwritten for every row of
            // every query.
            double price;
            // totalRegularAgreementPrice is the net sum of active agreement, service and fee
            // posts. totalRegularAgreementVat is their VAT, and totalDebetAmount is their gross.
            double totalRegularAgreementPrice = 0;
            double totalRegularAgreementVat = 0;
            // Despite its name, this accumulates the VAT of credited rows, plus the ready-made Vat
            // column of CreditBillPost. The credited net prices go into totalCreditAmount.
            double totalCreditAgreementPrice = 0;
            double totalDebetAmount = 0;
            double totalCreditAmount = 0;
            // defaultLatePaymentPrice sums reminder fees net. latePaymentVat sums the same fees
            // including their VAT, not the VAT alone.
            double defaultLatePaymentPrice = 0;
            double latePaymentVat = 0;
            // Rises by one for each billed post row and falls by one for each credited post row,
            // so slot 9 counts the posts left after crediting.
            double totalCount = 0;
            double totalPaymentAmount = 0;

            double[] returnArray2 = new double[19];

            // Kept at zero throughout and returned from every catch block, so a failed query never
            // hands out partly summed totals.
            double[] tempArray = new double[19];

            // The one connection is reused by every query below. Each block opens it and closes it
            // in finally, and that close must happen before the next Open, because an
            // SqlConnection that is already open cannot be opened again.
            SqlConnection databaseConnection1 = new SqlConnection();
            databaseConnection1 = ConnectToDatabase(databaseConnection2);
            for (short i = 0; i <= 18; i++)
            {
                billAmountArray[i] = 0;
            } // create array with zeroes as temporary holders
            for (short i = 0; i <= 18; i++)
            {
                tempArray[i] = 0;
            } // create array with zeroes as temporary holders
            try
            {
                // Calculate total amount in AgreementPost
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                // Only active agreement posts that belong to this bill are read.
                stringSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                // A null billID is passed as DBNull.Value, so the parameter is still defined for
                // the command.
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                // When there are no rows, the totals keep their earlier values, so an empty table
                // simply adds nothing.
                if (sqlReader.HasRows)
                {
                    short sqlBillIntervallDays;

                    while (sqlReader.Read())
                    {
                        sqlBillIntervallDays = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());
                        // The row's net price comes from CalculateAgreementPrice, fed with the
                        // row's price, amount, discount and both billing-interval columns
                        // converted to double.
                        price = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()), Convert.ToDouble(sqlReader["Discount"].ToString()), Convert.ToDouble(sqlReader["BillIntervall"].ToString()), Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));
                        totalRegularAgreementPrice += price;
                        // Gross is net times (100 + VAT%) / 100. For example, net 400 at 25% adds
                        // 500 to totalDebetAmount, and the next line adds 25 * 400 / 100 = 100 to
                        // the VAT.
                        totalDebetAmount = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * price) + totalDebetAmount;
                        totalRegularAgreementVat = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + totalRegularAgreementVat;
                        totalCount += 1;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            try
            {
                // Calculate total amount in ServicePost
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                stringSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                // If no service posts match, the totals from the agreement step pass through
                // unchanged.
                if (sqlReader.HasRows)
                {
                    double newPrice;

                    while (sqlReader.Read())
                    {
                        // Service rows are priced here directly rather than through
                        // CalculateAgreementPrice. For example, Price 100, Amount 2 and Discount
                        // 10 give newPrice 200 and a net price of (100 - 10) / 100 * 200 = 180.
                        newPrice = Convert.ToDouble(sqlReader["Price"].ToString()) * Convert.ToDouble(sqlReader["Amount"].ToString());
                        price = (100 - Convert.ToDouble(sqlReader["Discount"].ToString())) / 100 * newPrice;
                        totalRegularAgreementPrice += price;
                        totalDebetAmount = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * price) + totalDebetAmount;
                        totalRegularAgreementVat = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + totalRegularAgreementVat;
                        totalCount += 1;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            try
            {
                // Calculate total amount in FeePost
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                stringSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        // A fee's Price is taken as its net amount as it stands, with no quantity
                        // or discount applied.
                        price = Convert.ToDouble(sqlReader["Price"].ToString());
                        totalRegularAgreementPrice += price;
                        totalDebetAmount = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * price) + totalDebetAmount;
                        totalRegularAgreementVat = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + totalRegularAgreementVat;
                        totalCount += 1;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            // Slot 1 is VAT, slot 2 is net, slot 3 is gross, and slot 8 is the number of billed
            // post rows, all before any credits or reminder fees.
            billAmountArray[1] = totalRegularAgreementVat;
            billAmountArray[2] = totalRegularAgreementPrice;
            billAmountArray[3] = totalDebetAmount;
            billAmountArray[8] = totalCount;
            // Types 1, 2, 3 and 8 need nothing beyond the regular posts, so the remaining queries
            // are skipped for them.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    {
                        returnArray2 = billAmountArray;
                        return returnArray2;
                    }
            }

            try
            {
                // Calculate late payment fee for associated bill
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                // Reminder fees are reached through BillRemind rather than through the fee's own
                // BillID. Only reminders that are active, billed and not terminated count.
                stringSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        price = Convert.ToDouble(sqlReader["Price"].ToString());

                        defaultLatePaymentPrice = defaultLatePaymentPrice + price;
                        // This adds the fee with its VAT included. For example, a 60 fee at 25%
                        // adds 75.
                        latePaymentVat = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * price) + latePaymentVat;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            // Slot 10 is the net total including reminder fees, slot 11 is the gross total
            // including them, and slot 18 is the reminder fees' gross alone.
            billAmountArray[10] = defaultLatePaymentPrice + totalRegularAgreementPrice;
            billAmountArray[11] = latePaymentVat + totalDebetAmount;
            billAmountArray[18] = latePaymentVat;

            // Types 10, 11 and 18 return here, before any credit or payment is read.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    {
                        returnArray2 = billAmountArray;
                        return returnArray2;
                    }
            }

            try
            {
                // Calculate credited amount in AgreementPost
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                // A credited agreement post counts only while its credit bill is active and not
                // terminated. The price is recomputed from the original AgreementPost columns, so
                // the credited amount matches what the earlier agreement step added.
                stringSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    short sqlBillIntervallDays;

                    while (sqlReader.Read())
                    {
                        sqlBillIntervallDays = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());
                        // The same pricing as in the billing step, so crediting a whole post
                        // cancels its net price exactly.
                        price = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()), Convert.ToDouble(sqlReader["Discount"].ToString()), Convert.ToDouble(sqlReader["BillIntervall"].ToString()), Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));
                        totalCreditAmount += price;
                        totalCreditAgreementPrice = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + totalCreditAgreementPrice;
                        // Each credited row takes one away from the count that the billing steps
                        // raised.
                        totalCount = totalCount - 1;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            try
            {
                // Calculate credited amount in ServicePost
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                stringSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    double newPrice;

                    while (sqlReader.Read())
                    {
                        newPrice = Convert.ToDouble(sqlReader["Price"].ToString()) * Convert.ToDouble(sqlReader["Amount"].ToString());
                        // The discount is applied in the same way as in the service billing step,
                        // so a credited service cancels its billed net price.
                        price = (100 - Convert.ToDouble(sqlReader["Discount"].ToString())) / 100 * newPrice;
                        totalCreditAmount += price;
                        totalCreditAgreementPrice = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + totalCreditAgreementPrice;
                        totalCount = totalCount - 1;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            try
            {
                // Calculate credited amount in FeePost
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                // Credited fees are matched through the fee's own BillID. Fees tied to reminders
                // are handled by a later query.
                stringSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        price = Convert.ToDouble(sqlReader["Price"].ToString());
                        totalCreditAmount += price;
                        totalCreditAgreementPrice = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + totalCreditAgreementPrice;
                        totalCount = totalCount - 1;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }
            try
            {

                // Calculate total amount in CreditBillPost
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                // CreditBillPost rows belong to the bill directly and carry their VAT as an
                // amount, so Vat is added as it stands instead of being derived from a percentage.
                // These rows do not change totalCount.
                stringSQL = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        price = Convert.ToDouble(sqlReader["Price"].ToString());
                        totalCreditAmount += price;
                        totalCreditAgreementPrice = Convert.ToDouble(sqlReader["Vat"].ToString()) + totalCreditAgreementPrice;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            // Slot 4 is VAT after credits. For example, VAT 100 with credited VAT 20 gives 80.
            // Slot 5 is net after credits, slot 6 is gross minus both credited net and credited
            // VAT, and slot 9 is the post count after credits.
            billAmountArray[4] = totalRegularAgreementVat - totalCreditAgreementPrice;
            billAmountArray[5] = totalRegularAgreementPrice - totalCreditAmount;
            billAmountArray[6] = totalDebetAmount - totalCreditAmount - totalCreditAgreementPrice;
            billAmountArray[9] = totalCount;

            // Types 4, 5, 6 and 9 return here, so their slots do not include credited reminder
            // fees or payments, which are read below.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    {
                        returnArray2 = billAmountArray;
                        return returnArray2;
                    }
            }

            try
            {
                // Calculate fees in credited bill
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                // Credited reminder fees count only when both the reminder and the credit bill are
                // still active and not terminated. They add only to the totals used for slots 7
                // and 13 to 16, because slots 4 to 6 were already written.
                stringSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        price = Convert.ToDouble(sqlReader["Price"].ToString());
                        totalCreditAmount += price;
                        totalCreditAgreementPrice = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * price / 100 + totalCreditAgreementPrice;
                        totalCount = totalCount - 1;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            try
            {
                // Calculate payment for associated bill
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection1;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                // Sums every active payment recorded against the bill.
                stringSQL = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @billID";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                sqlCommandStatement.Parameters.AddWithValue("@billID", (object)billID ?? DBNull.Value);
                databaseConnection1.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        totalPaymentAmount = Convert.ToDouble(sqlReader["Amount"].ToString()) + totalPaymentAmount;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                return tempArray;
            }
            finally
            {
                databaseConnection1.Close();
            }

            double amountWithVat;
            // The gross of the regular posts plus the gross of the reminder fees, before credits
            // and payments.
            amountWithVat = latePaymentVat + totalDebetAmount;
            // Slot 7 is what remains to pay. For example, gross 1250 plus reminder fees 60, minus
            // payments 500, minus credited net 200 and credited VAT 50, gives 560.
            billAmountArray[7] = amountWithVat - totalPaymentAmount - totalCreditAmount - totalCreditAgreementPrice;
            // Slot 12 is net including reminder fees, minus credited net, where the credited net
            // now also covers credited reminder fees.
            billAmountArray[12] = defaultLatePaymentPrice + totalRegularAgreementPrice - totalCreditAmount;
            // Slot 13 is the gross including reminder fees, minus all credits, but without
            // subtracting payments.
            billAmountArray[13] = amountWithVat - totalCreditAmount - totalCreditAgreementPrice;
            // Slots 14 to 16 are the credited net, the credited VAT and their sum. Slot 17 is the
            // total paid.
            billAmountArray[14] = totalCreditAmount;
            billAmountArray[15] = totalCreditAgreementPrice;
            billAmountArray[16] = totalCreditAgreementPrice + totalCreditAmount;
            billAmountArray[17] = totalPaymentAmount;

            // Every type not matched by an earlier switch, such as 7, 12 to 17 or 0, gets here
            // with all slots except 0 filled.
            return billAmountArray;
        }

        /// <summary>
        /// Sets New to False on active search results, using whichever clearing mode is switched
        /// on. Only the mode fields decide the behavior; the method takes no arguments.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool boolReturnCode = true;
            SqlCommand databaseCommand;
            string stringSQL;
            string sqlWhere = "";
            DateTime thisDate = DateTime.Now;
            int int_records_affected;
            SqlConnection databaseConnection = new SqlConnection();

            // The automatic mode is checked first, so it wins if both flags are set. With neither
            // flag set, the method returns without touching the database.
            if ((boolUnmarkNewAuto == boolReturnCode))
            {
                // In automatic mode, only results that have already been opened are cleared.
                sqlWhere = " AND Opened = 'True'";
            }
            else if ((boolUnmarkNewDays == boolReturnCode))
            {
                thisDate = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                thisDate = thisDate.AddDays(-intUnmarkNewDays);
                // The cutoff compares against DateCreated. For example, with intUnmarkNewDays at
                // 30, only results created more than 30 days ago lose the New flag.
                sqlWhere = " AND DateCreated < @thisDate";
            }
            else
            {
                return;
            }

            databaseConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = System.Data.CommandType.Text;
                stringSQL = "";
                // The extra condition from above is appended after Active = 'True', so inactive
                // rows are never changed here.
                stringSQL = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlWhere;
                databaseCommand.CommandText = String.Format(stringSQL, this.Name);
                // The parameter is added in both modes. The statement uses it only when the days
                // condition was appended.
                databaseCommand.Parameters.AddWithValue("@thisDate", thisDate);
                databaseConnection.Open();
                int_records_affected = databaseCommand.ExecuteNonQuery();
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
            }
            finally
            {
                databaseConnection.Close();
            }

        }
        /// <summary>
        /// Sets Inactive on finalised, active search results whose search order is marked Inactive,
        /// once that order's InactiveDays have passed since the result was created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlCommand databaseCommand;

            databaseConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                // Mark SearchResults as inactive
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                DateTime thisDate = DateTime.Now;
                // The UPDATE joins each result to its search order. For example, a result created
                // 10 days ago under an order with InactiveDays 7 has DATEADD landing 3 days ago,
                // which is before now, so it is marked.
                stringSQL = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @thisDate";
                databaseCommand.CommandText = String.Format(stringSQL, this.Name);
                // The cutoff is taken from the local clock at the moment the statement runs.
                databaseCommand.Parameters.AddWithValue("@thisDate", thisDate);
                databaseConnection.Open();
                int int_records_affected = databaseCommand.ExecuteNonQuery();
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
            }
            finally
            {
                databaseConnection.Close();
            }
        }


        /// <summary>
        /// Returns the sum of every CustomerTransaction amount for one customer in one currency,
        /// reading the rows one by one.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            // Prepare a SQL command
            // Tell the command which method to use in the connection
            // The method to be used is a reader (not a scalar or nonquery)

            double CustomerTransactionBalance = 0;

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommandStatement = new SqlCommand();
                sqlCommandStatement.Connection = databaseConnection;
                sqlCommandStatement.CommandType = System.Data.CommandType.Text;
                string stringSQL = "";
                stringSQL = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @customerID AND Currency = @currency";
                sqlCommandStatement.CommandText = String.Format(stringSQL, this.Name);
                // A null customerID or currency is sent as DBNull.Value, so the command still has
                // both parameters.
                sqlCommandStatement.Parameters.AddWithValue("@customerID", (object)customerID ?? DBNull.Value);
                sqlCommandStatement.Parameters.AddWithValue("@currency", (object)currency ?? DBNull.Value);
                databaseConnection.Open();

                SqlDataReader sqlReader = sqlCommandStatement.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        // Amounts are added as stored, so any negative entries lower the balance.
                        // There is no Active filter, so every row for the customer and currency
                        // counts.
                        CustomerTransactionBalance = Convert.ToDouble(sqlReader["Amount"].ToString()) + CustomerTransactionBalance;
                    }
                }
            } // Try to connect to database
            catch (SqlException sqlException)
            {
                // Database could not be connected
                // Show a error message
                SqlExceptionError(sqlException);
                // A database error also yields 0, the same value as a customer with no
                // transactions, so callers cannot tell the two apart from the result.
                return 0;
            }
            finally
            {
                databaseConnection.Close();
            }
            return CustomerTransactionBalance;
        }

        /// <summary>
        /// Returns the next post number as text: one more than the highest of the latest Number
        /// values read from AgreementPost, ServicePost and FeePost.
        /// </summary>
        private string GetNewPostNumber()
        {
            // Each value is converted to long before comparing. For example, 120, 135 and 98 give
            // 135 as the highest.
            long agreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // Starting from the agreement number and replacing it only when a later value is
            // greater keeps the maximum of the three, so the result exceeds the latest number in
            // each table.
            long highestNumber = agreementNumber;
            if (serviceNumber > agreementNumber)
                highestNumber = serviceNumber;
            if (feeNumber > highestNumber)
                highestNumber = feeNumber;

            // Continuing the example, 135 + 1 gives a new post number of 136.
            var newNumber = highestNumber + 1L;

            return newNumber.ToString();
        }
    }
}
