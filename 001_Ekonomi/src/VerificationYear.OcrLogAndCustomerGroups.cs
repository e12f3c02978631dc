/*
 * Builds OCR payment reference numbers from customer and bill data, writes general and
 * per-operation log rows, and manages the customer-to-group links, all through short-lived
 * connections from ConnectToDatabase. XCreateOCR reads the customer and the active OCR profile for
 * the customer's company and currency. It pads or trims each number part, orders the parts, and
 * sizes a fill. It then calls GetOCRwoModCheck to join and cap the string, and appends a Luhn or
 * mod-11 check digit. GetCustomerGroup returns an array padded with empty strings, and
 * AddCustomerGroup stops at the first empty entry. AddCustomerGroup records one InsertLogEntry row
 * for each group it links or reactivates.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Ekonomi
{
	public partial class VerificationYear : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns an empty string as soon as either lookup raises a SqlException. If the customer
        /// or a matching profile is missing, the built-in defaults below are used and missing
        /// customer values stay empty. With the defaults, only the bill number is used, in slot 1,
        /// and the minimum length is 5.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            string ocrString = "";
            string ocrString2 = "";
            string ocrString3 = "";
            // A single connection serves both queries, and each query opens and closes it in its
            // own try/finally.
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string text4 = "";
            string customerNumber = text4;
            string organisationNumber = text4;
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                // The text has no {0} placeholder, so string.Format with base.Name leaves the SQL
                // unchanged. The same pattern repeats in every query in this file.
                string extracted = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                sqlCommand.CommandText = string.Format(extracted, base.Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                // Only the first row is read, and with no row both numbers keep their empty
                // initial value.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    customerNumber = sqlDataReader["CustomerNumber"].ToString();
                    organisationNumber = sqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            // These defaults apply when no active profile row matches. They switch on only the
            // bill number, in position 1, with a length range of 5 to 12, an all-zero fill and no
            // check digits.
            bool boolCustomerNumber = false;
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short shortCustomerNumberOrder = 0;
            short shortBillNumberOrder = 1;
            short shortOrganisationNumberOrder = 0;
            bool boolLengthCustomerNumber = false;
            bool boolLengthBillNumber = false;
            bool boolLengthOrganisationNumber = false;
            short lengthCustomerNumber = 5;
            short lengthBillNumber = 5;
            short lengthOrganisationNumber = 5;
            short shortLengthMin = 5;
            short shortLengthMax = 12;
            string strStart = "";
            string strFill = "000000000000000";
            short shortFillPosition = 0;
            bool boolFillRandom = false;
            bool boolFillCheckLength = false;
            bool boolFillCheckModulus = false;
            short shortModulus = 0;
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                // Joins the profile to the customer's company and the given currency. Only
                // profiles active on all three levels qualify, and if several match, only the
                // first row returned is used.
                string extracted = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                sqlCommand.CommandText = string.Format(extracted, base.Name);
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // Each column is read through ToString and parsed, so bit columns must come
                    // back as "True" or "False" text for Convert.ToBoolean to accept them.
                    boolCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
                    shortCustomerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
                    shortBillNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
                    shortOrganisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
                    boolLengthCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
                    boolLengthBillNumber = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
                    boolLengthOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
                    lengthCustomerNumber = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
                    lengthBillNumber = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
                    lengthOrganisationNumber = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
                    shortLengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
                    shortLengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
                    strStart = sqlDataReader["StartFill"].ToString();
                    strFill = sqlDataReader["Fill"].ToString();
                    shortFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
                    boolFillCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
                    boolFillCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
                    shortModulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
                }
            }
            catch (SqlException exception2)
            {
                SqlExceptionError(exception2);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            // When a fixed length is set, each part keeps its rightmost digits or gets left-padded
            // with zeros. For example, with length 5, "1234567" becomes "34567" and "12" becomes
            // "00012".
            if (boolLengthCustomerNumber)
            {
                if (customerNumber.Length > (int)lengthCustomerNumber)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - (int)lengthCustomerNumber, (int)lengthCustomerNumber);
                }
                else if (customerNumber.Length < (int)lengthCustomerNumber)
                {
                    // The loop runs length minus current-length times, adding one leading zero
                    // each pass.
                    string zeros = "";
                    short num = 0;
                    if ((int)num < (int)(lengthCustomerNumber - (short)customerNumber.Length))
                    {
                        do
                        {
                            zeros += "0";
                            num += 1;
                        }
                        while ((int)num < (int)(lengthCustomerNumber - (short)customerNumber.Length));
                    }
                    customerNumber = zeros + customerNumber;
                }
            }
            // The bill number gets the same right-keep or zero-pad treatment, using its own length
            // setting.
            if (boolLengthBillNumber)
            {
                if (billNumber.Length > (int)lengthBillNumber)
                {
                    billNumber = billNumber.Substring(billNumber.Length - (int)lengthBillNumber, (int)lengthBillNumber);
                }
                else if (billNumber.Length < (int)lengthBillNumber)
                {
                    string zeros = "";
                    short num = 0;
                    if ((int)num < (int)(lengthBillNumber - (short)billNumber.Length))
                    {
                        do
                        {
                            zeros += "0";
                            num += 1;
                        }
                        while ((int)num < (int)(lengthBillNumber - (short)billNumber.Length));
                    }
                    billNumber = zeros + billNumber;
                }
            }
            // The organisation number gets the same treatment, using its own length setting.
            if (boolLengthOrganisationNumber)
            {
                if (organisationNumber.Length > (int)lengthOrganisationNumber)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - (int)lengthOrganisationNumber, (int)lengthOrganisationNumber);
                }
                else if (organisationNumber.Length < (int)lengthOrganisationNumber)
                {
                    string zeros = "";
                    short num = 0;
                    if ((int)num < (int)(lengthOrganisationNumber - (short)organisationNumber.Length))
                    {
                        do
                        {
                            zeros += "0";
                            num += 1;
                        }
                        while ((int)num < (int)(lengthOrganisationNumber - (short)organisationNumber.Length));
                    }
                    organisationNumber = zeros + organisationNumber;
                }
            }

            // Each of the three slots takes the first enabled field whose order matches, checked
            // in the order customer, bill, organisation. A slot with no matching field stays
            // empty.
            if (boolCustomerNumber && shortCustomerNumberOrder == 1)
            {
                ocrString = customerNumber;
            }
            else if (boolBillNumber && shortBillNumberOrder == 1)
            {
                ocrString = billNumber;
            }
            else if (boolOrganisationNumber && shortOrganisationNumberOrder == 1)
            {
                ocrString = organisationNumber;
            }
            // Slot 2 uses the same priority rule as slot 1.
            if (boolCustomerNumber && shortCustomerNumberOrder == 2)
            {
                ocrString2 = customerNumber;
            }
            else if (boolBillNumber && shortBillNumberOrder == 2)
            {
                ocrString2 = billNumber;
            }
            else if (boolOrganisationNumber && shortOrganisationNumberOrder == 2)
            {
                ocrString2 = organisationNumber;
            }
            // Slot 3 uses the same priority rule. Order values outside 1 to 3 mean the field is
            // never used.
            if (boolCustomerNumber && shortCustomerNumberOrder == 3)
            {
                ocrString3 = customerNumber;
            }
            else if (boolBillNumber && shortBillNumberOrder == 3)
            {
                ocrString3 = billNumber;
            }
            else if (boolOrganisationNumber && shortOrganisationNumberOrder == 3)
            {
                ocrString3 = organisationNumber;
            }
            // Each slot goes through GetIntFromString, and is emptied when CheckIntString rejects
            // the result, so a rejected part adds nothing to the reference.
            ocrString = GetIntFromString(ocrString);
            ocrString2 = GetIntFromString(ocrString2);
            ocrString3 = GetIntFromString(ocrString3);
            if (!CheckIntString(ocrString))
            {
                ocrString = "";
            }
            if (!CheckIntString(ocrString2))
            {
                ocrString2 = "";
            }
            if (!CheckIntString(ocrString3))
            {
                ocrString3 = "";
            }
            // The base length counts the start text and all three parts. Each enabled check digit
            // (length digit, modulus digit) adds one more place that the fill must leave room for.
            int contentLength = ocrString2.Length + ocrString3.Length + ocrString.Length;
            short baseLength = (short)(strStart.Length + contentLength);
            short checkDigits = 0;
            if (boolFillCheckLength)
            {
                checkDigits = 1;
            }
            if (boolFillCheckModulus)
            {
                checkDigits = (short)(checkDigits + 1);
            }
            // The fill only tops the reference up to the minimum length. For example, with minimum
            // 5, two content digits and only the length check on, the fill length is 5 - (1 + 2) =
            // 2.
            short fillLength = (short)(shortLengthMin - (checkDigits + baseLength));
            if (fillLength > 0)
            {
                if (!boolFillRandom)
                {
                    // A fixed fill is padded with zeros when too short and cut from the left when
                    // too long. With the default fill and a fill length of 2, the fill becomes
                    // "00".
                    if (fillLength > (short)strFill.Length)
                    {
                        short missing = (short)(fillLength - (short)strFill.Length);
                        short num = 0;
                        if ((int)num < (int)missing)
                        {
                            do
                            {
                                strFill += "0";
                                num += 1;
                            }
                            while ((int)num < (int)missing);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, (int)fillLength);
                    }
                }
                else
                {
                    // Random.Next(0, 9) returns 0 through 8, so each random fill digit is drawn
                    // from that range. It uses the shared randNum instance.
                    strFill = "";
                    short num = 0;
                    if ((int)num < (int)fillLength)
                    {
                        do
                        {
                            int value = this.randNum.Next(0, 9);
                            strFill += value.ToString();
                            num += 1;
                        }
                        while ((int)num < (int)fillLength);
                    }
                }
            }
            else
            {
                // When the parts already reach the minimum length, no fill is added at all.
                strFill = "";
            }
            // This string already holds the length digit when that option is on. The modulus digit
            // is appended below, which is why GetOCRwoModCheck keeps one place free for it.
            string ocr = GetOCRwoModCheck(strStart, ocrString, ocrString2, ocrString3, shortLengthMax, strFill, shortFillPosition, boolFillCheckLength, boolFillCheckModulus);
            // Modulus 0 appends a Luhn digit and modulus 1 appends a mod-11 digit. Any other value
            // appends nothing.
            if (boolFillCheckModulus)
            {
                if (shortModulus == 0)
                {
                    ocr += GetLuhn(ocr);
                }
                else if (shortModulus == 1)
                {
                    string mod = GetMod11(ocr);
                    // A mod-11 result of "X" cannot be written as a digit. One digit is therefore
                    // bumped by one (9 wraps to 0), which changes the checksum, and the check is
                    // computed again.
                    if (mod == "X")
                    {
                        // If there is a fill, its last digit is bumped and the whole reference is
                        // rebuilt through GetOCRwoModCheck, so the length digit is recomputed too.
                        if (strFill.Length > 0)
                        {
                            short digit = (short)(Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1)) + 1);
                            digit = ((digit <= 9) ? digit : (short)0);
                            strFill = strFill.Substring(0, strFill.Length - 1) + digit.ToString();
                            ocr = GetOCRwoModCheck(strStart, ocrString, ocrString2, ocrString3, shortLengthMax, strFill, shortFillPosition, boolFillCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the character third from the end is bumped and the
                            // last two characters are kept. Convert.ToInt16 throws a
                            // FormatException if that character is not a digit.
                            short digit = (short)(Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
                            digit = ((digit <= 9) ? digit : (short)0);
                            ocr = ocr.Substring(0, ocr.Length - 3) + digit.ToString() + ocr.Substring(ocr.Length - 2, 2);
                        }
                        // The check is computed only once more, and that second result is appended
                        // as it comes back.
                        mod = GetMod11(ocr);
                    }
                    ocr += mod;
                }
            }
            return ocr;
        }

        /// <summary>
        /// Joins the start text, the three parts and the fill in the order given by the fill
        /// position. Position 0 puts the fill last, 1 puts it first, 2 puts it after part 1 and 3
        /// puts it after part 2. Any other position leaves the text empty. The text is then capped
        /// at the maximum length, and the length digit is appended when asked for.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            string text = "";
            if (intFillPosition == 0)
            {
                text = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else
            {
                if (intFillPosition == 1)
                {
                    text = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
                }
                else
                {
                    if (intFillPosition == 2)
                    {
                        text = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
                    }
                    else
                    {
                        if (intFillPosition == 3)
                        {
                            text = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
                        }
                    }
                }
            }
            // Each enabled check digit takes one place off the maximum. For example, with a
            // maximum of 12 and both checks on, the body is cut to 10 characters.
            if (boolCheckLength)
            {
                intLengthMax -= 1;
            }
            if (boolCheckModulus)
            {
                intLengthMax -= 1;
            }
            // The cut keeps the leftmost characters, so trailing parts or a trailing fill are lost
            // first.
            if (text.Length > (int)intLengthMax)
            {
                text = text.Substring(0, (int)intLengthMax);
            }
            if (boolCheckLength)
            {
                // The counted length includes the length digit itself, plus the modulus digit that
                // the caller appends later.
                short num = (short)(text.Length + 1);
                if (boolCheckModulus)
                {
                    num += 1;
                }
                // Only the last digit of the length is written. For example, a 14-character body
                // with both checks gives 16, and "6" is appended.
                if (num < 10)
                {
                    text += num.ToString();
                }
                else
                {
                    if (num < 100)
                    {
                        text += num.ToString().Substring(1, 1);
                    }
                    else
                    {
                        if (num < 1000)
                        {
                            text += num.ToString().Substring(2, 1);
                        }
                        else
                        {
                            if (num < 10000)
                            {
                                text += num.ToString().Substring(3, 1);
                            }
                            else
                            {
                                if (num < 100000)
                                {
                                    text += num.ToString().Substring(4, 1);
                                }
                            }
                        }
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Writes one row to the Log table with the current time and the logged-in user's name. It
        /// returns the new identity value as text, "" when no row comes back, or "" on a
        /// SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string sql = "";
            string text2 = "";
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                DateTime dateTime = DateTime.Now;
                string[] values = new string[4];
                // The timestamp is spliced into the SQL as a string from ConvertToSqlDateTime,
                // while title, text and user go in as parameters.
                values[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '";
                values[1] = ConvertToSqlDateTime(dateTime);
                values[2] = "', ";
                values[3] = "@UserCreated); select @@identity as IdentityNo5";
                sql = string.Concat(values);
                sqlCommand.CommandText = string.Format(sql, base.Name);
                // The title is capped at 50 characters and the text at 99999 before binding.
                sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text2 = sqlDataReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            return text2;
        }

        /// <summary>
        /// Treats null as an empty string and keeps only the first maxLength characters. For
        /// example, LimitLength("abcdef", 4) gives "abcd".
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            value = value ?? "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Returns the IDs of active customer groups, with the caller's string appended after the
        /// Active filter. The array starts with 10 empty strings and grows in steps of 10 through
        /// IncreaseStringArray when more rows arrive.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            string[] result = new string[10];
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            // Pre-filling with "" matters because AddCustomerGroup treats the first empty entry as
            // the end of the list.
            for (short num = 0; num < (short)result.Length; num += 1)
            {
                result[(int)num] = "";
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string text = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                int index = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // The array grows just before a write would run past its end. With 12
                        // rows, it grows once at index 10.
                        if (index >= result.Length)
                        {
                            result = IncreaseStringArray(result, 10);
                        }
                        result[index] = sqlDataReader["CustomerGroupID"].ToString();
                        index++;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // On a SqlException, the IDs read so far are returned, with the untouched slots
                // still empty.
                return result;
            }
            finally
            {
                sqlConnection2.Close();
            }
            return result;
        }

        /// <summary>
        /// Looks up a group by exact name. It returns the ID, "-1" when no group has that name, or
        /// "" on a SqlException, so callers can tell "not found" from a database error.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            string result = "";
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string text = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    result = sqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    result = "-1";
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            return result;
        }

        /// <summary>
        /// Links one customer to each group ID in order, stopping at the first empty ID or at the
        /// end of the array. Nothing is done when the array is null or the customer ID is empty.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                int num = 0;
                // For each ID, the method first looks up an existing link row, then either inserts
                // a new active link or reactivates the old one. The one connection is opened and
                // closed around each step.
                while (num < customerGroupID.Length && customerID != "" && customerGroupID[num] != "")
                {
                    string text = "";
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string text2 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        sqlCommand.CommandText = string.Format(text2, base.Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            text = sqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exception)
                    {
                        SqlExceptionError(exception);
                        // Any SqlException ends the whole loop, so later groups are not processed
                        // and no log row is written for the failed group.
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // An empty result means no link exists yet for this pair.
                    if (text == "")
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            // The new link is created as active. The identity read back is held
                            // only in a local variable.
                            string text2 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            sqlCommand.CommandText = string.Format(text2, base.Name);
                            sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                            sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnection.Open();
                            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                            string text3 = "";
                            if (sqlDataReader.HasRows)
                            {
                                sqlDataReader.Read();
                                text3 = sqlDataReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exception2)
                        {
                            SqlExceptionError(exception2);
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
                            SqlCommand sqlCommand2 = new SqlCommand();
                            sqlCommand2.Connection = sqlConnection;
                            sqlCommand2.CommandType = CommandType.Text;
                            // An existing link is reused and set active again, so calling this
                            // twice for the same group does not create duplicate rows.
                            string text4 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            sqlCommand2.CommandText = string.Format(text4, base.Name);
                            sqlCommand2.Parameters.AddWithValue("@CustomerGroupPostID", text);
                            sqlConnection.Open();
                            sqlCommand2.ExecuteNonQuery();
                        }
                        catch (SqlException exception3)
                        {
                            SqlExceptionError(exception3);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                    // Each group linked or reactivated records an Update entry against the
                    // Customer table for this customer.
                    InsertLogEntry(VerificationYear.SqlTransactionType.Update, "Customer", customerID);
                    num++;
                }
            }
        }

        /// <summary>
        /// Writes one row to SqlTransactionLog unless the logged-in user's flag for this operation
        /// type is off. It returns the new identity, or "" when logging is skipped or a
        /// SqlException occurs.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is logged as "-1" so the TableID column always gets a value.
            if (id == "")
            {
                id = "-1";
            }
            // The enum's underlying number picks the flag: 1 to 10 map to select, multi-select,
            // update, multi-update, insert, multi-insert, delete, multi-delete, export and print.
            // Any other value is always logged.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            bool logEntry = true;
            if (transactionType == 1)
            {
                logEntry = this.loggedInUser.LogSelect;
            }
            else if (transactionType == 2)
            {
                logEntry = this.loggedInUser.LogMultiSelect;
            }
            else if (transactionType == 3)
            {
                logEntry = this.loggedInUser.LogUpdate;
            }
            else if (transactionType == 4)
            {
                logEntry = this.loggedInUser.LogMultiUpdate;
            }
            else if (transactionType == 5)
            {
                logEntry = this.loggedInUser.LogInsert;
            }
            else if (transactionType == 6)
            {
                logEntry = this.loggedInUser.LogMultiInsert;
            }
            else if (transactionType == 7)
            {
                logEntry = this.loggedInUser.LogDelete;
            }
            else if (transactionType == 8)
            {
                logEntry = this.loggedInUser.LogMultiDelete;
            }
            else if (transactionType == 9)
            {
                logEntry = this.loggedInUser.LogExport;
            }
            else if (transactionType == 10)
            {
                logEntry = this.loggedInUser.LogPrint;
            }
            if (!logEntry)
            {
                return "";
            }
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection2 = ConnectToDatabase(this.databaseConnection2);
            string sql = "";
            string text = "";
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string[] values = new string[5];
                // The numeric transaction type and the current time are spliced into the SQL as
                // quoted text, while table, ID and user name are bound as parameters.
                values[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '";
                values[1] = transactionType.ToString();
                values[2] = "', '";
                DateTime dateTime = DateTime.Now;
                values[3] = ConvertToSqlDateTime(dateTime);
                values[4] = "', @UserName); select @@identity as IdentityNo7";
                sql = string.Concat(values);
                sqlCommand.CommandText = string.Format(sql, base.Name);
                sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            return text;
        }
    }
}
