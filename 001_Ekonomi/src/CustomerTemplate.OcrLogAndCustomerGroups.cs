/*
 * Builds OCR strings for bills from an active per-company, per-currency profile, writes rows to
 * the general log and the transaction log, and reads and links customer groups. Each database
 * method gets its own connection from ConnectToDatabase(databaseConnection2), opens it just before
 * running its command and closes it in a finally block. A SqlException goes to SqlExceptionError
 * and becomes an empty or partial result instead of propagating. XCreateOCR reads the customer row
 * and the matching OCRProfile, then normalizes, orders and pads the values. It hands assembly to
 * GetOCRwoModCheck and appends a Luhn or Mod11 check digit. AddCustomerGroup takes an array shaped
 * like GetCustomerGroup's result and records each link through InsertLogEntry, which first checks
 * the logged-in user's per-operation logging flags.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Ekonomi {
    public partial class CustomerTemplate : Form {
        /// <summary>
        /// Returns the OCR string for a bill, or an empty string when either query throws a
        /// SqlException. The result is startFill, up to three ordered values and fill digits as
        /// GetOCRwoModCheck arranges them, cut to LengthMax, optionally followed by a length digit
        /// and then a check digit. billNumber's Length is read when the profile pads or cuts it, so
        /// it must be non-null in that case.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID) 
        {
            // UseIt is the constant true that every profile flag below is compared against, so
            // each test against it only asks whether the flag is set.
            bool UseIt = true;

            // Kollar vilket OCR det ska skapas för
            SqlDataReader sqlReader1;

            string query;
            short customerNumberOrder, billNumberOrder, organisationNumberOrder, profileIndex;
            short customerNumberLengthInt, billNumberLengthInt, organisationNumberLengthInt, intFill, fillCount;
            string[] customerNumberArray;
            short fillPosition, i1, i3;
            string startFill, fillS, OCR, tField, sField, bField;
            short intTemp, upperBound, lengthMin, lengthMax, strLength, modValue;
            bool useFirstValue, useSecondValue, useThirdValue, storeCustomerNumber, storeBillNumber, storeOrganisationNumber, useLength, useModulus, fillRandom;
            string cCustomerNumberS, cOrganisationNumberS, strTemp;
            short lengthInt;


            // Hämtar värden om kund
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            // Both customer values stay empty when no Customer row matches; the profile query also
            // joins Customer, so in that case the defaults below are used as well.
            cOrganisationNumberS = "";
            cCustomerNumberS = "";

            try 
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                SqlDataReader sqlReader2;
                sqlCommand2.Connection = sqlConnection2;
                sqlCommand2.CommandType = CommandType.Text;


                strTemp = "";
                strTemp = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                // The query has no format placeholders, so string.Format returns it as written;
                // the customer id enters only through the parameter.
                sqlCommand2.CommandText = string.Format(strTemp, Name);
                sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                // The connection is opened only after the command is set up and is closed in
                // finally, which ends the reader too and lets the same connection object be
                // reopened for the profile query.
                sqlConnection2.Open();
                sqlReader2 = sqlCommand2.ExecuteReader();
                // Only the first row is read; with no row both customer values remain empty
                // strings.
                if (sqlReader2.HasRows == true) {
                    sqlReader2.Read();
                    cCustomerNumberS = sqlReader2["CustomerNumber"].ToString();
                    cOrganisationNumberS = sqlReader2["OrganisationNumber"].ToString();
                }

            } catch (SqlException sqlException) {
                SqlExceptionError(sqlException);
                // The empty string tells the caller no OCR was built; the finally block still
                // closes the connection before the method leaves.
                return "";
            } finally {
                sqlConnection2.Close();
            }
            // Hämta profilvärden
            storeCustomerNumber = false;
            // These defaults apply when no active profile matches the customer's company and the
            // currency: only the bill number, in the first slot, no padding or cutting, zero fill
            // appended at the end, a minimum length of 5, a maximum of 12, and neither a length
            // digit nor a check digit.
            storeBillNumber = true;
            storeOrganisationNumber = false;
            customerNumberOrder = 0;
            billNumberOrder = 1;
            organisationNumberOrder = 0;
            useFirstValue = false;
            useSecondValue = false;
            useThirdValue = false;
            customerNumberLengthInt = 5;
            billNumberLengthInt = 5;
            organisationNumberLengthInt = 5;
            lengthMin = 5;
            lengthMax = 12;
            startFill = "";
            fillS = "000000000000000";
            fillPosition = 0;
            fillRandom = false;
            useLength = false;
            useModulus = false;
            modValue = 0;


            try 
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;

                query = "";
                // The query joins the customer to its company's active profile links and requires
                // an active currency link for the given currency; if several profiles qualify,
                // only the first row the server returns is used.
                customerNumberArray = new string[]
                                          {
                                              "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,",
                                              "OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,",
                                              "OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,",
                                              "OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus ",
                                              "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer ",
                                              "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' ",
                                              "AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' ",
                                              "AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID ",
                                              "AND Customer.CompanyID = OCRProfileCompany.CompanyID"
                                          };
                query = string.Concat(customerNumberArray);
                sqlCommand1.CommandText = string.Format(query, Name);
                sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection2.Open();
                sqlReader1 = sqlCommand1.ExecuteReader();
                if (sqlReader1.HasRows) {
                    sqlReader1.Read();
                    // Convert.ToBoolean accepts the 'True' and 'False' strings that bit columns
                    // give through ToString. A NULL column becomes an empty string and makes
                    // Convert throw a FormatException, which is not a SqlException and so leaves
                    // this method uncaught.
                    storeCustomerNumber = Convert.ToBoolean(sqlReader1["CustomerNumber"].ToString());
                    storeBillNumber = Convert.ToBoolean(sqlReader1["BillNumber"].ToString());
                    storeOrganisationNumber = Convert.ToBoolean(sqlReader1["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(sqlReader1["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(sqlReader1["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(sqlReader1["OrganisationNumberOrder"].ToString());
                    // The three *Length flags decide whether each value is forced to the width in
                    // its matching *LengthInt column.
                    useFirstValue = Convert.ToBoolean(sqlReader1["CustomerNumberLength"].ToString());
                    useSecondValue = Convert.ToBoolean(sqlReader1["BillNumberLength"].ToString());
                    useThirdValue = Convert.ToBoolean(sqlReader1["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = Convert.ToInt16(sqlReader1["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = Convert.ToInt16(sqlReader1["BillNumberLengthInt"].ToString());
                    organisationNumberLengthInt = Convert.ToInt16(sqlReader1["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(sqlReader1["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(sqlReader1["LengthMax"].ToString());
                    startFill = sqlReader1["StartFill"].ToString();
                    fillS = sqlReader1["Fill"].ToString();
                    fillPosition = Convert.ToInt16(sqlReader1["FillPosition"].ToString());
                    fillRandom = Convert.ToBoolean(sqlReader1["FillRandom"].ToString());
                    useLength = Convert.ToBoolean(sqlReader1["CheckLength"].ToString());
                    useModulus = Convert.ToBoolean(sqlReader1["CheckModulus"].ToString());
                    modValue = Convert.ToInt16(sqlReader1["Modulus"].ToString());
                }

            } catch (SqlException sqlException) {
                SqlExceptionError(sqlException);
                return "";
            } finally {
                sqlConnection2.Close();
            }


            // All three slots start empty, so a slot that no value claims adds nothing to the OCR.
            tField = "";
            sField = tField;
            bField = tField;
            // When enabled, the customer number is forced to exactly customerNumberLengthInt
            // characters: a longer one keeps its rightmost characters and a shorter one is
            // left-padded with zeros. With a width of 5, '1234567' becomes '34567' and '42'
            // becomes '00042'.
            if (useFirstValue == UseIt) {
                if (cCustomerNumberS.Length > customerNumberLengthInt) {
                    cCustomerNumberS = cCustomerNumberS.Substring(cCustomerNumberS.Length - customerNumberLengthInt,
                                                                  customerNumberLengthInt);
                } else if (cCustomerNumberS.Length < customerNumberLengthInt) {
                    strTemp = "";
                    intTemp = 0;
                    // A do-while runs its body before testing, so the guard keeps it from adding a
                    // zero when no padding is needed; each pass then adds one zero until the gap
                    // is filled.
                    if (0 < customerNumberLengthInt - cCustomerNumberS.Length) {
                        do {
                            strTemp = strTemp + "0";
                            intTemp = (short)(intTemp + 1);
                        } while (intTemp < customerNumberLengthInt - cCustomerNumberS.Length);
                    }
                    cCustomerNumberS = strTemp + cCustomerNumberS;
                }

            }
            // The bill number gets the same keep-rightmost or zero-pad treatment to
            // billNumberLengthInt; a width of 0 cuts a non-empty bill number down to an empty
            // string.
            if (useSecondValue == UseIt) {
                if (billNumber.Length > billNumberLengthInt) {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
                } else if (billNumber.Length < billNumberLengthInt) {
                    strTemp = "";
                    intTemp = 0;
                    if (0 < billNumberLengthInt - billNumber.Length) {
                        do {
                            strTemp = strTemp + "0";
                            intTemp = (short)(intTemp + 1);
                        } while (intTemp < billNumberLengthInt - billNumber.Length);
                    }
                    billNumber = strTemp + billNumber;
                }
            }
            // The organisation number is normalized the same way to organisationNumberLengthInt
            // characters.
            if (useThirdValue == UseIt) {
                if (cOrganisationNumberS.Length > organisationNumberLengthInt) {
                    cOrganisationNumberS = cOrganisationNumberS.Substring(
                        cOrganisationNumberS.Length - organisationNumberLengthInt, organisationNumberLengthInt);
                } else if (cOrganisationNumberS.Length < organisationNumberLengthInt) {
                    strTemp = "";
                    intTemp = 0;
                    if (0 < organisationNumberLengthInt - cOrganisationNumberS.Length) {
                        do {
                            strTemp = strTemp + "0";
                            intTemp = (short)(intTemp + 1);
                        } while (intTemp < organisationNumberLengthInt - cOrganisationNumberS.Length);
                    }
                    cOrganisationNumberS = strTemp + cOrganisationNumberS;
                }
            }
            // Orders 1, 2 and 3 map to tField, sField and bField, the first, second and third
            // value in the OCR. When two stored values claim the same order, the customer number
            // beats the bill number, which beats the organisation number, and the loser is left
            // out. A value whose order is not 1 to 3 is never placed.
            if (storeCustomerNumber == UseIt && customerNumberOrder == 1) {
                tField = cCustomerNumberS;
            } else if (storeBillNumber == UseIt && billNumberOrder == 1) {
                tField = billNumber;
            } else if (storeOrganisationNumber == UseIt && organisationNumberOrder == 1) {
                tField = cOrganisationNumberS;
            }
            if (storeCustomerNumber == UseIt && customerNumberOrder == 2) {
                sField = cCustomerNumberS;
            } else if (storeBillNumber == UseIt && billNumberOrder == 2) {
                sField = billNumber;
            } else if (storeOrganisationNumber == UseIt && organisationNumberOrder == 2) {
                sField = cOrganisationNumberS;
            }
            if (storeCustomerNumber == UseIt && customerNumberOrder == 3) {
                bField = cCustomerNumberS;
            } else if (storeBillNumber == UseIt && billNumberOrder == 3) {
                bField = billNumber;
            } else if (storeOrganisationNumber == UseIt && organisationNumberOrder == 3) {
                bField = cOrganisationNumberS;
            }
            // Each slot goes through GetIntFromString and is blanked if CheckIntString rejects the
            // result, so a rejected value drops out of the OCR instead of stopping it.
            tField = GetIntFromString(tField);
            sField = GetIntFromString(sField);
            bField = GetIntFromString(bField);
            if (!CheckIntString(tField)) {
                tField = "";
            }
            if (!CheckIntString(sField)) {
                sField = "";
            }
            if (!CheckIntString(bField)) {
                bField = "";
            }
            // lengthInt counts the characters of the three slots and strLength adds the fixed
            // prefix; strLength feeds the fill calculation below.
            lengthInt = (short)(sField.Length + bField.Length + tField.Length);
            strLength = (short)(startFill.Length + lengthInt);
            profileIndex = 0;
            short lengthIndex;
            // profileIndex ends as the number of trailing digits the profile reserves: 1 for the
            // length digit when CheckLength is set, plus 1 for the check digit when CheckModulus
            // is set, so 0, 1 or 2.
            if (useLength != UseIt) {
                lengthIndex = profileIndex;
            } else {
                lengthIndex = 1;
            }
            profileIndex = lengthIndex;
            if (useModulus == UseIt) {
                profileIndex = (short)(profileIndex + 1);
            }
            // upperBound is how many fill digits are needed to reach LengthMin once prefix, values
            // and reserved digits are counted. For example, lengthMin 11, startFill '9', five
            // value digits and both reserved digits give 11 - (2 + 6) = 3. A zero or negative
            // result means no fill.
            upperBound = (short)(lengthMin - (short)(profileIndex + strLength));
            if (upperBound > 0) {
                // A fixed fill is the profile's Fill text cut to upperBound characters, or padded
                // on the right with zeros when it is shorter. In the example above
                // '000000000000000' becomes '000', and an empty Fill also becomes '000'.
                if (!fillRandom) {
                    if (upperBound > fillS.Length) {
                        intFill = 0;
                        fillCount = (short)(upperBound - fillS.Length);
                        if (0 < fillCount) {
                            do {
                                fillS = fillS + "0";
                                intFill = (short)(intFill + 1);
                            } while (intFill < fillCount);
                        }
                    } else {
                        fillS = fillS.Substring(0, upperBound);
                    }
                } else {
                    // A random fill discards the profile's Fill text and is rebuilt with one digit
                    // from randNum for each needed position.
                    fillS = "";
                    i1 = 0;
                    if (0 < upperBound) {
                        do {
                            int randomDigit = randNum.Next(0, 9);
                            fillS = fillS + randomDigit.ToString();
                            i1 = (short)(i1 + 1);
                        } while (i1 < upperBound);
                    }
                }
            } else {
                fillS = "";
            }
            // GetOCRwoModCheck places the fill, applies LengthMax and appends the length digit;
            // only the check digit is added here afterwards.
            OCR = GetOCRwoModCheck(startFill, tField, sField, bField, lengthMax, fillS, fillPosition,
                                   useLength, useModulus);
            if (useModulus == UseIt) {
                // modValue picks the check-digit rule: 0 appends GetLuhn's result, 1 uses
                // GetMod11, and any other value appends nothing.
                if (modValue == 0) {
                    OCR = OCR + GetLuhn(OCR);
                } else if (modValue == 1) {
                    strTemp = GetMod11(OCR);
                    // When GetMod11 returns 'X', the number is changed and GetMod11 is called
                    // again on the changed number. With fill, the last fill digit is raised by one
                    // and the OCR is rebuilt, so fill '003' becomes '004'. Without fill, a digit
                    // near the end of the OCR is raised instead.
                    if (strTemp == "X") {
                        if (fillS.Length > 0) {
                            // The last fill character is read as a number and raised by one; a '9'
                            // gives 10, which the next step turns into 0.
                            intTemp = (short)(Convert.ToInt16(fillS.Substring(fillS.Length - 1, 1)) + 1);
                            short nextDigit;
                            if (intTemp <= 9) {
                                nextDigit = intTemp;
                            } else {
                                nextDigit = 0;
                            }
                            intTemp = nextDigit;
                            fillS = fillS.Substring(0, fillS.Length - 1) + intTemp.ToString();
                            OCR = GetOCRwoModCheck(startFill, tField, sField, bField, lengthMax, fillS,
                                                   fillPosition, useLength, UseIt);
                        } else {
                            // Without fill, the third character from the end is raised by one (9
                            // wraps to 0) and the last two characters, which can include the
                            // length digit, are copied back unchanged. For example, '12345671'
                            // becomes '12345771'.
                            i3 = (short)(Convert.ToInt16(OCR.Substring(OCR.Length - 3, 1)) + 1);
                            short nextDigit;
                            if (i3 <= 9) {
                                nextDigit = i3;
                            } else {
                                nextDigit = 0;
                            }
                            i3 = nextDigit;
                            intTemp = i3;
                            OCR = OCR.Substring(0, OCR.Length - 3) + intTemp.ToString() +
                                  OCR.Substring(OCR.Length - 2, 2);
                        }
                        strTemp = GetMod11(OCR);
                    }
                    // The check digit always goes last, after any length digit, which is why
                    // GetOCRwoModCheck counted it in the length it wrote.
                    OCR = OCR + strTemp;
                }
            }
            return OCR;
        }

        /// <summary>
        /// Concatenates the prefix, the three values and the fill in the order set by
        /// intFillPosition. It cuts the result to intLengthMax minus one position per enabled check
        /// flag. When boolCheckLength is set, it appends the last decimal digit of the final
        /// length, counting the check digit the caller will still add. intLengthMax is a by-value
        /// copy, so reducing it does not affect the caller.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus) {
            // @in is true; comparing a flag against it only tests whether the flag is set.
            bool @in = true;
            string temp = "";
            short lengthInt;
            string[] cField, bField, aField;
            // Fill position 0 puts the fill at the end, 1 right after the prefix, 2 between the
            // first and second value and 3 between the second and third. Any other position leaves
            // temp empty, so at most a length digit is returned.
            if (intFillPosition == 0) {
                aField = new[] { strStart, ocrString1, ocrString2, ocrString3, strFill };
                temp = string.Concat(aField);
            } else if (intFillPosition == 1) {
                bField = new[] { strStart, strFill, ocrString1, ocrString2, ocrString3 };
                temp = string.Concat(bField);
            } else if (intFillPosition == 2) {
                cField = new[] { strStart, ocrString1, strFill, ocrString2, ocrString3 };
                temp = string.Concat(cField);
            } else if (intFillPosition == 3) {
                aField = new[] { strStart, ocrString1, ocrString2, strFill, ocrString3 };
                temp = string.Concat(aField);
            }
            // Each enabled flag reserves one place: with intLengthMax 12 and both flags, the body
            // may hold 10 characters.
            if (boolCheckLength == @in) {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == @in) {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Cutting keeps the leftmost characters and drops the excess from the right end of
            // whatever order was assembled.
            if (temp.Length > intLengthMax) {
                temp = temp.Substring(0, intLengthMax);
            }
            if (boolCheckLength == @in) {
                // lengthInt is the final OCR length: the body, this digit and, if set, the check
                // digit the caller will append. For example, the 9-character body '912345000' with
                // both flags gives 11, so '1' is appended to make '9123450001'.
                lengthInt = (short)(temp.Length + 1);
                if (boolCheckModulus == @in) {
                    lengthInt = (short)(lengthInt + 1);
                }
                short intLength, intLength2, intLength5, intLength4, intLength3;
                // Every branch appends the last decimal digit of lengthInt, so 11 gives '1' and
                // 105 gives '5'. lengthInt is a positive short below 32768, so the final branch
                // covers every value that reaches this point.
                if (lengthInt < 10) {
                    intLength = lengthInt;
                    temp = temp + intLength.ToString();
                } else if (lengthInt < 100) {
                    intLength2 = lengthInt;
                    temp = temp + intLength2.ToString().Substring(1, 1);
                } else if (lengthInt < 1000) {
                    intLength5 = lengthInt;
                    temp = temp + intLength5.ToString().Substring(2, 1);
                } else if (lengthInt < 10000) {
                    intLength4 = lengthInt;
                    temp = temp + intLength4.ToString().Substring(3, 1);
                } else if (lengthInt < 100000) {
                    intLength3 = lengthInt;
                    temp = temp + intLength3.ToString().Substring(4, 1);
                }
            }
            return temp;
        }

        /// <summary>
        /// Inserts one row into Log with the given title and text, the current local time and the
        /// logged-in user's name. It returns the new row's identity as a string, or an empty string
        /// when no row comes back or a SqlException occurs.
        /// </summary>
        private string LogSaveNew(string title, string text) {
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;

            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            string query = "";
            string[] queryArray;
            string value = "";
            try {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                // The timestamp is written into the SQL text through ConvertToSqlDateTime, while
                // the title, text and user go in as parameters.
                DateTime now = DateTime.Now;
                query = "";


                queryArray = new[]
                                 {
                                     "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(",
                                     "@Title, @Text, '", ConvertToSqlDateTime(now), "', @UserCreated",
                                     "); select @@identity as IdentityNo5"
                                 };
                // The batch ends with select @@identity, so the same ExecuteReader call both
                // inserts the row and yields the new id in column IdentityNo5.
                query = string.Concat(queryArray);
                sqlCommand.CommandText = string.Format(query, Name);
                // The title is cut to 50 characters (0x32) and the text to 99999 characters
                // (0x1869f); LimitLength also turns a null into an empty string.
                sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 0x32));
                sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 0x1869f));
                // loggedInUser must be set here; a null UserName is stored as an empty string.
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    value = sqlDataReader["IdentityNo5"].ToString();
                }

            } catch (SqlException sqlException) {
                SqlExceptionError(sqlException);
                return "";
            } finally {
                sqlConnection2.Close();
            }
            return value;
        }

        /// <summary>
        /// Returns the first maxLength characters of text, the text itself when it already fits, or
        /// an empty string for null; with maxLength 50, a 60-character title keeps its first 50.
        /// </summary>
        private static string LimitLength(string text, int maxLength) {
            if (text == null) {
                return "";
            }
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        /// <summary>
        /// Returns the ids of active customer groups, with sqlString appended after the Active
        /// condition, so it must continue the WHERE clause, for example with AND conditions or an
        /// ORDER BY. Unused slots hold empty strings, so callers such as AddCustomerGroup can stop
        /// at the first empty entry. On a SqlException the ids read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString) {
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string[] value = new string[10];
            short intCount = 0;
            // value.Length is always 10 here, so the loop writes an empty string into every slot;
            // a new string array would otherwise hold nulls.
            if (value.Length > 0) {
                do {
                    value[intCount] = "";
                    intCount = (short)(intCount + 1);
                } while (intCount < value.Length);
            }

            string query = "";
            try {
                SqlCommand sqlCommand = new SqlCommand();
                SqlDataReader sqlDataReader;
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                query = "";
                query = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand.CommandText = string.Format(query, Name);
                sqlConnection2.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                int count = 0;
                if (sqlDataReader.HasRows) {
                    while (sqlDataReader.Read()) {
                        // Once every current slot is used, IncreaseStringArray is called with 10
                        // and its result replaces value before the next id is stored.
                        if (count >= value.Length) {
                            value = IncreaseStringArray(value, 10);
                        }
                        value[count] = sqlDataReader["CustomerGroupID"].ToString();
                        count = count + 1;
                    }
                }
            } catch (SqlException sqlException) {
                SqlExceptionError(sqlException);
                return value;
            } finally {
                sqlConnection2.Close();
            }
            return value;
        }

        /// <summary>
        /// Looks up a customer group by exact name and returns its id. It returns '-1' when no
        /// group has that name and an empty string after a SqlException, so callers can tell
        /// not-found from failure. Only the first matching row is used, and Active is not checked.
        /// </summary>
        private string GetCustomerGroupID(string name) {
            SqlCommand sqlCommand;
            SqlDataReader sqlReader;

            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            string value = "";
            string query;
            try {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                query = "";
                query = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommand.CommandText = string.Format(query, Name);
                sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows) {
                    sqlReader.Read();
                    value = sqlReader["CustomerGroupID"].ToString();
                    // Returning from inside try still runs the finally block, so the connection is
                    // closed on every path.
                    return value;
                }
                return "-1";
            } catch (SqlException sqlException) {
                SqlExceptionError(sqlException);
                return "";
            } finally {
                sqlConnection2.Close();
            }
        }

        /// <summary>
        /// Links customerID to each group id in customerGroupID, in order. It reactivates an
        /// existing link row or inserts a new active one, and logs each link as an Update of
        /// Customer through InsertLogEntry. Processing stops at the end of the array or at the
        /// first empty id, and does nothing when customerID is empty. A SqlException ends the whole
        /// method, and links already made stay in place.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID) 
        {
            if (customerGroupID != null) {
                // One connection object serves every query in the loop; each step opens it and
                // closes it in finally, so it is closed again before the next step opens it.
                SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

                int intCount = 0;
                while (intCount < customerGroupID.Length && customerID != "" && customerGroupID[intCount] != "") 
                {
                    SqlCommand sqlCommand3, sqlCommand2, sqlCommand;
                    SqlDataReader dataReader1;

                    string customerGroupPostID = "";
                    string query;
                    try {
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection2;
                        sqlCommand.CommandType = CommandType.Text;
                        query = "";
                        // An existing CustomerGroupPost row for this group and customer, active or
                        // not, is looked up first, so this method does not add a second row for a
                        // pair that already has one.
                        query = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        sqlCommand.CommandText = string.Format(query, Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intCount] ?? "");
                        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConnection2.Open();
                        dataReader1 = sqlCommand.ExecuteReader();
                        if (dataReader1.HasRows) {
                            dataReader1.Read();
                            customerGroupPostID = dataReader1["CustomerGroupPostID"].ToString();
                        }

                    } catch (SqlException sqlException) {
                        SqlExceptionError(sqlException);
                        return;
                    } finally {
                        sqlConnection2.Close();
                    }
                    // An empty id means no link row exists yet, so a new active one is inserted;
                    // otherwise the found row is set active again.
                    if (customerGroupPostID == "") {
                        try {
                            sqlCommand2 = new SqlCommand();
                            sqlCommand2.Connection = sqlConnection2;
                            sqlCommand2.CommandType = CommandType.Text;
                            query = "";
                            query = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            sqlCommand2.CommandText = string.Format(query, Name);
                            sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intCount] ?? "");
                            sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnection2.Open();
                            // The identity selected by the batch is not read; ExecuteReader only
                            // serves to run the insert.
                            sqlCommand2.ExecuteReader();

                        } catch (SqlException sqlException) {
                            SqlExceptionError(sqlException);
                            return;
                        } finally {
                            sqlConnection2.Close();
                        }
                    } else {
                        try {
                            sqlCommand3 = new SqlCommand();
                            sqlCommand3.Connection = sqlConnection2;
                            sqlCommand3.CommandType = CommandType.Text;
                            query = "";
                            query = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            sqlCommand3.CommandText = string.Format(query, Name);
                            sqlCommand3.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
                            sqlConnection2.Open();
                            sqlCommand3.ExecuteNonQuery();

                        } catch (SqlException sqlException) {
                            SqlExceptionError(sqlException);
                            return;
                        } finally {
                            sqlConnection2.Close();
                        }
                    }
                    // Logging runs after each successful insert or update, so one call can write
                    // several transaction log rows for the same customer.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    intCount++;
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row with the table, row id, numeric operation type, current
        /// time and user, and returns its identity as a string. It returns an empty string without
        /// touching the database when the logged-in user's flag for that operation is off, and also
        /// after a SqlException.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id) {
            // An empty id is stored as '-1'; a null id passes this test and is stored as an empty
            // string by the parameter below.
            if (id == "") {
                id = "-1";
            }
            String[] queryArray;

            // Convert.ToInt16 turns the enum into its underlying number. Values 1 to 10 select the
            // user's matching Log flag, and any other value is always logged.
            short num = Convert.ToInt16(sqlTransactionType);
            bool logIt;
            switch (num) {
                case 1:
                    logIt = loggedInUser.LogSelect;
                    break;
                case 2:
                    logIt = loggedInUser.LogMultiSelect;
                    break;
                case 3:
                    logIt = loggedInUser.LogUpdate;
                    break;
                case 4:
                    logIt = loggedInUser.LogMultiUpdate;
                    break;
                case 5:
                    logIt = loggedInUser.LogInsert;
                    break;
                case 6:
                    logIt = loggedInUser.LogMultiInsert;
                    break;
                case 7:
                    logIt = loggedInUser.LogDelete;
                    break;
                case 8:
                    logIt = loggedInUser.LogMultiDelete;
                    break;
                case 9:
                    logIt = loggedInUser.LogExport;
                    break;
                case 10:
                    logIt = loggedInUser.LogPrint;
                    break;
                default:
                    logIt = true;
                    break;
            }
            if (!logIt) {
                return "";
            }

            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;

            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            string value = "";
            string query;
            try {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                query = "";
                // The operation number and the timestamp are written into the SQL text, while the
                // table, id and user go in as parameters; @@identity returns the new row's id as
                // IdentityNo7.
                queryArray = new[]
                                 {
                                     "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(",
                                     "@TableName, @TableID, '", num.ToString(), "', '",
                                     ConvertToSqlDateTime(DateTime.Now), "', @UserName",
                                     "); select @@identity as IdentityNo7"
                                 };
                query = string.Concat(queryArray);
                sqlCommand.CommandText = string.Format(query, Name);
                sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    value = sqlDataReader["IdentityNo7"].ToString();
                }

            } catch (SqlException sqlException) {
                SqlExceptionError(sqlException);
                return "";
            } finally {
                sqlConnection2.Close();
            }
            return value;
        }


    }
}
