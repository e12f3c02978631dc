/*
 * Builds OCR payment reference strings from a customer's numbers and an OCR profile chosen by the
 * customer's company and the currency, writes rows to the Log and SqlTransactionLog tables, and
 * reads and links customer groups. Every database method gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it for one command and closes it in a finally
 * block, so no two commands share an open connection. A SqlException is passed to
 * SqlExceptionError, and the method then returns an empty or partial result. XCreateOCR gathers
 * the reference digits, passes layout and length trimming to GetOCRwoModCheck, and then appends a
 * Luhn or mod-11 digit. AddCustomerGroup takes group ID arrays such as those GetCustomerGroup
 * returns and records each change through InsertLogEntry, which writes only when the logged-in
 * user's setting for that transaction type allows it.
 */
namespace Ekonomi
{
    using BarcodeLib;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.IO.Compression;
    using System.Management;
    using System.Web.UI.DataVisualization.Charting;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    public partial class CreditAgreement : Form
    {
        /// <summary>
        /// Makes an OCR reference for one bill in four stages: it reads the customer's numbers,
        /// reads the matching OCR profile, assembles the digit parts and fill, and then adds any
        /// check digit. It returns "" when either query throws a SqlException.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            SqlCommand command;
            SqlConnection sqlConn = this.ConnectToDatabase(this.databaseConnection2);
            // If the customer row is missing, the customer and organisation numbers stay empty,
            // and later stages treat them as empty parts.
            string text = "";
            string customerNumber = text;
            string organisationNumber = text;
            try
            {
                command = new SqlCommand
                {
                    Connection = sqlConn,
                    CommandType = CommandType.Text
                };
                string customerSelect = "";
                customerSelect = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                // The query has no {0} placeholder, so string.Format returns it unchanged. The
                // same pattern appears in every query below.
                command.CommandText = string.Format(customerSelect, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConn.Open();
                SqlDataReader customerReader = command.ExecuteReader();
                if (customerReader.HasRows)
                {
                    // Only the first row is read. The reader is not used again after this, because
                    // the finally block closes the connection.
                    customerReader.Read();
                    customerNumber = customerReader["CustomerNumber"].ToString();
                    organisationNumber = customerReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exception)
            {
                // The connection is still closed in finally before the empty result reaches the
                // caller.
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConn.Close();
            }
            // These defaults apply when no active profile matches. The result is then the bill
            // number alone, padded with zeros to at least 5 characters, capped at 12, with no
            // length or check digit.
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
                command = new SqlCommand
                {
                    Connection = sqlConn,
                    CommandType = CommandType.Text
                };
                string profileSelect = "";
                // A profile matches only when the profile, its company link and its currency link
                // are all Active = 'True', the link's CompanyID is the customer's company, and the
                // currency equals the argument.
                profileSelect = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                command.CommandText = string.Format(profileSelect, this.Name);
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConn.Open();
                SqlDataReader profileReader = command.ExecuteReader();
                if (profileReader.HasRows)
                {
                    // If several profiles match, only the first row returned is used, and the
                    // database decides which one that is.
                    profileReader.Read();
                    useCustomerNumber = Convert.ToBoolean(profileReader["CustomerNumber"].ToString());
                    useBillNumber = Convert.ToBoolean(profileReader["BillNumber"].ToString());
                    useOrganisationNumber = Convert.ToBoolean(profileReader["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(profileReader["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(profileReader["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(profileReader["OrganisationNumberOrder"].ToString());
                    customerNumberLength = Convert.ToBoolean(profileReader["CustomerNumberLength"].ToString());
                    billNumberLength = Convert.ToBoolean(profileReader["BillNumberLength"].ToString());
                    organisationNumberLength = Convert.ToBoolean(profileReader["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = Convert.ToInt16(profileReader["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = Convert.ToInt16(profileReader["BillNumberLengthInt"].ToString());
                    organisationNumberLengthInt = Convert.ToInt16(profileReader["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(profileReader["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(profileReader["LengthMax"].ToString());
                    startFill = profileReader["StartFill"].ToString();
                    fill = profileReader["Fill"].ToString();
                    fillPosition = Convert.ToInt16(profileReader["FillPosition"].ToString());
                    fillRandom = Convert.ToBoolean(profileReader["FillRandom"].ToString());
                    checkLength = Convert.ToBoolean(profileReader["CheckLength"].ToString());
                    checkModulus = Convert.ToBoolean(profileReader["CheckModulus"].ToString());
                    modulus = Convert.ToInt16(profileReader["Modulus"].ToString());
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return "";
            }
            finally
            {
                sqlConn.Close();
            }
            text = "";
            string ocrPart1 = text;
            string ocrPart2 = text;
            string ocrPart3 = text;
            // When length fixing is on, the number keeps its rightmost digits or is left-padded
            // with zeros to the exact width. With a width of 5, "1234567" becomes "34567" and "42"
            // becomes "00042". The bill and organisation blocks below follow the same rule.
            if (customerNumberLength == true)
            {
                if (customerNumber.Length > customerNumberLengthInt)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLengthInt, customerNumberLengthInt);
                }
                else if (customerNumber.Length < customerNumberLengthInt)
                {
                    string zeros = "";
                    short padIndex = 0;
                    if (0 < (customerNumberLengthInt - customerNumber.Length))
                    {
                        do
                        {
                            zeros = zeros + "0";
                            padIndex = (short)(padIndex + 1);
                        }
                        while (padIndex < (customerNumberLengthInt - customerNumber.Length));
                    }
                    customerNumber = zeros + customerNumber;
                }
            }
            if (billNumberLength == true)
            {
                if (billNumber.Length > billNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
                }
                else if (billNumber.Length < billNumberLengthInt)
                {
                    string zeros = "";
                    short padIndex = 0;
                    if (0 < (billNumberLengthInt - billNumber.Length))
                    {
                        do
                        {
                            zeros = zeros + "0";
                            padIndex = (short)(padIndex + 1);
                        }
                        while (padIndex < (billNumberLengthInt - billNumber.Length));
                    }
                    billNumber = zeros + billNumber;
                }
            }
            if (organisationNumberLength == true)
            {
                if (organisationNumber.Length > organisationNumberLengthInt)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLengthInt, organisationNumberLengthInt);
                }
                else if (organisationNumber.Length < organisationNumberLengthInt)
                {
                    string zeros = "";
                    short padIndex = 0;
                    if (0 < (organisationNumberLengthInt - organisationNumber.Length))
                    {
                        do
                        {
                            zeros = zeros + "0";
                            padIndex = (short)(padIndex + 1);
                        }
                        while (padIndex < (organisationNumberLengthInt - organisationNumber.Length));
                    }
                    organisationNumber = zeros + organisationNumber;
                }
            }
            // Each of the three slots takes the first enabled field whose order equals the slot
            // number, checked in the order customer, bill, organisation. Two fields that share an
            // order leave the later one out, and a field with order 0 or any value outside 1 to 3
            // is never placed.
            if (useCustomerNumber == true && customerNumberOrder == 1)
            {
                ocrPart1 = customerNumber;
            }
            else if (useBillNumber == true && billNumberOrder == 1)
            {
                ocrPart1 = billNumber;
            }
            else if (useOrganisationNumber == true && organisationNumberOrder == 1)
            {
                ocrPart1 = organisationNumber;
            }
            if (useCustomerNumber == true && customerNumberOrder == 2)
            {
                ocrPart2 = customerNumber;
            }
            else if (useBillNumber == true && billNumberOrder == 2)
            {
                ocrPart2 = billNumber;
            }
            else if (useOrganisationNumber == true && organisationNumberOrder == 2)
            {
                ocrPart2 = organisationNumber;
            }
            if (useCustomerNumber == true && customerNumberOrder == 3)
            {
                ocrPart3 = customerNumber;
            }
            else if (useBillNumber == true && billNumberOrder == 3)
            {
                ocrPart3 = billNumber;
            }
            else if (useOrganisationNumber == true && organisationNumberOrder == 3)
            {
                ocrPart3 = organisationNumber;
            }
            // Each slot passes through GetIntFromString, and a slot that then fails CheckIntString
            // is cleared, so it adds no characters to the reference.
            ocrPart1 = this.GetIntFromString(ocrPart1);
            ocrPart2 = this.GetIntFromString(ocrPart2);
            ocrPart3 = this.GetIntFromString(ocrPart3);
            if (!this.CheckIntString(ocrPart1))
            {
                ocrPart1 = "";
            }
            if (!this.CheckIntString(ocrPart2))
            {
                ocrPart2 = "";
            }
            if (!this.CheckIntString(ocrPart3))
            {
                ocrPart3 = "";
            }
            int partsLength = ocrPart2.Length + ocrPart3.Length + ocrPart1.Length;
            short baseLength = (short)(startFill.Length + partsLength);
            short checkDigits = 0;
            // checkDigits counts the trailing characters still to be added: one for the length
            // digit and one for the modulus digit.
            checkDigits = (checkLength != true) ? ((short)0) : ((short)1);
            if (checkModulus == true)
            {
                checkDigits = (short)(checkDigits + 1);
            }
            // The fill tops the reference up to lengthMin. For example, with lengthMin 10, no
            // start fill, a 5-digit bill part and both checks on, fillLength = 10 - (2 + 5) = 3.
            short fillLength = (short)(lengthMin - (checkDigits + baseLength));
            if (fillLength > 0)
            {
                if (fillRandom == false)
                {
                    // A fixed fill is cut to fillLength from the left, or extended with "0"
                    // characters when the profile's Fill is too short. With the default fifteen
                    // zeros and fillLength 3 it becomes "000".
                    if (fillLength > fill.Length)
                    {
                        short missing = (short)(fillLength - fill.Length);
                        short fillIndex = 0;
                        if (0 < missing)
                        {
                            do
                            {
                                fill = fill + "0";
                                fillIndex = (short)(fillIndex + 1);
                            }
                            while (fillIndex < missing);
                        }
                    }
                    else
                    {
                        fill = fill.Substring(0, fillLength);
                    }
                }
                else
                {
                    // A random fill replaces the profile's Fill string with fillLength digits
                    // drawn from randNum.
                    fill = "";
                    short randomIndex = 0;
                    if (0 < fillLength)
                    {
                        do
                        {
                            int randomDigit = this.randNum.Next(0, 9);
                            fill = fill + randomDigit.ToString();
                            randomIndex = (short)(randomIndex + 1);
                        }
                        while (randomIndex < fillLength);
                    }
                }
            }
            else
            {
                // When the parts already reach lengthMin, no fill is used at any position.
                fill = "";
            }
            // Places the start fill, the parts and the fill, trims to lengthMax, and appends the
            // length digit. The modulus digit is added only after this call.
            string ocrWOModCheck = this.GetOCRwoModCheck(startFill, ocrPart1, ocrPart2, ocrPart3, lengthMax, fill, fillPosition, checkLength, checkModulus);
            if (checkModulus == true)
            {
                // A modulus value of 0 selects Luhn and 1 selects mod 11. Any other value appends
                // no check digit, even though GetOCRwoModCheck left room for one.
                if (modulus == 0)
                {
                    ocrWOModCheck = ocrWOModCheck + this.GetLuhn(ocrWOModCheck);
                }
                else if (modulus == 1)
                {
                    string mod = this.GetMod11(ocrWOModCheck);
                    // A mod-11 result of "X" cannot be used as a numeric digit, so one digit of
                    // the reference is changed and the check digit is worked out again.
                    if (mod == "X")
                    {
                        short digit;
                        if (fill.Length > 0)
                        {
                            // Adds one to the last fill digit, wrapping 9 to 0, and rebuilds the
                            // whole string, so the fill position and length digit are applied
                            // again. For example, a fill "000" becomes "001".
                            digit = (short)(Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
                            digit = (digit <= 9) ? digit : ((short)0);
                            fill = fill.Substring(0, fill.Length - 1) + digit.ToString();
                            ocrWOModCheck = this.GetOCRwoModCheck(startFill, ocrPart1, ocrPart2, ocrPart3, lengthMax, fill, fillPosition, checkLength, true);
                        }
                        else
                        {
                            // Without a fill, adds one to the character third from the end,
                            // wrapping 9 to 0, and keeps the last two characters. For example,
                            // "12345" becomes "12445". This needs at least three characters and a
                            // digit in that place.
                            digit = (short)(Convert.ToInt16(ocrWOModCheck.Substring(ocrWOModCheck.Length - 3, 1)) + 1);
                            digit = (digit <= 9) ? digit : ((short)0);
                            ocrWOModCheck = ocrWOModCheck.Substring(0, ocrWOModCheck.Length - 3) + digit.ToString() + ocrWOModCheck.Substring(ocrWOModCheck.Length - 2, 2);
                        }
                        // The digit is changed only once. Whatever GetMod11 returns for the
                        // changed string is appended.
                        mod = this.GetMod11(ocrWOModCheck);
                    }
                    ocrWOModCheck = ocrWOModCheck + mod;
                }
            }
            return ocrWOModCheck;
        }

        /// <summary>
        /// Joins the start fill, the three parts and the fill in a layout chosen by
        /// intFillPosition: 0 puts the fill last, 1 puts it right after the start, 2 puts it after
        /// part 1, and 3 puts it after part 2. It then trims the result and appends the length
        /// digit when required. A position outside 0 to 3 gives an empty body.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            string str = "";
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
            // Reserves one character for the length digit and one for the modulus digit. With
            // lengthMax 12 and both checks on, the body is cut to its first 10 characters.
            if (boolCheckLength == true)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == true)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (str.Length > intLengthMax)
            {
                str = str.Substring(0, intLengthMax);
            }
            // The length digit is the last digit of the final total length, which counts the body,
            // this digit and any modulus digit still to come. A 10-character body with both checks
            // gives 12, so "2" is appended.
            if (boolCheckLength == true)
            {
                short totalLength = (short)(str.Length + 1);
                if (boolCheckModulus == true)
                {
                    totalLength = (short)(totalLength + 1);
                }
                // A single-digit total is appended whole. For totals from 10 to 99999, each branch
                // below takes the last digit of the number, and larger totals append nothing.
                if (totalLength < 10)
                {
                    str = str + totalLength.ToString();
                    return str;
                }
                if (totalLength < 100)
                {
                    str = str + totalLength.ToString().Substring(1, 1);
                }
                else if (totalLength < 0x3e8)
                {
                    str = str + totalLength.ToString().Substring(2, 1);
                }
                else if (totalLength < 0x2710)
                {
                    str = str + totalLength.ToString().Substring(3, 1);
                }
                else if (totalLength < 0x186a0)
                {
                    str = str + totalLength.ToString().Substring(4, 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Inserts one Log row stamped with the current time and the logged-in user's name. It
        /// returns the new identity as text, or "" when no row comes back or a SqlException occurs.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlCommand command;
            string sqlString = "";
            SqlConnection sqlConn = this.ConnectToDatabase(this.databaseConnection2);
            string identity = "";
            DateTime now = DateTime.Now;
            try
            {
                command = new SqlCommand
                {
                    Connection = sqlConn,
                    CommandType = CommandType.Text
                };
                now = DateTime.Now;
                string[] sqlParts = new string[9];
                sqlParts[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                sqlParts[1] = "@Title";
                sqlParts[2] = ", ";
                sqlParts[3] = "@Text";
                sqlParts[4] = ", '";
                // The timestamp is inlined as a quoted literal from ConvertToSqlDateTime. Title,
                // text and user name are passed as parameters.
                sqlParts[5] = this.ConvertToSqlDateTime(now);
                sqlParts[6] = "', ";
                sqlParts[7] = "@UserName";
                sqlParts[8] = "); select @@identity as IdentityNo5";
                sqlString = string.Concat(sqlParts);
                command.CommandText = string.Format(sqlString, this.Name);
                // The title is cut to 50 characters and the text to 99999 (0x1869f). LimitLength
                // turns null into "".
                command.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                command.Parameters.AddWithValue("@Text", LimitLength(text, 0x1869f));
                command.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                sqlConn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    identity = reader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConn.Close();
            }
            return identity;
        }

        /// <summary>
        /// Returns "" for null, the value unchanged when it fits, and otherwise its first maxLength
        /// characters.
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            if (value == null)
            {
                return "";
            }
            return (value.Length > maxLength) ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Returns the CustomerGroupID of every active group matching the extra SQL. The result is
        /// an array of at least 10 slots that starts as all "", so a caller finds the end of the
        /// list at the first empty slot.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlCommand command;
            SqlConnection sqlConn = this.ConnectToDatabase(this.databaseConnection2);
            string[] textArray = new string[10];
            short num = 0;
            if (0 < textArray.Length)
            {
                do
                {
                    textArray[num] = "";
                    num = (short)(num + 1);
                }
                while (num < textArray.Length);
            }
            try
            {
                command = new SqlCommand
                {
                    Connection = sqlConn,
                    CommandType = CommandType.Text
                };
                string sqlSelect = "";
                // sqlString is appended right after the Active filter, so it has to begin with a
                // clause that can follow it, such as "AND ..." or "ORDER BY ...". An empty string
                // selects all active groups.
                sqlSelect = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                command.CommandText = string.Format(sqlSelect, this.Name);
                sqlConn.Open();
                SqlDataReader reader = command.ExecuteReader();
                int index = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // When all slots are full, the array grows through IncreaseStringArray by
                        // 10 before the next ID is stored.
                        if (index >= textArray.Length)
                        {
                            textArray = this.IncreaseStringArray(textArray, 10);
                        }
                        textArray[index] = reader["CustomerGroupID"].ToString();
                        index++;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                // On a SqlException the IDs read so far are returned, with their trailing slots
                // still empty.
                return textArray;
            }
            finally
            {
                sqlConn.Close();
            }
            return textArray;
        }

        /// <summary>
        /// Looks up a group ID by exact name. It returns "-1" when no group has that name and "" on
        /// a SqlException, so callers can tell the two cases apart. A duplicate name gives the
        /// first row returned.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlCommand command;
            SqlConnection sqlConn = this.ConnectToDatabase(this.databaseConnection2);
            string customerGroupID = "";
            try
            {
                command = new SqlCommand
                {
                    Connection = sqlConn,
                    CommandType = CommandType.Text
                };
                string sqlSelect = "";
                sqlSelect = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                command.CommandText = string.Format(sqlSelect, this.Name);
                command.Parameters.AddWithValue("@Name", name ?? "");
                sqlConn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    customerGroupID = reader["CustomerGroupID"].ToString();
                }
                else
                {
                    customerGroupID = "-1";
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConn.Close();
            }
            return customerGroupID;
        }

        /// <summary>
        /// Makes sure the customer is actively linked to each listed group. An existing
        /// CustomerGroupPost row is set active again, and a missing one is inserted active. A null
        /// array or an empty customerID does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConn = this.ConnectToDatabase(this.databaseConnection2);
                int index = 0;
                // Stops at the end of the array or at the first "" entry, which fits the padding
                // GetCustomerGroup uses.
                while ((index < customerGroupID.Length) && (customerID != "") && (customerGroupID[index] != ""))
                {
                    string customerGroupPostID = "";
                    try
                    {
                        SqlCommand selectCommand = new SqlCommand
                        {
                            Connection = sqlConn,
                            CommandType = CommandType.Text
                        };
                        string sqlSelect = "";
                        // Looks up the existing link first, so a link that is already there gets
                        // no duplicate row and is only reactivated.
                        sqlSelect = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        selectCommand.CommandText = string.Format(sqlSelect, this.Name);
                        selectCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                        selectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConn.Open();
                        SqlDataReader selectReader = selectCommand.ExecuteReader();
                        if (selectReader.HasRows)
                        {
                            selectReader.Read();
                            customerGroupPostID = selectReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exception)
                    {
                        this.SqlExceptionError(exception);
                        // A SqlException in any step ends the whole loop, so later groups are not
                        // processed and no log entry is written for the failed group.
                        break;
                    }
                    finally
                    {
                        sqlConn.Close();
                    }
                    if (customerGroupPostID == "")
                    {
                        try
                        {
                            SqlCommand insertCommand = new SqlCommand
                            {
                                Connection = sqlConn,
                                CommandType = CommandType.Text
                            };
                            string sqlInsert = "";
                            // The new link is created active. Its identity is read back but has no
                            // effect on what the method does.
                            sqlInsert = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            insertCommand.CommandText = string.Format(sqlInsert, this.Name);
                            insertCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                            insertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConn.Open();
                            SqlDataReader insertReader = insertCommand.ExecuteReader();
                            string identity = "";
                            if (insertReader.HasRows)
                            {
                                insertReader.Read();
                                identity = insertReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exception2)
                        {
                            this.SqlExceptionError(exception2);
                            break;
                        }
                        finally
                        {
                            sqlConn.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            SqlCommand updateCommand = new SqlCommand
                            {
                                Connection = sqlConn,
                                CommandType = CommandType.Text
                            };
                            string sqlUpdate = "";
                            // Sets an existing link, possibly inactive, back to Active = 'True' by
                            // its own ID.
                            sqlUpdate = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            updateCommand.CommandText = string.Format(sqlUpdate, this.Name);
                            updateCommand.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
                            sqlConn.Open();
                            updateCommand.ExecuteNonQuery();
                        }
                        catch (SqlException exception3)
                        {
                            this.SqlExceptionError(exception3);
                            break;
                        }
                        finally
                        {
                            sqlConn.Close();
                        }
                    }
                    // One Update entry is logged against the customer for each group handled, as
                    // far as the user's log setting for that type allows.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    index++;
                }
            }
        }

        /// <summary>
        /// Writes one SqlTransactionLog row for a table and row ID, typed by the enum's numeric
        /// value. It returns the new identity as text. It returns "" when the user's setting for
        /// that type is off or a SqlException occurs.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as "-1". A null ID skips this step and is sent as "" by the
            // parameter below.
            if (id == "")
            {
                id = "-1";
            }
            // Types 1 to 10 are each checked against the matching loggedInUser flag, from
            // LogSelect through LogPrint. Any other value is always logged.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            if (transactionType == 1)
            {
                if (!this.loggedInUser.LogSelect)
                {
                    return "";
                }
            }
            else if (transactionType == 2)
            {
                if (!this.loggedInUser.LogMultiSelect)
                {
                    return "";
                }
            }
            else if (transactionType == 3)
            {
                if (!this.loggedInUser.LogUpdate)
                {
                    return "";
                }
            }
            else if (transactionType == 4)
            {
                if (!this.loggedInUser.LogMultiUpdate)
                {
                    return "";
                }
            }
            else if (transactionType == 5)
            {
                if (!this.loggedInUser.LogInsert)
                {
                    return "";
                }
            }
            else if (transactionType == 6)
            {
                if (!this.loggedInUser.LogMultiInsert)
                {
                    return "";
                }
            }
            else if (transactionType == 7)
            {
                if (!this.loggedInUser.LogDelete)
                {
                    return "";
                }
            }
            else if (transactionType == 8)
            {
                if (!this.loggedInUser.LogMultiDelete)
                {
                    return "";
                }
            }
            else if (transactionType == 9)
            {
                if (!this.loggedInUser.LogExport)
                {
                    return "";
                }
            }
            else if ((transactionType == 10) && !this.loggedInUser.LogPrint)
            {
                return "";
            }
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection sqlConn = this.ConnectToDatabase(this.databaseConnection2);
            string sqlString = "";
            string identity = "";
            try
            {
                command = new SqlCommand
                {
                    Connection = sqlConn,
                    CommandType = CommandType.Text
                };
                sqlString = "";
                string[] sqlParts = new string[11];
                sqlParts[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                sqlParts[1] = "@TableName";
                sqlParts[2] = ", ";
                sqlParts[3] = "@TableID";
                sqlParts[4] = ", '";
                // The numeric type is inlined as a quoted literal. Table, ID and user name go in
                // as parameters.
                sqlParts[5] = transactionType.ToString();
                sqlParts[6] = "', '";
                DateTime now = DateTime.Now;
                sqlParts[7] = this.ConvertToSqlDateTime(now);
                sqlParts[8] = "', ";
                sqlParts[9] = "@UserName";
                sqlParts[10] = "); select @@identity as IdentityNo7";
                sqlString = string.Concat(sqlParts);
                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                sqlConn.Open();
                reader = command.ExecuteReader();
                // The trailing select returns @@identity for the inserted row under the alias
                // IdentityNo7, which is read here.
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
                sqlConn.Close();
            }
            return identity;
        }
    }
}
