/*
 * Builds an OCR payment reference string for a customer's bill from a profile stored in the
 * database, and also maintains customer group links and audit log rows. XCreateOCR reads the
 * customer's numbers and then the active OCR profile for the currency and the customer's company.
 * It normalises and orders those parts, computes filler, and hands assembly to GetOCRwoModCheck
 * before appending a check character. AddCustomerGroup links or reactivates groups found by
 * GetCustomerGroup or GetCustomerGroupID, and records each one through InsertLogEntry. Every
 * database method opens the connection from ConnectToDatabase per command, closes it in finally,
 * and reports SqlException through SqlExceptionError while returning an empty or partial result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroups : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the OCR reference for billNumber, or "" when either database read raises a
        /// SqlException. The steps run in order: read the customer's numbers, load the profile,
        /// normalise the length of each part, place the parts into slots 1–3, size the fill,
        /// assemble the string, then optionally append a check character. Each step depends on
        /// values set by the one before it.
        /// </summary>
        string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;
            var sqlConnection2 = new SqlConnection();
            // One connection object serves both queries in this method. Each query calls Open and
            // then Close in its finally block, so the second Open starts from a closed connection.
            SqlConnection cnn2 = ConnectToDatabase(databaseConnection2);
            SqlDataReader dr;

            // These stay empty when no customer row matches, so the customer and organisation
            // parts later contribute nothing to the reference.
            string strCustomerNumber = "";
            string strOrganisationNumber = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;
                string sql;
                sql = "";
                sql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
                cmd.Parameters.AddWithValue("@customerID", customerID);
                // The SQL has no format placeholders, so string.Format returns it unchanged and
                // Name is not used.
                cmd.CommandText = string.Format(sql, Name);
                cnn2.Open();
                dr = cmd.ExecuteReader();
                // Only the first matching row is read.
                if (dr.HasRows)
                {
                    dr.Read();

                    strCustomerNumber = dr["CustomerNumber"].ToString();
                    strOrganisationNumber = dr["OrganisationNumber"].ToString();
                }
                dr.Close();
            }
            catch (SqlException ex)
            {
                // Returning here skips the profile lookup entirely, so a failed customer read
                // never produces a partial reference.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn2.Close();
            }

            // These defaults apply when no profile row matches. The bill number is the only part,
            // in slot 1, with no length normalisation. The minimum length is 5 and the maximum is
            // 12, the fill is zeros placed at the end, and no length or modulus check characters
            // are added.
            bool boolCustomerNumber = false;
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short shortCustomerNumberOrder = 0;
            short shortBillNumberOrder = 1;
            short shortOrganisationNumberOrder = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;
            short shortCustomerNumberLength = 5;
            short shortBillNumberLength = 5;
            short shortOrganisationNumberLength = 5;
            short shortLength = 5;
            short shortLengthMax = 12;
            string strStart = "";
            string strFill = "000000000000000";
            short shortFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short shortModulus = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;
                string sql;
                sql = "";
                string[] temp5 = new string[3];
                // A profile qualifies only when the profile itself is active, and it has an active
                // company link to the customer's company and an active currency link for the given
                // currency. The three fragments are concatenated into a single WHERE clause.
                temp5[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency";
                temp5[1] = " AND Customer.CustomerID = @customerID";
                temp5[2] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                sql = string.Concat(temp5);
                cmd.Parameters.AddWithValue("@currency", currency);
                cmd.Parameters.AddWithValue("@customerID", customerID);
                cmd.CommandText = string.Format(sql, Name);
                cnn2.Open();
                dr = cmd.ExecuteReader();
                // If several profiles qualify, only the first row the server returns is used.
                if (dr.HasRows)
                {
                    dr.Read();
                    // Bit columns come back from ToString as "True" or "False", which
                    // Convert.ToBoolean parses. Numeric columns are parsed with Convert.ToInt16.
                    boolCustomerNumber = Convert.ToBoolean(dr["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(dr["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(dr["OrganisationNumber"].ToString());
                    shortCustomerNumberOrder = Convert.ToInt16(dr["CustomerNumberOrder"].ToString());
                    shortBillNumberOrder = Convert.ToInt16(dr["BillNumberOrder"].ToString());
                    shortOrganisationNumberOrder = Convert.ToInt16(dr["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(dr["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(dr["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(dr["OrganisationNumberLength"].ToString());
                    shortCustomerNumberLength = Convert.ToInt16(dr["CustomerNumberLengthInt"].ToString());
                    shortBillNumberLength = Convert.ToInt16(dr["BillNumberLengthInt"].ToString());
                    shortOrganisationNumberLength = Convert.ToInt16(dr["OrganisationNumberLengthInt"].ToString());
                    // LengthMin is stored in shortLength and is the total length that the fill
                    // tops the reference up to. LengthMax is applied later as a hard cap.
                    shortLength = Convert.ToInt16(dr["LengthMin"].ToString());
                    shortLengthMax = Convert.ToInt16(dr["LengthMax"].ToString());
                    strStart = dr["StartFill"].ToString();
                    strFill = dr["Fill"].ToString();
                    shortFillPosition = Convert.ToInt16(dr["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(dr["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(dr["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(dr["CheckModulus"].ToString());
                    shortModulus = Convert.ToInt16(dr["Modulus"].ToString());
                }
                dr.Close();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn2.Close();
            }

            string strOCR1 = "";
            string strOCR2 = "";
            string strOCR3 = "";
            // When enabled, a part is forced to an exact length. Longer values keep their
            // rightmost digits and shorter ones are left-padded with zeros. With length 5,
            // "1234567" becomes "34567" and "42" becomes "00042".
            if (boolCustomerNumberLength == boolTrue)
            {
                if (strCustomerNumber.Length > shortCustomerNumberLength)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - shortCustomerNumberLength,
                        shortCustomerNumberLength);
                }
                else if (strCustomerNumber.Length < shortCustomerNumberLength)
                {
                    string strTempo = "";
                    short shortCounter4 = 0;
                    if (0 < (shortCustomerNumberLength - strCustomerNumber.Length))
                    {
                        do
                        {
                            strTempo = strTempo + "0";
                            shortCounter4 = (short)(shortCounter4 + 1);
                        } while (shortCounter4 < (shortCustomerNumberLength - strCustomerNumber.Length));
                    }
                    strCustomerNumber = strTempo + strCustomerNumber;
                }
            }
            // The same normalisation applies to the billNumber argument itself, so later steps see
            // the adjusted value.
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > shortBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - shortBillNumberLength, shortBillNumberLength);
                }
                else if (billNumber.Length < shortBillNumberLength)
                {
                    string strTempo = "";
                    short shortCounter3 = 0;
                    if (0 < (shortBillNumberLength - billNumber.Length))
                    {
                        do
                        {
                            strTempo = strTempo + "0";
                            shortCounter3 = (short)(shortCounter3 + 1);
                        } while (shortCounter3 < (shortBillNumberLength - billNumber.Length));
                    }
                    billNumber = strTempo + billNumber;
                }
            }
            // The same normalisation applies to the organisation number read from the customer
            // row.
            if (boolOrganisationNumberLength == boolTrue)
            {
                if (strOrganisationNumber.Length > shortOrganisationNumberLength)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring(
                        strOrganisationNumber.Length - shortOrganisationNumberLength, shortOrganisationNumberLength);
                }
                else if (strOrganisationNumber.Length < shortOrganisationNumberLength)
                {
                    string strTempo = "";
                    short shortCounter6 = 0;
                    if (0 < (shortOrganisationNumberLength - strOrganisationNumber.Length))
                    {
                        do
                        {
                            strTempo = strTempo + "0";
                            shortCounter6 = (short)(shortCounter6 + 1);
                        } while (shortCounter6 < (shortOrganisationNumberLength - strOrganisationNumber.Length));
                    }
                    strOrganisationNumber = strTempo + strOrganisationNumber;
                }
            }
            // Each slot takes the first enabled part whose order equals the slot number, checked
            // in the order customer, bill, organisation. A part with an order outside 1–3, or
            // sharing an order with an earlier part, is left out. An unfilled slot stays "".
            if (boolCustomerNumber == boolTrue && shortCustomerNumberOrder == 1)
            {
                strOCR1 = strCustomerNumber;
            }
            else if (boolBillNumber == boolTrue && shortBillNumberOrder == 1)
            {
                strOCR1 = billNumber;
            }
            else if (boolOrganisationNumber == boolTrue && shortOrganisationNumberOrder == 1)
            {
                strOCR1 = strOrganisationNumber;
            }
            if (boolCustomerNumber == boolTrue && shortCustomerNumberOrder == 2)
            {
                strOCR2 = strCustomerNumber;
            }
            else if (boolBillNumber == boolTrue && shortBillNumberOrder == 2)
            {
                strOCR2 = billNumber;
            }
            else if (boolOrganisationNumber == boolTrue && shortOrganisationNumberOrder == 2)
            {
                strOCR2 = strOrganisationNumber;
            }
            if (boolCustomerNumber == boolTrue && shortCustomerNumberOrder == 3)
            {
                strOCR3 = strCustomerNumber;
            }
            else if (boolBillNumber == boolTrue && shortBillNumberOrder == 3)
            {
                strOCR3 = billNumber;
            }
            else if (boolOrganisationNumber == boolTrue && shortOrganisationNumberOrder == 3)
            {
                strOCR3 = strOrganisationNumber;
            }
            // Each slot is passed through GetIntFromString and then emptied if CheckIntString
            // rejects it. A rejected part therefore drops out instead of stopping the call.
            strOCR1 = GetIntFromString(strOCR1);
            strOCR2 = GetIntFromString(strOCR2);
            strOCR3 = GetIntFromString(strOCR3);
            if (!CheckIntString(strOCR1))
            {
                strOCR1 = "";
            }
            if (!CheckIntString(strOCR2))
            {
                strOCR2 = "";
            }
            if (!CheckIntString(strOCR3))
            {
                strOCR3 = "";
            }
            // intLengthActual is the length of the start text plus the three parts, before fill
            // and check characters are added.
            int intOCRlength = strOCR2.Length + strOCR3.Length + strOCR1.Length;
            var intLengthActual = (short)(strStart.Length + intOCRlength);
            var shortModCheck = (short)0;
            // shortModCheck ends up as the number of trailing check characters: 0, 1 for a length
            // digit or a modulus digit, or 2 for both. Fill sizing subtracts it so the finished
            // string reaches the minimum length.
            short shortCheckLength;
            if (boolCheckLength != boolTrue)
            {
                shortCheckLength = shortModCheck;
            }
            else
            {
                shortCheckLength = 1;
            }
            shortModCheck = shortCheckLength;
            if (boolCheckModulus == boolTrue)
            {
                shortModCheck = (short)(shortModCheck + 1);
            }
            // Example: minimum 12, empty start, parts totalling 5 characters, both checks on. Then
            // 12 − (2 + 5) gives 5 fill characters. Zero or a negative result means the parts
            // already reach the minimum.
            var shortFillLength = (short)(shortLength - (shortModCheck + intLengthActual));
            if (shortFillLength > 0)
            {
                if (!boolFillRandom)
                {
                    // Fixed fill is padded on the right with zeros or cut from the left to exactly
                    // the needed length. The default of fifteen zeros cut to 5 gives "00000", and
                    // a profile fill of "9" needing 3 gives "900".
                    if (shortFillLength > strFill.Length)
                    {
                        var shortCounter2 = (short)0;
                        var shortMissing = (short)(shortFillLength - strFill.Length);
                        if (0 < shortMissing)
                        {
                            do
                            {
                                strFill = strFill + "0";
                                shortCounter2 = (short)(shortCounter2 + 1);
                            } while (shortCounter2 < shortMissing);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, shortFillLength);
                    }
                }
                else
                {
                    // Random fill replaces the configured fill with shortFillLength digits drawn
                    // one at a time from randNum. Two calls with the same input can therefore give
                    // different references.
                    strFill = "";
                    var shortCounter1 = (short)0;
                    if (0 < shortFillLength)
                    {
                        do
                        {
                            int randomInt = randNum.Next(0, 9);
                            strFill = strFill + randomInt;
                            shortCounter1 = (short)(shortCounter1 + 1);
                        } while (shortCounter1 < shortFillLength);
                    }
                }
            }
            else
            {
                // Without room for fill the fill is empty, which also selects the no-fill branch
                // of the modulus-11 retry below.
                strFill = "";
            }
            // The string is built without its modulus character, but boolCheckModulus is passed so
            // GetOCRwoModCheck reserves a place for it. That place is also counted in the length
            // digit.
            string OCRstring1 = GetOCRwoModCheck(strStart, strOCR1, strOCR2, strOCR3, shortLengthMax, strFill,
                shortFillPosition, boolCheckLength, boolCheckModulus);
            if (boolCheckModulus == boolTrue)
            {
                // Modulus 0 appends the result of GetLuhn and 1 appends the result of GetMod11.
                // Any other value appends nothing, even though a place was reserved for a check
                // character.
                if (shortModulus == 0)
                {
                    OCRstring1 = OCRstring1 + GetLuhn(OCRstring1);
                }
                else if (shortModulus == 1)
                {
                    string tempString1 = GetMod11(OCRstring1);
                    // When GetMod11 returns "X", one digit of the body is changed and GetMod11 is
                    // run again on the new body. The second result is appended as it is.
                    if (tempString1 == "X")
                    {
                        if (strFill.Length > 0)
                        {
                            // The last fill digit is raised by one, and 9 wraps to 0. For example,
                            // fill "00009" becomes "00000", and the string is then rebuilt with
                            // that fill.
                            var shortA = (short)(Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1)) + 1);
                            short shortTempo1;
                            if (shortA <= 9)
                            {
                                shortTempo1 = shortA;
                            }
                            else
                            {
                                shortTempo1 = 0;
                            }
                            shortA = shortTempo1;
                            strFill = strFill.Substring(0, strFill.Length - 1) + shortA;
                            // True is passed for the modulus flag because this branch only runs
                            // with modulus checking on, so the same place stays reserved as in the
                            // first build.
                            OCRstring1 = GetOCRwoModCheck(strStart, strOCR1, strOCR2, strOCR3, shortLengthMax, strFill,
                                shortFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the third character from the end is raised by one (9
                            // wraps to 0) and the last two characters are kept. For example,
                            // "1234567" becomes "1234667".
                            var shortA = (short)(Convert.ToInt16(OCRstring1.Substring(OCRstring1.Length - 3, 1)) + 1);
                            short shortTempo3;
                            if (shortA <= 9)
                            {
                                shortTempo3 = shortA;
                            }
                            else
                            {
                                shortTempo3 = 0;
                            }
                            shortA = shortTempo3;
                            OCRstring1 = OCRstring1.Substring(0, OCRstring1.Length - 3) + shortA +
                                         OCRstring1.Substring(OCRstring1.Length - 2, 2);
                        }
                        tempString1 = GetMod11(OCRstring1);
                    }
                    OCRstring1 = OCRstring1 + tempString1;
                }
            }
            // The result is "" only after a SQL error. Otherwise it may still be short or lack
            // parts if the customer or profile data was missing.
            return OCRstring1;
        }

        /// <summary>
        /// Joins the start text, the three part slots and the fill in the order chosen by
        /// intFillPosition. It cuts the result to the maximum length left after reserving the check
        /// places, then appends the length digit when enabled. The modulus character itself is
        /// added by the caller, and any reserved place for it is only counted here.
        /// </summary>
        string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3,
            short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool boolTrue = true;
            string strString = "";
            // Fill position 0 puts the fill after the last part, 1 right after the start text, 2
            // between slots 1 and 2, and 3 between slots 2 and 3. Any other value leaves the body
            // empty.
            if (intFillPosition == 0)
            {
                string[] temp15 = new string[5];
                temp15[0] = strStart;
                temp15[1] = ocrString1;
                temp15[2] = ocrString2;
                temp15[3] = ocrString3;
                temp15[4] = strFill;
                strString = string.Concat(temp15);
            }
            else if (intFillPosition == 1)
            {
                string[] temp17 = new string[5];
                temp17[0] = strStart;
                temp17[1] = strFill;
                temp17[2] = ocrString1;
                temp17[3] = ocrString2;
                temp17[4] = ocrString3;
                strString = string.Concat(temp17);
            }
            else if (intFillPosition == 2)
            {
                string[] temp19 = new string[5];
                temp19[0] = strStart;
                temp19[1] = ocrString1;
                temp19[2] = strFill;
                temp19[3] = ocrString2;
                temp19[4] = ocrString3;
                strString = string.Concat(temp19);
            }
            else if (intFillPosition == 3)
            {
                string[] temp21 = new string[5];
                temp21[0] = strStart;
                temp21[1] = ocrString1;
                temp21[2] = ocrString2;
                temp21[3] = strFill;
                temp21[4] = ocrString3;
                strString = string.Concat(temp21);
            }
            // Each enabled check reserves one place. A maximum of 12 with both checks on leaves 10
            // characters for the body.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Truncation keeps the left end. With a limit of 10, a 14-character body loses its
            // last 4 characters, which may be fill or part digits depending on the fill position.
            if (strString.Length > intLengthMax)
            {
                strString = strString.Substring(0, intLengthMax);
            }
            // The length value counts the finished reference, including this digit and the modulus
            // character still to come. A 10-character body with both checks gives 12.
            if (boolCheckLength == boolTrue)
            {
                var shortLength = (short)(strString.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    shortLength = (short)(shortLength + 1);
                }
                // Only the last decimal digit of the length is appended, so the added text is
                // always one character. A length of 7 appends "7", 12 appends "2" and 105 appends
                // "5".
                if (shortLength < 10)
                {
                    var shortLength1 = shortLength;
                    strString = strString + shortLength1;
                }
                else if (shortLength < 100)
                {
                    var shortLength2 = shortLength;
                    strString = strString + shortLength2.ToString().Substring(1, 1);
                }
                else if (shortLength < 1000)
                {
                    var shortLength3 = shortLength;
                    strString = strString + shortLength3.ToString().Substring(2, 1);
                }
                else if (shortLength < 10000)
                {
                    var shortLength4 = shortLength;
                    strString = strString + shortLength4.ToString().Substring(3, 1);
                }
                else if (shortLength < 100000)
                {
                    var shortLength5 = shortLength;
                    strString = strString + shortLength5.ToString().Substring(4, 1);
                }
            }
            return strString;
        }

        /// <summary>
        /// Inserts a row into Log with the title, text, current time and logged-in user's name, and
        /// returns the new identity as a string. It returns "" on a SqlException or when no
        /// identity row comes back.
        /// </summary>
        string LogSaveNew(string title, string text)
        {
            var sqlConnection2 = new SqlConnection();
            SqlConnection cnn2 = ConnectToDatabase(databaseConnection2);
            SqlDataReader dr;
            string identityReturned = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;
                string sql;
                sql = "";
                DateTime temp1 = DateTime.Now;
                string temp2;
                DateTime now = temp1;
                sql = "";
                string[] temp5 = new string[9];
                temp5[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                temp5[1] = "@title";
                temp5[2] = ", ";
                temp5[3] = "@text";
                temp5[4] = ", '";
                // The timestamp is formatted by ConvertToSqlDateTime and embedded in the SQL as a
                // quoted literal, not passed as a parameter. It records the moment of this call.
                temp5[5] = ConvertToSqlDateTime(temp1);
                temp5[6] = "', ";
                temp5[7] = "@userName";
                // The trailing select returns @@identity from the same batch, so the single reader
                // carries the new row's ID.
                temp5[8] = "); select @@identity as IdentityNo5";
                sql = string.Concat(temp5);
                // Title is cut to 50 characters and text to 99999, and null for either becomes ""
                // through LimitLength.
                cmd.Parameters.AddWithValue("@title", LimitLength(title, 50));
                cmd.Parameters.AddWithValue("@text", LimitLength(text, 99999));
                cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName);
                cmd.CommandText = sql;
                cnn2.Open();
                dr = cmd.ExecuteReader();
                temp2 = "";
                if (dr.HasRows)
                {
                    dr.Read();
                    identityReturned = dr["IdentityNo5"].ToString();
                }
                dr.Close();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn2.Close();
            }
            return identityReturned;
        }

        /// <summary>
        /// Returns "" for null, the first maxLength characters of a longer value, and otherwise the
        /// value unchanged. For example, a 60-character title with a limit of 50 keeps its first 50
        /// characters.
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
        /// Returns the IDs of active customer groups matching the extra SQL in sqlString. The array
        /// holds at least 10 slots, and entries after the last result stay "". AddCustomerGroup
        /// reads such an array up to the first "".
        /// </summary>
        string[] GetCustomerGroup(string sqlString)
        {
            var sqlConnection2 = new SqlConnection();
            SqlConnection cnn2 = ConnectToDatabase(databaseConnection2);
            // Every slot starts as "" so that unused entries mark the end of the results for
            // callers.
            string[] customerGroups = new string[10];
            short shortCounter1 = 0;
            if (0 < customerGroups.Length)
            {
                do
                {
                    customerGroups[shortCounter1] = "";
                    shortCounter1 = (short)(shortCounter1 + 1);
                } while (shortCounter1 < customerGroups.Length);
            }
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;
                string sql;
                sql = "";
                // sqlString is appended directly after the Active condition, so it must be a valid
                // continuation of the WHERE clause, or empty. It also passes through
                // string.Format, so "{0}" in it becomes Name and an unmatched brace raises
                // FormatException.
                sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                cmd.CommandText = string.Format(sql, Name);
                cnn2.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                int counterTemp1 = 0;
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // When all slots are used, the array is replaced by the result of
                        // IncreaseStringArray with 10 before the next ID is stored.
                        if (counterTemp1 >= customerGroups.Length)
                        {
                            customerGroups = IncreaseStringArray(customerGroups, 10);
                        }
                        customerGroups[counterTemp1] = dataReader["CustomerGroupID"].ToString();
                        counterTemp1++;
                    }
                }
                dataReader.Close();
            }
            catch (SqlException ex)
            {
                // After a SQL error the IDs collected so far are returned. Unfilled slots stay ""
                // whether or not the query ran.
                SqlExceptionError(ex);
                return customerGroups;
            }
            finally
            {
                cnn2.Close();
            }
            return customerGroups;
        }

        /// <summary>
        /// Looks up a customer group by exact name. It returns the first matching ID, "-1" when no
        /// group has that name, and "" on a SqlException, so callers can tell "not found" from
        /// "failed". The local variable holds a customer group ID despite its name.
        /// </summary>
        string GetCustomerGroupID(string name)
        {
            var sqlConnection2 = new SqlConnection();
            SqlConnection cnn2 = ConnectToDatabase(databaseConnection2);
            SqlDataReader dr;
            string companyID = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;
                string sql;
                sql = "";
                sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                cmd.Parameters.AddWithValue("@name", name);
                cmd.CommandText = string.Format(sql, Name);
                cnn2.Open();
                dr = cmd.ExecuteReader();
                if (dr.HasRows)
                {
                    dr.Read();
                    companyID = dr["CustomerGroupID"].ToString();
                }
                else
                {
                    companyID = "-1";
                }
                dr.Close();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn2.Close();
            }
            return companyID;
        }

        /// <summary>
        /// For each group ID, makes sure the customer has an active link in CustomerGroupPost. It
        /// inserts a new active link or reactivates an existing one, then writes an Update log
        /// entry for the customer. A null array does nothing.
        /// </summary>
        void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                var sqlConnection2 = new SqlConnection();
                // The same connection is opened and closed around each command in the loop, so
                // every Open starts from a closed connection.
                SqlConnection cnn2 = ConnectToDatabase(databaseConnection2);
                int shortCounter1 = 0;
                // Processing stops at the first "" entry or at the end of the array, matching the
                // "" padding from GetCustomerGroup. An empty customerID processes nothing.
                while (shortCounter1 < customerGroupID.Length && customerID != "" && customerGroupID[shortCounter1] != "")
                {
                    string valuesString2 = "";
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = cnn2;
                        cmd.CommandType = CommandType.Text;
                        string sql;
                        sql = "";
                        string[] temp11 = new string[2];
                        temp11[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID";
                        temp11[1] = " AND CustomerID = @customerID";
                        sql = string.Concat(temp11);
                        cmd.Parameters.AddWithValue("@customerGroupID", customerGroupID[shortCounter1]);
                        cmd.Parameters.AddWithValue("@customerID", customerID);
                        cmd.CommandText = string.Format(sql, Name);
                        cnn2.Open();
                        SqlDataReader drTempo4 = cmd.ExecuteReader();
                        // Only the first existing link is read. Its ID in valuesString2 decides
                        // between insert and update below.
                        if (drTempo4.HasRows)
                        {
                            drTempo4.Read();
                            valuesString2 = drTempo4["CustomerGroupPostID"].ToString();
                        }
                        drTempo4.Close();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // A SQL error on any step ends the whole loop. Later group IDs are skipped
                        // and no log entry is written for the current one.
                        break;
                    }
                    finally
                    {
                        cnn2.Close();
                    }
                    // No existing link means a new row is inserted as active. Otherwise the
                    // existing row is switched back to active, which keeps one row per group and
                    // customer.
                    if (valuesString2 == "")
                    {
                        try
                        {
                            SqlCommand cmd = new SqlCommand();
                            cmd.Connection = cnn2;
                            cmd.CommandType = CommandType.Text;
                            string sql;
                            sql = "";
                            string[] temp13 = new string[6];
                            temp13[0] =
                                "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                            temp13[1] = "True', ";
                            temp13[2] = "@customerGroupID";
                            temp13[3] = ", ";
                            temp13[4] = "@customerID";
                            temp13[5] = "); select @@identity as IdentityNo6";
                            sql = string.Concat(temp13);
                            cmd.Parameters.AddWithValue("@customerGroupID", customerGroupID[shortCounter1]);
                            cmd.Parameters.AddWithValue("@customerID", customerID);
                            cmd.CommandText = string.Format(sql, Name);
                            cnn2.Open();
                            SqlDataReader drTempo5 = cmd.ExecuteReader();
                            string tempo1 = "";
                            if (drTempo5.HasRows)
                            {
                                drTempo5.Read();
                                // The new link's identity is read here but not returned or used
                                // afterwards.
                                tempo1 = drTempo5["IdentityNo6"].ToString();
                            }
                            drTempo5.Close();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            cnn2.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            SqlCommand cmd = new SqlCommand();
                            cmd.Connection = cnn2;
                            cmd.CommandType = CommandType.Text;
                            string sql;
                            sql = "";
                            // The update sets Active to true whether or not the link was already
                            // active, so repeating the call for the same pair is harmless.
                            sql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                            cmd.Parameters.AddWithValue("@customerGroupPostID", valuesString2);
                            cmd.CommandText = string.Format(sql, Name);
                            cnn2.Open();
                            int intTempo12 = cmd.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            cnn2.Close();
                        }
                    }
                    // One Update entry is logged against the Customer table for each group
                    // processed, whether it was inserted or reactivated.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    shortCounter1 = shortCounter1 + 1;
                }
            }
        }

        /// <summary>
        /// Writes an audit row to SqlTransactionLog and returns its identity. It returns "" when
        /// the logged-in user's matching log flag is off or when a SqlException occurs.
        /// </summary>
        string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1", so every log row has a table ID.
            if (id == "")
                id = "-1";
            // Convert.ToInt16 on the enum yields its underlying numeric value. Values 1–10 are
            // each gated by one of the user's log flags, and any other value is always logged.
            short shortTemp10 = Convert.ToInt16(sqlTransactionType);
            if (shortTemp10 == 1)
            {
                if (!loggedInUser.LogSelect)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 2)
            {
                if (!loggedInUser.LogMultiSelect)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 3)
            {
                if (!loggedInUser.LogUpdate)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 4)
            {
                if (!loggedInUser.LogMultiUpdate)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 5)
            {
                if (!loggedInUser.LogInsert)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 6)
            {
                if (!loggedInUser.LogMultiInsert)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 7)
            {
                if (!loggedInUser.LogDelete)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 8)
            {
                if (!loggedInUser.LogMultiDelete)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 9)
            {
                if (!loggedInUser.LogExport)
                {
                    return "";
                }
            }
            else if (shortTemp10 == 10)
            {
                if (!loggedInUser.LogPrint)
                {
                    return "";
                }
            }
            var sqlConnection2 = new SqlConnection();
            SqlConnection cnn2 = ConnectToDatabase(databaseConnection2);
            SqlDataReader dr;

            string identityReturned = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;
                string sql;
                sql = "";
                string[] temp8 = new string[12];
                temp8[0] =
                    "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                temp8[1] = "@tableName";
                temp8[2] = ", ";
                temp8[3] = "@tableID";
                // The transaction type is written as its number inside a quoted literal, and the
                // timestamp follows as another literal.
                temp8[4] = ", '";
                DateTime temp4;
                string temp5;
                short shortTemp11 = shortTemp10;
                temp8[5] = shortTemp11.ToString();
                temp8[6] = "', '";
                temp4 = DateTime.Now;
                temp8[7] = ConvertToSqlDateTime(temp4);
                temp8[8] = "', ";
                temp8[9] = "@userName";
                temp8[10] = ")";
                // As in LogSaveNew, the trailing select returns the new row's identity through the
                // same reader.
                temp8[11] = "; select @@identity as IdentityNo7";
                sql = string.Concat(temp8);
                cmd.Parameters.AddWithValue("@tableName", table);
                cmd.Parameters.AddWithValue("@tableID", id);
                cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName);
                cmd.CommandText = string.Format(sql, Name);
                cnn2.Open();
                dr = cmd.ExecuteReader();
                temp5 = "";
                if (dr.HasRows)
                {
                    dr.Read();
                    identityReturned = dr["IdentityNo7"].ToString();
                }
                dr.Close();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn2.Close();
            }
            // The returned string is the identity as text, or "" when the insert produced no
            // identity row.
            return identityReturned;
        }
    }
}
