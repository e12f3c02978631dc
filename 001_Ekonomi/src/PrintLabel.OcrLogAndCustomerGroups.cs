/*
 * Builds OCR payment reference strings for bills from a customer's numbers and an OCR profile, and
 * writes log rows and customer-group memberships to the database. XCreateOCR reads the customer's
 * numbers and the matching profile in two queries, pads or trims the chosen fields, places them in
 * up to three ordered slots and works out how much fill is needed. It then calls GetOCRwoModCheck
 * to assemble and cap the string before appending a check character. GetCustomerGroup returns a
 * string array padded with empty strings, and AddCustomerGroup stops at the first empty entry and
 * records an InsertLogEntry row for each group it handles. Each database method takes a connection
 * from ConnectToDatabase, opens it per query, closes it in a finally block and passes any
 * SqlException to SqlExceptionError.
 */
using System;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Resources;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class PrintLabel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns "" if either query throws a SqlException. Otherwise the customer's
        /// CustomerNumber and OrganisationNumber and the bill number are shaped by the first
        /// matching OCR profile, or by the defaults set below when none matches.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool trueValue = true;

            SqlConnection connection = null;
            SqlDataReader sqldataReader;
            // The three uppgift values are the ordered slots that GetOCRwoModCheck joins; a slot
            // no field is assigned to stays "".
            string ocr = "", check = "", currentCustomerNumber = "", currentOrganisationNumber = "", uppgift1 = "", uppgift2 = "", uppgift3 = "";
            short customerNumberOrder, billNumberOrder, organisationNumberOrder, customerNumberLengthInt, billNumberLengthInt, organisationNumberLengthInt, groundLength, groundNumbers, checkNumber;
            string fill;
            short fillString;
            short charactersLeft;
            short intLengthMax;
            bool boolCheckLength, boolCheckModulus;
            bool boolCustomerNumber, boolBillNumber, boolOrganisationNumber;
            bool boolCustomerNumberLength, boolBillNumberLength, boolOrganisationNumberLength, boolFillRandom;
            short intFillPosition;
            string strStart;
            string strIndication;
            // The same connection object is opened for each query and closed in each finally
            // block, so it can be reopened for the second query.
            connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                ocr = "";
                ocr = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
                // The query text holds no format placeholders, so String.Format returns it
                // unchanged; the customer ID is passed as a parameter, and null becomes "".
                sqlCommand1.CommandText = String.Format(ocr, this.Name);
                sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
                connection.Open();
                SqlDataReader sqldataReader1 = sqlCommand1.ExecuteReader();
                // With no customer row, both numbers stay "" and only the bill number can
                // contribute digits.
                if (sqldataReader1.HasRows == true)
                {
                    sqldataReader1.Read();
                    currentCustomerNumber = sqldataReader1["CustomerNumber"].ToString();
                    currentOrganisationNumber = sqldataReader1["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            // Defaults used when no active profile matches: only the bill number, in slot 1, with
            // no padding, LengthMin 5, LengthMax 12, a zero fill string at the end and no check
            // characters.
            boolCustomerNumber = false;
            boolBillNumber = true;
            boolOrganisationNumber = false;
            customerNumberOrder = 0;
            billNumberOrder = 1;
            organisationNumberOrder = 0;
            boolCustomerNumberLength = false;
            boolBillNumberLength = false;
            boolOrganisationNumberLength = false;
            customerNumberLengthInt = 5;
            billNumberLengthInt = 5;
            organisationNumberLengthInt = 5;
            groundLength = 5;
            groundNumbers = 12;
            strStart = "";
            fill = "000000000000000";
            intFillPosition = 0;
            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            checkNumber = 0;
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                strIndication = "";

                // The joins keep an active profile that has an active company link for the
                // customer's company and an active currency link for the given currency; only the
                // first returned row is read.
                string[] sqlStringArray = new String[] { "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency", " AND Customer.CustomerID = @customerID", " AND Customer.CompanyID = OCRProfileCompany.CompanyID" };
                strIndication = String.Concat(sqlStringArray);
                sqlCommand1.CommandText = String.Format(strIndication, this.Name);
                sqlCommand1.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
                connection.Open();
                sqldataReader = sqlCommand1.ExecuteReader();
                if (sqldataReader.HasRows == true)
                {
                    sqldataReader.Read();
                    // Each column is read through ToString and converted, so boolean columns must
                    // read as "True" or "False". A DBNull gives "", which Convert rejects with a
                    // FormatException that the SqlException handler does not catch.
                    boolCustomerNumber = System.Convert.ToBoolean(sqldataReader["CustomerNumber"].ToString());
                    boolBillNumber = System.Convert.ToBoolean(sqldataReader["BillNumber"].ToString());
                    boolOrganisationNumber = System.Convert.ToBoolean(sqldataReader["OrganisationNumber"].ToString());
                    customerNumberOrder = System.Convert.ToInt16(sqldataReader["CustomerNumberOrder"].ToString());
                    billNumberOrder = System.Convert.ToInt16(sqldataReader["BillNumberOrder"].ToString());
                    organisationNumberOrder = System.Convert.ToInt16(sqldataReader["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = System.Convert.ToBoolean(sqldataReader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = System.Convert.ToBoolean(sqldataReader["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = System.Convert.ToBoolean(sqldataReader["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = System.Convert.ToInt16(sqldataReader["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = System.Convert.ToInt16(sqldataReader["BillNumberLengthInt"].ToString());
                    organisationNumberLengthInt = System.Convert.ToInt16(sqldataReader["OrganisationNumberLengthInt"].ToString());
                    // groundLength is the profile's minimum length and drives the fill count;
                    // groundNumbers is its maximum length and is passed on as GetOCRwoModCheck's
                    // intLengthMax cap.
                    groundLength = System.Convert.ToInt16(sqldataReader["LengthMin"].ToString());
                    groundNumbers = System.Convert.ToInt16(sqldataReader["LengthMax"].ToString());
                    strStart = sqldataReader["StartFill"].ToString();
                    fill = sqldataReader["Fill"].ToString();
                    intFillPosition = System.Convert.ToInt16(sqldataReader["FillPosition"].ToString());
                    boolFillRandom = System.Convert.ToBoolean(sqldataReader["FillRandom"].ToString());
                    boolCheckLength = System.Convert.ToBoolean(sqldataReader["CheckLength"].ToString());
                    boolCheckModulus = System.Convert.ToBoolean(sqldataReader["CheckModulus"].ToString());
                    checkNumber = System.Convert.ToInt16(sqldataReader["Modulus"].ToString());
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            ocr = "";
            uppgift1 = ocr;
            uppgift2 = ocr;
            uppgift3 = ocr;
            Boolean boolTrueValue = trueValue;
            // With a fixed length set, a longer number keeps its rightmost digits and a shorter
            // one is left-padded with zeros. For length 5, "1234567" becomes "34567" and "123"
            // becomes "00123".
            if ((boolCustomerNumberLength == boolTrueValue))
            {
                if ((currentCustomerNumber.Length > customerNumberLengthInt))
                {
                    currentCustomerNumber = currentCustomerNumber.Substring((currentCustomerNumber.Length - customerNumberLengthInt), customerNumberLengthInt);
                }
                else
                {
                    if ((currentCustomerNumber.Length < customerNumberLengthInt))
                    {
                        string temp;
                        temp = "";
                        for (System.Int16 i = 0; (i < (customerNumberLengthInt - currentCustomerNumber.Length)); i += 1)
                        {
                            temp = (temp + "0");
                        }

                        currentCustomerNumber = (temp + currentCustomerNumber);
                    }
                }

            }

            // The bill number gets the same right-keep or left-zero-pad treatment, using
            // BillNumberLengthInt.
            if ((boolBillNumberLength == boolTrueValue))
            {
                if ((billNumber.Length > billNumberLengthInt))
                {
                    billNumber = billNumber.Substring((billNumber.Length - billNumberLengthInt), billNumberLengthInt);
                }
                else
                {
                    if ((billNumber.Length < billNumberLengthInt))
                    {
                        string temp;
                        temp = "";
                        for (System.Int16 i = 0; (i < (billNumberLengthInt - billNumber.Length)); i += 1)
                        {
                            temp = (temp + "0");
                        }

                        billNumber = (temp + billNumber);
                    }
                }

            }

            // The organisation number gets the same treatment, using OrganisationNumberLengthInt.
            if ((boolOrganisationNumberLength == boolTrueValue))
            {
                if ((currentOrganisationNumber.Length > organisationNumberLengthInt))
                {
                    currentOrganisationNumber = currentOrganisationNumber.Substring((currentOrganisationNumber.Length - organisationNumberLengthInt), organisationNumberLengthInt);
                }
                else
                {
                    if ((currentOrganisationNumber.Length < organisationNumberLengthInt))
                    {
                        string temp;
                        temp = "";
                        for (System.Int16 i = 0; (i < (organisationNumberLengthInt - currentOrganisationNumber.Length)); i += 1)
                        {
                            temp = (temp + "0");
                        }

                        currentOrganisationNumber = (temp + currentOrganisationNumber);
                    }
                }

            }

            // Each slot 1 to 3 is filled by testing the customer number, then the bill number,
            // then the organisation number. If two enabled fields share an order value, the first
            // in that sequence wins and the other is left out.
            if (((boolCustomerNumber == boolTrueValue) && (customerNumberOrder == 1)))
            {
                uppgift1 = currentCustomerNumber;
            }
            else
            {
                if (((boolBillNumber == boolTrueValue) && (billNumberOrder == 1)))
                {
                    uppgift1 = billNumber;
                }
                else
                {
                    if (((boolOrganisationNumber == boolTrueValue) && (organisationNumberOrder == 1)))
                    {
                        uppgift1 = currentOrganisationNumber;
                    }
                }

            }

            if (((boolCustomerNumber == boolTrueValue) && (customerNumberOrder == 2)))
            {
                uppgift2 = currentCustomerNumber;
            }
            else
            {
                if (((boolBillNumber == boolTrueValue) && (billNumberOrder == 2)))
                {
                    uppgift2 = billNumber;
                }
                else
                {
                    if (((boolOrganisationNumber == boolTrueValue) && (organisationNumberOrder == 2)))
                    {
                        uppgift2 = currentOrganisationNumber;
                    }
                }

            }

            if (((boolCustomerNumber == boolTrueValue) && (customerNumberOrder == 3)))
            {
                uppgift3 = currentCustomerNumber;
            }
            else
            {
                if (((boolBillNumber == boolTrueValue) && (billNumberOrder == 3)))
                {
                    uppgift3 = billNumber;
                }
                else
                {
                    if (((boolOrganisationNumber == boolTrueValue) && (organisationNumberOrder == 3)))
                    {
                        uppgift3 = currentOrganisationNumber;
                    }
                }

            }

            // Each slot passes through GetIntFromString, and a slot that CheckIntString rejects is
            // cleared to "", so it adds no characters.
            uppgift1 = GetIntFromString(uppgift1);
            uppgift2 = GetIntFromString(uppgift2);
            uppgift3 = GetIntFromString(uppgift3);
            Boolean intStringCheck;
            intStringCheck = CheckIntString(uppgift1);
            if ((intStringCheck == false))
            {
                uppgift1 = "";
            }

            intStringCheck = CheckIntString(uppgift2);
            if ((intStringCheck == false))
            {
                uppgift2 = "";
            }

            intStringCheck = CheckIntString(uppgift3);
            if ((intStringCheck == false))
            {
                uppgift3 = "";
            }

            // countOCRPosts is the total slot length; intLengthMax here adds the start prefix and
            // is used only for the fill count, not as the cap.
            System.Int16 countOCRPosts = System.Convert.ToInt16((uppgift2.Length + (uppgift3.Length + uppgift1.Length)));
            intLengthMax = System.Convert.ToInt16((strStart.Length + countOCRPosts));
            charactersLeft = 0;
            short iff2result;
            // charactersLeft reserves one position for the length digit and one for the check
            // character, so it ends as 0, 1 or 2.
            if ((boolCheckLength != trueValue))
            {
                iff2result = charactersLeft;
            }
            else
            {
                iff2result = 1;
            }

            charactersLeft = iff2result;
            if ((boolCheckModulus == trueValue))
            {
                charactersLeft = System.Convert.ToInt16((charactersLeft + 1));
            }

            // Fill count = LengthMin - (reserved + prefix + slots). For example, LengthMin 10, no
            // prefix, 5 slot digits and both checks on gives 10 - (2 + 5) = 3 fill characters.
            fillString = System.Convert.ToInt16((groundLength - (charactersLeft + intLengthMax)));
            if ((fillString > 0))
            {
                if ((boolFillRandom != true))
                {
                    // A fixed fill is extended with zeros when it is shorter than needed, or cut
                    // to its first fillString characters. For example, "000000000000000" with 3
                    // needed becomes "000".
                    if ((fillString > fill.Length))
                    {
                        short missingCharacters = System.Convert.ToInt16((fillString - fill.Length));
                        for (System.Int16 i = 0; (i < missingCharacters); i += 1)
                        {
                            fill = (fill + "0");
                        }

                    }
                    else
                    {
                        fill = fill.Substring(0, fillString);
                    }

                }
                else
                {
                    // Random fill builds fillString digits from randNum, so the same input can
                    // give different references.
                    fill = "";
                    for (System.Int16 i = 0; (i < fillString); i += 1)
                    {
                        int number = this.randNum.Next(0, 9);
                        fill = (fill + number.ToString());
                    }

                }

            }
            else
            {
                // When the slots and prefix already reach the minimum length, no fill is used.
                fill = "";
            }

            // Passes groundNumbers (LengthMax) as the cap, so the assembled string plus its
            // reserved characters cannot exceed the profile's maximum.
            ocr = GetOCRwoModCheck(strStart, uppgift1, uppgift2, uppgift3, groundNumbers, fill, intFillPosition, boolCheckLength, boolCheckModulus);
            if ((boolCheckModulus == trueValue))
            {
                // Modulus 0 appends whatever GetLuhn returns, and Modulus 1 uses GetMod11. Any
                // other value appends nothing, although a position was reserved for it.
                if ((checkNumber == 0))
                {
                    ocr = (ocr + GetLuhn(ocr));
                }
                else
                {
                    if ((checkNumber == 1))
                    {
                        check = GetMod11(ocr);
                        // When GetMod11 returns "X", a digit in the reference is changed and the
                        // check is computed again, so that the appended character comes from the
                        // changed string.
                        if ((check == "X"))
                        {
                            // With fill present, the last fill digit is raised by one and wraps 9
                            // to 0: "004" becomes "005" and "009" becomes "000". The string is
                            // then rebuilt from the changed fill.
                            if ((fill.Length > 0))
                            {
                                short stringY16;
                                stringY16 = System.Convert.ToInt16((System.Convert.ToInt16(fill.Substring((fill.Length - 1), 1)) + 1));
                                short iff3result;
                                if ((stringY16 <= 9))
                                {
                                    iff3result = stringY16;
                                }
                                else
                                {
                                    iff3result = 0;
                                }

                                stringY16 = iff3result;
                                short modSelection = stringY16;
                                fill = (fill.Substring(0, (fill.Length - 1)) + modSelection.ToString());
                                // trueValue is passed for the modulus flag, which is already true
                                // on this path, so the rebuilt string keeps the same cap and
                                // length digit.
                                ocr = GetOCRwoModCheck(strStart, uppgift1, uppgift2, uppgift3, groundNumbers, fill, intFillPosition, boolCheckLength, trueValue);
                            }
                            else
                            {
                                // Without fill, the character three from the end is raised by one,
                                // wrapping 9 to 0, and the last two characters are kept. For
                                // example, "1234567" becomes "1234667". It must be a digit, or
                                // Convert.ToInt16 throws.
                                short stringY16;
                                stringY16 = System.Convert.ToInt16((System.Convert.ToInt16(ocr.Substring((ocr.Length - 3), 1)) + 1));
                                short iff4result;
                                if ((stringY16 <= 9))
                                {
                                    iff4result = stringY16;
                                }
                                else
                                {
                                    iff4result = 0;
                                }

                                stringY16 = iff4result;
                                short modSelection = stringY16;
                                // modSelection is a short followed by a string, so + concatenates
                                // its digit text instead of adding numbers.
                                ocr = (ocr.Substring(0, (ocr.Length - 3)) + (modSelection + ocr.Substring((ocr.Length - 2), 2)));
                            }

                            check = GetMod11(ocr);
                        }

                        // Whatever the last GetMod11 call returned is appended, including after
                        // the digit change above.
                        ocr = (ocr + check);
                    }

                }

            }

            return ocr;
        }

        /// <summary>
        /// Joins the prefix, the three slots and the fill, with the fill placed by position: 0 at
        /// the end, 1 after the prefix, 2 after slot 1 and 3 after slot 2. Any other position
        /// leaves the string "". The result is then truncated and optionally ends with a length
        /// digit.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool trueValue = true;
            short checkLength;
            string ocr = "";
            if ((intFillPosition == 0))
            {
                ocr = (strStart + ocrString1 + ocrString2 + ocrString3 + strFill);
            }
            else
            {
                if ((intFillPosition == 1))
                {
                    ocr = (strStart + strFill + ocrString1 + ocrString2 + ocrString3);
                }
                else
                {
                    if ((intFillPosition == 2))
                    {
                        ocr = (strStart + ocrString1 + strFill + ocrString2 + ocrString3);
                    }
                    else
                    {
                        if ((intFillPosition == 3))
                        {
                            ocr = (strStart + ocrString1 + ocrString2 + strFill + ocrString3);
                        }

                    }

                }

            }

            // The cap is lowered by one for each trailing character still to come: this method's
            // length digit and the caller's check character. For example, cap 12 with both flags
            // becomes 10.
            Boolean boolTrueValue = trueValue;
            if ((boolCheckLength == boolTrueValue))
            {
                intLengthMax = System.Convert.ToInt16((intLengthMax - 1));
            }

            if ((boolCheckModulus == boolTrueValue))
            {
                intLengthMax = System.Convert.ToInt16((intLengthMax - 1));
            }

            if ((ocr.Length > intLengthMax))
            {
                // Truncation keeps the leading characters, so fill or slot digits at the end are
                // the first to be lost.
                ocr = ocr.Substring(0, intLengthMax);
            }

            // The length digit is the last digit of the final total length, which counts this
            // digit and the check character when present. An 8-character string with both flags
            // gives 10, so "0" is appended; with the length digit only it gives 9.
            if ((boolCheckLength == boolTrueValue))
            {
                checkLength = System.Convert.ToInt16((ocr.Length + 1));
                if ((boolCheckModulus == boolTrueValue))
                {
                    checkLength = System.Convert.ToInt16((checkLength + 1));
                }

                if ((checkLength < 10))
                {
                    short x1 = checkLength;
                    ocr = (ocr + x1.ToString());
                }
                else
                {
                    if ((checkLength < 100))
                    {
                        short x2 = checkLength;
                        ocr = (ocr + x2.ToString().Substring(1, 1));
                    }
                    else
                    {
                        if ((checkLength < 1000))
                        {
                            short x3 = checkLength;
                            ocr = (ocr + x3.ToString().Substring(2, 1));
                        }
                        else
                        {
                            if ((checkLength < 10000))
                            {
                                short x4 = checkLength;
                                ocr = (ocr + x4.ToString().Substring(3, 1));
                            }
                            else
                            {
                                if ((checkLength < 100000))
                                {
                                    short x5 = checkLength;
                                    ocr = (ocr + x5.ToString().Substring(4, 1));
                                }

                            }

                        }

                    }

                }

            }

            return ocr;
        }

        /// <summary>
        /// Inserts a Log row stamped with the current time and the logged-in user's name, and
        /// returns the new identity value as text. It returns "" on a SqlException or if no row
        /// comes back.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection connection = null;
            connection = ConnectToDatabase(this.databaseConnection2);
            string sqlString;
            DateTime createdDateSql;
            string identityNo5 = "";
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                createdDateSql = System.DateTime.Now;
                sqlString = "";
                // The creation time is placed in the SQL as a quoted literal built by
                // ConvertToSqlDateTime, while the title, text and user name are passed as
                // parameters.
                sqlString = String.Concat(new String[] { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@title, @text, '", ConvertToSqlDateTime(createdDateSql), "', @userName); select @@identity as IdentityNo5" });
                sqlCommand1.CommandText = String.Format(sqlString, this.Name);
                // The title is cut to 50 characters and the text to 99999; LimitLength also turns
                // null into "".
                sqlCommand1.Parameters.AddWithValue("@title", LimitLength(title, 50));
                sqlCommand1.Parameters.AddWithValue("@text", LimitLength(text, 99999));
                sqlCommand1.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader sqldataReader = sqlCommand1.ExecuteReader();
                if (sqldataReader.HasRows == true)
                {
                    sqldataReader.Read();
                    identityNo5 = sqldataReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return identityNo5;
        }

        /// <summary>
        /// Returns "" for null and otherwise keeps at most maxLength leading characters. For
        /// example, ("abcdef", 3) gives "abc", and a string already within the limit comes back as
        /// it is.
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
        /// sqlString is appended straight after the Active = 'True' condition, so a caller's filter
        /// must start with its own AND or ORDER BY. The array has at least 10 entries, and unused
        /// entries are "".
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection connection = null;
            connection = ConnectToDatabase(this.databaseConnection2);
            // Pre-filling every entry with "" lets callers such as AddCustomerGroup treat the
            // first "" as the end of the list.
            string[] ids = new String[10];
            short countIds;
            countIds = 0;
            for (; countIds < ids.Length; countIds += 1)
            {
                ids[countIds] = "";
            }

            string sqlString1;
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                sqlString1 = "";
                sqlString1 = ("SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString);
                sqlCommand1.CommandText = String.Format(sqlString1, this.Name);
                connection.Open();
                SqlDataReader sqldataReader = sqlCommand1.ExecuteReader();
                System.Int32 i;
                i = 0;
                if (sqldataReader.HasRows == true)
                {
                    while (sqldataReader.Read() == true)
                    {
                        // When every entry is used, IncreaseStringArray is called with 10 before
                        // the next ID is stored.
                        if ((i >= ids.Length))
                        {
                            ids = IncreaseStringArray(ids, 10);
                        }

                        ids[i] = sqldataReader["CustomerGroupID"].ToString();
                        i = (i + 1);
                    }

                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // On a database error the IDs read so far are returned, with the rest still "", so
                // the caller cannot tell a partial list from a complete one.
                return ids;
            }
            finally
            {
                connection.Close();
            }
            return ids;
        }

        /// <summary>
        /// Looks up the CustomerGroupID for a customer group name.
        /// Returns "-1" when no customer group has that name and "" after a database error. Callers must
        /// tell these two results apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection connection = null;
            SqlDataReader sqldataReader;
            string CustomerGroupID;
            connection = ConnectToDatabase(this.databaseConnection2);
            CustomerGroupID = "";
            string sqlString;
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                sqlString = "";
                // Matches on Name only and does not filter on Active, unlike GetCustomerGroup;
                // when several rows match, the first row returned is used.
                sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                sqlCommand1.CommandText = String.Format(sqlString, this.Name);
                sqlCommand1.Parameters.AddWithValue("@name", name ?? "");
                connection.Open();
                sqldataReader = sqlCommand1.ExecuteReader();
                if (sqldataReader.HasRows == true)
                {
                    sqldataReader.Read();
                    CustomerGroupID = sqldataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    CustomerGroupID = "-1";
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return CustomerGroupID;
        }

        /// <summary>
        /// For each group ID, from the start of the array up to the first "" entry, the customer's
        /// CustomerGroupPost row is reactivated if one exists or inserted as active if not. A null
        /// array or an empty customerID does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if ((customerGroupID != null))
            {
                SqlConnection connection = null;
                connection = ConnectToDatabase(this.databaseConnection2);
                SqlCommand sqlCommand1;
                SqlCommand sqlCommand2;
                SqlCommand sqlCommand3;
                string sqlString;
                string identityNo6;
                SqlDataReader sqldataReader;
                SqlDataReader sqldataReader1;
                int updateRowCount;
                string[] sqlStringArray;
                System.Int32 i;
                i = 0;
                // The loop stops at the array's end, at the first "" entry, or at once when
                // customerID is "". This matches the "" padding that GetCustomerGroup returns.
                while ((((i < customerGroupID.Length) && !(customerID == "")) && !(customerGroupID[i] == "")))
                {
                    // An empty customerGroupPostID after the lookup means no membership row exists
                    // yet and selects the insert branch.
                    string customerGroupPostID = "";
                    try
                    {
                        sqlCommand3 = new SqlCommand();
                        sqlCommand3.Connection = connection;
                        sqlCommand3.CommandType = CommandType.Text;
                        sqlString = "";
                        sqlStringArray = new String[] { "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID", " AND CustomerID = @customerID" };
                        sqlString = String.Concat(sqlStringArray);
                        sqlCommand3.CommandText = String.Format(sqlString, this.Name);
                        sqlCommand3.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                        sqlCommand3.Parameters.AddWithValue("@customerID", customerID ?? "");
                        connection.Open();
                        sqldataReader1 = sqlCommand3.ExecuteReader();
                        if (sqldataReader1.HasRows == true)
                        {
                            sqldataReader1.Read();
                            customerGroupPostID = sqldataReader1["CustomerGroupPostID"].ToString();
                        }

                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        // A SqlException at any step breaks out of the whole loop, so later groups
                        // are not processed and the failing group gets no log entry.
                        break;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    if ((customerGroupPostID == ""))
                    {
                        try
                        {
                            sqlCommand1 = new SqlCommand();
                            sqlCommand1.Connection = connection;
                            sqlCommand1.CommandType = CommandType.Text;
                            sqlString = "";
                            // The Active value is written as the literal 'True', and the group and
                            // customer IDs are passed as parameters.
                            sqlString = String.Concat(new String[] { "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('", "True', ", "@customerGroupID, ", "@customerID", "); select @@identity as IdentityNo6" });
                            sqlCommand1.CommandText = String.Format(sqlString, this.Name);
                            sqlCommand1.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                            sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
                            connection.Open();
                            sqldataReader = sqlCommand1.ExecuteReader();
                            identityNo6 = "";
                            if (sqldataReader.HasRows == true)
                            {
                                sqldataReader.Read();
                                identityNo6 = sqldataReader["IdentityNo6"].ToString();
                            }

                        }
                        catch (SqlException exc)
                        {
                            SqlExceptionError(exc);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }

                    }
                    else
                    {
                        try
                        {
                            sqlCommand2 = new SqlCommand();
                            sqlCommand2.Connection = connection;
                            sqlCommand2.CommandType = CommandType.Text;
                            sqlString = "";
                            // An existing row is set active again, so calling this twice for the
                            // same group and customer does not create a duplicate.
                            sqlString = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                            sqlCommand2.CommandText = String.Format(sqlString, this.Name);
                            sqlCommand2.Parameters.AddWithValue("@customerGroupPostID", customerGroupPostID);
                            connection.Open();
                            updateRowCount = sqlCommand2.ExecuteNonQuery();
                        }
                        catch (SqlException exc)
                        {
                            SqlExceptionError(exc);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }

                    }

                    // One Update entry against the Customer table is attempted per group handled;
                    // InsertLogEntry may skip it depending on the user's log settings.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i = (i + 1);
                }

            }

        }

        /// <summary>
        /// Converts the enum to its number and, for numbers 1 to 10, returns "" without writing
        /// when the logged-in user's matching Log flag is not true. For example, 3 is gated by
        /// LogUpdate and 10 by LogPrint. Any other number is always logged.
        /// </summary>
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1" so that the row still has a TableID.
            if ((id == ""))
            {
                id = "-1";
            }

            string[] sqlStringArray;
            // Convert.ToInt16 reads the enum's underlying value; an enum value outside the short
            // range would throw OverflowException.
            short sqlTransactionTypeNumber = System.Convert.ToInt16(sqlTransactionType);
            if ((sqlTransactionTypeNumber == 1))
            {
                if ((this.loggedInUser.LogSelect != true))
                {
                    return "";
                }

            }
            else
            {
                if ((sqlTransactionTypeNumber == 2))
                {
                    if ((this.loggedInUser.LogMultiSelect != true))
                    {
                        return "";
                    }

                }
                else
                {
                    if ((sqlTransactionTypeNumber == 3))
                    {
                        if ((this.loggedInUser.LogUpdate != true))
                        {
                            return "";
                        }

                    }
                    else
                    {
                        if ((sqlTransactionTypeNumber == 4))
                        {
                            if ((this.loggedInUser.LogMultiUpdate != true))
                            {
                                return "";
                            }

                        }
                        else
                        {
                            if ((sqlTransactionTypeNumber == 5))
                            {
                                if ((this.loggedInUser.LogInsert != true))
                                {
                                    return "";
                                }

                            }
                            else
                            {
                                if ((sqlTransactionTypeNumber == 6))
                                {
                                    if ((this.loggedInUser.LogMultiInsert != true))
                                    {
                                        return "";
                                    }

                                }
                                else
                                {
                                    if ((sqlTransactionTypeNumber == 7))
                                    {
                                        if ((this.loggedInUser.LogDelete != true))
                                        {
                                            return "";
                                        }

                                    }
                                    else
                                    {
                                        if ((sqlTransactionTypeNumber == 8))
                                        {
                                            if ((this.loggedInUser.LogMultiDelete != true))
                                            {
                                                return "";
                                            }

                                        }
                                        else
                                        {
                                            if ((sqlTransactionTypeNumber == 9))
                                            {
                                                if ((this.loggedInUser.LogExport != true))
                                                {
                                                    return "";
                                                }

                                            }
                                            else
                                            {
                                                if (((sqlTransactionTypeNumber == 10) && (this.loggedInUser.LogPrint != true)))
                                                {
                                                    return "";
                                                }

                                            }

                                        }

                                    }

                                }

                            }

                        }

                    }

                }

            }

            SqlConnection connection = null;
            connection = ConnectToDatabase(this.databaseConnection2);
            string sqlString;
            DateTime createdDateSql;
            string identityNo7 = "";
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                sqlString = "";
                // The type number and the current time are embedded as quoted literals, while the
                // table, id and user name are parameters. On success the new identity is returned
                // as text, and on a SqlException "" is returned.
                sqlStringArray = new String[] { "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(", "@table, ", "@id, '", sqlTransactionTypeNumber.ToString(), "', '", ConvertToSqlDateTime((createdDateSql = System.DateTime.Now)), "', ", "@userName", "); select @@identity as IdentityNo7" };
                sqlString = String.Concat(sqlStringArray);
                sqlCommand1.CommandText = String.Format(sqlString, this.Name);
                sqlCommand1.Parameters.AddWithValue("@table", table ?? "");
                sqlCommand1.Parameters.AddWithValue("@id", id ?? "");
                sqlCommand1.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader sqldataReader = sqlCommand1.ExecuteReader();
                if (sqldataReader.HasRows == true)
                {
                    sqldataReader.Read();
                    identityNo7 = sqldataReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return identityNo7;
        }
    }
}
