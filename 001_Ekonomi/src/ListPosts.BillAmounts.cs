/*
 * Computes bill totals from database rows and runs some upkeep updates on search results for the
 * ListPosts form. GetBillAmountArray sums a bill's agreement, service and fee posts. It then adds
 * reminder fees and subtracts credited posts and payments, filling a fixed array of amounts and
 * stopping once the requested slot is filled. Each method gets a connection from
 * ConnectToDatabase, opens it for one command at a time and closes it in a finally block, passing
 * any SqlException to SqlExceptionError. GetNewPostNumber derives one post number shared across
 * the three post tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class ListPosts : Form
  {
    /// <summary>
    /// Returns a 19-slot array where each index holds a different bill figure, and type decides at
    /// which stage the work ends. A type of 1, 2, 3 or 8 runs only the first three queries. Any
    /// type outside the early-exit sets, such as 7 or 12 to 17, runs all nine. Slots past the stage
    /// reached stay 0, and slot 0 is never written.
    /// </summary>
    private double[] GetBillAmountArray(
      string billID,
      short type)
    {
      double[] numArray1 = new double[19];
      for (short index = (short) 0; (int) index < numArray1.Length; ++index)
        numArray1[(int) index] = 0.0;
      // Returned from every SqlException path, so callers get all zeros rather than the totals
      // from stages that had already finished.
      double[] numArray4 = new double[19];
      for (short index = (short) 0; (int) index < numArray4.Length; ++index)
        numArray4[(int) index] = 0.0;
      // One connection object serves every query below; each block opens it and its finally closes
      // it, and the next Open depends on that close, since opening a connection that is already
      // open throws.
      SqlConnection databaseConnection = this.ConnectToDatabase(this.databaseConnection2);
      // Sum of payment amounts, filled only by the last query.
      double num3 = 0.0;
      // Running VAT of the bill's active agreement, service and fee posts.
      double num7 = 0.0;
      // Running net sum of those posts, before VAT.
      double num8 = 0.0;
      // Gross sum of billed reminder fees, VAT included.
      double num9 = 0.0;
      // Gross sum of the active posts, VAT included.
      double num10 = 0.0;
      // Net sum of billed reminder fees.
      double num11 = 0.0;
      // Net amount credited through active, non-terminated credit bills.
      double num12 = 0.0;
      // VAT credited through those same credit bills.
      double num13 = 0.0;
      // Post count: raised once per active post and lowered once per credited agreement, service
      // or fee post.
      double num14 = 0.0;
      try
      {
        SqlCommand sqlCommand1 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID", (object) this.Name)
        };
        // A null billID is sent as an empty string, so the parameter always carries a value.
        sqlCommand1.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
        if (sqlDataReader1.HasRows)
        {
          while (sqlDataReader1.Read())
          {
            short intDays = Convert.ToInt16(sqlDataReader1["BillIntervallDays"].ToString());
            // The net price of an agreement post comes from CalculateAgreementPrice, given price,
            // amount, discount and both billing interval columns. VAT is then applied to that net
            // figure the same way as for the other post kinds.
            double num16 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader1["Price"].ToString()), Convert.ToDouble(sqlDataReader1["Amount"].ToString()), Convert.ToDouble(sqlDataReader1["Discount"].ToString()), Convert.ToDouble(sqlDataReader1["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader1["BillIntervallDays"].ToString()));
            num8 += num16;
            // Gross adds (VatPercent + 100) / 100 of the net price. With 25 percent VAT and a net
            // of 180 this adds 225, while the next line adds only the 45 of VAT.
            num10 = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100.0) / 100.0 * num16 + num10;
            num7 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num16 / 100.0 + num7;
            ++num14;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      try
      {
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            // Service posts multiply price by amount and then remove the discount percent: Price
            // 100, Amount 2 and Discount 10 give 200, then 0.9 × 200 = 180 net.
            double num15 = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
            double num16 = (100.0 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100.0 * num15;
            num8 += num16;
            num10 = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * num16 + num10;
            num7 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num16 / 100.0 + num7;
            ++num14;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      try
      {
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            // Fee posts carry only a price, with no amount or discount, yet feed the same three
            // sums and the post count.
            double num15 = Convert.ToDouble(sqlDataReader2["Price"].ToString());
            num8 += num15;
            num10 = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * num15 + num10;
            num7 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num15 / 100.0 + num7;
            ++num14;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      // First-stage results: [1] VAT, [2] net, [3] gross and [8] post count, all before reminders,
      // credits and payments.
      numArray1[1] = num7;
      numArray1[2] = num8;
      numArray1[3] = num10;
      numArray1[8] = num14;
      // Types 1, 2, 3 and 8 need nothing further, so the remaining queries are skipped.
      if (type == (short) 1 || type == (short) 2 || (type == (short) 3 || type == (short) 8))
        return numArray1;
      try
      {
        // Reminder fees are fee posts linked through BillRemind rather than directly by BillID.
        // Only reminders that are active, billed and not terminated count.
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            double num15 = Convert.ToDouble(sqlDataReader2["Price"].ToString());
            num11 = num11 + num15;
            // Reminder fees update only their own net and gross sums and leave the post count
            // alone.
            num9 = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * num15 + num9;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      // [10] and [11] are net and gross including reminder fees; [18] is the gross of reminder
      // fees alone.
      numArray1[10] = num11 + num8;
      numArray1[11] = num9 + num10;
      numArray1[18] = num9;
      // Types 10, 11 and 18 end here, before any credit or payment query runs.
      if (type == (short) 10 || type == (short) 11 || type == (short) 18)
        return numArray1;
      try
      {
        // Credited agreement posts are found through CreditAgreementPost rows whose credit bill is
        // active and not terminated. Their net is computed as for billed agreement posts, and each
        // one lowers the post count.
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            short intDays = Convert.ToInt16(sqlDataReader2["BillIntervallDays"].ToString());
            double num16 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader2["Price"].ToString()), Convert.ToDouble(sqlDataReader2["Amount"].ToString()), Convert.ToDouble(sqlDataReader2["Discount"].ToString()), Convert.ToDouble(sqlDataReader2["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader2["BillIntervallDays"].ToString()));
            num12 = num12 + num16;
            num13 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num16 / 100.0 + num13;
            --num14;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      try
      {
        // Credited service posts use the same rule as billed ones: price × amount, less the
        // discount percent.
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            double num15 = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
            double num16 = (100.0 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100.0 * num15;
            num12 = num12 + num16;
            num13 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num16 / 100.0 + num13;
            --num14;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      try
      {
        // Credited fee posts add their price to the credited net and derive VAT from VatPercent.
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            double num15 = Convert.ToDouble(sqlDataReader2["Price"].ToString());
            num12 = num12 + num15;
            num13 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num15 / 100.0 + num13;
            --num14;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      try
      {
        // Credit bill posts hold their VAT as an amount in the Vat column, so it is added directly
        // rather than taken from a percentage. These rows leave the post count unchanged.
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            double num15 = Convert.ToDouble(sqlDataReader2["Price"].ToString());
            num12 = num12 + num15;
            num13 = Convert.ToDouble(sqlDataReader2["Vat"].ToString()) + num13;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      // After credits: [4] VAT, [5] net, [6] gross, where [6] is the first-stage gross minus
      // credited net and credited VAT. A gross of 225 with a credit of 180 net and 45 VAT gives 0.
      // [9] is the post count after credited posts.
      numArray1[4] = num7 - num13;
      numArray1[5] = num8 - num12;
      numArray1[6] = num10 - num12 - num13;
      numArray1[9] = num14;
      // Types 4, 5, 6 and 9 stop here, so credited reminder fees and payments never reach those
      // slots.
      if (type == (short) 4 || type == (short) 5 || (type == (short) 6 || type == (short) 9))
        return numArray1;
      try
      {
        // Credited reminder fees are fee posts that sit on a live credit bill and also belong to a
        // billed, active, non-terminated reminder of this bill. They add to the same credited
        // sums, so slots 12 to 16 include them while slots 4 to 6 do not.
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
          {
            double num15 = Convert.ToDouble(sqlDataReader2["Price"].ToString());
            num12 = num12 + num15;
            num13 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num15 / 100.0 + num13;
            --num14;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      try
      {
        // Payments are filtered only by Active and BillID, with no currency or date condition.
        SqlCommand sqlCommand2 = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID", (object) this.Name)
        };
        sqlCommand2.Parameters.AddWithValue("@BillID", (object) (billID ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
        if (sqlDataReader2.HasRows)
        {
          while (sqlDataReader2.Read())
            num3 = Convert.ToDouble(sqlDataReader2["Amount"].ToString()) + num3;
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return numArray4;
      }
      finally
      {
        databaseConnection.Close();
      }
      // Gross total including reminder fees, the same value stored in slot 11.
      double num19 = num9 + num10;
      // [7] is what remains to be paid: gross with reminders, less payments and all credits. A
      // gross of 225 plus a 25 reminder fee, with a payment of 100 and no credits, leaves 150.
      numArray1[7] = num19 - num3 - num12 - num13;
      // [12] is net with reminders after credits and [13] gross after credits. [14] to [16] are
      // credited net, credited VAT and their total, and [17] is payments received.
      numArray1[12] = num11 + num8 - num12;
      numArray1[13] = num19 - num12 - num13;
      numArray1[14] = num12;
      numArray1[15] = num13;
      numArray1[16] = num13 + num12;
      numArray1[17] = num3;
      return numArray1;
    }

    /// <summary>
    /// Clears the New flag on search results in one of two modes. When boolUnmarkNewAuto is set,
    /// every active result already opened is cleared. Otherwise, when boolUnmarkNewDays is set,
    /// active results created before a cutoff are cleared whether opened or not. With neither flag
    /// set nothing runs, and errors go to SqlExceptionError without being rethrown.
    /// </summary>
    private void SearchResultUnmarkNew()
    {
      if (this.boolUnmarkNewAuto)
      {
        SqlConnection databaseConnection = this.ConnectToDatabase(this.databaseConnection2);
        try
        {
          SqlCommand sqlCommand = new SqlCommand()
          {
            Connection = databaseConnection,
            CommandType = CommandType.Text,
            CommandText = string.Format("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True' AND Opened = 'True'", (object) this.Name)
          };
          databaseConnection.Open();
          int num = sqlCommand.ExecuteNonQuery();
        }
        catch (SqlException ex)
        {
          this.SqlExceptionError(ex);
        }
        finally
        {
          databaseConnection.Close();
        }
      }
      else
      {
        if (!this.boolUnmarkNewDays)
          return;
        // The cutoff is the current local time minus intUnmarkNewDays days: with 7, a row created
        // more than seven days before this moment qualifies.
        DateTime dateTime = DateTime.Now.AddDays(-(double) this.intUnmarkNewDays);
        SqlConnection databaseConnection = this.ConnectToDatabase(this.databaseConnection2);
        try
        {
          SqlCommand sqlCommand = new SqlCommand()
          {
            Connection = databaseConnection,
            CommandType = CommandType.Text,
            CommandText = string.Format("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True' AND DateCreated < @DateLimit", (object) this.Name)
          };
          sqlCommand.Parameters.AddWithValue("@DateLimit", (object) dateTime);
          databaseConnection.Open();
          int num = sqlCommand.ExecuteNonQuery();
        }
        catch (SqlException ex)
        {
          this.SqlExceptionError(ex);
        }
        finally
        {
          databaseConnection.Close();
        }
      }
    }

    /// <summary>
    /// Marks finalised, active search results Inactive when their search agreement has Inactive set
    /// and the result is older than that agreement's InactiveDays. A result created 30 days ago
    /// with InactiveDays 30 qualifies once the clock passes its creation time of day.
    /// </summary>
    private void SearchResultMarkInactive()
    {
      SqlConnection databaseConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now", (object) this.Name)
        };
        // The current time comes from the client clock and is passed as a parameter, so the
        // DATEADD comparison uses this machine's time rather than the server's.
        sqlCommand.Parameters.AddWithValue("@Now", (object) DateTime.Now);
        databaseConnection.Open();
        int num = sqlCommand.ExecuteNonQuery();
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
      }
      finally
      {
        databaseConnection.Close();
      }
    }

    /// <summary>
    /// Sums every Amount in CustomerTransaction for one customer and currency. No rows gives 0, and
    /// a SqlException also returns 0 after SqlExceptionError, so the caller cannot tell the two
    /// apart. Null arguments are sent as empty strings.
    /// </summary>
    private double GetCustomerTransactionBalance(string customerID, string currency)
    {
      double num = 0.0;
      SqlConnection databaseConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand()
        {
          Connection = databaseConnection,
          CommandType = CommandType.Text,
          CommandText = string.Format("SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency", (object) this.Name)
        };
        sqlCommand.Parameters.AddWithValue("@CustomerID", (object) (customerID ?? string.Empty));
        sqlCommand.Parameters.AddWithValue("@Currency", (object) (currency ?? string.Empty));
        databaseConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
            num = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num;
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return 0.0;
      }
      finally
      {
        databaseConnection.Close();
      }
      return num;
    }

    /// <summary>
    /// The new post number is one more than the largest latest Number among agreement, service and
    /// fee posts, so the three tables share a single sequence. Latest values of 41, 57 and 12 give
    /// "58".
    /// </summary>
    private string GetNewPostNumber()
    {
      long num1 = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
      long num2 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
      long num3 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
      long num4 = num1;
      if (num2 > num1)
        num4 = num2;
      if (num3 > num4)
        num4 = num3;
      return (num4 + 1L).ToString();
    }
  }
}
