/*
 * Builds OCR payment reference strings for invoices, and writes audit log rows and customer-group
 * memberships to the database reached through ConnectToDatabase(databaseConnection2). XCreateOCR
 * reads the customer's numbers and the active OCR profile for the customer's company and currency.
 * It normalises and orders those numbers, pads them to the minimum length, and calls
 * GetOCRwoModCheck to lay out, truncate and length-stamp the string before it appends a check
 * digit. Each method opens and closes its own connection around each command, and a SqlException
 * goes to SqlExceptionError, after which the method returns an empty string or stops its loop.
 * AddCustomerGroup calls InsertLogEntry once per group it links, and it treats the first blank
 * entry as the end of the list, which is how the blank-filled arrays from GetCustomerGroup are
 * laid out.
 */
namespace Ekonomi {
    using System;
    using System.Web;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.Management;
    using System.Management.Instrumentation;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO.Compression;
    using Microsoft.Win32;
    using BarcodeLib;

    public partial class Verification : System.Windows.Forms.Form {

        /// <summary>
        /// Produces the OCR reference for one bill in three stages: two lookups (customer numbers,
        /// then profile settings), string assembly, then an optional check digit. An empty string
        /// means a lookup failed with a SqlException; a customer or profile that is merely missing
        /// still yields a reference built from defaults and blank parts.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID) {
            bool boolTrue = true;

            string strStart, strFill, strOCRBasic, strOnDatabase, retval;
            short intOCRLengthTemp;

            string customerNumber = "", customerOrgNumber = "";
            // The same connection object serves both queries: it is opened for the customer
            // lookup, closed in finally, then opened again for the profile lookup.
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            try {
                SqlCommand SqlCommand2 = new SqlCommand();
                SqlCommand2.Connection = SqlConnection1;
                SqlCommand2.CommandType = CommandType.Text;
                string strSQLString = "";
                strSQLString = "SELECT  CustomerNumber, OrganisationNumber " +
                               "FROM Customer " +
                               "WHERE CustomerID = @CustomerID";
                // The SQL has no {0} placeholder, so Format returns it unchanged; any literal
                // brace added to this SQL would be parsed by Format and could throw.
                SqlCommand2.CommandText = string.Format(strSQLString, this.Name);
                SqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                SqlConnection1.Open();
                SqlDataReader readerG = SqlCommand2.ExecuteReader();
                // With no matching customer both numbers stay empty, so any profile slot that uses
                // them adds nothing to the reference.
                if (readerG.HasRows) {
                    readerG.Read();
                    customerNumber = readerG["CustomerNumber"].ToString();
                    customerOrgNumber = readerG["OrganisationNumber"].ToString();
                }
            } catch (SqlException ex) {
                // Returning here skips the profile lookup entirely, so the caller gets an empty
                // reference rather than one built from defaults.
                SqlExceptionError(ex);
                return "";
            } finally {
                SqlConnection1.Close();
            }

            //Declare variables
            bool boolCustomerNumber = false;
            // These defaults apply when no active profile matches: only the bill number is used,
            // in slot 1, with no digit normalisation, a zero fill at the end, length 5 to 12 and
            // no check digits. Example: bill "42" gives fill length 5 - 2 = 3 and the reference
            // "42000".
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short shortCustomerNumberOrder = 0;
            short shortBillNumberOrder = 1;
            short shortOrganisationNumberOrder = 0;

            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;
            Int16 intCustomerNumberDigits = 5;
            Int16 intBillNumberDigits = 5;
            Int16 intOrganisationNumberDigits = 5;
            Int16 intLengthMin = 5;
            Int16 intLengthMax = 12;
            string strStartFill = "";
            strFill = "000000000000000";
            Int16 intFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            Int16 intOCRProfileModulusType = 0;

            //Check OCRProfiles

            try {
                SqlCommand SqlCommand1 = new SqlCommand();
                SqlCommand1.Connection = SqlConnection1;
                SqlCommand1.CommandType = CommandType.Text;
                string strSQLString = "";
                // A profile qualifies only if the profile, its company link and its currency link
                // are all active, the currency matches, and the company is the customer's company.
                // If several rows qualify, only the first one read is used.
                strSQLString = "SELECT OCRProfile.CustomerNumber," +
                               "       OCRProfile.BillNumber," +
                               "       OCRProfile.OrganisationNumber," +
                               "       OCRProfile.CustomerNumberOrder," +
                               "       OCRProfile.BillNumberOrder," +
                               "       OCRProfile.OrganisationNumberOrder," +
                               "       OCRProfile.CustomerNumberLength," +
                               "       OCRProfile.BillNumberLength," +
                               "       OCRProfile.OrganisationNumberLength," +
                               "       OCRProfile.CustomerNumberLengthInt," +
                               "       OCRProfile.BillNumberLengthInt," +
                               "       OCRProfile.OrganisationNumberLengthInt," +
                               "       OCRProfile.LengthMin," +
                               "       OCRProfile.LengthMax," +
                               "       OCRProfile.StartFill," +
                               "       OCRProfile.Fill," +
                               "       OCRProfile.FillPosition," +
                               "       OCRProfile.FillRandom," +
                               "       OCRProfile.CheckLength," +
                               "       OCRProfile.CheckModulus," +
                               "       OCRProfile.Modulus " +
                               "FROM   OCRProfile," +
                               "       OCRProfileCompany," +
                               "       OCRProfileCurrency," +
                               "       Customer " +
                               "WHERE  OCRProfile.Active = 'True' " +
                               "AND    OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID " +
                               "AND    OCRProfileCompany.Active = 'True' " +
                               "AND    OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " +
                               "AND    OCRProfileCurrency.Active = 'True' " +
                               "AND    OCRProfileCurrency.Currency = @Currency " +
                               "AND    Customer.CustomerID = @CustomerID " +
                               "AND    Customer.CompanyID = OCRProfileCompany.CompanyID";
                SqlCommand1.CommandText = string.Format(strSQLString, this.Name);
                SqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                SqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                SqlConnection1.Open();
                SqlDataReader readerF = SqlCommand1.ExecuteReader();
                if (readerF.HasRows) {
                    readerF.Read();
                    // Every column is read through ToString and then converted, so bit columns
                    // arrive as "True"/"False" text and number columns as digit text.
                    boolCustomerNumber = Convert.ToBoolean(readerF["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(readerF["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(readerF["OrganisationNumber"].ToString());
                    shortCustomerNumberOrder = Convert.ToInt16(readerF["CustomerNumberOrder"].ToString());
                    shortBillNumberOrder = Convert.ToInt16(readerF["BillNumberOrder"].ToString());
                    shortOrganisationNumberOrder = Convert.ToInt16(readerF["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(readerF["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(readerF["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(readerF["OrganisationNumberLength"].ToString());
                    intCustomerNumberDigits = Convert.ToInt16(readerF["CustomerNumberLengthInt"].ToString());
                    intBillNumberDigits = Convert.ToInt16(readerF["BillNumberLengthInt"].ToString());
                    intOrganisationNumberDigits = Convert.ToInt16(readerF["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(readerF["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(readerF["LengthMax"].ToString());
                    strStartFill = readerF["StartFill"].ToString();
                    strFill = readerF["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(readerF["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(readerF["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(readerF["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(readerF["CheckModulus"].ToString());
                    intOCRProfileModulusType = Convert.ToInt16(readerF["Modulus"].ToString());
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                SqlConnection1.Close();
            }


            //Fix strings
            strStart = "";
            strOCRBasic = "";
            // With length control on, a part is forced to exactly the profile's digit count: a
            // longer value keeps its rightmost digits and a shorter one is left-padded with zeros.
            // Example with 5 digits: "1234567" becomes "34567" and "123" becomes "00123".
            if (boolCustomerNumberLength == boolTrue) {
                if (customerNumber.Length > intCustomerNumberDigits) {
                    customerNumber = customerNumber.Substring(customerNumber.Length - intCustomerNumberDigits, intCustomerNumberDigits);
                } else if (customerNumber.Length < intCustomerNumberDigits) {
                    string strTemp = "";
                    short intCounter = 0;
                    if (0 < intCustomerNumberDigits - customerNumber.Length) {
                        do {
                            strTemp += "0";
                            intCounter += 1;
                        } while (intCounter < intCustomerNumberDigits - customerNumber.Length);
                    }
                    customerNumber = strTemp + customerNumber;

                }
            }
            // The bill number uses the same keep-rightmost / left-pad rule with its own digit
            // count; billNumber must not be null when this rule is on.
            if (boolBillNumberLength == boolTrue) {
                if (billNumber.Length > intBillNumberDigits) {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberDigits, intBillNumberDigits);
                } else if (billNumber.Length < intBillNumberDigits) {
                    string strTemp = "";
                    short intCounter = 0;
                    if (0 < intBillNumberDigits - billNumber.Length) {
                        do {
                            strTemp += "0";
                            intCounter += 1;
                        } while (intCounter < intBillNumberDigits - billNumber.Length);
                    }
                    billNumber = strTemp + billNumber;
                }
            }
            // The organisation number gets the same treatment; an organisation number that is
            // empty here becomes all zeros of the configured width.
            if (boolOrganisationNumberLength == boolTrue) {
                if (customerOrgNumber.Length > intOrganisationNumberDigits) {
                    customerOrgNumber = customerOrgNumber.Substring(customerOrgNumber.Length - intOrganisationNumberDigits, intOrganisationNumberDigits);
                } else if (customerOrgNumber.Length < intOrganisationNumberDigits) {
                    string strTemp = "";
                    short intCounter = 0;
                    if (0 < intOrganisationNumberDigits - customerOrgNumber.Length) {
                        do {
                            strTemp += "0";
                            intCounter += 1;
                        } while (intCounter < intOrganisationNumberDigits - customerOrgNumber.Length);
                    }
                    customerOrgNumber = strTemp + customerOrgNumber;
                }
            }
            //Make string
            strOnDatabase = "";
            //Check 1st group
            if (boolCustomerNumber == boolTrue && shortCustomerNumberOrder == 1) {
                strOnDatabase = customerNumber;
            } else if (boolBillNumber == boolTrue && shortBillNumberOrder == 1) {
                strOnDatabase = billNumber;
            } else if (boolOrganisationNumber == boolTrue && shortOrganisationNumberOrder == 1) {
                strOnDatabase = customerOrgNumber;
            }
            //Check 2nd group
            if (boolCustomerNumber == boolTrue && shortCustomerNumberOrder == 2) {
                strStart = customerNumber;
            } else if (boolBillNumber == boolTrue && shortBillNumberOrder == 2) {
                strStart = billNumber;
            } else if (boolOrganisationNumber == boolTrue && shortOrganisationNumberOrder == 2) {
                strStart = customerOrgNumber;
            }
            //Check 3rd group
            if (boolCustomerNumber == boolTrue && shortCustomerNumberOrder == 3) {
                strOCRBasic = customerNumber;
            } else if (boolBillNumber == boolTrue && shortBillNumberOrder == 3) {
                strOCRBasic = billNumber;
            } else if (boolOrganisationNumber == boolTrue && shortOrganisationNumberOrder == 3) {
                strOCRBasic = customerOrgNumber;
            }
            //Check length
            strOnDatabase = GetIntFromString(strOnDatabase);
            strStart = GetIntFromString(strStart);
            strOCRBasic = GetIntFromString(strOCRBasic);
            if (!CheckIntString(strOnDatabase)) {
                strOnDatabase = "";
            }
            if (!CheckIntString(strStart)) {
                strStart = "";
            }
            if (!CheckIntString(strOCRBasic)) {
                strOCRBasic = "";
            }
            // The current length counts the three parts and the start fill; it is the base for
            // deciding how much fill is needed to reach the minimum.
            Int32 intTempLength = strStart.Length + strOCRBasic.Length + strOnDatabase.Length;
            Int16 intLengthStart = Convert.ToInt16(strStartFill.Length + intTempLength);
            short intExtraDigits = 0;
            // One position is reserved for the length digit and one for the check digit, if those
            // are enabled, so the fill is computed without them.
            intExtraDigits = boolCheckLength == boolTrue ? (short)1 : intExtraDigits;
            intExtraDigits = boolCheckModulus == boolTrue ? (short)(intExtraDigits + 1) : intExtraDigits;
            // Example: minimum 10, parts totalling 5 digits, no start fill, both checks on: 10 -
            // (2 + 5) = 3 fill digits. A zero or negative result means the reference is already
            // long enough.
            Int16 intFillLength = Convert.ToInt16(intLengthMin - (intExtraDigits + intLengthStart));
            //Calculate any possibly fill
            if (intFillLength > 0) {
                if (boolFillRandom == false) {
                    // A fixed fill is cut or zero-extended to exactly the needed length. Example:
                    // Fill "12" with 5 needed gives "12000"; with the default fill and 3 needed it
                    // gives "000".
                    if (intFillLength > strFill.Length) {
                        short intCounter = 0;
                        int intMissing = intFillLength - strFill.Length;
                        if (0 < intMissing) {
                            do {
                                strFill += "0";
                                intCounter += 1;
                            } while (intCounter < intMissing);
                        }
                    } else {
                        strFill = strFill.Substring(0, intFillLength);
                    }
                } else {
                    // A random fill draws one digit from randNum per position, so every call with
                    // this setting can yield a different reference for the same bill.
                    strFill = "";
                    short intCounter = 0;
                    if (0 < intFillLength) {
                        do {
                            int intTempCounter = randNum.Next(0, 9);
                            strFill += intTempCounter.ToString();
                            intCounter += 1;
                        } while (intCounter < intFillLength);
                    }
                }
            } else {
                //Ingen extra fill behövs, betalningsmeddelandet är tillräckligt långt redan
                strFill = "";
            }
            //Get OCRString
            retval = GetOCRwoModCheck(strStartFill, strOnDatabase, strStart, strOCRBasic, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
            // Modulus type 0 appends the GetLuhn result and type 1 appends the GetMod11 result,
            // after the length digit if there is one.
            if (boolCheckModulus == boolTrue) {
                if (intOCRProfileModulusType == 0) {
                    retval = retval + GetLuhn(retval);
                } else if (intOCRProfileModulusType == 1) {
                    string intM11 = GetMod11(retval);
                    // A Mod-11 result of "X" is not appended as-is. Instead, one digit of the
                    // reference is raised by one (9 wraps to 0) and the check is computed again on
                    // the changed string.
                    if (intM11 == "X") {
                        //MOD-11 = 10
                        if (strFill.Length > 0) {
                            // With a fill present, its last digit is bumped and the whole
                            // reference is rebuilt, so the layout, truncation and length digit are
                            // redone. Example: fill "0079" becomes "0070".
                            intOCRLengthTemp = Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1));
                            intOCRLengthTemp = Convert.ToInt16(intOCRLengthTemp + 1);
                            intOCRLengthTemp = Convert.ToInt16(intOCRLengthTemp > 9 ? 0 : intOCRLengthTemp);
                            strFill = strFill.Substring(0, strFill.Length - 1) + intOCRLengthTemp.ToString();
                            retval = GetOCRwoModCheck(strStartFill, strOnDatabase, strStart, strOCRBasic, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        } else {
                            //Man kan inte öka med 1 pga det slutar på X.
                            intOCRLengthTemp = Convert.ToInt16(retval.Substring(retval.Length - 3, 1));
                            // Without a fill, the third character from the end is bumped in place
                            // and the last two characters are kept. Example: "1234567" becomes
                            // "1234667".
                            intOCRLengthTemp = Convert.ToInt16(intOCRLengthTemp + 1);
                            intOCRLengthTemp = Convert.ToInt16(intOCRLengthTemp > 9 ? 0 : intOCRLengthTemp);
                            retval = retval.Substring(0, retval.Length - 3) + intOCRLengthTemp.ToString() + retval.Substring(retval.Length - 2, 2);
                        }
                        // The check is recomputed on the changed reference, and that result is
                        // what gets appended.
                        intM11 = GetMod11(retval);
                    }
                    // The check digit always goes last, so the length digit written by
                    // GetOCRwoModCheck already counted it.
                    retval = retval + intM11;
                }
            }
            return retval;

        }
        /// <summary>
        /// Joins the prefix, the three parts and the fill in the layout that intFillPosition
        /// selects, cuts the result to the room left by the maximum length, and then optionally
        /// appends a length digit. No check digit is added here; the strStart parameter receives
        /// XCreateOCR's strStartFill, not its strStart.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus) {
            bool boolTrue = true;
            string strOnDatabase = "";
            // Fill position 0 puts the fill after all parts, 1 before them, 2 after the first part
            // and 3 after the second part; the prefix always comes first.
            if (intFillPosition == 0) {
                strOnDatabase = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            } else if (intFillPosition == 1) {
                strOnDatabase = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            } else if (intFillPosition == 2) {
                strOnDatabase = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            } else if (intFillPosition == 3) {
                strOnDatabase = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // The maximum is lowered by one for each trailing digit still to come, so the finished
            // reference never exceeds the profile's LengthMax.
            if (boolCheckLength == boolTrue) {
                intLengthMax -= 1;
            }
            if (boolCheckModulus == boolTrue) {
                intLengthMax -= 1;
            }
            // Truncation keeps the leftmost characters, so trailing parts or fill are lost first.
            // Example: max 12 with both checks on leaves 10, and a 14-character body loses its
            // last 4.
            if (strOnDatabase.Length > intLengthMax) {
                strOnDatabase = strOnDatabase.Substring(0, intLengthMax);
            }

            if (boolCheckLength == boolTrue) {
                //Add checklength
                Int16 intOCRLength = Convert.ToInt16(strOnDatabase.Length + 1);
                if (boolCheckModulus == boolTrue) {
                    intOCRLength += 1;
                }

                // Only the last digit of the total length is written. Example: a total of 23
                // appends "3" and a total of 10 appends "0".
                if (intOCRLength < 10) {
                    strOnDatabase = strOnDatabase + intOCRLength.ToString();
                } else if (intOCRLength < 100) {
                    strOnDatabase = strOnDatabase + intOCRLength.ToString().Substring(1, 1);
                } else if (intOCRLength < 1000) {
                    strOnDatabase = strOnDatabase + intOCRLength.ToString().Substring(2, 1);
                } else if (intOCRLength < 10000) {
                    strOnDatabase = strOnDatabase + intOCRLength.ToString().Substring(3, 1);
                } else if (intOCRLength < 100000) {
                    strOnDatabase = strOnDatabase + intOCRLength.ToString().Substring(4, 1);
                }
            }

            return strOnDatabase;
        }


        /// <summary>
        /// Sparar en post i loggen och returnerar dess nya ID, tom sträng vid fel.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private string LogSaveNew(string title, string text) {
            // Each call opens its own connection, and the new row's identity is read back from the
            // same batch as the insert.
            SqlConnection SqlConnection3 = ConnectToDatabase(databaseConnection2);
            string retval = "";

            try {
                SqlCommand SqlCommand24 = new SqlCommand();
                SqlCommand24.Connection = SqlConnection3;
                SqlCommand24.CommandType = CommandType.Text;
                DateTime tempTime = DateTime.Now;
                string strSQLString = "";
                // Title, text and user name are sent as parameters; the creation time is formatted
                // by ConvertToSqlDateTime and placed in the SQL text as a quoted literal.
                strSQLString = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) " +
                               "VALUES(" +
                               "@Title, " +
                               "@Text, '" +
                               ConvertToSqlDateTime(tempTime) + "', " +
                               "@UserName); " +
                               //Hämta sista inser id som använts efter insert
                               "select @@identity as IdentityNo5";
                SqlCommand24.CommandText = string.Format(strSQLString, this.Name);
                // Title is cut to 50 characters and text to 99999, and null becomes "", so longer
                // input is stored shortened rather than rejected.
                SqlCommand24.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                SqlCommand24.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                SqlCommand24.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                SqlConnection3.Open();
                SqlDataReader readerE = SqlCommand24.ExecuteReader();
                if (readerE.HasRows) {
                    readerE.Read();
                    // @@identity comes back as a number that is turned into its text form.
                    retval = readerE["IdentityNo5"].ToString();
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                SqlConnection3.Close();
            }
            return retval;
        }

        /// <summary>
        /// Returns "" for null, the value unchanged when it fits, and otherwise its first maxLength
        /// characters. Example: ("abcdef", 3) gives "abc".
        /// </summary>
        private static string LimitLength(string value, int maxLength) {
            if (value == null) {
                return "";
            }
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Hämta alla customergroup som finns, används nog bara vid update av customer
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        private string[] GetCustomerGroup(string sqlString) {
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            // The result starts as ten empty strings; unused slots stay empty, and readers such as
            // AddCustomerGroup stop at the first empty entry.
            string[] retval = new string[10];

            //Fixa ut så att alla är blankstrings
            short intCounter = 0;
            if (0 < retval.Length) {
                do {
                    retval[intCounter] = "";
                    intCounter += 1;
                } while (intCounter < retval.Length);
            }

            try {
                //Hämta befintliga CustomerGroupPost
                SqlCommand SqlCommand2 = new SqlCommand();
                SqlCommand2.Connection = SqlConnection1;
                SqlCommand2.CommandType = CommandType.Text;
                string strSQLString = "";
                // sqlString is appended unchanged after the Active filter, so it must be a clause
                // that can follow it, such as an extra AND condition, or empty.
                strSQLString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                // Because caller text passes through string.Format, a brace inside sqlString is
                // parsed as a format item and can throw.
                SqlCommand2.CommandText = string.Format(strSQLString, this.Name);
                SqlConnection1.Open();
                SqlDataReader reader1 = SqlCommand2.ExecuteReader();

                int counter = 0;
                if (reader1.HasRows) {
                    while (reader1.Read()) {
                        //Kolla om arrayen behöver utökas
                        if (counter >= retval.Length) {
                            retval = IncreaseStringArray(retval, 10);
                        }
                        retval[counter] = reader1["CustomerGroupID"].ToString();
                        counter++;
                    }
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                // On a SQL error the IDs read so far are still returned, with no separate signal
                // that the list may be incomplete.
                return retval;
            } finally {
                SqlConnection1.Close();
            }
            return retval;
        }

        /// <summary>
        /// Returnerar CustomerGroupID från namnet, returnerar "-1" om namnet inte finns
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetCustomerGroupID(string name) {
            // Looks up by exact name and returns the first ID read if several groups share the
            // name.
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            string retval = "";

            try {
                SqlCommand SqlCommand1 = new SqlCommand();
                SqlCommand1.Connection = SqlConnection1;
                SqlCommand1.CommandType = CommandType.Text;
                string strSQLString = "";
                strSQLString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                SqlCommand1.CommandText = string.Format(strSQLString, this.Name);
                SqlCommand1.Parameters.AddWithValue("@Name", name ?? "");
                SqlConnection1.Open();
                SqlDataReader reader1 = SqlCommand1.ExecuteReader();
                // An empty string means the query failed, while "-1" means it ran and found
                // nothing, so callers can tell the two apart.
                if (reader1.HasRows) {
                    reader1.Read();
                    retval = reader1["CustomerGroupID"].ToString();
                } else {
                    retval = "-1";
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                SqlConnection1.Close();
            }
            return retval;
        }

        /// <summary>
        /// Makes sure the customer is an active member of each listed group: a missing link row is
        /// inserted as active and an existing one is set active again. A null array or an empty
        /// customerID does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID) {
            if (customerGroupID != null) {
                SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
                int counter = 0;
                // The loop ends at the array's end or at the first empty ID, so IDs after a blank
                // entry are ignored.
                while (counter < customerGroupID.Length && customerID != "" && customerGroupID[counter] != "") {
                    //Var är förmodligen inte inaktiverad
                    string postID = "";

                    try {
                        SqlCommand SqlCommand1 = new SqlCommand();
                        SqlCommand1.Connection = SqlConnection1;
                        SqlCommand1.CommandType = CommandType.Text;
                        string strSQLString = "";
                        strSQLString = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
                                       " CustomerGroupID = @CustomerGroupID" +
                                       " AND CustomerID = @CustomerID";
                        SqlCommand1.CommandText = string.Format(strSQLString, this.Name);
                        SqlCommand1.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[counter] ?? "");
                        SqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        SqlConnection1.Open();
                        SqlDataReader reader1 = SqlCommand1.ExecuteReader();
                        // Only the first matching link row is used; its ID decides between
                        // updating it and inserting a new one.
                        if (reader1.HasRows) {
                            reader1.Read();
                            postID = reader1["CustomerGroupPostID"].ToString();
                        }
                    } catch (SqlException ex) {
                        SqlExceptionError(ex);
                        // A SQL error stops the whole loop, so the remaining groups are neither
                        // linked nor logged.
                        break;
                    } finally {
                        SqlConnection1.Close();
                    }

                    // No existing link was found, so a new active link row is created.
                    if (postID == "") {
                        //Inget fanns, ny skapas
                        try {
                            SqlCommand SqlCommand3 = new SqlCommand();
                            SqlCommand3.Connection = SqlConnection1;
                            SqlCommand3.CommandType = CommandType.Text;
                            string strSQLString = "";
                            strSQLString = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) " +
                                           "VALUES('" +
                                           "True', " +
                                           "@CustomerGroupID, " +
                                           "@CustomerID); " +
                                           //Hämta sista inser id som använts efter insert
                                           "select @@identity as IdentityNo6";
                            SqlCommand3.CommandText = string.Format(strSQLString, this.Name);
                            SqlCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[counter] ?? "");
                            SqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            SqlConnection1.Open();
                            SqlDataReader readerE = SqlCommand3.ExecuteReader();
                            string strIdentityNo = "";
                            if (readerE.HasRows) {
                                readerE.Read();
                                strIdentityNo = readerE["IdentityNo6"].ToString();
                            }
                        } catch (SqlException ex) {
                            SqlExceptionError(ex);
                            break;
                        } finally {
                            SqlConnection1.Close();
                        }
                    } else {
                        //Fanns, uppdatera status Active
                        try {
                            SqlCommand SqlCommand24 = new SqlCommand();
                            SqlCommand24.Connection = SqlConnection1;
                            SqlCommand24.CommandType = CommandType.Text;
                            string strSQLString = "";
                            // An existing link is reactivated by its own ID whether or not it was
                            // inactive, so a repeated call leaves it active.
                            strSQLString = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            SqlCommand24.CommandText = string.Format(strSQLString, this.Name);
                            SqlCommand24.Parameters.AddWithValue("@CustomerGroupPostID", postID);
                            SqlConnection1.Open();
                            Int32 intTempRecordAffected1 = SqlCommand24.ExecuteNonQuery();
                        } catch (SqlException ex) {
                            SqlExceptionError(ex);
                            break;
                        } finally {
                            SqlConnection1.Close();
                        }
                    }
                    // One Update entry against the Customer table is logged per processed group,
                    // with the customer's ID, after either the insert or the update.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Spara en rad i sqllogen, om en viss SqlTransactionType ska loggas sparas endast dessa poster.
        /// Id är -1 för multi-operationer.
        /// </summary>
        /// <param name="sqlTransactionType"></param>
        /// <param name="table">Tabellen som operationen görs på</param>
        /// <param name="id">Vilket id i tabellen som operationen görs på</param>
        /// <returns></returns>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id) {
            //Kolla först om det ska sparas någonting
            //id = -1 betyder multi
            if (id == "") {
                // An empty id is stored as "-1", the marker the log uses for operations on many
                // rows.
                id = "-1";
            }

            // The enum's numeric value picks which flag on loggedInUser must be set; when the flag
            // is off, nothing is written and "" comes back. Values outside 1 to 10 are always
            // logged.
            switch (Convert.ToInt16(sqlTransactionType)) {
                case 1:
                    if (!loggedInUser.LogSelect) { return ""; }
                    break;
                case 2:
                    if (!loggedInUser.LogMultiSelect) { return ""; }
                    break;
                case 3:
                    if (!loggedInUser.LogUpdate) { return ""; }
                    break;
                case 4:
                    if (!loggedInUser.LogMultiUpdate) { return ""; }
                    break;
                case 5:
                    if (!loggedInUser.LogInsert) { return ""; }
                    break;
                case 6:
                    if (!loggedInUser.LogMultiInsert) { return ""; }
                    break;
                case 7:
                    if (!loggedInUser.LogDelete) { return ""; }
                    break;
                case 8:
                    if (!loggedInUser.LogMultiDelete) { return ""; }
                    break;
                case 9:
                    if (!loggedInUser.LogExport) { return ""; }
                    break;
                case 10:
                    if (!loggedInUser.LogPrint) { return ""; }
                    break;
            }
            // The connection is opened only after the flag check, so entries that are turned off
            // cost no database round trip.
            SqlConnection SqlConnection1 = ConnectToDatabase(databaseConnection2);
            string strIdentityNo = "";

            try {
                SqlCommand SqlCommand24 = new SqlCommand();
                SqlCommand24.Connection = SqlConnection1;
                SqlCommand24.CommandType = CommandType.Text;
                string strSQLString = "";
                // The transaction type number and the timestamp from ConvertToSqlDateTime are
                // placed in the SQL text as quoted literals, while table, id and user name are
                // sent as parameters.
                strSQLString = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) " +
                               "VALUES(" +
                               "@TableName, " +
                               "@TableID, '" +
                               Convert.ToInt16(sqlTransactionType) + "', '" +
                               ConvertToSqlDateTime(DateTime.Now) + "', " +
                               "@UserName" + "); " +
                               //Hämta sista inser id som använts efter insert
                               "select @@identity as IdentityNo7";
                SqlCommand24.CommandText = string.Format(strSQLString, this.Name);
                SqlCommand24.Parameters.AddWithValue("@TableName", table ?? "");
                SqlCommand24.Parameters.AddWithValue("@TableID", id ?? "");
                SqlCommand24.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                SqlConnection1.Open();
                SqlDataReader reader1 = SqlCommand24.ExecuteReader();
                if (reader1.HasRows) {
                    reader1.Read();
                    strIdentityNo = reader1["IdentityNo7"].ToString();
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                SqlConnection1.Close();
            }
            // The identity of the new log row is returned as text; "" means the entry was skipped
            // or the insert failed.
            return strIdentityNo;
        }
    }
}
