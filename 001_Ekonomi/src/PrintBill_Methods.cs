/*
 * Builds the OCR payment reference for a bill from the customer's numbers and the OCR profile
 * linked to the customer's company and the bill currency, and wraps the SQL Server reads and
 * writes used for logging and customer groups. Each database method takes a connection from
 * ConnectToDatabase(databaseConnection2), opens it around one command and closes it in finally. A
 * SqlException is passed to SqlExceptionError, and the method then returns an empty or partial
 * result. XCreateOCR relies on GetOCRwoModCheck to join, trim and length-stamp the digits before
 * it appends the check digit. AddCustomerGroup takes ID arrays shaped like GetCustomerGroup's and
 * records each change through InsertLogEntry.
 */
using System;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
    public partial class PrintBill : Form
    {
        /// <summary>
        /// Returns the OCR string for billNumber, or "" when either database read throws a
        /// SqlException. The customer's numbers are read first and the profile settings second. If
        /// either query finds no row, the empty numbers or the defaults set below are used instead,
        /// so with no active profile the bill number alone is used, padded with zeros to at least 5
        /// characters and cut to at most 12, with no check digit.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolCustomerNumber, boolBillNumber, boolOrganisationNumber, boolCustomerNumberLength, boolBillNumberLength, boolOrganisationNumberLength, boolCheckLength, boolCheckModulus;
            short intCustomerNumberOrder, intBillNumberOrder, intOrganisationNumberOrder, intCustomerNumberLengthInt, intBillNumberLengthInt, intOrganisationNumberLengthInt, intLengthTotal, intLengthMin, intLengthMax, intFillPosition, intSumAll, intFillIncrease, intModulus, intCheckDigits, intCounter, intMissing;
            string strCustomerNumber, strOrganisationNumber, strOcrPart1, strOcrPart2, strOcrPart3, strResult, strStart, strFill, strSql, strZeros, strMod11;
            string[] strSqlString;
            System.Data.SqlClient.SqlConnection objSqlConnection;
            System.Data.SqlClient.SqlCommand objSqlCommand;
            System.Data.SqlClient.SqlDataReader objSqlDataReader;
            bool boolFillRandom;
            int intRandomNumber;

            objSqlConnection = new System.Data.SqlClient.SqlConnection();

            // This connection replaces the one created just above. The same object is opened and
            // closed once per query, and SqlConnection allows Open again after Close.
            objSqlConnection = ConnectToDatabase(databaseConnection2);

            strCustomerNumber = "";
            strOrganisationNumber = "";

            try
            {
                objSqlCommand = new System.Data.SqlClient.SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = System.Data.CommandType.Text;

                strSql = "";
                strSql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                objSqlCommand.CommandText = string.Format(strSql, Name);
                objSqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                objSqlConnection.Open();

                objSqlDataReader = objSqlCommand.ExecuteReader();

                // Only the first row is read. When no customer matches, both numbers stay "" and
                // later yield empty parts or, with a fixed length, all zeros.
                if (objSqlDataReader.HasRows)
                {
                    objSqlDataReader.Read();
                    // A NULL column comes back as "" through ToString, the same as a missing
                    // customer.
                    strCustomerNumber = objSqlDataReader["CustomerNumber"].ToString();
                    strOrganisationNumber = objSqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                // The finally block also runs after a SqlException, so the connection is always
                // closed before the method returns or reopens it for the profile query.
                objSqlConnection.Close();
            }

            // Set default
            boolCustomerNumber = false;
            boolBillNumber = true;
            boolOrganisationNumber = false;
            intCustomerNumberOrder = 0;
            intBillNumberOrder = 1;
            intOrganisationNumberOrder = 0;
            boolCustomerNumberLength = false;
            boolBillNumberLength = false;
            boolOrganisationNumberLength = false;
            intCustomerNumberLengthInt = 5;
            intBillNumberLengthInt = 5;
            intOrganisationNumberLengthInt = 5;
            intLengthMin = 5;
            intLengthMax = 12;
            strStart = "";
            // The default fill is fifteen zeros. It is later cut to exactly the number of
            // characters needed to reach the minimum length, or extended with zeros when fifteen
            // are too few.
            strFill = "000000000000000";
            intFillPosition = 0;
            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            intModulus = 0;


            try
            {
                objSqlCommand = new System.Data.SqlClient.SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = System.Data.CommandType.Text;

                strSql = "";
                strSqlString = new string[5];
                // The query joins active OCRProfile rows to an active company link for the
                // customer's company and an active currency link for this currency. Customer is
                // joined only to reach its CompanyID, and currency and customer ID go in as
                // parameters.
                strSqlString[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ";
                strSqlString[1] = "@Currency";
                strSqlString[2] = " AND Customer.CustomerID = ";
                strSqlString[3] = "@CustomerID";
                strSqlString[4] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                strSql = string.Concat(strSqlString);

                objSqlCommand.CommandText = string.Format(strSql, Name);
                objSqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                objSqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                objSqlConnection.Open();

                objSqlDataReader = objSqlCommand.ExecuteReader();

                if (objSqlDataReader.HasRows)
                {
                    // Only the first matching profile row is used, so with several active profiles
                    // for one company and currency the row the server returns first wins. Each
                    // column goes through ToString and Convert, so bit columns arrive as "True" or
                    // "False". A NULL column becomes "", which makes Convert throw a
                    // FormatException that the SqlException handler does not catch.
                    objSqlDataReader.Read();
                    boolCustomerNumber = (bool)Convert.ToBoolean(objSqlDataReader["CustomerNumber"].ToString());
                    boolBillNumber = (bool)Convert.ToBoolean(objSqlDataReader["BillNumber"].ToString());
                    boolOrganisationNumber = (bool)Convert.ToBoolean(objSqlDataReader["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = (short)Convert.ToInt16(objSqlDataReader["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = (short)Convert.ToInt16(objSqlDataReader["BillNumberOrder"].ToString());
                    intOrganisationNumberOrder = (short)Convert.ToInt16(objSqlDataReader["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = (bool)Convert.ToBoolean(objSqlDataReader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = (bool)Convert.ToBoolean(objSqlDataReader["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = (bool)Convert.ToBoolean(objSqlDataReader["OrganisationNumberLength"].ToString());
                    intCustomerNumberLengthInt = (short)Convert.ToInt16(objSqlDataReader["CustomerNumberLengthInt"].ToString());
                    intBillNumberLengthInt = (short)Convert.ToInt16(objSqlDataReader["BillNumberLengthInt"].ToString());
                    intOrganisationNumberLengthInt = (short)Convert.ToInt16(objSqlDataReader["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = (short)Convert.ToInt16(objSqlDataReader["LengthMin"].ToString());
                    intLengthMax = (short)Convert.ToInt16(objSqlDataReader["LengthMax"].ToString());
                    strStart = (string)objSqlDataReader["StartFill"].ToString();
                    strFill = (string)objSqlDataReader["Fill"].ToString();
                    intFillPosition = (short)Convert.ToInt16(objSqlDataReader["FillPosition"].ToString());
                    boolFillRandom = (bool)Convert.ToBoolean(objSqlDataReader["FillRandom"].ToString());
                    boolCheckLength = (bool)Convert.ToBoolean(objSqlDataReader["CheckLength"].ToString());
                    boolCheckModulus = (bool)Convert.ToBoolean(objSqlDataReader["CheckModulus"].ToString());
                    intModulus = (short)Convert.ToInt16(objSqlDataReader["Modulus"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                objSqlConnection.Close();
            }

            strOcrPart1 = "";
            strOcrPart2 = "";
            strOcrPart3 = "";

            // Check if it's below or over the min/max length
            if (boolCustomerNumberLength == true)
            {
                // With a fixed customer number length, longer numbers keep their rightmost digits
                // and shorter ones get leading zeros. For example, with length 5, "1234567"
                // becomes "34567" and "42" becomes "00042".
                if (strCustomerNumber.Length > intCustomerNumberLengthInt)
                {
                    strCustomerNumber = strCustomerNumber.Substring((strCustomerNumber.Length - intCustomerNumberLengthInt), intCustomerNumberLengthInt);
                }
                else if (strCustomerNumber.Length < intCustomerNumberLengthInt)
                {
                    strZeros = "";

                    intCounter = 0;
                    // The loop adds one zero per missing character, so the padded number ends
                    // exactly at the configured length.
                    if (0 < (intCustomerNumberLengthInt - strCustomerNumber.Length))
                    {
                        do
                        {
                            strZeros += "0";
                            intCounter = (short)(intCounter + 1);

                        } while (intCounter < (intCustomerNumberLengthInt - strCustomerNumber.Length));
                    }

                    strCustomerNumber = string.Concat(strZeros, strCustomerNumber);
                }
            }

            if (boolBillNumberLength == true)
            {
                // Applies the same truncate-or-pad rule to the bill number passed in. When this
                // flag is set, billNumber must not be null, since its Length is read.
                if (billNumber.Length > intBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring((billNumber.Length - intBillNumberLengthInt), intBillNumberLengthInt);
                }
                else if (billNumber.Length < intBillNumberLengthInt)
                {
                    strZeros = "";

                    intCounter = 0;
                    if (0 < (intBillNumberLengthInt - billNumber.Length))
                    {
                        do
                        {
                            strZeros += "0";
                            intCounter = (short)(intCounter + 1);

                        } while (intCounter < (intBillNumberLengthInt - billNumber.Length));
                    }

                    billNumber = string.Concat(strZeros, billNumber);
                }
            }

            if (boolOrganisationNumberLength == true)
            {
                // Applies the same rule to the organisation number read from Customer. An empty
                // organisation number becomes all zeros, for example "00000" for length 5.
                if (strOrganisationNumber.Length > intOrganisationNumberLengthInt)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring((strOrganisationNumber.Length - intOrganisationNumberLengthInt), intOrganisationNumberLengthInt);
                }
                else if (strOrganisationNumber.Length < intOrganisationNumberLengthInt)
                {
                    strZeros = "";

                    intCounter = 0;
                    if (0 < (intOrganisationNumberLengthInt - strOrganisationNumber.Length))
                    {
                        do
                        {
                            strZeros += "0";
                            intCounter = (short)(intCounter + 1);

                        } while (intCounter < (intOrganisationNumberLengthInt - strOrganisationNumber.Length));
                    }

                    strOrganisationNumber = string.Concat(strZeros, strOrganisationNumber);
                }
            }

            // Sort the ocr string
            if ((boolCustomerNumber == true) && (intCustomerNumberOrder == 1))
            {
                // Each of the three slots takes the first enabled field whose order equals the
                // slot number, checked in the sequence customer, bill, organisation. A field with
                // an order outside 1 to 3 is left out. If two enabled fields share an order, only
                // the first in that sequence is used. With the defaults, only the bill number
                // fills slot 1 and slots 2 and 3 stay empty.
                strOcrPart1 = strCustomerNumber;
            }
            else if ((boolBillNumber == true) && (intBillNumberOrder == 1))
            {
                strOcrPart1 = billNumber;
            }
            else if ((boolOrganisationNumber == true) && (intOrganisationNumberOrder == 1))
            {
                strOcrPart1 = strOrganisationNumber;
            }

            if ((boolCustomerNumber == true) && (intCustomerNumberOrder == 2))
            {
                strOcrPart2 = strCustomerNumber;
            }
            else if ((boolBillNumber == true) && (intBillNumberOrder == 2))
            {
                strOcrPart2 = billNumber;
            }
            else if ((boolOrganisationNumber == true) && (intOrganisationNumberOrder == 2))
            {
                strOcrPart2 = strOrganisationNumber;
            }

            if ((boolCustomerNumber == true) && (intCustomerNumberOrder == 3))
            {
                strOcrPart3 = strCustomerNumber;
            }
            else if ((boolBillNumber == true) && (intBillNumberOrder == 3))
            {
                strOcrPart3 = billNumber;
            }
            else if ((boolOrganisationNumber == true) && (intOrganisationNumberOrder == 3))
            {
                strOcrPart3 = strOrganisationNumber;
            }

            // kolla om alla delar innehåller nr
            strOcrPart1 = GetIntFromString(strOcrPart1);
            strOcrPart2 = GetIntFromString(strOcrPart2);
            strOcrPart3 = GetIntFromString(strOcrPart3);

            // A part for which CheckIntString returns false after GetIntFromString is blanked, so
            // it adds nothing to the length sums or to the assembled string.
            if (CheckIntString(strOcrPart1) == false)
            {
                strOcrPart1 = "";
            }

            if (CheckIntString(strOcrPart2) == false)
            {
                strOcrPart2 = "";
            }

            if (CheckIntString(strOcrPart3) == false)
            {
                strOcrPart3 = "";
            }

            // intLengthTotal counts only the three parts. The start text is added next, and check
            // digits are counted separately so that the fill target leaves room for them.
            intLengthTotal = (short)(strOcrPart2.Length + strOcrPart3.Length + strOcrPart1.Length);

            // kolla längd på resten av ocr strängen
            intSumAll = (short)(strStart.Length + intLengthTotal);

            // intCheckDigits is 0, 1 or 2: one character for the length digit that
            // GetOCRwoModCheck appends, and one for the check digit appended further down.
            intCheckDigits = 0;
            if (boolCheckLength == true)
            {
                intCheckDigits = 1;
            }

            if (boolCheckModulus == true)
            {
                intCheckDigits = (short)(intCheckDigits + 1);
            }

            // Computes the fill length needed to reach LengthMin once the check digits are
            // counted. For example, with LengthMin 10, no start text, parts of 3 and 4 digits and
            // both checks on, 10 - (2 + 7) gives 1 fill character. Zero or a negative value means
            // no fill.
            intFillIncrease = (short)(intLengthMin - (intCheckDigits + intSumAll));
            if (intFillIncrease > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill is cut to its first intFillIncrease characters, or extended
                    // with zeros on the right when the profile's fill text is too short. For
                    // example, fill "123" with 5 characters needed gives "12300".
                    if (intFillIncrease > strFill.Length)
                    {
                        intMissing = (short)(intFillIncrease - strFill.Length);

                        intCounter = 0;
                        if (0 < intMissing)
                        {
                            do
                            {
                                strFill = string.Concat(strFill, "0");
                                intCounter = (short)(intCounter + 1);
                            } while (intCounter < intMissing);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, intFillIncrease);
                    }
                }
                else
                {
                    // A random fill replaces the profile's fill text with one digit per needed
                    // character, each taken from randNum.Next(0, 9).
                    strFill = "";

                    intCounter = 0;
                    if (0 < intFillIncrease)
                    {
                        do
                        {
                            intRandomNumber = randNum.Next(0, 9);

                            strFill = string.Concat(strFill, intRandomNumber.ToString());
                            intCounter = (short)(intCounter + 1);

                        } while (intCounter < intFillIncrease);
                    }
                }
            }
            else
            {
                // With no room left to fill, the fill is emptied. GetOCRwoModCheck then inserts
                // nothing, and the mod 11 correction below takes the branch that edits the result
                // itself.
                strFill = "";
            }

            // Create the ocr without modNumber
            strResult = GetOCRwoModCheck(strStart, strOcrPart1, strOcrPart2, strOcrPart3, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);

            // Calculate mod number and add it to the result string
            if (boolCheckModulus == true)
            {
                // intModulus selects the check: 0 appends GetLuhn's result, 1 appends GetMod11's
                // result, and any other value appends nothing.
                if (intModulus == 0)
                {
                    strResult = string.Concat(strResult, GetLuhn(strResult));
                }
                else if (intModulus == 1)
                {
                    // Check if it's a wrong mod11 and if so add +1
                    strMod11 = GetMod11(strResult);
                    // When GetMod11 returns "X", one digit is raised by one, with 9 wrapping to 0,
                    // and the check is recomputed on the changed string. The recomputed value is
                    // appended without another "X" test.
                    if (strMod11 == "X")
                    {
                        // When a fill is present, its last digit is changed and the whole string
                        // is rebuilt, so the customer, bill and organisation digits stay intact.
                        // For example, fill "00" becomes "01" and fill "09" becomes "00". The
                        // rebuild passes true for the modulus flag, matching this branch.
                        if (strFill.Length > 0)
                        {
                            intRandomNumber = ((((short)Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1))) + 1) <= 9) ? ((short)((short)Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1))) + 1) : (short)0;
                            strFill = string.Concat(strFill.Substring(0, strFill.Length - 1), intRandomNumber.ToString());

                            strResult = GetOCRwoModCheck(strStart, strOcrPart1, strOcrPart2, strOcrPart3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // Without a fill, the third-last character of the result is raised in
                            // place and the last two characters are kept. For example, "1234567"
                            // becomes "1234667".
                            intRandomNumber = (((((short)Convert.ToInt16(strResult.Substring(strResult.Length - 3, 1))) + 1) <= 9) ? ((short)((short)Convert.ToInt16(strResult.Substring(strResult.Length - 3, 1))) + 1) : (short)0);

                            strResult = string.Concat(strResult.Substring(0, strResult.Length - 3), intRandomNumber.ToString(), strResult.Substring(strResult.Length - 2, 2));
                        }

                        strMod11 = GetMod11(strResult);
                    }


                    strResult = string.Concat(strResult, strMod11);
                }
            }

            return strResult;
        }

        /// <summary>
        /// Joins the start text, the three parts and the fill, with intFillPosition choosing where
        /// the fill goes: 0 after the parts, 1 before them, 2 after the first part, 3 after the
        /// second. Any other position returns "", because strResult keeps its empty starting value.
        /// The result is then trimmed to the maximum less one character per enabled check, and when
        /// the length check is on, one length digit is appended.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool b;
            string strResult;
            short i;

            b = true;
            strResult = "";

            if (intFillPosition == 0)
            {
                strResult = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                strResult = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                strResult = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                strResult = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // Correct the length
            if (boolCheckLength == b)
            {
                // Each enabled check reserves one character of intLengthMax. For example, a
                // maximum of 12 with both checks trims the body to 10 characters.
                intLengthMax = (short)(intLengthMax - 1);
            }

            if (boolCheckModulus == b)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            // Trimming keeps the leftmost characters, so whatever sits at the end is cut first.
            // With fill position 0 this removes the fill before any digit of the parts.
            if (strResult.Length > intLengthMax)
            {
                strResult = strResult.Substring(0, intLengthMax);
            }

            // Calculate length and add it to the result string
            if (boolCheckLength == b)
            {
                // The length digit counts the whole final string: the trimmed body, the length
                // digit itself, and the modulus digit when one follows. Only the last digit of
                // that count is appended. For example, a 10-character body with both checks counts
                // 12, so "2" is added. Because i is a short, the branches up to 100000 cover every
                // positive value.
                i = (short)(strResult.Length + 1);

                if (boolCheckModulus == b)
                {
                    i = (short)(i + 1);
                }

                if (i < 10)
                {
                    strResult = string.Concat(strResult, i.ToString());
                }
                else if (i < 100)
                {
                    strResult = string.Concat(strResult, i.ToString().Substring(1, 1));
                }
                else if (i < 1000)
                {
                    strResult = string.Concat(strResult, i.ToString().Substring(2, 1));
                }
                else if (i < 10000)
                {
                    strResult = string.Concat(strResult, i.ToString().Substring(3, 1));
                }
                else if (i < 100000)
                {
                    strResult = string.Concat(strResult, i.ToString().Substring(4, 1));
                }
            }

            return strResult;
        }

        private string LogSaveNew(string title, string text)
        {
            System.Data.SqlClient.SqlConnection objSqlConnection;
            System.Data.SqlClient.SqlCommand objSqlCommand;
            System.Data.SqlClient.SqlDataReader objSqlDataReader;
            string[] sqlString;

            objSqlConnection = new System.Data.SqlClient.SqlConnection();

            objSqlConnection = ConnectToDatabase(databaseConnection2);

            string intNewId = "";

            try
            {
                objSqlCommand = new System.Data.SqlClient.SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = System.Data.CommandType.Text;

                DateTime dateTimeNow = System.DateTime.Now;

                string strSqlString = "";
                sqlString = new string[9];
                sqlString[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                sqlString[1] = "@Title";
                sqlString[2] = ", ";
                sqlString[3] = "@Text";
                sqlString[4] = ", '";
                // The timestamp is embedded as a quoted literal from ConvertToSqlDateTime rather
                // than as a parameter, so its text must be in a form the server parses as a
                // datetime.
                sqlString[5] = ConvertToSqlDateTime(dateTimeNow);
                sqlString[6] = "', ";
                sqlString[7] = "@UserName";
                sqlString[8] = "); select @@identity as IdentityNo5";
                strSqlString = string.Concat(sqlString);

                objSqlCommand.CommandText = string.Format(strSqlString, Name);
                objSqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                objSqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                objSqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                objSqlConnection.Open();

                // The row read below comes from the SELECT @@identity that follows the INSERT in
                // the same batch.
                objSqlDataReader = objSqlCommand.ExecuteReader();

                string identityNo = "";

                if (objSqlDataReader.HasRows)
                {
                    objSqlDataReader.Read();
                    intNewId = objSqlDataReader["IdentityNo5"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                objSqlConnection.Close();
            }

            return intNewId;
        }

        /// <summary>
        /// Null becomes "", and longer strings keep their first maxLength characters. For example,
        /// LimitLength("abcdef", 3) returns "abc".
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            string result = value ?? "";
            return (result.Length > maxLength) ? result.Substring(0, maxLength) : result;
        }

        /// <summary>
        /// Returns the IDs of active customer groups, with sqlString appended verbatim after the
        /// Active filter. Callers therefore pass text that continues the WHERE clause, such as
        /// further AND conditions, or "" for all active groups. The array starts with ten "" slots,
        /// and unused slots stay "", which is the end marker AddCustomerGroup stops at. On a
        /// SqlException, the IDs read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            System.Data.SqlClient.SqlConnection objSqlConnection;

            objSqlConnection = new System.Data.SqlClient.SqlConnection();

            objSqlConnection = ConnectToDatabase(databaseConnection2);

            string[] customerGroup;
            customerGroup = new string[10];

            short i;

            i = 0;

            if (0 < customerGroup.Length)
            {
                // Blanks all ten slots so that no entry starts out null.
                do
                {
                    customerGroup[i] = "";

                    i = (short)(i + 1);
                } while (i < customerGroup.Length);
            }

            try
            {
                System.Data.SqlClient.SqlCommand objSqlCommand;
                System.Data.SqlClient.SqlDataReader objSqlDataReader;
                string strSqlString;

                int intCounter;

                objSqlCommand = new System.Data.SqlClient.SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = System.Data.CommandType.Text;


                strSqlString = "";
                strSqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                objSqlCommand.CommandText = string.Format(strSqlString, Name);

                objSqlConnection.Open();

                objSqlDataReader = objSqlCommand.ExecuteReader();

                intCounter = 0;

                if (objSqlDataReader.HasRows)
                {
                    while (objSqlDataReader.Read())
                    {
                        // Once every slot is used, the array is replaced by IncreaseStringArray's
                        // result before the next ID is stored at intCounter.
                        if (intCounter >= customerGroup.Length)
                        {
                            customerGroup = this.IncreaseStringArray(customerGroup, 10);
                        }

                        customerGroup[intCounter] = objSqlDataReader["CustomerGroupID"].ToString();
                        intCounter++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException exc)
            {
                SqlExceptionError(exc);
                return customerGroup;
            }
            finally
            {
                objSqlConnection.Close();
            }

            return customerGroup;
        }

        /// <summary>
        /// Returns the CustomerGroupID of the customer group with this exact name.
        /// Returns "-1" when no customer group matches and "" on a SqlException. With several matches, the
        /// first row read wins.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            System.Data.SqlClient.SqlConnection objSqlConnection;

            objSqlConnection = new System.Data.SqlClient.SqlConnection();

            objSqlConnection = ConnectToDatabase(databaseConnection2);

            string intNewId;
            intNewId = "";

            try
            {
                System.Data.SqlClient.SqlCommand objSqlCommand;
                System.Data.SqlClient.SqlDataReader objSqlDataReader;
                string strSqlString;

                objSqlCommand = new System.Data.SqlClient.SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = System.Data.CommandType.Text;


                strSqlString = "";
                strSqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

                objSqlCommand.CommandText = string.Format(strSqlString, Name);
                objSqlCommand.Parameters.AddWithValue("@Name", name ?? "");

                objSqlConnection.Open();

                objSqlDataReader = objSqlCommand.ExecuteReader();

                if (objSqlDataReader.HasRows)
                {
                    objSqlDataReader.Read();
                    intNewId = objSqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    intNewId = "-1";
                }
            }
            catch (System.Data.SqlClient.SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                objSqlConnection.Close();
            }

            return intNewId;
        }

        /// <summary>
        /// For each group ID, makes the customer a member of that group. An existing
        /// CustomerGroupPost row for the pair is set active again; otherwise a new active row is
        /// inserted. A null array does nothing. The loop ends at the array's end or at the first ""
        /// entry, and runs no iterations when customerID is "". A SqlException ends the whole
        /// method, leaving earlier groups already written and the current one unlogged.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                System.Data.SqlClient.SqlConnection objSqlConnection;

                objSqlConnection = new System.Data.SqlClient.SqlConnection();

                objSqlConnection = ConnectToDatabase(databaseConnection2);

                int i = 0;
                // A null entry does not stop the loop, because it differs from "". It is then sent
                // as "" through the ?? fallbacks.
                while ((i < customerGroupID.Length) && (customerID != "") && (customerGroupID[i] != ""))
                {
                    System.Data.SqlClient.SqlCommand objSqlCommand1;
                    System.Data.SqlClient.SqlCommand objSqlCommand2;
                    System.Data.SqlClient.SqlCommand objSqlCommand3;
                    System.Data.SqlClient.SqlDataReader objSqlDataReader1;
                    System.Data.SqlClient.SqlDataReader objSqlDataReader2;
                    string[] strSqlString1;
                    string strSqlString2;
                    string[] strSqlString3;
                    string strSqlString4;
                    string strSqlString5;
                    string id;

                    id = "";
                    try
                    {
                        objSqlCommand3 = new System.Data.SqlClient.SqlCommand();
                        objSqlCommand3.Connection = objSqlConnection;
                        objSqlCommand3.CommandType = System.Data.CommandType.Text;

                        strSqlString4 = "";
                        strSqlString1 = new string[5];
                        strSqlString1[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = ";
                        strSqlString1[1] = "@CustomerGroupID";
                        strSqlString1[2] = " AND CustomerID = ";
                        strSqlString1[3] = "@CustomerID";
                        strSqlString1[4] = "";
                        strSqlString4 = string.Concat(strSqlString1);

                        objSqlCommand3.CommandText = string.Format(strSqlString4, Name);
                        objSqlCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        objSqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        objSqlConnection.Open();

                        // Only the first matching CustomerGroupPost row is read. Its ID decides
                        // below between inserting and reactivating, and it stays "" when the pair
                        // has no row.
                        objSqlDataReader2 = objSqlCommand3.ExecuteReader();

                        if (objSqlDataReader2.HasRows)
                        {
                            objSqlDataReader2.Read();
                            id = objSqlDataReader2["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (System.Data.SqlClient.SqlException exc)
                    {
                        SqlExceptionError(exc);
                        return;
                    }
                    finally
                    {
                        objSqlConnection.Close();
                    }

                    if (id == "")
                    {
                        try
                        {
                            // No row exists yet for this group and customer, so one is inserted
                            // with Active set to 'True'.
                            objSqlCommand2 = new System.Data.SqlClient.SqlCommand();
                            objSqlCommand2.Connection = objSqlConnection;
                            objSqlCommand2.CommandType = System.Data.CommandType.Text;

                            strSqlString5 = "";
                            strSqlString3 = new string[6];
                            strSqlString3[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                            strSqlString3[1] = "True', ";
                            strSqlString3[2] = "@CustomerGroupID";
                            strSqlString3[3] = ", ";
                            strSqlString3[4] = "@CustomerID";
                            strSqlString3[5] = "); select @@identity as IdentityNo6";
                            strSqlString5 = string.Concat(strSqlString3);

                            objSqlCommand2.CommandText = string.Format(strSqlString5, Name);
                            objSqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            objSqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                            objSqlConnection.Open();

                            objSqlDataReader1 = objSqlCommand2.ExecuteReader();

                            string intIdentityNew = "";

                            if (objSqlDataReader1.HasRows)
                            {
                                objSqlDataReader1.Read();
                                intIdentityNew = objSqlDataReader1["IdentityNo6"].ToString();
                            }
                        }
                        catch (System.Data.SqlClient.SqlException exc)
                        {
                            SqlExceptionError(exc);
                            return;
                        }
                        finally
                        {
                            objSqlConnection.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            // The existing row is set active whatever its current state, so
                            // calling again for the same groups does not add a second row for the
                            // pair.
                            objSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                            objSqlCommand1.Connection = objSqlConnection;
                            objSqlCommand1.CommandType = System.Data.CommandType.Text;

                            strSqlString2 = "";
                            strSqlString2 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            objSqlCommand1.CommandText = string.Format(strSqlString2, Name);
                            objSqlCommand1.Parameters.AddWithValue("@CustomerGroupPostID", id);

                            objSqlConnection.Open();

                            int rowsAffected = objSqlCommand1.ExecuteNonQuery();
                        }
                        catch (System.Data.SqlClient.SqlException exc)
                        {
                            SqlExceptionError(exc);
                            return;
                        }
                        finally
                        {
                            objSqlConnection.Close();
                        }
                    }

                    // Writes one log entry per processed group, as an Update of the Customer table
                    // with the customer's ID, after either the insert or the update has finished.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                    i++;
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row with the table, the row ID, the transaction type, the
        /// time and the user, unless the logged-in user's settings turn logging off for that type.
        /// It returns the new identity, or "" when logging is off for the type or a SqlException
        /// occurs. An empty id is logged as "-1".
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }

            string[] sqlString;
            short intSqlTransactionType;
            // The enum is converted to its numeric value. Values 1 to 10 are each gated by one of
            // the user's Log flags, and any other value is always logged. The same number is
            // written into the row as a quoted literal.
            intSqlTransactionType = Convert.ToInt16(sqlTransactionType);

            if (intSqlTransactionType == 1)
            {
                if (loggedInUser.LogSelect == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 2)
            {
                if (loggedInUser.LogMultiSelect == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 3)
            {
                if (loggedInUser.LogUpdate == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 4)
            {
                if (loggedInUser.LogMultiUpdate == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 5)
            {
                if (loggedInUser.LogInsert == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 6)
            {
                if (loggedInUser.LogMultiInsert == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 7)
            {
                if (loggedInUser.LogDelete == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 8)
            {
                if (loggedInUser.LogMultiDelete == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 9)
            {
                if (loggedInUser.LogExport == false)
                {
                    return "";
                }
            }
            else if (intSqlTransactionType == 10)
            {
                if (loggedInUser.LogPrint == false)
                {
                    return "";
                }
            }


            System.Data.SqlClient.SqlConnection objSqlConnection;

            objSqlConnection = new System.Data.SqlClient.SqlConnection();

            objSqlConnection = ConnectToDatabase(databaseConnection2);

            string intNewId;
            intNewId = "";

            try
            {
                System.Data.SqlClient.SqlCommand objSqlCommand;
                System.Data.SqlClient.SqlDataReader objSqlDataReader;
                string strSqlString;

                objSqlCommand = new System.Data.SqlClient.SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = System.Data.CommandType.Text;

                strSqlString = "";
                sqlString = new string[12];
                sqlString[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                sqlString[1] = "@TableName";
                sqlString[2] = ", ";
                sqlString[3] = "@TableID";
                sqlString[4] = ", '";
                sqlString[5] = intSqlTransactionType.ToString();
                sqlString[6] = "', '";
                DateTime dateTimeNow = System.DateTime.Now;
                sqlString[7] = ConvertToSqlDateTime(dateTimeNow);
                sqlString[8] = "', ";
                sqlString[9] = "@UserName";
                sqlString[10] = "";
                sqlString[11] = "); select @@identity as IdentityNo7";
                strSqlString = string.Concat(sqlString);

                objSqlCommand.CommandText = string.Format(strSqlString, Name);
                // A null table or id is sent as "". A null id is not caught by the "-1" rule
                // above, because only an empty string is replaced there.
                objSqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
                objSqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
                objSqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                objSqlConnection.Open();

                objSqlDataReader = objSqlCommand.ExecuteReader();

                string identityNo = "";

                if (objSqlDataReader.HasRows)
                {
                    objSqlDataReader.Read();
                    intNewId = objSqlDataReader["IdentityNo7"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                objSqlConnection.Close();
            }

            return intNewId;
        }
    }
}
