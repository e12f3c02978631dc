/*
 * Computes totals for credit bills from their agreement, service and fee posts, refreshes the
 * cached currency array and the numbering and reminder settings fields from the database, counts
 * rows, and copies single agreement or service posts onto a new bill. Each method gets a
 * connection from ConnectToDatabase(databaseConnection2) and opens and closes that one
 * SqlConnection around each query in turn. An SqlException is passed to SqlExceptionError, and the
 * method then returns a neutral value instead of throwing. The currency, priceGroup and settings
 * values written here are form fields shared across the partial class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Management;
using Microsoft.Win32;
using System.Security.Principal;
using System.Net.Mail;
#pragma warning disable 618
namespace Ekonomi {
  public partial class LogList : System.Windows.Forms.Form {

    /// <summary>
    /// Sums the credit bill's linked agreement, service and fee posts in three separate queries,
    /// then returns one figure chosen by type: 1 the summed VAT portions, 2 the net total, 3 the
    /// total including VAT, 4 the number of posts read, and 0 for any other type. The bill is
    /// selected by creditBillID when it is non-empty, otherwise by BillNumber, optionally limited
    /// to one currency.
    /// </summary>
    private double GetCreditBillAmount (string creditBillID, string number, short type, string currency) {

      // With neither an ID nor a number there is no bill to filter on, so the method skips the
      // database entirely.
      if (creditBillID.Trim() == "" && number.Trim() == "" ) {
        return 0;
      }
      // These accumulators run across all three post kinds, so the net total, the VAT figures and
      // the count include agreement, service and fee posts together.
      double _return = 0;
      double _returnNumberOfPosts = 0;
      double _returnAmountWithVAT = 0;
      double _returnAmountWithoutVAT = 0;
      double amount = 0;
      double outputPriceByLength = 0;
      short tempShort = 0;
      string searchString = "";

    
      SqlConnection myConnection=new SqlConnection();
      myConnection=ConnectToDatabase(databaseConnection2);
     
      // The currency argument is reused to hold an SQL fragment, so its original value is kept
      // here for the @Currency parameter. The fragment is appended only on the BillNumber path; a
      // lookup by creditBillID ignores currency.
      string currencyValue = currency;
      if (currency != "") {
        currency = " AND CreditBill.Currency = @Currency";
      }
      
      //Ordrebel?p
      try {
        // A failure in any of the three blocks returns 0 at once, discarding sums already
        // gathered, whichever type was asked for.
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        //Leser antall poster
        searchString = "";
        searchString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
        // An ID lookup joins straight through CreditAgreementPost. A number lookup also joins
        // CreditBill, so that only an active credit bill with that BillNumber counts.
        if (creditBillID != "") {
          searchString += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
          myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
        } else {
          searchString += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
          myCommand.Parameters.AddWithValue("@Number", number);
          if (currency != "") {
            myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
          }
        }
        // The query has no {0} placeholder, so string.Format returns it unchanged.
        myCommand.CommandText=string.Format(searchString, this.Name);
        // The connection is closed in each finally block before the next block calls Open again on
        // the same object, since Open on an already open SqlConnection throws.
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          while (myReader.Read()) {
            tempShort = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
            // Agreement lines are priced by CalculateAgreementPrice from price, amount, discount,
            // BillIntervall and BillIntervallDays. Its result is taken as the line's net amount;
            // Length is selected but not passed.
            outputPriceByLength = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()),Convert.ToDouble(myReader["Amount"].ToString()),Convert.ToDouble(myReader["Discount"].ToString()),Convert.ToDouble(myReader["BillIntervall"].ToString()),Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
            _return += outputPriceByLength;
            // Adds the gross line. With VatPercent 25 and a net of 100 this adds (125/100)*100 =
            // 125.
            _returnAmountWithVAT = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * outputPriceByLength + _returnAmountWithVAT;
            // Despite the accumulator's name, this adds only the VAT part of the line: with
            // VatPercent 25 and a net of 100 it adds 25*100/100 = 25. Type 1 returns this sum.
            _returnAmountWithoutVAT = Convert.ToDouble(myReader["VatPercent"].ToString()) * outputPriceByLength / 100 + _returnAmountWithoutVAT;
            _returnNumberOfPosts++;
          }
        }
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return 0;
      }
      finally {
        myConnection.Close();
      }
      
      //Serviceregnskap
      try {
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        //Leser antall poster
        searchString = "";
        searchString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
         if (creditBillID != "") {
          searchString += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
          myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
        } else {
          searchString += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
          myCommand.Parameters.AddWithValue("@Number", number);
          if (currency != "") {
            myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
          }
        }
        myCommand.CommandText=string.Format(searchString, this.Name);
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          while (myReader.Read()) {
            // Service lines are priced by hand. Price 50 times Amount 2 gives 100, and Discount 10
            // leaves (100-10)/100*100 = 90 as the net amount.
            outputPriceByLength = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
            amount = (100 -  Convert.ToDouble(myReader["Discount"].ToString())) / 100 * outputPriceByLength;
            _return += amount;
            _returnAmountWithVAT = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * amount + _returnAmountWithVAT;
            _returnAmountWithoutVAT = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100 + _returnAmountWithoutVAT;
            _returnNumberOfPosts++;
          }
        }
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return 0;
      }
      finally {
        myConnection.Close();
      }
      
      //Gebyrbel?p
      try {
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        //Leser antall poster
        searchString = "";
        searchString = "SELECT FeePost.Price,FeePost.VatPercent";
        if (creditBillID != "") {
          searchString += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
          myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
        } else {
          searchString += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
          myCommand.Parameters.AddWithValue("@Number", number);
          if (currency != "") {
            myCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
          }
        }
        myCommand.CommandText=string.Format(searchString, this.Name);
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          while (myReader.Read()) {
            // A fee post has only a price, with no amount or discount, so its Price is taken
            // directly as the net amount.
            amount = Convert.ToDouble(myReader["Price"].ToString());
            _return += amount;
            _returnAmountWithVAT = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * amount + _returnAmountWithVAT;
            _returnAmountWithoutVAT = Convert.ToDouble(myReader["VatPercent"].ToString()) * amount / 100 + _returnAmountWithoutVAT;
            _returnNumberOfPosts++;
          }
        }
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return 0;
      }
      finally {
        myConnection.Close();
      }
      
      // The type is checked only after all three queries have run, so even a count request (type
      // 4) reads every post.
      if (type == 1) {
        return _returnAmountWithoutVAT;
      }

      if (type == 2) {
        return _return;
      }

      if (type == 3) {
        return _returnAmountWithVAT;
      }

      if (type == 4) {
        return _returnNumberOfPosts;
      }

      return 0;
    }

    /// <summary>
    /// Convenience overload with an empty currency, so no currency filter is applied.
    /// </summary>
    private double GetCreditBillAmount (string creditBillID, string number, short type) {
      return GetCreditBillAmount(creditBillID, number, type, "");
    }

    /// <summary>
    /// Reloads the currency array from the active rows of the Currency table. When the array
    /// already holds entries, it first checks whether any Currency row was modified in the past
    /// eight hours and keeps the cached array if none was.
    /// </summary>
    private void UpdateCurrenciesFromDatabase() {
      SqlConnection myConnection=new SqlConnection();
      myConnection=ConnectToDatabase(databaseConnection2);
      
      // A null or empty array skips the freshness check and always reloads. This means that when
      // the table has no active rows, the empty array it produces is reloaded on every call.
      if (currency != null && currency.Length > 0) {
        try {
          SqlCommand myCommand = new SqlCommand();
          myCommand.Connection=myConnection;
          myCommand.CommandType=CommandType.Text;
          string searchString = "";
          // The cutoff is now minus eight hours: at 14:00 only rows modified after 06:00 count as
          // fresh changes.
          DateTime pastDateTime = DateTime.Now.AddHours(-8);
          searchString = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(pastDateTime) + "' ";
          myCommand.CommandText=string.Format(searchString, this.Name);
          myConnection.Open();
          SqlDataReader myReader=myCommand.ExecuteReader();
          // No recent change means the cached array is still current, so the method returns before
          // counting or reading.
          if (myReader.HasRows) { myReader.Read(); } else { myConnection.Close(); return; }
        }
        catch(SqlException myException) {
          SqlExceptionError(myException);
          return;
        }
        finally {
          myConnection.Close();
        }
      }
      
      // The count sizes the array before the rows are read. An error here returns with the
      // previous array untouched.
      int rowsInTable = 0;
      try {
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        //Leser antall poster
        string searchString = "";
        searchString = "";
        searchString = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
        myCommand.CommandText=string.Format(searchString, this.Name);
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          myReader.Read();
          rowsInTable = Convert.ToInt32(myReader["COUNT"].ToString());
        } else {
          rowsInTable = 0;
        }
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return;
      }
      finally {
        myConnection.Close();
      }
      
      try {
        currency = null;
      } catch(System.Exception myException) {
      }
      // The old array is replaced before the read query runs, so an error in that query leaves a
      // new array of blank Currencies objects.
      currency = new Currencies[rowsInTable];
      // Every slot is filled with a Currencies object up front, so slots the read loop never
      // reaches still hold a non-null, default entry.
      for (int counter=0; counter<currency.Length; counter++) {
        currency[counter] = new Currencies();
      }
      if (currency.Length != 0) {
        try {
          SqlCommand myCommand = new SqlCommand();
          myCommand.Connection=myConnection;
          myCommand.CommandType=CommandType.Text;
          //Database leseloop
          string searchString = "";
          searchString = "";
          searchString = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
          myCommand.CommandText=string.Format(searchString, this.Name);
          myConnection.Open();
          SqlDataReader myReader=myCommand.ExecuteReader();
          int counter = 0;
          if (myReader.HasRows) {
            // The counter bound guards against more active rows appearing between the count and
            // this read; any such extra rows are ignored rather than overrunning the array.
            while (myReader.Read() && counter < currency.Length) {
              currency[counter].International = myReader["International"].ToString();
              currency[counter].Name = myReader["Name"].ToString();
              currency[counter].Abbreviation = myReader["Abbreviation"].ToString();
              currency[counter].Suffix = Convert.ToBoolean(myReader["Suffix"].ToString());
              currency[counter].Decimals = Convert.ToInt16(myReader["Decimals"].ToString());
              currency[counter].Round = Convert.ToDouble(myReader["Round"].ToString());
              currency[counter].Divider = Convert.ToBoolean(myReader["Divider"].ToString());
              currency[counter].StringDivider = myReader["StringDivider"].ToString();
              currency[counter].UseInternational = Convert.ToBoolean(myReader["UseInternational"].ToString());
              currency[counter].UseAbbreviation = Convert.ToBoolean(myReader["UseAbbreviation"].ToString());
              currency[counter].Ignore = Convert.ToDouble(myReader["Ignore"].ToString());
              currency[counter].Redebit = Convert.ToDouble(myReader["Redebit"].ToString());
              currency[counter].RoundUp = Convert.ToBoolean(myReader["RoundUp"].ToString());
              currency[counter].RoundDown = Convert.ToBoolean(myReader["RoundDown"].ToString());
              // The DefaultCurrency column is stored in the Default property.
              currency[counter].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());
              counter += 1;
            }
          }
        }
        catch(SqlException myException) {
          SqlExceptionError(myException);
          return;
        }
        finally {
          myConnection.Close();
        }
      }
      return;
    }

    /// <summary>
    /// Loads numbering, price group, reminder and file settings from the first active Settings row
    /// into form fields. When there is no such row, it falls back to fixed defaults: start 1 and
    /// step 1 for every number series.
    /// </summary>
    private void LoadDatabaseSettings() {
      SqlConnection myConnection=new SqlConnection();
      myConnection=ConnectToDatabase(databaseConnection2);
      try {
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        //Database leseloop
        string searchString = "";
        searchString = "";
        searchString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
        myCommand.CommandText=string.Format(searchString, this.Name);
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          myReader.Read();
          // Minimum numbers are read as long and increments as int. Each value goes through
          // ToString and Convert, so a NULL column reaches Convert as an empty string.
          minimumCustomerNumber=Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
          increamentCustomerNumber=Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
          generateCustomerNumber=Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());
          minimumTicketNumber=Convert.ToInt64(myReader["TicketNumberMin"].ToString());
          increamentTicketNumber=Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());
          if (priceGroup != null) {
            try {
              priceGroup = null;
            } catch(System.Exception myException) {
            }
          }
          // The price group array is always rebuilt with exactly five entries, each given a fresh
          // PriceGroup before any name is assigned.
          priceGroup=new PriceGroup[5];
          for (int counter=0; counter<priceGroup.Length; counter++) {
            priceGroup[counter] = new PriceGroup();
          }
          priceGroup[0].Name=myReader["PriceGroupName1"].ToString();
          priceGroup[1].Name=myReader["PriceGroupName2"].ToString();
          priceGroup[2].Name=myReader["PriceGroupName3"].ToString();
          priceGroup[3].Name=myReader["PriceGroupName4"].ToString();
          priceGroup[4].Name=myReader["PriceGroupName5"].ToString();
          // Only the first price group is required to have a name; when it is blank it is named
          // "1", which matches the no-row default below.
          if (priceGroup[0].Name.Trim() == "") { priceGroup[0].Name = "1"; }
          minimumOrderNumber=Convert.ToInt64(myReader["OrderNumberMin"].ToString());
          increamentOrderNumber=Convert.ToInt32(myReader["OrderNumberIncrement"].ToString());
          separateOrderNumber=Convert.ToBoolean(myReader["OrderNumberUseSeparate"].ToString());
          minimumAgreementNumber=Convert.ToInt64(myReader["OrderAgreementNumberMin"].ToString());
          increamentAgreementNumber=Convert.ToInt32(myReader["OrderAgreementNumberIncrement"].ToString());
          minimumFeeNumber=Convert.ToInt64(myReader["OrderFeeNumberMin"].ToString());
          increamentFeeNumber=Convert.ToInt32(myReader["OrderFeeNumberIncrement"].ToString());
          minimumBillNumber=Convert.ToInt64(myReader["BillNumberMin"].ToString());
          increamentBillNumber=Convert.ToInt32(myReader["BillNumberIncrement"].ToString());
          minimumCreditBillNumber=Convert.ToInt64(myReader["CreditBillNumberMin"].ToString());
          increamentCreditBillNumber=Convert.ToInt32(myReader["CreditBillNumberIncrement"].ToString());
          // The reminder maximum and fee are read as Int32 and narrowed to short by a cast.
          maxBillRemind=(short)Convert.ToInt32(myReader["BillRemindMax"].ToString());
          feeBillRemind=(short)Convert.ToInt32(myReader["BillRemindFee"].ToString());
          maxOneBillRemind=Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());
          boolRebillRees=Convert.ToBoolean(myReader["BillRemindRebill"].ToString());
          boolUpdateFeeDescription=Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());
          if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
          strUpdateFeeDescription=myReader["BillRemindUpdateDescription"].ToString();
          // The note and customer file options and folders are set only when a row exists. The
          // no-row branch leaves whatever values these fields already held.
          noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
          noteFileFolder = myReader["NoteFileFolder"].ToString();
          customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
          customerFileFolder = myReader["CustomerFileFolder"].ToString();
        } else {
          minimumCustomerNumber=1;
          increamentCustomerNumber=1;
          generateCustomerNumber=false;
          minimumTicketNumber=1;
          increamentTicketNumber=1;
          if (priceGroup != null) {
            try {
              priceGroup = null;
            } catch(System.Exception myException) {
            }
          }
          priceGroup=new PriceGroup[5];
          for (int counter=0; counter<priceGroup.Length; counter++) {
            priceGroup[counter] = new PriceGroup();
          }
          priceGroup[0].Name="1";
          priceGroup[1].Name="";
          priceGroup[2].Name="";
          priceGroup[3].Name="";
          priceGroup[4].Name="";
          minimumOrderNumber=1;
          increamentOrderNumber=1;
          separateOrderNumber=true;
          minimumAgreementNumber=1;
          increamentAgreementNumber=1;
          minimumFeeNumber=1;
          increamentFeeNumber=1;
          minimumBillNumber=1;
          increamentBillNumber=1;
          minimumCreditBillNumber=1;
          increamentCreditBillNumber=1;
          maxBillRemind=1;
          feeBillRemind=1;
          maxOneBillRemind=false;
          boolRebillRees=false;
          boolUpdateFeeDescription=false;
          if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
          strUpdateFeeDescription="";
        }
      }
      catch(SqlException myException) {
        // A failure partway through the read leaves the fields assigned so far with their new
        // values and the rest unchanged.
        SqlExceptionError(myException);
      }
      finally {
        myConnection.Close();
      }
      return;
    }

    /// <summary>
    /// Returns the count of rows in the given table that match the given conditions, or -1 when the
    /// query fails or returns no row. The key column is assumed to be the table name plus "ID".
    /// </summary>
    private long CountRowsInTable (string table, string conditions) {
      long _returnValue = -1;
      SqlConnection myConnection=new SqlConnection();
      myConnection=ConnectToDatabase(databaseConnection2);
      try {
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        //Leser antall poster
        string searchString = "";
        searchString = "";
        // The table and the conditions are placed into the SQL verbatim, so conditions must be a
        // non-empty SQL predicate. For table "Bill" and conditions "Active = 'True'", the query is
        // SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
        searchString = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
        myCommand.CommandText=string.Format(searchString, this.Name);
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          myReader.Read();
          // The count is converted to Int32 and then widened to the long return value.
          _returnValue = Convert.ToInt32(myReader["COUNT"].ToString());
        }
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return -1;
      }
      finally {
        myConnection.Close();
      }
      return _returnValue;
    }

    /// <summary>
    /// Copies one active AgreementPost, chosen by the caller's filter, into a new AgreementPost row
    /// attached to newBillID. The copy gets a fresh post number, the current time and the logged-in
    /// user. If no row matches, nothing is written.
    /// </summary>
    private void CopyAgreementPostToBill (string searchString, string newBillID) {
      SqlConnection myConnection=new SqlConnection();
      myConnection=ConnectToDatabase(databaseConnection2);
      string orderAgreementID = "";
      string templateAgreementID = "";
      string amount = "";
      string price = "";
      string discount = "";
      string vatText = "";
      string vatPercent = "";
      string tempLength = "";
      string tempBillIntervall = "";
      string tempBillIntervallDays = "";
      string tempDescription = "";
      string tempStartDate = "";
      string tempBillDate = "";
      // The new post number is drawn before the source row is read, so GetNewPostNumber is called
      // even when no row matches and nothing is inserted.
      string agreementPostNumber = GetNewPostNumber();
      //Leser fra eksisterende avtalepost
      try {
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        string tempString = "";
        // The caller's searchString is appended right after Active = 'True', so it must begin with
        // its own connector, for example " AND AgreementPost.AgreementPostID = 5". Only the first
        // returned row is copied.
        tempString = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
        myCommand.CommandText=string.Format(tempString, this.Name);
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          myReader.Read();
          orderAgreementID = myReader["OrderAgreementID"].ToString();
          templateAgreementID = myReader["TemplateAgreementID"].ToString();
          amount = myReader["Amount"].ToString();
          price = myReader["Price"].ToString();
          discount = myReader["Discount"].ToString();
          vatText = myReader["VatText"].ToString();
          vatPercent = myReader["VatPercent"].ToString();
          tempLength = myReader["Length"].ToString();
          tempBillIntervall = myReader["BillIntervall"].ToString();
          tempBillIntervallDays = myReader["BillIntervallDays"].ToString();
          tempDescription = myReader["Description"].ToString();
          tempStartDate = myReader["StartDate"].ToString();
          tempBillDate = myReader["BillDate"].ToString();
        } else {
          // Returning inside the try still runs the finally block, which closes the connection.
          return;
        }
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return;
      }
      finally {
        myConnection.Close();
      }
      // One timestamp is taken so that DateCreated and DateModified on the copy are identical.
      DateTime rightNow = DateTime.Now;
      //Lagrer avtalepost p? bel?pet
      try {
        SqlCommand myCommand = new SqlCommand();
        //Setter opp commando for SQL og sender den til databasen
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        string myExpression = "";
        //Bygger satsen som skal sendes til databasen
        myExpression="INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
        // The new row keeps the source's order and template links but is moved to newBillID and
        // gets the new number. All other values are copied as the text the reader produced.
        myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
        myCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
        myCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
        myCommand.Parameters.AddWithValue("@Number", agreementPostNumber ?? "");
        // Numbers were read through ToString, which can render a decimal comma in the current
        // culture; replacing it with a dot sends, for example, "12,50" as "12.50".
        myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@VatText", vatText);
        myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@Length", tempLength.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@BillIntervall", tempBillIntervall.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@BillIntervallDays", tempBillIntervallDays.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@Description", tempDescription);
        // Dates are passed on as the text that ToString gave for the source columns; only the new
        // timestamps go through ConvertToSqlDateTime.
        myCommand.Parameters.AddWithValue("@StartDate", tempStartDate);
        myCommand.Parameters.AddWithValue("@BillDate", tempBillDate);
        myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(rightNow) ?? "");
        myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(rightNow) ?? "");
        myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
        myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
        //Setter metoden til ? skrive satsen som string
        myCommand.CommandText=string.Format(myExpression, this.Name);
        myConnection.Open();
        // The INSERT runs through ExecuteReader. The reader is never read, and closing the
        // connection in the finally block ends it.
        SqlDataReader myReader=myCommand.ExecuteReader();
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return;
      }
      finally {
        myConnection.Close();
      }
      return;
    }

    /// <summary>
    /// Copies one active ServicePost, chosen by the caller's filter, into a new ServicePost row on
    /// newBillID. It follows the same read-then-insert steps as the agreement copy, but it has no
    /// length, interval or start date columns.
    /// </summary>
    private void CopyServicePostToBill (string searchString, string newBillID) {
      SqlConnection myConnection=new SqlConnection();
      myConnection=ConnectToDatabase(databaseConnection2);
      string orderServiceID = "";
      string templateServiceID = "";
      string amount = "";
      string price = "";
      string discount = "";
      string description = "";
      string vatText = "";
      string vatPercent = "";
      string tempBillDate = "";
      // As with agreement posts, the new number is drawn before the read, whether or not a source
      // row exists.
      string servicePostNumber = GetNewPostNumber();
      //Leser fra eksisterende servicepost
      try {
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        string tempString = "";
        // searchString must start with " AND ..." because it is joined directly after the Active
        // test. Only the first matching row is used.
        tempString = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
        myCommand.CommandText=string.Format(tempString, this.Name);
        myConnection.Open();
        SqlDataReader myReader=myCommand.ExecuteReader();
        if (myReader.HasRows) {
          myReader.Read();
          orderServiceID = myReader["OrderServiceID"].ToString();
          templateServiceID = myReader["TemplateServiceID"].ToString();
          amount = myReader["Amount"].ToString();
          price = myReader["Price"].ToString();
          discount = myReader["Discount"].ToString();
          vatText = myReader["VatText"].ToString();
          vatPercent = myReader["VatPercent"].ToString();
          description = myReader["Description"].ToString();
          tempBillDate = myReader["BillDate"].ToString();
        } else {
          return;
        }
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return;
      }
      finally {
        myConnection.Close();
      }
      // A single timestamp serves both DateCreated and DateModified.
      DateTime rightNow = DateTime.Now;
      //Lagrer servicepost p? bel?pet
      try {
        SqlCommand myCommand = new SqlCommand();
        //Setter opp commando for SQL og sender den til databasen
        myCommand.Connection=myConnection;
        myCommand.CommandType=CommandType.Text;
        string myExpression = "";
        //Bygger satsen som skal sendes til databasen
        myExpression="INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
        myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
        myCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
        myCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
        myCommand.Parameters.AddWithValue("@Number", servicePostNumber ?? "");
        // Decimal commas in the culture-formatted numbers are turned into dots before being sent,
        // so "0,25" becomes "0.25".
        myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@VatText", vatText);
        myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
        myCommand.Parameters.AddWithValue("@Description", description);
        // BillDate is copied as the source row's text, unchanged.
        myCommand.Parameters.AddWithValue("@BillDate", tempBillDate);
        myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(rightNow) ?? "");
        myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(rightNow) ?? "");
        myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
        myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
        //Setter metoden til ? skrive satsen som string
        myCommand.CommandText=string.Format(myExpression, this.Name);
        myConnection.Open();
        // The insert runs as a reader that is never read, and the connection is closed in the
        // finally block.
        SqlDataReader myReader=myCommand.ExecuteReader();
      }
      catch(SqlException myException) {
        SqlExceptionError(myException);
        return;
      }
      finally {
        myConnection.Close();
      }
      return;
    }
  }
}
#pragma warning restore 618
