/*
 * Builds payment reference (OCR) strings for invoices, writes entries to two log tables, and links
 * customers to customer groups. XCreateOCR reads the customer's number and organisation number and
 * then the active OCR profile for the customer's company and currency. It trims or pads each part,
 * places up to three parts in profile order, and adds fill digits to reach the minimum length.
 * GetOCRwoModCheck assembles the string, and a Luhn or mod 11 check digit goes on last. The group
 * methods insert or reactivate CustomerGroupPost rows and log each change through InsertLogEntry.
 * Every database method opens and closes its connection around each command, so the same
 * connection object is reused for one command after another.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class FileLink : Form
    {
        /// <summary>
        /// Returns the generated reference, or "" when either query raises a SqlException, which is
        /// passed to SqlExceptionError first. If no profile row matches, the defaults below apply:
        /// the bill number alone in slot 1, minimum length 5, maximum 12, and no check digits.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // These two values stay "" when no customer row matches, so a profile that uses them
            // then has empty parts in those slots.
            string customerNumber = "";
            string organisationNumber = "";
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
                // string.Format with Name leaves the text unchanged here because the query
                // contains no placeholders; the value is passed only as a parameter.
                sqlCommand.CommandText = string.Format(cmdText, Name);
                sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // Only the first row is read; a CustomerID is expected to match a single
                    // customer.
                    sqlDataReader.Read();
                    customerNumber = sqlDataReader["CustomerNumber"].ToString();
                    organisationNumber = sqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // The connection is closed here so the same object can be opened again for the
                // profile query below.
                sqlConnection.Close();
            }

            // These defaults hold when no active profile matches, and each one is overwritten only
            // when a profile row is read.
            bool useCustomerNumber = false;
            bool useBillNumber = true;
            bool useOrganisationNumber = false;
            short customerNumberOrder = 0;
            short billNumberOrder = 1;
            short organisationNumberOrder = 0;
            bool fixCustomerNumberLength = false;
            bool fixBillNumberLength = false;
            bool fixOrganisationNumberLength = false;
            short customerNumberLength = 5;
            short billNumberLength = 5;
            short organisationNumberLength = 5;
            short lengthMin = 5;
            short lengthMax = 12;
            string startFill = "";
            string fill = "000000000000000";
            short fillPosition = 0;
            bool fillRandom = false;
            bool checkLength = false;
            bool checkModulus = false;
            short modulus = 0;
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string[] strLine = new string[3];
                // A profile qualifies only if it is active, is actively linked to the customer's
                // company, and is actively linked to the given currency; if several qualify, only
                // the first row returned is used.
                strLine[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency";
                strLine[1] = " AND Customer.CustomerID = @customerID";
                strLine[2] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                string cmdText2 = string.Concat(strLine);
                sqlCommand2.CommandText = string.Format(cmdText2, Name);
                sqlCommand2.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                if (sqlDataReader2.HasRows)
                {
                    sqlDataReader2.Read();
                    // Each column is converted through its string form, and only SqlException is
                    // caught, so a value that does not parse (for example "" from a NULL column)
                    // leaves the method as a FormatException.
                    useCustomerNumber = Convert.ToBoolean(sqlDataReader2["CustomerNumber"].ToString());
                    useBillNumber = Convert.ToBoolean(sqlDataReader2["BillNumber"].ToString());
                    useOrganisationNumber = Convert.ToBoolean(sqlDataReader2["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(sqlDataReader2["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(sqlDataReader2["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(sqlDataReader2["OrganisationNumberOrder"].ToString());
                    fixCustomerNumberLength = Convert.ToBoolean(sqlDataReader2["CustomerNumberLength"].ToString());
                    fixBillNumberLength = Convert.ToBoolean(sqlDataReader2["BillNumberLength"].ToString());
                    fixOrganisationNumberLength = Convert.ToBoolean(sqlDataReader2["OrganisationNumberLength"].ToString());
                    customerNumberLength = Convert.ToInt16(sqlDataReader2["CustomerNumberLengthInt"].ToString());
                    billNumberLength = Convert.ToInt16(sqlDataReader2["BillNumberLengthInt"].ToString());
                    organisationNumberLength = Convert.ToInt16(sqlDataReader2["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(sqlDataReader2["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(sqlDataReader2["LengthMax"].ToString());
                    startFill = sqlDataReader2["StartFill"].ToString();
                    fill = sqlDataReader2["Fill"].ToString();
                    fillPosition = Convert.ToInt16(sqlDataReader2["FillPosition"].ToString());
                    fillRandom = Convert.ToBoolean(sqlDataReader2["FillRandom"].ToString());
                    checkLength = Convert.ToBoolean(sqlDataReader2["CheckLength"].ToString());
                    checkModulus = Convert.ToBoolean(sqlDataReader2["CheckModulus"].ToString());
                    modulus = Convert.ToInt16(sqlDataReader2["Modulus"].ToString());
                }
            }
            catch (SqlException ex2)
            {
                SqlExceptionError(ex2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // A fixed length keeps the rightmost digits when the value is too long and pads with
            // zeros on the left when it is too short; with length 5, "1234567" becomes "34567" and
            // "42" becomes "00042".
            if (fixCustomerNumberLength)
            {
                if (customerNumber.Length > customerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLength, customerNumberLength);
                }
                else if (customerNumber.Length < customerNumberLength)
                {
                    customerNumber = customerNumber.PadLeft(customerNumberLength, '0');
                }
            }
            if (fixBillNumberLength)
            {
                if (billNumber.Length > billNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLength, billNumberLength);
                }
                else if (billNumber.Length < billNumberLength)
                {
                    billNumber = billNumber.PadLeft(billNumberLength, '0');
                }
            }
            if (fixOrganisationNumberLength)
            {
                if (organisationNumber.Length > organisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLength, organisationNumberLength);
                }
                else if (organisationNumber.Length < organisationNumberLength)
                {
                    organisationNumber = organisationNumber.PadLeft(organisationNumberLength, '0');
                }
            }

            // Each slot 1 to 3 takes the first enabled part, in the priority customer, bill,
            // organisation, whose order equals the slot. A part with order 0 or above 3 is left
            // out. When two parts share an order, only the higher-priority one is used.
            string firstPart = "";
            string secondPart = "";
            string thirdPart = "";
            if (useCustomerNumber && customerNumberOrder == 1)
            {
                firstPart = customerNumber;
            }
            else if (useBillNumber && billNumberOrder == 1)
            {
                firstPart = billNumber;
            }
            else if (useOrganisationNumber && organisationNumberOrder == 1)
            {
                firstPart = organisationNumber;
            }
            if (useCustomerNumber && customerNumberOrder == 2)
            {
                secondPart = customerNumber;
            }
            else if (useBillNumber && billNumberOrder == 2)
            {
                secondPart = billNumber;
            }
            else if (useOrganisationNumber && organisationNumberOrder == 2)
            {
                secondPart = organisationNumber;
            }
            if (useCustomerNumber && customerNumberOrder == 3)
            {
                thirdPart = customerNumber;
            }
            else if (useBillNumber && billNumberOrder == 3)
            {
                thirdPart = billNumber;
            }
            else if (useOrganisationNumber && organisationNumberOrder == 3)
            {
                thirdPart = organisationNumber;
            }

            // Each slot is passed through GetIntFromString, and a slot that then fails
            // CheckIntString becomes empty instead of stopping the build.
            firstPart = GetIntFromString(firstPart);
            secondPart = GetIntFromString(secondPart);
            thirdPart = GetIntFromString(thirdPart);
            if (!CheckIntString(firstPart))
            {
                firstPart = "";
            }
            if (!CheckIntString(secondPart))
            {
                secondPart = "";
            }
            if (!CheckIntString(thirdPart))
            {
                thirdPart = "";
            }

            // This is the length already committed before any fill: the start text plus the three
            // parts.
            int partsLength = secondPart.Length + thirdPart.Length + firstPart.Length;
            short usedLength = (short)(startFill.Length + partsLength);
            // One digit is reserved for the length digit and one for the modulus check digit,
            // whichever are enabled, so both count toward the minimum length.
            short checkDigitCount = 0;
            if (checkLength)
            {
                checkDigitCount = 1;
            }
            if (checkModulus)
            {
                checkDigitCount = (short)(checkDigitCount + 1);
            }
            // Fill covers whatever the parts leave short of lengthMin. For example, lengthMin 10,
            // an empty start text, parts totalling 5 and both checks on give 10 - (2 + 5) = 3 fill
            // digits. Zero or less means no fill.
            short fillLength = (short)(lengthMin - (short)(checkDigitCount + usedLength));
            if (fillLength > 0)
            {
                if (!fillRandom)
                {
                    // Fixed fill takes the profile's fill text cut to the needed length, or pads
                    // it on the right with '0' when it is shorter.
                    if (fillLength > fill.Length)
                    {
                        fill = fill.PadRight(fillLength, '0');
                    }
                    else
                    {
                        fill = fill.Substring(0, fillLength);
                    }
                }
                else
                {
                    fill = "";
                    // Random fill draws each digit separately from randNum and appends it, so the
                    // fill changes from call to call.
                    for (short i = 0; i < fillLength; i++)
                    {
                        int randomDigit = randNum.Next(0, 9);
                        fill += randomDigit.ToString();
                    }
                }
            }
            else
            {
                fill = "";
            }

            // Passing checkModulus makes GetOCRwoModCheck leave room for the digit appended below;
            // if the length digit is enabled, it is already appended in that call.
            string newOCR = GetOCRwoModCheck(startFill, firstPart, secondPart, thirdPart, lengthMax, fill, fillPosition, checkLength, checkModulus);
            if (checkModulus)
            {
                // Modulus 0 selects GetLuhn and 1 selects GetMod11. Any other value appends
                // nothing, even though room for a digit was reserved.
                if (modulus == 0)
                {
                    newOCR += GetLuhn(newOCR);
                }
                else if (modulus == 1)
                {
                    string checkDigit = GetMod11(newOCR);
                    // The result "X" means GetMod11 gave no single-digit check digit, so one digit
                    // of the reference is changed and the check digit is computed again.
                    if (checkDigit == "X")
                    {
                        // When there is fill, its last digit goes up by one, wrapping 9 to 0
                        // ("007" becomes "008"), and the reference is rebuilt with the same parts.
                        // Passing true keeps the same length reserve as the first build.
                        if (fill.Length > 0)
                        {
                            short lastFillDigit = (short)(Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
                            if (lastFillDigit > 9)
                            {
                                lastFillDigit = 0;
                            }
                            fill = fill.Substring(0, fill.Length - 1) + lastFillDigit.ToString();
                            newOCR = GetOCRwoModCheck(startFill, firstPart, secondPart, thirdPart, lengthMax, fill, fillPosition, checkLength, true);
                        }
                        else
                        {
                            // Without fill, the digit third from the end goes up by one and the
                            // last two characters are kept. For example, "1234567" becomes
                            // "1234667". The reference must then have at least three characters.
                            short changedDigit = (short)(Convert.ToInt16(newOCR.Substring(newOCR.Length - 3, 1)) + 1);
                            if (changedDigit > 9)
                            {
                                changedDigit = 0;
                            }
                            newOCR = newOCR.Substring(0, newOCR.Length - 3) + changedDigit.ToString() + newOCR.Substring(newOCR.Length - 2, 2);
                        }
                        // The check digit is computed once more and appended as returned.
                        checkDigit = GetMod11(newOCR);
                    }
                    newOCR += checkDigit;
                }
            }
            return newOCR;
        }

        /// <summary>
        /// Places the fill after everything (position 0), after the start text (1), after the first
        /// part (2) or after the second part (3); any other position gives an empty string. It then
        /// cuts the string to the maximum length, less one for each enabled check digit, and
        /// appends the length digit when asked.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            string result = "";
            if (intFillPosition == 0)
            {
                result = string.Concat(strStart, ocrString1, ocrString2, ocrString3, strFill);
            }
            else if (intFillPosition == 1)
            {
                result = string.Concat(strStart, strFill, ocrString1, ocrString2, ocrString3);
            }
            else if (intFillPosition == 2)
            {
                result = string.Concat(strStart, ocrString1, strFill, ocrString2, ocrString3);
            }
            else if (intFillPosition == 3)
            {
                result = string.Concat(strStart, ocrString1, ocrString2, strFill, ocrString3);
            }
            // Room is reserved here so that the finished reference, with its check digits, stays
            // within intLengthMax; for example, a maximum of 12 with both checks cuts the body to
            // 10 characters.
            if (boolCheckLength)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Cutting keeps the leftmost characters, so anything placed at the end (for example
            // fill at position 0) is lost first.
            if (result.Length > intLengthMax)
            {
                result = result.Substring(0, intLengthMax);
            }
            // The length digit is the last digit of the final length, counting itself and any
            // modulus digit. A 10-character body with both checks gives a total of 12, so "2" is
            // appended.
            if (boolCheckLength)
            {
                short totalLength = (short)(result.Length + 1);
                if (boolCheckModulus)
                {
                    totalLength = (short)(totalLength + 1);
                }
                if (totalLength < 10)
                {
                    result += totalLength.ToString();
                }
                else if (totalLength < 100)
                {
                    // For a two-digit total, the character at index 1 is its last digit; each
                    // later branch takes the last digit of a longer total the same way.
                    result += totalLength.ToString().Substring(1, 1);
                }
                else if (totalLength < 1000)
                {
                    result += totalLength.ToString().Substring(2, 1);
                }
                else if (totalLength < 10000)
                {
                    result += totalLength.ToString().Substring(3, 1);
                }
                else if (totalLength < 100000)
                {
                    result += totalLength.ToString().Substring(4, 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts one Log row with the title cut to 50 characters, the text cut to 99999, the
        /// current local time and the logged-in user name. Returns the new row's identity as a
        /// string, or "" on a SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string logID = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                DateTime dateTime = DateTime.Now;
                string[] strLine = new string[3];
                strLine[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@title, @text, '";
                // The timestamp is written into the SQL text as a quoted literal from
                // ConvertToSqlDateTime; the title, text and user go in as parameters.
                strLine[1] = ConvertToSqlDateTime(dateTime);
                // The trailing select returns the identity through the same reader under the alias
                // IdentityNo5, which is read below.
                strLine[2] = "', @userCreated); select @@identity as IdentityNo5";
                string cmdText = string.Concat(strLine);
                sqlCommand.CommandText = string.Format(cmdText, Name);
                sqlCommand.Parameters.AddWithValue("@title", LimitLength(title, 50));
                sqlCommand.Parameters.AddWithValue("@text", LimitLength(text, 99999));
                sqlCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    logID = sqlDataReader["IdentityNo5"].ToString();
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
            return logID;
        }

        /// <summary>
        /// Null becomes "" so the parameters above never get a null value; for example,
        /// LimitLength("abcdef", 3) returns "abc".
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
        /// Returns the IDs of active customer groups, with sqlString appended as written after the
        /// Active condition, so it must be empty or begin with a connector such as AND. Slots not
        /// filled stay "", and AddCustomerGroup reads the first "" as the end of the list. On a
        /// SqlException, the IDs read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            // The array starts with ten slots, all set to "", so the empty-string end marker is
            // there from the start.
            string[] customerGroupIDs = new string[10];
            for (short i = 0; i < customerGroupIDs.Length; i++)
            {
                customerGroupIDs[i] = "";
            }
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand.CommandText = string.Format(cmdText, Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                int index = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // IncreaseStringArray is called with 10 only when the next write would
                        // fall past the end of the array.
                        if (index >= customerGroupIDs.Length)
                        {
                            customerGroupIDs = IncreaseStringArray(customerGroupIDs, 10);
                        }
                        customerGroupIDs[index] = sqlDataReader["CustomerGroupID"].ToString();
                        index++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
            return customerGroupIDs;
        }

        /// <summary>
        /// Returns the group ID whose Name matches exactly, "-1" when no group has that name, or ""
        /// when the query fails, so callers can tell a missing group from an error.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string companyID = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                sqlCommand.CommandText = string.Format(cmdText, Name);
                sqlCommand.Parameters.AddWithValue("@name", name ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    companyID = sqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    companyID = "-1";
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
            return companyID;
        }

        /// <summary>
        /// For each group ID up to the first "" entry, makes sure an active CustomerGroupPost row
        /// links that group to the customer. An existing row is reactivated; otherwise a new row is
        /// inserted. An empty customerID does nothing. A SqlException ends the loop, and groups
        /// handled before it stay as written because no transaction is used.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                int index = 0;
                // The loop stops at the array end, at an empty customer ID, or at the first ""
                // entry, which matches the padding that GetCustomerGroup leaves.
                while (index < customerGroupID.Length && !(customerID == "") && !(customerGroupID[index] == ""))
                {
                    string customerGroupPostID = "";
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string cmdText = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID AND CustomerID = @customerID";
                        sqlCommand.CommandText = string.Format(cmdText, Name);
                        sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[index] ?? "");
                        sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            customerGroupPostID = sqlDataReader["CustomerGroupPostID"].ToString();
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

                    // An empty ID means no link row exists yet for this group and customer, so a
                    // new active row is inserted.
                    if (customerGroupPostID == "")
                    {
                        try
                        {
                            SqlCommand sqlCommand2 = new SqlCommand();
                            sqlCommand2.Connection = sqlConnection;
                            sqlCommand2.CommandType = CommandType.Text;
                            string cmdText2 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @customerGroupID, @customerID); select @@identity as IdentityNo6";
                            sqlCommand2.CommandText = string.Format(cmdText2, Name);
                            sqlCommand2.Parameters.AddWithValue("@customerGroupID", customerGroupID[index] ?? "");
                            sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
                            sqlConnection.Open();
                            sqlCommand2.ExecuteReader();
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
                            SqlCommand sqlCommand3 = new SqlCommand();
                            sqlCommand3.Connection = sqlConnection;
                            sqlCommand3.CommandType = CommandType.Text;
                            // An existing link is set active again whatever its current state, so
                            // calling this twice for the same group creates no duplicate row.
                            string cmdText3 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                            sqlCommand3.CommandText = string.Format(cmdText3, Name);
                            sqlCommand3.Parameters.AddWithValue("@customerGroupPostID", customerGroupPostID);
                            sqlConnection.Open();
                            sqlCommand3.ExecuteNonQuery();
                        }
                        catch (SqlException ex2)
                        {
                            SqlExceptionError(ex2);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                    // Each group handled is logged as an Update on the Customer table. Whether a
                    // row is written depends on the user's LogUpdate setting in InsertLogEntry.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    index++;
                }
            }
        }

        /// <summary>
        /// Looks up whether the logged-in user logs this transaction type. Values 1 to 10 map to
        /// that user's flags, and any other value always logs. An empty id is stored as "-1".
        /// Returns the new log row's identity, or "" when logging is off for this type or the
        /// insert fails.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }
            // Convert.ToInt16 uses the enum's underlying numeric value, so the cases below depend
            // on the numbers of SqlTransactionType, not on its names.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            bool logEnabled;
            switch (transactionType)
            {
                case 1:
                    logEnabled = loggedInUser.LogSelect;
                    break;
                case 2:
                    logEnabled = loggedInUser.LogMultiSelect;
                    break;
                case 3:
                    logEnabled = loggedInUser.LogUpdate;
                    break;
                case 4:
                    logEnabled = loggedInUser.LogMultiUpdate;
                    break;
                case 5:
                    logEnabled = loggedInUser.LogInsert;
                    break;
                case 6:
                    logEnabled = loggedInUser.LogMultiInsert;
                    break;
                case 7:
                    logEnabled = loggedInUser.LogDelete;
                    break;
                case 8:
                    logEnabled = loggedInUser.LogMultiDelete;
                    break;
                case 9:
                    logEnabled = loggedInUser.LogExport;
                    break;
                case 10:
                    logEnabled = loggedInUser.LogPrint;
                    break;
                default:
                    logEnabled = true;
                    break;
            }
            if (!logEnabled)
            {
                return "";
            }

            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string logID = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string[] strLine = new string[5];
                // The type number and timestamp are written into the SQL text as literals; the
                // table name, ID and user name go in as parameters.
                strLine[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@tableName, @tableID, '";
                strLine[1] = transactionType.ToString();
                strLine[2] = "', '";
                strLine[3] = ConvertToSqlDateTime(DateTime.Now);
                strLine[4] = "', @userName); select @@identity as IdentityNo7";
                string cmdText = string.Concat(strLine);
                sqlCommand.CommandText = string.Format(cmdText, Name);
                sqlCommand.Parameters.AddWithValue("@tableName", table ?? "");
                sqlCommand.Parameters.AddWithValue("@tableID", id ?? "");
                sqlCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    logID = sqlDataReader["IdentityNo7"].ToString();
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
            return logID;
        }
    }
}
