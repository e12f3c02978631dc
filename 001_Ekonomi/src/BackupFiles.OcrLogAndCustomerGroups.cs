/*
 * Builds OCR payment reference numbers for invoices, writes audit rows to the Log and
 * SqlTransactionLog tables, and reads and links customer groups, all against the database behind
 * databaseConnection2. XCreateOCR reads a customer's numbers and the active OCR profile for the
 * customer's company and currency, then pads, orders, fills and length-checks them. It passes the
 * digit body to GetOCRwoModCheck and appends a Luhn or modulus-11 check digit. The other methods
 * each open the same kind of connection per query and close it in a finally block.
 * AddCustomerGroup consumes the empty-string-terminated arrays that GetCustomerGroup returns and
 * records each change through InsertLogEntry.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Management = System.Management;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Drawing.Printing;
using BarcodeLib;
using System.Data;

namespace Ekonomi
{
    public partial class BackupFiles : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the OCR reference for one invoice, or "" when either database read throws a
        /// SqlException. The result is built in this order: pad or cut each number to its profile
        /// length, place up to three parts in slots by their order value, strip them to digits, pad
        /// with fill to LengthMin, assemble and trim in GetOCRwoModCheck, then add the check digit.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue1 = true;

            SqlConnection sqlConncetion2 = new SqlConnection();
            SqlDataReader sqlReader;

            string strOCR, strOCR2, strCustomerNumber, strOrganisationNumber, strFill, strModCheck, strStart;
            short intCustomerNumberOrder, intBillNumberOrder, intOrganisationNumberOrder;
            short intCustomerNumberLength, intBillNumberLength, intOrganisationNumberLength, intLengthMin, intLengthMax;
            short intFillPosition, intModulus;
            short intNumLengthCurrent, intFillLength;
            bool boolCustomerNumber, boolBillNumber, boolOrganisationNumber, boolCustomerNumberLength, boolBillNumberLength, boolOrganisationNumberLength, boolFillRandom, boolCheckLength, boolCheckModulus;
            string[] sqlString;
            string sqlString2;

            // One connection object is opened and closed twice, once for the customer lookup and
            // once for the profile lookup, because each finally block closes it.
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            strCustomerNumber = "";
            strOrganisationNumber = "";
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = System.Data.CommandType.Text;

                sqlString2 = "";

                sqlString2 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                sqlCommand1.CommandText = String.Format(sqlString2, this.Name);
                sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection1.Open();
                sqlReader = sqlCommand1.ExecuteReader();

                // If no customer row matches, both numbers stay "" and only the bill number can
                // contribute digits.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();

                    strCustomerNumber = sqlReader["CustomerNumber"].ToString();
                    strOrganisationNumber = sqlReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // These defaults apply when no active profile matches the customer's company and
            // currency. Only the bill number is used, in slot 1, with no fixed part lengths,
            // LengthMin 5, LengthMax 12, zero fill appended at the end and no check digits. For
            // example, bill number "123" becomes "12300".
            boolCustomerNumber = false;
            boolBillNumber = boolTrue1;
            boolOrganisationNumber = false;
            intCustomerNumberOrder = 0;
            intBillNumberOrder = 1;
            intOrganisationNumberOrder = 0;
            boolCustomerNumberLength = false;
            boolBillNumberLength = false;
            boolOrganisationNumberLength = false;
            intCustomerNumberLength = 5;
            intBillNumberLength = 5;
            intOrganisationNumberLength = 5;
            intLengthMin = 5;
            intLengthMax = 12;
            strStart = "";
            strFill = "000000000000000";
            intFillPosition = 0;
            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            intModulus = 0;

            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection1;
                sqlCommand2.CommandType = System.Data.CommandType.Text;

                sqlString2 = "";

                // The profile must be active and linked, through active OCRProfileCompany and
                // OCRProfileCurrency rows, to the customer's CompanyID and to the currency. Only
                // the first matching row is read.
                sqlString = new string[] { "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ", "@Currency", " AND Customer.CustomerID = ", "@CustomerID", " AND Customer.CompanyID = OCRProfileCompany.CompanyID" };
                sqlString2 = String.Concat(sqlString);
                sqlCommand2.CommandText = String.Format(sqlString2, this.Name);
                sqlCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection1.Open();
                sqlReader = sqlCommand2.ExecuteReader();

                // Every column is read as text and converted, so a NULL or non-numeric value in
                // the profile throws a FormatException, which the SqlException handler does not
                // catch.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();

                    boolCustomerNumber = Convert.ToBoolean(sqlReader["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(sqlReader["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(sqlReader["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = Convert.ToInt16(sqlReader["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(sqlReader["BillNumberOrder"].ToString());
                    intOrganisationNumberOrder = Convert.ToInt16(sqlReader["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(sqlReader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(sqlReader["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(sqlReader["OrganisationNumberLength"].ToString());
                    intCustomerNumberLength = Convert.ToInt16(sqlReader["CustomerNumberLengthInt"].ToString());
                    intBillNumberLength = Convert.ToInt16(sqlReader["BillNumberLengthInt"].ToString());
                    intOrganisationNumberLength = Convert.ToInt16(sqlReader["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(sqlReader["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(sqlReader["LengthMax"].ToString());
                    strStart = sqlReader["StartFill"].ToString();
                    strFill = sqlReader["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(sqlReader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(sqlReader["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(sqlReader["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(sqlReader["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(sqlReader["Modulus"].ToString());
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            //Koll av vilka som ska med i OCR-geneating
            strOCR2 = "";
            strOCR = "";
            strModCheck = "";
            
            // With a fixed length, a longer number keeps its rightmost digits and a shorter one
            // gets leading zeros. With length 5, "1234567" becomes "34567" and "42" becomes
            // "00042".
            if (boolCustomerNumberLength == boolTrue1)
            {
                if (strCustomerNumber.Length > intCustomerNumberLength)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intCustomerNumberLength, intCustomerNumberLength);
                }
                else if (strCustomerNumber.Length < intCustomerNumberLength)
                {
                    string strZeros = "";
                    short i1Counter = 0;

                    // The loop adds one "0" for each missing position. The outer check keeps the
                    // do-while from adding a zero when no padding is needed.
                    if (0 < intCustomerNumberLength - strCustomerNumber.Length)
                    {
                        do
                        {
                            strZeros = strZeros + "0";
                            i1Counter += 1;
                        }
                        while (i1Counter < intCustomerNumberLength - strCustomerNumber.Length);
                    }
                    strCustomerNumber = strZeros + strCustomerNumber;
                }
            }
            
            // Same pad-or-cut rule for the invoice number passed in. billNumber must not be null
            // when its fixed length is on.
            if (boolBillNumberLength == boolTrue1)
            {
                if (billNumber.Length > intBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLength, intBillNumberLength);
                }
                else if (billNumber.Length < intBillNumberLength)
                {
                    string strZeros = "";
                    short int1Counter = 0;

                    if (0 < intBillNumberLength - billNumber.Length)
                    {
                        do
                        {
                            strZeros = strZeros + "0";
                            int1Counter += 1;
                        }
                        while (int1Counter < intBillNumberLength - billNumber.Length);
                    }
                    billNumber = strZeros + billNumber;
                }
            }

            // Same pad-or-cut rule for the organisation number.
            if (boolOrganisationNumberLength == boolTrue1)
            {
                if (strOrganisationNumber.Length > intOrganisationNumberLength)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - intOrganisationNumberLength, intOrganisationNumberLength);
                }
                else if (strOrganisationNumber.Length < intOrganisationNumberLength)
                {
                    string strZeros = "";
                    short int2Counter = 0;

                    if (0 < intOrganisationNumberLength - strOrganisationNumber.Length)
                    {
                        do
                        {
                            strZeros = strZeros + "0";
                            int2Counter += 1;
                        }
                        while (int2Counter < intOrganisationNumberLength - strOrganisationNumber.Length);
                    }
                    strOrganisationNumber = strZeros + strOrganisationNumber;
                }
            }

            //Skapa genererad textsträng
            //Första
            strOCR2 = "";
            // Slot 1 holds the first part of the reference. When several parts share the same
            // order value, the customer number wins over the bill number, and the bill number wins
            // over the organisation number. A part whose order is not 1, 2 or 3 is left out.
            if (boolCustomerNumber == boolTrue1 && intCustomerNumberOrder == 1)
            {
                strOCR2 = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == boolTrue1 && intBillNumberOrder == 1)
                {
                    strOCR2 = billNumber;
                }
                else if (boolOrganisationNumber == boolTrue1 && intOrganisationNumberOrder == 1)
                {
                    strOCR2 = strOrganisationNumber;
                }
            }
            
            //Andra
            if (boolCustomerNumber == boolTrue1 && intCustomerNumberOrder == 2)
            {
                // Slot 2 is held in strOCR, with the same precedence.
                strOCR = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == boolTrue1 && intBillNumberOrder == 2)
                {
                    strOCR = billNumber;
                }
                else if (boolOrganisationNumber == boolTrue1 && intOrganisationNumberOrder == 2)
                {
                    strOCR = strOrganisationNumber;
                }
            }

            //Tredje
            if (boolCustomerNumber == boolTrue1 && intCustomerNumberOrder == 3)
            {
                // Slot 3 is held in strModCheck. Despite the name, it is an ordinary body part and
                // not the check digit.
                strModCheck = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == boolTrue1 && intBillNumberOrder == 3)
                {
                    strModCheck = billNumber;
                }
                else if (boolOrganisationNumber == boolTrue1 && intOrganisationNumberOrder == 3)
                {
                    strModCheck = strOrganisationNumber;
                }
            }
            
            // Each slot is reduced through GetIntFromString. It is then emptied whenever
            // CheckIntString rejects it, so a rejected part adds nothing to the reference.
            strOCR2 = GetIntFromString(strOCR2);
            strOCR = GetIntFromString(strOCR);
            strModCheck = GetIntFromString(strModCheck);
            if (CheckIntString(strOCR2) == false)
            {
                strOCR2 = "";
            }
            if (CheckIntString(strOCR) == false)
            {
                strOCR = "";
            }
            if (CheckIntString(strModCheck) == false)
            {
                strModCheck = "";
            }
            // intFillLength is the length taken so far by the start text plus the three parts. It
            // does not include the fill or the check digits.
            intNumLengthCurrent = Convert.ToInt16(strModCheck.Length + strOCR.Length + strOCR2.Length);
            intFillLength = Convert.ToInt16(strStart.Length + intNumLengthCurrent);
            
            //Kolla hur mycket fill som behöver fyllas ut
            intCustomerNumberLength = 0;
            // intCustomerNumberLength is reused from here on to count the trailing check digits.
            // That is 0, 1 for the length digit, 1 for the modulus digit, or 2 for both.
            if (boolCheckLength == boolTrue1)
            {
                intCustomerNumberLength = 1;
            }
            if (boolCheckModulus == boolTrue1)
            {
                intCustomerNumberLength = Convert.ToInt16(intCustomerNumberLength + 1);
            }
            
            // intBillNumberLength is reused as the number of fill digits needed to reach
            // LengthMin. For example, LengthMin 10, start "9", parts of 3 and 2 digits and both
            // checks on gives 10 - (2 + 6) = 2 fill digits. A zero or negative value means no
            // fill.
            intBillNumberLength = Convert.ToInt16(intLengthMin - (intCustomerNumberLength + intFillLength)); // intBillNumberLength kan vara negativ

            if (intBillNumberLength > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill shorter than needed is extended with zeros. A longer one is cut
                    // to its leading characters, so the fill is always exactly the needed length.
                    if (intBillNumberLength > strFill.Length)
                    {
                        short i3Counter = 0;
                        short intMissing = Convert.ToInt16(intBillNumberLength - strFill.Length);

                        if (0 < intMissing)
                        {
                            do
                            {
                                strFill = strFill + "0";
                                i3Counter += 1;
                            }
                            while (i3Counter < intMissing);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, intBillNumberLength);
                    }
                }
                else
                {
                    // A random fill is rebuilt one digit at a time from randNum and ignores the
                    // profile's Fill text.
                    strFill = "";
                    short i4Counter = 0;

                    if (0 < intBillNumberLength)
                    {
                        do
                        {
                            int intCurrentRandom = randNum.Next(0, 9);
                            strFill = strFill + intCurrentRandom.ToString();
                            i4Counter += 1;
                        }
                        while (i4Counter < intBillNumberLength);
                    }
                }
            }
            else
            {
                strFill = "";
            }
            
            //Generera textsträngen
            string strResult = GetOCRwoModCheck(strStart, strOCR2, strOCR, strModCheck, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
            
            // strResult now holds the body plus the optional length digit. The check digit is
            // computed over all of it, and Modulus 0 selects Luhn while 1 selects modulus 11. Any
            // other value adds no check digit even when CheckModulus is set.
            if (boolCheckModulus == boolTrue1)
            {
                //Lägg på Modulus-summa
                if (intModulus == 0)
                {
                    strResult = strResult + GetLuhn(strResult);
                }
                else if (intModulus == 1)
                {
                    // A modulus-11 result of "X" is not a digit. The code changes one digit of the
                    // reference and recomputes, so the final reference stays all digits.
                    string strMod11 = GetMod11(strResult);
                    if (strMod11 == "X")
                    {
                        // When there is fill, its last digit is increased by one, wrapping 9 to 0.
                        // The reference is then rebuilt, so trimming and the length digit are
                        // applied again. For example, fill "00" becomes "01".
                        if (strFill.Length > 0)
                        {
                            short int3Temp = Convert.ToInt16(Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1)) + 1);
                            intCustomerNumberLength = (short)((int3Temp > 9) ? 0 : int3Temp);
                            strFill = strFill.Substring(0, strFill.Length - 1) + intCustomerNumberLength.ToString();
                            strResult = GetOCRwoModCheck(strStart, strOCR2, strOCR, strModCheck, intLengthMax, strFill, intFillPosition, boolCheckLength, true); 
                        }
                        else
                        {
                            // Without fill, the third character from the end of strResult is
                            // increased by one, wrapping 9 to 0, and the last two characters are
                            // kept. With "123456", the "4" becomes "5", giving "123556".
                            short int4Temp = Convert.ToInt16(Convert.ToInt16(strResult.Substring(strResult.Length - 3, 1)) + 1);
                            intBillNumberLength = (short)((int4Temp > 9) ? 0 : int4Temp);
                            strResult = strResult.Substring(0, strResult.Length - 3) + intBillNumberLength.ToString() + strResult.Substring(strResult.Length - 2, 2);
                        }
                        // The check is recomputed once only. A second "X" is appended as it
                        // stands.
                        strMod11 = GetMod11(strResult);
                    }
                    
                    strResult = strResult + strMod11;
                }
            }

            // The length digit, if any, comes before the check digit. The check digit is appended
            // after GetOCRwoModCheck has trimmed, so the trim already left room for it.
            return strResult;
        }
        
        /// <summary>
        /// Joins the start text, the three parts and the fill, cuts the body so the trailing check
        /// digits still fit within intLengthMax, and appends the length digit when boolCheckLength
        /// is set. The modulus flag only reserves room and adds no digit here.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool boolTrue1 = true;
            
            string strOCR;
            short intNumLengthCurrent;
            string[] sqlString;
            string[] sqlString1;
            string[] sqlString2;
            string[] sqlString3;
            

            strOCR = "";
            // FillPosition places the fill: 0 at the end, 1 right after the start text, 2 between
            // the first and second parts, 3 between the second and third parts. Any other value
            // leaves the body empty.
            if (intFillPosition == 0)
            {
                sqlString = new string[] { strStart, ocrString1, ocrString2, ocrString3, strFill };
                strOCR = String.Concat(sqlString);
            }
            else
            {
                if (intFillPosition == 1)
                {
                    sqlString1 = new string[] { strStart, strFill, ocrString1, ocrString2, ocrString3 };
                    strOCR = String.Concat(sqlString1);
                }
                else
                {
                    if (intFillPosition == 2)
                    {
                        sqlString2 = new string[] { strStart, ocrString1, strFill, ocrString2, ocrString3 };
                        strOCR = String.Concat(sqlString2);
                    }
                    else
                    {
                        if (intFillPosition == 3)
                        {
                            sqlString3 = new string[] { strStart, ocrString1, ocrString2, strFill, ocrString3 };
                            strOCR = String.Concat(sqlString3);
                        }
                    }
                }
            }

            //Ta bort OCR-nummer om längden blir för lång
            if (boolCheckLength == boolTrue1)
            {
                // One position is reserved for each trailing check digit. With LengthMax 12 and
                // both checks on, the body is cut to its first 10 characters.
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue1)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            // Cutting keeps the leftmost characters, so digits from the end of the body, such as a
            // trailing fill or the third part, are lost first.
            if (strOCR.Length > intLengthMax)
            {
                strOCR = strOCR.Substring(0, intLengthMax);
            }

            //Lägg på längdkontroll
            if (boolCheckLength == boolTrue1)
            {
                // The length digit stands for the final length of the whole reference, including
                // itself and the modulus digit still to come.
                intNumLengthCurrent = Convert.ToInt16(strOCR.Length + 1);
                if (boolCheckModulus == boolTrue1)
                {
                    intNumLengthCurrent = Convert.ToInt16(intNumLengthCurrent + 1);
                }

                // Only the last decimal digit of the length is written. A length of 12 gives "2"
                // because Substring(1, 1) of "12" is "2", and a length of 7 gives "7".
                if (intNumLengthCurrent < 10)
                {
                    strOCR = strOCR + intNumLengthCurrent.ToString();
                }
                else if (intNumLengthCurrent < 100)
                {
                    strOCR = strOCR + intNumLengthCurrent.ToString().Substring(1, 1);
                }
                else if (intNumLengthCurrent < 1000)
                {
                    strOCR = strOCR + intNumLengthCurrent.ToString().Substring(2, 1);
                }
                else if (intNumLengthCurrent < 10000)
                {
                    strOCR = strOCR + intNumLengthCurrent.ToString().Substring(3, 1);
                }
                else if (intNumLengthCurrent < 100000)
                {
                    strOCR = strOCR + intNumLengthCurrent.ToString().Substring(4, 1);
                }
            }

            // The returned string has no modulus digit. XCreateOCR appends it.
            return strOCR;
        }

        // Logtabell
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection2 = new SqlConnection();
            string[] sqlString;
            SqlCommand sqlCommand;
            SqlDataReader sqlReader;

            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            string sqlString2 = "";
            string newID;
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                DateTime dateCreated = DateTime.Now;

                sqlString2 = "";

                // The creation time is written as text from ConvertToSqlDateTime inside the
                // statement, while title, text and user name go in as parameters. The trailing
                // select of @@identity returns the new Log row's ID in the same round trip.
                sqlString = new string[] { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(", "@Title, @Text, '", this.ConvertToSqlDateTime(dateCreated), "', ", "@UserName); select @@identity as IdentityNo5" };
                sqlString2 = String.Concat(sqlString);
                sqlCommand.CommandText = String.Format(sqlString2, this.Name);
                // Title is cut to 50 characters and text to 99999, and LimitLength turns null into
                // "".
                sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                sqlCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                sqlReader = sqlCommand.ExecuteReader();

                newID = "";
                // Returns the new ID as text. The result is "" when the insert returns no row.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();

                    newID = sqlReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                // A SqlException is reported through SqlExceptionError and gives "", the same
                // value as a missing ID, so callers cannot tell the two apart.
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            return newID;
        }

        /// <summary>
        /// Returns "" for null, the value itself when it fits, or else its first maxLength
        /// characters. For example, LimitLength("abcdef", 4) gives "abcd".
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            if (value == null)
            {
                return "";
            }
            // A maxLength of 0 gives "", and a negative maxLength makes Substring throw.
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        // Customers:
        // Kundgrupp:

        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlConnection2 = new SqlConnection();

            // The result always has at least 10 slots. Unused slots hold "", so callers read
            // entries up to the first "", as AddCustomerGroup does.
            string[] strCustomerGroupID = new string[10];
            int intCount;

            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand1;
            SqlDataReader sqlReader;

            // Pre-filling with "" marks the end of the list even when fewer than 10 groups are
            // found.
            short i1Counter = 0;
            if (0 < strCustomerGroupID.Length)
            {
                do
                {
                    strCustomerGroupID[i1Counter] = "";
                    i1Counter += 1;
                }
                while (i1Counter < strCustomerGroupID.Length);
            }

            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = System.Data.CommandType.Text;


                string sqlString2 = "";

                // The caller's text is appended directly after the active filter, so it must
                // continue the WHERE clause or add ordering, for example " AND Name LIKE 'A%'". It
                // is also passed through String.Format, so any braces in it are treated as format
                // items.
                sqlString2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand1.CommandText = String.Format(sqlString2, this.Name);
                sqlConnection1.Open();
                sqlReader = sqlCommand1.ExecuteReader();

                intCount = 0;
                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read())
                    {
                        // When the next index is past the end, the array is grown through
                        // IncreaseStringArray before the ID is stored.
                        if (intCount >= strCustomerGroupID.Length)
                        {
                            strCustomerGroupID = IncreaseStringArray(strCustomerGroupID, 10);
                        }
                        strCustomerGroupID[intCount] = sqlReader["CustomerGroupID"].ToString();
                        intCount += 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                // On a SqlException, the groups read so far are still returned, with "" in the
                // remaining slots.
                return strCustomerGroupID;
            }
            finally
            {
                sqlConnection1.Close();
            }

            return strCustomerGroupID;
        }

        /// <summary>
        /// Looks up a customer group's ID by exact name. It returns the ID as text, "-1" when no
        /// group has that name, or "" after a SqlException, so callers can tell a missing group
        /// from a failed query.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection sqlConnection2 = new SqlConnection();

            string strCompanyID;

            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            SqlDataReader sqlReader;

            strCompanyID = "";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;


                string sqlString = "";

                sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommand.CommandText = String.Format(sqlString, this.Name);
                sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection1.Open();
                sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();

                    strCompanyID = sqlReader["CustomerGroupID"].ToString();
                }
                else
                {
                    // "-1" marks "not found". Inactive groups still match because Active is not
                    // filtered here.
                    strCompanyID = "-1";
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            return strCompanyID;
        }

        /// <summary>
        /// Links a customer to each listed group, inserting an active CustomerGroupPost row or
        /// reactivating an existing one. Each group processed writes one Update entry for the
        /// customer through InsertLogEntry. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection2 = new SqlConnection();

                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
                SqlCommand sqlCommand1;
                SqlCommand sqlCommand2;
                SqlCommand sqlCommand3;
                SqlDataReader sqlReader1;

                int i1Counter = 0;
                // Processing stops at the end of the array or at the first "" entry, which matches
                // the padding that GetCustomerGroup leaves. It also stops at once when customerID
                // is "".
                while (customerGroupID.Length != 0 && i1Counter < customerGroupID.Length && customerID != "" && customerGroupID[i1Counter] != "")
                {
                    string strCustomerGroupPostID;

                    strCustomerGroupPostID = "";
                    try
                    {
                        sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = System.Data.CommandType.Text;


                        string sqlString1 = "";

                        sqlString1 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        sqlCommand1.CommandText = String.Format(sqlString1, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i1Counter] ?? "");
                        sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConnection1.Open();
                        sqlReader1 = sqlCommand1.ExecuteReader();

                        // Only the first existing link row is used. If several rows link the same
                        // customer and group, only that one is reactivated.
                        if (sqlReader1.HasRows == true)
                        {
                            sqlReader1.Read();

                            strCustomerGroupPostID = sqlReader1["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);

                        // A database error ends the whole loop. Groups later in the array are
                        // skipped, and this group gets no log entry.
                        break;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    // An empty ID means no link row exists yet, so one is inserted. Otherwise the
                    // existing row is set active again, which makes repeated calls with the same
                    // group leave one active row.
                    if (strCustomerGroupPostID == "")
                    {
                        try
                        {
                            sqlCommand3 = new SqlCommand();
                            sqlCommand3.Connection = sqlConnection1;
                            sqlCommand3.CommandType = System.Data.CommandType.Text;


                            string sqlString1 = "";

                            // The new row is created active. The ID returned by @@identity is read
                            // but not passed back to the caller.
                            sqlString1 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            sqlCommand3.CommandText = String.Format(sqlString1, this.Name);
                            sqlCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i1Counter] ?? "");
                            sqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnection1.Open();
                            sqlReader1 = sqlCommand3.ExecuteReader();

                            string newID = "";
                            if (sqlReader1.HasRows == true)
                            {
                                sqlReader1.Read();

                                newID = sqlReader1["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);

                            break;
                        }
                        finally
                        {
                            sqlConnection1.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            sqlCommand2 = new SqlCommand();
                            sqlCommand2.Connection = sqlConnection1;
                            sqlCommand2.CommandType = System.Data.CommandType.Text;


                            string sqlString1 = "";

                            sqlString1 = "";
                            // Reactivating only touches the Active flag of the found row and does
                            // not change its group or customer.
                            sqlString1 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            sqlCommand2.CommandText = String.Format(sqlString1, this.Name);
                            sqlCommand2.Parameters.AddWithValue("@CustomerGroupPostID", strCustomerGroupPostID);
                            sqlConnection1.Open();
                            int intExecCount = sqlCommand2.ExecuteNonQuery();
                        }
                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);

                            break;
                        }
                        finally
                        {
                            sqlConnection1.Close();
                        }
                    }
                    
                    // Logged once per group handled, always as an Update on the Customer table
                    // keyed by customerID.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                    i1Counter += 1;
                }
            }
        }


        // Log:
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1". A null id is kept until the parameter step turns it
            // into "".
            if (id == "")
            {
                id = "-1";
            }

            string[] sqlString;

            // The enum value is converted to its number. That number is both compared against the
            // SqlTransactionType members and written as the logged type.
            short loginSqlTransType = Convert.ToInt16(sqlTransactionType);
            
            // Each transaction type is logged only when the matching flag on loggedInUser is set.
            // Otherwise the method returns "" without touching the database. Types not listed here
            // are always logged.
            if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.Select))
            {
                if (this.loggedInUser.LogSelect == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.MultiSelect))
            {
                if (this.loggedInUser.LogMultiSelect == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.Update))
            {
                if (this.loggedInUser.LogUpdate == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.MultiUpdate))
            {
                if (this.loggedInUser.LogMultiUpdate == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.Insert))
            {
                if (this.loggedInUser.LogInsert == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.MultiInsert))
            {
                if (this.loggedInUser.LogMultiInsert == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.Delete))
            {
                if (this.loggedInUser.LogDelete == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.MultiDelete))
            {
                if (this.loggedInUser.LogMultiDelete == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.SelectAndExport))
            {
                if (this.loggedInUser.LogExport == false)
                {
                    return "";
                }
            }
            else if (loginSqlTransType == Convert.ToInt16(SqlTransactionType.SelectAndPrint))
            {
                if (this.loggedInUser.LogPrint == false)
                {
                    return "";
                }
            }

            SqlConnection sqlConnection2 = new SqlConnection();

            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            SqlDataReader sqlReader;

            string sqlString2 = "", newID;
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                sqlString2 = "";
                // The type number and the current time are written as inline text, while table
                // name, id and user name are parameters. @@identity returns the new
                // SqlTransactionLog row's ID.
                sqlString = new string[] { "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(", "@TableName, @TableID, '", loginSqlTransType.ToString(), "', '", this.ConvertToSqlDateTime(DateTime.Now), "', ", "@UserName", "); select @@identity as IdentityNo7" };
                sqlString2 = String.Concat(sqlString);
                sqlCommand.CommandText = String.Format(sqlString2, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                sqlReader = sqlCommand.ExecuteReader();

                newID = "";
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();

                    newID = sqlReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Returns the new log row ID as text. It returns "" when logging is turned off for
            // this type, when the insert returns no row, or after a SqlException.
            return newID;
        }
    }
}
