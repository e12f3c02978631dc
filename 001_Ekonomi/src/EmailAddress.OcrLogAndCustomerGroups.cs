/*
 * Builds OCR payment reference strings from a customer's numbers and an OCR profile, and records
 * audit entries, log rows and customer-group memberships through short-lived database connections.
 * XCreateOCR reads the customer and the matching profile, pads or cuts each number, orders them
 * into three parts and sizes a filler, then hands off to GetOCRwoModCheck and appends a GetLuhn or
 * GetMod11 digit. AddCustomerGroup links a customer to each ID from a group array such as
 * GetCustomerGroup returns, and calls InsertLogEntry once per group. Each method gets its own
 * connection from ConnectToDatabase(databaseConnection2) and closes it in a finally block,
 * returning an empty or partial result after passing a SqlException to SqlExceptionError.
 */
namespace Ekonomi
{
    public partial class EmailAddress : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the OCR string for one bill, or "" when either database query raises a
        /// SqlException. The customer's CustomerNumber and OrganisationNumber are read first, then
        /// the first active profile linked to the customer's company and the given currency. Local
        /// defaults stand in for a missing profile or customer row, so a result is still built from
        /// the bill number alone.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool trueValue = true;
            new System.Data.SqlClient.SqlConnection();
            // The same connection serves both queries: it is closed in the first finally block and
            // opened again for the profile query.
            System.Data.SqlClient.SqlConnection connection3 = ConnectToDatabase(databaseConnection2);
            string emptyValue = "";
            // Both values stay "" when the customer has no row, so with length forcing on they
            // later become all zeros.
            string customerNumber = emptyValue;
            string organisationNumber = emptyValue;
            try
            {
                try
                {
                    System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                    command.Connection = connection3;
                    command.CommandType = System.Data.CommandType.Text;
                    string sqlCustomer = "";
                    sqlCustomer = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // The query text has no format placeholders, so string.Format returns it
                    // unchanged; the same holds for every string.Format call in this file.
                    command.CommandText = string.Format(sqlCustomer, this.Name);
                    connection3.Open();
                    System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
                    // Only the first returned row is read.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        customerNumber = reader["CustomerNumber"].ToString();
                        organisationNumber = reader["OrganisationNumber"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlex)
                {
                    // An empty return tells the caller no OCR could be made; the finally block
                    // still closes the connection.
                    SqlExceptionError(sqlex);
                    string customerError = "";
                    return customerError;
                }
            }
            finally
            {
                connection3.Close();
            }
            // These defaults apply when no active profile matches: only the bill number is used,
            // in slot 1, with no length forcing, LengthMin 5, LengthMax 12, a zero fill string
            // placed at the end and no check digits.
            bool boolCustomerNumber = false;
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short shortCustomerNumberOrder = 0;
            short shortBillNumberOrder = 1;
            short shortOrganisationNumberOrder = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;
            short shortCustomerNumberLengthInt = 5;
            short shortBillNumberLengthInt = 5;
            short shortOrganisationNumberLengthInt = 5;
            short shortLengthMin = 5;
            short shortLengthMax = 12;
            string strStartFill = "";
            string stringFill = "000000000000000";
            short shortFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short shortModulus = 0;
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection3;
                command.CommandType = System.Data.CommandType.Text;
                string sqlProfile = "";
                // Every table must have an active row for the profile to count. If several
                // profiles match, whichever row the server returns first is used.
                sqlProfile = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE " +
                    " OCRProfile.Active = 'True' " +
                    " AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID " +
                    " AND OCRProfileCompany.Active = 'True' " +
                    " AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " +
                    " AND OCRProfileCurrency.Active = 'True' " +
                    " AND OCRProfileCurrency.Currency = @Currency" +
                    " AND Customer.CustomerID = @CustomerID" +
                    " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.CommandText = string.Format(sqlProfile, this.Name);
                connection3.Open();
                System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The reader values go through ToString, so a bit column arrives as "True" or
                    // "False" and Convert.ToBoolean parses that text.
                    boolCustomerNumber = System.Convert.ToBoolean(reader["CustomerNumber"].ToString());
                    boolBillNumber = System.Convert.ToBoolean(reader["BillNumber"].ToString());
                    boolOrganisationNumber = System.Convert.ToBoolean(reader["OrganisationNumber"].ToString());
                    shortCustomerNumberOrder = System.Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
                    shortBillNumberOrder = System.Convert.ToInt16(reader["BillNumberOrder"].ToString());
                    shortOrganisationNumberOrder = System.Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = System.Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = System.Convert.ToBoolean(reader["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = System.Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
                    shortCustomerNumberLengthInt = System.Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
                    shortBillNumberLengthInt = System.Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
                    shortOrganisationNumberLengthInt = System.Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
                    shortLengthMin = System.Convert.ToInt16(reader["LengthMin"].ToString());
                    shortLengthMax = System.Convert.ToInt16(reader["LengthMax"].ToString());
                    strStartFill = reader["StartFill"].ToString();
                    stringFill = reader["Fill"].ToString();
                    shortFillPosition = System.Convert.ToInt16(reader["FillPosition"].ToString());
                    boolFillRandom = System.Convert.ToBoolean(reader["FillRandom"].ToString());
                    boolCheckLength = System.Convert.ToBoolean(reader["CheckLength"].ToString());
                    boolCheckModulus = System.Convert.ToBoolean(reader["CheckModulus"].ToString());
                    shortModulus = System.Convert.ToInt16(reader["Modulus"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                string profileError = "";
                return profileError;
            }
            finally
            {
                connection3.Close();
            }
            string emptyPart = "";
            string ocrPart1 = emptyPart;
            string ocrPart2 = emptyPart;
            string ocrPart3 = emptyPart;
            // With length forcing on, the customer number is cut or left-padded to exactly
            // CustomerNumberLengthInt characters; with it off the number keeps its own length.
            if (boolCustomerNumberLength == trueValue)
            {
                if (customerNumber.Length > shortCustomerNumberLengthInt)
                {
                    // Truncation keeps the rightmost characters: with length 5, "1234567" becomes
                    // Substring(2, 5) = "34567".
                    customerNumber = customerNumber.Substring(customerNumber.Length - (shortCustomerNumberLengthInt), shortCustomerNumberLengthInt);
                }
                else if (customerNumber.Length < shortCustomerNumberLengthInt)
                {
                    string customerZeros = "";
                    short customerIndex = 0;
                    // Adds one "0" per missing character: with length 5, "123" gets two zeros and
                    // becomes "00123"; an empty number becomes "00000".
                    if (0 < shortCustomerNumberLengthInt - customerNumber.Length)
                    {
                        do
                        {
                            customerZeros = customerZeros + "0";
                            customerIndex = System.Convert.ToInt16(customerIndex + 1);
                        } while (customerIndex < shortCustomerNumberLengthInt - customerNumber.Length);
                    }
                    customerNumber = customerZeros + customerNumber;
                }
            }
            // The bill number follows the same cut-or-pad rule, using BillNumberLengthInt.
            if (boolBillNumberLength == trueValue)
            {
                if (billNumber.Length > shortBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - (shortBillNumberLengthInt), shortBillNumberLengthInt);
                }
                else if (billNumber.Length < shortBillNumberLengthInt)
                {
                    string billZeros = "";
                    short billIndex = 0;
                    if (0 < shortBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            billZeros = billZeros + "0";
                            billIndex = System.Convert.ToInt16(billIndex + 1);
                        } while (billIndex < shortBillNumberLengthInt - billNumber.Length);
                    }
                    billNumber = billZeros + billNumber;
                }
            }
            // The organisation number follows the same rule, using OrganisationNumberLengthInt.
            if (boolOrganisationNumberLength == trueValue)
            {
                if (organisationNumber.Length > shortOrganisationNumberLengthInt)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - (shortOrganisationNumberLengthInt), shortOrganisationNumberLengthInt);
                }
                else if (organisationNumber.Length < shortOrganisationNumberLengthInt)
                {
                    string organisationZeros = "";
                    short organisationIndex = 0;
                    if (0 < shortOrganisationNumberLengthInt - organisationNumber.Length)
                    {
                        do
                        {
                            organisationZeros = organisationZeros + "0";
                            organisationIndex = System.Convert.ToInt16(organisationIndex + 1);
                        } while (organisationIndex < shortOrganisationNumberLengthInt - organisationNumber.Length);
                    }
                    organisationNumber = organisationZeros + organisationNumber;
                }
            }
            // Each slot takes the first enabled field whose order equals the slot number, checking
            // customer, then bill, then organisation. If two fields share an order, only the first
            // is placed. A field whose order is outside 1 to 3 is never placed, and an unfilled
            // slot stays "".
            if (boolCustomerNumber == trueValue && shortCustomerNumberOrder == 1)
            {
                ocrPart1 = customerNumber;
            }
            else if (boolBillNumber == trueValue && shortBillNumberOrder == 1)
            {
                ocrPart1 = billNumber;
            }
            else if (boolOrganisationNumber == trueValue && shortOrganisationNumberOrder == 1)
            {
                ocrPart1 = organisationNumber;
            }
            if (boolCustomerNumber == trueValue && shortCustomerNumberOrder == 2)
            {
                ocrPart2 = customerNumber;
            }
            else if (boolBillNumber == trueValue && shortBillNumberOrder == 2)
            {
                ocrPart2 = billNumber;
            }
            else if (boolOrganisationNumber == trueValue && shortOrganisationNumberOrder == 2)
            {
                ocrPart2 = organisationNumber;
            }
            if (boolCustomerNumber == trueValue && shortCustomerNumberOrder == 3)
            {
                ocrPart3 = customerNumber;
            }
            else if (boolBillNumber == trueValue && shortBillNumberOrder == 3)
            {
                ocrPart3 = billNumber;
            }
            else if (boolOrganisationNumber == trueValue && shortOrganisationNumberOrder == 3)
            {
                ocrPart3 = organisationNumber;
            }
            // Each part passes through GetIntFromString, and any part that CheckIntString rejects
            // is dropped as "" rather than failing the whole OCR.
            ocrPart1 = GetIntFromString(ocrPart1);
            ocrPart2 = GetIntFromString(ocrPart2);
            ocrPart3 = GetIntFromString(ocrPart3);
            if (CheckIntString(ocrPart1) == false)
            {
                ocrPart1 = "";
            }
            if (CheckIntString(ocrPart2) == false)
            {
                ocrPart2 = "";
            }
            if (CheckIntString(ocrPart3) == false)
            {
                ocrPart3 = "";
            }
            int partsLength = ocrPart2.Length + ocrPart3.Length + ocrPart1.Length;
            // Total length of the fixed content, the start text plus the three parts, before any
            // filler or check digits.
            short shortLength = System.Convert.ToInt16(strStartFill.Length + partsLength);
            short shortPay = 0;
            // shortPay counts the check characters that will be added later: one for the length
            // digit and one for the modulus digit.
            if (boolCheckLength == trueValue)
            {
                shortPay = 1;
            }
            else
            {
                shortPay = 0;
            }
            if (boolCheckModulus == trueValue)
            {
                shortPay = System.Convert.ToInt16(shortPay + 1);
            }
            // Filler is whatever still separates the content from LengthMin. With LengthMin 15,
            // ten content characters and both checks, 15 - (2 + 10) = 3 filler characters. A zero
            // or negative result means no filler at all.
            short shortFilled = System.Convert.ToInt16(shortLengthMin - (short)(shortPay + shortLength));
            if (shortFilled > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fill string that is too short is extended with zeros. A fill string "12"
                    // with 3 needed becomes "120".
                    if (shortFilled > stringFill.Length)
                    {
                        short fillIndex = 0;
                        int missingFill = shortFilled - stringFill.Length;
                        if (0 < missingFill)
                        {
                            do
                            {
                                stringFill = stringFill + "0";
                                fillIndex = System.Convert.ToInt16(fillIndex + 1);
                            } while (fillIndex < missingFill);
                        }
                    }
                    else
                    {
                        // A fill string that is long enough is cut to its first shortFilled
                        // characters: the default "000000000000000" with 3 needed gives "000".
                        stringFill = stringFill.Substring(0, shortFilled);
                    }
                }
                else
                {
                    stringFill = "";
                    short randomIndex = 0;
                    if (0 < shortFilled)
                    {
                        do
                        {
                            // Random filler draws each digit with randNum.Next(0, 9), whose upper
                            // bound is exclusive, so each digit is 0 to 8.
                            int randomDigit = randNum.Next(0, 9);
                            stringFill = stringFill + randomDigit.ToString();
                            randomIndex = System.Convert.ToInt16(randomIndex + 1);
                        } while (randomIndex < shortFilled);
                    }
                }
            }
            else
            {
                stringFill = "";
            }
            // GetOCRwoModCheck inserts the filler, applies LengthMax and appends the length digit
            // when enabled. The modulus digit is added below, so it always comes last.
            string ocr = GetOCRwoModCheck(strStartFill, ocrPart1, ocrPart2, ocrPart3, shortLengthMax, stringFill, shortFillPosition, boolCheckLength, boolCheckModulus);
            if (boolCheckModulus == trueValue)
            {
                // Modulus 0 appends the GetLuhn result and modulus 1 appends the GetMod11 result.
                // Any other value adds nothing, even though the length digit already counted a
                // modulus character.
                if (shortModulus == 0)
                {
                    ocr = ocr + GetLuhn(ocr);
                }
                else if (shortModulus == 1)
                {
                    string mod11 = GetMod11(ocr);
                    // When GetMod11 returns "X", one digit of the OCR is raised by one, wrapping 9
                    // to 0, so that a new check value can be computed.
                    if (mod11 == "X")
                    {
                        short digit = 0;
                        // When there is filler, its last digit is changed and the OCR is rebuilt
                        // from the parts, so the filler stays in its configured position.
                        if (stringFill.Length > 0)
                        {
                            digit = System.Convert.ToInt16(stringFill.Substring(stringFill.Length - 1, 1));
                            digit = System.Convert.ToInt16(digit + 1);
                            if (digit > 9)
                            {
                                digit = 0;
                            }
                            short newFillDigit = digit;
                            stringFill = stringFill.Substring(0, stringFill.Length - 1) + newFillDigit.ToString();
                            ocr = GetOCRwoModCheck(strStartFill, ocrPart1, ocrPart2, ocrPart3, shortLengthMax, stringFill, shortFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // Without filler, the digit third from the end is changed and the last
                            // two characters are kept. For "1234567" the 5 becomes 6, giving
                            // "1234667".
                            digit = System.Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1));
                            digit = System.Convert.ToInt16(digit + 1);
                            if (digit > 9)
                            {
                                digit = 0;
                            }
                            short newDigit = digit;
                            ocr = ocr.Substring(0, ocr.Length - 3) + newDigit.ToString() + ocr.Substring(ocr.Length - 2, 2);
                        }
                        // Only one retry is made: the recomputed GetMod11 result is appended
                        // whatever it is.
                        mod11 = GetMod11(ocr);
                    }
                    ocr = ocr + mod11;
                }
            }
            return ocr;
        }
        /// <summary>
        /// Joins the start text, parts and filler in the order FillPosition selects, caps the
        /// result at LengthMax less the reserved check characters, and appends the length digit
        /// when enabled. XCreateOCR appends the modulus digit itself.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool trueValue = true;
            string ocr = "";
            // FillPosition 0 puts the filler at the end, 1 right after the start text, 2 between
            // parts 1 and 2, and 3 between parts 2 and 3. Any other value leaves the OCR empty.
            if (intFillPosition == 0)
            {
                ocr = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                ocr = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                ocr = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                ocr = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            // One character of LengthMax is reserved for each check digit, so the final string
            // still fits: with LengthMax 12 and both checks, the body is capped at 10.
            if (boolCheckLength == trueValue)
            {
                intLengthMax = System.Convert.ToInt16(intLengthMax - 1);
            }
            if (boolCheckModulus == trueValue)
            {
                intLengthMax = System.Convert.ToInt16(intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so filler or trailing parts are lost
            // first.
            if (ocr.Length > intLengthMax)
            {
                ocr = ocr.Substring(0, intLengthMax);
            }
            // The length digit reflects the full final length, counting itself and the modulus
            // digit when that is enabled. A 10-character body with both checks gives lengthDigit
            // 12.
            if (boolCheckLength == trueValue)
            {
                short lengthDigit = System.Convert.ToInt16(ocr.Length + 1);
                if (boolCheckModulus == trueValue)
                {
                    lengthDigit = System.Convert.ToInt16(lengthDigit + 1);
                }
                if (lengthDigit < 10)
                {
                    ocr = ocr + lengthDigit.ToString();
                }
                else if (lengthDigit < 100)
                {
                    // For a two-digit length only the last digit is written: 12 appends "2". The
                    // longer branches likewise keep only the units digit.
                    ocr = ocr + lengthDigit.ToString().Substring(1, 1);
                }
                else if (lengthDigit < 1000)
                {
                    ocr = ocr + lengthDigit.ToString().Substring(2, 1);
                }
                else if (lengthDigit < 10000)
                {
                    ocr = ocr + lengthDigit.ToString().Substring(3, 1);
                }
                else if (lengthDigit < 100000)
                {
                    ocr = ocr + lengthDigit.ToString().Substring(4, 1);
                }
            }
            return ocr;
        }
        /// <summary>
        /// Inserts a row into the Log table and returns its new identity as a string, or "" when no
        /// row comes back or the insert raises a SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection2;
                command.CommandType = System.Data.CommandType.Text;
                System.DateTime timestamp = System.DateTime.Now;
                string sqlInsert = "";
                // Title and text are inlined after passing through ProperSqlString with limits of
                // 50 and 99999, the timestamp is inlined through ConvertToSqlDateTime, and only
                // the user name is a parameter. The trailing select returns the identity in the
                // same round trip.
                sqlInsert = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('"
                    + ProperSqlString(title, 50) + "', '"
                    + ProperSqlString(text, 99999) + "', '"
                    + ConvertToSqlDateTime(timestamp) + "', "
                    + "@UserName); select @@identity as IdentityNo5";
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                command.CommandText = string.Format(sqlInsert, this.Name);
                connection2.Open();
                System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
                string identityNo = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    identityNo = reader["IdentityNo5"].ToString();
                }
                return identityNo;
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                string errorResult = "";
                return errorResult;
            }
            finally
            {
                connection2.Close();
            }
        }
        /// <summary>
        /// Returns the IDs of active customer groups, with sqlString appended to the WHERE clause.
        /// The array has at least 10 entries; unused entries from the initial ten are "", and
        /// AddCustomerGroup treats a "" entry as the end of the list.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection5 = ConnectToDatabase(databaseConnection2);
            // Every starting entry is set to "" so readers of the array can find where real IDs
            // end.
            string[] customerGroups = new string[10];
            short index = 0;
            if (0 < customerGroups.Length)
            {
                do
                {
                    customerGroups[index] = "";
                    index = System.Convert.ToInt16(index + 1);
                } while (index < customerGroups.Length);
            }
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection5;
                command.CommandType = System.Data.CommandType.Text;
                string sqlSelect = "";
                // sqlString is concatenated straight after the Active filter, so it must be empty
                // or begin with a continuation such as an AND condition or an ORDER BY clause.
                sqlSelect = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                command.CommandText = string.Format(sqlSelect, this.Name);
                connection5.Open();
                System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
                int count = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // When the tenth ID is placed and another row arrives, the array is passed
                        // to IncreaseStringArray with 10 before the next write, so there is no
                        // fixed row limit.
                        if (count >= customerGroups.Length)
                        {
                            customerGroups = IncreaseStringArray(customerGroups, 10);
                        }
                        customerGroups[count] = reader["CustomerGroupID"].ToString();
                        count = System.Convert.ToInt32(count + 1);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                // On a SqlException the IDs read so far are returned, not an empty array.
                string[] errorResult = customerGroups;
                return errorResult;
            }
            finally
            {
                connection5.Close();
            }
            return customerGroups;
        }
        /// <summary>
        /// Looks up a customer group ID by exact name. The result is "-1" when no group has that
        /// name and "" when the query raises a SqlException, so callers can tell the two cases
        /// apart. The local variable holds a group ID despite its name.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
            string companyID = "";
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection2;
                command.CommandType = System.Data.CommandType.Text;
                string sqlSelect = "";
                sqlSelect = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                command.Parameters.AddWithValue("@Name", name ?? "");
                command.CommandText = string.Format(sqlSelect, this.Name);
                connection2.Open();
                System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    companyID = reader["CustomerGroupID"].ToString();
                }
                else
                {
                    companyID = "-1";
                }
                return companyID;
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                string errorResult = "";
                return errorResult;
            }
            finally
            {
                connection2.Close();
            }
        }
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            // A null array does nothing. Each group is handled in two steps, a lookup followed by
            // an insert or update, each opening and closing the shared connection.
            if (customerGroupID != null)
            {
                new System.Data.SqlClient.SqlConnection();
                System.Data.SqlClient.SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
                int index = 0;
                while (true)
                {
                    // The loop stops at the end of the array, on an empty customer ID or at the
                    // first "" group ID. Entries after a "" are never processed, which matches
                    // GetCustomerGroup's padding.
                    if (index >= customerGroupID.Length)
                        break;
                    if (customerID == "")
                        break;
                    if (customerGroupID[index] == "")
                        break;
                    string customerGroupPostID = "";
                    try
                    {
                        System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand();
                        command1.Connection = connection2;
                        command1.CommandType = System.Data.CommandType.Text;
                        string sqlSelect = "";
                        // Finds an existing link row for this group and customer, whether active
                        // or not, so that a duplicate is never inserted.
                        sqlSelect = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
                            " CustomerGroupID = @CustomerGroupID" +
                            " AND CustomerID = @CustomerID";
                        command1.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                        command1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        command1.CommandText = string.Format(sqlSelect, this.Name);
                        connection2.Open();
                        System.Data.SqlClient.SqlDataReader reader1 = command1.ExecuteReader();
                        if (reader1.HasRows)
                        {
                            reader1.Read();
                            customerGroupPostID = reader1["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (System.Data.SqlClient.SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        break;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                    // No link row means a new active one is inserted; an existing row is set back
                    // to active instead.
                    if (customerGroupPostID == "")
                    {
                        try
                        {
                            System.Data.SqlClient.SqlCommand command2 = new System.Data.SqlClient.SqlCommand();
                            command2.Connection = connection2;
                            command2.CommandType = System.Data.CommandType.Text;
                            string sqlInsert = "";
                            sqlInsert = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" +
                                "True', " +
                                "@CustomerGroupID, " +
                                "@CustomerID); select @@identity as IdentityNo6";
                            command2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                            command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            command2.CommandText = string.Format(sqlInsert, this.Name);
                            connection2.Open();
                            System.Data.SqlClient.SqlDataReader reader2 = command2.ExecuteReader();
                            string identityNo = "";
                            if (reader2.HasRows)
                            {
                                reader2.Read();
                                identityNo = reader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (System.Data.SqlClient.SqlException sqlex)
                        {
                            SqlExceptionError(sqlex);
                            // Any SqlException ends the whole loop. Groups already handled stay
                            // linked, later groups are skipped, and the failed group gets no log
                            // entry.
                            break;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Data.SqlClient.SqlCommand command3 = new System.Data.SqlClient.SqlCommand();
                            command3.Connection = connection2;
                            command3.CommandType = System.Data.CommandType.Text;
                            string sqlUpdate = "";
                            sqlUpdate = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            command3.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
                            command3.CommandText = string.Format(sqlUpdate, this.Name);
                            connection2.Open();
                            command3.ExecuteNonQuery();
                        }
                        catch (System.Data.SqlClient.SqlException sqlex)
                        {
                            SqlExceptionError(sqlex);
                            break;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                    }
                    // One Update entry is logged against the Customer table per group processed,
                    // so a customer added to three groups produces three entries.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    index = System.Convert.ToInt32(index + 1);
                }
            }
        }
        /// <summary>
        /// Records a row in SqlTransactionLog for the given table, ID and transaction type, and
        /// returns the new identity as a string. It returns "" when the user's settings turn that
        /// type off or the insert raises a SqlException.
        /// </summary>
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as "-1"; a null ID falls through and is sent as "" by the
            // parameter below.
            if (id == "")
            {
                id = "-1";
            }
            // The enum's numeric value selects a user flag: 1 Select, 2 MultiSelect, 3 Update, 4
            // MultiUpdate, 5 Insert, 6 MultiInsert, 7 Delete, 8 MultiDelete, 9 Export, 10 Print. A
            // value outside 1 to 10 is always logged.
            if ((System.Convert.ToInt16(sqlTransactionType) == 1 && loggedInUser.LogSelect == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 2 && loggedInUser.LogMultiSelect == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 3 && loggedInUser.LogUpdate == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 4 && loggedInUser.LogMultiUpdate == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 5 && loggedInUser.LogInsert == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 6 && loggedInUser.LogMultiInsert == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 7 && loggedInUser.LogDelete == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 8 && loggedInUser.LogMultiDelete == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 9 && loggedInUser.LogExport == false) ||
                (System.Convert.ToInt16(sqlTransactionType) == 10 && loggedInUser.LogPrint == false))
            {
                return "";
            }
            new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection2;
                command.CommandType = System.Data.CommandType.Text;
                string sqlInsert = "";
                // The type number and the current time are inlined as quoted text, while the table
                // name, ID and user name are parameters. The trailing select returns the identity
                // in the same round trip.
                sqlInsert = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES("
                    + "@TableName, " +
                    "@TableID, '" +
                    System.Convert.ToInt16(sqlTransactionType) + "', '" +
                    ConvertToSqlDateTime(System.DateTime.Now) + "', " +
                    "@UserName" +
                    "); select @@identity as IdentityNo7";
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                command.CommandText = string.Format(sqlInsert, this.Name);
                connection2.Open();
                System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
                string identityNo = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    identityNo = reader["IdentityNo7"].ToString();
                }
                return identityNo;
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                string errorResult = "";
                return errorResult;
            }
            finally
            {
                connection2.Close();
            }
        }
    }
}
