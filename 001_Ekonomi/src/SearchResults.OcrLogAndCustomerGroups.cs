/*
 * Builds OCR payment reference numbers for bills from a customer's stored numbers and an OCR
 * profile, and writes rows to the log, transaction-log and customer-group tables. XCreateOCR reads
 * the customer, then the active profile for the customer's company and currency, shapes the
 * pieces, and hands them to GetOCRwoModCheck before appending a check digit. Every database method
 * opens its own connection from ConnectToDatabase(databaseConnection2), closes it in a finally
 * block, and on SqlException reports through SqlExceptionError and returns a sentinel instead of
 * throwing. AddCustomerGroup consumes the ""-terminated arrays GetCustomerGroup produces and
 * records each change through InsertLogEntry, which consults the logged-in user's logging flags.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class SearchResults : Form
    {
        /// <summary>
        /// Returns "" as soon as either query raises a SqlException; a missing customer or profile
        /// row is not an error and simply leaves empty numbers or the defaults below in place. One
        /// connection object serves both queries, which works because each finally block closes it
        /// before the next Open.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string customerNumber = "";
            string organisationNumber = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                // When no customer matches, customerNumber and organisationNumber stay "", so a
                // part drawn from them later is empty, or all zeros if its length is fixed.
                if (reader.HasRows)
                {
                    reader.Read();
                    customerNumber = reader["CustomerNumber"].ToString();
                    organisationNumber = reader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }
            // Defaults used when no profile row matches: only the bill number, in slot 1, no fixed
            // lengths, a total length between 5 and 12, zero fill placed at the end, and no check
            // digits.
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
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sql = "";
                // The profile must be active and actively linked both to the customer's company
                // and to the requested currency; when several profiles match, only the first row
                // read is used, and no ORDER BY fixes which one that is.
                sql = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // Each column goes through ToString and Convert, so a NULL column becomes ""
                    // and Convert.ToBoolean or Convert.ToInt16 then throws FormatException, which
                    // the SqlException handler does not catch and which therefore reaches the
                    // caller.
                    useCustomerNumber = Convert.ToBoolean(reader["CustomerNumber"].ToString());
                    useBillNumber = Convert.ToBoolean(reader["BillNumber"].ToString());
                    useOrganisationNumber = Convert.ToBoolean(reader["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(reader["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());
                    fixCustomerNumberLength = Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
                    fixBillNumberLength = Convert.ToBoolean(reader["BillNumberLength"].ToString());
                    fixOrganisationNumberLength = Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
                    customerNumberLength = Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
                    billNumberLength = Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
                    organisationNumberLength = Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(reader["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(reader["LengthMax"].ToString());
                    startFill = reader["StartFill"].ToString();
                    fill = reader["Fill"].ToString();
                    fillPosition = Convert.ToInt16(reader["FillPosition"].ToString());
                    fillRandom = Convert.ToBoolean(reader["FillRandom"].ToString());
                    checkLength = Convert.ToBoolean(reader["CheckLength"].ToString());
                    checkModulus = Convert.ToBoolean(reader["CheckModulus"].ToString());
                    modulus = Convert.ToInt16(reader["Modulus"].ToString());
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            string part1 = "";
            string part2 = "";
            string part3 = "";
            // A fixed-length field keeps its rightmost digits when too long and is left-padded
            // with zeros when too short; with length 5, "1234567" becomes "34567" and "42" becomes
            // "00042". Fields without a fixed length keep whatever length they have.
            if (fixCustomerNumberLength)
            {
                if (customerNumber.Length > customerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLength, customerNumberLength);
                }
                else if (customerNumber.Length < customerNumberLength)
                {
                    string zeros = "";
                    for (short i = 0; i < customerNumberLength - customerNumber.Length; i = (short) (i + 1))
                    {
                        zeros = zeros + "0";
                    }
                    customerNumber = zeros + customerNumber;
                }
            }
            // Same rule for the bill number, which comes from the caller rather than from the
            // database.
            if (fixBillNumberLength)
            {
                if (billNumber.Length > billNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLength, billNumberLength);
                }
                else if (billNumber.Length < billNumberLength)
                {
                    string zeros = "";
                    for (short i = 0; i < billNumberLength - billNumber.Length; i = (short) (i + 1))
                    {
                        zeros = zeros + "0";
                    }
                    billNumber = zeros + billNumber;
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
                    string zeros = "";
                    for (short i = 0; i < organisationNumberLength - organisationNumber.Length; i = (short) (i + 1))
                    {
                        zeros = zeros + "0";
                    }
                    organisationNumber = zeros + organisationNumber;
                }
            }
            // Each of the three slots takes the first enabled field whose order equals the slot
            // number, tested as customer, bill, organisation; a field with order 0 or above 3 is
            // never placed, and when two fields share an order the later one in that sequence is
            // dropped. Slots nothing claims stay "".
            if (useCustomerNumber && customerNumberOrder == 1)
            {
                part1 = customerNumber;
            }
            else if (useBillNumber && billNumberOrder == 1)
            {
                part1 = billNumber;
            }
            else if (useOrganisationNumber && organisationNumberOrder == 1)
            {
                part1 = organisationNumber;
            }
            if (useCustomerNumber && customerNumberOrder == 2)
            {
                part2 = customerNumber;
            }
            else if (useBillNumber && billNumberOrder == 2)
            {
                part2 = billNumber;
            }
            else if (useOrganisationNumber && organisationNumberOrder == 2)
            {
                part2 = organisationNumber;
            }
            if (useCustomerNumber && customerNumberOrder == 3)
            {
                part3 = customerNumber;
            }
            else if (useBillNumber && billNumberOrder == 3)
            {
                part3 = billNumber;
            }
            else if (useOrganisationNumber && organisationNumberOrder == 3)
            {
                part3 = organisationNumber;
            }
            // Each part is passed through GetIntFromString and blanked entirely when
            // CheckIntString rejects it, so a rejected part adds nothing to the length sums below.
            part1 = this.GetIntFromString(part1);
            part2 = this.GetIntFromString(part2);
            part3 = this.GetIntFromString(part3);
            if (!this.CheckIntString(part1))
            {
                part1 = "";
            }
            if (!this.CheckIntString(part2))
            {
                part2 = "";
            }
            if (!this.CheckIntString(part3))
            {
                part3 = "";
            }
            // baseLength counts the start prefix plus all parts; checkDigits counts the one
            // position each enabled check, length digit and modulus digit, will add later.
            int partsLength = part2.Length + part3.Length + part1.Length;
            short baseLength = (short)(startFill.Length + partsLength);
            short checkDigits = 0;
            if (checkLength)
            {
                checkDigits = 1;
            }
            if (checkModulus)
            {
                checkDigits = (short)(checkDigits + 1);
            }
            // Fill only tops the number up to lengthMin. With the defaults, a bill part "123", no
            // prefix and no checks give 5 - (0 + 3) = 2 fill characters; when the parts already
            // reach lengthMin the result is zero or negative and the fill becomes "".
            short fillLength = (short)(lengthMin - ((short)(checkDigits + baseLength)));
            string mod11 = "";
            if (fillLength > 0)
            {
                // A fixed fill is cut to its first fillLength characters, or extended with zeros
                // when the profile's fill string is shorter; the default fill of fifteen zeros
                // yields "00" in the example above.
                if (!fillRandom)
                {
                    if (fillLength > fill.Length)
                    {
                        int missing = fillLength - fill.Length;
                        for (short i = 0; i < missing; i = (short) (i + 1))
                        {
                            fill = fill + "0";
                        }
                    }
                    else
                    {
                        fill = fill.Substring(0, fillLength);
                    }
                }
                else
                {
                    // Random fill draws each character from randNum.Next(0, 9); the upper bound of
                    // Random.Next is exclusive, so every character is a digit from 0 through 8.
                    fill = "";
                    for (short i = 0; i < fillLength; i = (short) (i + 1))
                    {
                        int digit = this.randNum.Next(0, 9);
                        fill = fill + digit.ToString();
                    }
                }
            }
            else
            {
                fill = "";
            }
            // GetOCRwoModCheck assembles and truncates the payload, already appends the length
            // digit when checkLength is set, and leaves room for the modulus digit that is added
            // below.
            string strOCRwoModCheck = this.GetOCRwoModCheck(startFill, part1, part2, part3, lengthMax, fill, fillPosition, checkLength, checkModulus);
            // modulus 0 appends GetLuhn's result and modulus 1 appends GetMod11's; any other
            // modulus value appends nothing even though checkModulus is set and a position was
            // reserved for it.
            if (checkModulus)
            {
                if (modulus == 0)
                {
                    strOCRwoModCheck = strOCRwoModCheck + this.GetLuhn(strOCRwoModCheck);
                }
                else if (modulus == 1)
                {
                    mod11 = this.GetMod11(strOCRwoModCheck);
                    // When GetMod11 yields "X", one digit is changed and the check recomputed: the
                    // last fill character is incremented, with 9 wrapping to 0, and the whole
                    // string rebuilt, or, when there is no fill, the third character from the end
                    // is incremented while the last two characters are kept. The second GetMod11
                    // result is appended as it comes.
                    if (mod11 == "X")
                    {
                        if (fill.Length > 0)
                        {
                            short lastDigit = (short)(Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
                            if (lastDigit > 9)
                            {
                                lastDigit = 0;
                            }
                            fill = fill.Substring(0, fill.Length - 1) + lastDigit.ToString();
                            strOCRwoModCheck = this.GetOCRwoModCheck(startFill, part1, part2, part3, lengthMax, fill, fillPosition, checkLength, true);
                        }
                        else
                        {
                            short digit = (short)(Convert.ToInt16(strOCRwoModCheck.Substring(strOCRwoModCheck.Length - 3, 1)) + 1);
                            if (digit > 9)
                            {
                                digit = 0;
                            }
                            strOCRwoModCheck = strOCRwoModCheck.Substring(0, strOCRwoModCheck.Length - 3) + digit.ToString() + strOCRwoModCheck.Substring(strOCRwoModCheck.Length - 2, 2);
                        }
                        mod11 = this.GetMod11(strOCRwoModCheck);
                    }
                    strOCRwoModCheck = strOCRwoModCheck + mod11;
                }
            }
            return strOCRwoModCheck;
        }

        /// <summary>
        /// Concatenates the prefix, the three parts and the fill, then cuts the result to
        /// intLengthMax minus one position for each enabled check, keeping the leftmost characters,
        /// and appends the length digit when boolCheckLength is set. Callers append any modulus
        /// digit themselves.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            string str = "";
            // intFillPosition places the fill: 0 at the end, 1 after the prefix, 2 after the first
            // part, 3 after the second; any other value leaves str as "". For example prefix "9",
            // parts "12" and "345", fill "00" and position 2 give "91200345".
            if (intFillPosition == 0)
            {
                str = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                str = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                str = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                str = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            if (boolCheckLength)
            {
                // Reserving these positions first keeps the finished number, check digits
                // included, within the profile's maximum; with lengthMax 12 and both checks the
                // payload may hold 10 characters.
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (str.Length > intLengthMax)
            {
                str = str.Substring(0, intLengthMax);
            }
            // The length digit is the last decimal digit of the final OCR length, counting itself
            // and any modulus digit. A 10-character payload with both checks gives 10 + 1 + 1 =
            // 12, so "2" is appended and the number is 12 long once its modulus digit follows.
            if (boolCheckLength)
            {
                short ocrLength = (short) (str.Length + 1);
                if (boolCheckModulus)
                {
                    ocrLength = (short) (ocrLength + 1);
                }
                if (ocrLength < 10)
                {
                    str = str + ocrLength.ToString();
                }
                else if (ocrLength < 100)
                {
                    str = str + ocrLength.ToString().Substring(1, 1);
                }
                else if (ocrLength < 1000)
                {
                    str = str + ocrLength.ToString().Substring(2, 1);
                }
                else if (ocrLength < 10000)
                {
                    str = str + ocrLength.ToString().Substring(3, 1);
                }
                else if (ocrLength < 100000)
                {
                    str = str + ocrLength.ToString().Substring(4, 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Inserts one row into [Log] and returns its new identity as a string, or "" when no row
        /// comes back or a SqlException occurs. The title is cut to 50 characters and the text to
        /// 99999 before binding, and the user name comes from loggedInUser.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string identity = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                string sql = "";
                // The creation time from ConvertToSqlDateTime is written into the SQL text as a
                // quoted literal, while title, text and user name are bound as parameters; the
                // trailing select of @@identity in the same batch returns the session's last
                // generated identity as the reader's first row.
                string[] textArray1 = new string[] { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '", this.ConvertToSqlDateTime(now), "', @UserName); select @@identity as IdentityNo5" };
                sql = string.Concat(textArray1);
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@Title", this.LimitLength(title, 50));
                command.Parameters.AddWithValue("@Text", this.LimitLength(text, 99999));
                command.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    identity = reader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return identity;
        }

        /// <summary>
        /// Null becomes ""; longer values keep their first maxLength characters, so
        /// LimitLength("abcdef", 4) returns "abcd".
        /// </summary>
        private string LimitLength(string value, int maxLength)
        {
            value = value ?? "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Returns the IDs of active customer groups, with sqlString appended verbatim after the
        /// Active filter, so it has to begin with a connector such as AND, or be an ORDER BY
        /// clause, or be "". The first ten slots start as "", so unfilled slots mark the end for
        /// AddCustomerGroup; on SqlException the IDs read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            int count;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string[] strArray = new string[10];
            short index = 0;
            while (index < strArray.Length)
            {
                strArray[index] = "";
                index = (short) (index + 1);
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                command.CommandText = string.Format(sql, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                count = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // The array is grown by IncreaseStringArray(strArray, 10) before writing
                        // at index count, so the eleventh ID triggers the first call.
                        if (count >= strArray.Length)
                        {
                            strArray = this.IncreaseStringArray(strArray, 10);
                        }
                        strArray[count] = reader["CustomerGroupID"].ToString();
                        count++;
                    }
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                return strArray;
            }
            finally
            {
                connection.Close();
            }
            return strArray;
        }

        /// <summary>
        /// Returns the group ID for an exact name match, "-1" when no group has that name, or ""
        /// when the query fails, so callers can tell an absent group from a database error. When
        /// several groups share the name, the first row read wins; the ID is held in companyID.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string companyID = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@Name", name ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    companyID = reader["CustomerGroupID"].ToString();
                }
                else
                {
                    companyID = "-1";
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return companyID;
        }

        /// <summary>
        /// Links a customer to each listed group, stopping at the end of the array or at the first
        /// "" entry, and does nothing when the array is null or customerID is "". An existing
        /// CustomerGroupPost row for the pair is set active again; otherwise a new active row is
        /// inserted, so repeated calls reuse the link instead of adding another. A SqlException in
        /// any step stops the loop, leaving earlier groups applied.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
                int index = 0;
                while ((index < customerGroupID.Length) && (customerID != "") && (customerGroupID[index] != ""))
                {
                    string postID = "";
                    try
                    {
                        SqlCommand selectCommand = new SqlCommand();
                        selectCommand.Connection = connection;
                        selectCommand.CommandType = CommandType.Text;
                        string selectSql = "";
                        selectSql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        selectCommand.CommandText = string.Format(selectSql, this.Name);
                        selectCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                        selectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        // The connection is opened and closed around each statement, so the
                        // lookup, the insert or update, and the log write each run on a separate
                        // open.
                        connection.Open();
                        SqlDataReader reader = selectCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            postID = reader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exception)
                    {
                        this.SqlExceptionError(exception);
                        break;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // An empty postID means the lookup found no link row for this group and
                    // customer.
                    if (postID == "")
                    {
                        try
                        {
                            SqlCommand insertCommand = new SqlCommand();
                            insertCommand.Connection = connection;
                            insertCommand.CommandType = CommandType.Text;
                            string insertSql = "";
                            insertSql = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            insertCommand.CommandText = string.Format(insertSql, this.Name);
                            insertCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                            insertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            connection.Open();
                            SqlDataReader reader = insertCommand.ExecuteReader();
                            if (reader.HasRows)
                            {
                                reader.Read();
                                string newPostID = reader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exception)
                        {
                            this.SqlExceptionError(exception);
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
                            SqlCommand updateCommand = new SqlCommand();
                            updateCommand.Connection = connection;
                            updateCommand.CommandType = CommandType.Text;
                            string updateSql = "";
                            // The update runs whether or not the row is already active.
                            updateSql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            updateCommand.CommandText = string.Format(updateSql, this.Name);
                            updateCommand.Parameters.AddWithValue("@CustomerGroupPostID", postID);
                            connection.Open();
                            updateCommand.ExecuteNonQuery();
                        }
                        catch (SqlException exception)
                        {
                            this.SqlExceptionError(exception);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    // One Update entry is logged per group processed, always for the Customer
                    // table and the customer's ID rather than the link row's ID; a break in any
                    // earlier step skips it for that group.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    index = index + 1;
                }
            }
        }

        /// <summary>
        /// Writes one row to SqlTransactionLog for a table and row ID and returns the new identity,
        /// or "" when the user's settings suppress that kind of entry or a SqlException occurs. An
        /// empty id is stored as "-1".
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }
            // The enum's underlying number picks the flag on loggedInUser: 1 select, 2
            // multi-select, 3 update, 4 multi-update, 5 insert, 6 multi-insert, 7 delete, 8
            // multi-delete, 9 export, 10 print. When the matching flag is false nothing is
            // written; numbers outside 1 to 10 are always logged.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            if (((transactionType == 1) && !this.loggedInUser.LogSelect) || (((transactionType == 2) && !this.loggedInUser.LogMultiSelect) || (((transactionType == 3) && !this.loggedInUser.LogUpdate) || (((transactionType == 4) && !this.loggedInUser.LogMultiUpdate) || (((transactionType == 5) && !this.loggedInUser.LogInsert) || (((transactionType == 6) && !this.loggedInUser.LogMultiInsert) || (((transactionType == 7) && !this.loggedInUser.LogDelete) || (((transactionType == 8) && !this.loggedInUser.LogMultiDelete) || (((transactionType == 9) && !this.loggedInUser.LogExport) || ((transactionType == 10) && !this.loggedInUser.LogPrint))))))))))
            {
                return "";
            }
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string identity = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sql = "";
                // The transaction type number and the current time are concatenated into the SQL
                // text as quoted literals, while table name, ID and user name are bound as
                // parameters.
                string[] textArray1 = new string[] { "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '", transactionType.ToString(), "', '", this.ConvertToSqlDateTime(DateTime.Now), "', @UserName", "); select @@identity as IdentityNo7" };
                sql = string.Concat(textArray1);
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    identity = reader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return identity;
        }
    }
}
