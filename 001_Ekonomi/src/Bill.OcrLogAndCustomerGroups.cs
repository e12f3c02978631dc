/*
 * Builds a digit reference string (the OCR value) for a bill and keeps audit and customer-group
 * rows in the database, as part of the Bill form. XCreateOCR reads the customer's numbers and the
 * active OCR profile for the customer's company and currency. It then trims, pads, orders and
 * fills those numbers, and hands the pieces to GetOCRwoModCheck before appending a modulus check
 * character. The other methods each run one statement on a connection from databaseConnection2 and
 * close it in a finally block. On SqlException they report through SqlExceptionError and return ""
 * or whatever they have read so far. AddCustomerGroup consumes the ""-terminated arrays that
 * GetCustomerGroup produces and records each change through InsertLogEntry, which writes only when
 * the logged-in user's log flag for that transaction type is set.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class Bill : Form
    {
        /// <summary>
        /// Returns "" if either lookup raises SqlException. A profile value that Convert.ToBoolean
        /// or Convert.ToInt16 cannot parse throws instead and reaches the caller. Both queries
        /// reuse the same connection, which is opened before and closed after each one.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;
            new SqlConnection();
            string strStart = "";
            // Both numbers stay "" when no customer row matches. They then add nothing to the
            // reference unless length forcing pads them to a run of zeros.
            string customerNumber = strStart;
            string organisationNumber = strStart;
            SqlConnection conn = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID"
                };
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Only the first matching row is read.
                    reader.Read();
                    customerNumber = reader["CustomerNumber"].ToString();
                    organisationNumber = reader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }
            // These defaults apply when no active profile matches: only the bill number, in slot
            // 1, with no per-field length forcing, a minimum of 5 and a maximum of 12 characters,
            // zero fill at the end, and no check characters.
            bool boolCustomerNumber = false;
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short intCustomerNumberOrder = 0;
            short intBillNumberOrder = 1;
            short intOrganisationNumberOrder = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;
            short intCustomerNumberLength = 5;
            short intBillNumberLength = 5;
            short intOrganisationNumberLength = 5;
            short intLengthMin = 5;
            short intLengthMax = 12;
            string strStartFill = "";
            string strFill = "000000000000000";
            short intFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short intModulus = 0;
            try
            {
                SqlCommand command2 = new SqlCommand {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID"
                };
                command2.Parameters.AddWithValue("@Currency", currency ?? "");
                command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                conn.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                // A profile counts only if the profile, its company link and its currency link are
                // all Active and the company is the customer's. If several match, only the first
                // row the server returns is used.
                if (reader2.HasRows)
                {
                    reader2.Read();
                    boolCustomerNumber = Convert.ToBoolean(reader2["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(reader2["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(reader2["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = Convert.ToInt16(reader2["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(reader2["BillNumberOrder"].ToString());
                    intOrganisationNumberOrder = Convert.ToInt16(reader2["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(reader2["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(reader2["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(reader2["OrganisationNumberLength"].ToString());
                    intCustomerNumberLength = Convert.ToInt16(reader2["CustomerNumberLengthInt"].ToString());
                    intBillNumberLength = Convert.ToInt16(reader2["BillNumberLengthInt"].ToString());
                    intOrganisationNumberLength = Convert.ToInt16(reader2["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(reader2["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(reader2["LengthMax"].ToString());
                    strStartFill = reader2["StartFill"].ToString();
                    strFill = reader2["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(reader2["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(reader2["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(reader2["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(reader2["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(reader2["Modulus"].ToString());
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return "";
            }
            finally
            {
                conn.Close();
            }
            strStart = "";
            string intNummberString = strStart;
            string strInt2 = strStart;
            string strInt3 = strStart;
            // Length forcing keeps the rightmost N characters or left-pads with zeros. For
            // example, N = 5 turns "1234567" into "34567" and "42" into "00042". The bill and
            // organisation numbers below follow the same rule.
            if (boolCustomerNumberLength == boolTrue)
            {
                if (customerNumber.Length > intCustomerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - intCustomerNumberLength, intCustomerNumberLength);
                }
                else if (customerNumber.Length < intCustomerNumberLength)
                {
                    string strZeros = "";
                    for (short i = 0; i < (intCustomerNumberLength - customerNumber.Length); i = (short) (i + 1))
                    {
                        strZeros = strZeros + "0";
                    }
                    customerNumber = strZeros + customerNumber;
                }
            }
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > intBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLength, intBillNumberLength);
                }
                else if (billNumber.Length < intBillNumberLength)
                {
                    string strZeros = "";
                    for (short j = 0; j < (intBillNumberLength - billNumber.Length); j = (short) (j + 1))
                    {
                        strZeros = strZeros + "0";
                    }
                    billNumber = strZeros + billNumber;
                }
            }
            if (boolOrganisationNumberLength == boolTrue)
            {
                if (organisationNumber.Length > intOrganisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - intOrganisationNumberLength, intOrganisationNumberLength);
                }
                else if (organisationNumber.Length < intOrganisationNumberLength)
                {
                    string strZeros = "";
                    for (short k = 0; k < (intOrganisationNumberLength - organisationNumber.Length); k = (short) (k + 1))
                    {
                        strZeros = strZeros + "0";
                    }
                    organisationNumber = strZeros + organisationNumber;
                }
            }
            // Each of the three slots takes the first enabled field whose order equals the slot
            // number, checked in the priority customer, bill, organisation. A field whose order is
            // outside 1..3, or whose slot is already taken by a higher-priority field, is left
            // out. An unfilled slot stays "".
            if ((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 1))
            {
                intNummberString = customerNumber;
            }
            else if ((boolBillNumber == boolTrue) && (intBillNumberOrder == 1))
            {
                intNummberString = billNumber;
            }
            else if ((boolOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 1))
            {
                intNummberString = organisationNumber;
            }
            if ((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 2))
            {
                strInt2 = customerNumber;
            }
            else if ((boolBillNumber == boolTrue) && (intBillNumberOrder == 2))
            {
                strInt2 = billNumber;
            }
            else if ((boolOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 2))
            {
                strInt2 = organisationNumber;
            }
            if ((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 3))
            {
                strInt3 = customerNumber;
            }
            else if ((boolBillNumber == boolTrue) && (intBillNumberOrder == 3))
            {
                strInt3 = billNumber;
            }
            else if ((boolOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 3))
            {
                strInt3 = organisationNumber;
            }
            // A slot that CheckIntString rejects after GetIntFromString is blanked, so that field
            // drops out of the reference rather than stopping it.
            intNummberString = GetIntFromString(intNummberString);
            strInt2 = GetIntFromString(strInt2);
            strInt3 = GetIntFromString(strInt3);
            if (!CheckIntString(intNummberString))
            {
                intNummberString = "";
            }
            if (!CheckIntString(strInt2))
            {
                strInt2 = "";
            }
            if (!CheckIntString(strInt3))
            {
                strInt3 = "";
            }
            int intNumbersLength = (strInt2.Length + strInt3.Length) + intNummberString.Length;
            // intOcrLength counts the start fill plus the three slots, before fill and check
            // characters are added.
            short intOcrLength = (short) (strStartFill.Length + intNumbersLength);
            short intCheckDigits = 0;
            // Each enabled check (length digit, modulus digit) reserves one character of the
            // minimum length.
            if (boolCheckLength == boolTrue)
            {
                intCheckDigits = 1;
            }
            if (boolCheckModulus == boolTrue)
            {
                intCheckDigits = (short) (intCheckDigits + 1);
            }
            // The fill brings the total up to intLengthMin. For example, with LengthMin 10, no
            // start fill, one slot "00042" and both checks on, the fill length is 10 - (2 + 5) =
            // 3, so the fill "000000000000000" is cut to "000". A result of zero or less means no
            // fill at all.
            short intFillLength = (short) (intLengthMin - ((short) (intCheckDigits + intOcrLength)));
            if (intFillLength > 0)
            {
                if (!boolFillRandom)
                {
                    // A fixed fill shorter than needed is extended with trailing zeros. A longer
                    // one keeps only its first intFillLength characters.
                    if (intFillLength > strFill.Length)
                    {
                        short intZeros = (short) (intFillLength - strFill.Length);
                        for (short m = 0; m < intZeros; m = (short) (m + 1))
                        {
                            strFill = strFill + "0";
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, intFillLength);
                    }
                }
                else
                {
                    strFill = "";
                    // Each random digit comes from randNum.Next(0, 9), which returns 0 through 8.
                    for (short n = 0; n < intFillLength; n = (short) (n + 1))
                    {
                        int digit = this.randNum.Next(0, 9);
                        strFill = strFill + digit.ToString();
                    }
                }
            }
            else
            {
                strFill = "";
            }
            // Continuing the example with fill position 0 and LengthMax 12, the body is
            // "00042000". The length digit is the last digit of 8 + 1 + 1 = 10, so "000420000"
            // results, and the modulus character added below makes 10 characters.
            string ocr = this.GetOCRwoModCheck(strStartFill, intNummberString, strInt2, strInt3, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
            // Modulus 0 appends whatever GetLuhn returns for the whole string and Modulus 1 uses
            // GetMod11. Any other Modulus value appends no check character.
            if (boolCheckModulus == boolTrue)
            {
                if (intModulus == 0)
                {
                    ocr = ocr + this.GetLuhn(ocr);
                }
                else if (intModulus == 1)
                {
                    string strMod = this.GetMod11(ocr);
                    // When GetMod11 returns "X", one digit of the reference is changed and the
                    // check is computed again. The second result is appended as it is, with no
                    // further retry.
                    if (strMod == "X")
                    {
                        // With fill present, the last fill digit is incremented, with 9 wrapping
                        // to 0. The string is then rebuilt, so truncation and the length digit are
                        // applied again.
                        if (strFill.Length > 0)
                        {
                            short lastFillDigit = (short) (Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1)) + 1);
                            lastFillDigit = (lastFillDigit > 9) ? ((short) 0) : lastFillDigit;
                            strFill = strFill.Substring(0, strFill.Length - 1) + lastFillDigit;
                            ocr = this.GetOCRwoModCheck(strStartFill, intNummberString, strInt2, strInt3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // Without fill, the digit third from the end is incremented with the
                            // same wrap, so "1234567" becomes "1234667". Convert.ToInt16 throws if
                            // that character is not a digit, and Substring throws if ocr has fewer
                            // than three characters.
                            short changedDigit = (short) (Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
                            changedDigit = (changedDigit > 9) ? ((short) 0) : changedDigit;
                            ocr = ocr.Substring(0, ocr.Length - 3) + changedDigit + ocr.Substring(ocr.Length - 2, 2);
                        }
                        strMod = this.GetMod11(ocr);
                    }
                    ocr = ocr + strMod;
                }
            }
            return ocr;
        }

        /// <summary>
        /// Joins the start fill, the three slots and the fill in the order set by intFillPosition.
        /// At 0 the fill goes last, at 1 after the start, at 2 after slot 1 and at 3 after slot 2.
        /// The body is then trimmed to leave room for the check characters and the length digit is
        /// appended. Any other intFillPosition gives an empty body.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool boolTrue = true;
            string ocr = "";
            if (intFillPosition == 0)
            {
                ocr = string.Concat(new object[] { strStart, ocrString1, ocrString2, ocrString3, strFill });
            }
            else if (intFillPosition == 1)
            {
                ocr = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                ocr = string.Concat(new object[] { strStart, ocrString1, strFill, ocrString2, ocrString3 });
            }
            else if (intFillPosition == 3)
            {
                ocr = string.Concat(new object[] { strStart, ocrString1, ocrString2, strFill, ocrString3 });
            }
            // Each check character shortens the allowed body by one, so with LengthMax 12 and both
            // checks on, the body is cut to its first 10 characters.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            if (ocr.Length > intLengthMax)
            {
                ocr = ocr.Substring(0, intLengthMax);
            }
            // The length digit is the last decimal digit of the final length, counting itself and
            // any modulus character still to come. For example, a 13-character body with both
            // checks gives 15, so "5" is appended. Each branch picks the final digit of a number
            // with one to five digits.
            if (boolCheckLength == boolTrue)
            {
                short intLength = (short) (ocr.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    intLength = (short) (intLength + 1);
                }
                if (intLength < 10)
                {
                    ocr = ocr + intLength;
                }
                else if (intLength < 100)
                {
                    ocr = ocr + intLength.ToString().Substring(1, 1);
                }
                else if (intLength < 0x3e8)
                {
                    ocr = ocr + intLength.ToString().Substring(2, 1);
                }
                else if (intLength < 0x2710)
                {
                    ocr = ocr + intLength.ToString().Substring(3, 1);
                }
                else if (intLength < 0x186a0)
                {
                    ocr = ocr + intLength.ToString().Substring(4, 1);
                }
            }
            return ocr;
        }

        /// <summary>
        /// Inserts one Log row stamped with the current time and the logged-in user's name. Returns
        /// the new row's identity as a string, or "" when no row comes back or an SqlException
        /// occurs.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(this.databaseConnection2);
            string strSql = "";
            string Logs = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = conn,
                    CommandType = CommandType.Text
                };
                DateTime now = DateTime.Now;
                // The title and text pass through ProperSqlString with the limits 50 and 0x1869f
                // and are placed into the statement text, while the date and user are sent as
                // parameters. The trailing select @@identity in the same batch returns the new
                // row's identity.
                strSql = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('" + this.ProperSqlString(title, 50) + "', '" + this.ProperSqlString(text, 0x1869f) + "', @DateCreated, @UserCreated); select @@identity as IdentityNo5";
                command.CommandText = strSql;
                command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
                command.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    Logs = reader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }
            return Logs;
        }

        /// <summary>
        /// sqlString is appended verbatim after the Active filter, so it must be empty or valid SQL
        /// that continues the WHERE clause. The returned array holds the IDs from index 0, has at
        /// least ten slots and "" in every unused slot; AddCustomerGroup stops at the first "". On
        /// SqlException the IDs read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(this.databaseConnection2);
            string[] strValues = new string[10];
            for (short i = 0; i < strValues.Length; i = (short) (i + 1))
            {
                strValues[i] = "";
            }
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString
                };
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                int index = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // The array is grown through IncreaseStringArray once every slot is used,
                        // before the next ID is stored.
                        if (index >= strValues.Length)
                        {
                            strValues = this.IncreaseStringArray(strValues, 10);
                        }
                        strValues[index] = reader["CustomerGroupID"].ToString();
                        index++;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return strValues;
            }
            finally
            {
                conn.Close();
            }
            return strValues;
        }

        /// <summary>
        /// Returns the ID of the first group with this exact Name, "-1" when none matches and "" on
        /// SqlException. Callers can therefore tell "not found" from a database error.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(this.databaseConnection2);
            string CustomerGroupID = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name"
                };
                command.Parameters.AddWithValue("@Name", name ?? "");
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    CustomerGroupID = reader["CustomerGroupID"].ToString();
                }
                else
                {
                    CustomerGroupID = "-1";
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }
            return CustomerGroupID;
        }

        /// <summary>
        /// Makes sure an active CustomerGroupPost link exists between the customer and each group
        /// in the array, stopping at the first "" entry. Does nothing for a null array or an empty
        /// customerID. An SqlException stops the loop, so later groups are skipped while earlier
        /// ones stay written, because no transaction wraps the loop.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                new SqlConnection();
                SqlConnection conn = ConnectToDatabase(this.databaseConnection2);
                int index = 0;
                // index < Length is tested before customerGroupID[index] is read, so a full array
                // without a "" entry ends safely at its last element.
                while (((index < customerGroupID.Length) && (customerGroupID.Length > 0) && (customerID != "")) && (customerGroupID[index] != ""))
                {
                    string CustomerGroupPostID = "";
                    try
                    {
                        SqlCommand command = new SqlCommand {
                            Connection = conn,
                            CommandType = CommandType.Text,
                            CommandText = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID"
                        };
                        command.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                        command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        conn.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            CustomerGroupPostID = reader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exception)
                    {
                        this.SqlExceptionError(exception);
                        break;
                    }
                    finally
                    {
                        conn.Close();
                    }
                    // A missing link is inserted as active and an existing one is set back to
                    // active, so calling again for the same pair never adds a second row from
                    // here.
                    if (CustomerGroupPostID == "")
                    {
                        try
                        {
                            SqlCommand command2 = new SqlCommand {
                                Connection = conn,
                                CommandType = CommandType.Text,
                                CommandText = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6"
                            };
                            command2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                            command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            conn.Open();
                            SqlDataReader reader2 = command2.ExecuteReader();
                            if (reader2.HasRows)
                            {
                                reader2.Read();
                                CustomerGroupPostID = reader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exception2)
                        {
                            this.SqlExceptionError(exception2);
                            break;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            SqlCommand command3 = new SqlCommand {
                                Connection = conn,
                                CommandType = CommandType.Text,
                                CommandText = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID"
                            };
                            command3.Parameters.AddWithValue("@CustomerGroupPostID", CustomerGroupPostID);
                            conn.Open();
                            command3.ExecuteNonQuery();
                        }
                        catch (SqlException exception3)
                        {
                            this.SqlExceptionError(exception3);
                            break;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    // One Update entry against the Customer table is logged for each group
                    // processed, all with the same customerID.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    index++;
                }
            }
        }

        /// <summary>
        /// Returns the new SqlTransactionLog identity, or "" when the entry is skipped or an
        /// SqlException occurs.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1".
            if (id == "")
            {
                id = "-1";
            }
            // num is the enum's numeric value. The values 1 to 10 map in turn to the user's
            // LogSelect through LogPrint flags, and the entry is skipped when the matching flag is
            // false. Any value outside 1..10 is always logged.
            short num = Convert.ToInt16(sqlTransactionType);
            if (((((num == 1) && !this.loggedInUser.LogSelect) || ((num == 2) && !this.loggedInUser.LogMultiSelect)) || ((num == 3) && !this.loggedInUser.LogUpdate)) || (((((num == 4) && !this.loggedInUser.LogMultiUpdate) || ((num == 5) && !this.loggedInUser.LogInsert)) || ((num == 6) && !this.loggedInUser.LogMultiInsert)) || (((((num == 7) && !this.loggedInUser.LogDelete) || ((num == 8) && !this.loggedInUser.LogMultiDelete)) || ((num == 9) && !this.loggedInUser.LogExport)) || ((num == 10) && !this.loggedInUser.LogPrint))))
            {
                return "";
            }
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(this.databaseConnection2);
            string str = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, @SqlTransactionType, @DateTime, @UserName); select @@identity as IdentityNo7"
                };
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@SqlTransactionType", num.ToString());
                command.Parameters.AddWithValue("@DateTime", this.ConvertToSqlDateTime(DateTime.Now));
                command.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str = reader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }
            return str;
        }

    }
}
