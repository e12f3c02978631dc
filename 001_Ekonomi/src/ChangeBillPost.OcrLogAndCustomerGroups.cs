/*
 * Builds an OCR payment reference for a bill from a customer's numbers and the active OCR profile,
 * writes audit rows to the Log and SqlTransactionLog tables, and links customers to customer
 * groups. XCreateOCR reads the customer and its profile, pads or trims each part, orders the parts
 * and works out the fill. GetOCRwoModCheck then joins the parts and applies the length rules, and
 * XCreateOCR appends the check digit. Every method opens and closes its own connection from
 * ConnectToDatabase(databaseConnection2). A SqlException goes to SqlExceptionError and the method
 * returns an empty or partial result. AddCustomerGroup calls InsertLogEntry once for each group it
 * links, and InsertLogEntry writes a row only when the logged-in user's flag for that kind of
 * action is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class ChangeBillPost : Form {
        /// <summary>
        /// One shared Random instance, used for random OCR fill digits, so repeated calls draw from
        /// one sequence instead of making a new generator for each reference.
        /// </summary>
        public readonly Random randNum = new Random();


        private Titles[] title;

        /// <summary>
        /// Returns the OCR string for billNumber, or "" if either query raises a SqlException. The
        /// first query loads the customer's CustomerNumber and OrganisationNumber. The second loads
        /// the profile that matches the customer's company and the currency. The method then fixes
        /// each part's length, assigns parts to slots 1 to 3, works out how much fill reaches
        /// LengthMin, builds the body through GetOCRwoModCheck and appends a check digit if the
        /// profile asks for one.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID) {
            bool boolTrue = true;

            SqlConnection conn = new SqlConnection();

            // The same connection object serves both queries, so each query opens it and its
            // finally block closes it again; without the first Close the second Open would fail on
            // an already open connection.
            conn = ConnectToDatabase(databaseConnection2);

            string strCustomerCustomerNumber = "";
            string strCustomerOrganisationNumber = "";

            string strOCR;

            try {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string strSql = "";

                strSql = @"SELECT  CustomerNumber, OrganisationNumber " +
                            "FROM Customer " +
                            "WHERE CustomerID = @CustomerID";

                // The SQL text has no format placeholders, so string.Format returns it unchanged
                // and Name has no effect on the query.
                cmd.CommandText = string.Format(strSql, Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                conn.Open();

                SqlDataReader myReader;
                myReader = cmd.ExecuteReader();

                // If no customer matches, both numbers stay "", and a part built from them adds no
                // characters to the reference, or only zero padding when its length rule is on.
                if (myReader.HasRows) {
                    myReader.Read();
                    strCustomerCustomerNumber = myReader["CustomerNumber"].ToString();
                    strCustomerOrganisationNumber = myReader["OrganisationNumber"].ToString();
                }
            } catch (SqlException myException) {
                SqlExceptionError(myException);
                strOCR = "";
                return strOCR;
            } finally {
                // Closing here, whether or not the query failed, leaves the connection closed and
                // ready for the profile query below.
                conn.Close();
            }

            // These defaults apply when no active profile matches. Only the bill number is used,
            // in slot 1, with no length rule, a minimum of 5 and a maximum of 12 characters, zero
            // fill placed after the parts, and no length or check digit.
            bool boolCustomer = false;
            bool boolBillNumber = true;
            bool boolOrganisation = false;

            short shortOCRCustomerOrder = 0;
            short shortOCRBillNumberOrder = 1;
            short shortOCROrganisationOrder = 0;

            bool boolOCRCustomerLength = false;
            bool boolOCRBillNumberLength = false;
            bool boolOCROrganisationLength = false;

            short shortOCRCustomerLengthInt = 5;
            short shortOCRBillNumberLengthInt = 5;
            short shortOCROrganisationLengthInt = 5;

            short shortOCRLengthMin = 5;
            short shortOCRLengthMax = 12;

            string strOCRStart = "";
            // Default fill is fifteen zeros; shortFill characters are taken from it or from the
            // profile's Fill below.
            string strOCRFill = "000000000000000";
            short shortOCRFillPosition = 0;

            bool boolOCRFillRandom = false;

            bool boolOCRCheckLength = false;
            bool boolOCRCheckModulus = false;
            short shortOCRModulus = 0;

            try {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string strSql = "";

                // The profile must be active, linked actively to the customer's company and
                // actively to the requested currency. All three join conditions must hold or the
                // defaults above stay in force.
                strSql = @"SELECT OCRProfile.CustomerNumber," +
                                    "OCRProfile.BillNumber," +
                                    "OCRProfile.OrganisationNumber," +
                                    "OCRProfile.CustomerNumberOrder," +
                                    "OCRProfile.BillNumberOrder," +
                                    "OCRProfile.OrganisationNumberOrder," +
                                    "OCRProfile.CustomerNumberLength," +
                                    "OCRProfile.BillNumberLength," +
                                    "OCRProfile.OrganisationNumberLength," +
                                    "OCRProfile.CustomerNumberLengthInt," +
                                    "OCRProfile.BillNumberLengthInt," +
                                    "OCRProfile.OrganisationNumberLengthInt," +
                                    "OCRProfile.LengthMin," +
                                    "OCRProfile.LengthMax," +
                                    "OCRProfile.StartFill," +
                                    "OCRProfile.Fill," +
                                    "OCRProfile.FillPosition," +
                                    "OCRProfile.FillRandom," +
                                    "OCRProfile.CheckLength," +
                                    "OCRProfile.CheckModulus," +
                                    "OCRProfile.Modulus " +
                                "FROM OCRProfile, " +
                                    "OCRProfileCompany, " +
                                    "OCRProfileCurrency, " +
                                    "Customer " +
                                "WHERE  " +
                                    "OCRProfile.Active = 'True' AND " +
                                    "OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND " +
                                    "OCRProfileCompany.Active = 'True' AND " +
                                    "OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND " +
                                    "OCRProfileCurrency.Active = 'True' AND " +
                                    "OCRProfileCurrency.Currency = @Currency AND " +
                                    "Customer.CustomerID = @CustomerID AND " +
                                    "Customer.CompanyID = OCRProfileCompany.CompanyID";

                cmd.CommandText = string.Format(strSql, Name);
                cmd.Parameters.AddWithValue("@Currency", currency ?? "");
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                conn.Open();

                SqlDataReader myReader;
                myReader = cmd.ExecuteReader();

                // Only the first matching row is read; if several profiles qualify, the database's
                // row order decides which one is used.
                if (myReader.HasRows) {
                    myReader.Read();
                    boolCustomer = Convert.ToBoolean(myReader["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(myReader["BillNumber"].ToString());
                    boolOrganisation = Convert.ToBoolean(myReader["OrganisationNumber"].ToString());

                    shortOCRCustomerOrder = Convert.ToInt16(myReader["CustomerNumberOrder"].ToString());
                    shortOCRBillNumberOrder = Convert.ToInt16(myReader["BillNumberOrder"].ToString());
                    shortOCROrganisationOrder = Convert.ToInt16(myReader["OrganisationNumberOrder"].ToString());

                    boolOCRCustomerLength = Convert.ToBoolean(myReader["CustomerNumberLength"].ToString());
                    boolOCRBillNumberLength = Convert.ToBoolean(myReader["BillNumberLength"].ToString());
                    boolOCROrganisationLength = Convert.ToBoolean(myReader["OrganisationNumberLength"].ToString());

                    shortOCRCustomerLengthInt = Convert.ToInt16(myReader["CustomerNumberLengthInt"].ToString());
                    shortOCRBillNumberLengthInt = Convert.ToInt16(myReader["BillNumberLengthInt"].ToString());
                    shortOCROrganisationLengthInt = Convert.ToInt16(myReader["OrganisationNumberLengthInt"].ToString());

                    shortOCRLengthMin = Convert.ToInt16(myReader["LengthMin"].ToString());
                    shortOCRLengthMax = Convert.ToInt16(myReader["LengthMax"].ToString());

                    strOCRStart = myReader["StartFill"].ToString();
                    strOCRFill = myReader["Fill"].ToString();
                    shortOCRFillPosition = Convert.ToInt16(myReader["FillPosition"].ToString());

                    boolOCRFillRandom = Convert.ToBoolean(myReader["FillRandom"].ToString());

                    boolOCRCheckLength = Convert.ToBoolean(myReader["CheckLength"].ToString());
                    boolOCRCheckModulus = Convert.ToBoolean(myReader["CheckModulus"].ToString());
                    shortOCRModulus = Convert.ToInt16(myReader["Modulus"].ToString());
                }
            } catch (SqlException myException) {
                SqlExceptionError(myException);
                strOCR = "";
                return strOCR;
            } finally {
                conn.Close();
            }

            string strOCRString1 = "";
            string strOCRString2 = "";
            string strOCRString3 = "";

            // With the length rule on, the customer number is forced to exactly
            // CustomerNumberLengthInt characters. Longer values keep their rightmost digits and
            // shorter ones get leading zeros. With length 5, "1234567" becomes "34567" and "42"
            // becomes "00042".
            if (boolOCRCustomerLength == boolTrue) {
                if (strCustomerCustomerNumber.Length > shortOCRCustomerLengthInt) {
                    strCustomerCustomerNumber = strCustomerCustomerNumber.Substring((strCustomerCustomerNumber.Length - shortOCRCustomerLengthInt), shortOCRCustomerLengthInt);
                } else if (strCustomerCustomerNumber.Length < shortOCRCustomerLengthInt) {
                    string strTemp = "";

                    for (short i = 0; i < (shortOCRCustomerLengthInt - strCustomerCustomerNumber.Length); i++) {
                        strTemp = strTemp + "0";
                    }

                    strCustomerCustomerNumber = strTemp + strCustomerCustomerNumber;
                }
            }

            // Same rule for the bill number, using BillNumberLengthInt; with length 5, bill "987"
            // becomes "00987".
            if (boolOCRBillNumberLength == boolTrue) {
                if (billNumber.Length > shortOCRBillNumberLengthInt) {
                    billNumber = billNumber.Substring((billNumber.Length - shortOCRBillNumberLengthInt), shortOCRBillNumberLengthInt);
                } else if (billNumber.Length < shortOCRBillNumberLengthInt) {
                    string strTemp = "";

                    for (short i = 0; i < (shortOCRBillNumberLengthInt - billNumber.Length); i++) {
                        strTemp = strTemp + "0";
                    }

                    billNumber = strTemp + billNumber;
                }
            }

            // Same rule for the organisation number, using OrganisationNumberLengthInt.
            if (boolOCROrganisationLength == boolTrue) {
                if (strCustomerOrganisationNumber.Length > shortOCROrganisationLengthInt) {
                    strCustomerOrganisationNumber = strCustomerOrganisationNumber.Substring((strCustomerOrganisationNumber.Length - shortOCROrganisationLengthInt), shortOCROrganisationLengthInt);
                } else if (strCustomerOrganisationNumber.Length < shortOCROrganisationLengthInt) {
                    string strTemp = "";

                    for (short i = 0; i < (shortOCROrganisationLengthInt - strCustomerOrganisationNumber.Length); i++) {
                        strTemp = strTemp + "0";
                    }

                    strCustomerOrganisationNumber = strTemp + strCustomerOrganisationNumber;
                }
            }

            // Each slot is filled by the first enabled part whose order equals the slot number,
            // checked customer, then bill, then organisation. If two parts share an order only the
            // first lands, and a part whose order is outside 1 to 3 is left out, so its slot stays
            // "".
            if ((boolCustomer == boolTrue) && (shortOCRCustomerOrder == 1)) {
                strOCRString1 = strCustomerCustomerNumber;
            } else if ((boolBillNumber == boolTrue) && (shortOCRBillNumberOrder == 1)) {
                strOCRString1 = billNumber;
            } else if ((boolOrganisation == boolTrue) && (shortOCROrganisationOrder == 1)) {
                strOCRString1 = strCustomerOrganisationNumber;
            }

            if ((boolCustomer == boolTrue) && (shortOCRCustomerOrder == 2)) {
                strOCRString2 = strCustomerCustomerNumber;
            } else if ((boolBillNumber == boolTrue) && (shortOCRBillNumberOrder == 2)) {
                strOCRString2 = billNumber;
            } else if ((boolOrganisation == boolTrue) && (shortOCROrganisationOrder == 2)) {
                strOCRString2 = strCustomerOrganisationNumber;
            }

            if ((boolCustomer == boolTrue) && (shortOCRCustomerOrder == 3)) {
                strOCRString3 = strCustomerCustomerNumber;
            } else if ((boolBillNumber == boolTrue) && (shortOCRBillNumberOrder == 3)) {
                strOCRString3 = billNumber;
            } else if ((boolOrganisation == boolTrue) && (shortOCROrganisationOrder == 3)) {
                strOCRString3 = strCustomerOrganisationNumber;
            }

            // Each slot is passed through GetIntFromString, and any slot that then fails
            // CheckIntString is blanked, so it adds nothing to the reference.
            strOCRString1 = GetIntFromString(strOCRString1);
            strOCRString2 = GetIntFromString(strOCRString2);
            strOCRString3 = GetIntFromString(strOCRString3);

            if (CheckIntString(strOCRString1) == false) {
                strOCRString1 = "";
            }

            if (CheckIntString(strOCRString2) == false) {
                strOCRString2 = "";
            }

            if (CheckIntString(strOCRString3) == false) {
                strOCRString3 = "";
            }

            // shortLengthTemp counts every character that is fixed before fill: the start text
            // plus the three slots.
            int intTemp = strOCRString2.Length + strOCRString3.Length + strOCRString1.Length;
            short shortLengthTemp = Convert.ToInt16(strOCRStart.Length + intTemp);

            short shortLength = 0;

            // shortLength counts the characters reserved at the end: one for the length digit and
            // one for the check digit, so 0, 1 or 2.
            if (boolOCRCheckLength == boolTrue) {
                shortLength = 1;
            } else {
                shortLength = 0;
            }

            if (boolOCRCheckModulus == boolTrue) {
                shortLength = Convert.ToInt16(shortLength + 1);
            }

            // Fill makes up the gap to LengthMin. With min 10, start "9", slots "123" and "45" and
            // only the modulus check on, the fill is 10 - (1 + 6) = 3. A zero or negative gap
            // means no fill.
            short shortFill = Convert.ToInt16(shortOCRLengthMin - (shortLength + shortLengthTemp));

            short i2;

            if (shortFill > 0) {
                if (boolOCRFillRandom == false) {
                    // Fixed fill takes the first shortFill characters of the profile's Fill and
                    // pads with zeros when Fill is too short. With Fill "12" and shortFill 3, the
                    // result is "120".
                    if (shortFill <= strOCRFill.Length) {
                        strOCRFill = strOCRFill.Substring(0, shortFill);
                    } else {
                        short shortFillMissing = Convert.ToInt16(shortFill - strOCRFill.Length);

                        for (i2 = 0; i2 < shortFillMissing; i2++) {
                            strOCRFill = strOCRFill + "0";
                        }
                    }
                } else {
                    // Random fill builds shortFill characters, each the decimal text of one
                    // randNum.Next(0, 9) value.
                    strOCRFill = "";

                    for (i2 = 0; i2 < (shortFill); i2++) {
                        int intRandom = randNum.Next(0, 9);
                        strOCRFill = strOCRFill + intRandom.ToString();
                    }
                }
            } else {
                // Fill is cleared when nothing is missing, so a long Fill never lengthens a
                // reference that already reaches LengthMin.
                strOCRFill = "";
            }

            // Builds the body without the check digit. It already includes the length digit when
            // CheckLength is on, and it is already cut to LengthMax minus the reserved characters.
            strOCR = GetOCRwoModCheck(strOCRStart, strOCRString1, strOCRString2, strOCRString3, shortOCRLengthMax, strOCRFill, shortOCRFillPosition, boolOCRCheckLength, boolOCRCheckModulus);

            if (boolOCRCheckModulus == boolTrue) {
                // Modulus 0 appends whatever GetLuhn returns for the body, and Modulus 1 uses
                // GetMod11. Any other value appends no check digit, even though one character was
                // reserved for it.
                if (shortOCRModulus == 0) {
                    strOCR = strOCR + GetLuhn(strOCR);
                } else if (shortOCRModulus == 1) {
                    string strCheck = GetMod11(strOCR);

                    // An "X" from GetMod11 is not appended as it stands. One digit is changed
                    // instead, and the check value is computed again. The last fill digit is
                    // changed when there is fill; otherwise the character three from the end of
                    // the body is changed.
                    if (strCheck == "X") {
                        if (strOCRFill.Length > 0) {
                            // The last fill digit goes up by one, and 9 wraps to 0, so fill "007"
                            // becomes "008". The body is then rebuilt so the changed fill lands at
                            // FillPosition and passes through the same truncation and length
                            // digit.
                            short shortTemp1 = Convert.ToInt16((Convert.ToInt16(strOCRFill.Substring(strOCRFill.Length - 1, 1)) + 1));

                            shortTemp1 = (short)(shortTemp1 <= 9 ? shortTemp1 : 0);

                            strOCRFill = strOCRFill.Substring(0, (strOCRFill.Length - 1)) + shortTemp1;

                            strOCR = GetOCRwoModCheck(strOCRStart, strOCRString1, strOCRString2, strOCRString3, shortOCRLengthMax, strOCRFill, shortOCRFillPosition, boolOCRCheckLength, true);
                        } else {
                            // Without fill, the character three places from the end is raised by
                            // one, with 9 wrapping to 0, and the last two characters are kept. For
                            // example, "12345678" becomes "12345778".
                            short shortTemp2 = Convert.ToInt16((Convert.ToInt16(strOCR.Substring((strOCR.Length - 3), 1)) + 1));

                            shortTemp2 = (short)(shortTemp2 <= 9 ? shortTemp2 : 0);

                            strOCR = strOCR.Substring(0, (strOCR.Length - 3)) + shortTemp2 + strOCR.Substring((strOCR.Length - 2), 2);
                        }

                        // The check value is computed once more and appended whatever it is; there
                        // is no second retry.
                        strCheck = GetMod11(strOCR);
                    }

                    strOCR = strOCR + strCheck;
                }
            }

            return strOCR;
        }

        /// <summary>
        /// Joins the start text, the three slots and the fill in the order chosen by FillPosition.
        /// It cuts the result so the reserved trailing characters still fit within the maximum,
        /// then appends the length digit if asked. It does not add the check digit; XCreateOCR does
        /// that.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus) {
            bool boolTrue = true;

            string strOCR = "";

            // FillPosition 0 puts fill after all parts, 1 after the start text, 2 after slot 1 and
            // 3 after slot 2. Any other value leaves strOCR as "", and only the length digit can
            // follow.
            if (intFillPosition == 0) {
                strOCR = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            } else if (intFillPosition == 1) {
                strOCR = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            } else if (intFillPosition == 2) {
                strOCR = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            } else if (intFillPosition == 3) {
                strOCR = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // One character is reserved for each enabled trailer. With max 12 and both flags set,
            // the body may hold at most 10 characters.
            if (boolCheckLength == boolTrue) {
                intLengthMax = (short)(intLengthMax - 1);
            }

            if (boolCheckModulus == boolTrue) {
                intLengthMax = (short)(intLengthMax - 1);
            }

            // Truncation keeps the leftmost characters, so trailing fill or the later slots are
            // lost first when the parts run too long.
            if (strOCR.Length > intLengthMax) {
                strOCR = strOCR.Substring(0, intLengthMax);
            }

            // The length digit is the last digit of the final total length, counting itself and
            // the check digit still to come. A 10-character body with both flags gives 12, so "2"
            // is appended; a 7-character body with only this flag gives 8.
            if (boolCheckLength == boolTrue) {
                short shortLengthTemp = Convert.ToInt16(strOCR.Length + 1);

                if (boolCheckModulus == boolTrue) {
                    shortLengthTemp = Convert.ToInt16(shortLengthTemp + 1);
                }

                if (shortLengthTemp < 10) {
                    strOCR = strOCR + shortLengthTemp;
                } else if (shortLengthTemp < 100) {
                    strOCR = strOCR + shortLengthTemp.ToString().Substring(1, 1);
                } else if (shortLengthTemp < 1000) {
                    strOCR = strOCR + shortLengthTemp.ToString().Substring(2, 1);
                } else if (shortLengthTemp < 10000) {
                    strOCR = strOCR + shortLengthTemp.ToString().Substring(3, 1);
                } else if (shortLengthTemp < 100000) {
                    strOCR = strOCR + shortLengthTemp.ToString().Substring(4, 1);
                }
            }

            return strOCR;
        }

        /// <summary>
        /// Inserts one row into the Log table with the title, the text, the current time and the
        /// logged-in user's name. Returns the new row's identity as text, or "" on a SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text) {
            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);

            string strTransaction;

            string strIdentityNo = "";

            try {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;

                string strSql = "";

                // The timestamp is written into the SQL text through ConvertToSqlDateTime, while
                // the user values go in as parameters. The trailing select @@identity returns the
                // identity generated in this session.
                strSql = @"INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) " + "VALUES(" +
                                                                    "@Title, " +
                                                                    "@Text, '" +
                                                                    ConvertToSqlDateTime(dateTime) + "', " +
                                                                    "@UserCreated); " +
                                                                    "select @@identity as IdentityNo5";

                string strTitle = title ?? "";
                string strText = text ?? "";

                // Null title or text is stored as "". The title is cut to 50 characters and the
                // text to 99999.
                if (strTitle.Length > 50) {
                    strTitle = strTitle.Substring(0, 50);
                }

                if (strText.Length > 99999) {
                    strText = strText.Substring(0, 99999);
                }

                cmd.CommandText = string.Format(strSql, Name);
                cmd.Parameters.AddWithValue("@Title", strTitle);
                cmd.Parameters.AddWithValue("@Text", strText);
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                conn.Open();

                SqlDataReader myReader;
                myReader = cmd.ExecuteReader();

                string strOutput = "";

                if (myReader.HasRows) {
                    myReader.Read();
                    strIdentityNo = myReader["IdentityNo5"].ToString();
                }
            } catch (SqlException myException) {
                SqlExceptionError(myException);
                strTransaction = "";
                return strTransaction;
            } finally {
                conn.Close();
            }

            // The value is "" if the insert returned no row.
            return strIdentityNo;
        }

        /// <summary>
        /// Returns the IDs of active customer groups that also match sqlString. The array always
        /// has at least ten slots and grows by ten at a time. Unused trailing slots are "", which
        /// is the end marker that AddCustomerGroup relies on.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString) {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            // Slots start as "", so any entry past the last row reads as the empty end marker
            // rather than null.
            string[] strTemp = new string[10];

            for (short i = 0; i < strTemp.Length; i++) {
                strTemp[i] = "";
            }

            string[] strReturn;

            try {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string strSql = "";

                // sqlString is appended right after the Active filter with no separator, so it
                // must begin with its own space and connective, such as " AND ...", or be "".
                strSql = @"SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                cmd.CommandText = string.Format(strSql, Name);

                conn.Open();

                SqlDataReader myReader;
                myReader = cmd.ExecuteReader();

                int intRow = 0;

                if (myReader.HasRows) {
                    while (myReader.Read()) {
                        // When all slots are used, the array grows by ten through
                        // IncreaseStringArray before the next ID is stored, so the eleventh row
                        // lands in a newly added slot.
                        if (intRow >= strTemp.Length) {
                            strTemp = IncreaseStringArray(strTemp, 10);
                        }

                        strTemp[intRow] = myReader["CustomerGroupID"].ToString();
                        intRow++;
                    }
                }
            } catch (SqlException myException) {
                // On a SqlException the IDs read so far are still returned, so a caller cannot
                // tell a failed query from a short result.
                SqlExceptionError(myException);
                strReturn = strTemp;
                return strReturn;
            } finally {
                conn.Close();
            }

            return strTemp;
        }

        /// <summary>
        /// Looks up a customer group's ID by its exact name. Returns "-1" when no group has that
        /// name and "" when the query raises a SqlException. If names repeat, the first row read
        /// wins.
        /// </summary>
        private string GetCustomerGroupID(string name) {
            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);

            string strCompanyID = "";

            string strReturn;

            try {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string strSql = "";

                strSql = @"SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

                cmd.CommandText = string.Format(strSql, Name);
                cmd.Parameters.AddWithValue("@Name", name ?? "");

                conn.Open();

                SqlDataReader myReader;
                myReader = cmd.ExecuteReader();

                if (myReader.HasRows) {
                    myReader.Read();
                    strCompanyID = myReader["CustomerGroupID"].ToString();
                } else {
                    strCompanyID = "-1";
                }
            } catch (SqlException myException) {
                SqlExceptionError(myException);
                strReturn = "";
                return strReturn;
            } finally {
                conn.Close();
            }

            return strCompanyID;
        }

        /// <summary>
        /// Makes sure customerID has an active CustomerGroupPost row for each group ID given. An
        /// existing row is set back to active; otherwise a new active row is inserted. An audit
        /// entry is written after each group.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID) {
            if (customerGroupID != null) {
                SqlConnection conn = new SqlConnection();
                conn = ConnectToDatabase(databaseConnection2);

                int i = 0;

                // The loop stops at the end of the array, when customerID is "", or at the first
                // "" group ID, the end marker that GetCustomerGroup leaves. The customerID check
                // sits in the loop condition, so with an empty customer no group is processed.
                while ((i < customerGroupID.Length) && (customerGroupID.Length != 0) && (customerID != "") && (customerGroupID[i] != "")) {
                    string strCustomerGroupPostID = "";

                    try {
                        SqlCommand cmd = new SqlCommand();

                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;

                        string strSql = "";

                        // Finds any existing link row for this group and customer, whether active
                        // or not, so the code can reuse it instead of adding a duplicate. Only the
                        // first such row is reused.
                        strSql = @"SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";

                        cmd.CommandText = string.Format(strSql, Name);
                        cmd.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        conn.Open();

                        SqlDataReader myReader;
                        myReader = cmd.ExecuteReader();

                        if (myReader.HasRows) {
                            myReader.Read();
                            strCustomerGroupPostID = myReader["CustomerGroupPostID"].ToString();
                        }
                    } catch (SqlException myException) {
                        // A failed lookup ends the whole method, so no later group is processed
                        // and no log entry is written for this one.
                        SqlExceptionError(myException);
                        return;
                    } finally {
                        conn.Close();
                    }

                    // An empty ID means no link row exists yet, so one is inserted. A repeated
                    // group ID in the array finds the row inserted on its first pass and takes the
                    // update branch.
                    if (strCustomerGroupPostID == "") {
                        try {
                            SqlCommand cmd = new SqlCommand();

                            cmd.Connection = conn;
                            cmd.CommandType = CommandType.Text;

                            string strSql = "";

                            strSql = @"INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) " + "VALUES('" +
                                                                                Boolean.TrueString + "', " +
                                                                                "@CustomerGroupID, " +
                                                                                "@CustomerID); " +
                                                                                "select @@identity as IdentityNo6";

                            cmd.CommandText = string.Format(strSql, Name);
                            cmd.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                            conn.Open();

                            SqlDataReader myReader;
                            myReader = cmd.ExecuteReader();

                            string strOutput = "";

                            if (myReader.HasRows) {
                                myReader.Read();
                                strOutput = myReader["IdentityNo6"].ToString();
                            }
                        } catch (SqlException myException) {
                            SqlExceptionError(myException);
                            // A failed insert leaves the loop, so the remaining groups are skipped
                            // and this group gets no log entry.
                            break;
                        } finally {
                            conn.Close();
                        }
                    } else {
                        try {
                            SqlCommand cmd = new SqlCommand();

                            cmd.Connection = conn;
                            cmd.CommandType = CommandType.Text;

                            string strSql = "";

                            // Reactivates the existing link row, whatever its current Active
                            // value.
                            strSql = @"UPDATE CustomerGroupPost SET " + "Active = 'True' " + "WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            cmd.CommandText = string.Format(strSql, Name);
                            cmd.Parameters.AddWithValue("@CustomerGroupPostID", strCustomerGroupPostID);

                            conn.Open();

                            int intAffectedRows = cmd.ExecuteNonQuery();
                        } catch (SqlException myException) {
                            SqlExceptionError(myException);
                            break;
                        } finally {
                            conn.Close();
                        }
                    }

                    // Recorded as an update of the Customer row, one entry per group processed,
                    // subject to the user's LogUpdate flag.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                    i++;
                }
            }
        }

        /// <summary>
        /// Writes one SqlTransactionLog row naming the table, the row ID, the action code, the time
        /// and the user, and returns the new identity as text. Returns "" when the user's log flag
        /// for that action is off or the insert raises a SqlException.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id) {
            // An empty ID is stored as "-1". A null ID is not changed here and reaches the
            // parameter as "".
            if (id == "") {
                id = "-1";
            }

            // The enum value is converted to its underlying number, and that number is both
            // checked against the user's flags and stored as the action code.
            int intTemp = Convert.ToInt16(sqlTransactionType);

            // Codes 1 to 10 each depend on one flag of loggedInUser, from LogSelect through
            // LogPrint. When that flag is false, nothing is written and "" is returned.
            if (intTemp == 1) {
                if (loggedInUser.LogSelect == false) {
                    return "";
                }
            } else if (intTemp == 2) {
                if (loggedInUser.LogMultiSelect == false) {
                    return "";
                }
            } else if (intTemp == 3) {
                if (loggedInUser.LogUpdate == false) {
                    return "";
                }
            } else if (intTemp == 4) {
                if (loggedInUser.LogMultiUpdate == false) {
                    return "";
                }
            } else if (intTemp == 5) {
                if (loggedInUser.LogInsert == false) {
                    return "";
                }
            } else if (intTemp == 6) {
                if (loggedInUser.LogMultiInsert == false) {
                    return "";
                }
            } else if (intTemp == 7) {
                if (loggedInUser.LogDelete == false) {
                    return "";
                }
            } else if (intTemp == 8) {
                if (loggedInUser.LogMultiDelete == false) {
                    return "";
                }
            } else if (intTemp == 9) {
                if (loggedInUser.LogExport == false) {
                    return "";
                }
            } else if (intTemp == 10) {
                if (loggedInUser.LogPrint == false) {
                    return "";
                }
            }

            // Any code outside 1 to 10 has no flag to check, so it is always written.
            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);

            string strTransaction;

            string strIdentityNo = "";

            try {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string strSql = "";

                // The action code and the timestamp go into the SQL text as quoted literals, and
                // the table, ID and user name go in as parameters.
                strSql = @"INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) " + "VALUES(" +
                                                                                                                    "@TableName, " +
                                                                                                                    "@TableID, '" +
                                                                                                                    intTemp + "', '" +
                                                                                                                    ConvertToSqlDateTime(DateTime.Now) + "', " +
                                                                                                                    "@UserName" +
                                                                                                                    "); select @@identity as IdentityNo7";

                cmd.CommandText = string.Format(strSql, Name);
                cmd.Parameters.AddWithValue("@TableName", table ?? "");
                cmd.Parameters.AddWithValue("@TableID", id ?? "");
                cmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                conn.Open();

                SqlDataReader myReader;
                myReader = cmd.ExecuteReader();

                string strOutput = "";

                if (myReader.HasRows) {
                    myReader.Read();
                    strIdentityNo = myReader["IdentityNo7"].ToString();
                }
            } catch (SqlException myException) {
                // A failed insert returns "", the same value as a skipped entry, so callers cannot
                // tell the two apart.
                SqlExceptionError(myException);
                strTransaction = "";
                return strTransaction;
            } finally {
                conn.Close();
            }

            return strIdentityNo;
        }
    }
}
