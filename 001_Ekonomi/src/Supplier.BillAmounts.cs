/*
 * Totals up a bill from its posts, fees, credits and payments into a nineteen-slot array of
 * doubles, and also holds helpers that update search results, sum a customer's transactions and
 * pick the next post number. The methods that query directly get a connection from
 * ConnectToDatabase(databaseConnection2), run parameterised SQL and close the connection in a
 * finally block. GetBillAmountArray works in stages on one connection object, opening and closing
 * it around each query, and returns as soon as the slot asked for by type has been filled. On an
 * SqlException each of these methods passes the error to SqlExceptionError and returns a neutral
 * result: an all-zero array, zero, or no change.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;

namespace Ekonomi
{
  public partial class Supplier : System.Windows.Forms.Form
  {
    /// <summary>
    /// Returns a 19-element array where slot 0 is never written and slots 1 to 18 hold the totals
    /// listed below. The type argument only decides how far the staged computation runs before
    /// returning, so in an early return the slots of later stages are still zero. A caller should
    /// read the slot named by type and not rely on the others. Types 7 and 12 to 17, and any value
    /// outside 1 to 18, run every stage.
    /// </summary>
    private double[] GetBillAmountArray(string billID, Int16 type)
    {
      // type = 1: totalVatAmount
      // type = 2: totalAmount
      // type = 3: totalAmountIncludingVat
      // type = 4: totalVatAmountAfterCredits
      // type = 5: totalAmountAfterCredits
      // type = 6: totalAmountIncludingVatAfterCredits
      // type = 7: totalBalanceAfterCredits
      // type = 8: numberOfPostedRows
      // type = 9: numberOfPostedRowsAfterCredits
      // type = 10: totalAddedReminderAmount
      // type = 11: totalAddedReminderVatAmount
      // type = 12: totalIfNotPaidAmount
      // type = 13: totalIfNotPaidVatAmount
      // type = 14: totalCreditAmount
      // type = 15: totalCreditVatAmount
      // type = 16: totalCreditAmountIncludingVat
      // type = 17: totalPaidAmount
      // type = 18: totalAddedReminderVatAmountAll 
      double[] totalAmounts = new double[19];
      for (Int16 i = 0; i < totalAmounts.Length; i++)
      {
        totalAmounts[i] = 0;
      }
      // zeroValues is a separate all-zero array returned on any SqlException, so a failed read
      // never hands back partly summed totals.
      double[] zeroValues = new double[19];
      for (Int16 i = 0; i < zeroValues.Length; i++)
      {
        zeroValues[i] = 0;
      }
      double amount;
      double totalBalance;
      // These running totals are shared by all stages; the credit stages subtract from the same
      // post count that the first three stages add to.
      double totalVatAmount = 0;
      double totalAmount = 0;
      double totalAmountIncludingVat = 0;
      double totalCreditAmount = 0;
      double totalCreditVatAmount = 0;
      double totalAmountAfterCredits;
      double totalPaidAmount = 0;
      double totalBalanceAfterCredits;
      double totalAmountPosted = 0;
      double totalLegalFeeAmount = 0;
      double totalLegalFeeVatAmount = 0;
      SqlConnection myConnection = new SqlConnection();
      // Every stage reuses this one SqlConnection object: each stage opens it and its finally
      // closes it, so the stages must run in order and each Open must follow the previous Close.
      myConnection = ConnectToDatabase(databaseConnection2);
      try
      {
        SqlCommand myCmd1 = new SqlCommand();
        myCmd1.Connection = myConnection;
        myCmd1.CommandType = CommandType.Text;
        string selectCmd1 = "";
        selectCmd1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
        myCmd1.CommandText = string.Format(selectCmd1, this.Name);
        // A null billID is sent as an empty string, so AddWithValue never receives null.
        myCmd1.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader = myCmd1.ExecuteReader();
        if (myReader.HasRows)
        {
          while (myReader.Read())
          {
            Int16 billIntervallDays;
            DateTime datePost = new DateTime();
            billIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
            // Agreement posts are priced by CalculateAgreementPrice from price, quantity, discount
            // and billing interval, so their amount depends on that helper.
            amount = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()),
              Convert.ToDouble(myReader["Amount"].ToString()),
              Convert.ToDouble(myReader["Discount"].ToString()),
              Convert.ToDouble(myReader["BillIntervall"].ToString()),
              Convert.ToDouble(myReader["BillIntervallDays"].ToString()));

            totalAmount = totalAmount + amount;
            // VAT is applied as a percentage: an amount of 200 with VatPercent 25 adds 250 to the
            // total including VAT and 50 to the VAT total.
            totalAmountIncludingVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * amount + totalAmountIncludingVat;
            totalVatAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100 + totalVatAmount;
            // Every active post of any kind counts one toward slot 8.
            totalAmountPosted = totalAmountPosted + 1;
          }  // while myReader
        }  // if myReader.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      try
      {
        SqlCommand myCmd1 = new SqlCommand();
        myCmd1.Connection = myConnection;
        myCmd1.CommandType = CommandType.Text;
        string selectCmd1 = "";
        selectCmd1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
        myCmd1.CommandText = string.Format(selectCmd1, this.Name);
        myCmd1.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader1 = myCmd1.ExecuteReader();
        if (myReader1.HasRows)
        {
          while (myReader1.Read())
          {
            // Service posts are priced here instead: price 50, quantity 4 and discount 10 give 200
            // times 90/100, an amount of 180.
            double intAmount = Convert.ToDouble(myReader1["Price"].ToString()) * Convert.ToDouble(myReader1["Amount"].ToString());
            amount = (100 - Convert.ToDouble(myReader1["Discount"].ToString())) / 100 * intAmount;
            totalAmount = totalAmount + amount;
            totalAmountIncludingVat = (Convert.ToDouble(myReader1["VatPercent"].ToString()) + 100) / 100 * amount + totalAmountIncludingVat;
            totalVatAmount = Convert.ToDouble(myReader1["VatPercent"].ToString()) * amount / 100 + totalVatAmount;
            totalAmountPosted = totalAmountPosted + 1;
          }  // while myReader1
        }  // if myReader1.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      try
      {
        // Read admin fee posts
        SqlCommand myCmd2 = new SqlCommand();
        myCmd2.Connection = myConnection;
        myCmd2.CommandType = CommandType.Text;
        string selectCmd2 = "";
        selectCmd2 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
        myCmd2.CommandText = string.Format(selectCmd2, this.Name);
        myCmd2.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader2 = myCmd2.ExecuteReader();
        if (myReader2.HasRows)
        {
          while (myReader2.Read())
          {
            // Fee posts have no quantity or discount; the price itself is the amount, with VAT
            // added from VatPercent as for the other posts.
            amount = Convert.ToDouble(myReader2["Price"].ToString());
            totalAmount = totalAmount + amount;
            totalAmountIncludingVat = (Convert.ToDouble(myReader2["VatPercent"].ToString()) + 100) / 100 * amount + totalAmountIncludingVat;
            totalVatAmount = Convert.ToDouble(myReader2["VatPercent"].ToString()) * amount / 100 + totalVatAmount;
            totalAmountPosted = totalAmountPosted + 1;
          }  // while myReader2
        }  // if myReader2.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      // First-stage results: VAT, net total, gross total and the post count.
      totalAmounts[1] = totalVatAmount;
      totalAmounts[2] = totalAmount;
      totalAmounts[3] = totalAmountIncludingVat;
      totalAmounts[8] = totalAmountPosted;

      // Types 1, 2, 3 and 8 stop here, so none of the later queries runs for them.
      switch (type)
      {
        case 1:
        case 2:
        case 3:
        case 8:
          return totalAmounts;
      }

      try
      {
        // Legal fee
        SqlCommand myCmd7 = new SqlCommand();
        myCmd7.Connection = myConnection;
        myCmd7.CommandType = CommandType.Text;
        string selectCmd7 = "";
        // These fees are found through BillRemind rather than through FeePost.BillID; only
        // reminders of this bill that are active, billed and not terminated count.
        selectCmd7 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
        myCmd7.CommandText = string.Format(selectCmd7, this.Name);
        myCmd7.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader7 = myCmd7.ExecuteReader();
        if (myReader7.HasRows)
        {
          while (myReader7.Read())
          {
            amount = Convert.ToDouble(myReader7["Price"].ToString());
            totalLegalFeeAmount = totalLegalFeeAmount + amount;
            // This total gathers each legal fee with its VAT included, not the VAT alone: a fee of
            // 100 at 25 percent adds 125.
            totalLegalFeeVatAmount = (Convert.ToDouble(myReader7["VatPercent"].ToString()) + 100) / 100 * amount + totalLegalFeeVatAmount;
          }  // while myReader7
        }  // if myReader7.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      // Slots 10 and 11 add the legal fees to the first-stage net and gross totals; slot 18 holds
      // the legal fees including VAT on their own.
      totalAmounts[10] = totalLegalFeeAmount + totalAmount;
      totalAmounts[11] = totalLegalFeeVatAmount + totalAmountIncludingVat;
      totalAmounts[18] = totalLegalFeeVatAmount;

      // Types 10, 11 and 18 stop here, before any credit or payment is read.
      switch (type)
      {
        case 10:
        case 11:
        case 18:
          return totalAmounts;
      }

      try
      {
        // Read agreement post credits
        SqlCommand myCmd4 = new SqlCommand();
        myCmd4.Connection = myConnection;
        myCmd4.CommandType = CommandType.Text;
        string selectCmd4 = "";
        // Only credits on credit bills that are active and not terminated count, and the credited
        // post must belong to this bill.
        selectCmd4 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
        myCmd4.CommandText = string.Format(selectCmd4, this.Name);
        myCmd4.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader4 = myCmd4.ExecuteReader();
        if (myReader4.HasRows)
        {
          while (myReader4.Read())
          {
            Int16 billIntervallDays;
            DateTime datePost = new DateTime();
            billIntervallDays = Convert.ToInt16(myReader4["BillIntervallDays"].ToString());
            // Credited agreement posts are priced from the same columns and helper as in the first
            // stage, so the credit equals what the post added to the net total.
            amount = CalculateAgreementPrice(Convert.ToDouble(myReader4["Price"].ToString()),
              Convert.ToDouble(myReader4["Amount"].ToString()),
              Convert.ToDouble(myReader4["Discount"].ToString()),
              Convert.ToDouble(myReader4["BillIntervall"].ToString()),
              Convert.ToDouble(myReader4["BillIntervallDays"].ToString()));

            totalCreditAmount = totalCreditAmount + amount;
            totalCreditVatAmount = Convert.ToDouble(myReader4["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
            // Each credited post is taken back from the post count, so slot 9 counts the posts
            // left standing after credits.
            totalAmountPosted = totalAmountPosted - 1;
          }  // while myReader4
        }  // if myReader4.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      try
      {
        // Read service post credits
        SqlCommand myCmd5 = new SqlCommand();
        myCmd5.Connection = myConnection;
        myCmd5.CommandType = CommandType.Text;
        string selectCmd5 = "";
        selectCmd5 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
        myCmd5.CommandText = string.Format(selectCmd5, this.Name);
        myCmd5.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader5 = myCmd5.ExecuteReader();
        if (myReader5.HasRows)
        {
          while (myReader5.Read())
          {
            // Same pricing as the service posts above: price times quantity, reduced by the
            // discount percentage.
            double intAmount = Convert.ToDouble(myReader5["Price"].ToString()) * Convert.ToDouble(myReader5["Amount"].ToString());
            amount = (100 - Convert.ToDouble(myReader5["Discount"].ToString())) / 100 * intAmount;
            totalCreditAmount = totalCreditAmount + amount;
            totalCreditVatAmount = Convert.ToDouble(myReader5["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
            totalAmountPosted = totalAmountPosted - 1;
          }  // while myReader5
        }  // if myReader5.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      try
      {
        // Read admin fee post credits
        SqlCommand myCmd6 = new SqlCommand();
        myCmd6.Connection = myConnection;
        myCmd6.CommandType = CommandType.Text;
        string selectCmd6 = "";
        selectCmd6 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
        myCmd6.CommandText = string.Format(selectCmd6, this.Name);
        myCmd6.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader6 = myCmd6.ExecuteReader();
        if (myReader6.HasRows)
        {
          while (myReader6.Read())
          {
            amount = Convert.ToDouble(myReader6["Price"].ToString());
            totalCreditAmount = totalCreditAmount + amount;
            totalCreditVatAmount = Convert.ToDouble(myReader6["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
            // A credited fee post uses its price as the credit and also reduces the post count.
            totalAmountPosted = totalAmountPosted - 1;
          }  // while myReader6
        }  // if myReader6.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }


      try
      {
        // Read bill post credits
        SqlCommand myCmd3 = new SqlCommand();
        myCmd3.Connection = myConnection;
        myCmd3.CommandType = CommandType.Text;
        string selectCmd3 = "";
        selectCmd3 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
        myCmd3.CommandText = string.Format(selectCmd3, this.Name);
        myCmd3.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader3 = myCmd3.ExecuteReader();
        if (myReader3.HasRows)
        {
          while (myReader3.Read())
          {
            amount = Convert.ToDouble(myReader3["Price"].ToString());
            totalCreditAmount = totalCreditAmount + amount;
            // Credit bill posts carry their VAT as an amount in the Vat column, which is added as
            // it stands rather than worked out from a percentage, and they do not change the post
            // count.
            totalCreditVatAmount = Convert.ToDouble(myReader3["Vat"].ToString()) + totalCreditVatAmount;
          }  // while myReader3
        }  // if myReader3.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      // Slot 6 takes credits and their VAT off the gross total: 1250 gross, 100 credited and 25
      // credit VAT give 1125. Legal-fee credits are read after this point, so they are not in
      // slots 4 to 6.
      totalAmounts[4] = totalVatAmount - totalCreditVatAmount;
      totalAmounts[5] = totalAmount - totalCreditAmount;
      totalAmounts[6] = totalAmountIncludingVat - totalCreditAmount - totalCreditVatAmount;
      totalAmounts[9] = totalAmountPosted;

      // Types 4, 5, 6 and 9 stop here; legal-fee credits and payments have not been read yet.
      switch (type)
      {
        case 4:
        case 5:
        case 6:
        case 9:
          return totalAmounts;
      }

      try
      {
        // Read legal fee bill post credits
        SqlCommand myCmd8 = new SqlCommand();
        myCmd8.Connection = myConnection;
        myCmd8.CommandType = CommandType.Text;
        string selectCmd8 = "";
        // Legal-fee credits are matched through the reminder's bill. The reminder must be active,
        // billed and not terminated, as for the fees.
        selectCmd8 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
        myCmd8.CommandText = string.Format(selectCmd8, this.Name);
        myCmd8.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReader8 = myCmd8.ExecuteReader();
        if (myReader8.HasRows)
        {
          while (myReader8.Read())
          {
            amount = Convert.ToDouble(myReader8["Price"].ToString());
            // Legal-fee credits join the same credit totals, so they reach slots 14 to 16 and the
            // balances below.
            totalCreditAmount = totalCreditAmount + amount;
            totalCreditVatAmount = Convert.ToDouble(myReader8["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
            totalAmountPosted = totalAmountPosted - 1;
          }  // while myReader8
        }  // if myReader8.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      try
      {
        // Read payments
        SqlCommand myCmd = new SqlCommand();
        myCmd.Connection = myConnection;
        myCmd.CommandType = CommandType.Text;
        string selectCmd = "";
        selectCmd = "SELECT Amount FROM Payment " +
          " WHERE Active = 'True' AND BillID = @BillID";
        myCmd.CommandText = string.Format(selectCmd, this.Name);
        myCmd.Parameters.AddWithValue("@BillID", billID ?? "");

        myConnection.Open();
        SqlDataReader myReaderp = myCmd.ExecuteReader();
        if (myReaderp.HasRows)
        {
          while (myReaderp.Read())
          {
            // Payments are summed as stored; only the Active flag and the bill filter them.
            totalPaidAmount = Convert.ToDouble(myReaderp["Amount"].ToString()) + totalPaidAmount;
          }  // while myReader
        }  // if myReader.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return zeroValues;
      }
      finally
      {
        myConnection.Close();
      }

      // The balance is the gross total plus legal fees including VAT, less payments and all
      // credits. With gross 1250, legal fees 125, payments 500, credits 100 and credit VAT 25, the
      // balance is 1375, slot 7 gets 750 and slot 13 gets 1275.
      totalBalance = totalAmountIncludingVat + totalLegalFeeVatAmount;
      totalBalanceAfterCredits = totalBalance - totalPaidAmount - totalCreditAmount - totalCreditVatAmount;
      totalAmountAfterCredits = totalBalance - totalCreditAmount - totalCreditVatAmount;

      totalAmounts[7] = totalBalanceAfterCredits;
      // Slot 12 is a figure before VAT: legal fees plus the net total minus net credits, with
      // payments left out.
      totalAmounts[12] = totalLegalFeeAmount + totalAmount - totalCreditAmount;
      totalAmounts[13] = totalAmountAfterCredits;
      totalAmounts[14] = totalCreditAmount;
      totalAmounts[15] = totalCreditVatAmount;
      totalAmounts[16] = totalCreditVatAmount + totalCreditAmount;
      // Slot 17 is the plain sum of payments, so a caller can compare it with the gross figures in
      // slots 3 and 11.
      totalAmounts[17] = totalPaidAmount;
      return totalAmounts;
    }

    /// <summary>
    /// Clears the New flag on active search results. Auto mode takes precedence and clears only
    /// results already opened. Days mode clears results created before now minus intUnmarkNewDays.
    /// With both modes off, nothing is changed.
    /// </summary>
    private void SearchResultUnmarkNew()
    {
      string selectCmd = "";
      // unmarkDate keeps this default only in Auto mode, where no date parameter is sent.
      DateTime unmarkDate = DateTime.Now;
      if (boolUnmarkNewAuto == true)
      {
        selectCmd = " AND Opened = 'True'";
      }
      else if (boolUnmarkNewDays == true)
      {
        DateTime now = DateTime.Now;
        // The cutoff is intUnmarkNewDays days before now, so only results created
        // before that moment are cleared.
        unmarkDate = now.AddDays(-intUnmarkNewDays);
        // The comparison is strict, so a result created exactly at the cutoff stays marked as new.
        selectCmd = " AND DateCreated < @UnmarkDate";
      }
      else
      {
        // No days are chosen
        return;
      }

      SqlConnection myConnection = new SqlConnection();
      myConnection = ConnectToDatabase(databaseConnection2);
      try
      {
        SqlCommand myCmdUp = new SqlCommand();
        myCmdUp.Connection = myConnection;
        myCmdUp.CommandType = CommandType.Text;
        string cmdUp = "";
        // The clause chosen above is appended to the fixed update, so the Active = 'True'
        // condition applies in both modes.
        cmdUp = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + selectCmd;
        myCmdUp.CommandText = string.Format(cmdUp, this.Name);
        // The date parameter is added only in Days mode, the only branch whose clause contains
        // @UnmarkDate.
        if (boolUnmarkNewAuto != true)
        {
          myCmdUp.Parameters.AddWithValue("@UnmarkDate", unmarkDate);
        }

        myConnection.Open();
        int recordsAffectedCount = myCmdUp.ExecuteNonQuery();
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return;
      }
      finally
      {
        myConnection.Close();
      }
    }

    /// <summary>
    /// Sets Inactive on active, finalised search results whose search agreement is flagged Inactive
    /// and whose creation date plus that agreement's InactiveDays falls before now. With
    /// InactiveDays 30, a result created 31 days ago is marked and one created 29 days ago is not.
    /// All matching rows change in one statement, and an SqlException is only passed to
    /// SqlExceptionError.
    /// </summary>
    private void SearchResultMarkInactive()
    {
      SqlConnection myConnection = new SqlConnection();
      myConnection = ConnectToDatabase(databaseConnection2);
      try
      {
        SqlCommand myCmdUp = new SqlCommand();
        myCmdUp.Connection = myConnection;
        myCmdUp.CommandType = CommandType.Text;
        string cmdUp = "";
        cmdUp = "UPDATE SearchOrderAgreementResult " +
          "SET SearchOrderAgreementResult.Inactive = 'True' " +
          " FROM SearchOrderAgreementResult, SearchOrderAgreement" +
          " WHERE SearchOrderAgreementResult.Active = 'True'" +
          " AND SearchOrderAgreementResult.Finalised = 'True'" +
          " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" +
          " AND SearchOrderAgreement.Inactive = 'True'" +
          " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
        myCmdUp.CommandText = string.Format(cmdUp, this.Name);
        // @Now comes from this machine's clock, so the cutoff follows the client's time, not the
        // database server's.
        myCmdUp.Parameters.AddWithValue("@Now", DateTime.Now);

        myConnection.Open();
        int recordsAffectedCount = myCmdUp.ExecuteNonQuery();
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return;
      }
      finally
      {
        myConnection.Close();
      }
    }

    /// <summary>
    /// Sums every Amount in CustomerTransaction for one customer in one currency; rows in other
    /// currencies are neither converted nor included. Amounts 300, -120 and 50 give 230. No
    /// matching rows and an SqlException both give 0, so the caller cannot tell them apart.
    /// </summary>
    private double GetCustomerTransactionBalance(string customerID, string currency)
    {
      double balance = 0;
      SqlConnection myConnection = new SqlConnection();
      myConnection = ConnectToDatabase(databaseConnection2);
      try
      {
        SqlCommand myCmd = new SqlCommand();
        myCmd.Connection = myConnection;
        myCmd.CommandType = CommandType.Text;
        string cmd = "";
        cmd = "SELECT Amount FROM CustomerTransaction " +
          "WHERE CustomerID = @CustomerID AND Currency = @Currency";
        myCmd.CommandText = string.Format(cmd, this.Name);
        myCmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
        myCmd.Parameters.AddWithValue("@Currency", currency ?? "");

        myConnection.Open();
        SqlDataReader myReader = myCmd.ExecuteReader();
        if (myReader.HasRows)
        {
          while (myReader.Read())
          {
            balance = Convert.ToDouble(myReader["Amount"].ToString()) + balance;
          }  // while myReader
        }  // if myReader.HasRows
      }
      catch (SqlException SQLexc)
      {
        SqlExceptionError(SQLexc);
        return 0;
      }
      finally
      {
        myConnection.Close();
      }
      return balance;
    }

    /// <summary>
    /// Takes the values GetLatestValue returns for the Number column of agreement, service and fee
    /// posts, and returns the largest plus one as a string, so the three post kinds share one
    /// numbering. Latest numbers 120, 135 and 98 give "136".
    /// </summary>
    private string GetNewPostNumber()
    {
      Int64 intLatestAgPostNr = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
      Int64 intLatestSePostNr = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
      Int64 intLatestFePostNr = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
      Int64 intLatestPostNr;
      Int64 intLatestPostNr2;
      intLatestPostNr = intLatestAgPostNr;
      intLatestPostNr2 = intLatestSePostNr;
      // The two comparisons keep the running maximum; with equal values the earlier one stays,
      // which gives the same number.
      if (intLatestPostNr2 > intLatestPostNr)
      {
        intLatestPostNr = intLatestPostNr2;
      }
      intLatestPostNr2 = intLatestFePostNr;
      if (intLatestPostNr2 > intLatestPostNr)
      {
        intLatestPostNr = intLatestPostNr2;
      }
      return (intLatestPostNr + 1).ToString();
    }


  }  // Public Class Supplier : System.Windows.Forms.Form
}
