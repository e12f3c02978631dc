/*
 * Computes money totals for one bill from its charge rows, credits, reminder fees and payments,
 * and returns them in a fixed array whose slots are read by index. The caller's type code decides
 * how many stages run before the method returns early. Each query opens and closes one shared
 * connection in turn, and any SqlException is reported through SqlExceptionError before an
 * all-zero array is returned. The same partial class also clears or deactivates search result
 * rows, sums a customer's transactions in one currency, and picks the next post number across
 * three post tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{

    public partial class NoteFollowUp : System.Windows.Forms.Form
    {
      #region [ internal methods ]

      /// <summary>
      /// Runs in stages and returns the whole array after each stage the type asks for: types 1, 2,
      /// 3 and 8 stop after the charges, 10, 11 and 18 after reminder fees, and 4, 5, 6 and 9 after
      /// credits. Any other type runs every query, including payments, and fills slots 7 and 12 to
      /// 17. Slot 0 is never written and stays 0. Later slots are still 0 when the method stops
      /// early.
      /// </summary>
      double[] GetBillAmountArray(string billID, Int16 type)
      {
        double[] billArray = new double[19];
        double billPost = 0;
        double price = 0;
        double billAmount = 0;
        double billTotalAmount = 0;
        double vatTotal = 0;

        for (int i = 0; i < billArray.Length; i++)
        {
          billArray[i] = 0;
        }

        // Kept at all zeros and returned from every catch block, so a failed query gives the
        // caller zeros rather than totals built from part of the data.
        double[] returnArray = new double[19];
        for (int i = 0; i < returnArray.Length; i++)
        {
          returnArray[i] = 0;
        }

        // One connection serves every query below, and each block's finally closes it. Without
        // that Close, the next block's Open would find the connection already open and throw
        // InvalidOperationException.
        SqlConnection t2 = new SqlConnection();
        t2 = ConnectToDatabase(databaseConnection2);

        // Agreementpost.
        try
        {
          SqlCommand t3 = new SqlCommand();
          t3.Connection = t2;
          t3.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID"; t3.CommandText = string.Format(runSqlQuery, Name);
          // A null billID is sent as an empty string. The id is bound as a parameter rather than
          // placed in the SQL text.
          t3.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t3.ExecuteReader();
          Int16 intA;
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              // BillIntervallDays is parsed as Int16 here, so a value outside the Int16 range
              // throws OverflowException. A NULL column becomes an empty string and throws
              // FormatException. Neither is caught by the SqlException handler.
              intA = Convert.ToInt16(t["BillIntervallDays"].ToString());

              // Agreement rows get their price from CalculateAgreementPrice, which takes price,
              // amount, discount, billing interval and interval days. The Length column is
              // selected but not passed to it.
              price = CalculateAgreementPrice(
                  Convert.ToDouble(t["Price"].ToString())
                , Convert.ToDouble(t["Amount"].ToString())
                , Convert.ToDouble(t["Discount"].ToString())
                , Convert.ToDouble(t["BillIntervall"].ToString())
                , Convert.ToDouble(t["BillIntervallDays"].ToString())
                );

              // Three running sums are kept. billTotalAmount is the price without VAT, vatTotal is
              // the price with VAT added, and billAmount is the VAT alone. For example, a price of
              // 200 at VatPercent 25 adds 200, 250 and 50 to them.
              billTotalAmount = billTotalAmount + price;
              vatTotal = ((Convert.ToDouble(t["VatPercent"].ToString()) + 100) / 100 * price) + vatTotal;
              billAmount = ((Convert.ToDouble(t["VatPercent"].ToString()) * price) / 100) + billAmount;

              // Counts every agreement, service and fee row read. The count becomes slot 8 and the
              // starting value of the uncredited-row counter.
              billPost = billPost + 1;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Servicepost.
        try
        {
          SqlCommand t4 = new SqlCommand();
          t4.Connection = t2;
          t4.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID"; t4.CommandText = string.Format(runSqlQuery, Name);
          t4.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t4.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              // Service rows are priced as unit price times quantity, less a percentage discount.
              // For example, price 100, amount 3 and discount 10 give 300 and then 270.
              price = (Convert.ToDouble(t["Price"].ToString()) * Convert.ToDouble(t["Amount"].ToString()));
              double priceWithDiscount = (100 - Convert.ToDouble(t["Discount"].ToString())) / 100 * price;
              billTotalAmount = billTotalAmount + priceWithDiscount;
              vatTotal = ((Convert.ToDouble(t["VatPercent"].ToString()) + 100) / 100 * priceWithDiscount) + vatTotal;
              billAmount = ((Convert.ToDouble(t["VatPercent"].ToString()) * priceWithDiscount) / 100) + billAmount;
              billPost = billPost + 1;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Feepost.
        try
        {
          SqlCommand t5 = new SqlCommand();
          t5.Connection = t2;
          t5.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID"; t5.CommandText = string.Format(runSqlQuery, Name);
          t5.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t5.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              // Fee rows use their price as it stands, with no quantity or discount.
              price = Convert.ToDouble(t["Price"].ToString());
              billTotalAmount = billTotalAmount + price;
              vatTotal = ((Convert.ToDouble(t["VatPercent"].ToString()) + 100) / 100 * price) + vatTotal;
              billAmount = ((Convert.ToDouble(t["VatPercent"].ToString()) * price) / 100) + billAmount;
              billPost = billPost + 1;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Slot 1 is the VAT of all charges, slot 2 the charges without VAT, slot 3 the charges
        // with VAT, and slot 8 the number of charge rows.
        billArray[1] = billAmount;
        billArray[2] = billTotalAmount;
        billArray[3] = vatTotal;
        billArray[8] = billPost;

        // Returning here skips the reminder, credit and payment queries when only the base charges
        // are needed.
        switch (type)
        {
          case 1:
          case 2:
          case 3:
          case 8:
            return billArray;
          default:
            break;
        }

        double billPaid = 0;
        double billOvdPaid = 0;

        // Feepost with reminded at the query.
        try
        {
          SqlCommand t6 = new SqlCommand();
          t6.Connection = t2;
          t6.CommandType = CommandType.Text;
          string runSqlQuery = "";
          // Selects fee rows attached to this bill's reminders that are active, billed and not
          // terminated. These are matched through BillRemind.BillID rather than through
          // FeePost.BillID.
          runSqlQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID"; t6.CommandText = string.Format(runSqlQuery, Name);
          t6.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t6.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              price = Convert.ToDouble(t["Price"].ToString());
              // billPaid sums the reminder fees without VAT, and billOvdPaid sums them with VAT.
              billPaid = billPaid + price;
              billOvdPaid = ((Convert.ToDouble(t["VatPercent"].ToString()) + 100) / 100 * price) + billOvdPaid;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Slot 10 is the charges plus reminder fees without VAT, slot 11 is the same with VAT, and
        // slot 18 is the reminder fees with VAT alone.
        billArray[10] = billPaid + billTotalAmount;
        billArray[11] = billOvdPaid + vatTotal;
        billArray[18] = billOvdPaid;

        switch (type)
        {
          case 10:
          case 11:
          case 18:
            return billArray;
          default:
                    break;
        }

        double creditTotalAmount = 0;
        double creditAmount = 0;
        // Starts at the charge row count and drops by one for each credited agreement, service or
        // fee row, giving slot 9. For example, 5 charge rows with 2 credited give 3.
        // CreditBillPost rows do not change it.
        double credit = billPost;
        // Agreementpost.
        try
        {
          SqlCommand t9 = new SqlCommand();
          t9.Connection = t2;
          t9.CommandType = CommandType.Text;
          string runSqlQuery = "";
		  // Credited agreement posts are found through active CreditAgreementPost links to active,
		  // non-terminated credit bills. They are priced with the same calculation as the charges,
		  // so a credit cancels the charge.
		  runSqlQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID"; t9.CommandText = string.Format(runSqlQuery, Name);
          t9.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t9.ExecuteReader();
          Int16 intA;
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              intA = Convert.ToInt16(t["BillIntervallDays"].ToString());
              price = CalculateAgreementPrice(
                  Convert.ToDouble(t["Price"].ToString())
                , Convert.ToDouble(t["Amount"].ToString())
                , Convert.ToDouble(t["Discount"].ToString())
                , Convert.ToDouble(t["BillIntervall"].ToString())
                , Convert.ToDouble(t["BillIntervallDays"].ToString())
                );

              double creditPrice = price;

              // creditTotalAmount collects credited amounts without VAT, and creditAmount collects
              // their VAT.
              creditTotalAmount = creditTotalAmount + price;
              creditAmount = ((Convert.ToDouble(t["VatPercent"].ToString()) * price) / 100) + creditAmount;
              credit = credit - 1.00;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Servicepost.
        try
        {
          SqlCommand t10 = new SqlCommand();
          t10.Connection = t2;
          t10.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID"; t10.CommandText = string.Format(runSqlQuery, Name);
          t10.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t10.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              price = (Convert.ToDouble(t["Price"].ToString()) * Convert.ToDouble(t["Amount"].ToString()));
              double priceWithDiscount = (100 - Convert.ToDouble(t["Discount"].ToString())) / 100 * price;
              creditTotalAmount = creditTotalAmount + priceWithDiscount;
              creditAmount = ((Convert.ToDouble(t["VatPercent"].ToString()) * priceWithDiscount) / 100) + creditAmount;
              credit = credit - 1.00;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Feepost.
        try
        {
          SqlCommand t11 = new SqlCommand();
          t11.Connection = t2;
          t11.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID"; t11.CommandText = string.Format(runSqlQuery, Name);
          t11.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t11.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              price = Convert.ToDouble(t["Price"].ToString());
              creditTotalAmount = creditTotalAmount + price;
              creditAmount = ((Convert.ToDouble(t["VatPercent"].ToString()) * price) / 100) + creditAmount;
              credit = credit - 1.00;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // CreditBillPost.
        try
        {
          SqlCommand t8 = new SqlCommand();
          t8.Connection = t2;
          t8.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID"; t8.CommandText = string.Format(runSqlQuery, Name);
          t8.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t8.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              price = Convert.ToDouble(t["Price"].ToString());
              creditTotalAmount = creditTotalAmount + price;
              // CreditBillPost rows carry a VAT amount in Vat rather than a percentage, so it is
              // added as it stands.
              creditAmount = Convert.ToDouble(t["Vat"].ToString()) + creditAmount;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Slot 4 is the VAT left after credits and slot 5 the net amount left after credits. Slot
        // 6 subtracts both credited net and credited VAT from the gross total. For example,
        // vatTotal 250 with credits of 100 net and 25 VAT gives 125.
        billArray[4] = billAmount - creditAmount;
        billArray[5] = billTotalAmount - creditTotalAmount;
        billArray[6] = vatTotal - creditTotalAmount - creditAmount;
        // This is read before the reminder fee credits below, so those credits lower the counter
        // but never change slot 9.
        billArray[9] = credit;

        // Types 4, 5, 6 and 9 stop here, so credited reminder fees and payments never affect these
        // slots.
        switch (type)
        {
          case 4:
          case 5:
          case 6:
          case 9:
            return billArray;
          default:
            break;
        }

        // CreditFeePost with reminded.
        try
        {
          SqlCommand t7 = new SqlCommand();
          t7.Connection = t2;
          t7.CommandType = CommandType.Text;
          string runSqlQuery = "";
          // Credited fees tied to this bill's billed reminders. They are added to the credit
          // totals after slots 4 to 6 are set, so they only reach slots 7 and 12 to 16.
          runSqlQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID"; t7.CommandText = string.Format(runSqlQuery, Name);
          t7.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t7.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              price = Convert.ToDouble(t["Price"].ToString());
              creditTotalAmount = creditTotalAmount + price;
              creditAmount = ((Convert.ToDouble(t["VatPercent"].ToString()) * price) / 100) + creditAmount;
              credit = credit - 1.00;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // Payment
        double paidAmountTotal = 0;
        try
        {
          SqlCommand t1 = new SqlCommand();
          t1.Connection = t2;
          t1.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT Amount FROM Payment " +
                        " WHERE Active = 'True' AND BillID = @BillID"; t1.CommandText = string.Format(runSqlQuery, Name);
          t1.Parameters.AddWithValue("@BillID", billID ?? "");
          t2.Open();
          SqlDataReader t = t1.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {

              // Sums the amounts of all active payments on the bill.
              paidAmountTotal = Convert.ToDouble(t["Amount"].ToString()) + paidAmountTotal;

            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return returnArray;
        }
        finally
        {
          t2.Close();
        }

        // billPaidTotal is the gross amount including reminder fees, and slot 7 subtracts payments
        // and both credit parts from it. For example, reminder fees 50, charges 250, payments 100
        // and credits of 100 plus 25 VAT give 300 - 100 - 125 = 75.
        double billPaidTotal = billOvdPaid + vatTotal;
        billArray[7] = billPaidTotal - paidAmountTotal - creditTotalAmount - creditAmount; //Total.
        // Slot 12 is the net amount including reminder fees, less credited net. Slots 14 and 15
        // hold the credited net and credited VAT, and slot 16 holds their sum.
        billArray[12] = billPaid + billTotalAmount - creditTotalAmount;
        billArray[13] = billPaidTotal - creditTotalAmount - creditAmount;  //Total part with Vat.
        billArray[14] = creditTotalAmount;
        billArray[15] = creditAmount;
        billArray[16] = creditAmount + creditTotalAmount;
        billArray[17] = paidAmountTotal;
        return billArray;
    }

      /// <summary>
      /// Sets New to False on active search results. If boolUnmarkNewAuto is set, only opened
      /// results are cleared, and it takes priority over the day rule. Otherwise, if
      /// boolUnmarkNewDays is set, only results created before the cutoff are cleared. With neither
      /// flag set the method returns before opening any connection.
      /// </summary>
      void SearchResultUnmarkNew()
      {
        // The command is built first so the day branch can bind @DateCreated before the connection
        // is assigned.
        SqlCommand s2 = new SqlCommand();

        string queryWithDays = "";

        if (boolUnmarkNewAuto == true)
        {
          // The filter appended here is fixed text. The only variable value, the cutoff date,
          // travels as a parameter.
          queryWithDays = " AND Opened = 'True'";
        }
        else
        {
          if (boolUnmarkNewDays == true)
          {
            System.DateTime dateTime = DateTime.Now;
            // The cutoff is intUnmarkNewDays days before now, so only results created
            // before that moment are cleared.
            dateTime = dateTime.AddDays(-(double)intUnmarkNewDays);
            queryWithDays = " AND DateCreated < @DateCreated";
            s2.Parameters.AddWithValue("@DateCreated", dateTime);
          }
          else
          {
            return ;
          }
        }

        SqlConnection SearchResultUnmarkNewSqlConn = new SqlConnection();
        SearchResultUnmarkNewSqlConn = ConnectToDatabase(databaseConnection2);
        try
        {
          s2.Connection = SearchResultUnmarkNewSqlConn;
          s2.CommandType = CommandType.Text;
          string runSqlQuery = "";
          // The appended filter narrows the update. If it were empty, every active result would
          // lose its New mark.
          runSqlQuery = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + queryWithDays; s2.CommandText = string.Format(runSqlQuery, Name);
          SearchResultUnmarkNewSqlConn.Open();
          Int32 rowsAffected = s2.ExecuteNonQuery();

        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return;
        }
        finally
        {
          SearchResultUnmarkNewSqlConn.Close();
        }
      }

      /// <summary>
      /// Marks finalised, active results as Inactive when their parent agreement is flagged
      /// Inactive and InactiveDays days have passed since the result was created. For example, with
      /// InactiveDays 30, a result created 31 days ago is marked and one created 29 days ago is
      /// not.
      /// </summary>
      void SearchResultMarkInactive()
      {
        SqlConnection SearchResultUnmarkNewSqlConn = new SqlConnection();
        SearchResultUnmarkNewSqlConn = ConnectToDatabase(databaseConnection2);
        SqlCommand s2 = new SqlCommand();

        try
        {
          s2.Connection = SearchResultUnmarkNewSqlConn;
          s2.CommandType = CommandType.Text;
          string runSqlQuery = "";
          // UPDATE with a FROM join is SQL Server syntax. The join lets each result's own
          // agreement supply the day count that DATEADD uses.
          runSqlQuery = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
            " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
            " WHERE SearchOrderAgreementResult.Active = 'True' " +
            " AND SearchOrderAgreementResult.Finalised = 'True' "  +
            " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
            " AND SearchOrderAgreement.Inactive = 'True' " +
            " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
          // Now comes from the client's clock, not from the database server's clock.
          s2.Parameters.AddWithValue("@Now", DateTime.Now);

          s2.CommandText = string.Format(runSqlQuery, Name);
          SearchResultUnmarkNewSqlConn.Open();
          Int32 rowsAffected = s2.ExecuteNonQuery();

        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return;
        }
        finally
        {
          SearchResultUnmarkNewSqlConn.Close();
        }
      }

      /// <summary>
      /// Returns the sum of every Amount for the customer in the given currency. Null ids are sent
      /// as empty strings. A customer with no rows gives 0, and an SqlException also gives 0 after
      /// being reported, so callers see the same value in both cases.
      /// </summary>
      double GetCustomerTransactionBalance(string customerID, string currency)
      {
        double total = 0;
        SqlConnection t2 = new SqlConnection();
        t2 = ConnectToDatabase(databaseConnection2);
        try
        {
          SqlCommand t3 = new SqlCommand();
          t3.Connection = t2;
          t3.CommandType = CommandType.Text;
          string runSqlQuery = "";
          runSqlQuery = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency"; t3.CommandText = string.Format(runSqlQuery, Name);
          t3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
          t3.Parameters.AddWithValue("@Currency", currency ?? "");
          t2.Open();
          SqlDataReader t = t3.ExecuteReader();
          if (t.HasRows == true)
          {
            while (t.Read() == true)
            {
              total = Convert.ToDouble(t["Amount"].ToString()) + total;
            }
          }
        }
        catch (SqlException SQLex)
        {
          SqlExceptionError(SQLex);
          return 0;
        }
        finally
        {
          t2.Close();
        }
        return total;
      }

      /// <summary>
      /// Post numbers share one sequence across agreement, service and fee posts. The new number is
      /// one above the highest latest number among the three tables. For example, latest numbers
      /// 120, 135 and 98 give "136".
      /// </summary>
      string GetNewPostNumber()
      {
        string latestAgreementPostNumber = GetLatestValue("AgreementPost", "Number", "AgreementPostID", false);
        // The latest value arrives as a string and is parsed as Int64. A null string converts to
        // 0, so an empty table counts as 0.
        long AgreementPostNumber = Convert.ToInt64(latestAgreementPostNumber);

        string latestServicePostNumber = GetLatestValue("ServicePost", "Number", "ServicePostID", false);
        long ServicePostNumber = Convert.ToInt64(latestServicePostNumber);

        string latestFeePostNumber = GetLatestValue("FeePost", "Number", "FeePostID", false);
        long FeePostNumber = Convert.ToInt64(latestFeePostNumber);

        // Starts from the agreement number and keeps whichever of the service or fee number is
        // larger, so the maximum does not depend on which table holds it.
        long latestPostNumber = AgreementPostNumber;

        if (ServicePostNumber > AgreementPostNumber)
          latestPostNumber = ServicePostNumber;

        if (FeePostNumber > latestPostNumber)
          latestPostNumber = FeePostNumber;

        long wantedNumber = latestPostNumber + 1;
        return wantedNumber.ToString();
      }
      #endregion

    }
}
