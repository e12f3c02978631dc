/*
 * Keeps billing records and the main window's lists in step with the database. VerifyZeroBills
 * finds open bills whose remaining amount is below their currency's ignore level and closes each
 * one: it is marked paid on its latest payment date, or terminated if it has no payments.
 * UpdateCurrentView looks at the selected main and sub tab and sends the matching ListView to a
 * per-list refresh method, then reloads that tab's detail view. The refresh methods share
 * intUpdateCurrentListMax, which decides whether a full refresh of a long list is skipped. The
 * event handlers at the end show the shared child forms and pass focused text edits on to
 * validation.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using System.Net.Mail;
using Microsoft.Win32;
using System.IO.Compression;

namespace Ekonomi
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// The child forms are created once, as Form1 is built, so every button or menu click shows the
    /// same instance again rather than a new one.
    /// </summary>
    public PaymentInfo PaymentInfoForm = new PaymentInfo();
    public DocumentAdd DocumentAddForm = new DocumentAdd();
    public PaymentSearch PaymentSearchForm = new PaymentSearch();


    /// <summary>
    /// Key used by UpdateCurrentView when the payment list gets a partial refresh: only rows whose
    /// text equals it are reloaded.
    /// </summary>
    private string currentPayment = "";
    /// <summary>
    /// Key used the same way for the stock transaction list on a partial refresh.
    /// </summary>
    private string currentStock = "";
    /// <summary>
    /// Size limit for full list refreshes. Zero or below means no limit. Otherwise a refresh with
    /// an empty key runs only while the list holds no more items than this value.
    /// </summary>
    public int intUpdateCurrentListMax = 0;


    /// <summary>
    /// Returns true if at least one bill was closed. With a blank specifiedBillID every open bill
    /// is checked; otherwise only that bill is. maxWaitUpdate is a total wait-form budget that is
    /// split evenly across the array slots.
    /// </summary>
    bool VerifyZeroBills(string specifiedBillID, int maxWaitUpdate)
    {
      var check = true;
      var conn = new SqlConnection();
      conn = ConnectToDatabase(databaseConnection2);
      // The three arrays run in parallel, so index n holds one bill's ID, currency and date. They
      // are prefilled so that an empty ID marks where the rows read from the database end.
      string[] strBillID = new string[100];
      for (int q = 0; q < strBillID.Length; q = q + 1)
      {
        strBillID[q] = "";
      }
      bool boolReturn = false;
      string[] strCurrency = new string[100];
      for (int q = 0; q < strCurrency.Length; q = q + 1)
      {
        strCurrency[q] = "";
      }
      DateTime[] strBillDate = new DateTime[100];
      for (int q = 0; q < strBillDate.Length; q = q + 1)
      {
        strBillDate[q] = DateTime.Now;
      }
      Int16 i = 0;
      try
      {
        SqlCommand cmd0 = new SqlCommand();
        cmd0.Connection = conn;
        cmd0.CommandType = CommandType.Text;
        string sql = "";

        string strWhere = "";
        // A blank or whitespace-only ID leaves the WHERE clause unrestricted, so every active,
        // billed, unpaid and unterminated bill is picked up.
        if (specifiedBillID.Trim() != "")
        {
          strWhere = " AND Bill.BillID = @BillID";
          cmd0.Parameters.AddWithValue("@BillID", specifiedBillID);
        }
        sql = "SELECT Bill.BillID,Bill.Currency,Bill.BillDate FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'True' AND Bill.Paid = 'False' AND Bill.Terminated = 'False'" + strWhere;
        cmd0.CommandText = string.Format(sql, Name);
        conn.Open();
        SqlDataReader dr0 = cmd0.ExecuteReader();
        if (dr0.HasRows == true)
        {
          while (dr0.Read())
          {
            strBillID[i] = dr0["BillID"].ToString();
            strCurrency[i] = dr0["Currency"].ToString();
            strBillDate[i] = Convert.ToDateTime(dr0["BillDate"].ToString());
            // Grows the arrays before the next write would run past the end. With 100 slots, i =
            // 98 gives 100 < 100, which is false; i = 99 gives 100 < 101, so they grow before i
            // becomes 100.
            if (strBillID.Length < i + 2)
            {
              strBillID = IncreaseStringArray(strBillID, 100);
              strCurrency = IncreaseStringArray(strCurrency, 100);
              strBillDate = IncreaseDateArray(strBillDate, 100);
            }
            i++;
          }
        }
        else
        {
          // If no open bill matches, the method returns false straight away, so no history or log
          // entry is written.
          conn.Close();
          return boolReturn;
        }
      }
      catch(SqlException ex)
      {
        // After the error is reported, the method returns false before any bill is changed or
        // logged.
        SqlExceptionError(ex);
        return boolReturn;
        }
      finally
      {
        conn.Close();
        }

      // Integer division over the array length, not over the number of bills read. With the
      // default budget and 100 slots, 1000000 / 100 gives 10000 per bill.
      var calcWaitTime = maxWaitUpdate / strBillID.Length; //DO NOT PUT THIS INSIDE LOOP!
      int strBillIDwI = 0;
      // Stops at the first empty ID, which is the first slot the reader did not fill, or at the
      // end of the array.
      while (strBillIDwI < strBillID.Length && strBillID[strBillIDwI] != "")
      {
        // Advances the wait form once per bill, before its amount is fetched.
        WaitFormUpdate(calcWaitTime, "", true);
        // Remaining amount for this bill. The 7 is passed to GetBillAmount as given.
        double dblSum = GetBillAmount(strBillID[strBillIDwI], 7);
        double dblIgnoredialV = 0;
        // Looks up the ignore level for the bill's currency code. If several currencies match, the
        // last one wins. If none matches, the level stays 0, so only a negative sum closes the
        // bill.
        foreach (Currencies curr in currency)
        {
          if (curr.International == strCurrency[strBillIDwI])
          {
            dblIgnoredialV = curr.Ignore;
          }
        }
        // Strict comparison. With an ignore level of 1.0, a sum of 0.5 closes the bill, but a sum
        // of exactly 1.0 does not.
        if (dblSum < dblIgnoredialV)
        {
          boolReturn = true;
          // One timestamp is used for the history entry and for the DateModified written below, so
          // both records agree.
          DateTime now = DateTime.Now;
          DateTime modified = now;
          HistoryAdd(now, "Bill", strBillID[strBillIDwI]);
          var paymentFound = false;
          // Starting point for the search for the latest payment date. Only payment dates after it
          // replace it.
          DateTime dtPaymentDate = now.AddYears(-20);
          try
          {
            SqlCommand cmd1 = new SqlCommand();
            cmd1.Connection = conn;
            cmd1.CommandType = CommandType.Text;
            string sql = "";
            sql = "SELECT PaymentDate FROM Payment WHERE Payment.Active = 'True' AND Payment.Terminated = 'False' AND Payment.BillID = @BillID";
            cmd1.CommandText = string.Format(sql, Name);
            cmd1.Parameters.AddWithValue("@BillID", strBillID[strBillIDwI]);
            conn.Open();
            SqlDataReader dr1 = cmd1.ExecuteReader();
            if (dr1.HasRows == true)
            {
              while (dr1.Read())
              {
                // Keeps the latest PaymentDate across all active, non-terminated payments for the
                // bill. Any row at all sets paymentFound.
                if (Convert.ToDateTime(dr1["PaymentDate"].ToString()) > dtPaymentDate)
                {
                  dtPaymentDate = Convert.ToDateTime(dr1["PaymentDate"].ToString());
                }
                paymentFound = true;
              }
            }
          }
          catch (SqlException ex)
          {
            SqlExceptionError(ex);
            // Returning here skips the remaining bills and the final log entry. The result is
            // still true if an earlier bill was already closed.
            return boolReturn;
          }
          finally
          {
            conn.Close();
          }
          // A bill below the ignore level that has payments is treated as paid off on its last
          // payment date. One with no payments is terminated instead.
          if (paymentFound == true)
          {
            try
            {
              SqlCommand cmd2 = new SqlCommand();
              cmd2.Connection = conn;
              cmd2.CommandType = CommandType.Text;
              string sql = "";
              // PayDate is the latest payment date found above, not the current date.
              sql = "UPDATE Bill SET Paid = 'True',PayDate = '" + ConvertToSqlDate(dtPaymentDate) + "',DateModified = '" + ConvertToSqlDateTime(modified) + "',UserModified = @UserModified WHERE BillID = @BillID";
              cmd2.CommandText = string.Format(sql, Name);
              cmd2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
              cmd2.Parameters.AddWithValue("@BillID", strBillID[strBillIDwI]);
              conn.Open();
              cmd2.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
              SqlExceptionError(ex);
              return boolReturn;
            }
            finally
            {
              conn.Close();
            }
          }
          else
          {
            try
            {
              SqlCommand cmd1 = new SqlCommand();
              cmd1.Connection = conn;
              cmd1.CommandType = CommandType.Text;
              string sql = "";
              // The bill is terminated rather than marked paid, and PayDate is left unchanged.
              sql = "UPDATE Bill SET Terminated = 'True',DateModified = '" + ConvertToSqlDateTime(modified) + "',UserModified = @UserModified WHERE BillID = @BillID";
              cmd1.CommandText = string.Format(sql, Name);
              cmd1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
              cmd1.Parameters.AddWithValue("@BillID", strBillID[strBillIDwI]);
              conn.Open();
              cmd1.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
              SqlExceptionError(ex);
              return boolReturn;
            }
            finally
            {
              conn.Close();
            }
          }
        }
        strBillIDwI = strBillIDwI + 1;
      }
      // A blank-ID run that closed at least one bill is logged once as a multi-update with ID -1.
      // Every other case, including a blank-ID run that closed nothing, is logged as an update
      // with the given ID.
      if (boolReturn == check && specifiedBillID.Trim() == "")
      {
        InsertLogEntry(SqlTransactionType.MultiUpdate, "Bill", "-1");
      }
      else
      {
        InsertLogEntry(SqlTransactionType.Update, "Bill", specifiedBillID);
      }
      return boolReturn;
    }

    /// <summary>
    /// Same check with a wait budget of 1000000 for callers that have no budget of their own.
    /// </summary>
    bool VerifyZeroBills(string specifiedBillID)
    {
      return VerifyZeroBills(specifiedBillID, 1000000);
    }

    /// <summary>
    /// When entireList is true, each list gets an empty key, which reloads every row subject to
    /// intUpdateCurrentListMax. When it is false, the key is the number shown in that tab's text
    /// box, so only matching rows reload. The detail view is refreshed afterwards in either case.
    /// </summary>
    void UpdateCurrentView(bool entireList)
    {
      bool check = true;
      //Recreates status and reload list if all
      if (tabControlMain.SelectedTab == tabPageMainCustomer)
      {
        // On both customer sub-tabs, both customer lists are refreshed with an empty key whichever
        // way entireList is set.
        if (tabControlCustomer.SelectedTab == tabPageCustomer)
        {
          if (entireList == check)
          {
            CustomerListUpdateCurrentList("", listViewCustomerList);
            CustomerAdvancedListUpdateCurrentList("");
          }
          else
          {
            CustomerListUpdateCurrentList("", listViewCustomerList);
            CustomerAdvancedListUpdateCurrentList("");
          }
          UpdateCurrentCustomer();
        }
        else if (tabControlCustomer.SelectedTab == tabPageCustomerList)
        {
          if (entireList == check)
          {
            CustomerListUpdateCurrentList("", listViewCustomerList);
            CustomerAdvancedListUpdateCurrentList("");
          }
          else
          {
            CustomerListUpdateCurrentList("", listViewCustomerList);
            CustomerAdvancedListUpdateCurrentList("");
          }
          UpdateCurrentCustomer();
        }
      }
      // The customer and template checks are separate if statements, but only one tab can be
      // selected at a time, so at most one branch runs.
      if (tabControlMain.SelectedTab == tabPageTemplate)
      {
        if (tabControlTemplate.SelectedTab == tabPageTemplateService)
        {
          if (entireList == check)
          {
            TemplateServiceListUpdateCurrentList("", listViewTemplateService);
          }
          else
          {
            TemplateServiceListUpdateCurrentList(textBoxTemplateServiceNumber.Text, listViewTemplateService);
          }
          UpdateCurrentTemplateService();
        }
        else if (tabControlTemplate.SelectedTab == tabPageTemplateAgreement)
        {
          if (entireList == check)
          {
            TemplateAgreementListUpdateCurrentList("", listViewTemplateAgreement);
          }
          else
          {
            TemplateAgreementListUpdateCurrentList(textBoxTemplateAgreementNumber.Text, listViewTemplateAgreement);
          }
          UpdateCurrentTemplateAgreement();
        }
        else if (tabControlTemplate.SelectedTab == tabPageTemplateFee)
        {
          if (entireList == check)
          {
            TemplateFeeListUpdateCurrentList("", listViewTemplateFee);
          }
          else
          {
            TemplateFeeListUpdateCurrentList(textBoxTemplateFeeNumber.Text, listViewTemplateFee);
          }
          UpdateCurrentTemplateFee();
        }
      }
      // From here on the tabs form one else-if chain, so once a tab matches, none of the later
      // tabs are checked.
      if (tabControlMain.SelectedTab == tabPageOrder)
      {
        if (tabControlOrder.SelectedTab == tabPageOrderService)
        {
          if (entireList == check)
          {
            OrderServiceListUpdateCurrentList("", listViewOrderService);
          }
          else
          {
            OrderServiceListUpdateCurrentList(textBoxOrderServiceOrderNumber.Text, listViewOrderService);
          }
          UpdateCurrentOrderService();
        }
        else if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
        {
          if (entireList == check)
          {
            OrderAgreementListUpdateCurrentList("", listViewOrderAgreement);
          }
          else
          {
            OrderAgreementListUpdateCurrentList(textBoxOrderAgreementOrderNumber.Text, listViewOrderAgreement);
          }
          UpdateCurrentOrderAgreement();
        }
        else if (tabControlOrder.SelectedTab == tabPageOrderFee)
        {
          if (entireList == check)
          {
            OrderFeeListUpdateCurrentList("", listViewOrderFee);
          }
          else
          {
            OrderFeeListUpdateCurrentList(textBoxOrderFeeOrderNumber.Text, listViewOrderFee);
          }
          UpdateCurrentOrderFee();
        }
      }
      else if (tabControlMain.SelectedTab == tabPageMainBill)
      {
        if (tabControlBill.SelectedTab == tabPageBill)
        {
          if (entireList == check)
          {
            BillListUpdateCurrentList("", listViewBill);
          }
          else
          {
            BillListUpdateCurrentList(textBoxBillCustomerBillNumber.Text, listViewBill);
          }
          UpdateCurrentBill();
        }
        else if (tabControlBill.SelectedTab == tabPageBillRemind)
        {
          if (entireList == check)
          {
            BillRemindListUpdateCurrentList("", listViewBillRemind);
          }
          else
          {
            BillRemindListUpdateCurrentList(textBoxBillRemindNumber.Text, listViewBillRemind);
          }
          UpdateCurrentBillRemind();
        }
        else if (tabControlBill.SelectedTab == tabPageCreditBill)
        {
          if (entireList == check)
          {
            CreditBillListUpdateCurrentList("", listViewCreditBill);
          }
          else
          {
            CreditBillListUpdateCurrentList(textBoxCreditBillNumber.Text, listViewCreditBill);
          }
          UpdateCurrentCreditBill();
        }
      }
      else if (tabControlMain.SelectedTab == tabPageDocument)
      {
        if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
        {
          if (entireList == check)
          {
            DocumentListUpdateCurrentList("", listViewDocument);
          }
          else
          {
            DocumentListUpdateCurrentList(textBoxDocumentNumber.Text, listViewDocument);
          }
          UpdateCurrentDocument();
        }
        else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
        {
          if (entireList == check)
          {
            AgreementListUpdateCurrentList("", listViewAgreementDocument);
          }
          else
          {
            AgreementListUpdateCurrentList(textBoxAgreementNumber.Text, listViewAgreementDocument);
          }
          UpdateCurrentAgreement();
        }
        else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
        {
          if (entireList == check)
          {
            CancelConfirmListUpdateCurrentList("", listViewCancelConfirm);
          }
          else
          {
            CancelConfirmListUpdateCurrentList(textBoxCancelConfirmNumber.Text, listViewCancelConfirm);
          }
          UpdateCurrentCancelConfirm();
        }
      }
      else if (tabControlMain.SelectedTab == tabPagePayment)
      {
        if (tabControlPayment.SelectedTab == tabPagePaymentIn)
        {
          if (entireList == check)
          {
            PaymentListUpdateCurrentList("", listViewPayment);
          }
          else
          {
            // The payment list uses the currentPayment field as its key, not a text box.
            PaymentListUpdateCurrentList(currentPayment, listViewPayment);
          }
          UpdateCurrentPayment();
        }
      }
      else if (tabControlMain.SelectedTab == tabPageTicket)
      {
        // The ticket and offer tabs have no sub-tabs, so the list is chosen from the main tab
        // alone.
        if (entireList == check)
        {
          MainTicketListUpdateCurrentList("", listViewMainTicket);
        }
        else
        {
          MainTicketListUpdateCurrentList(textBoxMainTicketNumber.Text, listViewMainTicket);
        }
        UpdateCurrentTicket();
      }
      else if (tabControlMain.SelectedTab == tabPageOffer)
      {
        if (entireList == check)
        {
          OfferListUpdateCurrentList("", listViewOffer);
        }
        else
        {
          OfferListUpdateCurrentList(textBoxOfferNumber.Text, listViewOffer);
        }
        UpdateCurrentOffer();
      }
      else if (tabControlMain.SelectedTab == tabPageStock)
      {
        if (entireList == check)
        {
          StockListUpdateCurrentList("", listViewStockTransaction);
        }
        else
        {
          // The stock list is keyed by the currentStock field.
          StockListUpdateCurrentList(currentStock, listViewStockTransaction);
        }
        UpdateCurrentStockTransaction();
      }
    }

    /// <summary>
    /// Reloads customer document rows in place from DocumentCustomer joined with Customer. A
    /// non-empty strCheck reloads only rows whose first column equals it. An empty one reloads
    /// every row, but only when no limit is set or the list is within it. For example, with a limit
    /// of 500 and 800 rows, an empty key does nothing while the key "12" still runs.
    /// </summary>
    void DocumentListUpdateCurrentList(string strCheck, ListView listView)
    {
      if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
      {
        int i = listView.Items.Count;
        var conn = new SqlConnection();
        conn = ConnectToDatabase(databaseConnection2);
        // The connection is opened and closed again for every matching row, so each query has a
        // connection that is not in use.
        for (int q = 0; q < i; q = q + 1)
        {
          // Rows are matched on the item's own text, which is the document number in column 0.
          if (strCheck == listView.Items[q].Text || strCheck == "")
          {
            try
            {
              SqlCommand cmd0 = new SqlCommand();
              cmd0.Connection = conn;
              cmd0.CommandType = CommandType.Text;
              string sql = "";
              sql = "SELECT Number,Date,Name,CustomerNumber,OrganisationNumber,Title FROM DocumentCustomer,Customer WHERE DocumentCustomer.CustomerID = Customer.CustomerID AND DocumentCustomer.Number = @Number";
              cmd0.CommandText = string.Format(sql, Name);
              cmd0.Parameters.AddWithValue("@Number", listView.Items[q].Text);
              conn.Open();
              SqlDataReader dr0 = cmd0.ExecuteReader();
              // Columns 0 to 5 are overwritten, so each item needs at least six sub-items. If no
              // document has that number, the row keeps its old text.
              if (dr0.HasRows == true)
              {
                dr0.Read();
                listView.Items[q].SubItems[0].Text = dr0["Number"].ToString();
                DateTime dt0 = Convert.ToDateTime(dr0["Date"].ToString());
                // The date is shown as a short date in the current culture.
                listView.Items[q].SubItems[1].Text = dt0.ToShortDateString();
                listView.Items[q].SubItems[2].Text = dr0["CustomerNumber"].ToString();
                listView.Items[q].SubItems[3].Text = dr0["Name"].ToString();
                listView.Items[q].SubItems[4].Text = dr0["OrganisationNumber"].ToString();
                listView.Items[q].SubItems[5].Text = dr0["Title"].ToString();
              }
            }
            catch (SqlException ex)
            {
              SqlExceptionError(ex);
              // A database error stops the loop, so later rows keep their old values.
              return;
            }
            finally
            {
              conn.Close();
            }
          }
        }
      }
    }

    /// <summary>
    /// Works like DocumentListUpdateCurrentList but reads DocumentAgreement. The six columns are
    /// filled in the same order even though the query lists Title before Name.
    /// </summary>
    void AgreementListUpdateCurrentList(string strCheck, ListView listView)
    {
      if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
      {
        int i = listView.Items.Count;
        var conn = new SqlConnection();
        conn = ConnectToDatabase(databaseConnection2);
        for (int q = 0; q < i; q = q + 1)
        {
          if (strCheck == listView.Items[q].Text || strCheck == "")
          {
            try
            {
              SqlCommand cmd0 = new SqlCommand();
              cmd0.Connection = conn;
              cmd0.CommandType = CommandType.Text;
              string sql = "";
              sql = "SELECT Number,Date,Title,Name,CustomerNumber,OrganisationNumber FROM DocumentAgreement,Customer WHERE DocumentAgreement.CustomerID = Customer.CustomerID AND DocumentAgreement.Number = @Number";
              cmd0.CommandText = string.Format(sql, Name);
              cmd0.Parameters.AddWithValue("@Number", listView.Items[q].Text);
              conn.Open();
              SqlDataReader dr0 = cmd0.ExecuteReader();
              if (dr0.HasRows == true)
              {
                dr0.Read();
                listView.Items[q].SubItems[0].Text = dr0["Number"].ToString();
                DateTime dt0 = Convert.ToDateTime(dr0["Date"].ToString());
                listView.Items[q].SubItems[1].Text = dt0.ToShortDateString();
                listView.Items[q].SubItems[2].Text = dr0["CustomerNumber"].ToString();
                listView.Items[q].SubItems[3].Text = dr0["Name"].ToString();
                listView.Items[q].SubItems[4].Text = dr0["OrganisationNumber"].ToString();
                listView.Items[q].SubItems[5].Text = dr0["Title"].ToString();
              }
            }
            catch (SqlException ex)
            {
              SqlExceptionError(ex);
              return;
            }
            finally
            {
              conn.Close();
            }
          }
        }
      }
    }

    /// <summary>
    /// Same in-place refresh for cancellation confirmations, read from DocumentCancel and written
    /// to columns 0 to 5.
    /// </summary>
    void CancelConfirmListUpdateCurrentList(string strCheck, ListView listView)
    {
      if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
      {
        int i = listView.Items.Count;
        var conn = new SqlConnection();
        conn = ConnectToDatabase(databaseConnection2);
        for (int q = 0; q < i; q = q + 1)
        {
          if (strCheck == listView.Items[q].Text || strCheck == "")
          {
            try
            {
              SqlCommand cmd0 = new SqlCommand();
              cmd0.Connection = conn;
              cmd0.CommandType = CommandType.Text;
              string sql = "";
              sql = "SELECT Number,Date,Name,CustomerNumber,OrganisationNumber,Title FROM DocumentCancel,Customer WHERE DocumentCancel.CustomerID = Customer.CustomerID AND DocumentCancel.Number = @Number";
              cmd0.CommandText = string.Format(sql, Name);
              cmd0.Parameters.AddWithValue("@Number", listView.Items[q].Text);
              conn.Open();
              SqlDataReader dr0 = cmd0.ExecuteReader();
              if (dr0.HasRows == true)
              {
                dr0.Read();
                listView.Items[q].SubItems[0].Text = dr0["Number"].ToString();
                DateTime dt0 = Convert.ToDateTime(dr0["Date"].ToString());
                listView.Items[q].SubItems[1].Text = dt0.ToShortDateString();
                listView.Items[q].SubItems[2].Text = dr0["CustomerNumber"].ToString();
                listView.Items[q].SubItems[3].Text = dr0["Name"].ToString();
                listView.Items[q].SubItems[4].Text = dr0["OrganisationNumber"].ToString();
                listView.Items[q].SubItems[5].Text = dr0["Title"].ToString();
              }
            }
            catch (SqlException ex)
            {
              SqlExceptionError(ex);
              return;
            }
            finally
            {
              conn.Close();
            }
          }
        }
      }
    }

    /// <summary>
    /// Ticket rows use eight columns. The follow-up and finalised dates come before the customer
    /// fields, and each date is filled only when its flag is set.
    /// </summary>
    void MainTicketListUpdateCurrentList(string strCheck, ListView listView)
    {
      bool check = true;
      if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
      {
        int i = listView.Items.Count;
        var conn = new SqlConnection();
        conn = ConnectToDatabase(databaseConnection2);
        for (int q = 0; q < i; q = q + 1)
        {
          if (strCheck == listView.Items[q].Text || strCheck == "")
          {
            try
            {
              SqlCommand cmd0 = new SqlCommand();
              cmd0.Connection = conn;
              cmd0.CommandType = CommandType.Text;
              string sql = "";
              sql = "SELECT Ticket.Date,Ticket.Number,Ticket.Title,Ticket.Finalised,Ticket.FinalisedDate,Ticket.FollowUp,Ticket.FollowUpDate,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM Ticket, Customer WHERE Ticket.CustomerID = Customer.CustomerID  AND Ticket.Number = @Number";
              cmd0.CommandText = string.Format(sql, Name);
              cmd0.Parameters.AddWithValue("@Number", listView.Items[q].Text);
              conn.Open();
              SqlDataReader dr0 = cmd0.ExecuteReader();
              if (dr0.HasRows == true)
              {
                dr0.Read();
                string strFinalise = "";
                string strFollowUpDate = "";
                // Converts the flag read as text, such as "True" or "False". When the flag is
                // false, the date column is cleared to an empty string rather than keeping its old
                // value.
                if (Convert.ToBoolean(dr0["Finalised"].ToString()) == check)
                {
                  DateTime dt0 = Convert.ToDateTime(dr0["FinalisedDate"].ToString());
                  strFinalise = dt0.ToShortDateString();
                }
                if (Convert.ToBoolean(dr0["FollowUp"].ToString()) == check)
                {
                  DateTime dt1 = Convert.ToDateTime(dr0["FollowUpDate"].ToString());
                  strFollowUpDate = dt1.ToShortDateString();
                }
                // Needs at least eight sub-items per row. Column 2 is the follow-up date and
                // column 3 the finalised date, the reverse of the order in which they are computed
                // above.
                listView.Items[q].SubItems[0].Text = dr0["Number"].ToString();
                DateTime dt = Convert.ToDateTime(dr0["Date"].ToString());
                listView.Items[q].SubItems[1].Text = dt.ToShortDateString();
                listView.Items[q].SubItems[2].Text = strFollowUpDate;
                listView.Items[q].SubItems[3].Text = strFinalise;
                listView.Items[q].SubItems[4].Text = dr0["CustomerNumber"].ToString();
                listView.Items[q].SubItems[5].Text = dr0["Name"].ToString();
                listView.Items[q].SubItems[6].Text = dr0["OrganisationNumber"].ToString();
                listView.Items[q].SubItems[7].Text = dr0["Title"].ToString();
              }
            }
            catch (SqlException ex)
            {
              SqlExceptionError(ex);
              // A database error ends the refresh, leaving the rows after this one unchanged.
              return;
            }
            finally
            {
              conn.Close();
            }
          }
        }
      }
    }

    //----------------------EVENTS---------------------------
    private void buttonPaymentInfo_Click(object sender, EventArgs e)
    {
      // Shows the shared PaymentInfo instance created with Form1.
      MakeFormVisible(PaymentInfoForm);
    }

    private void PaymentInfoForm_buttonClose_Click(object sender, EventArgs e)
    {
      // Closing is left to the child form's own CloseForm method.
      PaymentInfoForm.CloseForm();
    }

    private void textBoxPaymentInfo_TextChanged(object sender, EventArgs e)
    {
      // Only edits made while the box has focus are handled, so text set by code on an unfocused
      // box does not trigger validation or the change handling.
      bool check = true;
      var textBox = (TextBox)sender;
      if (textBox.Focused == check)
      {
        // The text is validated first, then the payment change handling runs on it.
        ValidateTextBoxChange(textBox);
        PaymentTextBoxChanged();
      }
    }

    private void StockInfo_textBox_TextChanged(object sender, EventArgs e)
    {
      bool check = true;
      // The same focus check, used here by stock info text boxes. After validation,
      // TemplateServiceTextBoxChanged is called.
      var textBox = (TextBox)sender;
      if (textBox.Focused == check)
      {
        ValidateTextBoxChange(textBox);
        TemplateServiceTextBoxChanged();
      }
    }

    private void ToolStripMenuItemDocument_Click(object sender, EventArgs e)
    {
      // currentAction is set before the form is shown, so it already holds the document-add action
      // when the form appears.
      currentAction = Action.DocumentAdd;
      MakeFormVisible(DocumentAddForm);
    }

    private void buttonPaymentAdvancedSearch_Click(object sender, EventArgs e)
    {
      // Records the payment search action before the shared search form is shown.
      currentAction = Action.PaymentSearch;
      MakeFormVisible(PaymentSearchForm);
    }



  }
}
