/*
 * Builds OCR payment reference numbers from a customer's numbers and an OCR profile chosen by
 * currency and by the customer's company, and holds small database helpers for a general log,
 * customer group links and an operation log. Each database method gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it for each command and closes it in a finally
 * block. SqlException is passed to SqlExceptionError rather than thrown. XCreateOCR works out the
 * parts and the fill, then calls GetOCRwoModCheck to join them and adds a check digit itself.
 * GetCustomerGroup returns ID arrays padded with "", which AddCustomerGroup reads up to the first
 * empty entry, and AddCustomerGroup records each change through InsertLogEntry, which checks
 * loggedInUser's log flags.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class TextDocument : Form
    {
        //OCR-numbers
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // Builds one OCR reference in this order: read the customer's CustomerNumber and
            // OrganisationNumber, read the matching OCR profile, fix part lengths, place the parts
            // in positional slots, work out the fill, join everything with GetOCRwoModCheck, then
            // append a modulus check digit if the profile asks for one. Returns "" if either query
            // throws SqlException.
            bool boolTrue = true;

            SqlConnection sqlConnection1 = new SqlConnection();
            // The same connection object is opened and closed around each of the two queries. The
            // finally blocks close it, which lets the second Open succeed.
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string strCustomerNumber = "";
            string strCompanyNumber = "";
            string strOCRBillNumber;
            string strOCRCustomerNumber;
            string strOCRCompanyNumber;
            string strOCR;
            string strOCRAll;
            short n;
            short checkSum;
            short intOCRProfileCustomerNumberOrder;
            short intOCRProfileBillNumberOrder;
            short intOCRProfileCompanyNumberOrder;
            string strStartNumber;

            SqlCommand myCommand = new SqlCommand();
            SqlDataReader myReader;
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT "
                    + " CustomerNumber, OrganisationNumber"
                    + " FROM Customer WHERE CustomerID = @CustomerID";
                // string.Format only changes text that holds placeholders such as {0}, and this
                // SQL has none, so the command text passes through unchanged and this.Name is not
                // inserted. The same holds for every command in this file.
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                // If no customer row matches, both numbers stay "". A part built from them is then
                // empty or, when its fixed length is on, all zeros (for example "00000" for length
                // 5).
                if (myReader.HasRows)
                {
                    myReader.Read();
                    strCustomerNumber = myReader["CustomerNumber"].ToString();
                    strCompanyNumber = myReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException SQLException)
            {
                SqlExceptionError(SQLException); return "";
            }
            finally
            {
                myConnection.Close();
            }

            // These defaults apply when no profile row matches: only the bill number is used, in
            // slot 1, with no length fixing, a minimum of 5 and a maximum of 12 characters, zero
            // fill at the end and no check digits.
            bool boolOCRProfileCustomerNumber = false;
            bool boolOCRProfileBillNumber = true;
            bool boolOCRProfileCompanyNumber = false;
            intOCRProfileCustomerNumberOrder = 0;
            intOCRProfileBillNumberOrder = 1;
            intOCRProfileCompanyNumberOrder = 0;

            bool boolOCRProfileCustomerNumberLength = false;
            bool boolOCRProfileBillNumberLength = false;
            bool boolOCRProfileCompanyNumberLength = false;
            short intOCRProfileCustomerNumberLengthInt = 5;
            short intOCRProfileBillNumberLengthInt = 5;
            short intOCRProfileCompanyNumberLengthInt = 5;

            short intOCRProfileLengthMin = 5;
            short intOCRProfileLengthMax = 12;
            strStartNumber = "";
            string strOCRFill = "000000000000000";
            short intOCRProfileFillPosition = 0;

            bool boolOCRProfileFillRandom = false;
            bool boolOCRProfileCheckLength = false;
            bool boolOCRProfileCheckModulus = false;
            short intOCRProfileModulus = 0;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                string[] myArray = new string[5];
                // The profile is found through its company link and its currency link, all rows
                // with Active = 'True', joined to the customer's CompanyID. If several profiles
                // match, only the first row read is used.
                myArray[0] = "SELECT "
                            + "OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,"
                            + "OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,"
                            + "OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,"
                            + "OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,"
                            + "OCRProfile.LengthMin,OCRProfile.LengthMax,"
                            + "OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,"
                            + "OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus "
                            + "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer "
                            + "WHERE "
                            + " OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID"
                            + " AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID"
                            + " AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ";
                myArray[1] = "@Currency";
                myArray[2] = " AND Customer.CustomerID = ";
                myArray[3] = "@CustomerID";
                myArray[4] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                strSQL = myArray[0] + myArray[1] + myArray[2] + myArray[3] + myArray[4];
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                // Every column is read as text and converted. The flags must hold text that
                // Convert.ToBoolean accepts, such as "True" or "False", and the numeric columns
                // must hold whole numbers within short range.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    boolOCRProfileCustomerNumber = System.Convert.ToBoolean(myReader["CustomerNumber"].ToString());
                    boolOCRProfileBillNumber = System.Convert.ToBoolean(myReader["BillNumber"].ToString());
                    boolOCRProfileCompanyNumber = System.Convert.ToBoolean(myReader["OrganisationNumber"].ToString());
                    intOCRProfileCustomerNumberOrder = System.Convert.ToInt16(myReader["CustomerNumberOrder"].ToString());
                    intOCRProfileBillNumberOrder = System.Convert.ToInt16(myReader["BillNumberOrder"].ToString());
                    intOCRProfileCompanyNumberOrder = System.Convert.ToInt16(myReader["OrganisationNumberOrder"].ToString());
                    boolOCRProfileCustomerNumberLength = System.Convert.ToBoolean(myReader["CustomerNumberLength"].ToString());
                    boolOCRProfileBillNumberLength = System.Convert.ToBoolean(myReader["BillNumberLength"].ToString());
                    boolOCRProfileCompanyNumberLength = System.Convert.ToBoolean(myReader["OrganisationNumberLength"].ToString());
                    intOCRProfileCustomerNumberLengthInt = System.Convert.ToInt16(myReader["CustomerNumberLengthInt"].ToString());
                    intOCRProfileBillNumberLengthInt = System.Convert.ToInt16(myReader["BillNumberLengthInt"].ToString());
                    intOCRProfileCompanyNumberLengthInt = System.Convert.ToInt16(myReader["OrganisationNumberLengthInt"].ToString());
                    intOCRProfileLengthMin = System.Convert.ToInt16(myReader["LengthMin"].ToString());
                    intOCRProfileLengthMax = System.Convert.ToInt16(myReader["LengthMax"].ToString());
                    strStartNumber = myReader["StartFill"].ToString();
                    strOCRFill = myReader["Fill"].ToString();
                    intOCRProfileFillPosition = System.Convert.ToInt16(myReader["FillPosition"].ToString());
                    boolOCRProfileFillRandom = System.Convert.ToBoolean(myReader["FillRandom"].ToString());
                    boolOCRProfileCheckLength = System.Convert.ToBoolean(myReader["CheckLength"].ToString());
                    boolOCRProfileCheckModulus = System.Convert.ToBoolean(myReader["CheckModulus"].ToString());
                    intOCRProfileModulus = System.Convert.ToInt16(myReader["Modulus"].ToString());
                }
            }
            catch (SqlException SQLException)
            {
                SqlExceptionError(SQLException); return "";
            }
            finally
            {
                myConnection.Close();
            }

            strOCRCustomerNumber = "";
            strOCRBillNumber = "";
            strOCRCompanyNumber = "";

            // When length fixing is on, a part that is too long keeps its rightmost characters and
            // a part that is too short is left-padded with zeros. Example with length 5: "1234567"
            // becomes "34567" and "42" becomes "00042".
            if (boolOCRProfileCustomerNumberLength == boolTrue)
            {
                if (strCustomerNumber.Length > intOCRProfileCustomerNumberLengthInt)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intOCRProfileCustomerNumberLengthInt, intOCRProfileCustomerNumberLengthInt);
                }
                else if (strCustomerNumber.Length < intOCRProfileCustomerNumberLengthInt)
                {
                    string strZeroFill = "";
                    for (short i = 0; i < (intOCRProfileCustomerNumberLengthInt - strCustomerNumber.Length); i++)
                    {
                        strZeroFill = strZeroFill + "0";
                    }
                    strCustomerNumber = strZeroFill + strCustomerNumber;
                }
            }
            // The bill number follows the same rule. billNumber must not be null when its length
            // fixing is on, because its Length is read.
            if (boolOCRProfileBillNumberLength == boolTrue)
            {
                if (billNumber.Length > intOCRProfileBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intOCRProfileBillNumberLengthInt, intOCRProfileBillNumberLengthInt);
                }
                else if (billNumber.Length < intOCRProfileBillNumberLengthInt)
                {
                    string strZeroFill = "";
                    for (short i = 0; i < (intOCRProfileBillNumberLengthInt - billNumber.Length); i++)
                    {
                        strZeroFill = strZeroFill + "0";
                    }
                    billNumber = strZeroFill + billNumber;
                }
            }
            if (boolOCRProfileCompanyNumberLength == boolTrue)
            {
                if (strCompanyNumber.Length > intOCRProfileCompanyNumberLengthInt)
                {
                    strCompanyNumber = strCompanyNumber.Substring(strCompanyNumber.Length - intOCRProfileCompanyNumberLengthInt, intOCRProfileCompanyNumberLengthInt);
                }
                else if (strCompanyNumber.Length < intOCRProfileCompanyNumberLengthInt)
                {
                    string strZeroFill = "";
                    for (short i = 0; i < (intOCRProfileCompanyNumberLengthInt - strCompanyNumber.Length); i++)
                    {
                        strZeroFill = strZeroFill + "0";
                    }
                    strCompanyNumber = strZeroFill + strCompanyNumber;
                }
            }

            // The three result variables are positional slots 1, 2 and 3, whatever their names
            // say. Each slot takes the enabled part whose order number matches it. When two parts
            // claim a slot, the customer number wins over the bill number, and the bill number
            // wins over the organisation number. An enabled part with an order outside 1–3 is
            // dropped. Example: customer order 2 and bill order 1 give slot 1 = bill number and
            // slot 2 = customer number.
            if (boolOCRProfileCustomerNumber == boolTrue && intOCRProfileCustomerNumberOrder == 1)
            {
                strOCRCustomerNumber = strCustomerNumber;
            }
            else
            {
                if (boolOCRProfileBillNumber == boolTrue && intOCRProfileBillNumberOrder == 1)
                {
                    strOCRCustomerNumber = billNumber;
                }
                else if (boolOCRProfileCompanyNumber == boolTrue && intOCRProfileCompanyNumberOrder == 1)
                {
                    strOCRCustomerNumber = strCompanyNumber;
                }
            }
            if (boolOCRProfileCustomerNumber == boolTrue && intOCRProfileCustomerNumberOrder == 2)
            {
                strOCRBillNumber = strCustomerNumber;
            }
            else
            {
                if (boolOCRProfileBillNumber == boolTrue && intOCRProfileBillNumberOrder == 2)
                {
                    strOCRBillNumber = billNumber;
                }
                else if (boolOCRProfileCompanyNumber == boolTrue && intOCRProfileCompanyNumberOrder == 2)
                {
                    strOCRBillNumber = strCompanyNumber;
                }
            }
            if (boolOCRProfileCustomerNumber == boolTrue && intOCRProfileCustomerNumberOrder == 3)
            {
                strOCRCompanyNumber = strCustomerNumber;
            }
            else
            {
                if (boolOCRProfileBillNumber == boolTrue && intOCRProfileBillNumberOrder == 3)
                {
                    strOCRCompanyNumber = billNumber;
                }
                else if (boolOCRProfileCompanyNumber == boolTrue && intOCRProfileCompanyNumberOrder == 3)
                {
                    strOCRCompanyNumber = strCompanyNumber;
                }
            }
            // Each slot is passed through GetIntFromString, and the slot is set to "" if
            // CheckIntString rejects the result. After this step a slot is either empty or has
            // passed CheckIntString.
            strOCRCustomerNumber = GetIntFromString(strOCRCustomerNumber);
            strOCRBillNumber = GetIntFromString(strOCRBillNumber);
            strOCRCompanyNumber = GetIntFromString(strOCRCompanyNumber);
            if (CheckIntString(strOCRCustomerNumber) == false)
            {
                strOCRCustomerNumber = "";
            }
            if (CheckIntString(strOCRBillNumber) == false)
            {
                strOCRBillNumber = "";
            }
            if (CheckIntString(strOCRCompanyNumber) == false)
            {
                strOCRCompanyNumber = "";
            }
            // exLength counts every character placed before the fill is added: the start number
            // plus the three slots.
            int intLength = strOCRBillNumber.Length + strOCRCompanyNumber.Length + strOCRCustomerNumber.Length;
            short exLength = (short)(strStartNumber.Length + intLength);

            // checkSum is the number of check digits that will be added later, from 0 to 2: one
            // for length and one for modulus.
            checkSum = 0;
            if (boolOCRProfileCheckLength == boolTrue)
            {
                checkSum = 1;
            }
            if (boolOCRProfileCheckModulus == boolTrue)
            {
                checkSum = (short)(checkSum + 1);
            }

            // n is how many fill characters are needed to reach the profile minimum. Example:
            // LengthMin 10, start "", slots holding 6 digits in total and both checks on give n =
            // 10 − (2 + 6) = 2.
            n = (short)(intOCRProfileLengthMin - (checkSum + exLength));

            if (n > 0)
            {
                if (!(boolOCRProfileFillRandom))
                {
                    // Fixed fill is made exactly n characters long. It is cut from the left when
                    // the profile fill is longer than n, or padded with zeros on the right when it
                    // is shorter.
                    if (n > strOCRFill.Length)
                    {
                        short intFillCount = (short)(n - strOCRFill.Length);
                        for (short i = 0; i < intFillCount; i++)
                        {
                            strOCRFill = strOCRFill + "0";
                        }
                    }
                    else
                    {
                        strOCRFill = strOCRFill.Substring(0, n);
                    }
                }
                else
                {
                    // Random fill ignores the profile's fill text and builds n digits from
                    // randNum.
                    strOCRFill = "";
                    for (short i = 0; i < n; i++)
                    {
                        System.Int32 iRet = randNum.Next(0, 9);
                        strOCRFill = strOCRFill + iRet.ToString();
                    }
                }
            }
            else
            {
                // When the fixed parts plus the check digits already reach the minimum, no fill is
                // used at all.
                strOCRFill = "";
            }

            // strOCR now holds the start number, the slots and the fill, cut so the check digits
            // still fit within LengthMax, plus the length digit if that check is on. The modulus
            // digit is appended below.
            strOCR = GetOCRwoModCheck(strStartNumber, strOCRCustomerNumber, strOCRBillNumber, strOCRCompanyNumber, intOCRProfileLengthMax, strOCRFill, intOCRProfileFillPosition, boolOCRProfileCheckLength, boolOCRProfileCheckModulus);
            if (boolOCRProfileCheckModulus == boolTrue)
            {
                if (intOCRProfileModulus == 0)
                {
                    // Modulus 0 appends GetLuhn's result. A Modulus value other than 0 or 1
                    // appends nothing, even when CheckModulus is on.
                    strOCRAll = GetLuhn(strOCR);
                    strOCR = strOCR + strOCRAll;
                }
                else if (intOCRProfileModulus == 1)
                {
                    // When GetMod11 returns "X", one digit of the reference is changed so a digit
                    // can be appended. If there is fill, its last digit is incremented, with 9
                    // wrapping to 0 (fill "05" becomes "06"), and the reference is rebuilt.
                    // Without fill, the third character from the end of strOCR is incremented in
                    // place. GetMod11 then runs once more, and its result is appended.
                    string temp = GetMod11(strOCR);
                    if (temp == "X")
                    {
                        if (strOCRFill.Length > 0)
                        {
                            n = (System.Convert.ToInt16(strOCRFill.Substring(strOCRFill.Length - 1, 1)));
                            n = (short)(n + 1);
                            if (n > 9)
                            {
                                n = 0;
                            }
                            strOCRFill = strOCRFill.Substring(0, strOCRFill.Length - 1) + n;
                            strOCR = GetOCRwoModCheck(strStartNumber, strOCRCustomerNumber, strOCRBillNumber, strOCRCompanyNumber, intOCRProfileLengthMax, strOCRFill, intOCRProfileFillPosition, boolOCRProfileCheckLength, true);
                        }
                        else
                        {
                            // This branch needs strOCR to be at least three characters long, with
                            // a digit in the third position from the end. Otherwise Substring or
                            // ToInt16 throws. The last two characters are kept unchanged.
                            n = (System.Convert.ToInt16(strOCR.Substring(strOCR.Length - 3, 1)));
                            n = (short)(n + 1);
                            if (n > 9)
                            {
                                n = 0;
                            }
                            strOCR = strOCR.Substring(0, strOCR.Length - 3) + n + strOCR.Substring(strOCR.Length - 2, 2);
                        }
                        temp = GetMod11(strOCR);
                    }
                    strOCR = strOCR + temp;
                }

            }
            return strOCR;
        }

        /// <summary>
        /// Joins the start number, the three slots and the fill. intFillPosition places the fill: 0
        /// at the end, 1 after the start, 2 after slot 1, 3 after slot 2. Any other value leaves
        /// the result "". The result is then cut to fit the check digits and, if enabled, gets the
        /// length digit appended.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool boolTrue = true;
            string strResult = "";
            if (intFillPosition == 0)
            {
                strResult = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                string[] myArray = new string[5];
                myArray[0] = strStart;
                myArray[1] = strFill;
                myArray[2] = ocrString1;
                myArray[3] = ocrString2;
                myArray[4] = ocrString3;
                strResult = myArray[0] + myArray[1] + myArray[2] + myArray[3] + myArray[4];
            }
            else if (intFillPosition == 2)
            {
                string[] myArray = new string[5];
                myArray[0] = strStart;
                myArray[1] = ocrString1;
                myArray[2] = strFill;
                myArray[3] = ocrString2;
                myArray[4] = ocrString3;
                strResult = myArray[0] + myArray[1] + myArray[2] + myArray[3] + myArray[4];
            }
            else if (intFillPosition == 3)
            {
                string[] myArray = new string[5];
                myArray[0] = strStart;
                myArray[1] = ocrString1;
                myArray[2] = ocrString2;
                myArray[3] = strFill;
                myArray[4] = ocrString3;
                strResult = myArray[0] + myArray[1] + myArray[2] + myArray[3] + myArray[4];
            }
            // One place is reserved for each enabled check digit, so the final length stays at
            // most intLengthMax once the caller appends the modulus digit. Example: max 12 with
            // both checks cuts the body to 10.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (strResult.Length > intLengthMax)
            {
                // Truncation keeps the leftmost characters, so the trailing slot or fill placed at
                // the end is lost first.
                strResult = strResult.Substring(0, intLengthMax);
            }
            if (boolCheckLength == boolTrue)
            {
                // The length digit is the last decimal digit of the final total length, counting
                // the length digit itself and the modulus digit still to come. Examples: a
                // 10-character body with both checks gives n = 12 and appends "2"; a 7-character
                // body with only the length check gives n = 8 and appends "8".
                short n = (short)(strResult.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    n = (short)(n + 1);
                }
                // Every branch appends the last character of n's decimal text. Because n is a
                // short, every positive value falls into one of these branches.
                if (n < 10)
                {
                    short i = n;
                    strResult = strResult + i.ToString();

                }
                else if (n < 100)
                {
                    short o = n;
                    strResult = strResult + o.ToString().Substring(1, 1);

                }
                else if (n < 1000)
                {
                    short p = n;
                    strResult = strResult + p.ToString().Substring(2, 1);
                }
                else if (n < 10000)
                {
                    short q = n;
                    strResult = strResult + q.ToString().Substring(3, 1);
                }
                else if (n < 100000)
                {
                    short r = n;
                    strResult = strResult + r.ToString().Substring(4, 1);
                }
            }
            return strResult;
        }






        //Log
        private string LogSaveNew(string title, string text)
        {
            // Writes one Log row with the title, the text, the current local time and the
            // logged-in user's name. Returns the new row's identity as text, or "" if no row came
            // back or on SqlException.
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string[] myArray = new string[9];

            SqlCommand myCommand = new SqlCommand();
            SqlDataReader myReader;
            string strSQL = "";
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                DateTime dateTime = DateTime.Now;
                strSQL = "";

                string strTitle = title ?? "";
                // Null title or text becomes "". The title is cut to its first 50 characters and
                // the text to its first 99999.
                if (strTitle.Length > 50)
                {
                    strTitle = strTitle.Substring(0, 50);
                }
                string strText = text ?? "";
                if (strText.Length > 99999)
                {
                    strText = strText.Substring(0, 99999);
                }

                myArray[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                myArray[1] = "@Title";
                myArray[2] = ", ";
                myArray[3] = "@Text";
                myArray[4] = ", '";
                // The timestamp is built into the SQL as a quoted literal from
                // ConvertToSqlDateTime, while the title, text and user name are sent as
                // parameters.
                myArray[5] = ConvertToSqlDateTime(dateTime);
                myArray[6] = "', ";
                myArray[7] = "@UserName";
                // The batch ends with select @@identity, so ExecuteReader returns the new ID as
                // column IdentityNo5 in the same round trip.
                myArray[8] = "); select @@identity as IdentityNo5";
                strSQL = myArray[0] + myArray[1] + myArray[2] + myArray[3] + myArray[4] + myArray[5] + myArray[6] + myArray[7] + myArray[8];

                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@Title", strTitle);
                myCommand.Parameters.AddWithValue("@Text", strText);
                myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                string strResult = "";
                if (myReader.HasRows)
                {
                    myReader.Read();
                    strResult = myReader["IdentityNo5"].ToString();
                }
                return strResult;
            }
            catch (SqlException SQLException)
            {
                SqlExceptionError(SQLException); return "";
            }
            finally
            {
                myConnection.Close();
            }
        }






        //CustomerGroup
        private string[] GetCustomerGroup(string sqlString)
        {
            // Returns the IDs of active customer groups that also satisfy the caller's extra SQL.
            // The array always has at least 10 entries, and unused entries are "", so callers read
            // until the first empty entry.
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string[] strResult = new string[10];
            for (short i = 0; i < strResult.Length; i++)
            {
                strResult[i] = "";
            }

            SqlCommand myCommand = new SqlCommand();
            SqlDataReader myReader;
            string strSQL = "";
            int i2;
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strSQL = "";
                // sqlString is appended word for word after the Active condition, so it must be ""
                // or start with a separator such as " AND ..." or " ORDER BY ...". Because the
                // text then goes through string.Format, any brace in sqlString is read as format
                // syntax.
                strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                i2 = 0;
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Once the array is full, IncreaseStringArray is called with 10 before the
                        // next ID is stored. This makes room for any number of rows.
                        if (i2 >= strResult.Length)
                        {
                            strResult = IncreaseStringArray(strResult, 10);
                        }
                        strResult[i2] = myReader["CustomerGroupID"].ToString();
                        i2++;
                    }
                }
            }
            catch (SqlException SQLException)
            {
                // On SqlException, the IDs read so far are returned, padded as usual.
                SqlExceptionError(SQLException); return strResult;
            }
            finally
            {
                myConnection.Close();
            }
            return strResult;
        }

        private string GetCustomerGroupID(string name)
        {
            // Looks up a group's ID by exact name, whether or not the group is active, and reads
            // only the first match. Returns "-1" when no group has that name and "" on
            // SqlException, so callers can tell "not found" apart from a failed query.
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string stringResult = "";

            SqlCommand myCommand = new SqlCommand();
            SqlDataReader myReader;
            string strSQL = "";
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strSQL = "";
                strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@Name", name ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    stringResult = myReader["CustomerGroupID"].ToString();
                }
                else
                {
                    stringResult = "-1";
                }
                return stringResult;
            }
            catch (SqlException SQLException)
            {
                SqlExceptionError(SQLException); return "";
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Links a customer to each group ID in the array and writes an Update entry for the
        /// Customer table after each group. Does nothing when the array is null.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection1 = new SqlConnection();
                SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

                string[] strInsert;
                string[] myArray;
                // The loop stops at the first "" entry, which matches the padding in
                // GetCustomerGroup's arrays. It runs zero times when customerID is "".
                for (int i = 0; (i < customerGroupID.Length) && (customerID != "") && (customerGroupID[i] != ""); i++)
                {

                    SqlCommand myCommand = new SqlCommand();
                    SqlDataReader myReader;
                    string strID = "";
                    try
                    {
                        myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = CommandType.Text;
                        string strSQL = "";

                        myArray = new string[5];
                        myArray[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = ";
                        myArray[1] = "@CustomerGroupID";
                        myArray[2] = " AND CustomerID = ";
                        myArray[3] = "@CustomerID";
                        myArray[4] = "";
                        strSQL = myArray[0] + myArray[1] + myArray[2] + myArray[3] + myArray[4];

                        myCommand.CommandText = string.Format(strSQL, this.Name);
                        myCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        myConnection.Open();
                        myReader = myCommand.ExecuteReader();
                        // strID stays "" when this customer and group are not linked yet, which
                        // selects the insert branch below.
                        if (myReader.HasRows)
                        {
                            myReader.Read();
                            strID = myReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException SQLException)
                    {
                        // break leaves the whole loop, so the remaining groups and this group's
                        // log entry are skipped. The finally block still closes the connection
                        // first.
                        SqlExceptionError(SQLException);
                        break;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                    if (strID == "")
                    {
                        try
                        {
                            myCommand = new SqlCommand();
                            myCommand.Connection = myConnection;
                            myCommand.CommandType = CommandType.Text;
                            string strSQL = "";

                            strInsert = new string[6];
                            // A new link row is created already active. Its identity comes back in
                            // the same batch as column IdentityNo6.
                            strInsert[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                            strInsert[1] = "True', ";
                            strInsert[2] = "@CustomerGroupID";
                            strInsert[3] = ", ";
                            strInsert[4] = "@CustomerID";
                            strInsert[5] = "); select @@identity as IdentityNo6";
                            strSQL = strInsert[0] + strInsert[1] + strInsert[2] + strInsert[3] + strInsert[4] + strInsert[5];

                            myCommand.CommandText = string.Format(strSQL, this.Name);
                            myCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            myConnection.Open();
                            myReader = myCommand.ExecuteReader();
                            string strResult = "";
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                strResult = myReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException SQLException)
                        {
                            SqlExceptionError(SQLException);
                            break;
                        }
                        finally
                        {
                            myConnection.Close();
                        }

                    }
                    else
                    {
                        try
                        {
                            myCommand = new SqlCommand();
                            myCommand.Connection = myConnection;
                            myCommand.CommandType = CommandType.Text;
                            string strSQL = "";

                            // A link row that already exists, active or not, is set active again
                            // rather than inserted a second time. This method therefore never adds
                            // a second row for a pair it found.
                            strSQL = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            myCommand.CommandText = string.Format(strSQL, this.Name);
                            myCommand.Parameters.AddWithValue("@CustomerGroupPostID", strID);
                            myConnection.Open();
                            int i2 = myCommand.ExecuteNonQuery();
                        }
                        catch (SqlException SQLException)
                        {
                            SqlExceptionError(SQLException);
                            break;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                    }
                    // One entry is written for each processed group, so linking a customer to
                    // three groups records three Update entries with the same customer ID, each
                    // subject to the user's LogUpdate flag.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                }
            }
        }





        //SqlTransactionLog
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // Adds a SqlTransactionLog row with the table, row ID, operation code, current time
            // and user name, unless the logged-in user's flag for that code is off. Returns the
            // new identity, or "" when skipped or on SqlException. An empty ID is stored as "-1".
            if (id == "")
            {
                id = "-1";
            }

            string[] strInsert;
            // The enum's numeric value is the operation code. Codes 1 to 10 are each tied to one
            // flag on loggedInUser, and a code outside 1–10 is always logged.
            short intSqlTransactionType = System.Convert.ToInt16(sqlTransactionType);
            if ((intSqlTransactionType == 1 && !loggedInUser.LogSelect) ||
                (intSqlTransactionType == 2 && !loggedInUser.LogMultiSelect) ||
                (intSqlTransactionType == 3 && !loggedInUser.LogUpdate) ||
                (intSqlTransactionType == 4 && !loggedInUser.LogMultiUpdate) ||
                (intSqlTransactionType == 5 && !loggedInUser.LogInsert) ||
                (intSqlTransactionType == 6 && !loggedInUser.LogMultiInsert) ||
                (intSqlTransactionType == 7 && !loggedInUser.LogDelete) ||
                (intSqlTransactionType == 8 && !loggedInUser.LogMultiDelete) ||
                (intSqlTransactionType == 9 && !loggedInUser.LogExport) ||
                (intSqlTransactionType == 10 && !loggedInUser.LogPrint))
                return "";

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            SqlCommand myCommand = new SqlCommand();
            SqlDataReader myReader;
            string strSQL = "";
            string strResult = "";
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strSQL = "";
                strInsert = new string[12];
                strInsert[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                strInsert[1] = "@TableName";
                strInsert[2] = ", ";
                strInsert[3] = "@TableID";
                strInsert[4] = ", '";
                // The operation code and the timestamp are built into the SQL as quoted literals,
                // while the table name, ID and user name are sent as parameters.
                strInsert[5] = "" + intSqlTransactionType;
                strInsert[6] = "', '";
                DateTime dateTime = DateTime.Now;
                strInsert[7] = ConvertToSqlDateTime(dateTime);
                strInsert[8] = "', ";
                strInsert[9] = "@UserName";
                strInsert[10] = "";
                // Ending the batch with select @@identity returns the new row's ID as IdentityNo7
                // from the same ExecuteReader call.
                strInsert[11] = "); select @@identity as IdentityNo7";
                 strSQL = strInsert[0] + strInsert[1] + strInsert[2] + strInsert[3] + strInsert[4] + strInsert[5] + strInsert[6] + strInsert[7] + strInsert[8] + strInsert[9] + strInsert[10] + strInsert[11];
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@TableName", table ?? "");
                myCommand.Parameters.AddWithValue("@TableID", id ?? "");
                myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    strResult = myReader["IdentityNo7"].ToString();
                }
                return strResult;
            }
            catch (SqlException SQLException)
            {
                SqlExceptionError(SQLException); return "";
            }
            finally
            {
                myConnection.Close();
            }
        }
    }
}
