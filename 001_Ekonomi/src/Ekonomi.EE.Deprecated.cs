/*
 * Builds OCR payment reference numbers and keeps related database records for this form, all
 * against the connection in databaseConnection2, which each method opens and closes around every
 * single command. XCreateOCR reads a customer's numbers and the active OCR profile for that
 * customer's company and currency, then pads, orders and fills them. It hands the assembly to
 * GetOCRwoModCheck and appends a Luhn or modulus-11 check digit. The customer-group helpers
 * collect group IDs, then add or reactivate the customer's membership rows, writing a
 * SqlTransactionLog entry through InsertLogEntry for each group handled. LogSaveNew writes
 * free-text entries to the Log table.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class EmailCompanyAddress : Form
    {
        /// <summary>
        /// Returns the OCR string, or "" if either query raises a SqlException. Example with the
        /// built-in defaults (no profile row): bill "123" fills slot 1, the fill length is 5 - 3 =
        /// 2, so fill becomes "00" and the result is "12300" with no check digit, assuming the
        /// cleaning helpers leave "123" as it is.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // flag is always true, so each "== flag" test below is a plain check of whether the
            // setting is on.
            bool flag = true;
            new SqlConnection();
            // One connection object serves both queries; each try block opens it and its finally
            // closes it, so the second Open works.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // These stay "" when no customer row matches, so any slot that uses them ends up empty
            // rather than failing.
            string customerNumber = "";
            string organisationNumber = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string commandText = "";
                commandText = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                command.CommandText = string.Format(commandText, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Only the first row is read; CustomerID is expected to identify one customer.
                    reader.Read();
                    customerNumber = reader["CustomerNumber"].ToString();
                    organisationNumber = reader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }

            // Defaults used when no active profile matches: only the bill number, in slot 1, zero
            // fill appended at the end, total length 5 to 12, and no length or check digit.
            bool useCustomerNumber = false;
            bool useBillNumber = true;
            bool useOrganisationNumber = false;
            short customerNumberOrder = 0;
            short billNumberOrder = 1;
            short organisationNumberOrder = 0;
            bool customerNumberLength = false;
            bool billNumberLength = false;
            bool organisationNumberLength = false;
            short customerNumberLengthInt = 5;
            short billNumberLengthInt = 5;
            short organisationNumberLengthInt = 5;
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
                SqlCommand command2 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string commandText = "";
                // The profile is found through the customer's CompanyID and the requested
                // currency; profile, company link and currency link must all be Active. If several
                // profiles match, only the first row returned is used.
                commandText = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                command2.CommandText = string.Format(commandText, this.Name);
                command2.Parameters.AddWithValue("@Currency", currency ?? "");
                command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    useCustomerNumber = Convert.ToBoolean(reader2["CustomerNumber"].ToString());
                    useBillNumber = Convert.ToBoolean(reader2["BillNumber"].ToString());
                    useOrganisationNumber = Convert.ToBoolean(reader2["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(reader2["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(reader2["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(reader2["OrganisationNumberOrder"].ToString());
                    customerNumberLength = Convert.ToBoolean(reader2["CustomerNumberLength"].ToString());
                    billNumberLength = Convert.ToBoolean(reader2["BillNumberLength"].ToString());
                    organisationNumberLength = Convert.ToBoolean(reader2["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = Convert.ToInt16(reader2["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = Convert.ToInt16(reader2["BillNumberLengthInt"].ToString());
                    organisationNumberLengthInt = Convert.ToInt16(reader2["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(reader2["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(reader2["LengthMax"].ToString());
                    startFill = reader2["StartFill"].ToString();
                    fill = reader2["Fill"].ToString();
                    fillPosition = Convert.ToInt16(reader2["FillPosition"].ToString());
                    fillRandom = Convert.ToBoolean(reader2["FillRandom"].ToString());
                    checkLength = Convert.ToBoolean(reader2["CheckLength"].ToString());
                    checkModulus = Convert.ToBoolean(reader2["CheckModulus"].ToString());
                    modulus = Convert.ToInt16(reader2["Modulus"].ToString());
                }
            }
            catch (SqlException exception2)
            {
                SqlExceptionError(exception2);
                return "";
            }
            finally
            {
                connection.Close();
            }

            string part1 = "";
            string part2 = "";
            string part3 = "";
            // Length normalising keeps the rightmost digits when too long and left-pads with zeros
            // when too short. With length 5, "1234567" becomes "34567" and "42" becomes "00042".
            // The same rule repeats for bill and organisation numbers.
            if (customerNumberLength == flag)
            {
                if (customerNumber.Length > customerNumberLengthInt)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLengthInt, customerNumberLengthInt);
                }
                else if (customerNumber.Length < customerNumberLengthInt)
                {
                    string zeros = "";
                    for (short n = 0; n < customerNumberLengthInt - customerNumber.Length; n = (short) (n + 1))
                    {
                        zeros = zeros + "0";
                    }
                    customerNumber = zeros + customerNumber;
                }
            }
            if (billNumberLength == flag)
            {
                if (billNumber.Length > billNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
                }
                else if (billNumber.Length < billNumberLengthInt)
                {
                    string zeros = "";
                    for (short n = 0; n < billNumberLengthInt - billNumber.Length; n = (short) (n + 1))
                    {
                        zeros = zeros + "0";
                    }
                    billNumber = zeros + billNumber;
                }
            }
            if (organisationNumberLength == flag)
            {
                if (organisationNumber.Length > organisationNumberLengthInt)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLengthInt, organisationNumberLengthInt);
                }
                else if (organisationNumber.Length < organisationNumberLengthInt)
                {
                    string zeros = "";
                    for (short n = 0; n < organisationNumberLengthInt - organisationNumber.Length; n = (short) (n + 1))
                    {
                        zeros = zeros + "0";
                    }
                    organisationNumber = zeros + organisationNumber;
                }
            }

            // Each of the three slots takes the first number, checked in the order customer, bill,
            // organisation, whose use flag is on and whose order equals the slot. If two numbers
            // share an order, the earlier one in that list wins and the other is dropped; an order
            // outside 1 to 3 places a number nowhere.
            if ((useCustomerNumber == flag) && (customerNumberOrder == 1))
            {
                part1 = customerNumber;
            }
            else if ((useBillNumber == flag) && (billNumberOrder == 1))
            {
                part1 = billNumber;
            }
            else if ((useOrganisationNumber == flag) && (organisationNumberOrder == 1))
            {
                part1 = organisationNumber;
            }
            if ((useCustomerNumber == flag) && (customerNumberOrder == 2))
            {
                part2 = customerNumber;
            }
            else if ((useBillNumber == flag) && (billNumberOrder == 2))
            {
                part2 = billNumber;
            }
            else if ((useOrganisationNumber == flag) && (organisationNumberOrder == 2))
            {
                part2 = organisationNumber;
            }
            if ((useCustomerNumber == flag) && (customerNumberOrder == 3))
            {
                part3 = customerNumber;
            }
            else if ((useBillNumber == flag) && (billNumberOrder == 3))
            {
                part3 = billNumber;
            }
            else if ((useOrganisationNumber == flag) && (organisationNumberOrder == 3))
            {
                part3 = organisationNumber;
            }

            // Each part goes through GetIntFromString and is then cleared if CheckIntString
            // rejects it, so a rejected part adds nothing to the length sums below.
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

            // fixedLength counts the start prefix plus the chosen parts. checkDigits counts the
            // characters added later: one for the length digit and one for the modulus digit.
            int partsLength = (part2.Length + part3.Length) + part1.Length;
            short fixedLength = (short) (startFill.Length + partsLength);
            short checkDigits = 0;
            if (checkLength == flag)
            {
                checkDigits = 1;
            }
            if (checkModulus == flag)
            {
                checkDigits = (short) (checkDigits + 1);
            }
            // Fill tops the number up to lengthMin. Example: lengthMin 8, start "" and parts of 3
            // characters with both checks on gives 8 - (2 + 3) = 3 fill characters. Zero or a
            // negative result means no fill.
            short fillLength = (short) (lengthMin - ((short) (checkDigits + fixedLength)));
            if (fillLength > 0)
            {
                // A fixed fill pattern is cut to the needed length from its left end, or padded
                // with "0" on the right when the pattern is shorter.
                if (!fillRandom)
                {
                    if (fillLength > fill.Length)
                    {
                        short missing = (short) (fillLength - fill.Length);
                        for (short n = 0; n < missing; n = (short) (n + 1))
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
                    // Random fill builds one digit at a time from randNum, a shared generator, so
                    // the same inputs can give a different OCR on each call.
                    fill = "";
                    for (short n = 0; n < fillLength; n = (short) (n + 1))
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

            // The maximum length and the length digit are handled inside GetOCRwoModCheck; only
            // the modulus digit is added here, after it.
            string ocr = this.GetOCRwoModCheck(startFill, part1, part2, part3, lengthMax, fill, fillPosition, checkLength, checkModulus);
            if (checkModulus == flag)
            {
                // Modulus 0 selects the Luhn digit and 1 selects modulus 11; any other value
                // appends nothing even when checkModulus is on.
                if (modulus == 0)
                {
                    ocr = ocr + this.GetLuhn(ocr);
                }
                else if (modulus == 1)
                {
                    string checkDigit = this.GetMod11(ocr);
                    // When GetMod11 returns "X", a digit of the number is bumped by one (9 wraps
                    // to 0) and the check digit is computed again. With fill present the last fill
                    // digit changes and the whole string is rebuilt, so truncation and the length
                    // digit are reapplied.
                    if (checkDigit == "X")
                    {
                        if (fill.Length > 0)
                        {
                            short lastDigit = (short) (Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
                            if (lastDigit > 9)
                            {
                                lastDigit = 0;
                            }
                            fill = fill.Substring(0, fill.Length - 1) + lastDigit.ToString();
                            ocr = this.GetOCRwoModCheck(startFill, part1, part2, part3, lengthMax, fill, fillPosition, checkLength, true);
                        }
                        else
                        {
                            // Without fill, the third character from the end is changed and the
                            // last two are kept; with a length digit present those two are the
                            // last payload digit and the length digit.
                            short digit = (short) (Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
                            if (digit > 9)
                            {
                                digit = 0;
                            }
                            ocr = ocr.Substring(0, ocr.Length - 3) + digit.ToString() + ocr.Substring(ocr.Length - 2, 2);
                        }
                        checkDigit = this.GetMod11(ocr);
                    }
                    // The recomputed digit is appended as returned, without a second check for
                    // "X".
                    ocr = ocr + checkDigit;
                }
            }
            return ocr;
        }

        /// <summary>
        /// Joins prefix, parts and fill in the order chosen by intFillPosition, trims to the
        /// maximum length less room for the check characters, then appends the length digit if
        /// enabled. The modulus digit is left to the caller.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool flag = true;
            string ocr = "";
            // Positions 0 to 3 place the fill after all parts, before part 1, after part 1 or
            // after part 2. Any other value leaves ocr as "", so the result is only a possible
            // length digit.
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
            // One character is reserved per enabled check so the finished number never exceeds
            // intLengthMax. Example: max 12 with both checks allows 10 payload characters.
            if (boolCheckLength == flag)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            if (boolCheckModulus == flag)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so a fill at position 0, or the last
            // parts, are the first to be cut.
            if (ocr.Length > intLengthMax)
            {
                ocr = ocr.Substring(0, intLengthMax);
            }
            // The length digit is the units digit of the final length, counting itself and any
            // modulus digit. Example: 10 payload characters with both checks gives 12, so "2" is
            // appended; 5 characters with the length check only gives 6.
            if (boolCheckLength == flag)
            {
                short totalLength = (short) (ocr.Length + 1);
                if (boolCheckModulus == flag)
                {
                    totalLength = (short) (totalLength + 1);
                }
                if (totalLength < 10)
                {
                    ocr = ocr + totalLength.ToString();
                }
                else if (totalLength < 100)
                {
                    ocr = ocr + totalLength.ToString().Substring(1, 1);
                }
                else if (totalLength < 1000)
                {
                    ocr = ocr + totalLength.ToString().Substring(2, 1);
                }
                else if (totalLength < 10000)
                {
                    ocr = ocr + totalLength.ToString().Substring(3, 1);
                }
                else if (totalLength < 100000)
                {
                    ocr = ocr + totalLength.ToString().Substring(4, 1);
                }
            }
            return ocr;
        }

        /// <summary>
        /// Inserts a Log row stamped with the current time and the logged-in user and returns the
        /// new identity as a string, or "" on a SQL error or when no row comes back.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string buttonName = "";
            try
            {
                SqlCommand command4 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                DateTime now = DateTime.Now;
                string commandText = "";
                string logTitle = title ?? "";
                // Title is cut to 50 characters and text to 99999, so longer input is stored
                // truncated.
                if (logTitle.Length > 50)
                {
                    logTitle = logTitle.Substring(0, 50);
                }
                string logText = text ?? "";
                if (logText.Length > 99999)
                {
                    logText = logText.Substring(0, 99999);
                }
                // The timestamp is written into the SQL text via ConvertToSqlDateTime, while the
                // user values go in as parameters. The trailing select @@identity returns the
                // inserted ID in the same round trip.
                commandText = string.Concat(new object[] { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '", this.ConvertToSqlDateTime(now), "', @UserCreated); select @@identity as IdentityNo5" });
                command4.CommandText = string.Format(commandText, this.Name);
                command4.Parameters.AddWithValue("@Title", logTitle);
                command4.Parameters.AddWithValue("@Text", logText);
                command4.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader = command4.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    buttonName = reader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return buttonName;
        }

        /// <summary>
        /// sqlString is appended right after the Active filter, so it must start with a joining
        /// keyword such as AND or ORDER BY, or be "".
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // Unused slots hold "" instead of null. AddCustomerGroup stops at the first "", so the
            // filled entries form a prefix ended by the first empty slot.
            string[] strArray = new string[10];
            for (short num = 0; num < strArray.Length; num = (short) (num + 1))
            {
                strArray[num] = "";
            }
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string commandText = "";
                commandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                command.CommandText = string.Format(commandText, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                int num2 = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // The array grows via IncreaseStringArray with 10 as the increment
                        // whenever the next index would pass its end.
                        if (num2 >= strArray.Length)
                        {
                            strArray = this.IncreaseStringArray(strArray, 10);
                        }
                        strArray[num2] = reader["CustomerGroupID"].ToString();
                        num2++;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // On a SQL error the IDs read so far are still returned, with the rest left as "".
                return strArray;
            }
            finally
            {
                connection.Close();
            }
            return strArray;
        }

        /// <summary>
        /// Looks up a CustomerGroupID by customer group name. Returns "-1" when no customer group matches and "" on a
        /// SQL error, so callers can tell the two cases apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str = "";
            try
            {
                SqlCommand command3 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string commandText = "";
                commandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                command3.CommandText = string.Format(commandText, this.Name);
                command3.Parameters.AddWithValue("@Name", name ?? "");
                connection.Open();
                SqlDataReader reader2 = command3.ExecuteReader();
                if (reader2.HasRows)
                {
                    // If several groups share the name, only the first row's ID is returned.
                    reader2.Read();
                    str = reader2["CustomerGroupID"].ToString();
                }
                else
                {
                    str = "-1";
                }
            }
            catch (SqlException exception2)
            {
                SqlExceptionError(exception2);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return str;
        }

        /// <summary>
        /// For each group ID, a membership row that already exists is set Active; otherwise a new
        /// active row is inserted. Processing stops at the end of the array, at the first "" entry,
        /// if customerID is "", or at the first SQL error.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                new SqlConnection();
                SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
                int num = 0;
                while ((customerGroupID.Length != 0) && (customerID != "") && (num < customerGroupID.Length) && (customerGroupID[num] != ""))
                {
                    string str = "";
                    try
                    {
                        SqlCommand command4 = new SqlCommand {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        string commandText = "";
                        // The lookup ignores Active, so an inactive membership is found and
                        // reactivated rather than duplicated.
                        commandText = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        command4.CommandText = string.Format(commandText, this.Name);
                        command4.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                        command4.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        connection.Open();
                        SqlDataReader reader3 = command4.ExecuteReader();
                        if (reader3.HasRows)
                        {
                            reader3.Read();
                            str = reader3["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exception)
                    {
                        SqlExceptionError(exception);
                        // break leaves the whole loop, so groups after a failing one are skipped
                        // and no log entry is written for the failed one.
                        break;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // str is still "" here only when no membership row exists.
                    if (str == "")
                    {
                        try
                        {
                            SqlCommand command3 = new SqlCommand {
                                Connection = connection,
                                CommandType = CommandType.Text
                            };
                            string str3 = "";
                            str3 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            command3.CommandText = string.Format(str3, this.Name);
                            command3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                            command3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            connection.Open();
                            SqlDataReader reader2 = command3.ExecuteReader();
                            string newPostID = "";
                            if (reader2.HasRows)
                            {
                                reader2.Read();
                                newPostID = reader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exception2)
                        {
                            SqlExceptionError(exception2);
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
                            SqlCommand command = new SqlCommand {
                                Connection = connection,
                                CommandType = CommandType.Text
                            };
                            string text2 = "";
                            text2 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            command.CommandText = string.Format(text2, this.Name);
                            command.Parameters.AddWithValue("@CustomerGroupPostID", str);
                            connection.Open();
                            int num2 = command.ExecuteNonQuery();
                        }
                        catch (SqlException exception3)
                        {
                            SqlExceptionError(exception3);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    // An Update on the Customer table is logged once for each group processed, not
                    // once per call.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    num++;
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row when the logged-in user's setting for that kind of action
        /// is on. Returns the new identity, or "" when logging is off for that kind or a SQL error
        /// occurs.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1" so the row still has a TableID.
            if (id == "")
            {
                id = "-1";
            }
            // The enum is turned into its number, which picks the user setting below and is also
            // stored as the type. Values 1 to 10 map to select, multi-select, update,
            // multi-update, insert, multi-insert, delete, multi-delete, export and print.
            short num2 = Convert.ToInt16(sqlTransactionType);
            // Numbers without a case here match no setting and always get logged.
            switch (num2)
            {
                case 1:
                    if (this.loggedInUser.LogSelect)
                    {
                        break;
                    }
                    return "";

                case 2:
                    if (this.loggedInUser.LogMultiSelect)
                    {
                        break;
                    }
                    return "";

                case 3:
                    if (this.loggedInUser.LogUpdate)
                    {
                        break;
                    }
                    return "";

                case 4:
                    if (this.loggedInUser.LogMultiUpdate)
                    {
                        break;
                    }
                    return "";

                case 5:
                    if (this.loggedInUser.LogInsert)
                    {
                        break;
                    }
                    return "";

                case 6:
                    if (this.loggedInUser.LogMultiInsert)
                    {
                        break;
                    }
                    return "";

                case 7:
                    if (this.loggedInUser.LogDelete)
                    {
                        break;
                    }
                    return "";

                case 8:
                    if (this.loggedInUser.LogMultiDelete)
                    {
                        break;
                    }
                    return "";

                case 9:
                    if (this.loggedInUser.LogExport)
                    {
                        break;
                    }
                    return "";

                // Same rule as the other cases, written as an early return when the print setting
                // is off.
                case 10:
                    if (!this.loggedInUser.LogPrint)
                    {
                        return "";
                    }
                    break;
            }
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str2 = "";
            try
            {
                SqlCommand command3 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string commandText = "";
                // As in LogSaveNew, the time is written into the SQL text, the other values go in
                // as parameters, and @@identity returns the new row ID.
                commandText = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, @SqlTransactionType, '" + this.ConvertToSqlDateTime(DateTime.Now) + "', @UserName); select @@identity as IdentityNo7";
                command3.CommandText = string.Format(commandText, this.Name);
                command3.Parameters.AddWithValue("@TableName", table ?? "");
                command3.Parameters.AddWithValue("@TableID", id ?? "");
                command3.Parameters.AddWithValue("@SqlTransactionType", num2.ToString());
                command3.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader2 = command3.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    str2 = reader2["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return str2;
        }
    }
}
