/*
 * Builds check-digit reference strings (OCR) for a bill and keeps customer-group links and audit
 * rows in a SQL Server database. XCreateOCR reads the customer's numbers and the active OCR
 * profile for the customer's company and currency. It arranges up to three numeric parts, fills
 * them to a minimum length, and passes assembly to GetOCRwoModCheck before adding a Luhn or mod-11
 * digit. The group methods look up CustomerGroup IDs and activate or insert CustomerGroupPost
 * rows, and each write is reported through InsertLogEntry, which checks per-user logging flags.
 * Every query opens the connection from ConnectToDatabase and closes it in a finally block, so one
 * connection object is reused one query at a time.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Imaging;
    using System.IO.Compression;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Management;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using BarcodeLib;
    using ZXing.Common;

    public partial class Comments : Form
    {
        /// <summary>
        /// Returns the OCR string for a bill, or "" if either lookup raises a SqlException. It runs
        /// two queries (customer numbers, then profile), normalises part lengths, picks parts by
        /// their configured order, fills up to the profile's minimum length, and finally appends
        /// the chosen check digit.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            var sqlConnection1 = new SqlConnection();
            string billNumberOut;
            string organisationNumberOut;
            string customerNumberOut;
            string customerNumberWithOCR;
            string thirdPartOut;
            string OCR;
            // These values are the profile used when no active profile row matches: only the bill
            // number at position 1, no fixed part lengths, minimum 5 and maximum 12 characters, no
            // check digits, and filler placed at the end.
            bool includeCustomerNumber = false;
            bool includeBillNumber = true;
            bool includeOrganisationNumber = false;
            short customerNumberOrder = 0;
            short billNumberOrder = 1;
            short organisationNumberOrder = 0;
            bool customerNumberLength = false;
            bool billNumberLength = false;
            bool organisationNumberLength = false;
            short customerNumberLengthInt = 5;
            short billNumberLengthInt = 5;
            short organisationNumberLengthInt = 5;
            short length;
            short lengthMin = 5;
            short lengthMax = 12;
            string strStart = "";
            string modulus = "000000000000000";
            short intFillPlace = 0;
            bool blFillRandom = false;
            bool blCheckLen = false;
            bool blMod10 = false;
            short intModulus = 0;
            // The same connection is opened and closed once for each of the two queries below. The
            // finally blocks make sure it is closed before the next Open.
            SqlConnection sqlConnection2 = ConnectToDatabase(this.databaseConnection2);
            customerNumberOut = billNumberOut = organisationNumberOut = "";

            try
            {
                var sqlCommand2 = new SqlCommand
                {
                    Connection = sqlConnection2,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID"
                };
                // A null customerID becomes "", which matches no customer, so the customer and
                // organisation numbers stay "".
                sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                // Only the first returned row is read; any further rows are ignored.
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    customerNumberOut = sqlDataReader1["CustomerNumber"].ToString();
                    organisationNumberOut = sqlDataReader1["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }

            // The profile must be active and linked through active OCRProfileCompany and
            // OCRProfileCurrency rows to both the customer's company and the currency. Only the
            // first matching row is used.
            try
            {
                var sqlCommand2 = new SqlCommand
                {
                    Connection = sqlConnection2,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency AND Customer.CustomerID = @customerID AND Customer.CompanyID = OCRProfileCompany.CompanyID"
                };
                sqlCommand2.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // The values are parsed from their text form, so boolean columns must read as
                    // "True" or "False" and numeric ones as integers. A value that does not parse
                    // throws a FormatException, which the SqlException handler does not catch.
                    includeCustomerNumber = Convert.ToBoolean(sqlDataReader1["CustomerNumber"].ToString());
                    includeBillNumber = Convert.ToBoolean(sqlDataReader1["BillNumber"].ToString());
                    includeOrganisationNumber = Convert.ToBoolean(sqlDataReader1["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(sqlDataReader1["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(sqlDataReader1["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(sqlDataReader1["OrganisationNumberOrder"].ToString());
                    customerNumberLength = Convert.ToBoolean(sqlDataReader1["CustomerNumberLength"].ToString());
                    billNumberLength = Convert.ToBoolean(sqlDataReader1["BillNumberLength"].ToString());
                    organisationNumberLength = Convert.ToBoolean(sqlDataReader1["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = Convert.ToInt16(sqlDataReader1["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = Convert.ToInt16(sqlDataReader1["BillNumberLengthInt"].ToString());
                    organisationNumberLengthInt = Convert.ToInt16(sqlDataReader1["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(sqlDataReader1["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(sqlDataReader1["LengthMax"].ToString());
                    strStart = sqlDataReader1["StartFill"].ToString();
                    // The profile's Fill text is held in the variable named modulus. It supplies
                    // the filler digits used below, not a check digit.
                    modulus = sqlDataReader1["Fill"].ToString();
                    intFillPlace = Convert.ToInt16(sqlDataReader1["FillPosition"].ToString());
                    blFillRandom = Convert.ToBoolean(sqlDataReader1["FillRandom"].ToString());
                    blCheckLen = Convert.ToBoolean(sqlDataReader1["CheckLength"].ToString());
                    blMod10 = Convert.ToBoolean(sqlDataReader1["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(sqlDataReader1["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }

            // The three slots are cleared here; they are filled below according to the configured
            // order values 1, 2 and 3.
            billNumberOut = thirdPartOut = customerNumberWithOCR = "";

            // With a fixed length turned on, a longer value keeps only its rightmost digits and a
            // shorter one gets leading zeros. For example, with length 5, "1234567" becomes
            // "34567" and "42" becomes "00042".
            if (customerNumberLength)
            {
                if (customerNumberOut.Length > customerNumberLengthInt)
                {
                    customerNumberOut = customerNumberOut.Substring(customerNumberOut.Length - customerNumberLengthInt, customerNumberLengthInt);
                }
                else if (customerNumberOut.Length < customerNumberLengthInt)
                {
                    string leadingZeros = "";
                    short sLoop  = 0;
                    // The loop adds one "0" per missing character, so the padded value has exactly
                    // customerNumberLengthInt characters.
                    if (0 < customerNumberLengthInt - customerNumberOut.Length)
                    {
                        do
                        {
                            leadingZeros = leadingZeros + "0";
                            sLoop = (short)(sLoop + 1);
                        } while (sLoop < customerNumberLengthInt - customerNumberOut.Length);
                    }

                    customerNumberOut = leadingZeros + customerNumberOut;
                }

            }

            // The bill number gets the same truncate-or-pad treatment, applied to the billNumber
            // parameter itself.
            if (billNumberLength)
            {
                if (billNumber.Length > billNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
                }
                else if (billNumber.Length < billNumberLengthInt)
                {
                    string leadingZeros = "";
                    short sLoop = 0;

                    if (0 < billNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            leadingZeros = leadingZeros + "0";
                            sLoop = (short)(sLoop + 1);
                        } while (sLoop < billNumberLengthInt - billNumber.Length);
                    }

                    billNumber = leadingZeros + billNumber;
                }
            }

            // The organisation number gets the same truncate-or-pad treatment as the customer
            // number.
            if (organisationNumberLength)
            {
                if (organisationNumberOut.Length > organisationNumberLengthInt)
                {
                    organisationNumberOut = organisationNumberOut.Substring(organisationNumberOut.Length - organisationNumberLengthInt, organisationNumberLengthInt);
                }
                else if (organisationNumberOut.Length < organisationNumberLengthInt)
                {
                    string leadingZeros = "";
                    short sLoop = 0;

                    if (0 < organisationNumberLengthInt - organisationNumberOut.Length)
                    {
                        do
                        {
                            leadingZeros = leadingZeros + "0";
                            sLoop = (short)(sLoop + 1);
                        } while (sLoop < organisationNumberLengthInt - organisationNumberOut.Length);
                    }

                    organisationNumberOut = leadingZeros + organisationNumberOut;
                }
            }

            // For slot 1, customer number wins over bill number, which wins over organisation
            // number, when more than one included part claims order 1. A part whose order matches
            // no slot is left out.
            if (includeCustomerNumber && customerNumberOrder == 1)
            {
                customerNumberWithOCR = customerNumberOut;
            }
            else if (includeBillNumber && billNumberOrder == 1)
            {
                customerNumberWithOCR = billNumber;
            }
            else if (includeOrganisationNumber && organisationNumberOrder == 1)
            {
                customerNumberWithOCR = organisationNumberOut;
            }

            // Slot 2 goes into billNumberOut regardless of which part fills it, so the variable
            // may hold the customer or organisation number.
            if (includeCustomerNumber && customerNumberOrder == 2)
            {
                billNumberOut = customerNumberOut;
            }
            else if (includeBillNumber && billNumberOrder == 2)
            {
                billNumberOut = billNumber;
            }
            else if (includeOrganisationNumber && organisationNumberOrder == 2)
            {
                billNumberOut = organisationNumberOut;
            }

            // Slot 3 is chosen with the same priority; if no included part has order 3, it stays
            // "".
            if (includeCustomerNumber && customerNumberOrder == 3)
            {
                thirdPartOut = customerNumberOut;
            }
            else if (includeBillNumber && billNumberOrder == 3)
            {
                thirdPartOut = billNumber;
            }
            else if (includeOrganisationNumber && organisationNumberOrder == 3)
            {
                thirdPartOut = organisationNumberOut;
            }

            // Each slot is passed through GetIntFromString and then cleared if CheckIntString
            // rejects it, so a rejected part adds nothing to the length or the output.
            customerNumberWithOCR = this.GetIntFromString(customerNumberWithOCR);
            billNumberOut = this.GetIntFromString(billNumberOut);
            thirdPartOut = this.GetIntFromString(thirdPartOut);
            if (!this.CheckIntString(customerNumberWithOCR))
            {
                customerNumberWithOCR = "";
            }
            if (!this.CheckIntString(billNumberOut))
            {
                billNumberOut = "";
            }
            if (!this.CheckIntString(thirdPartOut))
            {
                thirdPartOut = "";
            }

            // The length counted here covers only the start text and the three parts. Check digits
            // are added through intCheckLen so that filler makes up the rest of the minimum.
            int iLen = billNumberOut.Length + thirdPartOut.Length + customerNumberWithOCR.Length;
            length = (short)(strStart.Length + iLen);
            short intCheckLen = 0;

            // Each enabled check (length digit, modulus digit) reserves one character, so
            // intCheckLen is 0, 1 or 2.
            intCheckLen = (short)(blCheckLen ? 1 : 0);

            if (blMod10 == true)
            {
                ++intCheckLen;
            }

            // For example, lengthMin 10, start "", parts totalling 3 digits and both checks on
            // gives 10 - (2 + 3) = 5 filler characters. Zero or a negative result means no filler.
            short intFill = (short)(lengthMin - (intCheckLen + length));

            if (intFill > 0)
            {
                if (!blFillRandom)
                {
                    // Fixed filler is right-padded with zeros when the profile's Fill text is too
                    // short, or cut to its first intFill characters otherwise. Either way it ends
                    // with exactly intFill characters.
                    if (intFill > modulus.Length)
                    {
                        short fillCount = (short)(intFill - modulus.Length);
                        short sLoop = 0;

                        if (0 < fillCount)
                        {
                            do
                            {
                                modulus = modulus + "0";
                                sLoop = (short)(sLoop + 1);
                            } while (sLoop < fillCount);
                        }

                    }
                    else
                    {
                        modulus = modulus.Substring(0, intFill);
                    }
                }
                else
                {
                    // Random filler replaces the profile text with intFill freshly drawn digits.
                    modulus = "";
                    short sLoop = 0;

                    if (0 < intFill)
                    {
                        do
                        {
                            // Random.Next has an exclusive upper bound, so each digit drawn here
                            // is in the range 0 to 8.
                            int randomDigit = this.randNum.Next(0, 9);
                            modulus = modulus + randomDigit.ToString();
                            sLoop = (short)(sLoop + 1);
                        } while (sLoop < intFill);
                    }

                }
            }
            else
            {
                modulus = "";
            }

            // Assembly and the length digit are done by GetOCRwoModCheck; the modulus digit, when
            // enabled, is appended after it returns.
            OCR = this.GetOCRwoModCheck(strStart, customerNumberWithOCR, billNumberOut, thirdPartOut, lengthMax, modulus, intFillPlace, blCheckLen, blMod10);

            if (blMod10 == true)
            {
                if (intModulus == 0)
                {
                    // Profile Modulus value 0 selects a Luhn digit computed over the whole
                    // assembled string.
                    OCR = OCR + this.GetLuhn(OCR);
                }
                else if (intModulus == 1)
                {
                    // Profile Modulus value 1 selects a mod-11 digit. When the result is "X", one
                    // earlier digit is stepped so that the recomputed check digit differs.
                    string mod11Digit = this.GetMod11(OCR);
                    if (mod11Digit == "X")
                    {
                        // When filler exists, its last digit is increased by one, with 9 wrapping
                        // to 0, and the string is rebuilt from the parts so that the length digit
                        // stays correct.
                        if (modulus.Length > 0)
                        {
                            int n = Convert.ToInt16(modulus.Substring(modulus.Length - 1, 1)) + 1;
                            short num = (short)(n <= 9 ? n : 0);
                            string str = num.ToString();
                            modulus = modulus.Substring(0, modulus.Length - 1) + str;
                            OCR = this.GetOCRwoModCheck(strStart, customerNumberWithOCR, billNumberOut, thirdPartOut, lengthMax, modulus, intFillPlace, blCheckLen, true);
                        }
                        else
                        {
                            // Without filler, the digit three places from the end is stepped
                            // instead, and the last two characters are kept as they are.
                            int n = Convert.ToInt16(OCR.Substring(OCR.Length - 3, 1)) + 1;
                            short num = (short)(n <= 9 ? n : 0);
                            string str1 = num.ToString();
                            OCR = OCR.Substring(0, OCR.Length - 3) + str1 + OCR.Substring(OCR.Length - 2, 2);
                        }

                        // The digit is recomputed once after the change and appended whatever it
                        // now is.
                        mod11Digit = this.GetMod11(OCR);
                    }
                    OCR = OCR + mod11Digit;
                }
            }

            return OCR;
        }

        /// <summary>
        /// Joins the start text, the three parts and the filler in the order set by
        /// intFillPosition, cuts the result to fit, and optionally appends a length digit. Position
        /// 0 puts filler last, 1 right after the start, 2 after part one, 3 after part two.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            var strings1 = new string[5];
            var flag = true;
            var text = "";

            // An intFillPosition outside 0 to 3 leaves text as "", so the result is at most the
            // length digit alone.
            if (intFillPosition == 0)
            {
                strings1[0] = strStart;
                strings1[1] = ocrString1;
                strings1[2] = ocrString2;
                strings1[3] = ocrString3;
                strings1[4] = strFill;
                text = string.Concat(strings1);
            }
            else if (intFillPosition == 1)
            {
                strings1[0] = strStart;
                strings1[1] = strFill;
                strings1[2] = ocrString1;
                strings1[3] = ocrString2;
                strings1[4] = ocrString3;
                text = string.Concat(strings1);
            }
            else if (intFillPosition == 2)
            {
                strings1[0] = strStart;
                strings1[1] = ocrString1;
                strings1[2] = strFill;
                strings1[3] = ocrString2;
                strings1[4] = ocrString3;
                text = string.Concat(strings1);
            }
            else if (intFillPosition == 3)
            {
                strings1[0] = strStart;
                strings1[1] = ocrString1;
                strings1[2] = ocrString2;
                strings1[3] = strFill;
                strings1[4] = ocrString3;
                text = string.Concat(strings1);
            }

            // Each enabled check digit takes one place from the maximum, so check digits are never
            // cut off. For example, a maximum of 12 with both checks leaves 10 characters for the
            // body.
            if (boolCheckLength == flag)
            {
                intLengthMax--;
            }

            if (boolCheckModulus == flag)
            {
                intLengthMax--;
            }

            // Truncation keeps the leading characters, so excess is dropped from the end of the
            // joined string.
            if (text.Length > intLengthMax)
            {
                text = text.Substring(0, intLengthMax);
            }

            // The appended digit is the last digit of the final total length including the check
            // digits. For example, a 10-character body with a modulus digit to come gives 12, and
            // "2" is appended.
            if (boolCheckLength == flag)
            {
                short varChar = (short)(text.Length + 1);

                if (boolCheckModulus == flag)
                {
                    varChar = (short)(varChar + 1);
                }

                if (varChar < 10)
                {
                    short number = varChar;
                    text += number.ToString();
                }
                else if (varChar < 100)
                {
                    var ind = varChar;
                    text += ind.ToString().Substring(1, 1);
                }
                else if (varChar < 1000)
                {
                    var ind = varChar;
                    text += ind.ToString().Substring(2, 1);
                }
                else if (varChar < 10000)
                {
                    var ind = varChar;
                    text += ind.ToString().Substring(3, 1);
                }
                else if (varChar < 100000)
                {
                    var ind = varChar;
                    text += ind.ToString().Substring(4, 1);
                }
            }

            return text;
        }

        /// <summary>
        /// Writes a row to the Log table stamped with the current time and the logged-in user. It
        /// returns the new row's identity as a string, or "" on a SqlException or when no identity
        /// comes back.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            var sqlConnection1 = new SqlConnection();
            string[] str;
            var sqlCommand1 = new SqlCommand();
            var sqlDataReader1 = default(SqlDataReader);
            string UniqeID;

            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            string str1 = "";
            UniqeID = "";
            try
            {
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                DateTime dateTime = now;
                str1 = "";
                // The statement is assembled from pieces. The title, text and user are bound as
                // parameters, while the date text is placed inside quotes directly in the SQL.
                str = new string[9]
                {
                    "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(",
                    "@title",
                    ", ",
                    "@text",
                    ", '",
                    null,
                    null,
                    null,
                    null
                };
                str[5] = this.ConvertToSqlDateTime(now);
                str[6] = "', ";
                str[7] = "@userName";
                str[8] = "); select @@identity as IdentityNo5";
                str1 = string.Concat(str);
                // The statement contains no format placeholders, so string.Format leaves it as it
                // is.
                sqlCommand1.CommandText = string.Format(str1, this.Name);
                // Title is cut to 50 characters and text to 99999 through LimitLength, which also
                // turns null into "".
                sqlCommand1.Parameters.AddWithValue("@title", LimitLength(title, 50));
                sqlCommand1.Parameters.AddWithValue("@text", LimitLength(text, 99999));
                sqlCommand1.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                // The trailing SELECT @@identity returns the generated key as column IdentityNo5,
                // read from the single result row.
                SqlDataReader sqlDataReader2 = sqlCommand1.ExecuteReader();
                string str3 = "";
                if (sqlDataReader2.HasRows)
                {
                    sqlDataReader2.Read();
                    UniqeID = sqlDataReader2["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }

            return UniqeID;
        }

        /// <summary>
        /// Returns "" for null, otherwise the first maxLength characters. For example, ("abcdef",
        /// 3) gives "abc", and a value already within the limit is returned as it is.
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
        /// Returns the IDs of active customer groups, with sqlString appended directly after the
        /// fixed WHERE clause. The array starts with ten "" entries and grows in steps of 10
        /// through IncreaseStringArray. Unused slots stay "", and callers such as AddCustomerGroup
        /// stop at the first "".
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            var sqlConnection1 = new SqlConnection();
            string[] str;
            var stringArray = new string[10];
            int fetchedIndex = 0;
            var sqlCommand1 = new SqlCommand();
            short num1 = 0;
            SqlDataReader sqlDataReader1;

            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);

            // Every slot is preset to "" so that unfilled entries mark the end of the list rather
            // than being null.
            if (0 < stringArray.Length)
            {
                do
                {
                    stringArray[(int)num1] = "";
                    num1 = (short)(num1 + 1);
                } while (num1 < stringArray.Length);
            }

            string comm = "";

            try
            {
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                comm = "";
                comm = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand1.CommandText = string.Format(comm, this.Name);
                sqlConnection2.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                fetchedIndex = 0;
                if (sqlDataReader1.HasRows)
                {
                    while (sqlDataReader1.Read())
                    {
                        // Growth happens only when the next index would fall past the end, so a
                        // result of exactly ten IDs leaves no trailing "" entry.
                        if (fetchedIndex >= stringArray.Length)
                        {
                            stringArray = this.IncreaseStringArray(stringArray, 10);
                        }

                        stringArray[fetchedIndex] = sqlDataReader1["CustomerGroupID"].ToString();
                        ++fetchedIndex;
                    }
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                // On a SqlException the IDs collected so far are returned rather than an empty
                // array.
                return stringArray;
            }
            finally
            {
                sqlConnection2.Close();
            }

            return stringArray;
        }

        /// <summary>
        /// Looks up a group ID by exact name. It returns "-1" when no group has that name and "" on
        /// a SqlException, so callers can tell a missing group from a failed query.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            var sqlConnection1 = new SqlConnection();
            var sqlCommand1 = new SqlCommand();
            SqlDataReader sqlDataReader1;

            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);

            string id = "";
            string str;

            try
            {
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                str = "";
                str = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                sqlCommand1.CommandText = string.Format(str, this.Name);
                sqlCommand1.Parameters.AddWithValue("@name", name ?? "");
                sqlConnection2.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    id = sqlDataReader1["CustomerGroupID"].ToString();
                }
                else
                {
                    id = "-1";
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }

            return id;
        }

        /// <summary>
        /// Makes sure the customer is linked, and the link is active, for each group ID in order.
        /// It either reactivates an existing CustomerGroupPost row or inserts a new active one,
        /// then logs an Update on the customer. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID == null)
            {
                return;
            }

            var sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            int index = 0;
            // The loop ends at the array's end, at the first "" ID (the end marker left by
            // GetCustomerGroup), or at once when customerID is "".
            while (index < customerGroupID.Length && !(customerID == "") && !(customerGroupID[index] == ""))
            {
                var sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                string comm1 = "";
                // Checks for an existing link first so that a repeated call reactivates the row
                // instead of inserting a duplicate.
                comm1 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID AND CustomerID = @customerID";
                sqlCommand1.CommandText = string.Format(comm1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@customerGroupID", customerGroupID[index] ?? "");
                sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
                string id = "";
                try
                {
                    sqlConnection2.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                        sqlDataReader1.Read();
                        id = sqlDataReader1["CustomerGroupPostID"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    // Any SqlException ends the loop, so the groups after the failing one are not
                    // processed and not logged.
                    break;
                }
                finally
                {
                    sqlConnection2.Close();
                }
                // An empty id means no link row exists yet, so a new active row is inserted;
                // otherwise the found row is set active.
                if (id == "")
                {
                    try
                    {
                        var sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = sqlConnection2;
                        sqlCommand2.CommandType = CommandType.Text;
                        string comm2 = "";
                        comm2 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @customerGroupID, @customerID); select @@identity as IdentityNo6";
                        sqlCommand2.CommandText = string.Format(comm2, this.Name);
                        sqlCommand2.Parameters.AddWithValue("@customerGroupID", customerGroupID[index] ?? "");
                        sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                        string str1 = "";
                        if (sqlDataReader2.HasRows)
                        {
                            sqlDataReader2.Read();
                            str1 = sqlDataReader2["IdentityNo6"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        break;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                }
                else
                {
                    try
                    {
                        var sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = sqlConnection2;
                        sqlCommand2.CommandType = CommandType.Text;
                        string comm2 = "";
                        string comm3 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                        sqlCommand2.CommandText = string.Format(comm3, this.Name);
                        sqlCommand2.Parameters.AddWithValue("@customerGroupPostID", id);
                        sqlConnection2.Open();
                        int num1 = sqlCommand2.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        break;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                }
                // Runs once for each group handled, so a customer added to three groups produces
                // three Update log entries.
                this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                ++index;
            }
        }

        /// <summary>
        /// Records a row in SqlTransactionLog for a table and row ID, unless the logged-in user's
        /// flag for that transaction type is off. It returns the new identity as a string, or ""
        /// when skipped, on error, or when no identity is returned.
        /// </summary>
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            // An empty row ID is stored as "-1".
            if (id == "")
            {
                id = "-1";
            }

            // The enum is converted to its numeric value, which both selects the user flag below
            // and is written into the row.
            short int16 = Convert.ToInt16(sqlTransactionType);

            // Codes 1 to 10 are each gated by one loggedInUser flag. Any other code is always
            // logged.
            if (int16 == 1)
            {
                if (!loggedInUser.LogSelect)
                {
                    return "";
                }
            }
            else if (int16 == 2)
            {
                if (!loggedInUser.LogMultiSelect)
                {
                    return "";
                }
            }
            else if (int16 == 3)
            {
                if (!loggedInUser.LogUpdate)
                {
                    return "";
                }
            }
            else if (int16 == 4)
            {
                if (!loggedInUser.LogMultiUpdate)
                {
                    return "";
                }
            }
            else if (int16 == 5)
            {
                if (!loggedInUser.LogInsert)
                {
                    return "";
                }
            }
            else if (int16 == 6)
            {
                if (!loggedInUser.LogMultiInsert)
                {
                    return "";
                }
            }
            else if (int16 == 7)
            {
                if (!loggedInUser.LogDelete)
                {
                    return "";
                }
            }
            else if (int16 == 8)
            {
                if (!loggedInUser.LogMultiDelete)
                {
                    return "";
                }
            }
            else if (int16 == 9)
            {
                if (!loggedInUser.LogExport)
                {
                    return "";
                }
            }
            else if (int16 == 10 && !loggedInUser.LogPrint)
            {
                return "";
            }

            var sqlConnection1 = new SqlConnection();
            var sqlCommand1 = new SqlCommand();
            string[] str;
            SqlDataReader sqlDataReader1;

            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);

            string comm;
            string uniqeID = "";
            try
            {
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                comm = "";
                // Table name, row ID and user are bound as parameters. The type number and the
                // formatted date are placed inside quotes directly in the SQL.
                str = new string[12]
                {
                    "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(",
                    "@tableName",
                    ", ",
                    "@tableID",
                    ", '",
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                };
                var now = DateTime.Now;
                short num = int16;
                str[5] = num.ToString();
                str[6] = "', '";
                str[7] = this.ConvertToSqlDateTime(now);
                str[8] = "', ";
                str[9] = "@userName";
                str[10] = "";
                str[11] = "); select @@identity as IdentityNo7";
                comm = string.Concat(str);
                sqlCommand1.CommandText = string.Format(comm, this.Name);
                sqlCommand1.Parameters.AddWithValue("@tableName", table ?? "");
                sqlCommand1.Parameters.AddWithValue("@tableID", id ?? "");
                sqlCommand1.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                // The trailing SELECT @@identity returns the new key as column IdentityNo7.
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                string str1 = "";
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    uniqeID = sqlDataReader1["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }

            return uniqeID;
        }
    }
}
