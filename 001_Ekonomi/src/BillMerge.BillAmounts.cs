/*
 * Computes money totals for one bill from its agreement, service and fee posts, reminder fees,
 * credits and payments, and also sums a customer's transactions, updates flags on search order
 * agreement results and picks the next post number. Each SQL statement built here follows the same
 * path: a connection from ConnectToDatabase(databaseConnection2), a parameterised text command, a
 * reader summed row by row, SqlExceptionError on a SqlException, and Close in finally.
 * GetBillAmountArray fills its result in stages (charges, reminder fees, credits, then payments)
 * and stops after the stage that produces the slot the caller asked for. GetNewPostNumber uses
 * GetLatestValue instead and continues one number sequence across the three post tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO.Ports;
namespace Ekonomi
{
  public partial class BillMerge : Form
  {
    /// <summary>
    /// Builds a 19-slot array for the bill in up to four stages, each adding slots, and returns
    /// early once the slot named by type is filled. Types 1, 2, 3 and 8 stop after stage one, 10,
    /// 11 and 18 after stage two, and 4, 5, 6 and 9 after stage three. Any other value, for example
    /// 0, 7 or 12 to 17, runs every stage. Slot 0 is never written and stays 0.
    /// </summary>
    private double[] GetBillAmountArray(string billID, short type)
    {
      // Result array; slots are written stage by stage, so after an early return the later slots
      // are still 0.
      double[] numArray1 = new double[19];
      // Running sums: num1 is net charges, num3 is charges with VAT, num4 is VAT on charges and
      // num5 is the count of charge rows; num2 and num10 are reminder fees without and with VAT;
      // num11 and num12 are credited net amount and credited VAT.
      double num1 = 0.0;
      double num2 = 0.0;
      double num3 = 0.0;
      double num4 = 0.0;
      double num5 = 0.0;
      double num10 = 0.0;
      double num11 = 0.0;
      double num12 = 0.0;
      for (short index = 0; index < numArray1.Length; ++index)
        numArray1[index] = 0.0;
      // numArray3 stays all zeros and is what every SqlException handler returns, so after a SQL
      // error the caller gets zeros, not the partial sums gathered so far.
      double[] numArray3 = new double[19];
      for (short index = 0; index < numArray3.Length; ++index)
        numArray3[index] = 0.0;
      new SqlConnection();
      // One connection object serves every query in the method: each block opens it, and its
      // finally closes it again, which also closes that block's reader, so the next block can open
      // it cleanly.
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string cmdText1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
        // The query text has no format placeholders, so string.Format returns it unchanged and
        // this.Name is not used.
        sqlCommand.CommandText = string.Format(cmdText1, this.Name);
        // A null bill id is sent as an empty string, so the parameter always carries a value.
        sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
        sqlConnection.Open();
        SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
        if (sqlDataReader1.HasRows)
        {
          while (sqlDataReader1.Read())
          {
            short int16 = Convert.ToInt16(sqlDataReader1["BillIntervallDays"].ToString());
            // CalculateAgreementPrice turns price, quantity, discount and billing interval into
            // this post's amount, and the VAT lines below are computed on that amount.
            double agreementPrice = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader1["Price"].ToString()), Convert.ToDouble(sqlDataReader1["Amount"].ToString()), Convert.ToDouble(sqlDataReader1["Discount"].ToString()), Convert.ToDouble(sqlDataReader1["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader1["BillIntervallDays"].ToString()));
            num1 += agreementPrice;
            // Gross is net times (100 + VAT%) / 100; for a net of 180 at 25% that adds 225 to num3
            // and 45 to num4.
            num3 = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100.0) / 100.0 * agreementPrice + num3;
            num4 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * agreementPrice / 100.0 + num4;
            // num5 counts every active charge row of all three post kinds; later stages subtract
            // credited rows from it.
            num5 += 1.0;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray3;
      }
      finally
      {
        sqlConnection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        // Service posts carry no billing interval, so their net is worked out inline instead of
        // through CalculateAgreementPrice.
        string cmdText1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
        sqlCommand.CommandText = string.Format(cmdText1, this.Name);
        sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
        sqlConnection.Open();
        SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
        if (sqlDataReader1.HasRows)
        {
          while (sqlDataReader1.Read())
          {
            double num6 = Convert.ToDouble(sqlDataReader1["Price"].ToString()) * Convert.ToDouble(sqlDataReader1["Amount"].ToString());
            // Discount is a percentage off price times amount: Price 100, Amount 2 and Discount 10
            // give 200 * 0.9 = 180.
            double num7 = (100.0 - Convert.ToDouble(sqlDataReader1["Discount"].ToString())) / 100.0 * num6;
            num1 = num1 + num7;
            num3 = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100.0) / 100.0 * num7 + num3;
            num4 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num7 / 100.0 + num4;
            num5 += 1.0;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray3;
      }
      finally
      {
        sqlConnection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        // A fee post has no quantity or discount; its Price is taken as the net amount.
        string cmdText1 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
        sqlCommand.CommandText = string.Format(cmdText1, this.Name);
        sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
        sqlConnection.Open();
        SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
        if (sqlDataReader1.HasRows)
        {
          while (sqlDataReader1.Read())
          {
            double num6 = Convert.ToDouble(sqlDataReader1["Price"].ToString());
            num1 = num1 + num6;
            num3 = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100.0) / 100.0 * num6 + num3;
            num4 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num6 / 100.0 + num4;
            num5 += 1.0;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray3;
      }
      finally
      {
        sqlConnection.Close();
      }
      // Stage one slots: 1 is total VAT, 2 is total net, 3 is total gross and 8 is the number of
      // active charge rows.
      numArray1[1] = num4;
      numArray1[2] = num1;
      numArray1[3] = num3;
      numArray1[8] = num5;
      switch (type)
      {
        case 1:
        case 2:
        case 3:
        case 8:
          return numArray1;
        default:
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = CommandType.Text;
            // Only fees attached to reminders on this bill that are active, billed and not
            // terminated count; their VAT is not kept separately, only the gross in num10.
            string cmdText1 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
            sqlCommand.CommandText = string.Format(cmdText1, this.Name);
            sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
            sqlConnection.Open();
            SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
            if (sqlDataReader1.HasRows)
            {
              while (sqlDataReader1.Read())
              {
                double num6 = Convert.ToDouble(sqlDataReader1["Price"].ToString());
                num2 += num6;
                num10 = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100.0) / 100.0 * num6 + num10;
              }
            }
          }
          catch (SqlException ex)
          {
            this.SqlExceptionError(ex);
            return numArray3;
          }
          finally
          {
            sqlConnection.Close();
          }
          // Stage two slots: 10 is net including reminder fees, 11 is gross including reminder
          // fees and 18 is the reminder fees' gross alone.
          numArray1[10] = num2 + num1;
          numArray1[11] = num10 + num3;
          numArray1[18] = num10;
          switch (type)
          {
            case 10:
            case 11:
            case 18:
              return numArray1;
            default:
              try
              {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // Finds this bill's agreement posts named by an active credit row on an active,
                // non-terminated credit bill. The credit is the post's full recalculated amount,
                // and the join gives one row per crediting row, so a post credited on two credit
                // bills counts twice.
                string cmdText1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(cmdText1, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                  while (sqlDataReader1.Read())
                  {
                    Convert.ToInt16(sqlDataReader1["BillIntervallDays"].ToString());
                    double agreementPrice = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader1["Price"].ToString()), Convert.ToDouble(sqlDataReader1["Amount"].ToString()), Convert.ToDouble(sqlDataReader1["Discount"].ToString()), Convert.ToDouble(sqlDataReader1["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader1["BillIntervallDays"].ToString()));
                    num11 += agreementPrice;
                    num12 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * agreementPrice / 100.0 + num12;
                    // Each credited post reduces the charge-row count, so num5 becomes the number
                    // of posts still charged.
                    --num5;
                  }
                }
              }
              catch (SqlException ex)
              {
                this.SqlExceptionError(ex);
                return numArray3;
              }
              finally
              {
                sqlConnection.Close();
              }
              try
              {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // Credited service posts are valued the same way as charged ones, price times
                // amount less the discount percentage.
                string cmdText1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(cmdText1, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                  while (sqlDataReader1.Read())
                  {
                    double num6 = Convert.ToDouble(sqlDataReader1["Price"].ToString()) * Convert.ToDouble(sqlDataReader1["Amount"].ToString());
                    double num7 = (100.0 - Convert.ToDouble(sqlDataReader1["Discount"].ToString())) / 100.0 * num6;
                    num11 = num11 + num7;
                    num12 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num7 / 100.0 + num12;
                    --num5;
                  }
                }
              }
              catch (SqlException ex)
              {
                this.SqlExceptionError(ex);
                return numArray3;
              }
              finally
              {
                sqlConnection.Close();
              }
              try
              {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // Credited fee posts are valued at their full Price and also reduce the row count.
                string cmdText1 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(cmdText1, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                  while (sqlDataReader1.Read())
                  {
                    double num6 = Convert.ToDouble(sqlDataReader1["Price"].ToString());
                    num11 = num11 + num6;
                    num12 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num6 / 100.0 + num12;
                    --num5;
                  }
                }
              }
              catch (SqlException ex)
              {
                this.SqlExceptionError(ex);
                return numArray3;
              }
              finally
              {
                sqlConnection.Close();
              }
              try
              {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // CreditBillPost stores VAT as an amount, not a percentage, so it is added to
                // num12 directly; these rows are free-standing credit lines and do not change
                // num5.
                string cmdText1 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(cmdText1, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                  while (sqlDataReader1.Read())
                  {
                    double num6 = Convert.ToDouble(sqlDataReader1["Price"].ToString());
                    num11 = num11 + num6;
                    num12 = Convert.ToDouble(sqlDataReader1["Vat"].ToString()) + num12;
                  }
                }
              }
              catch (SqlException ex)
              {
                this.SqlExceptionError(ex);
                return numArray3;
              }
              finally
              {
                sqlConnection.Close();
              }
              // Stage three slots hold charges less credits: with a gross of 1250, a credited net
              // of 200 and credited VAT of 50, slot 6 is 1250 - 200 - 50 = 1000; slot 9 is the
              // remaining charge-row count.
              numArray1[4] = num4 - num12;
              numArray1[5] = num1 - num11;
              numArray1[6] = num3 - num11 - num12;
              numArray1[9] = num5;
              switch (type)
              {
                case 4:
                case 5:
                case 6:
                case 9:
                  return numArray1;
                default:
                  try
                  {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    // These credits apply to fees raised on this invoice's reminders. Like the
                    // query for reminder fees charged, only active, billed reminders that are not
                    // terminated count.
                    string cmdText1 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(cmdText1, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                      while (sqlDataReader1.Read())
                      {
                        double num6 = Convert.ToDouble(sqlDataReader1["Price"].ToString());
                        num11 = num11 + num6;
                        num12 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num6 / 100.0 + num12;
                        --num5;
                      }
                    }
                  }
                  catch (SqlException ex)
                  {
                    this.SqlExceptionError(ex);
                    return numArray3;
                  }
                  finally
                  {
                    sqlConnection.Close();
                  }
                  // num8 sums the bill's active payments.
                  double num8 = 0.0;
                  try
                  {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string cmdText1 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                    sqlCommand.CommandText = string.Format(cmdText1, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                      while (sqlDataReader1.Read())
                        num8 = Convert.ToDouble(sqlDataReader1["Amount"].ToString()) + num8;
                    }
                  }
                  catch (SqlException ex)
                  {
                    this.SqlExceptionError(ex);
                    return numArray3;
                  }
                  finally
                  {
                    sqlConnection.Close();
                  }
                  // num9 is the bill's full gross including reminder fees. Slot 7 is what remains
                  // to pay: a gross of 1250 plus 60 in reminders, less 500 paid, 200 credited net
                  // and 50 credited VAT, gives 560.
                  double num9 = num10 + num3;
                  numArray1[7] = num9 - num8 - num11 - num12;
                  // Slots 12 and 13 are the net and gross including reminder fees after all
                  // credits, 14 to 16 are credited net, VAT and their total, and 17 is the sum
                  // paid.
                  numArray1[12] = num2 + num1 - num11;
                  numArray1[13] = num9 - num11 - num12;
                  numArray1[14] = num11;
                  numArray1[15] = num12;
                  numArray1[16] = num12 + num11;
                  numArray1[17] = num8;
                  return numArray1;
              }
          }
      }
    }
        /// <summary>
        /// Clears the New flag on active search results by one of two rules: opened results when
        /// boolUnmarkNewAuto is set, otherwise results older than intUnmarkNewDays when
        /// boolUnmarkNewDays is set. With neither set, it returns without touching the database.
        /// </summary>
        private void SearchResultUnmarkNew()
    {
      string sqlExpression;
      DateTime dateTime = DateTime.Now;
      // The automatic rule wins when both flags are set; the day-based cutoff is used only when
      // automatic mode is off.
      if (this.boolUnmarkNewAuto)
        sqlExpression = " AND Opened = 'True'";
      else if (this.boolUnmarkNewDays)
      {
        // The cutoff is now minus intUnmarkNewDays, so only results created more than that many
        // days ago are cleared.
        dateTime = dateTime.AddDays(-this.intUnmarkNewDays);
        sqlExpression = " AND DateCreated < @DateCreated";
      }
      else
        return;
      new SqlConnection();
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // The chosen filter is appended to a fixed UPDATE; the filter is one of two constant
        // strings, and the cutoff date travels as a parameter.
        string commandText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlExpression;
        sqlCommand.CommandText = string.Format(commandText, this.Name);
        // The date parameter is added in both modes, but only the day-based filter references it.
        sqlCommand.Parameters.AddWithValue("@DateCreated", dateTime);
        connection.Open();
        sqlCommand.ExecuteNonQuery();
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
      }
      finally
      {
        connection.Close();
      }
    }
        /// <summary>
        /// Sets Inactive on active, finalised search results whose search order agreement has
        /// Inactive set and whose age exceeds that agreement's InactiveDays. The update is a single
        /// statement that joins the two tables, so each row is tested against its own agreement's
        /// day count.
        /// </summary>
        private void SearchResultMarkInactive()
    {
      new SqlConnection();
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        DateTime now = DateTime.Now;
        // DATEADD moves each result's creation time forward by InactiveDays; a result created 10
        // days ago under an agreement with InactiveDays 7 passed its cutoff 3 days ago and is
        // marked.
        string commandText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
        sqlCommand.CommandText = string.Format(commandText, this.Name);
        // The cutoff is compared with the client's clock, passed as @Now, not with the database
        // server's time.
        sqlCommand.Parameters.AddWithValue("@Now", now);
        connection.Open();
        sqlCommand.ExecuteNonQuery();
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
      }
      finally
      {
        connection.Close();
      }
    }
        /// <summary>
        /// Adds up the Amount of every CustomerTransaction row for one customer in one currency and
        /// returns the sum.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
    {
      double num = 0.0;
      new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        // All rows for the pair are summed with their stored signs; there is no Active filter
        // here, unlike the bill queries.
        string cmdText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
        sqlCommand.CommandText = string.Format(cmdText, this.Name);
        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
        sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
            num = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num;
        }
        // The return happens inside try, and finally still closes the connection before the value
        // reaches the caller.
        return num;
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        // After reporting a SQL error the method returns 0, which the caller cannot tell apart
        // from a customer with no transactions.
        return 0.0;
      }
      finally
      {
        sqlConnection.Close();
      }
    }
        /// <summary>
        /// Returns one more than the largest of the three values read from the agreement, service
        /// and fee post tables, so the three post kinds share one number sequence.
        /// </summary>
        private string GetNewPostNumber()
    {
      // Each lookup's result is converted to a long so the three can be compared numerically.
      long num1 = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
      long num2 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
      long num3 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
      // Keeps the largest of the three: with 120, 135 and 98 the maximum is 135 and the method
      // returns "136".
      long num4 = num1;
      if (num2 > num1)
        num4 = num2;
      if (num3 > num4)
        num4 = num3;
      string str = (num4 + 1L).ToString();
      return str;
    }
  }
}
