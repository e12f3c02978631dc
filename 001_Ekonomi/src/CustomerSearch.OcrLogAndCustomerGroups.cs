/*
 * Builds OCR payment references for a customer's bill and handles related bookkeeping: writing log
 * rows, reading customer group IDs, linking a customer to groups, and recording transaction-log
 * entries. XCreateOCR reads the customer's numbers, then the active OCR profile for the currency
 * and the customer's company. It fits each number to the profile's length, orders the parts, pads
 * with fill, and hands assembly to GetOCRwoModCheck before any check digit is appended. Every
 * method obtains its connection from ConnectToDatabase(databaseConnection2) and opens and closes
 * it around each command. Log and group methods use the shared loggedInUser, and random fill uses
 * the shared randNum.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using System;
using System.Management;
using System.Timers;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerSearch : Form
    {
        /// <summary>
        /// Returns the OCR string for a bill, or "" when either lookup throws a SqlException. If no
        /// profile row matches, the defaults set below apply: only the bill number is used, in slot
        /// 1, with no length fitting, a minimum length of 5, a maximum of 12, fill at the end and
        /// no check characters.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;
            SqlConnection sqlConnection12 = new System.Data.SqlClient.SqlConnection();
            SqlDataReader readers = default(System.Data.SqlClient.SqlDataReader);
            string generatedOCR = "";
            string fill = "";
            string string1 = "";
            string string2 = "";
            short order1 = 0;
            short order2 = 0;
            short order3 = 0;
            string[] strStart = null;
            string ocr = "";

            // The same connection object is opened and closed once for each of the two queries
            // below.
            sqlConnection12 = ConnectToDatabase(this.databaseConnection2);

            ocr = "";
            string2 = ocr;
            string1 = ocr;

            try
            {
                SqlCommand command4 = new SqlCommand();
                command4.Connection = sqlConnection12;
                command4.CommandType = System.Data.CommandType.Text;
                string sqlString = "";
                sqlString = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";

                // The SQL text has no format placeholders, so string.Format returns it unchanged
                // and the customer ID travels only as a parameter.
                command4.CommandText = string.Format(sqlString, this.Name);
                command4.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                sqlConnection12.Open();
                readers = command4.ExecuteReader();
                // When no customer row exists, string1 and string2 stay "", so those parts
                // contribute nothing later.
                if (readers.HasRows)
                {
                    readers.Read();
                    string1 = readers["CustomerNumber"].ToString();
                    string2 = readers["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exc)
            {
                this.SqlExceptionError(exc);
                return "";
            }
            finally
            {
                sqlConnection12.Close();
            }

            // Defaults used when the profile query returns no row; each is overwritten field by
            // field when a row is read.
            bool customerNumber = false;
            bool OCRnumber = true;
            bool organisationNumber = false;
            short customerNumberOrder = 0;
            short OCRnumberOrder = 1;
            short organisationNumberOrder = 0;
            bool customerNumberLength = false;
            bool OCRnumberLength = false;
            bool organisationNumberLength = false;
            short customerNumberLength2 = 5;
            short OCRnumberLength2 = 5;
            short organisationNumberLength2 = 5;
            short lengthMin = 5;
            short lengthMax = 12;
            string strStart2 = "";
            // Default fill of fifteen zeros, used when no profile row is found; it is trimmed or
            // extended below to the padding actually needed.
            fill = "000000000000000";
            short fillPosition = 0;
            bool fillRandom = false;
            bool checkLength = false;
            bool checkModulus = false;
            short modulus = 0;

            try
            {
                SqlCommand command5 = new SqlCommand();
                command5.Connection = sqlConnection12;
                command5.CommandType = System.Data.CommandType.Text;
                string sqlString = "";
                // Joins the profile to its company and currency links, so a profile applies only
                // if it, its company link and its currency link are all active. The customer's
                // CompanyID must also match the company link.
                strStart = new string[]
                           {
                               "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency",
                               " AND Customer.CustomerID = @CustomerID",
                               " AND Customer.CompanyID = OCRProfileCompany.CompanyID"
                           };
                sqlString = string.Concat(strStart);

                command5.CommandText = string.Format(sqlString, this.Name);
                command5.Parameters.AddWithValue("@Currency", currency ?? "");
                command5.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                sqlConnection12.Open();
                readers = command5.ExecuteReader();
                // If several profiles match, only the first row the reader returns is used. Only
                // SqlException is caught, so a column that Convert cannot parse propagates its
                // exception to the caller.
                if (readers.HasRows)
                {
                    readers.Read();
                    customerNumber = System.Convert.ToBoolean(readers["CustomerNumber"].ToString());
                    OCRnumber = System.Convert.ToBoolean(readers["BillNumber"].ToString());
                    organisationNumber = System.Convert.ToBoolean(readers["OrganisationNumber"].ToString());
                    customerNumberOrder = System.Convert.ToInt16(readers["CustomerNumberOrder"].ToString());
                    OCRnumberOrder = System.Convert.ToInt16(readers["BillNumberOrder"].ToString());
                    organisationNumberOrder = System.Convert.ToInt16(readers["OrganisationNumberOrder"].ToString());
                    customerNumberLength = System.Convert.ToBoolean(readers["CustomerNumberLength"].ToString());
                    OCRnumberLength = System.Convert.ToBoolean(readers["BillNumberLength"].ToString());
                    organisationNumberLength = System.Convert.ToBoolean(readers["OrganisationNumberLength"].ToString());
                    customerNumberLength2 = System.Convert.ToInt16(readers["CustomerNumberLengthInt"].ToString());
                    OCRnumberLength2 = System.Convert.ToInt16(readers["BillNumberLengthInt"].ToString());
                    organisationNumberLength2 = System.Convert.ToInt16(readers["OrganisationNumberLengthInt"].ToString());
                    lengthMin = System.Convert.ToInt16(readers["LengthMin"].ToString());
                    lengthMax = System.Convert.ToInt16(readers["LengthMax"].ToString());
                    strStart2 = readers["StartFill"].ToString();
                    fill = readers["Fill"].ToString();
                    fillPosition = System.Convert.ToInt16(readers["FillPosition"].ToString());
                    fillRandom = System.Convert.ToBoolean(readers["FillRandom"].ToString());
                    checkLength = System.Convert.ToBoolean(readers["CheckLength"].ToString());
                    checkModulus = System.Convert.ToBoolean(readers["CheckModulus"].ToString());
                    modulus = System.Convert.ToInt16(readers["Modulus"].ToString());
                }
            }
            catch (SqlException exc)
            {
                this.SqlExceptionError(exc);
                return "";
            }
            finally
            {
                sqlConnection12.Close();
            }

            ocr = "";
            string ocrString1 = ocr;
            string ocrString2 = ocr;
            string ocrString3 = ocr;

            // Length fitting keeps the rightmost digits when too long and left-pads with zeros
            // when too short. With a length of 5, "1234567" becomes "34567" and "42" becomes
            // "00042".
            if (customerNumberLength == boolTrue)
            {
                if (string1.Length > customerNumberLength2)
                {
                    strStart = new string[]
                               {
                                   string1.Substring(string1.Length - customerNumberLength2, customerNumberLength2)
                               };

                    string1 = string.Concat(strStart);
                }
                else if (string1.Length < customerNumberLength2)
                {
                    string sNumber = "";
                    short k = 0;

                    // Loop adds one "0" per missing digit; the guard keeps the do-while from
                    // adding a zero when nothing is missing.
                    if (0 < customerNumberLength2 - string1.Length)
                    {
                        do
                        {
                            sNumber = sNumber + "0";
                            k = (short)(k + 1);
                        } while (k < customerNumberLength2 - string1.Length);
                    }
                    string1 = sNumber + string1;
                }
            }

            // Same fitting applied to the bill number, using the bill number's profile length.
            if (OCRnumberLength == boolTrue)
            {
                if (billNumber.Length > OCRnumberLength2)
                {
                    strStart = new string[]
                               {
                                   billNumber.Substring(billNumber.Length - OCRnumberLength2, OCRnumberLength2)
                               };
                    billNumber = string.Concat(strStart);
                }
                else if (billNumber.Length < OCRnumberLength2)
                {
                    string sNumber = "";
                    short k = 0;
                    if (0 < OCRnumberLength2 - billNumber.Length)
                    {
                        do
                        {
                            sNumber = sNumber + "0";
                            k = (short)(k + 1);
                        }
                        while (k < OCRnumberLength2 - billNumber.Length);
                    }
                    billNumber = sNumber + billNumber;
                }
            }
            // Same fitting applied to the organisation number, using its own profile length.
            if (organisationNumberLength == boolTrue)
            {
                if (string2.Length > organisationNumberLength2)
                {
                    strStart = new string[]
                               {
                                   string2.Substring(string2.Length - organisationNumberLength2, organisationNumberLength2)
                               };
                    string2 = string.Concat(strStart);
                }
                else if (string2.Length < organisationNumberLength2)
                {
                    string sNumber = "";
                    short k = 0;
                    if (0 < organisationNumberLength2 - string2.Length)
                    {
                        do
                        {
                            sNumber = sNumber + "0";
                            k = (short)(k + 1);
                        } while (k < organisationNumberLength2 - string2.Length);
                    }
                    string2 = sNumber + string2;
                }
            }
            // Fills slot 1 with customer number, bill number or organisation number, in that
            // priority. If two parts claim the same order, only the first in this priority is
            // placed, and a slot no part claims stays "".
            if ((customerNumber == boolTrue) && (customerNumberOrder == 1))
            {
                ocrString1 = string1;
            }
            else
            {
                if ((OCRnumber == boolTrue) && (OCRnumberOrder == 1))
                {
                    ocrString1 = billNumber;
                }
                else if ((organisationNumber == boolTrue) && (organisationNumberOrder == 1))
                {
                    ocrString1 = string2;
                }
            }

            // Slot 2 is chosen with the same priority as slot 1.
            if ((customerNumber == boolTrue) && (customerNumberOrder == 2))
            {
                ocrString2 = string1;
            }
            else if ((OCRnumber == boolTrue) && (OCRnumberOrder == 2))
            {
                ocrString2 = billNumber;
            }
            else if ((organisationNumber == boolTrue) && (organisationNumberOrder == 2))
            {
                ocrString2 = string2;
            }

            // Slot 3 is chosen with the same priority; a part whose order is outside 1 to 3 is
            // never placed.
            if ((customerNumber == boolTrue) && (customerNumberOrder == 3))
            {
                ocrString3 = string1;
            }
            else if ((OCRnumber == boolTrue) && (OCRnumberOrder == 3))
            {
                ocrString3 = billNumber;
            }
            else if ((organisationNumber == boolTrue) && (organisationNumberOrder == 3))
            {
                ocrString3 = string2;
            }

            //Remove bad chars!
            ocrString1 = GetIntFromString(ocrString1);
            ocrString2 = GetIntFromString(ocrString2);
            ocrString3 = GetIntFromString(ocrString3);

            // Any slot that CheckIntString rejects is emptied rather than aborting, so the OCR is
            // built from the remaining parts.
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
            // Length of prefix plus parts, before fill and check characters, used to work out how
            // much fill reaches lengthMin.
            int localOCRLength = ocrString2.Length + ocrString3.Length + ocrString1.Length;
            short localLength = (short)(strStart2.Length + localOCRLength);

            // order1 counts the reserved check characters: 0, 1 or 2, one each for the length
            // digit and the modulus digit.
            order1 = 0;
            if (checkLength == boolTrue)
            {
                order1 = 1;
            }
            if (checkModulus == boolTrue)
            {
                order1 = (short)(order1 + 1);
            }

            // Fill needed to reach lengthMin. For example, lengthMin 10 with both checks on
            // (order1 = 2), a prefix of "" and parts totalling 5 digits gives order2 = 10 - (2 +
            // 5) = 3.
            order2 = (short)(lengthMin - (order1 + localLength));
            // When the content already meets lengthMin, order2 is zero or negative and fill
            // becomes "".
            if (order2 > 0)
            {
                if (!fillRandom)
                {
                    // A profile fill shorter than needed is extended with zeros. A longer one is
                    // cut to its first order2 characters, so the default fifteen zeros with order2
                    // = 3 gives "000".
                    if (order2 > fill.Length)
                    {
                        short missing = (short)(order2 - fill.Length);
                        short l = 0;
                        if (0 < missing)
                        {
                            do
                            {
                                fill = fill + "0";
                                l = (short)(l + 1);
                            } while (l < missing);
                        }
                    }
                    else
                    {
                        fill = fill.Substring(0, order2);
                    }
                }
                else
                {
                    // Random fill replaces the profile fill with order2 digits.
                    fill = "";
                    short k2 = 0;
                    if (0 < order2)
                    {
                        do
                        {
                            // Random.Next(0, 9) has an exclusive upper bound, so each digit is 0
                            // through 8.
                            int val = this.randNum.Next(0, 9);
                            fill = fill + System.Convert.ToString(val);
                            k2 = (short)(k2 + 1);
                        } while (k2 < order2);
                    }
                }
            }
            else
            {
                fill = "";
            }

            // Assembles prefix, parts and fill, truncated to leave room for check characters, and
            // appends the length digit if enabled; the modulus digit is added below.
            generatedOCR = this.GetOCRwoModCheck(strStart2, ocrString1, ocrString2, ocrString3, lengthMax, fill, fillPosition, checkLength, checkModulus);
            if (checkModulus == boolTrue)
            {
                // Modulus 0 appends whatever GetLuhn returns for the assembled string. Modulus 1
                // goes through GetMod11 below. Any other value returns the string with no check
                // character even though room was reserved.
                if (modulus == 0)
                {
                    generatedOCR = generatedOCR + this.GetLuhn(generatedOCR);
                    return generatedOCR;
                }
                else
                {
                    if (modulus == 1)
                    {
                        string mod11Number = this.GetMod11(generatedOCR);
                        // When GetMod11 yields "X", one digit is changed so the string gets a
                        // different check result before recomputing.
                        if (mod11Number == "X")
                        {
                            // With fill present, the last fill digit is incremented with 9
                            // wrapping to 0, for example fill "000" becomes "001". The OCR is then
                            // rebuilt so the changed digit lands wherever fillPosition puts it.
                            if (fill.Length > 0)
                            {
                                order3 = System.Convert.ToInt16(fill.Substring(fill.Length - 1, 1));
                                order3 = (short)(order3 + 1);
                                order3 = (short)((order3 > 9) ? 0 : order3);
                                fill = fill.Substring(0, fill.Length - 1) + System.Convert.ToString(order3);
                                generatedOCR = this.GetOCRwoModCheck(strStart2, ocrString1, ocrString2, ocrString3, lengthMax, fill, fillPosition, checkLength, true);
                            }
                            else
                            {
                                // Without fill, the digit third from the end of the assembled
                                // string is incremented with 9 wrapping to 0. For example,
                                // "12345678" becomes "12345778".
                                order1 = System.Convert.ToInt16(generatedOCR.Substring(generatedOCR.Length - 3, 1));
                                order1 = (short)(order1 + 1);
                                order1 = (short)((order1 > 9) ? 0 : order1);
                                order2 = order1;
                                generatedOCR = generatedOCR.Substring(0, generatedOCR.Length - 3) + System.Convert.ToString(order2) + generatedOCR.Substring(generatedOCR.Length - 2, 2);
                            }
                            // Recomputed on the adjusted string so the appended character matches
                            // it.
                            mod11Number = this.GetMod11(generatedOCR);
                        }
                        // Appends the mod11Number, computed again after any adjustment above.
                        generatedOCR = generatedOCR + mod11Number;
                        return generatedOCR;
                    }
                }
            }
            return generatedOCR;
        }

        /// <summary>
        /// Joins the prefix, the three slots and the fill in the order fillPosition selects, then
        /// cuts the result to fit lengthMax less the reserved check characters. It appends a length
        /// digit when requested; the caller adds any modulus character afterwards.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolCheckLength, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool boolTrue = true;
            string generatedOCR = "";

            // Fill position 0 puts fill at the end, 1 after the prefix, 2 after slot 1 and 3 after
            // slot 2. Any other value leaves the result "" apart from a possible length digit.
            if (intFillPosition == 0)
            {
                generatedOCR = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                generatedOCR = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                generatedOCR = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                generatedOCR = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // Each enabled check reserves one character, so lengthMax 12 with both checks allows
            // 10 characters before the check characters.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so trailing fill or the last slot is lost
            // first.
            if (generatedOCR.Length > intLengthMax)
            {
                generatedOCR = generatedOCR.Substring(0, intLengthMax);
            }
            // The length digit counts the final length, including itself and the modulus character
            // if one follows.
            if (boolCheckLength == boolTrue)
            {
                short length = (short)(generatedOCR.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    length = (short)(length + 1);
                }
                // Each branch appends only the last digit of the length. For example, 10
                // characters with both checks gives length 12, and "12".Substring(1, 1) appends
                // "2".
                if (length < 10)
                {
                    short length2 = length;
                    generatedOCR += length2.ToString();
                }
                else if (length < 100)
                {
                    short length3 = length;
                    generatedOCR += length3.ToString().Substring(1, 1);
                }
                else if (length < 1000)
                {
                    short length4 = length;
                    generatedOCR += length4.ToString().Substring(2, 1);
                }
                else if (length < 10000)
                {
                    short length5 = length;
                    generatedOCR += length5.ToString().Substring(3, 1);
                }
                else if (length < 100000)
                {
                    short length6 = length;
                    generatedOCR += length6.ToString().Substring(4, 1);
                }
            }
            return generatedOCR;
        }

        /// <summary>
        /// Inserts a row into the Log table stamped with the current time and the logged-in user.
        /// Returns the new identity value as a string, or "" when no row comes back or a
        /// SqlException occurs.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection6 = new System.Data.SqlClient.SqlConnection();
            SqlCommand command2 = default(System.Data.SqlClient.SqlCommand);
            SqlDataReader readerg = default(System.Data.SqlClient.SqlDataReader);
            sqlConnection6 = ConnectToDatabase(this.databaseConnection2);
            string sqlString = "";
            string identityNumber = "";

            try
            {
                command2 = new System.Data.SqlClient.SqlCommand();
                command2.Connection = sqlConnection6;
                command2.CommandType = System.Data.CommandType.Text;

                // The timestamp is placed into the SQL text as the string ConvertToSqlDateTime
                // produces, while title, text and user name go in as parameters.
                System.DateTime createdDate = System.DateTime.Now;
                sqlString = "";
                sqlString = string.Concat(new string[]
                                          {
                                              "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(",
                                              "@Title, @Text, '",
                                              this.ConvertToSqlDateTime(createdDate),
                                              "', @UserName); select @@identity as IdentityNo5"
                                          });

                command2.CommandText = string.Format(sqlString, this.Name);
                // Title is cut to 50 characters and text to 99999 before binding, and null becomes
                // "".
                command2.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                command2.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                command2.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");

                sqlConnection6.Open();
                // ExecuteReader is used so the trailing select @@identity row can be read back in
                // the same round trip.
                readerg = command2.ExecuteReader();
                if (readerg.HasRows)
                {
                    readerg.Read();
                    identityNumber = readerg["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                sqlConnection6.Close();
            }

            return identityNumber;
        }

        /// <summary>
        /// Returns "" for null, otherwise at most maxLength leading characters; for example
        /// ("abcdef", 3) gives "abc".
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
        /// Runs a CustomerGroup query for active groups and collects each CustomerGroupID in row
        /// order. The result always has at least ten entries, and unfilled entries stay "", which
        /// AddCustomerGroup treats as the end of the list.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlConnection8 = new System.Data.SqlClient.SqlConnection();
            sqlConnection8 = ConnectToDatabase(this.databaseConnection2);
            // All ten slots are set to "" first so that unused entries read as "" rather than
            // null.
            string[] customerGroupID = new string[10];
            short i2 = 0;

            if (0 < customerGroupID.Length)
            {
                do
                {
                    customerGroupID[i2] = "";
                    i2 = (short)(i2 + 1);
                } while (i2 < customerGroupID.Length);
            }

            try
            {
                SqlCommand command3 = new SqlCommand();
                command3.Connection = sqlConnection8;
                command3.CommandType = System.Data.CommandType.Text;

                string sqlString2 = "";
                // The caller's fragment is appended directly after "Active = 'True' ", so it must
                // continue the WHERE clause, for example with AND or ORDER BY. It goes through
                // string.Format, so it must contain no braces.
                sqlString2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                command3.CommandText = string.Format(sqlString2, this.Name);

                sqlConnection8.Open();
                SqlDataReader readers = command3.ExecuteReader();
                int j = 0;
                if (readers.HasRows)
                {
                    while (readers.Read())
                    {
                        // When the array is full, IncreaseStringArray is called with 10 before the
                        // next ID is stored.
                        if (j >= customerGroupID.Length)
                        {
                            customerGroupID = IncreaseStringArray(customerGroupID, 10);
                        }

                        customerGroupID[j] = readers["CustomerGroupID"].ToString();
                        j++;
                    }
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // On a SqlException the IDs collected so far are returned, with the rest still "".
                return customerGroupID;
            }
            finally
            {
                sqlConnection8.Close();
            }
            return customerGroupID;
        }

        /// <summary>
        /// Looks up a customer group by name and returns its CustomerGroupID. Returns "-1"
        /// when no customer group matches and "" on a SqlException, so callers can tell the two apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection sqlConnection9 = new System.Data.SqlClient.SqlConnection();
            sqlConnection9 = ConnectToDatabase(this.databaseConnection2);
            string resultsString = "";

            try
            {
                SqlCommand command4 = new SqlCommand();
                command4.Connection = sqlConnection9;
                command4.CommandType = System.Data.CommandType.Text;

                string sqlString2 = "";
                sqlString2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

                command4.CommandText = string.Format(sqlString2, this.Name);
                command4.Parameters.AddWithValue("@Name", name ?? "");

                sqlConnection9.Open();
                SqlDataReader readerp = command4.ExecuteReader();
                if (readerp.HasRows)
                {
                    readerp.Read();
                    resultsString = readerp["CustomerGroupID"].ToString();
                }
                else
                {
                    resultsString = "-1";
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                sqlConnection9.Close();
            }
            return resultsString;
        }

        /// <summary>
        /// For each group ID, ensures an active CustomerGroupPost row links it to the customer. It
        /// reactivates an existing link or inserts a new one, then calls InsertLogEntry with Update
        /// for the customer. Nothing happens for a null array or an empty customer ID.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection11 = ConnectToDatabase(this.databaseConnection2);
                string[] strStart2 = null;
                string[] strStart = null;
                int i = 0;
                // Stops at the first "" entry, which matches the padding GetCustomerGroup leaves
                // after the real IDs.
                while (i < customerGroupID.Length && !(customerID == "") && !(customerGroupID[i] == ""))
                {
                    SqlCommand command8 = new SqlCommand();
                    SqlCommand command4 = new SqlCommand();
                    SqlCommand command5 = new SqlCommand();
                    SqlDataReader reader = default(System.Data.SqlClient.SqlDataReader);
                    SqlDataReader readerw = default(System.Data.SqlClient.SqlDataReader);
                    string isTableCustomerGroupPostID = "";
                    string sqlString3;
                    string sqlString2;
                    string sqlString;
                    
                    try
                    {
                        command5 = new System.Data.SqlClient.SqlCommand();
                        command5.Connection = sqlConnection11;
                        command5.CommandType = System.Data.CommandType.Text;

                        sqlString = "";
                        strStart = new string[]
                                   {
                                       "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID",
                                       " AND CustomerID = @CustomerID"
                                   };
                        sqlString = string.Concat(strStart);

                        command5.CommandText = string.Format(sqlString, this.Name);
                        command5.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        command5.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        // The connection is reopened and closed for each command, so the same
                        // connection object serves every group in turn.
                        sqlConnection11.Open();
                        readerw = command5.ExecuteReader();
                        if (readerw.HasRows)
                        {
                            readerw.Read();
                            isTableCustomerGroupPostID = readerw["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        // Any SqlException in this loop breaks out entirely, so later groups are
                        // not processed and no log entry is written for the failed group.
                        break;
                    }
                    finally
                    {
                        sqlConnection11.Close();
                    }
                    // An empty ID means no link row exists yet, so one is inserted as active.
                    if (isTableCustomerGroupPostID == "")
                    {
                        try
                        {
                            command4 = new System.Data.SqlClient.SqlCommand();
                            command4.Connection = sqlConnection11;
                            command4.CommandType = System.Data.CommandType.Text;
                            sqlString2 = "";
                            strStart2 = new string[]
                                        {
                                            "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('",
                                            "True', @CustomerGroupID, @CustomerID",
                                            "); select @@identity as IdentityNo6"
                                        };
                            sqlString2 = string.Concat(strStart2);

                            command4.CommandText = string.Format(sqlString2, this.Name);
                            command4.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            command4.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                            sqlConnection11.Open();
                            reader = command4.ExecuteReader();
                            string isLogged = "";
                            if (reader.HasRows)
                            {
                                reader.Read();
                                isLogged = reader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exc2)
                        {
                            SqlExceptionError(exc2);
                            break;
                        }
                        finally
                        {
                            sqlConnection11.Close();
                        }
                    }
                    else
                    {
                        // An existing link row is set Active = 'True' whatever its current state,
                        // so calling this again for a linked group changes nothing.
                        try
                        {
                            command8 = new System.Data.SqlClient.SqlCommand();
                            command8.Connection = sqlConnection11;
                            command8.CommandType = System.Data.CommandType.Text;
                            sqlString3 = "";
                            sqlString3 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            command8.CommandText = string.Format(sqlString3, this.Name);
                            command8.Parameters.AddWithValue("@CustomerGroupPostID", isTableCustomerGroupPostID);

                            sqlConnection11.Open();
                            int sqlResult = command8.ExecuteNonQuery();
                        }
                        catch (SqlException exc3)
                        {
                            SqlExceptionError(exc3);
                            break;
                        }
                        finally
                        {
                            sqlConnection11.Close();
                        }
                    }
                    // Logged once per group processed, always as an Update on the Customer table
                    // with the customer ID.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i++;
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row for a table and record ID, unless the logged-in user's
        /// flag for that transaction type is off. Returns the new identity as a string, or "" when
        /// logging is skipped, no row returns, or a SqlException occurs.
        /// </summary>
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as "-1"; a null ID passes this check and is bound as "" below.
            if (id == "")
            {
                id = "-1";
            }
            string[] strStart;
            // The enum's numeric value picks the flag: 1 to 10 map in turn to select,
            // multi-select, update, multi-update, insert, multi-insert, delete, multi-delete,
            // export and print. Any other value is logged without a flag check.
            short trans = System.Convert.ToInt16(sqlTransactionType);
            if (trans == 1)
            {
                if (!this.loggedInUser.LogSelect)
                {
                    return "";
                }
            }
            else if (trans == 2)
            {
                if (!this.loggedInUser.LogMultiSelect)
                {
                    return "";
                }
            }
            else if (trans == 3)
            {
                if (!this.loggedInUser.LogUpdate)
                {
                    return "";
                }
            }
            else if (trans == 4)
            {
                if (!this.loggedInUser.LogMultiUpdate)
                {
                    return "";
                }
            }
            else if (trans == 5)
            {
                if (!this.loggedInUser.LogInsert)
                {
                    return "";
                }
            }
            else if (trans == 6)
            {
                if (!this.loggedInUser.LogMultiInsert)
                {
                    return "";
                }
            }
            else if (trans == 7)
            {
                if (!this.loggedInUser.LogDelete)
                {
                    return "";
                }
            }
            else if (trans == 8)
            {
                if (!this.loggedInUser.LogMultiDelete)
                {
                    return "";
                }
            }
            else if (trans == 9)
            {
                if (!this.loggedInUser.LogExport)
                {
                    return "";
                }
            }
            else if (trans == 10)
            {
                if (!this.loggedInUser.LogPrint)
                {
                    return "";
                }
            }
            SqlConnection sqlConnection7 = new System.Data.SqlClient.SqlConnection();
            SqlCommand command3 = default(System.Data.SqlClient.SqlCommand);
            SqlDataReader readero = default(System.Data.SqlClient.SqlDataReader);
            sqlConnection7 = ConnectToDatabase(this.databaseConnection2);

            string sqlString = "";
            string isLogged = "";
            try
            {
                command3 = new System.Data.SqlClient.SqlCommand();
                command3.Connection = sqlConnection7;
                command3.CommandType = System.Data.CommandType.Text;

                sqlString = "";
                // The transaction type number and the timestamp are placed into the SQL text,
                // while table name, ID and user name are bound as parameters.
                strStart = new string[]
                           {
                               "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(",
                               "@TableName, @TableID, '",
                               System.Convert.ToString(trans),
                               "', '",
                               this.ConvertToSqlDateTime(System.DateTime.Now),
                               "', @UserName",
                               "); select @@identity as IdentityNo7"
                           };
                sqlString = string.Concat(strStart);

                command3.CommandText = string.Format(sqlString, this.Name);
                command3.Parameters.AddWithValue("@TableName", table ?? "");
                command3.Parameters.AddWithValue("@TableID", id ?? "");
                command3.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");

                sqlConnection7.Open();
                readero = command3.ExecuteReader();
                if (readero.HasRows)
                {
                    readero.Read();
                    isLogged = readero["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exc)
            {
                this.SqlExceptionError(exc);
                return "";
            }
            finally
            {
                sqlConnection7.Close();
            }
            // Holds the identity read back from the insert, or "" if the reader returned no row.
            return isLogged;
        }
    }
}
