/*
 * Builds an OCR payment reference for a bill from customer data and an OCR profile, and also
 * writes log rows, looks up customer groups and records customer group memberships. XCreateOCR
 * reads the customer row and then the profile that matches the currency and the customer's
 * company. It normalises and orders the number parts, sizes the fill and hands assembly and
 * truncation to GetOCRwoModCheck before appending a check digit. Every database method gets a
 * connection from ConnectToDatabase(this.databaseConnection2), closes it in finally, passes
 * SqlException to SqlExceptionError and returns an empty or partial result instead of throwing.
 * AddCustomerGroup walks the empty-padded array that GetCustomerGroup returns and logs each change
 * through InsertLogEntry, which checks the logged-in user's per-type logging flags.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Odbc;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;



namespace Ekonomi
{
    public partial class DocumentTemplate : Form
    {
        /// <summary>
        /// Returns the OCR string for billNumber, or "" when either query raises SqlException. The
        /// bill, customer and organisation numbers are adjusted to fixed lengths, placed into up to
        /// three ordered slots, padded up to the profile's minimum length, cut to its maximum, and
        /// optionally followed by a length digit and a check digit.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;

            string customerNumber = "";
            string orgNumber = "";

            // One connection object serves both queries; it is opened and closed around each one,
            // so the second Open happens on a closed connection.
            SqlConnection sqlConnection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCustomer = new SqlCommand();
                sqlCustomer.Connection = sqlConnection;
                sqlCustomer.CommandType = System.Data.CommandType.Text;

                string strSql = "";
                strSql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                sqlCustomer.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                sqlCustomer.CommandText = string.Format(strSql, this.Name);

                sqlConnection.Open();
                SqlDataReader reader = sqlCustomer.ExecuteReader();
                // If no customer row matches, customerNumber and orgNumber stay empty and only the
                // bill number can contribute digits.
                if (reader.HasRows)
                {
                    reader.Read();
                    customerNumber = reader["CustomerNumber"].ToString();
                    orgNumber = reader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // These defaults apply when no profile row matches: only the bill number, in slot 1,
            // with no length adjustment, minimum 5, maximum 12, zero fill appended at the end and
            // no check digits.
            bool boolCustomerNumber = false;
            bool boolBillNumber = true;
            bool boolOrgNumber = false;
            short intCustomerNumberOrder = 0;
            short intBillNumberOrder = 1;
            short intOrgNumberOrder = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrgNumberLength = false;
            short intCustomerNumberLengthInt = 5;
            short intBillNumberLengthInt = 5;
            short intOrgNumbealLengthInt = 5;
            short intLengthMin = 5;
            short intLengthMax = 12;
            string strStart = "";
            string strFill = "000000000000000";
            short intFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short intModulus = 0;
            string strModulus11 = "";
            SqlCommand command;
            SqlDataReader reader1;
            try
            {
                command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = System.Data.CommandType.Text;

                string strProfile = "";
                string[] sqlString = new string[5];
                // Selects an active profile that is linked both to an active currency entry for
                // the given currency and to the customer's company through an active company link;
                // only the first returned row is read.
                sqlString[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ";
                sqlString[1] = "@Currency";
                sqlString[2] = " AND Customer.CustomerID = ";
                sqlString[3] = "@CustomerID";
                sqlString[4] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                strProfile = string.Concat(sqlString);
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                command.CommandText = string.Format(strProfile, this.Name);

                sqlConnection.Open();
                reader1 = command.ExecuteReader();
                if (reader1.HasRows)
                {
                    reader1.Read();
                    // Each column is read through ToString and then converted, so the stored
                    // values must parse as booleans or 16-bit integers; only SqlException is
                    // caught here.
                    boolCustomerNumber = Convert.ToBoolean(reader1["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(reader1["BillNumber"].ToString());
                    boolOrgNumber = Convert.ToBoolean(reader1["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = Convert.ToInt16(reader1["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(reader1["BillNumberOrder"].ToString());
                    intOrgNumberOrder = Convert.ToInt16(reader1["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(reader1["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(reader1["BillNumberLength"].ToString());
                    boolOrgNumberLength = Convert.ToBoolean(reader1["OrganisationNumberLength"].ToString());
                    intCustomerNumberLengthInt = Convert.ToInt16(reader1["CustomerNumberLengthInt"].ToString());
                    intBillNumberLengthInt = Convert.ToInt16(reader1["BillNumberLengthInt"].ToString());
                    intOrgNumbealLengthInt = Convert.ToInt16(reader1["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(reader1["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(reader1["LengthMax"].ToString());
                    strStart = reader1["StartFill"].ToString();
                    strFill = reader1["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(reader1["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(reader1["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(reader1["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(reader1["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(reader1["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            string strEmpty = "";
            string ocrPart1 = strEmpty;
            string ocrPart2 = strEmpty;
            string ocrPart3 = strEmpty;
            string zeros;
            short index;

            // With length adjustment on, a number longer than the target keeps its rightmost
            // digits and a shorter one is left-padded with zeros, e.g. target 5: "1234567" becomes
            // "34567" and "42" becomes "00042".
            if (boolCustomerNumberLength == boolTrue)
            {
                if (customerNumber.Length > intCustomerNumberLengthInt)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - intCustomerNumberLengthInt, intCustomerNumberLengthInt);
                }
                else if (customerNumber.Length < intCustomerNumberLengthInt)
                {
                    zeros = "";
                    index = 0;
                    // The do-while is guarded by the same condition, so no zeros are added when
                    // the length already matches.
                    if (index < intCustomerNumberLengthInt - customerNumber.Length)
                    {
                        do
                        {
                            zeros += "0";
                            index += 1;
                        }
                        while (index < intCustomerNumberLengthInt - customerNumber.Length);
                    }
                    customerNumber = zeros + customerNumber;
                }
            }
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > intBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLengthInt, intBillNumberLengthInt);
                }
                else if (billNumber.Length < intBillNumberLengthInt)
                {
                    zeros = "";
                    index = 0;
                    if (index < intBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            zeros += "0";
                            index += 1;
                        }
                        while (index < intBillNumberLengthInt - billNumber.Length);
                    }
                    billNumber = zeros + billNumber;
                }
            }
            if (boolOrgNumberLength == boolTrue)
            {
                if (orgNumber.Length > intOrgNumbealLengthInt)
                {
                    orgNumber = orgNumber.Substring(orgNumber.Length - intOrgNumbealLengthInt, intOrgNumbealLengthInt);
                }
                else if (orgNumber.Length < intOrgNumbealLengthInt)
                {
                    zeros = "";
                    index = 0;
                    if (index < intOrgNumbealLengthInt - orgNumber.Length)
                    {
                        do
                        {
                            zeros += "0";
                            index += 1;
                        }
                        while (index < intOrgNumbealLengthInt - orgNumber.Length);
                    }
                    orgNumber = zeros + orgNumber;
                }
            }

            // Each slot takes the first enabled field whose order equals the slot number, checked
            // customer, then bill, then organisation; an enabled field whose order is not 1, 2 or
            // 3 never appears.
            if (boolCustomerNumber == boolTrue && intCustomerNumberOrder == 1)
            {
                ocrPart1 = customerNumber;
            }
            else if (boolBillNumber == boolTrue && intBillNumberOrder == 1)
            {
                ocrPart1 = billNumber;
            }
            else if (boolOrgNumber == boolTrue && intOrgNumberOrder == 1)
            {
                ocrPart1 = orgNumber;
            }

            if (boolCustomerNumber == boolTrue && intCustomerNumberOrder == 2)
            {
                ocrPart2 = customerNumber;
            }
            else if (boolBillNumber == boolTrue && intBillNumberOrder == 2)
            {
                ocrPart2 = billNumber;
            }
            else if (boolOrgNumber == boolTrue && intOrgNumberOrder == 2)
            {
                ocrPart2 = orgNumber;
            }

            if (boolCustomerNumber == boolTrue && intCustomerNumberOrder == 3)
            {
                ocrPart3 = customerNumber;
            }
            else if (boolBillNumber == boolTrue && intBillNumberOrder == 3)
            {
                ocrPart3 = billNumber;
            }
            else if (boolOrgNumber == boolTrue && intOrgNumberOrder == 3)
            {
                ocrPart3 = orgNumber;
            }

            // Each part is passed through GetIntFromString, and any part that then fails
            // CheckIntString is dropped to "" so that it adds no characters.
            ocrPart1 = GetIntFromString(ocrPart1);
            ocrPart2 = GetIntFromString(ocrPart2);
            ocrPart3 = GetIntFromString(ocrPart3);
            if (!CheckIntString(ocrPart1))
            {
                ocrPart1 = "";
            }
            if (!CheckIntString(ocrPart2))
            {
                ocrPart2 = "";
            }
            if (!CheckIntString(ocrPart3))
            {
                ocrPart3 = "";
            }
            // The OCR length counted against the minimum includes the start prefix but not the
            // fill or check digits.
            int intStrLength = ocrPart2.Length + ocrPart3.Length + ocrPart1.Length;
            short intOcrLength = (short)(strStart.Length + intStrLength);

            short intCheckLength;
            intCheckLength = 0;
            // Each enabled check adds one character, so the fill needed is intLengthMin minus the
            // parts, prefix and check characters; e.g. minimum 12, start "", parts totalling 7
            // characters and both checks on gives 12 - (2 + 7) = 3 fill characters.
            intCheckLength = boolCheckLength == boolTrue ? (short)(1) : intCheckLength;
            intCheckLength = boolCheckModulus == boolTrue ? ((short)(intCheckLength + 1)) : intCheckLength;
            short intFillLength = (short)(intLengthMin - (short)(intCheckLength + intOcrLength));

            // A zero or negative fill length means the content already reaches the minimum, so the
            // fill becomes empty.
            if (intFillLength > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill shorter than needed is lengthened with trailing zeros; a longer
                    // one is cut to its first intFillLength characters, e.g. "000000000000000"
                    // with 3 needed gives "000".
                    if (intFillLength > strFill.Length)
                    {
                        zeros = "";
                        index = 0;
                        if (index < intFillLength - strFill.Length)
                        {
                            do
                            {
                                zeros += "0";
                                index += 1;
                            }
                            while (index < intFillLength - strFill.Length);
                        }
                        strFill += zeros;
                    }
                    else
                    {
                        strFill = strFill.Substring(0, intFillLength);
                    }
                }
                else
                {
                    strFill = "";
                    index = 0;
                    if (index < intFillLength)
                    {
                        do
                        {
                            // Random.Next(0, 9) excludes its upper bound, so each random fill
                            // digit lies from 0 to 8.
                            int intRandom = randNum.Next(0, 9);
                            strFill += intRandom.ToString();
                            index += 1;
                        }
                        while (index < intFillLength);
                    }
                }
            }
            else
            {
                strFill = "";
            }
            // Assembly passes the check flags so that GetOCRwoModCheck reserves room for them
            // under intLengthMax and appends the length digit itself; only the modulus digit is
            // added here.
            string ocr = GetOCRwoModCheck(strStart, ocrPart1, ocrPart2, ocrPart3, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
            if (boolCheckModulus == boolTrue)
            {
                // A Modulus value of 0 appends the value from GetLuhn and 1 uses GetMod11; any
                // other value appends nothing even with the modulus check on.
                if (intModulus == 0)
                {
                    ocr = ocr + GetLuhn(ocr);
                }
                else if (intModulus == 1)
                {
                    strModulus11 = GetMod11(ocr);
                    // When GetMod11 returns "X", one digit is changed and the check is computed
                    // again, and whatever that second call returns is appended.
                    if (strModulus11 == "X")
                    {
                        if (strFill.Length > 0)
                        {
                            // With a fill present, its last digit is raised by one, with 9
                            // wrapping to 0, and the string is rebuilt so the parts and the length
                            // digit are unchanged.
                            short lastDigit = (short)(Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1)) + 1);

                            lastDigit = lastDigit <= 9 ? lastDigit : (short)(0);

                            strFill = strFill.Substring(0, strFill.Length - 1) + lastDigit.ToString();
                            ocr = GetOCRwoModCheck(strStart, ocrPart1, ocrPart2, ocrPart3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // Without fill, the third character from the end is raised by one,
                            // with 9 wrapping to 0, and the last two characters are kept as they
                            // were.
                            short digit = (short)(Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);

                            digit = digit <= 9 ? digit : (short)(0);

                            ocr = ocr.Substring(0, ocr.Length - 3) + digit.ToString() + ocr.Substring(ocr.Length - 2, 2);
                        }
                        strModulus11 = GetMod11(ocr);
                    }
                    ocr = ocr + strModulus11;
                }
            }
            return ocr;
        }
        /// <summary>
        /// Joins the start, the three parts and the fill in the order given by intFillPosition,
        /// truncates the result, then appends a length digit when boolCheckLength is set; the
        /// modulus digit is left to the caller.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool boolTrue = true;
            string strReturn = "";
            short intCheckLength;
            string[] fillThird;
            string[] fillSecond;
            string[] fillFirst;
            // Position 0 puts the fill last and 1, 2 and 3 put it before the first, second or
            // third part; any other position leaves the result empty.
            if (intFillPosition == 0)
            {
                string[] strings = new string[5];
                strings[0] = strStart;
                strings[1] = ocrString1;
                strings[2] = ocrString2;
                strings[3] = ocrString3;
                strings[4] = strFill;
                strReturn = string.Concat(strings);
            }
            else if (intFillPosition == 1)
            {
                fillFirst = new string[5];
                fillFirst[0] = strStart;
                fillFirst[1] = strFill;
                fillFirst[2] = ocrString1;
                fillFirst[3] = ocrString2;
                fillFirst[4] = ocrString3;
                strReturn = string.Concat(fillFirst);
            }
            else if (intFillPosition == 2)
            {
                fillSecond = new string[5];
                fillSecond[0] = strStart;
                fillSecond[1] = ocrString1;
                fillSecond[2] = strFill;
                fillSecond[3] = ocrString2;
                fillSecond[4] = ocrString3;
                strReturn = string.Concat(fillSecond);
            }
            else if (intFillPosition == 3)
            {
                fillThird = new string[5];
                fillThird[0] = strStart;
                fillThird[1] = ocrString1;
                fillThird[2] = ocrString2;
                fillThird[3] = strFill;
                fillThird[4] = ocrString3;
                strReturn = string.Concat(fillThird);
            }

            // The maximum is lowered by one for each check character still to be appended, so the
            // final string with its check digits stays within the original limit.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            // Truncation keeps the leading characters, so the fill or the last parts are cut
            // first, e.g. a limit of 12 with both checks on leaves at most 10 characters here.
            if (strReturn.Length > intLengthMax)
            {
                strReturn = strReturn.Substring(0, intLengthMax);
            }
            if (boolCheckLength == boolTrue)
            {
                // The length digit counts the finished OCR, itself and any modulus digit included;
                // e.g. 10 characters here with both checks on gives 12.
                intCheckLength = (short)(strReturn.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    intCheckLength = (short)(intCheckLength + 1);
                }
                if (intCheckLength < 10)
                {
                    strReturn = strReturn + intCheckLength.ToString();
                }
                else if (intCheckLength < 100)
                {
                    // Only the final digit of a multi-digit length is appended, so a length of 12
                    // adds "2" and a length of 7 adds "7".
                    strReturn = strReturn + intCheckLength.ToString().Substring(1, 1);
                }
                else if (intCheckLength < 1000)
                {
                    strReturn = strReturn + intCheckLength.ToString().Substring(2, 1);
                }
                else if (intCheckLength < 10000)
                {
                    strReturn = strReturn + intCheckLength.ToString().Substring(3, 1);
                }
                else if (intCheckLength < 100000)
                {
                    strReturn = strReturn + intCheckLength.ToString().Substring(4, 1);
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Saves a new entry to the log.
        /// </summary>
        /// <returns>The id of the new log entry.</returns>
        private string LogSaveNew(string title, string text)
        {
            string[] sqlStrings;
            SqlCommand regCmdSelect;
            SqlDataReader regReader;
            SqlConnection sqlConnection = ConnectToDatabase(this.databaseConnection2);

            string strSql = "";
            string strReturnId = "";

            try
            {
                regCmdSelect = new SqlCommand();
                regCmdSelect.Connection = sqlConnection;
                regCmdSelect.CommandType = System.Data.CommandType.Text;

                // The creation time is written into the SQL text as a quoted literal built by
                // ConvertToSqlDateTime, while the title, text and user name are passed as
                // parameters.
                DateTime dateCreated = DateTime.Now;
                strSql = "";
                sqlStrings = new string[9];
                sqlStrings[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                sqlStrings[1] = "@Title";
                sqlStrings[2] = ", ";
                sqlStrings[3] = "@Text";
                sqlStrings[4] = ", '";
                sqlStrings[5] = ConvertToSqlDateTime(dateCreated);
                sqlStrings[6] = "', ";
                sqlStrings[7] = "@UserCreated";
                sqlStrings[8] = "); select @@identity as IdentityNo5";
                strSql = string.Concat(sqlStrings);
                // LimitLength caps the title at 50 characters and the text at 99999 before they
                // are sent.
                regCmdSelect.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                regCmdSelect.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                regCmdSelect.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                regCmdSelect.CommandText = string.Format(strSql, this.Name);

                sqlConnection.Open();
                // The batch ends with a SELECT of @@identity, so the reader's single row carries
                // the new log id; it stays "" if there is no row or on SqlException.
                regReader = regCmdSelect.ExecuteReader();
                if (regReader.HasRows)
                {
                    regReader.Read();
                    strReturnId = regReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return strReturnId;
        }
        /// <summary>
        /// Returns "" for null and otherwise the first maxLength characters at most, e.g. a
        /// 60-character title with a limit of 50 keeps 50.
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
        /// Returns the ids of active customer groups, narrowed by the SQL fragment in sqlString,
        /// which is appended directly after the active filter and must therefore begin with a
        /// clause such as AND. Unused slots hold "" so callers can treat the first empty entry as
        /// the end of the list.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlConnection = ConnectToDatabase(this.databaseConnection2);
            string[] strGroup = new string[10];
            //Initialize array.
            short index = 0;
            // All ten initial slots are set to "" because AddCustomerGroup stops at the first
            // empty entry.
            if (index < strGroup.Length)
            {
                do
                {
                    strGroup[index] = "";
                    index += 1;
                }
                while (index < strGroup.Length);
            }

            try
            {
                SqlCommand regCmdSelect = new SqlCommand();
                regCmdSelect.Connection = sqlConnection;
                regCmdSelect.CommandType = System.Data.CommandType.Text;

                string strSql = "";
                strSql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                regCmdSelect.CommandText = string.Format(strSql, this.Name);

                sqlConnection.Open();
                SqlDataReader reader = regCmdSelect.ExecuteReader();
                int intIndex = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // When all slots are used, the array is passed to IncreaseStringArray with
                        // 10 before the next id is stored.
                        if (intIndex >= strGroup.Length)
                        {
                            strGroup = IncreaseStringArray(strGroup, 10);
                        }
                        strGroup[intIndex] = reader["CustomerGroupID"].ToString();
                        intIndex = intIndex + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // On SqlException the ids read so far are returned, with the remaining slots still
                // "".
                return strGroup;
            }
            finally
            {
                sqlConnection.Close();
            }

            return strGroup;
        }
        /// <summary>
        /// Returns the id of the group whose Name matches, "-1" when none matches, and "" on
        /// SqlException, so callers can tell "not found" from "failed".
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            string strCompanyID = "";
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection sqlConnection = ConnectToDatabase(this.databaseConnection2);

            try
            {
                command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = System.Data.CommandType.Text;

                string strSql = "";
                strSql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                command.Parameters.AddWithValue("@Name", name ?? "");
                command.CommandText = string.Format(strSql, this.Name);

                sqlConnection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    strCompanyID = reader["CustomerGroupID"].ToString();
                }
                else
                {
                    strCompanyID = "-1";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return strCompanyID;
        }
        /// <summary>
        /// Makes sure the customer has an active membership row for each group id, inserting one
        /// when none exists and reactivating an existing one otherwise, and logs an update of the
        /// customer for each group handled.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection = ConnectToDatabase(this.databaseConnection2);

                int i = 0;
                // The loop stops at the end of the array, at the first "" entry or at once when
                // customerID is "", matching the padding that GetCustomerGroup produces.
                while ((i < customerGroupID.Length) && (customerID != "") && (customerGroupID[i] != ""))
                {
                    string strReturnId = "";
                    string strSqlChange;
                    SqlCommand regCmdUpdate;
                    SqlCommand regCmdInsert;
                    SqlDataReader regReader;
                    SqlCommand regCmdSelect;
                    string strSql = "";

                    try
                    {
                        regCmdSelect = new SqlCommand();
                        regCmdSelect.Connection = sqlConnection;
                        regCmdSelect.CommandType = System.Data.CommandType.Text;

                        strSql = "";
                        // The lookup ignores Active, so an inactive membership is found and
                        // reactivated below instead of a second row being inserted.
                        strSql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        regCmdSelect.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        regCmdSelect.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        regCmdSelect.CommandText = string.Format(strSql, this.Name);

                        sqlConnection.Open();
                        regReader = regCmdSelect.ExecuteReader();

                        if (regReader.HasRows)
                        {
                            regReader.Read();
                            strReturnId = regReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // A SqlException in any step ends the whole loop, so the remaining groups
                        // are not processed and no log entry is written for the failing group.
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    // An empty id means no membership row exists for this group and customer, so a
                    // new active row is inserted.
                    if (strReturnId == "")
                    {
                        try
                        {
                            regCmdInsert = new SqlCommand();
                            regCmdInsert.Connection = sqlConnection;
                            regCmdInsert.CommandType = System.Data.CommandType.Text;

                            strSqlChange = "";
                            strSqlChange = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            regCmdInsert.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            regCmdInsert.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                            regCmdInsert.CommandText = string.Format(strSqlChange, this.Name);

                            sqlConnection.Open();
                            regReader = regCmdInsert.ExecuteReader();
                            string strNewId = "";
                            if (regReader.HasRows)
                            {
                                regReader.Read();
                                strNewId = regReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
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
                            regCmdUpdate = new SqlCommand();
                            regCmdUpdate.Connection = sqlConnection;
                            regCmdUpdate.CommandType = System.Data.CommandType.Text;

                            strSqlChange = "";
                            strSqlChange = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            regCmdUpdate.Parameters.AddWithValue("@CustomerGroupPostID", strReturnId);

                            regCmdUpdate.CommandText = string.Format(strSqlChange, this.Name);

                            sqlConnection.Open();
                            int result = regCmdUpdate.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }

                    // The log entry is written after either the insert or the update succeeds,
                    // once per group.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i = i + 1;
                }
            }
        }
        /// <summary>
        /// Adds an entry to log in database for selected sqlTransaction.
        /// </summary>
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1" in the TableID column.
            if (id == "") { id = "-1"; }

            // The enum is converted to its numeric value; values 1 to 10 are written only when the
            // user's matching flag is set, in the order select, multi-select, update,
            // multi-update, insert, multi-insert, delete, multi-delete, export, print, and any
            // other value is always written.
            short intSqlTransactionType = Convert.ToInt16(sqlTransactionType);
            //Check whether logging is enabled for the transaction type.
            if (intSqlTransactionType == 1)
            {
                // Returning "" when logging is off for this type gives the same result as a failed
                // insert.
                if (!loggedInUser.LogSelect) { return ""; }
            }
            else if (intSqlTransactionType == 2)
            {
                if (!loggedInUser.LogMultiSelect) { return ""; }
            }
            else if (intSqlTransactionType == 3)
            {
                if (!loggedInUser.LogUpdate) { return ""; }
            }
            else if (intSqlTransactionType == 4)
            {
                if (!loggedInUser.LogMultiUpdate) { return ""; }
            }
            else if (intSqlTransactionType == 5)
            {
                if (!loggedInUser.LogInsert) { return ""; }
            }
            else if (intSqlTransactionType == 6)
            {
                if (!loggedInUser.LogMultiInsert) { return ""; }
            }
            else if (intSqlTransactionType == 7)
            {
                if (!loggedInUser.LogDelete) { return ""; }
            }
            else if (intSqlTransactionType == 8)
            {
                if (!loggedInUser.LogMultiDelete) { return ""; }
            }
            else if (intSqlTransactionType == 9)
            {
                if (!loggedInUser.LogExport) { return ""; }
            }
            else if (intSqlTransactionType == 10)
            {
                if (!loggedInUser.LogPrint) { return ""; }
            }

            SqlCommand cmdSelect;
            SqlDataReader readerId;
            SqlConnection sqlConnection = ConnectToDatabase(this.databaseConnection2);

            string sqlCmd = "";
            string strId = "";
            try
            {
                cmdSelect = new SqlCommand();
                cmdSelect.Connection = sqlConnection;
                cmdSelect.CommandType = System.Data.CommandType.Text;

                sqlCmd = "";

                string[] sqlStrings = new string[12];

                sqlStrings[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                sqlStrings[1] = "@TableName";
                sqlStrings[2] = ", ";
                sqlStrings[3] = "@TableID";
                sqlStrings[4] = ", '";
                // The type number and the current time are placed into the SQL text as quoted
                // literals, while the table name, id and user name are passed as parameters.
                sqlStrings[5] = intSqlTransactionType.ToString();
                sqlStrings[6] = "', '";
                DateTime dateNow = DateTime.Now;
                sqlStrings[7] = ConvertToSqlDateTime(dateNow);
                sqlStrings[8] = "', ";
                sqlStrings[9] = "@UserName";
                sqlStrings[10] = "";
                sqlStrings[11] = "); select @@identity as IdentityNo7";

                sqlCmd = string.Concat(sqlStrings);
                cmdSelect.Parameters.AddWithValue("@TableName", table ?? "");
                cmdSelect.Parameters.AddWithValue("@TableID", id ?? "");
                cmdSelect.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                cmdSelect.CommandText = string.Format(sqlCmd, this.Name);

                sqlConnection.Open();
                readerId = cmdSelect.ExecuteReader();

                if (readerId.HasRows)
                {
                    readerId.Read();
                    // The id comes from the @@identity SELECT at the end of the batch; it stays ""
                    // if no row is returned.
                    strId = readerId["IdentityNo7"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                // On SqlException the error is reported and "" is returned, so callers such as
                // AddCustomerGroup continue without a log id.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return strId;
        }
    }
}
