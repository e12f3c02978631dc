/*
 * Converts barcode type names to and from the BarcodeTypes enum, and reshapes barcode text to fit
 * the character and length rules stored for each type in the barcodeTypeValidation table. The rest
 * manages credit bills in the database reached through databaseConnection2: CreateCreditBill
 * reuses a customer's open bill in a currency or inserts a new one, numbered from GetLatestValue
 * and carrying the customer's billing address. CreateCreditServicePost, CreateCreditAgreementPost
 * and CreateCreditFeePost attach one post to a bill, or return the existing link when that post
 * already sits on an active, unterminated bill. Each database step builds a fresh SqlCommand on
 * one connection that is opened and closed around that single query. A SqlException is passed to
 * SqlExceptionError and becomes an empty-string result, so callers treat "" as "no ID". Each
 * insert is followed by an InsertLogEntry call.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Management;
using ZXing;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Print : System.Windows.Forms.Form
    {
        #region Other Functions
        /// <summary>
        /// Maps a type name to its enum member by exact, case-sensitive string comparison, checking
        /// names one after another in a fixed order. A name that matches nothing, including null or
        /// a name in different case, falls through to UNSPECIFIED. For example, "code128" returns
        /// UNSPECIFIED, while "CODE128" returns BarcodeTypes.CODE128.
        /// </summary>
        private BarcodeTypes GetBarcodeType(string type)
        {
            if (type == "BOOKLAND")
            {
                return BarcodeTypes.BOOKLAND;
            }
            if (type == "Codabar")
            {
                return BarcodeTypes.Codabar;
            }
            if (type == "CODE11")
            {
                return BarcodeTypes.CODE11;
            }
            if (type == "CODE128")
            {
                return BarcodeTypes.CODE128;
            }
            if (type == "CODE128A")
            {
                return BarcodeTypes.CODE128A;
            }
            if (type == "CODE128B")
            {
                return BarcodeTypes.CODE128B;
            }
            if (type == "CODE128C")
            {
                return BarcodeTypes.CODE128C;
            }
            if (type == "CODE39")
            {
                return BarcodeTypes.CODE39;
            }
            if (type == "CODE39_Mod43")
            {
                return BarcodeTypes.CODE39_Mod43;
            }
            if (type == "CODE39Extended")
            {
                return BarcodeTypes.CODE39Extended;
            }
            if (type == "CODE93")
            {
                return BarcodeTypes.CODE93;
            }
            if (type == "EAN13")
            {
                return BarcodeTypes.EAN13;
            }
            if (type == "EAN8")
            {
                return BarcodeTypes.EAN8;
            }
            if (type == "FIM")
            {
                return BarcodeTypes.FIM;
            }
            if (type == "Industrial2of5")
            {
                return BarcodeTypes.Industrial2of5;
            }
            if (type == "Interleaved2of5")
            {
                return BarcodeTypes.Interleaved2of5;
            }
            if (type == "ISBN")
            {
                return BarcodeTypes.ISBN;
            }
            if (type == "ITF14")
            {
                return BarcodeTypes.ITF14;
            }
            if (type == "JAN13")
            {
                return BarcodeTypes.JAN13;
            }
            if (type == "LOGMARS")
            {
                return BarcodeTypes.LOGMARS;
            }
            if (type == "Modified_Plessey")
            {
                return BarcodeTypes.Modified_Plessey;
            }
            if (type == "MSI_2Mod10")
            {
                return BarcodeTypes.MSI_2Mod10;
            }
            if (type == "MSI_Mod10")
            {
                return BarcodeTypes.MSI_Mod10;
            }
            if (type == "MSI_Mod11")
            {
                return BarcodeTypes.MSI_Mod11;
            }
            if (type == "MSI_Mod11_Mod10")
            {
                return BarcodeTypes.MSI_Mod11_Mod10;
            }
            if (type == "PHARMACODE")
            {
                return BarcodeTypes.PHARMACODE;
            }
            if (type == "PostNet")
            {
                return BarcodeTypes.PostNet;
            }
            if (type == "Standard2of5")
            {
                return BarcodeTypes.Standard2of5;
            }
            if (type == "TELEPEN")
            {
                return BarcodeTypes.TELEPEN;
            }
            if (type == "UCC12")
            {
                return BarcodeTypes.UCC12;
            }
            if (type == "UCC13")
            {
                return BarcodeTypes.UCC13;
            }
            // UNSPECIFIED is matched explicitly here and is also the fallback at the end, so
            // "UNSPECIFIED" and any unknown name give the same result.
            if (type == "UNSPECIFIED")
            {
                return BarcodeTypes.UNSPECIFIED;
            }
            if (type == "UPC_SUPPLEMENTAL_2DIGIT")
            {
                return BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT;
            }
            if (type == "UPC_SUPPLEMENTAL_5DIGIT")
            {
                return BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT;
            }
            if (type == "UPCA")
            {
                return BarcodeTypes.UPCA;
            }
            if (type == "UPCE")
            {
                return BarcodeTypes.UPCE;
            }
            if (type == "USD8")
            {
                return BarcodeTypes.USD8;
            }
            // The two-dimensional and RSS names below are accepted by the same equality checks as
            // the linear symbologies above.
            if (type == "QR_CODE")
            {
                return BarcodeTypes.QR_CODE;
            }
            if (type == "DATA_MATRIX")
            {
                return BarcodeTypes.DATA_MATRIX;
            }
            if (type == "AZTEC")
            {
                return BarcodeTypes.AZTEC;
            }
            if (type == "PDF_417")
            {
                return BarcodeTypes.PDF_417;
            }
            if (type == "MAXICODE")
            {
                return BarcodeTypes.MAXICODE;
            }
            if (type == "RSS_14")
            {
                return BarcodeTypes.RSS_14;
            }
            if (type == "RSS_EXPANDED")
            {
                return BarcodeTypes.RSS_EXPANDED;
            }
            // The fallback for any text not listed above. Callers cannot tell an unknown name
            // apart from a deliberate "UNSPECIFIED".
            return BarcodeTypes.UNSPECIFIED;
        }
        /// <summary>
        /// Inverse of GetBarcodeType. Each enum member handled here returns the same text that
        /// GetBarcodeType accepts for it, so a listed name survives a round trip unchanged: "EAN13"
        /// becomes EAN13 and then "EAN13" again.
        /// </summary>
        private string GetBarcodeString(BarcodeTypes type)
        {
            if (type == BarcodeTypes.BOOKLAND)
            {
                return "BOOKLAND";
            }
            if (type == BarcodeTypes.Codabar)
            {
                return "Codabar";
            }
            if (type == BarcodeTypes.CODE11)
            {
                return "CODE11";
            }
            if (type == BarcodeTypes.CODE128)
            {
                return "CODE128";
            }
            if (type == BarcodeTypes.CODE128A)
            {
                return "CODE128A";
            }
            if (type == BarcodeTypes.CODE128B)
            {
                return "CODE128B";
            }
            if (type == BarcodeTypes.CODE128C)
            {
                return "CODE128C";
            }
            if (type == BarcodeTypes.CODE39)
            {
                return "CODE39";
            }
            if (type == BarcodeTypes.CODE39_Mod43)
            {
                return "CODE39_Mod43";
            }
            if (type == BarcodeTypes.CODE39Extended)
            {
                return "CODE39Extended";
            }
            if (type == BarcodeTypes.CODE93)
            {
                return "CODE93";
            }
            if (type == BarcodeTypes.EAN13)
            {
                return "EAN13";
            }
            if (type == BarcodeTypes.EAN8)
            {
                return "EAN8";
            }
            if (type == BarcodeTypes.FIM)
            {
                return "FIM";
            }
            if (type == BarcodeTypes.Industrial2of5)
            {
                return "Industrial2of5";
            }
            if (type == BarcodeTypes.Interleaved2of5)
            {
                return "Interleaved2of5";
            }
            if (type == BarcodeTypes.ISBN)
            {
                return "ISBN";
            }
            if (type == BarcodeTypes.ITF14)
            {
                return "ITF14";
            }
            if (type == BarcodeTypes.JAN13)
            {
                return "JAN13";
            }
            if (type == BarcodeTypes.LOGMARS)
            {
                return "LOGMARS";
            }
            if (type == BarcodeTypes.Modified_Plessey)
            {
                return "Modified_Plessey";
            }
            if (type == BarcodeTypes.MSI_2Mod10)
            {
                return "MSI_2Mod10";
            }
            if (type == BarcodeTypes.MSI_Mod10)
            {
                return "MSI_Mod10";
            }
            if (type == BarcodeTypes.MSI_Mod11)
            {
                return "MSI_Mod11";
            }
            if (type == BarcodeTypes.MSI_Mod11_Mod10)
            {
                return "MSI_Mod11_Mod10";
            }
            if (type == BarcodeTypes.PHARMACODE)
            {
                return "PHARMACODE";
            }
            if (type == BarcodeTypes.PostNet)
            {
                return "PostNet";
            }
            if (type == BarcodeTypes.Standard2of5)
            {
                return "Standard2of5";
            }
            if (type == BarcodeTypes.TELEPEN)
            {
                return "TELEPEN";
            }
            if (type == BarcodeTypes.UCC12)
            {
                return "UCC12";
            }
            if (type == BarcodeTypes.UCC13)
            {
                return "UCC13";
            }
            // UNSPECIFIED has its own name here, so it does not fall through to the empty string
            // at the end.
            if (type == BarcodeTypes.UNSPECIFIED)
            {
                return "UNSPECIFIED";
            }
            if (type == BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT)
            {
                return "UPC_SUPPLEMENTAL_2DIGIT";
            }
            if (type == BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT)
            {
                return "UPC_SUPPLEMENTAL_5DIGIT";
            }
            if (type == BarcodeTypes.UPCA)
            {
                return "UPCA";
            }
            if (type == BarcodeTypes.UPCE)
            {
                return "UPCE";
            }
            if (type == BarcodeTypes.USD8)
            {
                return "USD8";
            }
            if (type == BarcodeTypes.QR_CODE)
            {
                return "QR_CODE";
            }
            if (type == BarcodeTypes.DATA_MATRIX)
            {
                return "DATA_MATRIX";
            }
            if (type == BarcodeTypes.AZTEC)
            {
                return "AZTEC";
            }
            if (type == BarcodeTypes.PDF_417)
            {
                return "PDF_417";
            }
            if (type == BarcodeTypes.MAXICODE)
            {
                return "MAXICODE";
            }
            if (type == BarcodeTypes.RSS_14)
            {
                return "RSS_14";
            }
            if (type == BarcodeTypes.RSS_EXPANDED)
            {
                return "RSS_EXPANDED";
            }
            // Reached only for an enum value not listed above, such as a value cast from an
            // integer. The empty string lets callers detect that no name exists.
            return "";
        }
        /// <summary>
        /// Normalises barcode text in three steps, using the first barcodeTypeValidation entry
        /// whose BarcodeType matches. First it filters the characters, then it left-pads with zeros
        /// or truncates against MinLength and MaxLength, and finally it pads to MaxLength when the
        /// length equals none of the non-zero specified lengths. When no entry matches, the text is
        /// returned untouched.
        /// </summary>
        private string ValidateBarcodeString(BarcodeTypes barcodeType, string barcodeString)
        {
            bool blnTrue = true;
            string createBarcodeString = barcodeString;
            // f is the index of the matching entry. It is advanced by hand because the loop reads
            // barcodeTypeValidation[f] rather than the loop variable.
            int f = 0;
            //find the barcode type
            foreach (BarcodeTypeValidation barcodeTypeVal in barcodeTypeValidation)
            {
                // The break stops at the first match, so if the table holds duplicate entries for
                // a type, only the earliest one is used.
                if (barcodeTypeValidation[f].BarcodeType == barcodeType)
                { break; }
                f++;
            }
            // f only reaches the array length when the loop ran to the end without a match,
            // including when the table is empty.
            if (f >= barcodeTypeValidation.Length)
            {
                return createBarcodeString;
            }
            //validate for numeric and charactor only
            if (barcodeTypeValidation[f].NumericOnly == blnTrue)
            {
                // NumericOnly is checked before ASCIIOnly, so an entry with both flags set gets
                // only the numeric conversion.
                createBarcodeString = GetIntFromString(barcodeString, false, 0, 0);
            }
            else if (barcodeTypeValidation[f].ASCIIOnly == blnTrue)
            {
                // This runs only for entries that are not NumericOnly. Entries with neither flag
                // keep the original characters.
                createBarcodeString = GetASCIIString(barcodeString);
            }
            // g holds the number of zeros to prepend. It is reused by both padding steps below.
            int g;
            //padding zeros at begining if barcodeString value less that min. length
            if (createBarcodeString.Length < barcodeTypeValidation[f].MinLength)
            {
                // Example: with MinLength 12 and text "12345", g = 7, and the result becomes
                // "000000012345".
                g = barcodeTypeValidation[f].MinLength - createBarcodeString.Length;
                if (g > 0)
                {
                    // Each pass prepends one zero, so the original digits stay right-aligned.
                    for (int i = g; i > 0; i--)
                    {
                        createBarcodeString = "0" + createBarcodeString;
                    }
                }
            }
            //truncating barcodeString characters if barcodeString value greater that max. length
            else if (createBarcodeString.Length > barcodeTypeValidation[f].MaxLength)
            {
                // Truncation keeps the leftmost MaxLength characters. It is an else branch, so
                // text that was just padded up to MinLength is not checked against MaxLength here.
                createBarcodeString = createBarcodeString.Substring(0, barcodeTypeValidation[f].MaxLength);
            }
            //padding zeros at begining if barcodeString value not correct specified length
            if (barcodeTypeValidation[f].SpecifiedLength1 > 0 || barcodeTypeValidation[f].SpecifiedLength2 > 0 || barcodeTypeValidation[f].SpecifiedLength3 > 0 || barcodeTypeValidation[f].SpecifiedLength4 > 0 || barcodeTypeValidation[f].SpecifiedLength5 > 0)
            {
                // This runs only when at least one specified length is set. A SpecifiedLength of 0
                // still takes part in the comparison, but only text of length 0 could match it.
                if (createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength1 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength2 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength3 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength4 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength5)
                {
                    // The fallback target is MaxLength, not the nearest specified length. Example:
                    // MinLength 1, MaxLength 8, SpecifiedLength1 8 and text "123" gives g = 5 and
                    // returns "00000123". When the text is already at or above MaxLength, g is not
                    // positive and nothing changes.
                    g = barcodeTypeValidation[f].MaxLength - createBarcodeString.Length;
                    if (g > 0)
                    {
                        for (int i = g; i > 0; i--)
                        {
                            createBarcodeString = "0" + createBarcodeString;
                        }
                    }
                }
            }
            // The result can still differ from every specified length when MaxLength itself is not
            // one of them.
            return createBarcodeString;
        }
        /// <summary>
        /// Returns the ID of the customer's open credit bill in the given currency, creating one if
        /// none exists, or "" on a database error. An existing bill is returned as found, so
        /// billDate and finaliseCreditBill only affect a newly inserted bill. No log entry is
        /// written in that case.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // Stays empty until a bill is found or inserted. The empty value is what decides
            // whether a new bill is created below.
            string creditBillID = "";
            SqlConnection con = new SqlConnection();
            SqlCommand cmd;
            // One connection object serves every query in this method. Each try block opens it and
            // the finally block closes it again, so the steps never share an open connection.
            con = ConnectToDatabase(databaseConnection2);

            SqlDataReader reader;
            string query = "";
            string billNumber = "";
            string billName = "", billAdd1 = "", billAdd2 = "", billZip = "", billCity = "", billCou = "";
            long intBillNumber = 0;
            DateTime currentDate = DateTime.Now;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                query = "";
                // An open bill is one that is active and not billed, accounted or terminated. Only
                // the first row read is used when several match.
                query = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The query contains no format placeholder, so string.Format returns the text
                // unchanged.
                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@Currency", currency ?? "");
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                con.Open();
                reader = cmd.ExecuteReader();
                // With no rows, creditBillID stays empty and the method goes on to create a bill.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    creditBillID = reader["CreditBillID"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                // The error is reported and "" is returned, which callers read as "no bill".
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                // Runs on success and failure alike, so the connection is closed before the next
                // step reopens it.
                con.Close();
            }

            // Only when no open bill exists is a new one numbered, addressed and inserted.
            if (string.IsNullOrEmpty(creditBillID))
            {
                currentDate = DateTime.Now;
                // searchOnlyActive is false, so the next number is based on the highest BillNumber
                // across every CreditBill row, inactive ones included. This keeps numbers unique
                // across terminated bills.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue turns an empty table into "0" and returns "" only after a
                // SqlException, so this check stops bill creation after a failed lookup.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Example: a latest number of "1041" with increamentCreditBillNumber 1 gives
                // "1042". The stored maximum must parse as an Int32, because Convert.ToInt32
                // throws otherwise, and only SqlException is caught in this method.
                billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // The floor applies when the table is empty or holds only small numbers. Example:
                // a latest value of "0", an increment of 1 and a minimumCreditBillNumber of 1000
                // give 1 < 1000, so the bill gets number 1000.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    intBillNumber = minimumCreditBillNumber;
                    billNumber = intBillNumber.ToString();
                }

                // The fields are reset so that a missing customer row produces a bill with empty
                // address fields rather than failing.
                billName = "";
                billAdd1 = "";
                billAdd2 = "";
                billZip = "";
                billCity = "";
                billCou = "";
                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;

                    query = "";
                    // The billing name and address are copied onto the bill at creation time.
                    // Later changes to the Customer row do not flow into this bill.
                    query = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    cmd.CommandText = string.Format(query, this.Name);
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    con.Open();
                    reader = cmd.ExecuteReader();
                    // Only the first customer row is used. With no row, the fields keep the empty
                    // strings set above.
                    if (reader.HasRows == true)
                    {
                        reader.Read();
                        billName = reader["BillName"].ToString();
                        billAdd1 = reader["BillAddress1"].ToString();
                        billAdd2 = reader["BillAddress2"].ToString();
                        billZip = reader["BillZipCode"].ToString();
                        billCity = reader["BillCity"].ToString();
                        billCou = reader["BillCountry"].ToString();
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;

                    query = "";
                    // The fixed literals create the bill as active, unaccounted, uncommented, with
                    // no suspected or actual loss, and not terminated. The trailing SELECT
                    // @@IDENTITY returns the identity value generated by the insert in the same
                    // batch.
                    query = "INSERT INTO [CreditBill] "
                        + "([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', "
                        + "@BillNumber, "
                        + "@CustomerID, "
                        + "@BillDate, "
                        + "@Billed, "
                        + "@Currency, "
                        + "'False', "
                        + "'', "
                        + "@BillName, "
                        + "@BillAddress1, "
                        + "@BillAddress2, "
                        + "@BillZipCode, "
                        + "@BillCity, "
                        + "@BillCountry, "
                        + "'False', "
                        + "'False', "
                        + "'False', "
                        + "@DateCreated, "
                        + "@DateModified, "
                        + "@UserCreated, "
                        + "@UserModified); select @@identity as IdentityNo1";
                    cmd.CommandText = string.Format(query, this.Name);
                    cmd.Parameters.AddWithValue("@BillNumber", billNumber);
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // Only the date part is converted here, while DateCreated and DateModified
                    // below use the date-time converter with the current time.
                    cmd.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString() yields "True" or "False", which matches the text form of the
                    // flags used in the queries of this method.
                    cmd.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    cmd.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmd.Parameters.AddWithValue("@BillName", billName);
                    cmd.Parameters.AddWithValue("@BillAddress1", billAdd1);
                    cmd.Parameters.AddWithValue("@BillAddress2", billAdd2);
                    cmd.Parameters.AddWithValue("@BillZipCode", billZip);
                    cmd.Parameters.AddWithValue("@BillCity", billCity);
                    cmd.Parameters.AddWithValue("@BillCountry", billCou);
                    // Both timestamps come from the same currentDate, so a new bill starts with
                    // equal created and modified times.
                    cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    // ExecuteReader is used instead of ExecuteNonQuery because the batch returns
                    // the new identity as a row, read below as IdentityNo1.
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == true)
                    {
                        reader.Read();
                        creditBillID = reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // The insert is logged against the new bill's ID. This happens only on the
                // creation path, after the connection has been closed.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // Holds the existing open bill's ID, the newly inserted ID, or "" if the insert
            // returned no row.
            return creditBillID;
        }
        /// <summary>
        /// Creates or reuses a bill with the given bill date, leaving a new bill unfinalised
        /// (Billed = "False").
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local time as the bill date, and leaves a new bill unfinalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
                DateTime currentDate = DateTime.Now;
                return CreateCreditBill(customerID, currency, currentDate, false);
        }
        #endregion

        #region Functions to be used internally
        /// <summary>
        /// Links a service post to a credit bill and returns the link ID, or "" on a database
        /// error. When the post is already linked to any active, unterminated bill, that existing
        /// link ID is returned and creditBillID is not used.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID = "";
            SqlConnection con = new SqlConnection();
            SqlCommand cmd;
            con = ConnectToDatabase(databaseConnection2);
            SqlDataReader reader;
            string query = "";
            DateTime currentDate = DateTime.Now;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                query = "";
                // The join on CreditBill ignores links whose bill has been deactivated or
                // terminated, so a post from a terminated bill can be linked again to a new one.
                query = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                con.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    creditServicePostID = reader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                con.Close();
            }

            // A new link row is inserted only when no current link was found. This keeps one
            // active link per service post among live bills.
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                currentDate = DateTime.Now;
                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;

                    query = "";
                    // @@IDENTITY returns the ID of the new CreditServicePost row, aliased
                    // IdentityNo2 so it can be read by name below.
                    query = "INSERT INTO [CreditServicePost] "
                        + "([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', "
                        + "@CreditBillID, "
                        + "@ServicePostID, "
                        + "'False', "
                        + "@DateCreated, "
                        + "@DateModified, "
                        + "@UserCreated, "
                        + "@UserModified); select @@identity as IdentityNo2";
                    cmd.CommandText = string.Format(query, this.Name);
                    // creditBillID is passed as given. The method does not check that the bill
                    // exists or is open.
                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == true)
                    {
                        reader.Read();
                        creditServicePostID = reader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // The change is logged as an update of the parent CreditBill rather than as an
                // insert into CreditServicePost, and it is logged only when a link was created.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Returns the existing or new link ID. Callers cannot tell from the value which of the
            // two it is.
            return creditServicePostID;
        }
        /// <summary>
        /// Same flow as CreateCreditServicePost, applied to agreement posts and the
        /// CreditAgreementPost table: an existing link to a live bill is returned, otherwise a new
        /// link to creditBillID is inserted and logged against the bill.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID = "";
            string query = "";
            SqlConnection con = new SqlConnection();
            SqlCommand cmd;
            con = ConnectToDatabase(databaseConnection2);
            SqlDataReader reader;

            DateTime currentDate = DateTime.Now;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                query = "";
                // A link counts only when both the link row and its bill are active, and the bill
                // is not terminated.
                query = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                con.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    creditAgreementPostID = reader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                con.Close();
            }

            // The insert below runs only when the lookup found no live link for this agreement
            // post.
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                currentDate = DateTime.Now;
                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;

                    query = "";
                    query = "INSERT INTO [CreditAgreementPost] "
                        + "([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', "
                        + "@CreditBillID, "
                        + "@AgreementPostID, "
                        + "'False', "
                        + "@DateCreated, "
                        + "@DateModified, "
                        + "@UserCreated, "
                        + "@UserModified); select @@identity as IdentityNo3";
                    cmd.CommandText = string.Format(query, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == true)
                    {
                        reader.Read();
                        creditAgreementPostID = reader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // The log entry records an update to the parent bill, identified by creditBillID.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditAgreementPostID;
        }
        /// <summary>
        /// Same flow as the service and agreement versions, applied to fee posts and the
        /// CreditFeePost table. Repeated calls for one fee post return the same link while its bill
        /// stays active and unterminated.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID = "";
            SqlConnection con = new SqlConnection();
            SqlCommand cmd;
            con = ConnectToDatabase(databaseConnection2);
            SqlDataReader reader;
            string query = "";
            DateTime currentDate = DateTime.Now;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                query = "";
                // This looks up a live link for the fee post on any bill, not only on
                // creditBillID.
                query = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                con.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    creditFeePostID = reader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                con.Close();
            }

            if (string.IsNullOrEmpty(creditFeePostID))
            {
                currentDate = DateTime.Now;
                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;

                    query = "";
                    query = "INSERT INTO [CreditFeePost] "
                        + "([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', "
                        + "@CreditBillID, "
                        + "@FeePostID, "
                        + "'False', "
                        + "@DateCreated, "
                        + "@DateModified, "
                        + "@UserCreated, "
                        + "@UserModified); select @@identity as IdentityNo4";
                    cmd.CommandText = string.Format(query, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDate));
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == true)
                    {
                        reader.Read();
                        creditFeePostID = reader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // As with the other post types, only a newly created link produces a log entry,
                // filed under the parent CreditBill.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditFeePostID;
        }

        /// <summary>
        /// Reads a column from the row whose ID column equals IDENT_CURRENT for the table, which is
        /// the last identity value generated for that table. The result can be "0" when that row
        /// was deleted or, with searchOnlyActive, is inactive.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool blnTrue = true;
            string[] query;
            string value = "";
            string searchActive = "";
            SqlCommand cmd;
            SqlDataReader reader;
            // The filter is appended with AND because this query already has a WHERE clause.
            if (searchOnlyActive == blnTrue)
            {
                searchActive = " AND Active = 'True'";
            }

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            value = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                string selectQuery = "";
                // The table and column names are spliced into the SQL text because parameters
                // cannot stand for identifiers, so the arguments must be plain names.
                query = new string[10];
                query[0] = "SELECT  ";
                query[1] = column;
                query[2] = " FROM ";
                query[3] = table;
                query[4] = "  WHERE ";
                query[5] = ID;
                // IDENT_CURRENT takes the table name as a string literal, hence the quotes around
                // it.
                query[6] = " = IDENT_CURRENT('";
                query[7] = table;
                query[8] = "') ";
                query[9] = searchActive;
                selectQuery = string.Concat(query);
                cmd.CommandText = string.Format(selectQuery, this.Name);
                con.Open();
                reader = cmd.ExecuteReader();
                // The loop keeps the value from the last row read. For an identity column this is
                // normally a single row.
                if (reader.HasRows == true)
                {
                    while (reader.Read())
                    {
                        value = reader[column].ToString();
                    }
                }
                else
                {
                    // With no matching row the result is "0". A SqlException gives "" instead, so
                    // callers can tell a failure apart from an empty result.
                    value = "0";
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                con.Close();
            }
            // A NULL column value converts to an empty string, so it is also reported as "0".
            if (string.IsNullOrEmpty(value))
            {
                value = "0";
            }
            return value;
        }
        /// <summary>
        /// Returns MAX(column) over the table, optionally over active rows only, as a string. It
        /// returns "0" when there is nothing to aggregate and "" only after a SqlException.
        /// CreateCreditBill uses it to find the highest existing bill number.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool blnTrue = true;
            string[] query;
            string value = "";
            string searchActive = "";
            SqlCommand cmd;
            SqlDataReader reader;
            // The filter starts with WHERE, because the MAX query has no other condition.
            if (searchOnlyActive == blnTrue)
            {
                searchActive = " WHERE Active = 'True'";
            }

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            value = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                string selectQuery = "";
                // Builds, for example, "SELECT  MAX (BillNumber) as MaxValue FROM CreditBill" when
                // called from CreateCreditBill.
                query = new string[5];
                query[0] = "SELECT  MAX (";
                query[1] = column;
                query[2] = ") as MaxValue FROM ";
                query[3] = table;
                query[4] = searchActive;
                selectQuery = string.Concat(query);
                cmd.CommandText = string.Format(selectQuery, this.Name);
                con.Open();
                reader = cmd.ExecuteReader();
                // An aggregate without GROUP BY returns one row even on an empty table, so this
                // branch normally runs. MAX then yields NULL, which reads as "".
                if (reader.HasRows == true)
                {
                    reader.Read();
                    value = reader["MaxValue"].ToString();
                }
                else
                {
                    // This branch is not normally reached, because the aggregate always yields a
                    // row. Any empty value is mapped to "0" after the finally block.
                    value = "";
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                con.Close();
            }
            // An empty table, or no active rows, gives "0", so the caller's next number starts
            // from the increment and is raised to the minimum if needed.
            if (string.IsNullOrEmpty(value))
            {
                value = "0";
            }
            return value;
        }
        #endregion

        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
