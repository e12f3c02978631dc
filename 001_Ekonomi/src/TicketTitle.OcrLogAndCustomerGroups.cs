/*
 * Builds OCR payment reference strings from customer data and a per-company, per-currency profile,
 * and also writes application log rows, manages customer group memberships and records data
 * changes in a transaction log. XCreateOCR reads the customer and the matching OCRProfile row,
 * cuts or zero-pads each number, orders the pieces, adds fill digits up to the minimum length, and
 * then calls GetOCRwoModCheck to join everything and add an optional length digit. It finishes by
 * appending a Luhn or mod 11 check digit. GetCustomerGroup produces the padded ID array that
 * AddCustomerGroup consumes, and AddCustomerGroup calls InsertLogEntry after each membership it
 * writes. Every method opens and closes its own connection for each statement and reports
 * SqlExceptions through SqlExceptionError.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class TicketTitle : Form
    {
        /// <summary>
        /// Returns an OCR reference for one bill, or "" when either query throws a SqlException.
        /// Other exceptions, such as a profile value that Convert cannot parse, are not caught here
        /// and reach the caller. Two round trips are made on one connection: the customer's numbers
        /// first, then the OCR profile. All the string work after that is done in memory.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool truevar = true;
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand SqlCommand1;
            SqlDataReader SqlDataReader1;
            string sqlString;
            string customerNumber;
            string organisationNumber;
            short OCRProfileCustomerNumberOrder;
            short OCRProfileBillNumberOrder;
            short OCRProfileOrganisationNumberOrder;
            bool OCRProfileCustomerNumberBool;
            bool OCRProfileBillNumberBool;
            bool OCRProfileOrganisationNumberBool;
            bool OCRProfileCustomerNumberLength;
            bool OCRProfileBillNumberLength;
            bool OCRProfileOrganisationNumberLength;
            short OCRProfileCustomerNumberLengthInt;
            short OCRProfileBillNumberLengthInt;
            short OCRProfileOrganisationNumberLengthInt;

            string tempOCRProfileStartFill;
            string tempOCRProfileFill;
            // Minimum and maximum OCR length used when no profile row is found; a profile row
            // overrides both.
            short tempOCRProfileLengthMin = 5;
            short tempOCRProfileLengthMax = 12;
            short tempOCRProfileFillPosition = 0;
            bool tempOCRProfileFillRandom = false;
            bool tempOCRProfileCheckLength = false;
            bool tempOCRProfileCheckModulus = false;
            short tempOCRProfileModulus = 0;
            string ocr;

            string ocrString1;
            string ocrString2;
            string ocrString3;

            int ocrStringLength;
            int customerNumberExcess;
            int fillExcess;
            short fillExcess2;
            int fillExcess3;


            customerNumber = "";
            organisationNumber = "";
            tempOCRProfileStartFill = "";
            // Default fill of fifteen zeros. It is cut or extended later to exactly the number of
            // fill digits needed.
            tempOCRProfileFill = "000000000000000";

            // Defaults used when no profile matches: only the bill number is placed, in slot 1,
            // with no fixed field lengths, no check digits and the fill at the end.
            OCRProfileCustomerNumberOrder = 0;
            OCRProfileCustomerNumberBool = false;
            OCRProfileCustomerNumberLength = false;
            OCRProfileCustomerNumberLengthInt = 5;
            OCRProfileBillNumberOrder = 1;
            OCRProfileBillNumberBool = true;
            OCRProfileBillNumberLength = false;
            OCRProfileBillNumberLengthInt = 5;
            OCRProfileOrganisationNumberOrder = 0;
            OCRProfileOrganisationNumberBool = false;
            OCRProfileOrganisationNumberLength = false;
            OCRProfileOrganisationNumberLengthInt = 5;
            tempOCRProfileCheckLength = false;
            tempOCRProfileCheckModulus = false;
            tempOCRProfileModulus = 0;
            // First query: the customer's number and organisation number, matched by customerID
            // (null becomes "").
            try
            {
                SqlCommand1 = new SqlCommand();
                SqlCommand1.Connection = SqlConnection1;
                SqlCommand1.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "SELECT  CustomerNumber, OrganisationNumber " +
                    "FROM Customer " +
                    "WHERE CustomerID = @CustomerID";
                SqlCommand1.CommandText = string.Format(sqlString, this.Name);
                SqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                // The same connection object is opened here and closed in the finally block, which
                // is what allows the second query below to open it again.
                SqlConnection1.Open();
                SqlDataReader1 = SqlCommand1.ExecuteReader();
                // When the customer is not found, both numbers stay "", and only the bill number
                // can contribute digits.
                if (SqlDataReader1.HasRows)
                {
                    SqlDataReader1.Read();
                    customerNumber = SqlDataReader1["CustomerNumber"].ToString();
                    organisationNumber = SqlDataReader1["OrganisationNumber"].ToString();
                }
            }
                catch (SqlException sqlException)
                {
                    // Any database error aborts the whole OCR build and returns an empty
                    // reference.
                    SqlExceptionError(sqlException);
                    return "";
                }
            finally
            {
                SqlConnection1.Close();
            }


            try
            {
                SqlCommand1 = new SqlCommand();
                SqlCommand1.Connection = SqlConnection1;
                SqlCommand1.CommandType = CommandType.Text;
                sqlString = "";
                // Picks the active profile that is linked, through active rows, to both the
                // customer's company and the requested currency. Only the first row returned is
                // read, so if several profiles match, the database order decides which one is
                // used.
                sqlString = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus " +
                    "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " +
                    "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                SqlCommand1.CommandText = string.Format(sqlString, this.Name);
                SqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                SqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                SqlConnection1.Open();
                SqlDataReader1 = SqlCommand1.ExecuteReader();
                // With no matching profile the defaults set above stay in effect.
                if (SqlDataReader1.HasRows)
                {
                    SqlDataReader1.Read();
                    // Each column is read as text and converted. A null column becomes "", which
                    // Convert.ToBoolean and Convert.ToInt16 reject with a FormatException that is
                    // not caught.
                    OCRProfileCustomerNumberBool = Convert.ToBoolean(SqlDataReader1["CustomerNumber"].ToString());
                    OCRProfileBillNumberBool = Convert.ToBoolean(SqlDataReader1["BillNumber"].ToString());
                    OCRProfileOrganisationNumberBool = Convert.ToBoolean(SqlDataReader1["OrganisationNumber"].ToString());
                    OCRProfileCustomerNumberOrder = Convert.ToInt16(SqlDataReader1["CustomerNumberOrder"].ToString());
                    OCRProfileBillNumberOrder = Convert.ToInt16(SqlDataReader1["BillNumberOrder"].ToString());
                    OCRProfileOrganisationNumberOrder = Convert.ToInt16(SqlDataReader1["OrganisationNumberOrder"].ToString());
                    OCRProfileCustomerNumberLength = Convert.ToBoolean(SqlDataReader1["CustomerNumberLength"].ToString());
                    OCRProfileBillNumberLength = Convert.ToBoolean(SqlDataReader1["BillNumberLength"].ToString());
                    OCRProfileOrganisationNumberLength = Convert.ToBoolean(SqlDataReader1["OrganisationNumberLength"].ToString());
                    OCRProfileCustomerNumberLengthInt = Convert.ToInt16(SqlDataReader1["CustomerNumberLengthInt"].ToString());
                    OCRProfileBillNumberLengthInt = Convert.ToInt16(SqlDataReader1["BillNumberLengthInt"].ToString());
                    OCRProfileOrganisationNumberLengthInt = Convert.ToInt16(SqlDataReader1["OrganisationNumberLengthInt"].ToString());
                    tempOCRProfileLengthMin = Convert.ToInt16(SqlDataReader1["LengthMin"].ToString());
                    tempOCRProfileLengthMax = Convert.ToInt16(SqlDataReader1["LengthMax"].ToString());
                    tempOCRProfileStartFill = SqlDataReader1["StartFill"].ToString();
                    tempOCRProfileFill = SqlDataReader1["Fill"].ToString();
                    tempOCRProfileFillPosition = Convert.ToInt16(SqlDataReader1["FillPosition"].ToString());
                    tempOCRProfileFillRandom = Convert.ToBoolean(SqlDataReader1["FillRandom"].ToString());
                    tempOCRProfileCheckLength = Convert.ToBoolean(SqlDataReader1["CheckLength"].ToString());
                    tempOCRProfileCheckModulus = Convert.ToBoolean(SqlDataReader1["CheckModulus"].ToString());
                    tempOCRProfileModulus = Convert.ToInt16(SqlDataReader1["Modulus"].ToString());
                }
            }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "";
                }
            finally
            {
                SqlConnection1.Close();
            }

            //validate customerNumber and billNumber
            sqlString = "";
            ocrString1 = "";
            ocrString2 = "";
            ocrString3 = "";

            // When a fixed length is switched on, the number is forced to exactly that length.
            // Longer values keep their rightmost digits and shorter ones are padded on the left
            // with zeros.
            if (OCRProfileCustomerNumberLength == truevar)
            {
                if (customerNumber.Length > OCRProfileCustomerNumberLengthInt)
                {
                    // Example: "1234567" with length 5 becomes "34567".
                    customerNumber = customerNumber.Substring(customerNumber.Length - OCRProfileCustomerNumberLengthInt, OCRProfileCustomerNumberLengthInt);
                }
                else if (customerNumber.Length < OCRProfileCustomerNumberLengthInt)
                {
                    sqlString = "";
                    customerNumberExcess = 0;
                    // The loop adds one "0" per missing digit. Example: "42" with length 5 gets
                    // "000" and becomes "00042". The outer if keeps the do/while from running when
                    // nothing is missing.
                    if (customerNumberExcess < OCRProfileCustomerNumberLengthInt - customerNumber.Length)
                    {
                        do
                        {
                            sqlString = sqlString + "0";
                            customerNumberExcess = customerNumberExcess + 1;
                        } while (!(customerNumberExcess >= OCRProfileCustomerNumberLengthInt - customerNumber.Length));
                    }
                    customerNumber = sqlString + customerNumber;
                }
            }
            // The bill number follows the same cut-or-pad rule, using its own length setting.
            if (OCRProfileBillNumberLength == true)
            {
                // billNumber is dereferenced here, so a null bill number throws a
                // NullReferenceException when this length rule is on.
                if (billNumber.Length > OCRProfileBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - OCRProfileBillNumberLengthInt, OCRProfileBillNumberLengthInt);
                }
                else if (billNumber.Length < OCRProfileBillNumberLengthInt)
                {
                    sqlString = "";
                    customerNumberExcess = 0;
                    if (customerNumberExcess < OCRProfileBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            sqlString = sqlString + "0";
                            customerNumberExcess = customerNumberExcess + 1;
                        } while (!(customerNumberExcess >= OCRProfileBillNumberLengthInt - billNumber.Length));
                    }
                    billNumber = sqlString + billNumber;
                }
            }
            // The organisation number follows the same rule too. The loop counter and sqlString
            // are reused only as scratch values.
            if (OCRProfileOrganisationNumberLength == true)
            {
                if (organisationNumber.Length > OCRProfileOrganisationNumberLengthInt)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - OCRProfileOrganisationNumberLengthInt, OCRProfileOrganisationNumberLengthInt);
                }
                else if (organisationNumber.Length < OCRProfileOrganisationNumberLengthInt)
                {
                    sqlString = "";
                    customerNumberExcess = 0;
                    if (customerNumberExcess < OCRProfileOrganisationNumberLengthInt - organisationNumber.Length)
                    {
                        do
                        {
                            sqlString = sqlString + "0";
                            customerNumberExcess = customerNumberExcess + 1;
                        } while (!(customerNumberExcess >= OCRProfileOrganisationNumberLengthInt - organisationNumber.Length));
                    }
                    organisationNumber = sqlString + organisationNumber;
                }
            }

            // Fills slots 1 to 3. For each slot, the first included field whose order equals the
            // slot number wins, tried in the order customer, bill, organisation. A field with
            // order 0 or above 3 is never placed, and when two fields share an order only the
            // earlier one in that list is used.
            if (OCRProfileCustomerNumberBool == true && OCRProfileCustomerNumberOrder == 1)
            {
                ocrString1 = customerNumber;
            }
            else if (OCRProfileBillNumberBool == true && OCRProfileBillNumberOrder == 1)
            {
                ocrString1 = billNumber;
            }
            else if (OCRProfileOrganisationNumberBool == true && OCRProfileOrganisationNumberOrder == 1)
            {
                ocrString1 = organisationNumber;
            }
            if (OCRProfileCustomerNumberBool == true && OCRProfileCustomerNumberOrder == 2)
            {
                ocrString2 = customerNumber;
            }
            else if (OCRProfileBillNumberBool == true && OCRProfileBillNumberOrder == 2)
            {
                ocrString2 = billNumber;
            }
            else if (OCRProfileOrganisationNumberBool == true && OCRProfileOrganisationNumberOrder == 2)
            {
                ocrString2 = organisationNumber;
            }
            if (OCRProfileCustomerNumberBool == true && OCRProfileCustomerNumberOrder == 3)
            {
                ocrString3 = customerNumber;
            }
            else if (OCRProfileBillNumberBool == true && OCRProfileBillNumberOrder == 3)
            {
                ocrString3 = billNumber;
            }
            else if (OCRProfileOrganisationNumberBool == true && OCRProfileOrganisationNumberOrder == 3)
            {
                ocrString3 = organisationNumber;
            }
            // Each piece goes through GetIntFromString. If CheckIntString then rejects it, the
            // piece is dropped as empty, so it adds neither digits nor length.
            ocrString1 = GetIntFromString(ocrString1);
            ocrString2 = GetIntFromString(ocrString2);
            ocrString3 = GetIntFromString(ocrString3);
            if (!CheckIntString(ocrString1))
            {
                ocrString1 = "";
            }
            if (!CheckIntString(ocrString2))
            {
                ocrString2 = "";
            }
            if (!CheckIntString(ocrString3))
            {
                ocrString3 = "";
            }
            // Length of all piece digits. Together with the start fill this gives everything
            // placed before any fill or check digits.
            ocrStringLength = ocrString2.Length + ocrString3.Length + ocrString1.Length;
            fillExcess2 = (short)(tempOCRProfileStartFill.Length + ocrStringLength);
            fillExcess = 0;
            // One extra position is reserved for each check digit that will be appended: the
            // length digit and the modulus digit.
            fillExcess = tempOCRProfileCheckLength != truevar ? fillExcess : fillExcess + 1;
            if (tempOCRProfileCheckModulus == true)
            {
                fillExcess = fillExcess + 1;
            }
            // Number of fill digits needed to reach the minimum length. Example: LengthMin 10,
            // StartFill "9", pieces totalling 5 digits and both check digits on gives 10 - (2 + 6)
            // = 2 fill digits. A value of zero or less means no fill.
            fillExcess3 = tempOCRProfileLengthMin - (fillExcess + fillExcess2);
            if (fillExcess3 > 0)
            {
                if (tempOCRProfileFillRandom == false)
                {
                    //pad Fill right, cut it left
                    if (fillExcess3 > tempOCRProfileFill.Length)
                    {
                        // Example: 18 fill digits are needed and the Fill is 15 characters, so 3
                        // zeros are appended on the right.
                        int fillMissing = fillExcess3 - tempOCRProfileFill.Length;
                        fillExcess2 = 0;
                        if (fillExcess2 < fillMissing)
                        {
                            do
                            {
                                tempOCRProfileFill = tempOCRProfileFill + "0";
                                fillExcess2 = (short)(fillExcess2 + 1);
                            } while (fillExcess2 < fillMissing);
                        }
                    }
                    else
                    {
                        // When the configured Fill is long enough, only its leftmost fillExcess3
                        // characters are used.
                        tempOCRProfileFill = tempOCRProfileFill.Substring(0, fillExcess3);
                    }
                }
                else
                {
                    //padding dha fill is random
                    tempOCRProfileFill = "";
                    fillExcess2 = 0;
                    if (0 < fillExcess3)
                    {
                        do
                        {
                            // Each fill digit comes from randNum.Next(0, 9), so the fill changes
                            // on every call.
                            int i = randNum.Next(0, 9);
                            tempOCRProfileFill = tempOCRProfileFill + i.ToString();
                            fillExcess2 = (short)(fillExcess2 + 1);
                        } while (!(fillExcess2 >= fillExcess3));
                    }
                }
            }
            else //else no fill
            {
                // The minimum length is already met, so the fill is discarded whatever the profile
                // holds.
                tempOCRProfileFill = "";
            }

            // The joined and truncated string is built without the modulus digit. The boolean
            // passed for the modulus only reserves room for it.
            ocr = GetOCRwoModCheck(tempOCRProfileStartFill, ocrString1, ocrString2, ocrString3, tempOCRProfileLengthMax, tempOCRProfileFill, tempOCRProfileFillPosition, tempOCRProfileCheckLength, tempOCRProfileCheckModulus);

            //do control calcs
            if (tempOCRProfileCheckModulus == true)
            {
                if (tempOCRProfileModulus == 0) //luhn
                {
                    // The Luhn digit is computed over the full string, including any length digit,
                    // and appended last.
                    ocr = ocr + GetLuhn(ocr);
                }
                else if (tempOCRProfileModulus == 1) //mod11
                {
                    // A mod 11 result of "X" cannot be written as a digit, so one attempt is made
                    // to change the input and get a digit instead.
                    string tempOCRMod11 = GetMod11(ocr);
                    if (tempOCRMod11 == "X")
                    {
                        if (tempOCRProfileFill.Length > 0)
                        {
                            // Increments the last fill digit, wrapping 9 to 0. Example: fill "07"
                            // becomes "08" and fill "9" becomes "0". The OCR is then rebuilt, so
                            // the length digit is computed again as well.
                            fillExcess = Convert.ToInt16(tempOCRProfileFill.Substring(tempOCRProfileFill.Length - 1, 1)) + 1;
                            fillExcess = fillExcess <= 9 ? fillExcess : 0;
                            tempOCRProfileFill = tempOCRProfileFill.Substring(0, tempOCRProfileFill.Length - 1) + fillExcess;
                            // Passes true for the modulus so that one position stays reserved for
                            // the digit appended below.
                            ocr = GetOCRwoModCheck(tempOCRProfileStartFill, ocrString1, ocrString2, ocrString3, tempOCRProfileLengthMax, tempOCRProfileFill, tempOCRProfileFillPosition, tempOCRProfileCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the third character from the end is incremented in
                            // place, with the same 9-to-0 wrap, and the last two characters are
                            // kept unchanged. Convert.ToInt16 needs that character to be a digit.
                            fillExcess = Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1;
                            fillExcess = fillExcess <= 9 ? fillExcess : 0;
                            ocr = ocr.Substring(0, ocr.Length - 3) + fillExcess + ocr.Substring(ocr.Length - 2, 2);
                        }
                        // Only one adjustment is tried; whatever GetMod11 returns this time is
                        // appended.
                        tempOCRMod11 = GetMod11(ocr);
                    }
                    ocr = ocr + tempOCRMod11;

                }
            }

            // Contains only digits and fill characters, unless "X" survived the single mod 11
            // retry.
            return ocr;
        }

        /// <summary>
        /// Joins the start fill, the three slots and the fill, cuts the result so that check digits
        /// still fit within intLengthMax, and appends the optional length digit. The caller appends
        /// the modulus digit itself.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool truevar = true;
            string result = "";
            short fillExcess;
            // The fill position puts the fill after all slots (0), before slot 1 (1), after slot 1
            // (2) or after slot 2 (3). Any other value leaves result empty.
            if (intFillPosition == 0)
            {
                result = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                result = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                result = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                result = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // Each enabled check digit lowers the allowed body length by one. Example: LengthMax
            // 12 with both checks on allows 10 characters, then the length digit makes 11 and the
            // caller's modulus digit makes 12.
            if (boolCheckLength == truevar)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == truevar)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so the start fill and the early slots
            // survive and the tail is lost.
            if (result.Length > intLengthMax)
            {
                result = result.Substring(0, intLengthMax);
            }
            if (boolCheckLength == truevar)
            {
                // The length digit describes the final length, counting itself and the modulus
                // digit if one will follow. Example: a body of 9 with both checks on gives 11.
                fillExcess = (short)(result.Length + 1);
                if (boolCheckModulus == truevar)
                {
                    fillExcess = (short)(fillExcess + 1);
                }
                if (fillExcess < 10)
                {
                    result = result + fillExcess;
                }
                else if (fillExcess < 100)
                {
                    // For lengths of two digits or more, only the last digit of the length is
                    // appended. Example: 11 appends "1" and 20 appends "0".
                    result = result + fillExcess.ToString().Substring(1, 1);
                }
                else if (fillExcess < 1000)
                {
                    result = result + fillExcess.ToString().Substring(2, 1);
                }
                else if (fillExcess < 10000)
                {
                    result = result + fillExcess.ToString().Substring(3, 1);
                }
                else if (fillExcess < 100000)
                {
                    result = result + fillExcess.ToString().Substring(4, 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts one row into the Log table and returns its new identity as a string. It returns
        /// "" when the insert raises a SqlException or no identity row comes back.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand SqlCommand1;
            SqlDataReader SqlDataReader1;
            string sqlString;
            string id = "";
            DateTime timeVariable;
            try
            {
                SqlCommand1 = new SqlCommand();
                SqlCommand1.Connection = SqlConnection1;
                SqlCommand1.CommandType = CommandType.Text;
                timeVariable = DateTime.Now;
                sqlString = "";
                // The INSERT and the identity SELECT go in one batch, so the reader returns the ID
                // generated by this insert.
                sqlString = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, @DateCreated, @UserCreated); select @@identity as IdentityNo5";
                SqlCommand1.CommandText = sqlString;
                // Title is capped at 50 characters and text at 99999. A null value becomes ""
                // through LimitLength.
                SqlCommand1.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                SqlCommand1.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                // The timestamp is sent as whatever ConvertToSqlDateTime produces for the current
                // local time, with "" in place of null.
                SqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timeVariable) ?? "");
                SqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                SqlConnection1.Open();
                SqlDataReader1 = SqlCommand1.ExecuteReader();
                if (SqlDataReader1.HasRows)
                {
                    SqlDataReader1.Read();
                    id = SqlDataReader1["IdentityNo5"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                SqlConnection1.Close();
            }
            return id;
        }

        /// <summary>
        /// Returns "" for null and otherwise the first maxLength characters. Example: ("abcdef", 3)
        /// gives "abc", while a shorter value is returned unchanged.
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            if (value == null)
            {
                return "";
            }
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }


        /// <summary>
        /// Returns the IDs of active customer groups, filtered further by sqlString, which is added
        /// verbatim to the WHERE clause. Callers therefore pass text that starts with AND, ORDER BY
        /// or a similar keyword, or "" for all active groups.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand SqlCommand1;
            // Starts with 10 slots, all "". The slots that are never written keep that "" and act
            // as the end marker that AddCustomerGroup stops at.
            string[] customerGroupID = new string[10];
            for (int i = 0; i < customerGroupID.Length; i++)
            {
                customerGroupID[i] = "";
            }
            {
                try
                {
                    SqlCommand1 = new SqlCommand();
                    SqlCommand1.Connection = SqlConnection1;
                    SqlCommand1.CommandType = CommandType.Text;
                    string text = "";
                    // The caller's text is appended directly to the statement, with no parameters.
                    text = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                    SqlCommand1.CommandText = string.Format(text, this.Name);
                    SqlConnection1.Open();
                    SqlDataReader SqlDataReader1 = SqlCommand1.ExecuteReader();
                    int i = 0;
                    if (SqlDataReader1.HasRows)
                    {
                        while (SqlDataReader1.Read())
                        {
                            // When all slots are full, the array grows through IncreaseStringArray
                            // by 10 before the next ID is stored.
                            if (i >= customerGroupID.Length)
                            {
                                customerGroupID = IncreaseStringArray(customerGroupID, 10);
                            }
                            customerGroupID[i] = SqlDataReader1["CustomerGroupID"].ToString();
                            i++;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    // On a database error the IDs read so far are returned, padded with the unused
                    // "" slots.
                    return customerGroupID;
                }
                finally
                {
                    SqlConnection1.Close();
                }
            }
            return customerGroupID;
        }

        /// <summary>
        /// Looks up a group ID by exact name and returns it as text. It returns "-1" when no group
        /// has that name and "" when the query fails, so callers can tell the two cases apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand SqlCommand1;
            SqlDataReader SqlDataReader1;
            string sqlString;
            string result;
            result = "";
            {
                try
                {
                    SqlCommand1 = new SqlCommand();
                    SqlCommand1.Connection = SqlConnection1;
                    SqlCommand1.CommandType = CommandType.Text;
                    sqlString = "";
                    sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                    SqlCommand1.CommandText = string.Format(sqlString, this.Name);
                    SqlCommand1.Parameters.AddWithValue("@Name", name ?? "");

                    SqlConnection1.Open();
                    SqlDataReader1 = SqlCommand1.ExecuteReader();
                    if (SqlDataReader1.HasRows)
                    {
                        // If several groups share the name, only the first row returned is used.
                        SqlDataReader1.Read();
                        result = SqlDataReader1["CustomerGroupID"].ToString();
                    }
                    else
                    {
                        result = "-1";
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "";
                }
                finally
                {
                    SqlConnection1.Close();
                }
            }
            return result;
        }


        /// <summary>
        /// Makes sure the customer is an active member of each listed group. A missing link row is
        /// inserted as active, and an existing one, whatever its state, is set to active. Each
        /// group written is logged as an Update on the Customer table. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
                string sqlString;
                for (int i = 0; i < customerGroupID.Length; i++)
                {
                    // Stops at the first empty ID, which matches the padding GetCustomerGroup
                    // leaves after its last real ID. An empty customerID stops the loop before any
                    // write.
                    if (customerID == "" || customerGroupID[i] == "")
                    {
                        break;
                    }
                    {
                        SqlCommand SqlCommand2;
                        SqlCommand SqlCommand3;
                        SqlCommand SqlCommand4;
                        SqlDataReader SqlDataReader2;
                        SqlDataReader SqlDataReader3;
                        string SqlText1 = "";
                        try
                        {
                            SqlCommand4 = new SqlCommand();
                            SqlCommand4.Connection = SqlConnection1;
                            SqlCommand4.CommandType = CommandType.Text;
                            sqlString = "";
                            // Looks for an existing link between this group and customer. Only the
                            // first matching link ID is kept.
                            sqlString = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                            SqlCommand4.CommandText = string.Format(sqlString, this.Name);
                            SqlCommand4.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            SqlCommand4.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            SqlConnection1.Open();
                            SqlDataReader3 = SqlCommand4.ExecuteReader();
                            if (SqlDataReader3.HasRows)
                            {
                                SqlDataReader3.Read();
                                SqlText1 = SqlDataReader3["CustomerGroupPostID"].ToString();
                            }
                        }
                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);
                            // A database error ends the whole loop, so the remaining groups are
                            // not processed and no log entry is written for this one.
                            break;
                        }
                        finally
                        {
                            SqlConnection1.Close();
                        }
                        // No existing link was found, so a new active link is inserted. Otherwise
                        // the existing link is reactivated, which also makes repeated calls with
                        // the same IDs add no duplicate links.
                        if (SqlText1 == "")
                        {
                            try
                            {
                                SqlCommand3 = new SqlCommand();
                                SqlCommand3.Connection = SqlConnection1;
                                SqlCommand3.CommandType = CommandType.Text;
                                sqlString = "";
                                sqlString = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True" + "', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                                SqlCommand3.CommandText = string.Format(sqlString, this.Name);
                                SqlCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                                SqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                                SqlConnection1.Open();
                                SqlDataReader2 = SqlCommand3.ExecuteReader();
                                string a = "";
                                if (SqlDataReader2.HasRows)
                                {
                                    SqlDataReader2.Read();
                                    a = SqlDataReader2["IdentityNo6"].ToString();
                                }
                            }
                            catch (SqlException sqlException)
                            {
                                SqlExceptionError(sqlException);
                                break;
                            }
                            finally
                            {
                                SqlConnection1.Close();
                            }
                        }
                        else
                        {
                            try
                            {
                                SqlCommand2 = new SqlCommand();
                                SqlCommand2.Connection = SqlConnection1;
                                SqlCommand2.CommandType = CommandType.Text;
                                sqlString = "";
                                // Reactivates the link found above by its ID.
                                sqlString = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                                SqlCommand2.CommandText = string.Format(sqlString, this.Name);
                                SqlCommand2.Parameters.AddWithValue("@CustomerGroupPostID", SqlText1);
                                SqlConnection1.Open();
                                SqlCommand2.ExecuteNonQuery();
                            }
                            catch (SqlException sqlException)
                            {
                                SqlExceptionError(sqlException);
                                break;
                            }
                            finally
                            {
                                SqlConnection1.Close();
                            }
                        }

                        // Runs once per processed group, so adding three groups can write three
                        // log rows.
                        InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row for an operation on table/id and returns the new log ID.
        /// It returns "" when the user's settings say not to log this type or when the insert
        /// fails.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            bool kontrol;
            string result = "";
            // An empty ID is stored as "-1" so that the log row always has a TableID.
            if (id == "")
            {
                id = "-1";
            }
            kontrol = false;
            // Each known transaction type is logged only if the logged-in user's matching Log flag
            // is set. Example: an Update is written only when loggedInUser.LogUpdate is true.
            switch (Convert.ToInt16(sqlTransactionType))
            {
                case (short)SqlTransactionType.Select:
                    if (loggedInUser.LogSelect)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.MultiSelect:
                    if (loggedInUser.LogMultiSelect)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.Update:
                    if (loggedInUser.LogUpdate)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.MultiUpdate:
                    if (loggedInUser.LogMultiUpdate)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.Insert:
                    if (loggedInUser.LogInsert)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.MultiInsert:
                    if (loggedInUser.LogMultiInsert)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.Delete:
                    if (loggedInUser.LogDelete)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.MultiDelete:
                    if (loggedInUser.LogMultiDelete)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.Export:
                    if (loggedInUser.LogExport)
                    {
                        kontrol = true;
                    }
                    break;
                case (short)SqlTransactionType.Print:
                    if (loggedInUser.LogPrint)
                    {
                        kontrol = true;
                    }
                    break;
                // A type not listed above is always logged, whatever the user's flags say.
                default:
                    kontrol = true;
                    break;
            }
            if (kontrol)
            {
                SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
                SqlCommand SqlCommand1;
                SqlDataReader SqlDataReader1;
                string sqlString;

                {
                    try
                    {
                        SqlCommand1 = new SqlCommand();
                        SqlCommand1.Connection = SqlConnection1;
                        SqlCommand1.CommandType = CommandType.Text;
                        sqlString = "";
                        // The type's number is written into the statement as a quoted literal,
                        // while the other values are parameters. The identity SELECT in the same
                        // batch returns the new row's ID.
                        sqlString = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '" + Convert.ToInt16(sqlTransactionType) + "', @DateTime, @UserName" + "); select @@identity as IdentityNo7";
                        SqlCommand1.CommandText = string.Format(sqlString, this.Name);
                        SqlCommand1.Parameters.AddWithValue("@TableName", table ?? "");
                        SqlCommand1.Parameters.AddWithValue("@TableID", id ?? "");
                        // The time is taken at the moment of logging, not when the logged
                        // operation happened.
                        SqlCommand1.Parameters.AddWithValue("@DateTime", ConvertToSqlDateTime(DateTime.Now) ?? "");
                        SqlCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                        SqlConnection1.Open();
                        SqlDataReader1 = SqlCommand1.ExecuteReader();
                        if (SqlDataReader1.HasRows)
                        {
                            SqlDataReader1.Read();
                            result = SqlDataReader1["IdentityNo7"].ToString();
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        return "";
                    }
                    finally
                    {
                        SqlConnection1.Close();
                    }
                }
            }
            // Stays "" when logging was skipped or when no identity row came back.
            return result;
        }

    }
}
