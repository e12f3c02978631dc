/*
 * Marks unbilled bills as last bills when no ongoing agreement will produce further billing, in
 * two variants that differ in how they pick and filter candidates. Each variant counts candidate
 * bills, reads their IDs into a string array of that size, then drops candidates by setting their
 * slot to "" after per-bill agreement queries. Surviving IDs get LastBill set, DateModified and
 * UserModified stamped, and a log entry through InsertLogEntry. Both share one SqlConnection from
 * ConnectToDatabase(databaseConnection2), which is opened and closed around each command. Any
 * SqlException goes to SqlExceptionError and ends the run with false, leaving updates already made
 * in place.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class History : Form
  {
    /// <summary>
    /// Returns false when there are no candidates or on any error, and true otherwise, even if
    /// every slot was filtered out. Candidates are active, unbilled bills joined through an active
    /// AgreementPost to an active, unterminated agreement that is cancelled or not renewing and has
    /// KeepBilling false. A bill joined by several posts yields one row per join, so the same ID
    /// can fill several slots and is then checked, updated and logged once per slot.
    /// </summary>
    private bool OLD_UpdateLastBills()
    {
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      int count = 0;
      try
      {
        SqlCommand countCommand = new SqlCommand();
        countCommand.Connection = connection;
        countCommand.CommandType = CommandType.Text;
        string countText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE " + "Bill.Active = 'True' " + "AND Bill.Billed = 'False' " + "AND Bill.BillID = AgreementPost.BillID " + "AND AgreementPost.Active = 'True' " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Terminated = 'False' " + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " + "AND OrderAgreement.KeepBilling = 'False'";
        countCommand.CommandText = string.Format(countText, (object) this.Name);
        connection.Open();
        SqlDataReader countReader = countCommand.ExecuteReader();
        if (countReader.HasRows)
        {
          countReader.Read();
          count = Convert.ToInt32(countReader["COUNT"].ToString());
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return false;
      }
      finally
      {
        connection.Close();
      }
      // Zero candidates gives the same false result as a database error, and no later query runs.
      if (count == 0)
        return false;
      // Slots start as "" because an empty slot means excluded or never filled, and the later
      // loops skip it with IsNullOrEmpty. For example, if count is 3 but the second query returns
      // 2 rows, the third slot stays "" and is ignored.
      string[] billIds = new string[count];
      for (int i = 0; i < billIds.Length; ++i)
        billIds[i] = "";
      try
      {
        SqlCommand billCommand = new SqlCommand();
        billCommand.Connection = connection;
        billCommand.CommandType = CommandType.Text;
        string billText = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE " + "Bill.Active = 'True' " + "AND Bill.Billed = 'False' " + "AND Bill.BillID = AgreementPost.BillID " + "AND AgreementPost.Active = 'True' " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Terminated = 'False' " + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " + "AND OrderAgreement.KeepBilling = 'False'";
        billCommand.CommandText = string.Format(billText, (object) this.Name);
        connection.Open();
        SqlDataReader billReader = billCommand.ExecuteReader();
        // Write index into billIds, so rows are stored in the order the reader returns them.
        int index = 0;
        if (billReader.HasRows)
        {
          while (billReader.Read())
          {
            billIds[index] = billReader["BillID"].ToString();
            ++index;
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
        connection.Close();
      }
      // Runs over every slot, including empty ones, with one open and close of the connection per
      // slot.
      for (int i = 0; i < billIds.Length; ++i)
      {
        try
        {
          SqlCommand agreementCommand = new SqlCommand();
          agreementCommand.Connection = connection;
          agreementCommand.CommandType = CommandType.Text;
          // The bill is kept off the list if any active, renewing, uncancelled, unterminated agreement is
          // still linked to it through AgreementPost, since billing continues under that
          // agreement.
          string agreementText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE " + "Bill.BillID = @BillID " + "AND Bill.BillID = AgreementPost.BillID " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " + "AND OrderAgreement.Terminated = 'False'";
          agreementCommand.CommandText = string.Format(agreementText, (object) this.Name);
          agreementCommand.Parameters.AddWithValue("@BillID", billIds[i]);
          connection.Open();
          SqlDataReader agreementReader = agreementCommand.ExecuteReader();
          if (agreementReader.HasRows)
          {
            // One returned row is enough to exclude the bill; reading further rows only blanks the
            // same slot again.
            while (agreementReader.Read())
              billIds[i] = "";
          }
        }
        catch (SqlException ex)
        {
          this.SqlExceptionError(ex);
          return false;
        }
        finally
        {
          connection.Close();
        }
      }
      // Declared outside the loop and overwritten for each remaining bill before the period query
      // uses it.
      string customerId = "";
      for (int i = 0; i < billIds.Length; ++i)
      {
        if (string.IsNullOrEmpty(billIds[i]))
          continue;
        try
        {
          SqlCommand customerCommand = new SqlCommand();
          customerCommand.Connection = connection;
          customerCommand.CommandType = CommandType.Text;
          string customerText = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
          customerCommand.CommandText = string.Format(customerText, (object) this.Name);
          customerCommand.Parameters.AddWithValue("@BillID", billIds[i]);
          connection.Open();
          SqlDataReader customerReader = customerCommand.ExecuteReader();
          // A bill with no Bill row aborts the whole run with false. No bill has been updated yet
          // at this point, because all updates happen after the filtering loops finish.
          if (customerReader.HasRows)
          {
            customerReader.Read();
            customerId = customerReader["CustomerID"].ToString();
          }
          else
          {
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
          connection.Close();
        }
        try
        {
          SqlCommand periodCommand = new SqlCommand();
          periodCommand.Connection = connection;
          periodCommand.CommandType = CommandType.Text;
          // Checks every active, unterminated agreement of the bill's customer, not only those
          // linked to this bill through AgreementPost.
          string periodText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID " + "AND Active = 'True' " + "AND Terminated = 'False'";
          periodCommand.CommandText = string.Format(periodText, (object) this.Name);
          periodCommand.Parameters.AddWithValue("@CustomerID", customerId);
          connection.Open();
          SqlDataReader periodReader = periodCommand.ExecuteReader();
          if (periodReader.HasRows)
          {
            while (periodReader.Read())
            {
              DateTime startDate = Convert.ToDateTime(periodReader["StartDate"].ToString());
              // endDate is StartDate moved forward by Length months, with Length parsed as Int16.
              // For example, Length 12 puts endDate one year after StartDate, so a BillDate
              // earlier than that means the agreement term is still running.
              DateTime endDate = startDate.AddMonths((int) Convert.ToInt16(periodReader["Length"].ToString()));
              // The bill is excluded if any one of the customer's agreements is still within its
              // term or has KeepBilling true.
              if (Convert.ToDateTime(periodReader["BillDate"].ToString()) < endDate || Convert.ToBoolean(periodReader["KeepBilling"].ToString()))
                billIds[i] = "";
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
          connection.Close();
        }
      }
      // Taken once, so every bill updated in this run gets the same DateModified.
      DateTime modified = DateTime.Now;
      for (int i = 0; i < billIds.Length; ++i)
      {
        if (!string.IsNullOrEmpty(billIds[i]))
        {
          try
          {
            SqlCommand updateCommand = new SqlCommand();
            updateCommand.Connection = connection;
            updateCommand.CommandType = CommandType.Text;
            string updateText = "UPDATE Bill SET LastBill = 'True', DateModified = '" + this.ConvertToSqlDateTime((ValueType) modified) + "', UserModified = @UserModified WHERE BillID = @BillID";
            updateCommand.CommandText = string.Format(updateText, (object) this.Name);
            updateCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
            updateCommand.Parameters.AddWithValue("@BillID", billIds[i]);
            connection.Open();
            updateCommand.ExecuteNonQuery();
          }
          catch (SqlException ex)
          {
            this.SqlExceptionError(ex);
            return false;
          }
          finally
          {
            connection.Close();
          }
          // Logged after the connection is closed, once per updated slot. If a later update fails,
          // the method returns false, but earlier bills stay updated and logged.
          this.InsertLogEntry(History.SqlTransactionType.Update, "Bill", billIds[i]);
        }
      }
      return true;
    }

    /// <summary>
    /// Same return rules as OLD_UpdateLastBills, but candidates come from Bill alone: active,
    /// unbilled, unterminated and with Collect false. Agreements are matched by the bill's
    /// CustomerID instead of through AgreementPost.
    /// </summary>
    private bool NewUpdateLastBills()
    {
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      int count = 0;
      try
      {
        SqlCommand countCommand = new SqlCommand();
        countCommand.Connection = connection;
        countCommand.CommandType = CommandType.Text;
        string countText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE " + "Bill.Active = 'True' " + "AND Bill.Billed = 'False' " + "AND Bill.Terminated = 'False' " + "AND Bill.Collect = 'False'";
        countCommand.CommandText = string.Format(countText, (object) this.Name);
        connection.Open();
        SqlDataReader countReader = countCommand.ExecuteReader();
        if (countReader.HasRows)
        {
          countReader.Read();
          count = Convert.ToInt32(countReader["COUNT"].ToString());
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return false;
      }
      finally
      {
        connection.Close();
      }
      // No candidates returns false before the ID array is built.
      if (count == 0)
        return false;
      string[] billIds = new string[count];
      for (int i = 0; i < billIds.Length; ++i)
        billIds[i] = "";
      try
      {
        SqlCommand billCommand = new SqlCommand();
        billCommand.Connection = connection;
        billCommand.CommandType = CommandType.Text;
        string billText = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' " + "AND Bill.Billed = 'False' " + "AND Bill.Terminated = 'False' " + "AND Bill.Collect = 'False'";
        billCommand.CommandText = string.Format(billText, (object) this.Name);
        connection.Open();
        SqlDataReader billReader = billCommand.ExecuteReader();
        // count is reused here as the write index into billIds.
        count = 0;
        if (billReader.HasRows)
        {
          while (billReader.Read())
          {
            billIds[count] = billReader["BillID"].ToString();
            ++count;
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
        connection.Close();
      }
      // Excludes a bill whose customer has any active, uncancelled, unterminated agreement,
      // whatever its Renew value.
      for (int i = 0; i < billIds.Length; ++i)
      {
        try
        {
          SqlCommand agreementCommand = new SqlCommand();
          agreementCommand.Connection = connection;
          agreementCommand.CommandType = CommandType.Text;
          string agreementText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE " + "Bill.BillID = @BillID " + "AND Bill.CustomerID = OrderAgreement.CustomerID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Canceled = 'False' " + "AND OrderAgreement.Terminated = 'False'";
          agreementCommand.CommandText = string.Format(agreementText, (object) this.Name);
          agreementCommand.Parameters.AddWithValue("@BillID", billIds[i]);
          connection.Open();
          SqlDataReader agreementReader = agreementCommand.ExecuteReader();
          if (agreementReader.HasRows)
          {
            // One returned row blanks the slot; further rows change nothing.
            while (agreementReader.Read())
              billIds[i] = "";
          }
        }
        catch (SqlException ex)
        {
          this.SqlExceptionError(ex);
          return false;
        }
        finally
        {
          connection.Close();
        }
      }
      // A bill reaching this loop has a customer whose active, unterminated agreements all have
      // Canceled other than 'False'. The period and notice checks below therefore apply to those
      // agreements.
      for (int i = 0; i < billIds.Length; ++i)
      {
        if (!string.IsNullOrEmpty(billIds[i]))
        {
          try
          {
            SqlCommand periodCommand = new SqlCommand();
            periodCommand.Connection = connection;
            periodCommand.CommandType = CommandType.Text;
            string periodText = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE " + "Bill.BillID = @BillID " + "AND Bill.CustomerID = OrderAgreement.CustomerID " + "AND OrderAgreement.Active = 'True' " + "AND OrderAgreement.Terminated = 'False'";
            periodCommand.CommandText = string.Format(periodText, (object) this.Name);
            periodCommand.Parameters.AddWithValue("@BillID", billIds[i]);
            connection.Open();
            SqlDataReader periodReader = periodCommand.ExecuteReader();
            // A customer with no active, unterminated agreement returns no rows, so the bill keeps
            // its slot and is marked as a last bill.
            if (periodReader.HasRows)
            {
              // Reading stops as soon as the slot is blanked, so later agreement rows for that
              // bill are not converted.
              while (periodReader.Read() && billIds[i] != "")
              {
                DateTime startDate = Convert.ToDateTime(periodReader["StartDate"].ToString());
                DateTime endDate = startDate.AddMonths((int) Convert.ToInt16(periodReader["Length"].ToString()));
                DateTime cancelDate = Convert.ToDateTime(periodReader["CancelDate"].ToString());
                // cancelEnd is CancelDate moved forward by CancelTime months. For example, with
                // CancelTime 3 and BillDate one month after CancelDate, cancelEnd falls two months
                // after BillDate. If BillDate is also at or after endDate, the second check blanks
                // the slot.
                DateTime cancelEnd = cancelDate.AddMonths((int) Convert.ToInt16(periodReader["CancelTime"].ToString()));
                if (Convert.ToDateTime(periodReader["BillDate"].ToString()) < endDate)
                  billIds[i] = "";
                // The bill is also excluded when the period has ended but the cancellation notice
                // runs past the bill date. Together with the check above, a bill is kept only
                // when BillDate is at or after endDate and cancelEnd is at or before BillDate, for
                // every agreement read.
                if (Convert.ToDateTime(periodReader["BillDate"].ToString()) >= endDate && cancelEnd > Convert.ToDateTime(periodReader["BillDate"].ToString()))
                  billIds[i] = "";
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
            connection.Close();
          }
        }
      }
      // One timestamp is shared by all updates in this run.
      DateTime modified = DateTime.Now;
      for (int i = 0; i < billIds.Length; ++i)
      {
        if (!string.IsNullOrEmpty(billIds[i]))
        {
          try
          {
            SqlCommand updateCommand = new SqlCommand();
            updateCommand.Connection = connection;
            updateCommand.CommandType = CommandType.Text;
            // The LastBill = 'False' condition means a bill already marked keeps its earlier
            // DateModified and UserModified. InsertLogEntry below still runs for it.
            string updateText = "UPDATE Bill SET LastBill = 'True', DateModified = '" + this.ConvertToSqlDateTime((ValueType) modified) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
            updateCommand.CommandText = string.Format(updateText, (object) this.Name);
            updateCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
            updateCommand.Parameters.AddWithValue("@BillID", billIds[i]);
            connection.Open();
            updateCommand.ExecuteNonQuery();
          }
          catch (SqlException ex)
          {
            this.SqlExceptionError(ex);
            return false;
          }
          finally
          {
            connection.Close();
          }
          // One log entry per non-empty slot, written whether or not the UPDATE changed a row.
          this.InsertLogEntry(History.SqlTransactionType.Update, "Bill", billIds[i]);
        }
      }
      return true;
    }

    /// <summary>
    /// Indexes the array from GetBillAmountArray with type itself, so type must be a valid index
    /// into that array for the given bill.
    /// </summary>
    private double GetBillAmount(string billID, short type) { return this.GetBillAmountArray(billID, type)[(int) type]; }
  }
}
