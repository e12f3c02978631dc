/*
 * Creates credit bills and links service, agreement and fee posts to them in a SQL Server
 * database, and raises an administrator's in-memory rights to full. CreateCreditBill reuses an
 * open credit bill for the same customer and currency when one exists. Only when none exists does
 * it derive the next bill number from GetLatestValue, copy the customer's billing address and
 * insert a new row, returning that row's identity as a string. The three Create…Post methods
 * follow the same find-or-insert pattern against their link tables and log each insert as an
 * update of the credit bill. The methods that query the database open and close one connection
 * from ConnectToDatabase around each query, report SQL errors through SqlExceptionError and return
 * an empty string after one.
 */
using System;
using System.Web;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;

using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;

using System.DirectoryServices;
using System.Management;
using System.Management.Instrumentation;

using Microsoft.Win32;

using System.Xml.Serialization;
using System.Xml.XPath;

using System.Drawing.Printing;

using ZXing;
using ZXing.Datamatrix;
using BarcodeLib;

using System.Diagnostics.Eventing.Reader;
using Ekonomi;

namespace Ekonomi
{
   public partial class VerificationYear : System.Windows.Forms.Form
   {
      /// <summary>
      /// Gives an administrator Full access on every record area and switches on every feature
      /// flag; a user whose Admin is not true is left exactly as loaded. Only the in-memory
      /// loggedInUser changes and nothing is written to the database. The method reads
      /// loggedInUser, so that must be set before this runs.
      /// </summary>
      private void EnsureFullRightsForAdmin()
      {
         bool @true = true;
         Users2 users = this.loggedInUser;
         bool flag = users.Admin == @true;
         if (flag)
         {
            users.CustomerRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.CustomerSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.CustomerSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.CustomerDelete = Ekonomi.VerificationYear.UserAccess.Full;
            // Every MaxSearchResults limit set on this path gets the same value, 32766.
            this.loggedInUser.CustomerMaxSearchResults = 32766;
            this.loggedInUser.TemplateRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.TemplateSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.TemplateSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.TemplateDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OrderRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OrderSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OrderSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OrderDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OrderMaxSearchResults = 32766;
            this.loggedInUser.BillRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.BillSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.BillSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.BillDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.BillMaxSearchResults = 32766;
            this.loggedInUser.PaymentRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.PaymentSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.PaymentSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.PaymentDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.PaymentMaxSearchResults = 32766;
            this.loggedInUser.VerificationRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.VerificationSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.VerificationSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.VerificationDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.CompanyRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.CompanySaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.CompanySaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.CompanyDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.TicketRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.TicketSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.TicketSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.TicketDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.DocumentRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.DocumentSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.DocumentSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.DocumentDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.DocumentMaxSearchResults = 32766;
            this.loggedInUser.OfferRead = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OfferSaveNew = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OfferSaveChanges = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OfferDelete = Ekonomi.VerificationYear.UserAccess.Full;
            this.loggedInUser.OfferMaxSearchResults = 32766;
            // The feature switches below are plain booleans rather than UserAccess levels, so they
            // are set to true.
            this.loggedInUser.Print = @true;
            this.loggedInUser.Settings = @true;
            this.loggedInUser.Backup = @true;
            this.loggedInUser.PrintTemplate = @true;
            this.loggedInUser.MassUpdate = @true;
            this.loggedInUser.Export = @true;
            this.loggedInUser.Email = @true;
         }
      }

      /// <summary>
      /// Returns the ID of a credit bill for this customer and currency. Open means Active and not
      /// Billed, Accounted or Terminated; if such a bill exists, its ID is returned as is and
      /// billDate and finaliseCreditBill are not used. Otherwise a new row is inserted, with Billed
      /// taken from finaliseCreditBill. An empty string follows a reported SQL error, or an insert
      /// that returned no identity row.
      /// </summary>
      private string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
      {
         // Stays empty unless the lookup finds an open bill; that emptiness decides below whether
         // a new bill is created.
         string result = "";
         SqlConnection sqlConnection = new SqlConnection();
         new SqlConnection();
         // One connection object serves all three queries. Each query opens it just before
         // executing and closes it in finally, since a closed SqlConnection can be opened again.
         sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
         string commandText = "";
         try
         {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = System.Data.CommandType.Text;
            commandText = "";
            // If several open bills match, only the first row the server returns is read, because
            // there is no ORDER BY.
            commandText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
            // The text has no {0} placeholder, so string.Format returns it unchanged.
            sqlCommand.CommandText = string.Format(commandText, this.Name);
            // Null arguments are sent as empty strings, so a null customer or currency is sent as
            // an empty value and matches no row.
            sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
            sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
            sqlConnection.Open();
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            bool flag = sqlDataReader.HasRows;
            if (flag)
            {
               sqlDataReader.Read();
               result = sqlDataReader["CreditBillID"].ToString();
            }
         }
         catch (SqlException exception)
         {
            // SqlExceptionError reports the failure, and the method returns before any bill is
            // created.
            this.SqlExceptionError(exception);
            return "";
         }
         finally
         {
            // Closing the connection also ends the open data reader, and that must happen before
            // the same connection is opened again below.
            sqlConnection.Close();
         }
         bool flag2 = string.IsNullOrEmpty(result);
         if (flag2)
         {
            DateTime now = DateTime.Now;
            // The next number is the largest BillNumber across all CreditBill rows, inactive ones
            // included, plus increamentCreditBillNumber. GetLatestValue returns "0" for an empty
            // table, so the first bill gets 0 plus the increment. A non-numeric or out-of-range
            // BillNumber makes Convert.ToInt32 throw here, outside any try block; after a failed
            // query ("") the method returns "".
            string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
            if (string.IsNullOrEmpty(latestBillNumber))
            {
                return "";
            }
            // Worked example: a latest BillNumber of "1005" and an increment of 1 give "1006".
            // That text is then parsed back into a long so it can be compared with
            // minimumCreditBillNumber.
            string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
            long num = (long)Convert.ToInt32(billNumber);
            long minimumNumber = this.minimumCreditBillNumber;
            bool flag3 = num < minimumNumber;
            // Raises the number to the configured floor. With minimumCreditBillNumber at 2000, the
            // "1006" above becomes "2000", while "2500" would stay as it is.
            if (flag3)
            {
               long number = minimumNumber;
               billNumber = number.ToString();
            }
            // The billing fields start empty, so a customer ID with no Customer row still yields a
            // bill with a blank name and address.
            string text = "";
            string billName = text;
            string billAddress1 = text;
            string billAddress2 = text;
            string billZipCode = text;
            string billCity = text;
            string billCountry = text;
            try
            {
               SqlCommand customerCommand = new SqlCommand();
               customerCommand.Connection = sqlConnection;
               customerCommand.CommandType = System.Data.CommandType.Text;
               string customerQuery = "";
               // The address is copied into the credit bill's own columns when the bill is
               // created.
               customerQuery = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
               customerCommand.CommandText = string.Format(customerQuery, this.Name);
               customerCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
               // Reopens the connection that the lookup's finally block closed.
               sqlConnection.Open();
               SqlDataReader customerReader = customerCommand.ExecuteReader();
               if (customerReader.HasRows)
               {
                  customerReader.Read();
                  billName = customerReader["BillName"].ToString();
                  billAddress1 = customerReader["BillAddress1"].ToString();
                  billAddress2 = customerReader["BillAddress2"].ToString();
                  billZipCode = customerReader["BillZipCode"].ToString();
                  billCity = customerReader["BillCity"].ToString();
                  billCountry = customerReader["BillCountry"].ToString();
               }
            }
            catch (SqlException exception)
            {
               this.SqlExceptionError(exception);
               // A failure here returns before anything is inserted.
               return "";
            }
            finally
            {
               sqlConnection.Close();
            }
            try
            {
               SqlCommand insertCommand = new SqlCommand();
               insertCommand.Connection = sqlConnection;
               insertCommand.CommandType = System.Data.CommandType.Text;
               string insertQuery = "";
               // Active is fixed to 'True', and Accounted, SuspectedLoss, ActualLoss and
               // Terminated to 'False', with an empty Comment. The batch ends by selecting
               // @@identity, so the new CreditBillID comes back through the same reader.
               insertQuery = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                  + "True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
               insertCommand.CommandText = string.Format(insertQuery, this.Name);
               insertCommand.Parameters.AddWithValue("@BillNumber", billNumber ?? "");
               insertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
               insertCommand.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate));
               // bool.ToString gives "True" or "False", the same text form the lookup query
               // compares Billed against.
               insertCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
               insertCommand.Parameters.AddWithValue("@Currency", currency ?? "");
               insertCommand.Parameters.AddWithValue("@BillName", billName ?? "");
               insertCommand.Parameters.AddWithValue("@BillAddress1", billAddress1 ?? "");
               insertCommand.Parameters.AddWithValue("@BillAddress2", billAddress2 ?? "");
               insertCommand.Parameters.AddWithValue("@BillZipCode", billZipCode ?? "");
               insertCommand.Parameters.AddWithValue("@BillCity", billCity ?? "");
               insertCommand.Parameters.AddWithValue("@BillCountry", billCountry ?? "");
               // Both timestamps come from the single now captured above, so DateCreated and
               // DateModified are equal on a new row.
               insertCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
               insertCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
               sqlConnection.Open();
               SqlDataReader insertReader = insertCommand.ExecuteReader();
               if (insertReader.HasRows)
               {
                  insertReader.Read();
                  // The identity value is read as text and becomes the returned ID; if no row
                  // comes back, result stays empty.
                  result = insertReader["IdentityNo1"].ToString();
               }
            }
            catch (SqlException exception)
            {
               this.SqlExceptionError(exception);
               return "";
            }
            finally
            {
               sqlConnection.Close();
            }

            // The log entry is written only on the insert path, after the connection is closed;
            // reusing an open bill writes no log entry.
            this.InsertLogEntry(Ekonomi.VerificationYear.SqlTransactionType.Insert, "CreditBill", result);
         }
         return result;
      }

      /// <summary>
      /// Overload that never finalises, so a newly inserted bill gets Billed 'False'.
      /// </summary>
      private string CreateCreditBill(string customerID, string currency, DateTime billDate)
      {
         return this.CreateCreditBill(customerID, currency, billDate, false);
      }

      /// <summary>
      /// Uses the current local time as the bill date and, like the overload above, never
      /// finalises.
      /// </summary>
      private string CreateCreditBill(string customerID, string currency)
      {
         DateTime now = DateTime.Now;
         return this.CreateCreditBill(customerID, currency, now, false);
      }

      /// <summary>
      /// Links a service post to a credit bill unless it is already linked. The lookup accepts an
      /// active link on any active, non-terminated credit bill, not only creditBillID. A service
      /// post already on another open bill is therefore not linked again, and that existing link's
      /// ID is returned instead. An empty string follows a reported SQL error or an insert that
      /// returned no row.
      /// </summary>
      private string CreateCreditServicePost(string creditBillID, string servicePostID)
      {
         // Holds an existing link ID if one is found; while it stays empty, a new link is inserted
         // below.
         string text = "";
         SqlConnection sqlConnection = new SqlConnection();
         new SqlConnection();
         sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
         string commandText;
         try
         {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = System.Data.CommandType.Text;
            commandText = "";
            // The comma join with the CreditBillID equality acts as an inner join. Links whose
            // credit bill is inactive or terminated are ignored, so such a post can be linked
            // anew.
            commandText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
            sqlCommand.CommandText = string.Format(commandText, this.Name);
            sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
            sqlConnection.Open();
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            bool flag = sqlDataReader.HasRows;
            if (flag)
            {
               sqlDataReader.Read();
               text = sqlDataReader["CreditServicePostID"].ToString();
            }
         }
         catch (SqlException exception)
         {
            this.SqlExceptionError(exception);
            return "";
         }
         finally
         {
            sqlConnection.Close();
         }
         bool flag2 = string.IsNullOrEmpty(text);
         if (flag2)
         {
            // One timestamp is used for both DateCreated and DateModified.
            DateTime now = DateTime.Now;
            try
            {
               SqlCommand insertCommand = new SqlCommand();
               insertCommand.Connection = sqlConnection;
               insertCommand.CommandType = System.Data.CommandType.Text;
               string insertQuery = "";
               // The batch ends with a SELECT of @@identity aliased IdentityNo2, which the reader
               // below looks up by that name, so the alias and the lookup must change together.
               insertQuery = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                  + "True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
               insertCommand.CommandText = string.Format(insertQuery, this.Name);
               insertCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
               insertCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
               insertCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
               insertCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
               sqlConnection.Open();
               SqlDataReader insertReader = insertCommand.ExecuteReader();
               if (insertReader.HasRows)
               {
                  insertReader.Read();
                  text = insertReader["IdentityNo2"].ToString();
               }
            }
            catch (SqlException exception)
            {
               this.SqlExceptionError(exception);
               return "";
            }
            finally
            {
               sqlConnection.Close();
            }
            // The insert is logged as an Update of the credit bill under creditBillID, not as an
            // Insert of the link row; nothing is logged when an existing link was found.
            this.InsertLogEntry(Ekonomi.VerificationYear.SqlTransactionType.Update, "CreditBill", creditBillID);
         }
         return text;
      }

      /// <summary>
      /// Same find-or-insert as CreateCreditServicePost, for agreement posts. An agreement post
      /// already actively linked to any active, non-terminated credit bill returns that link's ID.
      /// Otherwise a new CreditAgreementPost row is inserted for creditBillID and its identity is
      /// returned.
      /// </summary>
      private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
      {
         string text = "";
         SqlConnection sqlConnection = new SqlConnection();
         new SqlConnection();
         sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
         string commandText;
         try
         {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = System.Data.CommandType.Text;
            commandText = "";
            // Only links on active, non-terminated credit bills count, and the check does not
            // compare against creditBillID.
            commandText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
            sqlCommand.CommandText = string.Format(commandText, this.Name);
            sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
            sqlConnection.Open();
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            bool flag = sqlDataReader.HasRows;
            if (flag)
            {
               sqlDataReader.Read();
               text = sqlDataReader["CreditAgreementPostID"].ToString();
            }
         }
         catch (SqlException exception)
         {
            this.SqlExceptionError(exception);
            return "";
         }
         finally
         {
            sqlConnection.Close();
         }
         bool flag2 = string.IsNullOrEmpty(text);
         if (flag2)
         {
            DateTime now = DateTime.Now;
            try
            {
               SqlCommand insertCommand = new SqlCommand();
               insertCommand.Connection = sqlConnection;
               insertCommand.CommandType = System.Data.CommandType.Text;
               string insertQuery = "";
               insertQuery = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                  + "True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
               insertCommand.CommandText = string.Format(insertQuery, this.Name);
               insertCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
               insertCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
               insertCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
               insertCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
               sqlConnection.Open();
               SqlDataReader insertReader = insertCommand.ExecuteReader();
               if (insertReader.HasRows)
               {
                  insertReader.Read();
                  text = insertReader["IdentityNo3"].ToString();
               }
            }
            catch (SqlException exception)
            {
               this.SqlExceptionError(exception);
               return "";
            }
            finally
            {
               sqlConnection.Close();
            }
            // Logged as an Update of the credit bill, and only when a new link was inserted.
            this.InsertLogEntry(Ekonomi.VerificationYear.SqlTransactionType.Update, "CreditBill", creditBillID);
         }
         return text;
      }

      /// <summary>
      /// Same find-or-insert pattern for fee posts against CreditFeePost. It returns either the
      /// existing active link on an open credit bill or the identity of a newly inserted link for
      /// creditBillID.
      /// </summary>
      private string CreateCreditFeePost(string creditBillID, string feePostID)
      {
         string text = "";
         SqlConnection sqlConnection = new SqlConnection();
         new SqlConnection();
         sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
         string commandText;
         try
         {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = System.Data.CommandType.Text;
            commandText = "";
            // Fee posts linked only to terminated or inactive credit bills do not count here, so
            // they get a new link.
            commandText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
            sqlCommand.CommandText = string.Format(commandText, this.Name);
            sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
            sqlConnection.Open();
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            bool flag = sqlDataReader.HasRows;
            if (flag)
            {
               sqlDataReader.Read();
               text = sqlDataReader["CreditFeePostID"].ToString();
            }
         }
         catch (SqlException exception)
         {
            this.SqlExceptionError(exception);
            return "";
         }
         finally
         {
            sqlConnection.Close();
         }
         bool flag2 = string.IsNullOrEmpty(text);
         if (flag2)
         {
            DateTime now = DateTime.Now;
            try
            {
               SqlCommand insertCommand = new SqlCommand();
               insertCommand.Connection = sqlConnection;
               insertCommand.CommandType = System.Data.CommandType.Text;
               string insertQuery = "";
               insertQuery = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                  + "True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
               insertCommand.CommandText = string.Format(insertQuery, this.Name);
               insertCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
               insertCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
               insertCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
               insertCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
               insertCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
               sqlConnection.Open();
               SqlDataReader insertReader = insertCommand.ExecuteReader();
               if (insertReader.HasRows)
               {
                  insertReader.Read();
                  text = insertReader["IdentityNo4"].ToString();
               }
            }
            catch (SqlException exception)
            {
               this.SqlExceptionError(exception);
               return "";
            }
            finally
            {
               sqlConnection.Close();
            }
            // Logged as an Update of the credit bill, only on the insert path.
            this.InsertLogEntry(Ekonomi.VerificationYear.SqlTransactionType.Update, "CreditBill", creditBillID);
         }
         return text;
      }

      /// <summary>
      /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
      /// value generated for that table, and, when searchOnlyActive is true, only if that row is
      /// active. It returns "0" when that row is missing or filtered out or the value is empty, and
      /// "" after a reported SQL error. CreateCreditBill calls GetLatestValue instead.
      /// </summary>
      private string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
      {
         bool @true = true;
         string activeFilter = "";
         if (searchOnlyActive == @true)
         {
            // Begins with AND because it is appended after the WHERE on the identity match.
            activeFilter = " AND Active = 'True'";
         }
         new SqlConnection();
         SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
         string value = "";
         try
         {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = System.Data.CommandType.Text;
            string commandText = "";
            // table, column and ID go straight into the SQL text rather than being bound as
            // parameters, so they must be plain object names. Example: ("CreditBill",
            // "BillNumber", "CreditBillID") selects BillNumber from the row whose CreditBillID
            // equals IDENT_CURRENT('CreditBill').
            commandText = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + activeFilter;
            sqlCommand.CommandText = string.Format(commandText, this.Name);
            sqlConnection.Open();
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            if (sqlDataReader.HasRows)
            {
               // Reads every returned row and keeps the value from the last one.
               while (sqlDataReader.Read())
               {
                  value = sqlDataReader[column].ToString();
               }
            }
            else
            {
               value = "0";
            }
         }
         catch (SqlException exception)
         {
            this.SqlExceptionError(exception);
            return "";
         }
         finally
         {
            sqlConnection.Close();
         }
         if (string.IsNullOrEmpty(value))
         {
            value = "0";
         }
         return value;
      }

      /// <summary>
      /// Returns the largest value of column in table as a string, counting only active rows when
      /// searchOnlyActive is true. The result is "0" for an empty table or a NULL maximum, and ""
      /// only after a reported SQL error, which is how CreateCreditBill tells the two apart.
      /// </summary>
      private string GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
      {
         bool @true = true;
         string activeFilter = "";
         if (searchOnlyActive == @true)
         {
            // Here the filter is the whole WHERE clause, since the MAX query has no other
            // condition.
            activeFilter = " WHERE Active = 'True'";
         }
         new SqlConnection();
         SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
         string value = "";
         try
         {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = sqlConnection;
            sqlCommand.CommandType = System.Data.CommandType.Text;
            string commandText = "";
            // Example: ("CreditBill", "BillNumber", …, false) builds SELECT MAX(BillNumber) as
            // MaxValue FROM CreditBill. table and column are placed into the text directly, so
            // they must be plain names.
            commandText = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + activeFilter;
            sqlCommand.CommandText = string.Format(commandText, this.Name);
            sqlConnection.Open();
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            // An aggregate without GROUP BY returns one row even for an empty table, with MaxValue
            // NULL. DBNull.ToString() gives an empty string, which is turned into "0" below.
            if (sqlDataReader.HasRows)
            {
               sqlDataReader.Read();
               value = sqlDataReader["MaxValue"].ToString();
            }
            else
            {
               value = "";
            }
         }
         catch (SqlException exception)
         {
            this.SqlExceptionError(exception);
            return "";
         }
         finally
         {
            sqlConnection.Close();
         }
         // Maps a NULL maximum to "0" so callers can parse it; the SQL-error path has already
         // returned "" and never reaches here.
         if (string.IsNullOrEmpty(value))
         {
            value = "0";
         }
         return value;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      private bool UpdateLastBills()
      {
         return true;
      }
   }
}
