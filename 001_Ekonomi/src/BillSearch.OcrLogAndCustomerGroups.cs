/*
 * Builds a numeric OCR reference for a bill, writes rows to the Log and SqlTransactionLog tables,
 * and reads or links customer groups, all through connections from
 * ConnectToDatabase(databaseConnection2). XCreateOCR reads the customer and the active OCR profile
 * for the customer's company and currency, shapes the parts and adds fill, then hands the pieces
 * to GetOCRwoModCheck before appending a modulus digit. GetCustomerGroup returns an array whose
 * unused slots are empty strings, and AddCustomerGroup stops at the first empty entry, so the two
 * fit together. AddCustomerGroup logs each group it handles through InsertLogEntry, which checks
 * the logged-in user's per-type log flags. Each method opens and closes its connection around
 * every command and turns a SqlException into a SqlExceptionError call and an empty or partial
 * result.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class BillSearch : Form
    {
        /// <summary>
        /// Returns the OCR string for billNumber, or an empty string when either database read
        /// throws a SqlException. The parts come from the bill number and the customer's
        /// CustomerNumber and OrganisationNumber. The first matching OCRProfile row decides which
        /// parts are used, their order and fixed length, and the fill and check digits.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            string str = "";
            string customerNumber = "";
            string organisationNumber = "";
            string text = "";
            string str2;
            string str3;
            short num = 0;
            short num2 = 0;
            short num3 = 0;
            // One connection object serves both queries, and each finally block closes it so that
            // the next Open succeeds.
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command;
                SqlDataReader reader;
                command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string text1 = "";
                text1 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                // The query has no format placeholders, so string.Format returns it unchanged; the
                // customer ID is bound as a parameter.
                command.CommandText = string.Format(text1, base.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection.Open();
                reader = command.ExecuteReader();
                // If no customer matches, customerNumber and organisationNumber stay empty, and
                // those parts later add nothing to the OCR.
                if (reader.HasRows)
                {
                    reader.Read();
                    customerNumber = reader["CustomerNumber"].ToString();
                    organisationNumber = reader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exception)
            {
                // An error in the customer read ends OCR creation before the profile is read.
                this.SqlExceptionError(exception);
                str = "";
                return str;
            }
            finally
            {
                sqlConnection.Close();
            }
            // These defaults apply when no profile row matches: only the bill number is used, in
            // position 1, with no length fixing, a minimum length of 5, a maximum of 12, a zero
            // fill at the end and no check digits.
            bool boolCustomerNumber1 = false;
            bool boolBillNumber1 = true;
            bool boolOrganisationNumber1 = false;
            short intCustomerNumberOrder1 = 0;
            short intBillNumberOrder1 = 1;
            short intOrganisationNumberOrder1 = 0;
            bool boolCustomerNumberLength1 = false;
            bool boolBillNumberLength1 = false;
            bool boolOrganisationNumberLength1 = false;
            short integerCustomerNumberLength1 = 5;
            short integerBillNumberLength1 = 5;
            short integerOrganisationNumberLength1 = 5;
            short integerLengthMin1 = 5;
            short integerLengthMax1 = 12;
            string strStart1 = "";
            string strFill1 = "000000000000000";
            short intFillPosition1 = 0;
            bool boolFillRandom1 = false;
            bool boolCheckLength1 = false;
            bool boolCheckModulus1 = false;
            short integerModulus1 = 0;
            try
            {
                SqlCommand command2;
                SqlDataReader reader2;
                command2 = new SqlCommand();
                command2.Connection = sqlConnection;
                command2.CommandType = CommandType.Text;
                string sqlString = "";
                // A profile qualifies only if it is active, is linked by an active
                // OCRProfileCompany row to the customer's company, and is linked by an active
                // OCRProfileCurrency row to the given currency. If several qualify, only the first
                // row read is used.
                sqlString = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                command2.CommandText = string.Format(sqlString, base.Name);
                command2.Parameters.AddWithValue("@Currency", currency ?? "");
                command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection.Open();
                reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    // Each column goes through ToString and then Convert. A NULL column gives an
                    // empty string, which Convert.ToBoolean and Convert.ToInt16 reject with a
                    // FormatException that the SqlException handler does not catch.
                    boolCustomerNumber1 = Convert.ToBoolean(reader2["CustomerNumber"].ToString());
                    boolBillNumber1 = Convert.ToBoolean(reader2["BillNumber"].ToString());
                    boolOrganisationNumber1 = Convert.ToBoolean(reader2["OrganisationNumber"].ToString());
                    intCustomerNumberOrder1 = Convert.ToInt16(reader2["CustomerNumberOrder"].ToString());
                    intBillNumberOrder1 = Convert.ToInt16(reader2["BillNumberOrder"].ToString());
                    intOrganisationNumberOrder1 = Convert.ToInt16(reader2["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength1 = Convert.ToBoolean(reader2["CustomerNumberLength"].ToString());
                    boolBillNumberLength1 = Convert.ToBoolean(reader2["BillNumberLength"].ToString());
                    boolOrganisationNumberLength1 = Convert.ToBoolean(reader2["OrganisationNumberLength"].ToString());
                    integerCustomerNumberLength1 = Convert.ToInt16(reader2["CustomerNumberLengthInt"].ToString());
                    integerBillNumberLength1 = Convert.ToInt16(reader2["BillNumberLengthInt"].ToString());
                    integerOrganisationNumberLength1 = Convert.ToInt16(reader2["OrganisationNumberLengthInt"].ToString());
                    integerLengthMin1 = Convert.ToInt16(reader2["LengthMin"].ToString());
                    integerLengthMax1 = Convert.ToInt16(reader2["LengthMax"].ToString());
                    strStart1 = reader2["StartFill"].ToString();
                    strFill1 = reader2["Fill"].ToString();
                    intFillPosition1 = Convert.ToInt16(reader2["FillPosition"].ToString());
                    boolFillRandom1 = Convert.ToBoolean(reader2["FillRandom"].ToString());
                    boolCheckLength1 = Convert.ToBoolean(reader2["CheckLength"].ToString());
                    boolCheckModulus1 = Convert.ToBoolean(reader2["CheckModulus"].ToString());
                    integerModulus1 = Convert.ToInt16(reader2["Modulus"].ToString());
                }
            }
            catch (SqlException exception2)
            {
                // A failed profile read also ends with an empty OCR, not with one built from the
                // defaults.
                this.SqlExceptionError(exception2);
                str = "";
                return str;
            }
            finally
            {
                sqlConnection.Close();
            }
            str = "";
            string text2 = "";
            string text3 = "";
            string text4 = "";
            // With length fixing on, a longer number keeps its rightmost characters and a shorter
            // one is left-padded with zeros. With a length of 5, "1234567" becomes "34567" and
            // "123" becomes "00123".
            if (boolCustomerNumberLength1)
            {
                if (customerNumber.Length > integerCustomerNumberLength1)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - integerCustomerNumberLength1, integerCustomerNumberLength1);
                }
                else if (customerNumber.Length < integerCustomerNumberLength1)
                {
                    str2 = "";
                    for (int i = 0; i < integerCustomerNumberLength1 - customerNumber.Length; i++)
                    {
                        str2 = str2 + "0";
                    }
                    customerNumber = str2 + customerNumber;
                }
            }
            // The bill number follows the same keep-rightmost or zero-pad rule, using
            // BillNumberLengthInt.
            if (boolBillNumberLength1)
            {
                if (billNumber.Length > integerBillNumberLength1)
                {
                    billNumber = billNumber.Substring(billNumber.Length - integerBillNumberLength1, integerBillNumberLength1);
                }
                else if (billNumber.Length < integerBillNumberLength1)
                {
                    str2 = "";
                    for (int i = 0; i < integerBillNumberLength1 - billNumber.Length; i++)
                    {
                        str2 = str2 + "0";
                    }
                    billNumber = str2 + billNumber;
                }
            }
            // The organisation number follows the same rule, using OrganisationNumberLengthInt.
            if (boolOrganisationNumberLength1)
            {
                if (organisationNumber.Length > integerOrganisationNumberLength1)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - integerOrganisationNumberLength1, integerOrganisationNumberLength1);
                }
                else if (organisationNumber.Length < integerOrganisationNumberLength1)
                {
                    str2 = "";
                    for (int i = 0; i < integerOrganisationNumberLength1 - organisationNumber.Length; i++)
                    {
                        str2 = str2 + "0";
                    }
                    organisationNumber = str2 + organisationNumber;
                }
            }
            // Slot 1 takes the first enabled part whose order is 1, checked in customer, bill,
            // organisation sequence. If two parts share an order, the later one is dropped, and an
            // order outside 1 to 3 leaves that part out entirely.
            if (boolCustomerNumber1 && (intCustomerNumberOrder1 == 1))
            {
                text2 = customerNumber;
            }
            else if (boolBillNumber1 && (intBillNumberOrder1 == 1))
            {
                text2 = billNumber;
            }
            else if (boolOrganisationNumber1 && (intOrganisationNumberOrder1 == 1))
            {
                text2 = organisationNumber;
            }
            // Slot 2 is chosen the same way for order 2.
            if (boolCustomerNumber1 && (intCustomerNumberOrder1 == 2))
            {
                text3 = customerNumber;
            }
            else if (boolBillNumber1 && (intBillNumberOrder1 == 2))
            {
                text3 = billNumber;
            }
            else if (boolOrganisationNumber1 && (intOrganisationNumberOrder1 == 2))
            {
                text3 = organisationNumber;
            }
            // Slot 3 is chosen the same way for order 3; an empty slot adds nothing to the string.
            if (boolCustomerNumber1 && (intCustomerNumberOrder1 == 3))
            {
                text4 = customerNumber;
            }
            else if (boolBillNumber1 && (intBillNumberOrder1 == 3))
            {
                text4 = billNumber;
            }
            else if (boolOrganisationNumber1 && (intOrganisationNumberOrder1 == 3))
            {
                text4 = organisationNumber;
            }
            // Each slot is passed through GetIntFromString and cleared when CheckIntString rejects
            // it, so a rejected part adds neither characters nor length.
            text2 = this.GetIntFromString(text2);
            text3 = this.GetIntFromString(text3);
            text4 = this.GetIntFromString(text4);
            if (!this.CheckIntString(text2))
            {
                text2 = "";
            }
            if (!this.CheckIntString(text3))
            {
                text3 = "";
            }
            if (!this.CheckIntString(text4))
            {
                text4 = "";
            }
            // num12 is the length before fill and check digits, and num2 counts the check digits
            // still to come (length and modulus, 0 to 2).
            int num11 = (text3.Length + text4.Length) + text2.Length;
            short num12 = (short)(strStart1.Length + num11);
            num2 = 0;
            if (boolCheckLength1)
            {
                num2 = (short)(num2 + 1);
            }
            if (boolCheckModulus1)
            {
                num2 = (short)(num2 + 1);
            }
            // num13 is how many fill characters are needed to reach LengthMin. For LengthMin 10,
            // an empty start, six part digits and both checks on, 10 - (2 + 6) = 2.
            short num13 = (short)(integerLengthMin1 - (num2 + num12));
            if (num13 > 0)
            {
                if (!boolFillRandom1)
                {
                    // A fixed fill shorter than needed is right-padded with zeros; otherwise its
                    // leftmost num13 characters are kept, so "000000000000000" with num13 = 2
                    // becomes "00".
                    if (num13 > strFill1.Length)
                    {
                        int fillMissing = num13 - strFill1.Length;
                        for (int i = 0; i < fillMissing; i++)
                        {
                            strFill1 = strFill1 + "0";
                        }
                    }
                    else
                    {
                        strFill1 = strFill1.Substring(0, num13);
                    }
                }
                else
                {
                    // Random fill builds num13 digits from randNum. Next(0, 9) has an exclusive
                    // upper bound, so each digit is 0 to 8.
                    strFill1 = "";
                    short num14 = 0;
                    if (0 < num13)
                    {
                        do
                        {
                            int num17 = this.randNum.Next(0, 9);
                            strFill1 = strFill1 + num17.ToString();
                            num14 = (short)(num14 + 1);
                        }
                        while (num14 < num13);
                    }
                }
            }
            else
            {
                // When the parts and check digits already reach LengthMin, no fill is added.
                strFill1 = "";
            }
            // Both check flags are passed along so that GetOCRwoModCheck reserves room for both
            // digits within LengthMax and counts the modulus digit in its length digit.
            text = this.GetOCRwoModCheck(strStart1, text2, text3, text4, integerLengthMax1, strFill1, intFillPosition1, boolCheckLength1, boolCheckModulus1);
            if (boolCheckModulus1)
            {
                // Modulus 0 appends the GetLuhn digit and modulus 1 appends the GetMod11 result;
                // any other value appends no check digit.
                if (integerModulus1 == 0)
                {
                    text = text + this.GetLuhn(text);
                }
                else if (integerModulus1 == 1)
                {
                    string mod11 = this.GetMod11(text);
                    // When GetMod11 returns "X", one digit is raised by one (9 wraps to 0) and the
                    // check is computed again, so that the new body can give a different check
                    // value.
                    if (mod11 == "X")
                    {
                        // With fill present, the last fill digit is raised and the whole string
                        // rebuilt. The length digit does not change, because the fill length is
                        // the same. Passing true matches the first call, since boolCheckModulus1
                        // is true on this path.
                        if (strFill1.Length > 0)
                        {
                            num3 = (short)(Convert.ToInt16(strFill1.Substring(strFill1.Length - 1, 1)) + 1);
                            num3 = (num3 <= 9) ? num3 : ((short)0);
                            str3 = num3.ToString();
                            strFill1 = strFill1.Substring(0, strFill1.Length - 1) + str3;
                            text = this.GetOCRwoModCheck(strStart1, text2, text3, text4, integerLengthMax1, strFill1, intFillPosition1, boolCheckLength1, true);
                        }
                        else
                        {
                            // Without fill, the digit third from the end is raised and the last
                            // two characters are kept. text must be at least three characters long
                            // here, or Substring throws.
                            num = (short)(Convert.ToInt16(text.Substring(text.Length - 3, 1)) + 1);
                            num = (num <= 9) ? num : ((short)0);
                            str2 = num.ToString();
                            text = text.Substring(0, text.Length - 3) + str2 + text.Substring(text.Length - 2, 2);
                        }
                        // If the recomputed value is still "X", it is appended as is.
                        mod11 = this.GetMod11(text);
                    }
                    text = text + mod11;
                }
            }
            return text;
        }

        /// <summary>
        /// Joins the start, the three slots and the fill, cuts the result to LengthMax minus one
        /// place per enabled check, and appends the length digit when boolCheckLength is set. The
        /// modulus digit itself is left to the caller.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool flag = true;
            string str = "";
            // FillPosition 0 puts the fill at the end, 1 before slot 1, 2 after slot 1 and 3 after
            // slot 2; any other value leaves str empty.
            if (intFillPosition == 0)
            {
                str = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                string[] textArray2 = new string[5];
                textArray2[0] = strStart;
                textArray2[1] = strFill;
                textArray2[2] = ocrString1;
                textArray2[3] = ocrString2;
                textArray2[4] = ocrString3;
                str = string.Concat(textArray2);
            }
            else if (intFillPosition == 2)
            {
                string[] textArray3 = new string[5];
                textArray3[0] = strStart;
                textArray3[1] = ocrString1;
                textArray3[2] = strFill;
                textArray3[3] = ocrString2;
                textArray3[4] = ocrString3;
                str = string.Concat(textArray3);
            }
            else if (intFillPosition == 3)
            {
                string[] textArray1 = new string[5];
                textArray1[0] = strStart;
                textArray1[1] = ocrString1;
                textArray1[2] = ocrString2;
                textArray1[3] = strFill;
                textArray1[4] = ocrString3;
                str = string.Concat(textArray1);
            }
            // One place is reserved per check digit, so with LengthMax 12 and both checks on, the
            // body is cut to 10 characters.
            if (boolCheckLength == flag)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == flag)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so when the fill is at the end it is lost
            // first.
            if (str.Length > intLengthMax)
            {
                str = str.Substring(0, intLengthMax);
            }
            if (boolCheckLength == flag)
            {
                // The length digit counts itself and, when set, the modulus digit still to be
                // appended. A body of 10 with both checks gives 12, and only the last digit, "2",
                // is appended.
                short num = (short)(str.Length + 1);
                if (boolCheckModulus == flag)
                {
                    num = (short)(num + 1);
                }
                // For numbers of two or more digits, each Substring picks the last digit of the
                // decimal form.
                if (num < 10)
                {
                    str = str + num.ToString();
                }
                else if (num < 100)
                {
                    str = str + num.ToString().Substring(1, 1);
                }
                else if (num < 1000)
                {
                    str = str + num.ToString().Substring(2, 1);
                }
                else if (num < 10000)
                {
                    str = str + num.ToString().Substring(3, 1);
                }
                else if (num < 100000)
                {
                    str = str + num.ToString().Substring(4, 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Inserts a Log row stamped with the current time and the logged-in user, and returns the
        /// new identity as text. It returns an empty string when the insert throws a SqlException
        /// or returns no row.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // The timestamp is formatted by ConvertToSqlDateTime and placed in the SQL text as a
            // quoted literal, while the title, text and user are bound as parameters.
            string[] textArray = new string[] { 
                "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '", this.ConvertToSqlDateTime(DateTime.Now), "', @UserCreated); select @@identity as IdentityNo5"
             };
            SqlCommand command;
            SqlDataReader reader;
            string str2 = "";
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = string.Concat(textArray);
                command.CommandText = string.Format(sqlString, this.Name);
                // The title is cut to 50 characters and the text to 0x1869f (99,999) characters
                // before binding.
                command.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                command.Parameters.AddWithValue("@Text", LimitLength(text, 0x1869f));
                command.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str2 = reader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return str2;
        }

        /// <summary>
        /// Null becomes an empty string, and a longer value keeps its first maxLength characters,
        /// so ("abcdef", 3) gives "abc".
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            value = value ?? "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Returns the IDs of active customer groups, with the caller's SQL appended directly after
        /// the Active filter. sqlString must therefore be empty or begin with something that can
        /// follow a WHERE condition, such as AND or ORDER BY.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            string[] textArray;
            int num;
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand command;
            SqlDataReader reader;
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            // The array starts with ten empty strings, and AddCustomerGroup treats the first empty
            // entry as the end of the list.
            textArray = new string[10];
            short length = 0;
            if (0 < textArray.Length)
            {
                do
                {
                    textArray[length] = "";
                    length = (short)(length + 1);
                }
                while (length < textArray.Length);
            }
            try
            {
                command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string text1 = "";
                text1 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                command.CommandText = string.Format(text1, this.Name);
                sqlConnection.Open();
                reader = command.ExecuteReader();
                num = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // When every slot is used, IncreaseStringArray is called with 10 before
                        // the next ID is stored.
                        if (num >= textArray.Length)
                        {
                            textArray = this.IncreaseStringArray(textArray, 10);
                        }
                        textArray[num] = reader["CustomerGroupID"].ToString();
                        num++;
                    }
                }
            }
            catch (SqlException exception)
            {
                // On a SqlException the IDs read so far are returned, and the remaining slots stay
                // empty.
                this.SqlExceptionError(exception);
                return textArray;
            }
            finally
            {
                sqlConnection.Close();
            }
            return textArray;
        }

        /// <summary>
        /// Looks up a customer group by exact name. It returns the group's ID, "-1" when no group
        /// has that name, and "" when the query throws, so callers can tell a missing group from a
        /// database error. If several groups share a name, the first row read wins.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand command;
            SqlDataReader reader;
            string companyID = "";
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            companyID = "";
            try
            {
                command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string text1 = "";
                text1 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                command.CommandText = string.Format(text1, this.Name);
                command.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection.Open();
                reader = command.ExecuteReader();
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
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return companyID;
        }

        /// <summary>
        /// Makes the customer a member of each listed group: an existing CustomerGroupPost row is
        /// set Active, otherwise a new active row is inserted. An Update on Customer is logged for
        /// each group handled.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                int num = 0;
                // The loop ends at the end of the array or at the first empty entry, and ends at
                // once when customerID is empty; a null array does nothing.
                while ((customerGroupID.Length != 0) && !(customerID == "") && (num < customerGroupID.Length) && !(customerGroupID[num] == ""))
                {
                    SqlCommand command;
                    SqlCommand command2;
                    SqlCommand command3;
                    SqlDataReader reader;
                    SqlDataReader reader2;
                    string str = "";
                    string str9;
                    string str10;
                    string str3 = "";
                    try
                    {
                        command = new SqlCommand();
                        command.Connection = sqlConnection;
                        command.CommandType = CommandType.Text;
                        str9 = "";
                        str9 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        command.CommandText = string.Format(str9, this.Name);
                        command.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                        command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConnection.Open();
                        reader = command.ExecuteReader();
                        // str holds the existing link's ID. It stays empty when there is no link,
                        // which selects the insert branch.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            str = reader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exception)
                    {
                        this.SqlExceptionError(exception);
                        // A SqlException on any step breaks out of the loop, so later groups are
                        // not processed and no log entry is written for the failing group.
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    if (str == "")
                    {
                        try
                        {
                            command2 = new SqlCommand();
                            command2.Connection = sqlConnection;
                            command2.CommandType = CommandType.Text;
                            str10 = "";
                            str10 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            command2.CommandText = string.Format(str10, this.Name);
                            command2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num] ?? "");
                            command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnection.Open();
                            reader2 = command2.ExecuteReader();
                            str3 = "";
                            if (reader2.HasRows)
                            {
                                reader2.Read();
                                str3 = reader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exception2)
                        {
                            this.SqlExceptionError(exception2);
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
                            command3 = new SqlCommand();
                            command3.Connection = sqlConnection;
                            command3.CommandType = CommandType.Text;
                            string str5 = "";
                            // Reactivation reuses the existing row instead of inserting a second
                            // link for the same pair.
                            str5 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            command3.CommandText = string.Format(str5, this.Name);
                            command3.Parameters.AddWithValue("@CustomerGroupPostID", str);
                            sqlConnection.Open();
                            int num4 = command3.ExecuteNonQuery();
                        }
                        catch (SqlException exception3)
                        {
                            this.SqlExceptionError(exception3);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                    // Each group gets its own log entry, and every entry carries the customer's
                    // ID, not the link ID.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    num++;
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row for the table and id when the logged-in user's flag for
        /// that transaction type allows it, and returns the new identity as text. It returns ""
        /// when logging is turned off or the insert throws a SqlException.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            string str;
            string[] textArray;
            // An empty id is logged as "-1", and a null id is stored as an empty string through
            // the parameter fallback.
            if (id == "")
            {
                id = "-1";
            }
            // The enum's numeric value picks the flag. Values 1 to 10 map to the user's Log
            // settings, and any other value is always logged.
            short num = Convert.ToInt16(sqlTransactionType);
            bool logEntry = true;
            switch (num)
            {
                case 1:
                    logEntry = this.loggedInUser.LogSelect;
                    break;
                case 2:
                    logEntry = this.loggedInUser.LogMultiSelect;
                    break;
                case 3:
                    logEntry = this.loggedInUser.LogUpdate;
                    break;
                case 4:
                    logEntry = this.loggedInUser.LogMultiUpdate;
                    break;
                case 5:
                    logEntry = this.loggedInUser.LogInsert;
                    break;
                case 6:
                    logEntry = this.loggedInUser.LogMultiInsert;
                    break;
                case 7:
                    logEntry = this.loggedInUser.LogDelete;
                    break;
                case 8:
                    logEntry = this.loggedInUser.LogMultiDelete;
                    break;
                case 9:
                    logEntry = this.loggedInUser.LogExport;
                    break;
                case 10:
                    logEntry = this.loggedInUser.LogPrint;
                    break;
            }
            if (!logEntry)
            {
                return "";
            }
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand command;
            SqlDataReader reader;
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string identity = "";
            try
            {
                command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                str = "";
                // The type number and timestamp are placed in the SQL text, and the type number is
                // a short, so it holds only digits and a minus sign. The table, id and user name
                // are bound as parameters.
                textArray = new string[] { "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '", num.ToString(), "', '", this.ConvertToSqlDateTime(DateTime.Now), "', @UserName", "); select @@identity as IdentityNo7" };
                str = string.Concat(textArray);
                command.CommandText = string.Format(str, this.Name);
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    identity = reader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return identity;
        }
    }
}
