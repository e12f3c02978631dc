/*
 * Builds OCR payment reference numbers for bills, writes audit and free-text log rows, and reads
 * and links customer groups for the StandardList form. XCreateOCR reads the customer's numbers and
 * the matching OCR profile, forces each part to its fixed length and orders up to three parts. It
 * pads them to the minimum length with fixed or random fill and has GetOCRwoModCheck join them,
 * trim them and add a length digit, then appends a Luhn or mod-11 check digit. InsertLogEntry
 * writes a SqlTransactionLog row only when the logged-in user's flag for that transaction type is
 * on. AddCustomerGroup calls it for each group it links. Every database step opens the connection
 * for itself alone and closes it in a finally block.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class StandardList : Form
    {
        /// <summary>
        /// Returns the OCR reference for billNumber, or "" when a database read fails. The local
        /// defaults apply when no profile matches the customer's company and currency. They give
        /// the bill number only, minimum length 5, maximum 12, fill of zeros at position 0, and no
        /// length or check digit.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // flag is always true; it is only the value each bool setting is compared with.
            bool flag = true; SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            SqlDataReader dr = null;
            string customerNumber = "";
            string organisationNumber = "";
            string ocrWithoutModCheck;
            short returnValue;
            bool sqlCustomerNumberTable = false;
            bool sqlBillNumberTable = true;
            bool sqlOrganisationNumberTable = false;
            short sqlCustomerNumberOrder = 0;
            short sqlBillNumberOrder = 1;
            short sqlOrganisationNumberOrder = 0;
            bool sqlLengthCustomerNumberBool = false;
            bool sqlLengthBillNumberBool = false;
            bool sqlLengthOrganisationNumberBool = false;
            short sqlLengthCustomerNumberInt = 5;
            short sqlLengthBillNumberInt = 5;
            short sqlLengthOrganisationNumberInt = 5;
            short sqlLengthMin = 5;
            short sqlLengthMax = 12;
            string sqlStringStartFill = "";
            string sqlStringFill = "000000000000000";
            short sqlFillPosition = 0;
            bool sqlFillRandom = false;
            bool sqlCheckLength = false;
            bool sqlCheckModulus = false;
            short sqlModulus = 0;

            try
            {
                SqlCommand command = new SqlCommand();
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                }
                string value25 = "";
                value25 = "SELECT  CustomerNumber, OrganisationNumber "+
                                  "FROM Customer WHERE CustomerID = @CustomerID";

                command.CommandText = string.Format(value25, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                connection.Open();
                dr = command.ExecuteReader();
                // A customer that is not found leaves both numbers empty, so they add nothing to
                // the reference.
                if (dr.HasRows)
                {
                    dr.Read();
                    {
                        customerNumber = dr["CustomerNumber"].ToString();
                        organisationNumber = dr["OrganisationNumber"].ToString();
                    }
                }
            }
            catch (SqlException exSql)
            {
                this.SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                connection.Close();
            }

            try
            {
                SqlCommand command = new SqlCommand();
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                }
                string value26 = "";
                // Links the profile to the customer's company through OCRProfileCompany and to the
                // currency through OCRProfileCurrency, and requires the profile and both links to
                // be active.
                string[] textArray1 = new string[] { "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE " + " OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency", " AND Customer.CustomerID = @CustomerID", " AND Customer.CompanyID = OCRProfileCompany.CompanyID" };
                value26 = string.Concat(textArray1);

                command.CommandText = string.Format(value26, this.Name);
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                connection.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    bool flag2;
                    // Only the first matching profile is used.
                    dr.Read();

                    {
                        // Flags and numbers are parsed from their text form. Convert.ToBoolean
                        // accepts "True" and "False", and text in any other form throws a
                        // FormatException out of this method.
                        flag2 = Convert.ToBoolean(dr["CustomerNumber"].ToString());
                        sqlCustomerNumberTable = flag2;

                        flag2 = Convert.ToBoolean(dr["BillNumber"].ToString());
                        sqlBillNumberTable = flag2;

                        flag2 = Convert.ToBoolean(dr["OrganisationNumber"].ToString());
                        sqlOrganisationNumberTable = flag2;
                    }

                    sqlCustomerNumberOrder = Convert.ToInt16(dr["CustomerNumberOrder"].ToString());
                    sqlBillNumberOrder = Convert.ToInt16(dr["BillNumberOrder"].ToString());
                    sqlOrganisationNumberOrder = Convert.ToInt16(dr["OrganisationNumberOrder"].ToString());
                    {
                        bool flag3;
                        flag3 = Convert.ToBoolean(dr["CustomerNumberLength"].ToString());
                        sqlLengthCustomerNumberBool = flag3;

                        flag3 = Convert.ToBoolean(dr["BillNumberLength"].ToString());
                        sqlLengthBillNumberBool = flag3;

                        flag3 = Convert.ToBoolean(dr["OrganisationNumberLength"].ToString());
                        sqlLengthOrganisationNumberBool = flag3;

                    }
                    sqlLengthCustomerNumberInt = Convert.ToInt16(dr["CustomerNumberLengthInt"].ToString());
                    sqlLengthBillNumberInt = Convert.ToInt16(dr["BillNumberLengthInt"].ToString());
                    sqlLengthOrganisationNumberInt = Convert.ToInt16(dr["OrganisationNumberLengthInt"].ToString());
                    sqlLengthMin = Convert.ToInt16(dr["LengthMin"].ToString());
                    sqlLengthMax = Convert.ToInt16(dr["LengthMax"].ToString());
                    sqlStringStartFill = dr["StartFill"].ToString();
                    sqlStringFill = dr["Fill"].ToString();
                    sqlFillPosition = Convert.ToInt16(dr["FillPosition"].ToString());
                    sqlFillRandom = Convert.ToBoolean(dr["FillRandom"].ToString());
                    sqlCheckLength = Convert.ToBoolean(dr["CheckLength"].ToString());
                    sqlCheckModulus = Convert.ToBoolean(dr["CheckModulus"].ToString());
                    sqlModulus = Convert.ToInt16(dr["Modulus"].ToString());

                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                connection.Close();
            }

            string s1;
            string s2;
            string s3;

            // With its length flag on, a part is forced to exactly that length. Longer values keep
            // their rightmost digits, and shorter ones get leading zeros. With length 5, "1234567"
            // becomes "34567" and "42" becomes "00042".
            if (sqlLengthCustomerNumberBool == flag)
            {
                if (customerNumber.Length > sqlLengthCustomerNumberInt)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - sqlLengthCustomerNumberInt, (int)sqlLengthCustomerNumberInt);
                }
                else if (customerNumber.Length < sqlLengthCustomerNumberInt)
                {
                    short value32;
                    string str60;
                    value32 = 0;
                    str60 = "";
                    if (value32 < (sqlLengthCustomerNumberInt - customerNumber.Length))
                    {
                        do
                        {
                            str60 = str60 + "0";
                            value32 = (short)(value32 + 1);
                        }
                        while (value32 < (sqlLengthCustomerNumberInt - customerNumber.Length));
                    }

                    customerNumber = str60 + customerNumber;
                }
            }
            // The same fixed-length rule applied to the bill number.
            if (sqlLengthBillNumberBool == flag)
            {
                if (billNumber.Length > sqlLengthBillNumberInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - sqlLengthBillNumberInt, (int)sqlLengthBillNumberInt);
                }
                else if (billNumber.Length < sqlLengthBillNumberInt)
                {
                    short index;
                    string w;
                    index = 0;
                    w = "";
                    if (index < (sqlLengthBillNumberInt - billNumber.Length))
                    {
                        do
                        {
                            w = w + "0";
                            index = (short)(index + 1);
                        }
                        while (index < (sqlLengthBillNumberInt - billNumber.Length));
                    }

                    billNumber = w + billNumber;
                }
            }
            // The same fixed-length rule applied to the organisation number.
            if (sqlLengthOrganisationNumberBool == flag)
            {
                if (organisationNumber.Length > sqlLengthOrganisationNumberInt)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - sqlLengthOrganisationNumberInt, (int)sqlLengthOrganisationNumberInt);
                }
                else if (organisationNumber.Length < sqlLengthOrganisationNumberInt)
                {
                    short num22;
                    string str61;
                    num22 = 0;
                    str61 = "";
                    if (num22 < (sqlLengthOrganisationNumberInt - organisationNumber.Length))
                    {
                        do
                        {
                            str61 = str61 + "0";
                            num22 = (short)(num22 + 1);
                        }
                        while (num22 < (sqlLengthOrganisationNumberInt - organisationNumber.Length));
                    }

                    organisationNumber = str61 + organisationNumber;
                }
            }
            string emptyValue = "";
            s1 = emptyValue;
            s2 = emptyValue;
            s3 = emptyValue;
            bool customerNumberSecond = false;
            bool customerNumberThird = false;
            // Fills slots s1 to s3 from the parts whose order setting is 1, 2 or 3. For each slot
            // the customer number wins, then the bill number, then the organisation number, and a
            // slot nobody claims stays empty. For example, bill order 1 and customer order 2 give
            // s1 as the bill number and s2 as the customer number.
            if (sqlCustomerNumberTable == flag && sqlCustomerNumberOrder == 1)
            {
                s1 = customerNumber;
            }
            else
            {
                if (sqlBillNumberTable == flag && sqlBillNumberOrder == 1)
                {
                    s1 = billNumber;
                }
                else if (sqlOrganisationNumberTable == flag && sqlOrganisationNumberOrder == 1)
                {
                    s1 = organisationNumber;
                }
                if (sqlCustomerNumberTable == flag && sqlCustomerNumberOrder == 2)
                {
                    s2 = customerNumber;
                    customerNumberSecond = true;
                }
            }
            if (!customerNumberSecond)
            {
                if (sqlBillNumberTable == flag && sqlBillNumberOrder == 2)
                {
                    s2 = billNumber;
                }
                else if (sqlOrganisationNumberTable == flag && sqlOrganisationNumberOrder == 2)
                {
                    s2 = organisationNumber;
                }
                if (sqlCustomerNumberTable == flag && sqlCustomerNumberOrder == 3)
                {
                    s3 = customerNumber;
                    customerNumberThird = true;
                }
            }
            if (!customerNumberThird)
            {
                if (sqlBillNumberTable == flag && sqlBillNumberOrder == 3)
                {
                    s3 = billNumber;
                }
                else if (sqlOrganisationNumberTable == flag && sqlOrganisationNumberOrder == 3)
                {
                    s3 = organisationNumber;
                }
            }
            // Each slot is passed through GetIntFromString and emptied if CheckIntString rejects
            // the result.
            s1 = GetIntFromString(s1);
            s2 = GetIntFromString(s2);
            s3 = GetIntFromString(s3);
            if (!CheckIntString(s1))
            {
                s1 = "";
            }
            if (!CheckIntString(s2))
            {
                s2 = "";
            }
            if (!CheckIntString(s3))
            {
                s3 = "";
            }
            // num25 is the length of the start fill plus all three slots. checkDigitCount becomes
            // 0, 1 or 2, one for the length digit and one for the modulus digit that will be
            // appended.
            int num24 = (s2.Length + s3.Length) + s1.Length;
            short num25 = (short)(sqlStringStartFill.Length + num24);
            short checkDigitCount = 0;
            short num17;
            if (sqlCheckLength != flag)
            {
                num17 = checkDigitCount;
            }
            else
            {
                num17 = 1;
            }
            checkDigitCount = num17;
            if (sqlCheckModulus == flag)
            {
                checkDigitCount = (short)(checkDigitCount + 1);
            }
            // returnValue is the number of fill digits needed to reach sqlLengthMin. With no start
            // fill, one 2-digit part, both checks on and a minimum of 8, it is 8 - (2 + 2) = 4.
            // With parts of 5 and 3 digits it would be 5 - (2 + 8) = -5, meaning no fill.
            returnValue = (short)(sqlLengthMin - (checkDigitCount + num25));
            if (returnValue > 0)
            {
                // Fixed fill is cut to the needed length or extended with zeros. A need of 4 with
                // Fill "000000000000000" gives "0000", and a need of 7 with Fill "12" gives
                // "1200000".
                if (!sqlFillRandom)
                {
                    if (returnValue > sqlStringFill.Length)
                    {
                        short num20 = 0;
                        short missingFill = (short)(returnValue - sqlStringFill.Length);
                        if (num20 < missingFill)
                        {
                            do
                            {
                                sqlStringFill = sqlStringFill + "0";
                                num20 = (short)(num20 + 1);
                            }
                            while (num20 < missingFill);
                        }
                    }
                    else
                    {
                        sqlStringFill = sqlStringFill.Substring(0, (int)returnValue);
                    }
                }
                else
                {
                    // Random fill discards the profile's fill and builds returnValue digits from
                    // randNum.
                    sqlStringFill = "";
                    short num19 = 0;
                    if (num19 < returnValue)
                    {
                        do
                        {
                            int num18 = this.randNum.Next(0, 9);
                            sqlStringFill = sqlStringFill + num18.ToString();
                            num19 = (short)(num19 + 1);
                        }
                        while (num19 < returnValue);
                    }
                }
            }
            else
            {
                // Parts that already reach the minimum get no fill.
                sqlStringFill = "";
            }
            // GetOCRwoModCheck receives the full maximum and itself reserves room for the enabled
            // check digits.
            ocrWithoutModCheck = GetOCRwoModCheck(sqlStringStartFill, s1, s2, s3, sqlLengthMax, sqlStringFill, sqlFillPosition, sqlCheckLength, sqlCheckModulus);
            if (sqlCheckModulus == flag)
            {
                // Modulus setting 0 appends GetLuhn's digit, 1 appends GetMod11's digit, and any
                // other value appends nothing.
                if (sqlModulus == 0)
                {
                    ocrWithoutModCheck = ocrWithoutModCheck + this.GetLuhn(ocrWithoutModCheck);
                }
                else if (sqlModulus==1)
                {
                    string str57;
                    str57 = GetMod11(ocrWithoutModCheck);
                    // When GetMod11 returns "X", one digit is changed and the check computed
                    // again. With fill present, the last fill digit is raised by one, 9 wrapping
                    // to 0, and the number is rebuilt from its parts. Without fill, the digit
                    // third from the end is raised in place, leaving the last two characters as
                    // they were.
                    if (str57 == "X")
                    {
                        if (sqlStringFill.Length > 0)
                        {
                            // A fill ending in "7" ends in "8" afterwards, and one ending in "9"
                            // ends in "0".
                            short num21 = (short)(System.Convert.ToInt16(sqlStringFill.Substring(sqlStringFill.Length - 1, 1)) + 1);
                            short num23;
                            if (num21 <= 9)
                            {
                                num23 = num21;
                            }
                            else
                            {
                                num23 = 0;
                            }
                            num21 = num23;
                            short num9 = num21;
                            sqlStringFill = sqlStringFill.Substring(0, sqlStringFill.Length - 1) + num9.ToString();
                            ocrWithoutModCheck = this.GetOCRwoModCheck(sqlStringStartFill, s1, s2, s3, sqlLengthMax, sqlStringFill, sqlFillPosition, sqlCheckLength, true);
                        }
                        else
                        {
                            // Third from the end is used so that the trailing two characters are
                            // kept; with the length check on, the last of them is the length
                            // digit.
                            short num26 = (short)(System.Convert.ToInt16(ocrWithoutModCheck.Substring(ocrWithoutModCheck.Length - 3, 1)) + 1);
                            short num8;
                            if (num26 <= 9)
                            {
                                num8 = num26;
                            }
                            else
                            {
                                num8 = 0;
                            }
                            num26 = num8;
                            short num7 = num26;
                            ocrWithoutModCheck = ocrWithoutModCheck.Substring(0, ocrWithoutModCheck.Length - 3) + num7.ToString() + ocrWithoutModCheck.Substring(ocrWithoutModCheck.Length - 2, 2);
                        }
                        // The check digit is computed again for the altered number.
                        str57 = GetMod11(ocrWithoutModCheck);
                    }
                    ocrWithoutModCheck = ocrWithoutModCheck + str57;
                }
            }
            return ocrWithoutModCheck;
        }
        /// <summary>
        /// Joins the start fill, the three parts and the fill. intFillPosition chooses where the
        /// fill goes: 0 at the end, 1 before the first part, 2 after the first, 3 after the second.
        /// Any other value leaves the body empty. The body is trimmed to intLengthMax less one per
        /// enabled check. When boolCheckLength is on, the last digit of the final total length is
        /// appended.
        /// </summary>
        private string GetOCRwoModCheck(
            string strStart, 
            string ocrString1, 
            string ocrString2, 
            string ocrString3, 
            short intLengthMax, 
            string strFill, 
            short intFillPosition, 
            [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, 
            [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool flag = true;
            string str = "";
            short num3;
            if (intFillPosition == 0)
            {
                string[] textArray1 = new string[] { strStart, ocrString1, ocrString2, ocrString3, strFill };
                str= string.Concat(textArray1);
            }
            else if (intFillPosition == 1)
            {
                string[] textArray3 = new string[] { strStart, strFill, ocrString1, ocrString2, ocrString3};
                str = string.Concat(textArray3);
            }
            else if (intFillPosition == 2)
            {
                string[] textArray2 = new string[] { strStart, ocrString1, strFill, ocrString2, ocrString3 };
                str = string.Concat(textArray2);
            }
            else if (intFillPosition == 3)
            {
                string[] textArray4 = new string[] { strStart, ocrString1, ocrString2, strFill, ocrString3 };
                str = string.Concat(textArray4);
            }

            // Each enabled check takes one place from the maximum, so a maximum of 12 with both
            // checks on cuts the body to 10 characters.
            if (boolCheckLength == flag)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            if (boolCheckModulus == flag)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }


            // An overlong body loses its rightmost characters, which can cut into the later parts
            // or the fill.
            if (str.Length > intLengthMax)
            {
                str = str.Substring(0, (int)intLengthMax);
            }

            // num3 is the final length, counting this digit and a modulus digit still to come, and
            // only its last digit is appended. A 10-character body with both checks gives 12, so
            // "2" is appended and the finished number is 12 long.
            if (boolCheckLength == flag)
            {
                num3 = (short)(str.Length + 1);
                if (boolCheckModulus == flag)
                {
                    num3 = (short)(num3 + 1);
                }
                // Each branch takes the last character of the length's decimal text, for lengths
                // of one to five digits.
                if (num3 < 10)
                {
                    short num4 = num3;
                    str = str + num4.ToString();
                }
                else if (num3 < 100)
                {
                    short num5 = num3;
                    str = str + num5.ToString().Substring(1, 1);
                }
                else if (num3 < 1000)
                {
                    short num6 = num3;
                    str = str + num6.ToString().Substring(2, 1);
                }
                else if (num3 < 10000)
                {
                    short num2 = num3;
                    str = str + num2.ToString().Substring(3, 1);
                }
                else if (num3 < 100000)
                {
                    short num = num3;
                    str = str + num.ToString().Substring(4, 1);
                }
            }
            return str;
        }
        /// <summary>
        /// Inserts a Log row with title, text, the current time and the current user, and returns
        /// the new row's identity as text. Returns "" when no identity comes back or the insert
        /// fails. Title is cut to 50 characters and text to the limit passed to LimitLength.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                }
                DateTime date = DateTime.Now;
                string value27 = "";

                // The creation time is embedded as a quoted literal from ConvertToSqlDateTime,
                // while title, text and user are bound as parameters.
                string[] textArray1 = new string[] { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(", "@Title", ", ", "@Text", ", '", ConvertToSqlDateTime(date), "', ", "@UserCreated", "); select @@identity as IdentityNo5" };
                value27 = string.Concat(textArray1);

                command.CommandText = string.Format(value27, this.Name);
                command.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                command.Parameters.AddWithValue("@Text", LimitLength(text, 0x1869f));
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                connection.Open();

                SqlDataReader dr = command.ExecuteReader();
                string str = "";
                if (dr.HasRows)
                {
                    dr.Read();
                    // Returning inside try still runs the finally block, which closes the
                    // connection.
                    return dr["IdentityNo5"].ToString();
                }
                return str;
            }
            catch (SqlException exSql)
            {
                this.SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Treats null as empty and keeps at most maxLength leading characters, so
        /// LimitLength("abcdef", 4) gives "abcd".
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            string result = value ?? "";
            return result.Length > maxLength ? result.Substring(0, maxLength) : result;
        }

        /// <summary>
        /// Returns the ids of active customer groups matching sqlString. That text is appended
        /// after the Active filter, so it must start with a connector such as " AND ...". The array
        /// starts as 10 empty strings and grows when more rows arrive, so the ids are followed by
        /// "" entries. AddCustomerGroup stops at the first empty entry, which matches this layout.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            int num;

            // All 10 initial slots are set to "", so unused slots read as empty rather than null.
            string[] str = new string[10];
            short index = 0;
            if (0 < str.Length)
            {
                do
                {
                    str[index] = "";
                    index = (short)(index + 1);
                }
                while (index < str.Length);
            }

            try
            {
                SqlCommand command = new SqlCommand();
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                }
                string value = "";
                value = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;


                command.CommandText = string.Format(value, this.Name);

                connection.Open();

                SqlDataReader dr = command.ExecuteReader();
                num = 0;
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Once all slots are used, the array is grown with
                        // IncreaseStringArray(str, 10) before the next id is stored.
                        if (num >= str.Length)
                        {
                            str = this.IncreaseStringArray(str, 10);
                        }
                        str[num] = dr["CustomerGroupID"].ToString();
                        num++;
                    }
                }
            }
            catch (SqlException exSql)
            {
                this.SqlExceptionError(exSql);
                // Ids read before the error are kept in the returned array.
                return str;
            }
            finally
            {
                connection.Close();
            }

            return str;
        }
        /// <summary>
        /// Looks up a group id by exact Name, whatever its Active state, taking the first row if
        /// names repeat. Returns "-1" when no group has the name and "" when the query fails, so
        /// callers can tell the two apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                }
                string value = "";
                value = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

                command.CommandText = string.Format(value, this.Name);
                command.Parameters.AddWithValue("@Name", name ?? "");

                connection.Open();
                SqlDataReader dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    dr.Read();
                    return dr["CustomerGroupID"].ToString();
                }
                else
                {
                    return "-1";
                }
            }
            catch (SqlException exSql)
            {
                this.SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                connection.Close();
            }

        }
        /// <summary>
        /// Links customerID to each group id in customerGroupID, stopping at the end of the array
        /// or at the first empty id. A null array or empty customerID does nothing. An existing
        /// CustomerGroupPost link for the pair is set active again, and otherwise a new active link
        /// is inserted. Any SQL error is reported and ends the whole loop.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {

            if (customerGroupID != null)
            {
                SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
                string[] strArray;

                int index = 0;
                // customerID does not change inside the loop, so an empty one simply means no
                // iterations.
                while ((customerGroupID.Length > 0) && (index < customerGroupID.Length) && (customerID != "") && (customerGroupID[index] != ""))
                {
                    SqlCommand command;
                    SqlCommand command2;
                    SqlCommand command3;
                    SqlDataReader dr;
                    SqlDataReader reader2;
                    string sqlGroupPostID = "";

                    try
                    {
                        command3 = new SqlCommand();
                        {
                            command3.Connection = connection;
                            command3.CommandType = CommandType.Text;
                        }
                        string value9 = "";

                        // Looks for a link for this pair whatever its Active state, so an inactive
                        // link is reactivated rather than duplicated.
                        string[] textArray5 = new string[] { "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " + " CustomerGroupID = ", "@CustomerGroupID", " AND CustomerID = ", "@CustomerID", "" };
                        value9 = string.Concat(textArray5);


                        command3.CommandText = string.Format(value9, this.Name);
                        command3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                        command3.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        connection.Open();
                        SqlDataReader reader = command3.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dr = reader;
                            dr.Read();
                            sqlGroupPostID = dr["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exSql)
                    {
                        // The connection is closed here and again by the finally block before
                        // break takes effect; SqlConnection allows closing an already closed
                        // connection.
                        this.SqlExceptionError(exSql); connection.Close();
                        break;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // An empty sqlGroupPostID means no link exists yet for this pair.
                    if (sqlGroupPostID == "")
                    {
                        try
                        {
                            command2 = new SqlCommand();
                            {
                                command2.Connection = connection;
                                command2.CommandType = CommandType.Text;
                            }
                            string value8 = "";
                            strArray = new string[] { "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('", "True', ", "@CustomerGroupID", ", ", "@CustomerID", "); select @@identity as IdentityNo6" };

                            value8 = string.Concat(strArray);

                            command2.CommandText = string.Format(value8, this.Name);
                            command2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                            command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                            connection.Open();

                            reader2 = command2.ExecuteReader();
                            string str6 = "";

                            if (reader2.HasRows)
                            {
                                reader2.Read();
                                str6 = reader2["IdentityNo6"].ToString();
                            }


                        }
                        catch (SqlException exSql)
                        {
                            this.SqlExceptionError(exSql);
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
                            command = new SqlCommand();
                            {
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                            }

                            string value5 = "";
                            value5 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            command.CommandText = string.Format(value5, this.Name);
                            command.Parameters.AddWithValue("@CustomerGroupPostID", sqlGroupPostID);

                            connection.Open();

                            int num4 = command.ExecuteNonQuery();
                        }
                        catch (SqlException exSql)
                        {
                            this.SqlExceptionError(exSql);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }

                    
                    // One Update entry for the customer is logged per group processed, whether it
                    // was inserted or reactivated; a group whose step failed is not logged.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    index++;
                }
            }
        }
        /// <summary>
        /// Writes a SqlTransactionLog row with table, id, the transaction type's number, the
        /// current time and the user, and returns the new row's identity as text. An empty id is
        /// stored as "-1". When the logged-in user's Log flag for that type is off, nothing is
        /// written and "" is returned. Types without a flag in this list are always logged.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }
            string[] strArray;

            // Convert.ToInt16 on the enum gives its underlying number, which is compared with each
            // SqlTransactionType member cast the same way.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            if (((transactionType == ((short)SqlTransactionType.Select)) && !this.loggedInUser.LogSelect) || 
                ((transactionType == ((short)SqlTransactionType.MultiSelect)) && !this.loggedInUser.LogMultiSelect) || 
                ((transactionType == ((short)SqlTransactionType.Update)) && !this.loggedInUser.LogUpdate) || 
                ((transactionType == ((short)SqlTransactionType.MultiUpdate)) && !this.loggedInUser.LogMultiUpdate) || 
                ((transactionType == ((short)SqlTransactionType.Insert)) && !this.loggedInUser.LogInsert) || 
                ((transactionType == ((short)SqlTransactionType.MultiInsert)) && !this.loggedInUser.LogMultiInsert) || 
                ((transactionType == ((short)SqlTransactionType.Delete)) && !this.loggedInUser.LogDelete) || 
                ((transactionType == ((short)SqlTransactionType.MultiDelete)) && !this.loggedInUser.LogMultiDelete) || 
                ((transactionType == ((short)SqlTransactionType.SelectAndExport)) && !this.loggedInUser.LogExport) || 
                ((transactionType == ((short)SqlTransactionType.SelectAndPrint)) && !this.loggedInUser.LogPrint))
            {
                return "";
            }

            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            SqlCommand command;

            SqlDataReader dr;
            try
            {
                command = new SqlCommand();
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                }
                string empty = "";
                // The type number and the time are embedded as quoted literals, while table, id
                // and user are bound as parameters.
                strArray = new string[] { 
                    "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(", 
                    "@TableName",
                    ", ", 
                    "@TableID",
                    ", '", Convert.ToInt16(sqlTransactionType).ToString(),
                    "', '", ConvertToSqlDateTime(DateTime.Now), "', ", 
                    "@UserName", 
                    "", "); select @@identity as IdentityNo7" };

                empty = string.Concat(strArray);


                command.CommandText = string.Format(empty, this.Name);
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                connection.Open();
                dr = command.ExecuteReader();
                string identityNo5 = "";

                if (dr.HasRows)
                {
                    dr.Read();
                    // Returning inside try still runs the finally block, which closes the
                    // connection.
                    return dr["IdentityNo7"].ToString();
                }

                return identityNo5;
            }
            catch (SqlException exSql)
            {
                this.SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
