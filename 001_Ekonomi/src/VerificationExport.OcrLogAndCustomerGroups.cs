/*
 * Builds OCR payment reference strings for a customer's bill, writes rows to the Log and
 * SqlTransactionLog tables, and reads and links customer groups. XCreateOCR reads the customer's
 * numbers and the first active OCR profile matching the customer's company and currency. It then
 * trims or pads each number, places up to three of them into ordered slots, and computes how much
 * fill is needed. GetOCRwoModCheck assembles and truncates the string and may append a length
 * digit, after which XCreateOCR may append a Luhn or modulus 11 check character. Each database
 * method opens the shared databaseConnection2 through ConnectToDatabase and closes it in a finally
 * block; a SqlException goes to SqlExceptionError and becomes an empty result. AddCustomerGroup
 * calls InsertLogEntry once for each customer group it links.
 */
namespace Ekonomi
{
    #region Using

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    #endregion

    public partial class VerificationExport : Form
    {
        /// <summary>
        /// Returns "" when either query throws a SqlException. If no Customer row matches, the
        /// customer and organisation numbers stay "". If no profile matches, the defaults below
        /// apply: only the bill number is used, in slot 1, with a minimum length of 5, a maximum of
        /// 12, a fill of 15 zeros at the end, and no check characters.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            const bool TRUE = true;
            string result;
            var customerNumber = "";
            var organisationNumber = "";
            // The same connection object serves both queries, and each try block opens it and
            // closes it again in its finally block.
            var sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
            SqlDataReader sqlDataReader;
            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                const string cstrSql1 = "SELECT  CustomerNumber, OrganisationNumber " + "FROM Customer " + "WHERE CustomerID = @CustomerID";

                // The SQL text has no {0} placeholder, so formatting with Name leaves it
                // unchanged. The same holds for the other string.Format calls that pass Name.
                sqlCommand.CommandText = string.Format(cstrSql1, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection1.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                // Only the first returned row is read.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    customerNumber = sqlDataReader["CustomerNumber"].ToString();
                    organisationNumber = sqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                result = "";
                return result;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // These values are the profile defaults and are used only when the profile query
            // returns no row.
            const string resps = "";
            var boolCustomerNrFilter = false;
            var boolBillNrFilter = true;
            var boolOrgNrFilter = false;
            short int16CustomerNrOrder = 0;
            short int16BillNrOrder = 1;
            short int16OrgNrOrder = 0;
            var boolCustomerNrLengthFilter = false;
            var boolBillNrLengthFilter = false;
            var boolOrgNrLengthFilter = false;
            short int16CustomerNrLength = 5;
            short int16BillNrLength = 5;
            short int16OrgNrLength = 5;
            short shortLengthMin = 5;
            short shortLengthMax = 12;
            short int16FillLength;
            short int16Counter;
            var shortCounter1 = 0;
            var strStart = "";
            var strFill = "000000000000000";
            short shortFillPosition = 0;
            var boolFillRandom = false;
            var boolCheckLength = false;
            var boolCheckModulus = false;
            short int16Modulus = 0;
            var strLengthFilter = "";
            try
            {
                var sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                const string prstrSql2 = "SELECT OCRProfile.CustomerNumber," +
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
                                        "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " +
                                        "WHERE " +
                                        " OCRProfile.Active = 'True' " +
                                        " AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID " +
                                        " AND OCRProfileCompany.Active = 'True' " +
                                        " AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " +
                                        " AND OCRProfileCurrency.Active = 'True' " +
                                        " AND OCRProfileCurrency.Currency = @Currency" +
                                        " AND Customer.CustomerID = @CustomerID " +
                                        " AND Customer.CompanyID = OCRProfileCompany.CompanyID";

                sqlCommand1.CommandText = string.Format(prstrSql2, Name);
                sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection1.Open();
                sqlDataReader = sqlCommand1.ExecuteReader();
                // When several profiles match, only the first row is used. Each column is read as
                // text and converted, so the boolean columns must read "True" or "False" and the
                // numeric columns must read as integers. A database null becomes "", and the
                // conversion then throws a FormatException, which the SqlException handler does
                // not catch.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    boolCustomerNrFilter = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
                    boolBillNrFilter = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
                    boolOrgNrFilter = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
                    int16CustomerNrOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
                    int16BillNrOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
                    int16OrgNrOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
                    boolCustomerNrLengthFilter = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
                    boolBillNrLengthFilter = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
                    boolOrgNrLengthFilter = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
                    int16CustomerNrLength = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
                    int16BillNrLength = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
                    int16OrgNrLength = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
                    shortLengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
                    shortLengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
                    strStart = sqlDataReader["StartFill"].ToString();
                    strFill = sqlDataReader["Fill"].ToString();
                    shortFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
                    int16Modulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                result = "";
                return result;
            }
            finally
            {
                sqlConnection1.Close();
            }
            var strCustomerNr = resps;
            var strBillNr = resps;
            var strOrgNr = resps;
            // With the length filter on, a longer number keeps only its rightmost characters and a
            // shorter one is padded on the left with zeros. With a length of 5, "1234567" becomes
            // "34567" and "42" becomes "00042".
            if (boolCustomerNrLengthFilter == TRUE)
            {
                if (customerNumber.Length > int16CustomerNrLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - int16CustomerNrLength, int16CustomerNrLength);
                }
                else if (customerNumber.Length < int16CustomerNrLength)
                {
                    strLengthFilter = "";
                    shortCounter1 = 0;
                    // A do-while body always runs at least once, so this guard is what keeps it
                    // from adding a zero when no padding is needed.
                    if (0 < int16CustomerNrLength - customerNumber.Length)
                    {
                        do
                        {
                            strLengthFilter += "0";
                            shortCounter1 = (short)(shortCounter1 + 1);
                        }

                        while (shortCounter1 < int16CustomerNrLength - customerNumber.Length);
                    }

                    customerNumber = strLengthFilter + customerNumber;
                }
            }

            // The bill number follows the same rule: keep the rightmost characters, or pad zeros
            // on the left up to the profile length.
            if (boolBillNrLengthFilter == TRUE)
            {
                if (billNumber.Length > int16BillNrLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - int16BillNrLength, int16BillNrLength);
                }
                else if (billNumber.Length < int16BillNrLength)
                {
                    strLengthFilter = "";
                    shortCounter1 = 0;
                    if (0 < int16BillNrLength - billNumber.Length)
                    {
                        do
                        {
                            strLengthFilter += "0";
                            shortCounter1 = (short)(shortCounter1 + 1);
                        }

                        while (shortCounter1 < int16BillNrLength - billNumber.Length);
                    }

                    billNumber = strLengthFilter + billNumber;
                }
            }

            // The organisation number follows the same trim-or-pad rule.
            if (boolOrgNrLengthFilter == TRUE)
            {
                if (organisationNumber.Length > int16OrgNrLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - int16OrgNrLength, int16OrgNrLength);
                }
                else if (organisationNumber.Length < int16OrgNrLength)
                {
                    strLengthFilter = "";
                    shortCounter1 = 0;
                    if (0 < int16OrgNrLength - organisationNumber.Length)
                    {
                        do
                        {
                            strLengthFilter += "0";
                            shortCounter1 = (short)(shortCounter1 + 1);
                        }

                        while (shortCounter1 < int16OrgNrLength - organisationNumber.Length);
                    }

                    organisationNumber = strLengthFilter + organisationNumber;
                }
            }

            // strCustomerNr, strBillNr and strOrgNr are output slots 1, 2 and 3; they are not tied
            // to the kind of number they hold. Each slot takes the first enabled number whose
            // order equals the slot number, checking the customer, bill and organisation numbers
            // in that order. For example, bill order 1 with customer order 2 gives slot 1 the bill
            // number and slot 2 the customer number. A slot with no match stays "".
            if (boolCustomerNrFilter == TRUE && int16CustomerNrOrder == 1)
            {
                strCustomerNr = customerNumber;
            }
            else if (boolBillNrFilter == TRUE && int16BillNrOrder == 1)
            {
                strCustomerNr = billNumber;
            }
            else if (boolOrgNrFilter == TRUE && int16OrgNrOrder == 1)
            {
                strCustomerNr = organisationNumber;
            }

            // Slot 2 is chosen by the same rule, using order value 2.
            if (boolCustomerNrFilter == TRUE && int16CustomerNrOrder == 2)
            {
                strBillNr = customerNumber;
            }
            else if (boolBillNrFilter == TRUE && int16BillNrOrder == 2)
            {
                strBillNr = billNumber;
            }
            else if (boolOrgNrFilter == TRUE && int16OrgNrOrder == 2)
            {
                strBillNr = organisationNumber;
            }

            // Slot 3 is chosen by the same rule, using order value 3.
            if (boolCustomerNrFilter == TRUE && int16CustomerNrOrder == 3)
            {
                strOrgNr = customerNumber;
            }
            else if (boolBillNrFilter == TRUE && int16BillNrOrder == 3)
            {
                strOrgNr = billNumber;
            }
            else if (boolOrgNrFilter == TRUE && int16OrgNrOrder == 3)
            {
                strOrgNr = organisationNumber;
            }

            // Each slot goes through GetIntFromString. A slot that then fails CheckIntString is
            // set to "", so it adds nothing to the string.
            strCustomerNr = GetIntFromString(strCustomerNr);
            strBillNr = GetIntFromString(strBillNr);
            strOrgNr = GetIntFromString(strOrgNr);
            if (!CheckIntString(strCustomerNr))
            {
                strCustomerNr = "";
            }

            if (!CheckIntString(strBillNr))
            {
                strBillNr = "";
            }

            if (!CheckIntString(strOrgNr))
            {
                strOrgNr = "";
            }
            var intStringLength = strBillNr.Length + strOrgNr.Length + strCustomerNr.Length;
            // This is the length before fill and check characters: the start text plus the three
            // slots.
            var shortOcrStringLength = (short)(strStart.Length + intStringLength);
            shortCounter1 = 0;
            // shortCounter1 is reused here to count the reserved trailing characters, which can be
            // 0, 1 or 2.
            if (boolCheckLength)
            {
                shortCounter1 = 1;
            }

            if (boolCheckModulus)
            {
                shortCounter1 = (short)(shortCounter1 + 1);
            }
            // Fill brings the string up to the profile minimum. For example, with a minimum of 10,
            // a one-character start, 5 slot characters and both checks on, the fill length is 10 -
            // (2 + 6) = 2.
            int16FillLength = (short)(shortLengthMin - (shortCounter1 + shortOcrStringLength));
            if (int16FillLength > 0)
            {
                if (!boolFillRandom)
                {
                    // The profile's fill text is padded with zeros or cut from the left to exactly
                    // the needed length. For example, fill "123" becomes "12300" when 5 digits are
                    // needed and "12" when 2 are needed.
                    if (int16FillLength > strFill.Length)
                    {
                        var fillMissing = int16FillLength - strFill.Length;
                        shortCounter1 = 0;
                        if (0 < fillMissing)
                        {
                            do
                            {
                                strFill += "0";
                                shortCounter1 = (short)(shortCounter1 + 1);
                            }

                            while (shortCounter1 < fillMissing);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, int16FillLength);
                    }
                }
                else
                {
                    strFill = "";
                    shortCounter1 = 0;
                    if (0 < int16FillLength)
                    {
                        do
                        {
                            // Random.Next excludes its upper bound, so each generated digit is in
                            // the range 0 to 8.
                            var randomDigit = randNum.Next(0, 9);
                            strFill += randomDigit.ToString();
                            shortCounter1 = (short)(shortCounter1 + 1);
                        }

                        while (shortCounter1 < int16FillLength);
                    }
                }
            }
            else
            {
                // When the parts already reach the minimum length, no fill is added.
                strFill = "";
            }
            // Passing boolCheckModulus makes GetOCRwoModCheck reserve a place for the check
            // character appended below.
            var ocrWoModCheck = GetOCRwoModCheck(strStart, strCustomerNr, strBillNr, strOrgNr, shortLengthMax, strFill, shortFillPosition, boolCheckLength, boolCheckModulus);
            if (boolCheckModulus)
            {
                // A modulus value of 0 appends the GetLuhn result and 1 appends the GetMod11
                // result. Any other value appends nothing.
                switch (int16Modulus)
                {
                    case 0:
                        ocrWoModCheck += GetLuhn(ocrWoModCheck);
                        break;

                    case 1:
                        var mod11 = GetMod11(ocrWoModCheck);
                        // Modulus 11 can produce "X", which is not a digit. When that happens, one
                        // digit is changed: the last fill digit if there is fill, otherwise the
                        // character three places from the end. 9 wraps to 0. The check value
                        // is then computed again for the changed string.
                        if (mod11 == "X")
                        {
                            if (strFill.Length > 0)
                            {
                                int16Counter = (short)(Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1)) + 1);
                                if (int16Counter > 9)
                                {
                                    int16Counter = 0;
                                }

                                var int16Counter2 = int16Counter;
                                strFill = strFill.Substring(0, strFill.Length - 1) + int16Counter2;
                                // The string is rebuilt from its parts so that the changed fill
                                // goes through the same placement, truncation and length digit as
                                // before.
                                ocrWoModCheck = GetOCRwoModCheck(strStart, strCustomerNr, strBillNr, strOrgNr, shortLengthMax, strFill, shortFillPosition, boolCheckLength, true);
                            }
                            else
                            {
                                // This branch needs the string to have at least three characters
                                // and a digit in the third-from-last place; otherwise Substring or
                                // Convert.ToInt16 throws.
                                var int16Counter3 = (short)(Convert.ToInt16(ocrWoModCheck.Substring(ocrWoModCheck.Length - 3, 1)) + 1);
                                if (int16Counter3 > 9)
                                {
                                    int16Counter3 = 0;
                                }

                                var int16Counter4 = int16Counter3;
                                // For example, "12345678" has '6' three places from the end, so it
                                // becomes "12345778".
                                ocrWoModCheck = ocrWoModCheck.Substring(0, ocrWoModCheck.Length - 3) + int16Counter4 + ocrWoModCheck.Substring(ocrWoModCheck.Length - 2, 2);
                            }
                            mod11 = GetMod11(ocrWoModCheck);
                        }

                        // The check value is recomputed only once, so if the second result is also
                        // "X", that "X" is appended.
                        ocrWoModCheck += mod11;
                        break;
                }
            }
            return ocrWoModCheck;
        }

        /// <summary>
        /// Joins the start text, the three slots and the fill. A fill position of 0 puts the fill
        /// at the end, 1 right after the start, 2 after slot 1 and 3 after slot 2; any other
        /// position returns an empty body. The body is then truncated so the reserved check
        /// characters still fit within intLengthMax, and the length digit is appended when
        /// boolCheckLength is set.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            const bool TRUE = true;
            var strOcr = "";
            if (intFillPosition == 0)
            {
                strOcr = string.Concat(strStart, ocrString1, ocrString2, ocrString3, strFill);
            }
            else if (intFillPosition == 1)
            {
                strOcr = string.Concat(strStart, strFill, ocrString1, ocrString2, ocrString3);
            }
            else if (intFillPosition == 2)
            {
                strOcr = string.Concat(strStart, ocrString1, strFill, ocrString2, ocrString3);
            }
            else if (intFillPosition == 3)
            {
                strOcr = string.Concat(strStart, ocrString1, ocrString2, strFill, ocrString3);
            }
            // One character is reserved for each enabled check. With a maximum of 12 and both
            // checks on, the body is cut to 10 characters. intLengthMax is a value parameter, so
            // the caller's variable does not change.
            if (boolCheckLength == TRUE)
            {
                intLengthMax -= 1;
            }
            if (boolCheckModulus == TRUE)
            {
                intLengthMax -= 1;
            }
            if (strOcr.Length > intLengthMax)
            {
                strOcr = strOcr.Substring(0, intLengthMax);
            }
            if (boolCheckLength == TRUE)
            {
                // The counted length includes the length digit itself and, when enabled, the
                // modulus character appended later. Only the last digit of that count is appended.
                // For example, a 10-character body with both checks on gives 12, and "2" is
                // appended.
                var num = (short)(strOcr.Length + 1);
                if (boolCheckModulus == TRUE)
                {
                    num = (short)(num + 1);
                }
                if (num < 10)
                {
                    strOcr += num;
                }
                else if (num < 100)
                {
                    strOcr += num.ToString().Substring(1, 1);
                }
                else if (num < 1000)
                {
                    strOcr += num.ToString().Substring(2, 1);
                }
                else if (num < 10000)
                {
                    strOcr += num.ToString().Substring(3, 1);
                }
                else if (num < 100000)
                {
                    strOcr += num.ToString().Substring(4, 1);
                }
            }
            return strOcr;
        }

        /// <summary>
        /// Inserts a Log row with the title cut to 50 characters, the text cut to 99999 characters,
        /// the current time and the logged-in user's name. Returns the new identity value as text,
        /// or "" when a SqlException is thrown.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            var sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
            string result;
            var resultMessage = "";
            var identityNo5 = "";

            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                var runDate = DateTime.Now;
                const string sqlstrs6 = "INSERT INTO [Log] " +
                                        "([Title]," +
                                        "[Text]," +
                                        "[DateCreated]," +
                                        "[UserCreated]) " +
                                        "VALUES(" +
                                        "@Title, " +
                                        "@Text, " +
                                        "'{0}', " +
                                        "@UserCreated); " +
                                        "select @@identity as IdentityNo5";

                // The timestamp is written into the SQL text as a quoted value from
                // ConvertToSqlDateTime; every other value is sent as a parameter.
                var format = string.Format(sqlstrs6, ConvertToSqlDateTime(runDate));

                sqlCommand.CommandText = format;
                sqlCommand.Parameters.AddWithValue("@Title", LimitLogLength(title, 50));
                sqlCommand.Parameters.AddWithValue("@Text", LimitLogLength(text, 99999));
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                var sqlDataReader = sqlCommand.ExecuteReader();
                // The row read here comes from the trailing @@identity select, not from the
                // insert.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    identityNo5 = sqlDataReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                resultMessage = "";
                result = resultMessage;
                return result;
            }

            finally
            {
                sqlConnection1.Close();
            }
            result = identityNo5;
            return result;
        }

        /// <summary>
        /// A null value becomes "", and a longer value keeps its first maxLength characters. For
        /// example, a 60-character title with a limit of 50 keeps characters 0 to 49.
        /// </summary>
        private static string LimitLogLength(string value, int maxLength)
        {
            value = value ?? "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Returns the IDs of active customer groups that match the caller's SQL filter. The array
        /// has at least 10 entries, and the unused entries are "", which is the end marker that
        /// AddCustomerGroup stops at. On a SqlException, the array is returned with whatever was
        /// read before the error.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            var customerGroupID = new string[10];
            var sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
            short shortCounter = 0;
            // Every entry is preset to "" so that entries not filled by the query still read as
            // the end marker.
            if (0 < customerGroupID.Length)
            {
                do
                {
                    customerGroupID[shortCounter] = "";
                    shortCounter = (short)(shortCounter + 1);
                }
                while (shortCounter < customerGroupID.Length);
            }
            try
            {
                var sqlCommand = new SqlCommand();
                SqlDataReader dataReader;
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                const string prstrSql2 = "SELECT CustomerGroupID " +
                                        "FROM CustomerGroup " +
                                        "WHERE Active = 'True' " +
                                        "{0}";
                var strSql1 = prstrSql2;

                // sqlString is placed as-is after the Active condition, so it must be empty or a
                // valid continuation of the WHERE clause, such as one beginning with AND.
                sqlCommand.CommandText = string.Format(strSql1, sqlString);
                sqlConnection1.Open();
                dataReader = sqlCommand.ExecuteReader();
                var intCounter = 0;
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // When the array is full, it is passed to IncreaseStringArray with 10
                        // before the next ID is stored.
                        if (intCounter >= customerGroupID.Length)
                        {
                            customerGroupID = IncreaseStringArray(customerGroupID, 10);
                        }
                        customerGroupID[intCounter] = dataReader["CustomerGroupID"].ToString();
                        intCounter++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return customerGroupID;
            }
            finally
            {
                sqlConnection1.Close();
            }
            return customerGroupID;
        }

        /// <summary>
        /// Looks up a CustomerGroupID by customer group name and returns the first match. It returns "-1" when
        /// no customer group has that name and "" when a SqlException is thrown.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlDataReader dataReader;
            const string resps = "";
            var projectID = resps;
            var sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                const string cstrSql2 = "SELECT CustomerGroupID " +
                                            "FROM CustomerGroup " +
                                            "WHERE Name = @Name";
                var strSql1 = cstrSql2;

                sqlCommand.CommandText = string.Format(strSql1, Name);
                // A null name is sent as "", which matches only a group whose Name is empty.
                sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection1.Open();
                dataReader = sqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    projectID = dataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    projectID = "-1";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return resps;
            }
            finally
            {
                sqlConnection1.Close();
            }
            return projectID;
        }

        /// <summary>
        /// For each group ID, up to the end of the array or the first "" entry, this makes sure an
        /// active CustomerGroupPost row links that group to the customer. A missing row is
        /// inserted; an existing row is set Active. A null array or an empty customerID does
        /// nothing. A SqlException at any step stops the loop, and groups already handled stay
        /// linked.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                var num = 0;
                var sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
                // The checks run before every pass, so a "" entry ends processing even when later
                // entries hold IDs.
                while (num < customerGroupID.Length && !(customerID == "") && !(customerGroupID[num] == ""))
                {
                    const string cstrSql1 = "SELECT CustomerGroupPostID " +
                                            "FROM CustomerGroupPost " +
                                            "WHERE " +
                                            " CustomerGroupID = @CustomerGroupID " +
                                            "AND CustomerID = @CustomerID";

                    var resultMessage = "";
                    try
                    {
                        var sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection1;
                        sqlCommand.CommandType = CommandType.Text;
                        var strSql2 = cstrSql1;
                        sqlCommand.CommandText = string.Format(strSql2, Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConnection1.Open();
                        var sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            resultMessage = sqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        break;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                    // An empty resultMessage means the select found no link row for this group and
                    // customer, so one is inserted.
                    if (!(resultMessage != ""))
                    {
                        try
                        {
                            var sqlCommand2 = new SqlCommand();
                            sqlCommand2.Connection = sqlConnection1;
                            sqlCommand2.CommandType = CommandType.Text;
                            const string cstrSql3 = "INSERT INTO [CustomerGroupPost] " +
                                                    "([Active]," +
                                                    "[CustomerGroupID]," +
                                                    "[CustomerID]) " +
                                                    "VALUES(" +
                                                    "'True', " +
                                                    "@CustomerGroupID, " +
                                                    "@CustomerID); " +
                                                    "select @@identity as IdentityNo6";

                            var format = string.Format(cstrSql3, Name);

                            sqlCommand2.CommandText = format;
                            sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                            sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnection1.Open();
                            var sqlDataReader2 = sqlCommand2.ExecuteReader();
                            var s = "";
                            if (sqlDataReader2.HasRows)
                            {
                                sqlDataReader2.Read();
                                s = sqlDataReader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex2)
                        {
                            SqlExceptionError(ex2);
                            break;
                        }
                        finally
                        {
                            sqlConnection1.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            var sqlCommand3 = new SqlCommand();
                            sqlCommand3.Connection = sqlConnection1;
                            sqlCommand3.CommandType = CommandType.Text;
                            // An existing link is set Active whether or not it was already active.
                            const string resultMessage2 = "UPDATE CustomerGroupPost " +
                                                          "SET Active = 'True' " +
                                                          "WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            var format2 = string.Format(resultMessage2, Name);

                            sqlCommand3.CommandText = format2;
                            sqlCommand3.Parameters.AddWithValue("@CustomerGroupPostID", resultMessage);
                            sqlConnection1.Open();
                            sqlCommand3.ExecuteNonQuery();
                        }
                        catch (SqlException ex3)
                        {
                            SqlExceptionError(ex3);
                            break;
                        }
                        finally
                        {
                            sqlConnection1.Close();
                        }
                    }
                    // This runs only after the insert or update for this group succeeds, because
                    // each catch block leaves the loop with break first.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    num++;
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row with the table name, ID, numeric transaction type, time
        /// and user. An empty ID is stored as "-1". Returns the new identity value as text, or ""
        /// when logging is switched off for that type or a SqlException is thrown.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }
            // The enum is converted to its underlying number. Values 1 to 10 are each checked
            // against one of the logged-in user's log flags, and any other value is always logged.
            var flag = Convert.ToInt16(sqlTransactionType);
            switch (flag)
            {
                case 1:
                    if (!loggedInUser.LogSelect)
                    {
                        return "";
                    }
                    break;

                case 2:
                    if (!loggedInUser.LogMultiSelect)
                    {
                        return "";
                    }
                    break;

                case 3:
                    if (!loggedInUser.LogUpdate)
                    {
                        return "";
                    }
                    break;

                case 4:
                    if (!loggedInUser.LogMultiUpdate)
                    {
                        return "";
                    }
                    break;

                case 5:
                    if (!loggedInUser.LogInsert)
                    {
                        return "";
                    }
                    break;

                case 6:
                    if (!loggedInUser.LogMultiInsert)
                    {
                        return "";
                    }
                    break;

                case 7:
                    if (!loggedInUser.LogDelete)
                    {
                        return "";
                    }
                    break;

                case 8:
                    if (!loggedInUser.LogMultiDelete)
                    {
                        return "";
                    }
                    break;

                case 9:
                    if (!loggedInUser.LogExport)
                    {
                        return "";
                    }
                    break;

                case 10:
                    if (!loggedInUser.LogPrint)
                    {
                        return "";
                    }
                    break;
            }
            var sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
            const string resultMessage = "";
            var identityNo = "";
            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                var date = DateTime.Now;
                const string prstrSql2 = "INSERT INTO [SqlTransactionLog] " +
                                            "([TableName]," +
                                            "[TableID]," +
                                            "[SqlTransactionType]," +
                                            "[DateTime]," +
                                            "[UserName]) " +
                                            "VALUES(" +
                                            "@TableName, " +
                                            "@TableID, " +
                                            "'{0}', " +
                                            "'{1}', " +
                                            "@UserName" +
                                            "); " +
                                            "select @@identity as IdentityNo7";
                // The type number and timestamp are formatted into the SQL text as quoted values;
                // the table name, ID and user name are sent as parameters.
                var strSql3 = string.Format(prstrSql2, flag, ConvertToSqlDateTime(date));

                sqlCommand.CommandText = strSql3;
                sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                var sqlDataReader = sqlCommand.ExecuteReader();
                // The identity value comes from the trailing @@identity select in the same
                // command.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    identityNo = sqlDataReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return resultMessage;
            }
            finally
            {
                sqlConnection1.Close();
            }
            return identityNo;
        }
    }
}
