/*
 * Builds a payment reference digit string for a bill, writes rows to the Log and SqlTransactionLog
 * tables, and reads and links customer groups. XCreateOCR reads the customer's numbers and the
 * active OCR profile for the customer's company and the currency. It fixes each part's length,
 * places the parts in order, works out the filler and lets GetOCRwoModCheck join, cut and
 * length-tag the string before a check digit is appended. Each database method opens the
 * connection from ConnectToDatabase(databaseConnection2), closes it in finally, and on
 * SqlException calls SqlExceptionError and returns an empty or partial result. AddCustomerGroup
 * calls InsertLogEntry once for each group link it saves.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.IO.Compression;
using System.Drawing.Imaging;
using System.Management;
using BarcodeLib;
using System.Web;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {
        /// <summary>
        /// Returns "" if either query raises SqlException. Otherwise it returns digits in this
        /// order: start text, up to three parts placed by the profile, and filler at the profile's
        /// fill position. These are followed by an optional length digit and an optional check
        /// digit. When no profile row matches, the StandardSettings defaults apply: only the bill
        /// number, in slot 1, with no fixed length, minimum length 5, maximum 12, zero filler after
        /// the parts and no check digits.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // isInt is always true, so every "== isInt" test below just asks whether that flag is
            // set.
            bool isInt = true;

            SqlConnection connection = new SqlConnection();
            // The same connection2 is reused for both queries. The finally blocks close it after
            // each one so that the next Open call succeeds.
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            #region GetCustomerNumberAndOrganisationNumber
            string customerNumber = "";
            string organisationNumber = "";

            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection2;
                command2.CommandType = CommandType.Text;

                string sqlString2 = "";
                sqlString2 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";

                // The SQL has no {0} placeholder, so string.Format leaves it as it is. The
                // customer ID is passed as a parameter.
                command2.CommandText = string.Format(sqlString2, this.Name);
                command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection2.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                // Only the first row is read. If the customer is not found, both numbers stay ""
                // and can later be padded into a string of zeros when fixed length is on for them.
                if (reader2.HasRows)
                {
                    reader2.Read();
                    customerNumber = reader2["CustomerNumber"].ToString();
                    organisationNumber = reader2["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException en)
            {
                SqlExceptionError(en);
                return "";
            }
            finally
            {
                connection2.Close();
            }
            #endregion GetCustomerNumberAndOrganisationNumber

            #region StandardSettings
            // These defaults stay in force when the profile query returns no row. Fill position 0
            // means the filler goes after the parts, and the 15 zeros serve as the filler source.
            bool boolCustomerNumber = false;
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short shortCustomerNumber = 0;
            short shortBillnumber = 1;
            short shortOrganisationNumber = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;
            short shortCustomerNumberLength = 5;
            short shortBillnumberLength = 5;
            short shortOrganisationNumberLength = 5;

            short shortLengthMin = 5;
            short shortLengthMax = 12;

            string fill = "000000000000000";
            string strStart = "";
            short shortMinusLengthMin = 0;
            bool boolFillRandom = false;

            bool checkLength = false;
            bool checkModulus = false;

            short defaultModulus = 0;
            #endregion StandardSettings

            #region OCRProfile
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection2;
                command2.CommandType = CommandType.Text;

                string sqlString3 = "";

                // The profile must be active and be linked, through active rows, both to the
                // company of the given customer and to the given currency. If several profiles
                // match, only the first row returned is used.
                sqlString3 = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";

                command2.CommandText = string.Format(sqlString3, this.Name);
                command2.Parameters.AddWithValue("@Currency", currency ?? "");
                command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection2.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    // The profile columns must be non-null and hold values that Convert.ToBoolean
                    // and Convert.ToInt16 can parse from their string form, such as "True" or "3".
                    boolCustomerNumber = Convert.ToBoolean(reader2["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(reader2["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(reader2["OrganisationNumber"].ToString());
                    shortCustomerNumber = Convert.ToInt16(reader2["CustomerNumberOrder"].ToString());
                    shortBillnumber = Convert.ToInt16(reader2["BillNumberOrder"].ToString());
                    shortOrganisationNumber = Convert.ToInt16(reader2["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(reader2["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(reader2["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(reader2["OrganisationNumberLength"].ToString());
                    shortCustomerNumberLength = Convert.ToInt16(reader2["CustomerNumberLengthInt"].ToString());
                    shortBillnumberLength = Convert.ToInt16(reader2["BillNumberLengthInt"].ToString());
                    shortOrganisationNumberLength = Convert.ToInt16(reader2["OrganisationNumberLengthInt"].ToString());
                    shortLengthMin = Convert.ToInt16(reader2["LengthMin"].ToString());
                    shortLengthMax = Convert.ToInt16(reader2["LengthMax"].ToString());
                    strStart = reader2["StartFill"].ToString();
                    fill = reader2["Fill"].ToString();
                    // The FillPosition column lands in shortMinusLengthMin, which GetOCRwoModCheck
                    // uses as the fill position (0 to 3).
                    shortMinusLengthMin = Convert.ToInt16(reader2["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(reader2["FillRandom"].ToString());
                    checkLength = Convert.ToBoolean(reader2["CheckLength"].ToString());
                    checkModulus = Convert.ToBoolean(reader2["CheckModulus"].ToString());
                    defaultModulus = Convert.ToInt16(reader2["Modulus"].ToString());
                }
            }
            catch (SqlException en)
            {
                SqlExceptionError(en);
                return "";
            }
            finally
            {
                connection2.Close();
            }
            #endregion OCRProfile

            #region Modification

            string front = "";
            string middle = "";
            string back = "";
            // With fixed length on, a part keeps only its rightmost N characters or is padded on
            // the left with zeros. For example, with N = 5, "1234567" becomes "34567" and "42"
            // becomes "00042".
            if (boolCustomerNumberLength == isInt)
            {
                if (customerNumber.Length > shortCustomerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - shortCustomerNumberLength, shortCustomerNumberLength);
                }
                else if (customerNumber.Length < shortCustomerNumberLength)
                {
                    string zeros = "";
                    for (int i2 = 0; i2 < (shortCustomerNumberLength - customerNumber.Length); i2++)
                    {
                        zeros = zeros + "0";
                    }
                    customerNumber = zeros + customerNumber;
                }
            }

            // The bill number gets the same treatment as the customer number. For example, bill
            // "987" with length 5 becomes "00987".
            if (boolBillNumberLength == isInt)
            {
                if (billNumber.Length > shortBillnumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - shortBillnumberLength, shortBillnumberLength);
                }
                else if (billNumber.Length < shortBillnumberLength)
                {
                    string zeros = "";
                    for (short i2 = 0; i2 < (shortBillnumberLength - billNumber.Length); i2++)
                    {
                        zeros = zeros + "0";
                    }
                    billNumber = zeros + billNumber;
                }
            }

            // The organisation number is cut or padded the same way. Cutting keeps its last
            // digits.
            if (boolOrganisationNumberLength == isInt)
            {
                if (organisationNumber.Length > shortOrganisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - shortOrganisationNumberLength, shortOrganisationNumberLength);
                }
                else if (organisationNumber.Length < shortOrganisationNumberLength)
                {
                    string zeros = "";
                    for (short i2 = 0; i2 < (shortOrganisationNumberLength - organisationNumber.Length); i2++)
                    {
                        zeros = zeros + "0";
                    }
                    organisationNumber = zeros + organisationNumber;
                }
            }

            #region Order
            // Slots 1, 2 and 3 (front, middle, back) each take the first enabled part whose order
            // number matches, checked as customer, then bill, then organisation. If two enabled
            // parts share an order number, only the first is used. A slot that nothing matches
            // stays "", and parts with an order number outside 1 to 3 are left out.
            if ((boolCustomerNumber == isInt) && (shortCustomerNumber == 1))
            {
                front = customerNumber;
            }
            else
            {
                if ((boolBillNumber == isInt) && (shortBillnumber == 1))
                {
                    front = billNumber;
                }
                else if ((boolOrganisationNumber == isInt) && (shortOrganisationNumber == 1))
                {
                    front = organisationNumber;
                }
            }
            if ((boolCustomerNumber == isInt) && (shortCustomerNumber == 2))
            {
                middle = customerNumber;
            }
            else
            {
                if ((boolBillNumber == isInt) && (shortBillnumber == 2))
                {
                    middle = billNumber;
                }
                else if ((boolOrganisationNumber == isInt) && (shortOrganisationNumber == 2))
                {
                    middle = organisationNumber;
                }
            }
            if ((boolCustomerNumber == isInt) && (shortCustomerNumber == 3))
            {
                back = customerNumber;
            }
            else
            {
                if ((boolBillNumber == isInt) && (shortBillnumber == 3))
                {
                    back = billNumber;
                }
                else if ((boolOrganisationNumber == isInt) && (shortOrganisationNumber == 3))
                {
                    back = organisationNumber;
                }
            }
            #endregion Order

            // Each slot goes through GetIntFromString and then CheckIntString. A slot that
            // CheckIntString rejects is emptied, so it adds nothing to the reference and nothing
            // to the length sums below.
            front = GetIntFromString(front);
            middle = GetIntFromString(middle);
            back = GetIntFromString(back);

            if (!CheckIntString(front))
            {
                front = "";
            }
            if (!CheckIntString(middle))
            {
                middle = "";
            }
            if (!CheckIntString(back))
            {
                back = "";
            }
            #endregion Modification

            // The combined length of the three slots, plus the start text, is the space already
            // taken before filler and trailing digits.
            int intMiddle = middle.Length + back.Length + front.Length;
            short shortStartAndMiddle = (short)(strStart.Length + intMiddle);
            // shortMinusCheck counts the trailing digits to reserve: one for the length digit and
            // one for the check digit. So it is 0, 1 or 2.
            short shortMinusCheck = 0;
            if (checkLength == isInt)
            {
                if (checkModulus == isInt)
                {
                    shortMinusCheck = 2;
                }
                else
                {
                    shortMinusCheck = 1;
                }
            }
            else
            {
                if (checkModulus == isInt)
                {
                    shortMinusCheck = 1;
                }
            }
            // The filler length brings the reference up to the profile minimum. For example, with
            // minimum 10, no start text, parts of 5 digits in total and both checks on, it is 10 -
            // (2 + 5) = 3. A result of zero or less means no filler at all.
            short shortFillLength = (short)(shortLengthMin - (shortMinusCheck + shortStartAndMiddle));
            if (shortFillLength > 0)
            {
                if (boolFillRandom == false)
                {
                    // Fixed filler is padded with extra zeros or cut to the exact length needed.
                    // For example, with the default 15 zeros and a need of 3, the filler becomes
                    // "000".
                    if (shortFillLength > fill.Length)
                    {
                        short missingLength = (short)(shortFillLength - fill.Length);
                        for (short i2 = 0; i2 < missingLength; i2++)
                        {
                            fill = fill + "0";
                        }
                    }
                    else
                    {
                        fill = fill.Substring(0, shortFillLength);
                    }
                }
                else
                {
                    // Random filler is built digit by digit from randNum.Next(0, 9). The upper
                    // bound is exclusive, so each digit is 0 to 8.
                    fill = "";
                    for (short i2 = 0; i2 < (shortFillLength); i2++)
                    {
                        int randomCharAt = randNum.Next(0, 9);
                        fill = fill + Convert.ToString(randomCharAt);
                    }
                }
            }
            else
            {
                fill = "";
            }

            // checkModulus is passed so that GetOCRwoModCheck leaves room for the check digit
            // appended below.
            string ocrString = GetOCRwoModCheck(strStart, front, middle, back, shortLengthMax, fill, shortMinusLengthMin, checkLength, checkModulus);

            int num = 0;
            if (checkModulus == isInt)
            {
                // Modulus 0 appends the GetLuhn result and 1 uses GetMod11. Any other value
                // appends no check digit, even when checkModulus is set.
                if (defaultModulus == 0)
                {
                    ocrString = ocrString + GetLuhn(ocrString);
                }
                else if (defaultModulus == 1)
                {
                    string tempLastNumber = GetMod11(ocrString);
                    // When GetMod11 answers "X", one digit is changed and the check is run again.
                    // If there is filler, its last digit is raised by one, with 9 wrapping to 0,
                    // so "007" becomes "008", and the whole string is rebuilt.
                    if (tempLastNumber == "X")
                    {
                        if (fill.Length > 0)
                        {
                            num = Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1;
                            if (num > 9)
                            {
                                num = 0;
                            }
                            fill = fill.Substring(0, fill.Length - 1) + Convert.ToString(num);
                            // Passing true reserves room for the check digit exactly as the first
                            // build did, since this branch runs only when checkModulus is set.
                            ocrString = GetOCRwoModCheck(strStart, front, middle, back, shortLengthMax, fill, shortMinusLengthMin, checkLength, true);
                        }
                        else
                        {
                            // With no filler, the third digit from the end is raised by one, with
                            // 9 wrapping to 0. For example, "1234567" becomes "1234667". ocrString
                            // must have at least three characters here.
                            num = (short)(Convert.ToInt16(ocrString.Substring(ocrString.Length - 3, 1)) + 1);
                            if (num > 9)
                            {
                                num = 0;
                            }
                            ocrString = ocrString.Substring(0, ocrString.Length - 3) + Convert.ToString(num) + ocrString.Substring(ocrString.Length - 2, 2);
                        }
                        // The check is recomputed only once, so whatever GetMod11 returns now is
                        // appended, even another "X".
                        tempLastNumber = GetMod11(ocrString);
                    }
                    ocrString = ocrString + tempLastNumber;
                }
            }
            return ocrString;
        }

        /// <summary>
        /// Joins the start text, the three slots and the filler, with intFillPosition choosing
        /// where the filler goes. Position 0 puts it last, 1 after the start text, 2 after the
        /// first slot and 3 before the last slot. Any other position yields "". The result is then
        /// cut to fit the maximum, and a length digit is appended when boolCheckLength is set.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool isInt = true;

            string tempString = "";

            if (intFillPosition == 0)
            {
                tempString = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                tempString = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                tempString = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                tempString = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // One place is reserved for each trailing digit still to come, so the final reference
            // does not exceed intLengthMax. For example, a maximum of 12 with both checks leaves
            // 10 for the body.
            if (boolCheckLength == isInt)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            if (boolCheckModulus == isInt)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            // The cut keeps the leading characters, so the characters at the end are dropped first
            // when the body is too long.
            if (tempString.Length > intLengthMax)
            {
                tempString = tempString.Substring(0, intLengthMax);
            }

            if (boolCheckLength == isInt)
            {
                // The length digit counts the finished reference: the body, itself, and the check
                // digit if one follows. Only its last decimal digit is appended. For example, a
                // 9-character body with both checks gives 11, so "1" is appended, while a
                // 5-character body with only the length check gives 6. Lengths of 100000 or more
                // append nothing.
                short lengthOfString = (short)(tempString.Length + 1);

                if (boolCheckModulus == isInt)
                {
                    lengthOfString = (short)(lengthOfString + 1);
                }

                if (lengthOfString < 10)
                {
                    tempString = tempString + Convert.ToString(lengthOfString);
                }
                else if (lengthOfString < 100)
                {
                    tempString = tempString + Convert.ToString(lengthOfString).Substring(1, 1);
                }
                else if (lengthOfString < 1000)
                {
                    tempString = tempString + Convert.ToString(lengthOfString).Substring(2, 1);
                }
                else if (lengthOfString < 10000)
                {
                    tempString = tempString + Convert.ToString(lengthOfString).Substring(3, 1);
                }
                else if (lengthOfString < 100000)
                {
                    tempString = tempString + Convert.ToString(lengthOfString).Substring(4, 1);
                }
            }

            return tempString;
        }

        /// <summary>
        /// Inserts a row into Log with the current time and the logged-in user, and returns the new
        /// row's identity as a string. It returns "" on SqlException or when no row comes back. The
        /// title is cut to 50 characters and the text to 99999.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            string sqlString = "";
            string tempID = "";
            DateTime sqlDate = DateTime.Now;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;

                command.CommandType = CommandType.Text;

                string tempTime = "";
                DateTime tempTime2 = sqlDate;

                // The select after the insert returns the identity just created in this session
                // under the alias IdentityNo5, which the reader below picks up.
                sqlString = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '" + ConvertToSqlDateTime(sqlDate) + "', @UserCreated); select @@identity as IdentityNo5";

                command.CommandText = sqlString;
                command.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                command.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                // A null user name is stored as "".
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                connection2.Open();

                SqlDataReader reader = command.ExecuteReader();
                tempTime = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    tempID = reader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException en)
            {
                SqlExceptionError(en);
                return "";
            }
            finally
            {
                connection2.Close();
            }
            return tempID;
        }

        /// <summary>
        /// Turns null into "" and otherwise keeps at most the first maxLength characters. For
        /// example, ("abcdef", 3) gives "abc", and a shorter value comes back unchanged.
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
        /// Returns the IDs of active customer groups matching the extra SQL in read order. The
        /// array starts with ten "" slots, and IncreaseStringArray(tempArr, 10) is called before an
        /// eleventh ID is written. Unused slots stay "", and callers such as AddCustomerGroup stop
        /// at the first "". On SqlException the IDs read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            string[] tempArr = new string[10];
            for (short i = 0; i < tempArr.Length; i++)
            {
                tempArr[i] = "";
            }

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;

                command.CommandType = CommandType.Text;

                string tempString = "";
                // sqlString is appended verbatim after the Active test. It must therefore be valid
                // SQL continuing the WHERE clause (for example starting with AND), or be empty.
                tempString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                command.CommandText = string.Format(tempString, this.Name);
                connection2.Open();
                SqlDataReader reader = command.ExecuteReader();
                int i = 0;

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        if (i >= tempArr.Length)
                        {
                            tempArr = IncreaseStringArray(tempArr, 10);
                        }
                        tempArr[i] = reader["CustomerGroupID"].ToString();
                        i = i + 1;
                    }
                }
            }
            catch (SqlException en)
            {
                SqlExceptionError(en);
                return tempArr;
            }
            finally
            {
                connection2.Close();
            }
            return tempArr;
        }

        /// <summary>
        /// Looks up a customer group by name and returns the ID of the first matching row. It
        /// returns "-1" when no group has that name and "" when the query fails, so callers can
        /// tell "not found" from "error".
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            string tempName = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;

                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@Name", name ?? "");
                connection2.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    tempName = reader["CustomerGroupID"].ToString();
                }
                else
                {
                    tempName = "-1";
                }
            }
            catch (SqlException en)
            {
                SqlExceptionError(en);
                return "";
            }
            finally
            {
                connection2.Close();
            }
            return tempName;
        }

        /// <summary>
        /// Links the customer to each group ID in order, stopping at the end of the array or at the
        /// first "" entry. An existing link row is set active again, and a missing one is inserted
        /// as active, so repeated calls do not add duplicate links. A null array or an empty
        /// customerID does nothing. On SqlException the loop stops, so later groups are not linked
        /// and the failed one is not logged.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection connection = new SqlConnection();
                SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

                int i = 0;
                // A null element passes the "" test here and is then sent to the database as ""
                // through the ?? fallbacks.
                while ((i < customerGroupID.Length) && (customerID != "") && (customerGroupID[i] != ""))
                {
                    #region ReadAndUpdateInfo
                    string tempString = "";

                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection2;
                        command.CommandType = CommandType.Text;

                        string sqlString2 = "";

                        sqlString2 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";

                        command.CommandText = string.Format(sqlString2, this.Name);
                        command.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        connection2.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            tempString = reader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException en)
                    {
                        SqlExceptionError(en);
                        break;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                    #endregion ReadAndUpdateInfo

                    #region SaveInfo
                    // An empty tempString means the lookup found no link between this customer and
                    // group.
                    if (tempString == "")
                    {
                        try
                        {
                            SqlCommand command = new SqlCommand();
                            command.Connection = connection2;
                            command.CommandType = CommandType.Text;

                            string sqlString2 = "";

                            // The new link is created active. The trailing select returns its
                            // identity under IdentityNo6.
                            sqlString2 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True" + "', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";

                            command.CommandText = string.Format(sqlString2, this.Name);
                            command.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            connection2.Open();

                            SqlDataReader reader = command.ExecuteReader();
                            string tempName = "";
                            if (reader.HasRows)
                            {
                                reader.Read();
                                tempName = reader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException en)
                        {
                            SqlExceptionError(en);
                            break;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                    }
                    #endregion SaveInfo

                    #region UpdateInfo
                    else
                    {
                        try
                        {
                            SqlCommand command = new SqlCommand();
                            command.Connection = connection2;
                            command.CommandType = CommandType.Text;

                            string sqlString3 = "";

                            // Reactivates the existing link found by the lookup instead of
                            // inserting a second row.
                            sqlString3 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            command.CommandText = string.Format(sqlString3, this.Name);
                            command.Parameters.AddWithValue("@CustomerGroupPostID", tempString);
                            connection2.Open();
                            int numberOfRows = command.ExecuteNonQuery();
                        }
                        catch (SqlException en)
                        {
                            SqlExceptionError(en);
                            break;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                    }
                    #endregion UpdateInfo

                    // One Update entry against the Customer table is logged per group processed,
                    // whether the link was inserted or reactivated. InsertLogEntry may still skip
                    // it depending on the user's rights.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i = i + 1;
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row for an action on a table row and returns the new
        /// identity, or "" when logging is switched off for the user or the insert fails. An empty
        /// id is stored as "-1". Transaction types not named in the rights checks are always
        /// logged.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }

            string sqlString = "";

            // The enum value's underlying number is used, and it must fit in a short.
            short tempSqlTransactionType = Convert.ToInt16(sqlTransactionType); ;

            #region CheckRights
            // Each known type is logged only when the matching flag on loggedInUser is true.
            // Export is controlled by LogExport and print by LogPrint.
            if (tempSqlTransactionType == (int)SqlTransactionType.Select)
            {
                if (loggedInUser.LogSelect == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.MultiSelect)
            {
                if (loggedInUser.LogMultiSelect == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.Update)
            {
                if (loggedInUser.LogUpdate == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.MultiUpdate)
            {
                if (loggedInUser.LogMultiUpdate == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.Insert)
            {
                if (loggedInUser.LogInsert == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.MultiInsert)
            {
                if (loggedInUser.LogMultiInsert == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.Delete)
            {
                if (loggedInUser.LogDelete == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.MultiDelete)
            {
                if (loggedInUser.LogMultiDelete == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.SelectAndExport)
            {
                if (loggedInUser.LogExport == false)
                {
                    return "";
                }
            }
            else if (tempSqlTransactionType == (int)SqlTransactionType.SelectAndPrint)
            {
                if (loggedInUser.LogPrint == false)
                {
                    return "";
                }
            }
            #endregion CheckRights

            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            string tempID = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;

                command.CommandType = CommandType.Text;

                string tempTime = "";
                tempTime = "";
                DateTime tempTime2 = System.DateTime.Now;

                // The transaction type number and the time are written into the SQL text. The
                // table name, row id and user name go in as parameters. The identity comes back as
                // IdentityNo7.
                sqlString = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '" + tempSqlTransactionType + "', '" + ConvertToSqlDateTime(tempTime2) + "', @UserName" + "); select @@identity as IdentityNo7";

                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                connection2.Open();

                SqlDataReader reader = command.ExecuteReader();
                tempTime = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    tempID = reader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException en)
            {
                SqlExceptionError(en);
                return "";
            }
            finally
            {
                connection2.Close();
            }
            return tempID;
        }
    }
}
