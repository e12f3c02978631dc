/*
 * Both methods find active, unbilled bills and set their LastBill flag to True through a fixed run
 * of queries. They count the candidates, size a string array to that count and fill it with
 * BillIDs. Further passes then blank out entries whose agreements rule the bill out, and a final
 * pass updates and logs each entry that is still non-empty. An empty string in the array marks a
 * dropped candidate, and every later pass relies on that marker. Each query opens and closes the
 * one connection from ConnectToDatabase inside its own try/finally; any SqlException goes to
 * SqlExceptionError and ends the method with false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class AddOrder : Form
  {
    /// <summary>
    /// Returns false when no candidate is counted or any query fails, and true otherwise, even when
    /// every candidate is dropped and nothing is updated. Candidates are bills joined through
    /// AgreementPost to an active, non-terminated agreement that is cancelled or not renewing and
    /// has KeepBilling false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool OLD_UpdateLastBills()
    {
      // Compared against each agreement's KeepBilling value in the customer pass, so an agreement
      // with KeepBilling true drops the bill.
      bool flag = true;
      SqlConnection sqlConnection = new SqlConnection();


      // The same connection object is reused by every command, which is why each block opens it
      // just before executing and closes it in finally; a command started while it is still open
      // would fail.
      sqlConnection = ConnectToDatabase(this.databaseConnection2);
      // Stays zero when the count reader returns no row, which leads to the early false return
      // below.
      int count = 0;
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string str = "";
        // The WHERE clause matches the ID query below, so the array gets one slot per returned
        // row. The join counts a bill once per qualifying AgreementPost link, so the same BillID
        // can fill several slots.
        string str2 = str + "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

        sqlCommand.CommandText = string.Format(str2, this.Name);
        sqlConnection.Open();

        SqlDataReader dataReader = sqlCommand.ExecuteReader();
        if (dataReader.HasRows)
        {
          dataReader.Read();

          count = Convert.ToInt32(dataReader["COUNT"].ToString());
        }
      }
      catch (SqlException ex)
      {
        SqlExceptionError(ex);
        return false;
      }
      finally
      {
        sqlConnection.Close();
      }
      // With no candidates the method returns false, the same value a failed query produces.
      if (count == 0)
      {
        return false;
      }
      string[] billIds = new string[count];
      int index1 = 0;
      // Pre-filling every slot with "" means any slot the ID reader does not reach already reads
      // as dropped and is skipped by the later IsNullOrEmpty checks.
      if (0 < billIds.Length)
      {
        do
        {
          billIds[index1] = "";
          ++index1;
        }
        while (index1 < billIds.Length);
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string str = "";
        string str2 = str + "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

        sqlCommand.CommandText = string.Format(str2, this.Name);
        sqlConnection.Open();

        SqlDataReader dataReader = sqlCommand.ExecuteReader();
        // Reset so the counter now serves as the write position into billIds.
        count = 0;
        if (dataReader.HasRows)
        {
          while (dataReader.Read())
          {
            billIds[count] = dataReader["BillID"].ToString();
            ++count;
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
        sqlConnection.Close();
      }
      // Runs one query per slot and blanks the slot when an open, renewing agreement is still
      // linked to the bill through AgreementPost.
      int index2 = 0;
      while (index2 < billIds.Length)
      {
        try
        {
          SqlCommand sqlCommand = new SqlCommand();
          sqlCommand.Connection = sqlConnection;
          sqlCommand.CommandType = CommandType.Text;
          string str = "";
          string str2 = str + "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

          sqlCommand.CommandText = string.Format(str2, this.Name);
          sqlCommand.Parameters.AddWithValue("@BillID", billIds[index2]);
          sqlConnection.Open();
          SqlDataReader dataReader = sqlCommand.ExecuteReader();
          if (dataReader.HasRows)
          {
            while (dataReader.Read())
            {
              // Any active, renewing, non-cancelled, non-terminated agreement tied to this bill means it is
              // still running, so the bill stops being a candidate. The ID value itself is not
              // needed.
              dataReader["OrderAgreementID"].ToString();
              billIds[index2] = "";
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
          sqlConnection.Close();
        }
        ++index2;
      }
      // Only a holder for each agreement's StartDate; the initial value is overwritten before it
      // is read.
      DateTime now1 = DateTime.Now;
      string str4 = "";
      int index4 = 0;
      // Looks up the bill's customer, then checks every active, non-terminated agreement of that
      // customer, not just the agreement linked to the bill.
      while (index4 < billIds.Length)
      {
        if (!string.IsNullOrEmpty(billIds[index4]))
        {
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = CommandType.Text;
            string str2 = "";
            string str5 = str2 + "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

            sqlCommand.CommandText = string.Format(str5, this.Name);
            sqlCommand.Parameters.AddWithValue("@BillID", billIds[index4]);
            sqlConnection.Open();
            SqlDataReader dataReader = sqlCommand.ExecuteReader();
            if (dataReader.HasRows)
            {
              dataReader.Read();
              str4 = dataReader["CustomerID"].ToString();
            }
            else
            {
              // No bill has been updated yet when this return happens, because updates occur only
              // in the final pass.
              MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
            sqlConnection.Close();
          }
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = CommandType.Text;
            string str2 = "";
            string str5 = str2 + "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

            sqlCommand.CommandText = string.Format(str5, this.Name);
            sqlCommand.Parameters.AddWithValue("@CustomerID", str4);
            sqlConnection.Open();
            SqlDataReader dataReader = sqlCommand.ExecuteReader();
            if (dataReader.HasRows)
            {
              while (dataReader.Read())
              {
                now1 = Convert.ToDateTime(dataReader["StartDate"].ToString());

                // End of the agreement term is StartDate plus Length months; AddMonths clamps the
                // day, so a start on day 31 plus one month lands on the last day of a 30-day
                // month.
                DateTime dateTime1 = now1.AddMonths(Convert.ToInt16(dataReader["Length"].ToString()));

                // If any one of the customer's agreements ends after this bill's BillDate, or has
                // KeepBilling true, the bill is dropped. With Length 12, a BillDate eleven months
                // after StartDate is dropped.
                if (Convert.ToDateTime(dataReader["BillDate"].ToString()) < dateTime1 || Convert.ToBoolean(dataReader["KeepBilling"].ToString()) == flag)
                {
                  billIds[index4] = "";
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
            sqlConnection.Close();
          }
        }
        ++index4;
      }
      // Taken once so every bill updated in this run gets the same DateModified.
      DateTime now2 = DateTime.Now;
      int index5 = 0;
      while (index5 < billIds.Length)
      {
        if (!string.IsNullOrEmpty(billIds[index5]))
        {
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = CommandType.Text;
            string str2 = "";
            string str5 = str2 + "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";

            sqlCommand.CommandText = string.Format(str5, this.Name);
            sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now2));
            // A null user name is sent as DBNull, because AddWithValue cannot take a null value.
            sqlCommand.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? DBNull.Value);
            sqlCommand.Parameters.AddWithValue("@BillID", billIds[index5]);
            sqlConnection.Open();
            int num = sqlCommand.ExecuteNonQuery();
          }
          catch (SqlException ex)
          {
            SqlExceptionError(ex);
            return false;
          }
          finally
          {
            sqlConnection.Close();
          }

          // Written after the connection closes and only when the update did not throw; it is
          // logged even if the update changed no row.
          this.InsertLogEntry(SqlTransactionType.Update, "Bill", billIds[index5]);
        }
        ++index5;
      }
      return true;
    }

    /// <summary>
    /// Candidates come straight from flags on Bill (active, not billed, not terminated, not
    /// Collect) without a join, so each bill fills exactly one slot. Agreements are matched through
    /// the bill's CustomerID rather than AgreementPost. The return values follow the same rules as
    /// OLD_UpdateLastBills.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool NewUpdateLastBills()
    {
      SqlConnection sqlConnection = new SqlConnection();
      string[] billIds;

      sqlConnection = ConnectToDatabase(this.databaseConnection2);
      SqlDataReader dataReader;
      int count = 0;
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string str1 = "";
        string str2 = str1 + "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

        sqlCommand.CommandText = string.Format(str2, this.Name);
        sqlConnection.Open();
        dataReader = sqlCommand.ExecuteReader();
        if (dataReader.HasRows)
        {
          dataReader.Read();
          count = Convert.ToInt32(dataReader["COUNT"].ToString());
        }
      }
      catch (SqlException ex)
      {
        SqlExceptionError(ex);
        return false;
      }
      finally
      {
        sqlConnection.Close();
      }
      // No candidate bills gives false, the same value a failed query produces.
      if (count == 0)
      {
        return false;
      }

      // Sized from the count query, whose WHERE clause matches the ID query below.
      billIds = new string[count];
      int index = 0;
      if (0 < billIds.Length)
      {
        do
        {
          billIds[index] = "";
          ++index;
        }
        while (index < billIds.Length);
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string str1 = "";
        string str2 = str1 + "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

        sqlCommand.CommandText = string.Format(str2, this.Name);
        sqlConnection.Open();

        dataReader = sqlCommand.ExecuteReader();
        count = 0;
        if (dataReader.HasRows)
        {
          while (dataReader.Read())
          {
            billIds[count] = dataReader["BillID"].ToString();
            ++count;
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
        sqlConnection.Close();
      }

      int index2 = 0;
      while (index2 < billIds.Length)
      {
        try
        {
          SqlCommand sqlCommand = new SqlCommand();
          sqlCommand.Connection = sqlConnection;
          sqlCommand.CommandType = CommandType.Text;
          string str1 = "";
          // Any active, non-cancelled, non-terminated agreement of the bill's customer blanks the
          // slot, whatever its Renew value. Only customers without such an agreement keep
          // candidates for the date pass.
          string str2 = str1 + "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

          sqlCommand.CommandText = string.Format(str2, this.Name);
          sqlCommand.Parameters.AddWithValue("@BillID", billIds[index2]);
          sqlConnection.Open();
          dataReader = sqlCommand.ExecuteReader();
          if (dataReader.HasRows)
          {
            while (dataReader.Read())
            {
              dataReader["OrderAgreementID"].ToString();
              billIds[index2] = "";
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
          sqlConnection.Close();
        }

        ++index2;
      }
      DateTime now2 = DateTime.Now;
      int index4 = 0;
      while (index4 < billIds.Length)
      {
        // Slots are never null because they are pre-filled, so this comparison behaves like the
        // IsNullOrEmpty checks in the other passes.
        if (billIds[index4] != "")
        {
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = CommandType.Text;
            string str1 = "";
            string str2 = str1 + "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

            sqlCommand.CommandText = string.Format(str2, this.Name);
            sqlCommand.Parameters.AddWithValue("@BillID", billIds[index4]);
            sqlConnection.Open();

            dataReader = sqlCommand.ExecuteReader();
            if (dataReader.HasRows)
            {
              // Reading stops as soon as the slot is blanked, so the customer's remaining
              // agreements are not converted or checked.
              while (dataReader.Read() && billIds[index4] != "")
              {
                now2 = Convert.ToDateTime(dataReader["StartDate"].ToString());
                DateTime dateTime2 = now2.AddMonths(Convert.ToInt16(dataReader["Length"].ToString()));
                DateTime dateTime3 = dateTime2;
                // Cancellation takes effect CancelTime months after CancelDate. With Length 12 and
                // CancelTime 3, the bill stays only if BillDate is at least StartDate plus 12
                // months and also at least CancelDate plus 3 months.
                DateTime dateTime4 = Convert.ToDateTime(dataReader["CancelDate"].ToString()).AddMonths(Convert.ToInt16(dataReader["CancelTime"].ToString()));
                // A bill dated before the end of the agreement term is dropped.
                if (Convert.ToDateTime(dataReader["BillDate"].ToString()) < dateTime3)
                {
                  billIds[index4] = "";
                }
                // A bill dated at or after the agreement end is still dropped when the
                // cancellation takes effect after its bill date. Only bills past both points stay
                // marked.
                if (Convert.ToDateTime(dataReader["BillDate"].ToString()) >= dateTime3 && dateTime4 > Convert.ToDateTime(dataReader["BillDate"].ToString()))
                {
                  billIds[index4] = "";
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
            sqlConnection.Close();
          }
        }
        ++index4;
      }
      // One timestamp shared by every update in this final pass.
      DateTime now3 = DateTime.Now;
      int index5 = 0;
      while (index5 < billIds.Length)
      {
        if (!string.IsNullOrEmpty(billIds[index5]))
        {
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = CommandType.Text;
            string str1 = "";
            // The extra LastBill = 'False' condition leaves bills that are already marked
            // untouched, including their DateModified. The log entry below is still written for
            // them.
            string str2 = str1 + "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

            sqlCommand.CommandText = string.Format(str2, this.Name);
            sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now3));
            sqlCommand.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? DBNull.Value);
            sqlCommand.Parameters.AddWithValue("@BillID", billIds[index5]);
            sqlConnection.Open();
            int num = sqlCommand.ExecuteNonQuery();
          }
          catch (SqlException ex)
          {
            SqlExceptionError(ex);
            return false;
          }
          finally
          {
            sqlConnection.Close();
          }

          this.InsertLogEntry(SqlTransactionType.Update, "Bill", billIds[index5]);
        }
        ++index5;
      }
      return true;
    }

    /// <summary>
    /// type is passed to GetBillAmountArray and also used as the index into the array it returns,
    /// so it must be within that array's bounds or an IndexOutOfRangeException is thrown.
    /// </summary>
    private double GetBillAmount(string billID, short type)
    {
      double amount = this.GetBillAmountArray(billID, type)[type];
      return amount;
    }
  }
}
