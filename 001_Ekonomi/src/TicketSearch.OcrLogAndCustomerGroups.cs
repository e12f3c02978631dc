/*
 * Builds a numeric payment reference (OCR string) for a bill and also logs actions and links
 * customers to customer groups, all through short SQL round trips on a connection from
 * ConnectToDatabase(databaseConnection2). XCreateOCR reads the customer's numbers and the active
 * OCR profile for the customer's company and currency. It then normalises and orders up to three
 * number parts, sizes a fill, and calls GetOCRwoModCheck to assemble and truncate the string
 * before appending a check digit. GetCustomerGroup and GetCustomerGroupID supply group IDs that
 * AddCustomerGroup links to a customer, and AddCustomerGroup records each link through
 * InsertLogEntry. Each query opens the connection and closes it in a finally block, so the same
 * connection object can be reopened by the next query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketSearch : Form
    {
        /// <summary>
        /// Returns the finished reference, or "" when either lookup throws a SqlException. If no
        /// customer row matches, the customer and organisation numbers stay empty. If no profile
        /// row matches, the defaults below apply: only the bill number is used, in first position,
        /// with no length adjustment, minimum length 5, maximum 12, fill at the end and no check
        /// digits.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            var boolTrue = true;
            const string str5 = "";
            short num;
            short num3;

            // The connection is closed after the first query and opened again for the profile
            // query; SqlConnection.Open is only valid on a closed connection, so both finally
            // blocks are needed for the second Open to succeed.
            var sqlConnection = ConnectToDatabase(databaseConnection2);
            string q;
            string text3 = q = str5;
            string text4 = q;
            try
            {
                var command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                // The SQL text has no format placeholders, so the later string.Format with Name
                // leaves it as written; the customer ID goes in as a parameter and null becomes
                // "".
                sqlString = sqlString + "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.CommandText = string.Format(sqlString, Name);
                sqlConnection.Open();
                var reader = command.ExecuteReader();
                // Only the first row is read; with no row, text3 and text4 keep the empty string
                // set above.
                if (reader.HasRows)
                {
                    reader.Read();
                    text3 = reader["CustomerNumber"].ToString();
                    text4 = reader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                // Runs on success and on the SqlException return alike.
                sqlConnection.Close();
            }
            // Profile defaults, used unchanged when no active profile row matches. The three
            // boolean flags choose which parts go into the reference, the Order values place each
            // part in slot 1, 2 or 3, the Length flags and LengthInt values force a part to a
            // fixed width, LengthMin and LengthMax bound the total, and the CheckLength and
            // CheckModulus flags add one trailing check character each.
            var ocrProfileCustomerNumber = false;
            var ocrProfileBillNumber = true;
            var ocrProfileOrganisationNumber = false;
            short ocrProfileCustomerNumberOrder = 0;
            short ocrProfileBillNumberOrder = 1;
            short ocrProfileOrganisationNumberOrder = 0;
            var ocrProfileCustomerNumberLength = false;
            var ocrProfileBillNumberLength = false;
            var ocrProfileOrganisationNumberLength = false;
            short ocrProfileCustomerNumberLengthInt = 5;
            short ocrProfileBillNumberLengthInt = 5;
            short ocrProfileOrganisationNumberLengthInt = 5;
            short intOCRProfileLengthMin = 5;
            short ocrProfileLengthMax = 12;
            var ocrProfileStartFill = "";
            // Default fill source of fifteen zeros; the sizing step later cuts it to the needed
            // count or pads it with more zeros.
            var ocrProfileFill = "000000000000000";
            short ocrProfileFillPosition = 0;
            var ocrProfileFillRandom = false;
            var ocrProfileCheckLength = false;
            var ocrProfileCheckModulus = false;
            short ocrProfileModulus = 0;

            // The profile row must be active and joined to the customer's company and to the
            // requested currency, each link also active; the first matching row wins if several
            // do.
            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText;

                // Joins OCRProfile to OCRProfileCompany and OCRProfileCurrency by OCRProfileID and
                // to Customer by CompanyID, so a profile applies only if its company link matches
                // the company of the given customer.
                commandText = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency" +
                              " AND Customer.CustomerID = @CustomerID" +
                              " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlConnection.Open();
                var sqlDataReader2 = sqlCommand.ExecuteReader();
                // Each column is read through ToString and converted, so booleans must be stored
                // as text that Convert.ToBoolean accepts, such as "True" or "False".
                if (sqlDataReader2.HasRows)
                {
                    sqlDataReader2.Read();
                    ocrProfileCustomerNumber = Convert.ToBoolean(sqlDataReader2["CustomerNumber"].ToString());
                    ocrProfileBillNumber = Convert.ToBoolean(sqlDataReader2["BillNumber"].ToString());
                    ocrProfileOrganisationNumber = Convert.ToBoolean(sqlDataReader2["OrganisationNumber"].ToString());
                    ocrProfileCustomerNumberOrder = Convert.ToInt16(sqlDataReader2["CustomerNumberOrder"].ToString());
                    ocrProfileBillNumberOrder = Convert.ToInt16(sqlDataReader2["BillNumberOrder"].ToString());
                    ocrProfileOrganisationNumberOrder =
                        Convert.ToInt16(sqlDataReader2["OrganisationNumberOrder"].ToString());
                    ocrProfileCustomerNumberLength =
                        Convert.ToBoolean(sqlDataReader2["CustomerNumberLength"].ToString());
                    ocrProfileBillNumberLength = Convert.ToBoolean(sqlDataReader2["BillNumberLength"].ToString());
                    ocrProfileOrganisationNumberLength =
                        Convert.ToBoolean(sqlDataReader2["OrganisationNumberLength"].ToString());
                    ocrProfileCustomerNumberLengthInt =
                        Convert.ToInt16(sqlDataReader2["CustomerNumberLengthInt"].ToString());
                    ocrProfileBillNumberLengthInt = Convert.ToInt16(sqlDataReader2["BillNumberLengthInt"].ToString());
                    ocrProfileOrganisationNumberLengthInt =
                        Convert.ToInt16(sqlDataReader2["OrganisationNumberLengthInt"].ToString());
                    intOCRProfileLengthMin = Convert.ToInt16(sqlDataReader2["LengthMin"].ToString());
                    ocrProfileLengthMax = Convert.ToInt16(sqlDataReader2["LengthMax"].ToString());
                    ocrProfileStartFill = sqlDataReader2["StartFill"].ToString();
                    ocrProfileFill = sqlDataReader2["Fill"].ToString();
                    ocrProfileFillPosition = Convert.ToInt16(sqlDataReader2["FillPosition"].ToString());
                    ocrProfileFillRandom = Convert.ToBoolean(sqlDataReader2["FillRandom"].ToString());
                    ocrProfileCheckLength = Convert.ToBoolean(sqlDataReader2["CheckLength"].ToString());
                    ocrProfileCheckModulus = Convert.ToBoolean(sqlDataReader2["CheckModulus"].ToString());
                    ocrProfileModulus = Convert.ToInt16(sqlDataReader2["Modulus"].ToString());
                }
            }
            catch (SqlException exception2)
            {
                SqlExceptionError(exception2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            var strValue = "";
            var strValue2 = "";
            var text5 = "";
            // Forces the customer number to exactly CustomerNumberLengthInt characters: longer
            // values keep their rightmost characters and shorter ones get leading zeros. With
            // width 5, "1234567" becomes "34567" and "123" becomes "00123".
            if (ocrProfileCustomerNumberLength == boolTrue)
            {
                if (text3.Length > ocrProfileCustomerNumberLengthInt)
                {
                    text3 = text3.Substring(text3.Length - ocrProfileCustomerNumberLengthInt,
                        ocrProfileCustomerNumberLengthInt);
                }
                else if (text3.Length < ocrProfileCustomerNumberLengthInt)
                {
                    // Builds one "0" per missing character; for "123" at width 5 the loop runs
                    // twice and the prefix is "00".
                    var str6 = "";
                    short num17 = 0;
                    if (0 < ocrProfileCustomerNumberLengthInt - text3.Length)
                    {
                        do
                        {
                            str6 = str6 + "0";
                            num17 = (short) (num17 + 1);
                        } while (num17 < ocrProfileCustomerNumberLengthInt - text3.Length);
                    }
                    text3 = str6 + text3;
                }
            }
            // Same fixed-width rule for the bill number, which also changes the value later placed
            // in the reference; at width 5, "42" becomes "00042".
            if (ocrProfileBillNumberLength == boolTrue)
            {
                if (billNumber.Length > ocrProfileBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - ocrProfileBillNumberLengthInt,
                        ocrProfileBillNumberLengthInt);
                }
                else if (billNumber.Length < ocrProfileBillNumberLengthInt)
                {
                    var str7 = "";
                    short num18 = 0;
                    if (0 < ocrProfileBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            str7 = str7 + "0";
                            num18 = (short) (num18 + 1);
                        } while (num18 < ocrProfileBillNumberLengthInt - billNumber.Length);
                    }
                    billNumber = str7 + billNumber;
                }
            }
            // Same fixed-width rule for the organisation number.
            if (ocrProfileOrganisationNumberLength == boolTrue)
            {
                if (text4.Length > ocrProfileOrganisationNumberLengthInt)
                {
                    text4 = text4.Substring(text4.Length - ocrProfileOrganisationNumberLengthInt,
                        ocrProfileOrganisationNumberLengthInt);
                }
                else if (text4.Length < ocrProfileOrganisationNumberLengthInt)
                {
                    var str8 = "";
                    short num19 = 0;
                    if (0 < ocrProfileOrganisationNumberLengthInt - text4.Length)
                    {
                        do
                        {
                            str8 = str8 + "0";
                            num19 = (short) (num19 + 1);
                        } while (num19 < ocrProfileOrganisationNumberLengthInt - text4.Length);
                    }
                    text4 = str8 + text4;
                }
            }
            // Slot 1 takes the first enabled part whose order is 1, checked in the order customer,
            // bill, organisation; a part enabled with an order outside 1 to 3 is never placed. If
            // two parts claim the same slot, only the earlier one in that check order is used.
            if (ocrProfileCustomerNumber == boolTrue && ocrProfileCustomerNumberOrder == 1)
            {
                strValue = text3;
            }
            else if (ocrProfileBillNumber == boolTrue && ocrProfileBillNumberOrder == 1)
            {
                strValue = billNumber;
            }
            else if (ocrProfileOrganisationNumber == boolTrue && ocrProfileOrganisationNumberOrder == 1)
            {
                strValue = text4;
            }
            // Slot 2, filled by the same precedence rule.
            if (ocrProfileCustomerNumber == boolTrue && ocrProfileCustomerNumberOrder == 2)
            {
                strValue2 = text3;
            }
            else if (ocrProfileBillNumber == boolTrue && ocrProfileBillNumberOrder == 2)
            {
                strValue2 = billNumber;
            }
            else if (ocrProfileOrganisationNumber == boolTrue && ocrProfileOrganisationNumberOrder == 2)
            {
                strValue2 = text4;
            }
            // Slot 3, filled by the same precedence rule.
            if (ocrProfileCustomerNumber == boolTrue && ocrProfileCustomerNumberOrder == 3)
            {
                text5 = text3;
            }
            else if (ocrProfileBillNumber == boolTrue && ocrProfileBillNumberOrder == 3)
            {
                text5 = billNumber;
            }
            else if (ocrProfileOrganisationNumber == boolTrue && ocrProfileOrganisationNumberOrder == 3)
            {
                text5 = text4;
            }
            // Each slot goes through GetIntFromString and is blanked when CheckIntString rejects
            // the result, so a rejected part adds nothing to the reference or to the length count
            // below.
            strValue = GetIntFromString(strValue);
            strValue2 = GetIntFromString(strValue2);
            text5 = GetIntFromString(text5);
            if (!CheckIntString(strValue))
            {
                strValue = "";
            }
            if (!CheckIntString(strValue2))
            {
                strValue2 = "";
            }
            if (!CheckIntString(text5))
            {
                text5 = "";
            }
            // Length already used by the three slots plus the start fill; num then counts the
            // check characters to come, 0, 1 or 2.
            int num20 = strValue2.Length + text5.Length + strValue.Length;
            var num21 = (short) (ocrProfileStartFill.Length + num20);
            num = (short) (ocrProfileCheckLength == boolTrue ? 1 : 0);
            if (ocrProfileCheckModulus == boolTrue)
            {
                num = (short) (num + 1);
            }
            // num3 is how many fill characters are needed to reach LengthMin. Example: LengthMin
            // 5, bill number "42" alone, no start fill and no check characters gives 5 - (0 + 2) =
            // 3.
            num3 = (short) (intOCRProfileLengthMin - (num + num21));
            // When the parts already reach or pass the minimum, the fill is emptied, so no fill
            // character is inserted.
            if (num3 > 0)
            {
                if (!ocrProfileFillRandom)
                {
                    // A fixed fill shorter than needed is padded on the right with zeros, so fill
                    // "00" with num3 5 becomes "00000"; otherwise only its first num3 characters
                    // are kept, so the default zeros with num3 3 give "000".
                    if (num3 > ocrProfileFill.Length)
                    {
                        short num27 = 0;
                        int fillMissing = num3 - ocrProfileFill.Length;
                        if (0 < fillMissing)
                        {
                            do
                            {
                                ocrProfileFill = ocrProfileFill + "0";
                                num27 = (short) (num27 + 1);
                            } while (num27 < fillMissing);
                        }
                    }
                    else
                    {
                        ocrProfileFill = ocrProfileFill.Substring(0, num3);
                    }
                }
                else
                {
                    // Random fill replaces the profile fill with num3 digits drawn from randNum.
                    ocrProfileFill = "";
                    short num26 = 0;
                    if (0 < num3)
                    {
                        do
                        {
                            int num28 = randNum.Next(0, 9);
                            ocrProfileFill = ocrProfileFill + num28;
                            num26 = (short) (num26 + 1);
                        } while (num26 < num3);
                    }
                }
            }
            else
            {
                ocrProfileFill = "";
            }
            // Assembles the parts with the fill at FillPosition and truncates, leaving room for
            // the check characters the profile asks for. With the example above and fill position
            // 0 the result is "42" + "000" = "42000".
            var oCRwoModCheck = GetOCRwoModCheck(ocrProfileStartFill, strValue, strValue2, text5, ocrProfileLengthMax,
                ocrProfileFill, ocrProfileFillPosition, ocrProfileCheckLength, ocrProfileCheckModulus);
            // Modulus 0 appends the result of GetLuhn; modulus 1 appends the result of GetMod11;
            // any other modulus value adds no check character even though one was reserved.
            if (ocrProfileCheckModulus == boolTrue)
            {
                if (ocrProfileModulus == 0)
                {
                    oCRwoModCheck = oCRwoModCheck + GetLuhn(oCRwoModCheck);
                }
                else if (ocrProfileModulus == 1)
                {
                    // A GetMod11 result of "X" is not appended directly. The code changes one
                    // digit of the reference and computes the check again.
                    var mod11 = GetMod11(oCRwoModCheck);
                    if (mod11 == "X")
                    {
                        short num25;
                        // With a fill, its last digit is raised by one, with 9 wrapping to 0, and
                        // the reference is rebuilt so the fill sits in its usual position.
                        // Example: fill "000" becomes "001".
                        if (ocrProfileFill.Length > 0)
                        {
                            num25 = (short) (Convert.ToInt16(ocrProfileFill.Substring(ocrProfileFill.Length - 1, 1)) + 1);
                            const short num29 = 0;
                            num25 = num25 <= 9 ? num25 : num29;
                            var strValue3 = num25;
                            ocrProfileFill = ocrProfileFill.Substring(0, ocrProfileFill.Length - 1) +
                                             strValue3;
                            oCRwoModCheck = GetOCRwoModCheck(ocrProfileStartFill, strValue, strValue2, text5,
                                ocrProfileLengthMax, ocrProfileFill, ocrProfileFillPosition, ocrProfileCheckLength,
                                true);
                        }
                        else
                        {
                            // Without a fill, the character third from the end is raised by one,
                            // with 9 wrapping to 0, and the last two characters are kept. For
                            // "4215" the "2" becomes "3", giving "4315".
                            num25 = (short) (Convert.ToInt16(oCRwoModCheck.Substring(oCRwoModCheck.Length - 3, 1)) + 1);
                            const short num30 = 0;
                            num25 = num25 <= 9 ? num25 : num30;
                            var num31 = num25;
                            oCRwoModCheck = oCRwoModCheck.Substring(0, oCRwoModCheck.Length - 3) + num31 +
                                            oCRwoModCheck.Substring(oCRwoModCheck.Length - 2, 2);
                        }
                        // The check is computed only once more, and its result is appended
                        // whatever it is.
                        mod11 = GetMod11(oCRwoModCheck);
                    }
                    oCRwoModCheck = oCRwoModCheck + mod11;
                }
            }
            return oCRwoModCheck;
        }

        /// <summary>
        /// Concatenates the start fill, the three slots and the fill, placing the fill at the end
        /// (0), before slot 1 (1), after slot 1 (2) or after slot 2 (3). Any other position returns
        /// "". The result is cut to intLengthMax minus one per requested check character, then ends
        /// with the length digit when boolCheckLength is set. The modulus digit itself is never
        /// added here.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3,
            short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength,
            [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            var boolTrue = true;
            var text = "";
            if (intFillPosition == 0)
            {
                string[] strArray =
                {
                    strStart,
                    ocrString1,
                    ocrString2,
                    ocrString3,
                    strFill
                };
                text = string.Concat(strArray);
            }
            else if (intFillPosition == 1)
            {
                string[] strArray = {strStart, strFill, ocrString1, ocrString2, ocrString3};
                text = string.Concat(strArray);
            }
            else if (intFillPosition == 2)
            {
                string[] strArray = {strStart, ocrString1, strFill, ocrString2, ocrString3};
                text = string.Concat(strArray);
            }
            else if (intFillPosition == 3)
            {
                string[] strArray = {strStart, ocrString1, ocrString2, strFill, ocrString3};
                text = string.Concat(strArray);
            }
            // Reserving a character per check keeps the final string within the profile maximum:
            // with maximum 12 and both checks on, the text is cut to 10, the length digit makes
            // 11, and the caller's check digit makes 12.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            if (text.Length > intLengthMax)
            {
                text = text.Substring(0, intLengthMax);
            }
            // The length digit is the last decimal digit of the final total length, counting
            // itself and the modulus digit still to come. A 10-character text with both checks
            // gives 12, so "2" is appended; a 7-character text with only the length check gives 8.
            if (boolCheckLength == boolTrue)
            {
                var num = (short) (text.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    num = (short) (num + 1);
                }
                // Below 10 the whole number is one digit. The following branches each take the
                // last character of the two-, three-, four- or five-digit text, so the appended
                // value is always the units digit.
                if (num < 10)
                {
                    short num2 = num;
                    text = text + num2;
                }
                else if (num < 100)
                {
                    short num3 = num;
                    text = text + num3.ToString().Substring(1, 1);
                }
                else if (num < 1000)
                {
                    short num4 = num;
                    text = text + num4.ToString().Substring(2, 1);
                }
                else if (num < 10000)
                {
                    short num5 = num;
                    text = text + num5.ToString().Substring(3, 1);
                }
                else if (num < 100000)
                {
                    short num6 = num;
                    text = text + num6.ToString().Substring(4, 1);
                }
            }
            return text;
        }

        /// <summary>
        /// Writes a row to the Log table for the logged-in user and returns the new identity as
        /// text. It returns "" when the insert raises a SqlException, and also when no identity row
        /// comes back.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            string[] strArray;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            DateTime now;

            var sqlConnection = ConnectToDatabase(databaseConnection2);
            string text2;
            var identity = "";
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                now = DateTime.Now;
                text2 = "";
                strArray = new string[3];
                // The creation time is placed into the SQL text as a quoted literal from
                // ConvertToSqlDateTime, while title, text and user name are passed as parameters.
                strArray[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '";
                strArray[1] = ConvertToSqlDateTime(now);
                strArray[2] = "', @UserCreated); select @@identity as IdentityNo5";
                text2 = string.Concat(strArray);
                // The title is cut to 50 characters and the text to 99999 before binding; null
                // values become "".
                sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.CommandText = string.Format(text2, Name);
                sqlConnection.Open();
                // The batch ends with a SELECT of @@identity, so ExecuteReader returns the new
                // row's ID in the IdentityNo5 column.
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    identity = sqlDataReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return identity;
        }

        /// <summary>
        /// Treats null as "" and keeps at most maxLength leading characters; LimitLength("abcdef",
        /// 3) gives "abc" and a shorter value comes back unchanged.
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            value = value ?? "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Returns the IDs of active customer groups, in reader order, filtered by sqlString. The
        /// SQL fragment is appended after the Active condition, so it must start with something
        /// such as AND or ORDER BY. Unused slots stay "", so callers can stop at the first empty
        /// entry. On a SqlException the array is returned with whatever was read so far.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            string[] strArray;
            int index;
            SqlCommand sqlCommand;
            short num;
            SqlDataReader sqlDataReader;

            var sqlConnection = ConnectToDatabase(databaseConnection2);
            // Starts with ten empty strings so every unfilled slot reads as "" rather than null.
            strArray = new string[10];
            num = 0;
            if (0 < strArray.Length)
            {
                do
                {
                    strArray[(int) num] = "";
                    num = (short) (num + 1);
                } while (num < strArray.Length);
            }
            var text2 = "";
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                text2 = "";
                text2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand.CommandText = string.Format(text2, Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                index = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // When all slots are used, IncreaseStringArray is called with 10 before
                        // the next ID is stored.
                        if (index >= strArray.Length)
                        {
                            strArray = IncreaseStringArray(strArray, 10);
                        }
                        strArray[index] = sqlDataReader["CustomerGroupID"].ToString();
                        index++;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return strArray;
            }
            finally
            {
                sqlConnection.Close();
            }
            return strArray;
        }

        /// <summary>
        /// Looks up a customer group ID by exact name. It returns "-1" when no group has that name
        /// and "" when the query throws, so callers can tell a missing group from a failed lookup.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            var sqlString = "";

            var sqlConnection = ConnectToDatabase(databaseConnection2);
            string text;
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                text = "";
                text = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
                sqlCommand.CommandText = string.Format(text, Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    sqlString = sqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    sqlString = "-1";
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return sqlString;
        }

        /// <summary>
        /// Links a customer to each group ID in order. An existing CustomerGroupPost row is set
        /// active again, and a missing one is inserted as active. An Update entry for the Customer
        /// table is logged after each group. Processing stops at the first empty group ID, does
        /// nothing when customerID is "", and returns at once for a null array, which suits the
        /// ""-padded arrays from GetCustomerGroup.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID == null)
            {
                return;
            }

            var sqlConnection = ConnectToDatabase(databaseConnection2);
            var num = 0;
            while (num < customerGroupID.Length && !(customerID == "") && !(customerGroupID[num] == ""))
            {
                var text = "";
                try
                {
                    var sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text2 = "";
                    // Looks for an existing link between this group and customer; text keeps ""
                    // when none exists, which selects the insert branch below.
                    text2 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                    sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand.CommandText = string.Format(text2, Name);
                    sqlConnection.Open();
                    var sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        text = sqlDataReader["CustomerGroupPostID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    SqlExceptionError(exception);
                    // A failed query ends the whole loop, so the remaining groups are not linked
                    // and no log entry is written for the current one.
                    break;
                }
                finally
                {
                    sqlConnection.Close();
                }
                if (text == "")
                {
                    try
                    {
                        var sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = sqlConnection;
                        sqlCommand2.CommandType = CommandType.Text;
                        string text3 = "";
                        // New links start active; the batch also selects @@identity as
                        // IdentityNo6.
                        text3 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                        sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                        sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlCommand2.CommandText = string.Format(text3, Name);
                        sqlConnection.Open();
                        var sqlDataReader2 = sqlCommand2.ExecuteReader();
                        var text4 = "";
                        if (sqlDataReader2.HasRows)
                        {
                            sqlDataReader2.Read();
                            text4 = sqlDataReader2["IdentityNo6"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        SqlExceptionError(exception2);
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
                else
                {
                    try
                    {
                        var sqlCommand3 = new SqlCommand();
                        sqlCommand3.Connection = sqlConnection;
                        sqlCommand3.CommandType = CommandType.Text;
                        var text5 = "";
                        // An existing link found by its CustomerGroupPostID is switched back to
                        // active rather than duplicated.
                        text5 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                        sqlCommand3.Parameters.AddWithValue("@CustomerGroupPostID", text);
                        sqlCommand3.CommandText = string.Format(text5, Name);
                        sqlConnection.Open();
                        sqlCommand3.ExecuteNonQuery();
                    }
                    catch (SqlException exception3)
                    {
                        SqlExceptionError(exception3);
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
                // Logged once per processed group, so linking three groups writes up to three
                // SqlTransactionLog rows for the same customer.
                InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                num++;
            }
        }

        /// <summary>
        /// Records a table action in SqlTransactionLog unless the logged-in user's setting for that
        /// action type turns logging off. It returns the new identity, or "" when logging is off,
        /// when the insert throws, or when no identity row comes back.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as "-1".
            if (id == "")
            {
                id = "-1";
            }
            string[] strArray;
            // The enum value is converted to its numeric code, which both selects the user setting
            // and is written into the log row.
            var sqlTransactionType2 = Convert.ToInt16(sqlTransactionType);
            bool flag;
            // Codes 1 to 10 map to the user's LogSelect, LogMultiSelect, LogUpdate,
            // LogMultiUpdate, LogInsert, LogMultiInsert, LogDelete, LogMultiDelete, LogExport and
            // LogPrint settings in that order. A false setting sets flag and skips logging. Any
            // other code leaves flag false, so it is always logged.
            if (sqlTransactionType2 != 1)
            {
                if (sqlTransactionType2 != 2)
                {
                    if (sqlTransactionType2 != 3)
                    {
                        if (sqlTransactionType2 != 4)
                        {
                            if (sqlTransactionType2 != 5)
                            {
                                if (sqlTransactionType2 != 6)
                                {
                                    if (sqlTransactionType2 != 7)
                                    {
                                        if (sqlTransactionType2 == 8)
                                        {
                                            flag = !loggedInUser.LogMultiDelete;
                                        }
                                        else if (sqlTransactionType2 == 9)
                                        {
                                            flag = !loggedInUser.LogExport;
                                        }
                                        else
                                        {
                                            flag = sqlTransactionType2 == 10 && !loggedInUser.LogPrint;
                                        }
                                    }
                                    else
                                    {
                                        flag = !loggedInUser.LogDelete;
                                    }
                                }
                                else
                                {
                                    flag = !loggedInUser.LogMultiInsert;
                                }
                            }
                            else
                            {
                                flag = !loggedInUser.LogInsert;
                            }
                        }
                        else
                        {
                            flag = !loggedInUser.LogMultiUpdate;
                        }
                    }
                    else
                    {
                        flag = !loggedInUser.LogUpdate;
                    }
                }
                else
                {
                    flag = !loggedInUser.LogMultiSelect;
                }
            }
            else
            {
                flag = !loggedInUser.LogSelect;
            }
            // flag true means this user does not log this action type, so no database work is
            // done.
            if (flag)
            {
                return "";
            }

            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            var sqlConnection = ConnectToDatabase(databaseConnection2);
            var sqlString = "";
            var identity = "";
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlString = "";
                strArray = new string[5];
                // The numeric type code and the current time are placed into the SQL text as
                // quoted literals. Table name, ID and user name are bound as parameters, and the
                // batch selects @@identity as IdentityNo7.
                strArray[0] =
                    "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '";
                var sqlTransactionType3 = sqlTransactionType2;
                strArray[1] = sqlTransactionType3.ToString();
                strArray[2] = "', '";
                var now = DateTime.Now;
                strArray[3] = ConvertToSqlDateTime(now);
                strArray[4] = "', @UserName); select @@identity as IdentityNo7";
                sqlString = string.Concat(strArray);
                sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlCommand.CommandText = string.Format(sqlString, Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    identity = sqlDataReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return identity;
        }
    }
}
