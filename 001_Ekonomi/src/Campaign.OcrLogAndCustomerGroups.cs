/*
 * Builds OCR payment reference strings, writes rows to the Log and SqlTransactionLog tables, and
 * links customers to customer groups, all through the connection returned by
 * ConnectToDatabase(databaseConnection2). Each query opens that connection, runs one command and
 * closes it in a finally block. A SqlException is passed to SqlExceptionError, and the method then
 * returns an empty or partial result instead of throwing. XCreateOCR first reads the customer's
 * numbers and the matching OCR profile, then works on strings only: it pads or trims each part,
 * places the parts in order, adds fill, and calls GetOCRwoModCheck before appending a check digit.
 * AddCustomerGroup calls InsertLogEntry for each group it processes, and InsertLogEntry checks the
 * flags of loggedInUser to decide whether anything is written.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Management;
using System.Management.Instrumentation;
using System.Security;
using System.Net.Sockets;
using System.Drawing.Drawing2D;
using BarcodeLib;
namespace Ekonomi
{
    /// <summary>
    ///שיטות אלה משמשים את הבקרות של ממשק המשתמש, ניסיונות שוליים,
    ///ואחרים כדי לאחזר ערכים מן מבוסס SQL
    ///יחיד מקום שבו אתה יכול לשנות פונקציונליות זו
    /// </summary>
    public partial class Campaign : System.Windows.Forms.Form
    {
        /// <summary>
        /// מאחזר את מספר הלקוח ומספר הארגון ואת פרופיל ה-OCR
        /// (OCRProfile, OCRProfileCompany, OCRProfileCurrency) ממסד הנתונים SQL.
        /// מחבר אותם בסדר הנכון עם מילוי וספרות ביקורת, ומחזיר מחרוזת OCR.
        /// </summary>
        private string XCreateOCR(string billNumber, String currency, String customerID)
        {
            Boolean boolTrue = true;
            SqlConnection sqlConnection1 = new SqlConnection();
            string strTemp;
            // These defaults apply when no active OCR profile row matches. Only the bill number is
            // used, in position 1, with minimum length 5, maximum length 12, the fill at the end
            // and no check digits.
            Int16 customerNumberOrder = 0, billNumberOrder = 1, organisationNumberOrder = 0, intLengthMin = 5, intLengthMax = 12, intFillPosition = 0, intLengthCustomerNumber = 5, intLengthBillNumber = 5, intLengthOrganisationNumber = 5, intModulus = 0;
            Boolean boolCustomerNumber = false, boolBillNumber = true, boolOrganisationNumber = false, boolCustomerNumberLength = false, boolBillNumberLength = false, boolOrganisationNumberLength = false, boolFillRandom = false, boolCheckLength = false, boolCheckModulus = false;
            string strStart = "";
            string m_customerNumber = "";
            // This is the default fill of zeros. A profile row replaces it with its Fill column,
            // which can be shorter than the fill needed and is then padded later.
            String strFill = "000000000000000";
            string m_accountSortCode = "";
            // The same connection object is opened and closed around each of the two queries, so
            // it is never left open between them.
            SqlConnection connectionCustomer = ConnectToDatabase(databaseConnection2);
            SqlCommand cmdCustomer = new SqlCommand();
            cmdCustomer.Connection = connectionCustomer;
            cmdCustomer.CommandType = CommandType.Text;
            String setCustomerQuery = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
            cmdCustomer.CommandText = String.Format(setCustomerQuery, Name);
            cmdCustomer.Parameters.AddWithValue("@customerID", customerID);
            try
            {
                connectionCustomer.Open();
                SqlDataReader dataReaderCustomer = cmdCustomer.ExecuteReader();
                // If the customer is not found, both numbers stay empty and the method still
                // builds a code from the remaining parts.
                if (dataReaderCustomer.HasRows)
                {
                    dataReaderCustomer.Read();
                    m_customerNumber = dataReaderCustomer["CustomerNumber"].ToString();
                    m_accountSortCode = dataReaderCustomer["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException exceptionSql)
            {
                // A database error stops the whole build, so the caller gets an empty string
                // rather than a partial code.
                SqlExceptionError(exceptionSql);
                return "";
            }
            finally
            {
                connectionCustomer.Close();
            }
            SqlCommand cmdOCRProfile = new SqlCommand();
            cmdOCRProfile.Connection = connectionCustomer;
            cmdOCRProfile.CommandType = CommandType.Text;
            // The profile is joined to the customer's company and to the requested currency, and
            // the profile and both links must be active. Only the first returned row is read, so
            // when several profiles match, the row order decides which one applies.
            String setOCRProfileQuery = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency AND Customer.CustomerID = @customerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
            cmdOCRProfile.CommandText = String.Format(setOCRProfileQuery, Name);
            cmdOCRProfile.Parameters.AddWithValue("@currency", currency);
            cmdOCRProfile.Parameters.AddWithValue("@customerID", customerID);
            try
            {
                connectionCustomer.Open();
                SqlDataReader dataReaderOCRProfile = cmdOCRProfile.ExecuteReader();
                if (dataReaderOCRProfile.HasRows)
                {
                    dataReaderOCRProfile.Read();
                    // Each column is read as text and then converted. A NULL column reads as an
                    // empty string, which Convert.ToBoolean and Convert.ToInt16 reject with a
                    // FormatException, and only SqlException is caught here.
                    boolCustomerNumber = System.Convert.ToBoolean(dataReaderOCRProfile["CustomerNumber"].ToString());
                    boolBillNumber = System.Convert.ToBoolean(dataReaderOCRProfile["BillNumber"].ToString());
                    boolOrganisationNumber = System.Convert.ToBoolean(dataReaderOCRProfile["OrganisationNumber"].ToString());
                    customerNumberOrder = System.Convert.ToInt16(dataReaderOCRProfile["CustomerNumberOrder"].ToString());
                    billNumberOrder = System.Convert.ToInt16(dataReaderOCRProfile["BillNumberOrder"].ToString());
                    organisationNumberOrder = System.Convert.ToInt16(dataReaderOCRProfile["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = System.Convert.ToBoolean(dataReaderOCRProfile["CustomerNumberLength"].ToString());
                    boolBillNumberLength = System.Convert.ToBoolean(dataReaderOCRProfile["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = System.Convert.ToBoolean(dataReaderOCRProfile["OrganisationNumberLength"].ToString());
                    intLengthCustomerNumber = System.Convert.ToInt16(dataReaderOCRProfile["CustomerNumberLengthInt"].ToString());
                    intLengthBillNumber = System.Convert.ToInt16(dataReaderOCRProfile["BillNumberLengthInt"].ToString());
                    intLengthOrganisationNumber = System.Convert.ToInt16(dataReaderOCRProfile["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = System.Convert.ToInt16(dataReaderOCRProfile["LengthMin"].ToString());
                    intLengthMax = System.Convert.ToInt16(dataReaderOCRProfile["LengthMax"].ToString());
                    strStart = dataReaderOCRProfile["StartFill"].ToString();
                    strFill = dataReaderOCRProfile["Fill"].ToString();
                    intFillPosition = System.Convert.ToInt16(dataReaderOCRProfile["FillPosition"].ToString());
                    boolFillRandom = System.Convert.ToBoolean(dataReaderOCRProfile["FillRandom"].ToString());
                    boolCheckLength = System.Convert.ToBoolean(dataReaderOCRProfile["CheckLength"].ToString());
                    boolCheckModulus = System.Convert.ToBoolean(dataReaderOCRProfile["CheckModulus"].ToString());
                    intModulus = System.Convert.ToInt16(dataReaderOCRProfile["Modulus"].ToString());
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                return "";
            }
            finally
            {
                connectionCustomer.Close();
            }
            strTemp = "";
            string strInvoice = strTemp, strOrganisation = strTemp, strCustomer = strTemp;
            // When length fixing is on, the customer number is forced to exactly
            // intLengthCustomerNumber characters. Longer values keep their rightmost characters
            // and shorter ones get leading zeros. For length 5, '1234567' becomes '34567' and
            // '123' becomes '00123'.
            if (boolCustomerNumberLength == boolTrue)
            {
                if (m_customerNumber.Length > intLengthCustomerNumber)
                {
                    m_customerNumber = m_customerNumber.Substring(m_customerNumber.Length - intLengthCustomerNumber, intLengthCustomerNumber);
                }
                else if (m_customerNumber.Length < intLengthCustomerNumber)
                {
                    string intLengthCustomerNumberZero = "";
                    int invoiceCount;
                    for (invoiceCount = 0; invoiceCount < intLengthCustomerNumber - m_customerNumber.Length; invoiceCount++)
                    {
                        intLengthCustomerNumberZero = intLengthCustomerNumberZero + "0";
                    }
                    m_customerNumber = intLengthCustomerNumberZero + m_customerNumber;
                }
            }
            // The bill number gets the same fixing, applied to the caller's value before it is
            // placed.
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > intLengthBillNumber)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intLengthBillNumber, intLengthBillNumber);
                }
                else if (billNumber.Length < intLengthBillNumber)
                {
                    string intLengthBillNumberZero = "";
                    int invoiceCount;
                    for (invoiceCount = 0; invoiceCount < intLengthBillNumber - billNumber.Length; invoiceCount++)
                    {
                        intLengthBillNumberZero = intLengthBillNumberZero + "0";
                    }
                    billNumber = intLengthBillNumberZero + billNumber;
                }
            }
            // The organisation number read from the Customer row gets the same fixing.
            if (boolOrganisationNumberLength == boolTrue)
            {
                if (m_accountSortCode.Length > intLengthOrganisationNumber)
                {
                    m_accountSortCode = m_accountSortCode.Substring(m_accountSortCode.Length - intLengthOrganisationNumber, intLengthOrganisationNumber);
                }
                else if (m_accountSortCode.Length < intLengthOrganisationNumber)
                {
                    string intLengthOrganisationNumberZero = "";
                    int invoiceCount;
                    for (invoiceCount = 0; invoiceCount < intLengthOrganisationNumber - m_accountSortCode.Length; invoiceCount++)
                    {
                        intLengthOrganisationNumberZero = intLengthOrganisationNumberZero + "0";
                    }
                    m_accountSortCode = intLengthOrganisationNumberZero + m_accountSortCode;
                }
            }
            // The enabled parts go into three ordered slots: strInvoice takes order 1,
            // strOrganisation order 2 and strCustomer order 3, whatever their names say. If two
            // enabled parts share an order, the customer number wins over the bill number, which
            // wins over the organisation number. Parts whose order is not 1, 2 or 3 are left out.
            Boolean customerSecond = false;
            Boolean customerThird = false;
            if (boolCustomerNumber == boolTrue && customerNumberOrder == 1)
            {
                strInvoice = m_customerNumber;
            }
            else
            {
                if (boolBillNumber == boolTrue && billNumberOrder == 1)
                {
                    strInvoice = billNumber;
                }
                else if (boolOrganisationNumber == boolTrue && organisationNumberOrder == 1)
                {
                    strInvoice = m_accountSortCode;
                }
                // This is reached only when the customer number is not first. Marking it second
                // skips the other slot-2 checks below.
                if (boolCustomerNumber == boolTrue && customerNumberOrder == 2)
                {
                    strOrganisation = m_customerNumber;
                    customerSecond = true;
                }
            }
            if (customerSecond == false)
            {
                if (boolBillNumber == boolTrue && billNumberOrder == 2)
                {
                    strOrganisation = billNumber;
                }
                else if (boolOrganisationNumber == boolTrue && organisationNumberOrder == 2)
                {
                    strOrganisation = m_accountSortCode;
                }
                // Marking the customer number third skips the bill and organisation checks for
                // slot 3.
                if (boolCustomerNumber == boolTrue && customerNumberOrder == 3)
                {
                    strCustomer = m_customerNumber;
                    customerThird = true;
                }
            }
            if (customerThird == false)
            {
                if (boolBillNumber == boolTrue && billNumberOrder == 3)
                {
                    strCustomer = billNumber;
                }
                else if (boolOrganisationNumber == boolTrue && organisationNumberOrder == 3)
                {
                    strCustomer = m_accountSortCode;
                }
            }
            // Each slot goes through GetIntFromString. Any result that CheckIntString rejects
            // becomes empty, so a rejected part drops out of the code.
            strInvoice = GetIntFromString(strInvoice);
            strOrganisation = GetIntFromString(strOrganisation);
            strCustomer = GetIntFromString(strCustomer);
            if (CheckIntString(strInvoice) == false)
            {
                strInvoice = "";
            }
            if (CheckIntString(strOrganisation) == false)
            {
                strOrganisation = "";
            }
            if (CheckIntString(strCustomer) == false)
            {
                strCustomer = "";
            }
            // beginLength counts the start prefix and the three slots. checkLength counts the one
            // or two trailing digits the profile reserves.
            int orgAcctLength = strOrganisation.Length + strCustomer.Length + strInvoice.Length;
            int beginLength = strStart.Length + orgAcctLength;
            Int16 checkLength = 0;
            if (boolCheckLength == boolTrue)
            {
                checkLength = 1;
            }
            if (boolCheckModulus == boolTrue)
            {
                checkLength++;
            }
            // Fill makes up the shortfall to the minimum length. Example: LengthMin 12, an empty
            // start, slots of 5 and 2 characters and both checks on give 12 - (2 + 7) = 3 fill
            // characters. A result of zero or less means no fill.
            int fillLength = intLengthMin - (checkLength + beginLength);
            if (fillLength > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill is cut to length or padded with zeros on the right. With
                    // fillLength 3, '000000000000000' becomes '000' and '7' becomes '700'.
                    if (fillLength > strFill.Length)
                    {
                        int padLength = fillLength - strFill.Length;
                        for (int fillLengthCount = 0; fillLengthCount < padLength; fillLengthCount++)
                        {
                            strFill = strFill + "0";
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, fillLength);
                    }
                }
                else
                {
                    // Random fill builds fillLength digits from the form's randNum generator, so
                    // repeated calls with the same input can give different codes.
                    strFill = "";
                    for (int fillLengthCount = 0; fillLengthCount < fillLength; fillLengthCount++)
                    {
                        int tempNum = randNum.Next(0, 9);
                        strFill = strFill + tempNum.ToString();
                    }
                }
            }
            else
            {
                strFill = "";
            }
            string creditorCode = "";
            string tempCreditorCode = "";
            Int16 tempCreditorCodeInt = 0;
            // The code is built with the length digit, if enabled, but without the modulus digit.
            // That digit is appended afterwards so it covers everything before it, length digit
            // included.
            creditorCode = GetOCRwoModCheck(strStart, strInvoice, strOrganisation, strCustomer, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
            if (boolCheckModulus == boolTrue)
            {
                // Modulus 0 appends the GetLuhn result and modulus 1 uses GetMod11.
                if (intModulus == 0)
                {
                    creditorCode = creditorCode + GetLuhn(creditorCode);
                }
                else if (intModulus == 1)
                {
                    tempCreditorCode = GetMod11(creditorCode);
                    // When GetMod11 returns 'X', one digit is changed so that the check digit can
                    // be computed again. If there is fill, its last digit is raised by one,
                    // wrapping 9 to 0, and the code is rebuilt; for example, fill '005' becomes
                    // '006'. With no fill, the third character from the end is raised instead and
                    // the last two characters are kept.
                    if (tempCreditorCode == "X")
                    {
                        if (strFill.Length > 0)
                        {
                            tempCreditorCodeInt = System.Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1));
                            tempCreditorCodeInt++;
                            if (tempCreditorCodeInt > 9)
                            {
                                tempCreditorCodeInt = 0;
                            }
                            strFill = strFill.Substring(0, strFill.Length - 1) + tempCreditorCodeInt.ToString();
                            creditorCode = GetOCRwoModCheck(strStart, strInvoice, strOrganisation, strCustomer, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // This needs the code to have at least three characters and that
                            // character to be a digit; otherwise Substring or Convert.ToInt16
                            // throws.
                            tempCreditorCodeInt = System.Convert.ToInt16(creditorCode.Substring(creditorCode.Length - 3, 1));
                            tempCreditorCodeInt++;
                            if (tempCreditorCodeInt > 9)
                            {
                                tempCreditorCodeInt = 0;
                            }
                            creditorCode = creditorCode.Substring(0, creditorCode.Length - 3) + tempCreditorCodeInt.ToString() + creditorCode.Substring(creditorCode.Length - 2, 2);
                        }
                        // The check digit is computed once more over the changed code and then
                        // appended.
                        tempCreditorCode = GetMod11(creditorCode);
                    }
                    creditorCode = creditorCode + tempCreditorCode;
                }
            }
            return creditorCode;
        }
        /// <summary>
        /// Joins the start prefix, the three slots and the fill. FillPosition picks where the fill
        /// goes: 0 at the end, 1 before the first slot, 2 after the first, 3 after the second, and
        /// any other value leaves the body empty. The body is cut to LengthMax minus one place for
        /// each enabled check digit, and the length digit is then appended if enabled.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, Int16 intLengthMax, string strFill, Int16 intFillPosition, Boolean boolCheckLength, Boolean boolCheckModulus)
        {
            Boolean boolTrue = true;
            string ocrString = "";
            if (intFillPosition == 0)
            {
                ocrString = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                ocrString = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                ocrString = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                ocrString = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            if (boolCheckLength == boolTrue)
            {
                // Reserving these places keeps the final code, check digits included, within
                // LengthMax.
                intLengthMax--;
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax--;
            }
            if (ocrString.Length > intLengthMax)
            {
                ocrString = ocrString.Substring(0, intLengthMax);
            }
            if (boolCheckLength == boolTrue)
            {
                // The length digit is the final code length modulo 10, counting itself and the
                // modulus digit still to come. Example: LengthMax 12 with both checks cuts the
                // body to at most 10 characters, so a 10-character body gives 10 + 1 + 1 = 12 and
                // '2' is appended.
                Int16 lengthDigit = (Int16)(ocrString.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    lengthDigit++;
                }
                ocrString = ocrString + (lengthDigit % 10).ToString();
            }
            return ocrString;
        }
        /// <summary>
        /// מקבל כותרת וטקסט ומוסיף רשומה לטבלה Log ב-SQL Server.
        /// מחזיר את ה-LogID של הרשומה שנוספה.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlCommand cmd;
            SqlDataReader SqlReader;
            String strQuery;
            string IdentityNo5 = "";
            DateTime dateCreated;
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                dateCreated = DateTime.Now;
                strQuery = "";
                // The creation time goes into the SQL text through ConvertToSqlDateTime, while the
                // other values are parameters. The trailing select returns the new row's identity
                // in the same round trip.
                strQuery = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@title, @text, '" + ConvertToSqlDateTime(dateCreated) + "', @userCreated); select @@identity as IdentityNo5";
                cmd.CommandText = String.Format(strQuery, Name);
                // The title is cut to 50 characters and the text to 99999 before insertion, and
                // null values become empty strings.
                cmd.Parameters.AddWithValue("@title", LimitLength(title, 50));
                cmd.Parameters.AddWithValue("@text", LimitLength(text, 99999));
                // loggedInUser must be set, because its user name is stored with every entry.
                cmd.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                connection.Open();
                SqlReader = cmd.ExecuteReader();
                if (SqlReader.HasRows)
                {
                    SqlReader.Read();
                    IdentityNo5 = SqlReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                // On a database error the method returns an empty string; otherwise it returns the
                // identity as text.
                return "";
            }
            finally
            {
                connection.Close();
            }
            return IdentityNo5;
        }
        /// <summary>
        /// Returns the first maxLength characters, so ('abcdef', 3) gives 'abc'. Shorter values
        /// come back as they are and null becomes an empty string.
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
        /// Collects the IDs of active customer groups in the order the query returns them. The
        /// caller's text is appended directly after the Active condition, so it must be empty or be
        /// valid SQL at that point, such as an extra AND condition or an ORDER BY.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            String[] returnValue;
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            // The array starts with ten empty strings. Unused slots stay empty, and
            // AddCustomerGroup reads an empty slot as the end of the list.
            returnValue = new string[10];
            for (int i = 0; i < returnValue.Length; i += 1)
            {
                returnValue[i] = "";
            }
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                String strQuery = "";
                strQuery = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                cmd.CommandText = String.Format(strQuery, Name);
                connection.Open();
                SqlDataReader SqlReader = cmd.ExecuteReader();
                int x = 0;
                if (SqlReader.HasRows)
                {
                    while (SqlReader.Read())
                    {
                        // When every slot is taken, IncreaseStringArray supplies the array that
                        // holds the next ID.
                        if (x >= returnValue.Length)
                        {
                            returnValue = IncreaseStringArray(returnValue, 10);
                        }
                        returnValue[x] = SqlReader["CustomerGroupID"].ToString();
                        x++;
                    }
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                // On a database error the IDs read so far are returned.
                return returnValue;
            }
            finally
            {
                connection.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// ואחזר מחרוזת CustomerGroupID
        /// </summary>
        private string GetCustomerGroupID(String name)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlCommand cmd;
            SqlDataReader SqlReader;
            String strQuery;
            String companyID;
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            companyID = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                strQuery = "";
                // The lookup matches the name exactly. If several groups share a name, the first
                // returned row is used.
                strQuery = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                cmd.CommandText = String.Format(strQuery, Name);
                cmd.Parameters.AddWithValue("@name", name);
                connection.Open();
                SqlReader = cmd.ExecuteReader();
                if (SqlReader.HasRows)
                {
                    SqlReader.Read();
                    companyID = SqlReader["CustomerGroupID"].ToString();
                }
                else
                {
                    // '-1' marks a name with no group, which keeps it apart from the empty string
                    // returned on a database error.
                    companyID = "-1";
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return companyID;
        }
        /// <summary>
        /// Makes the customer an active member of each listed group. An existing CustomerGroupPost
        /// link is set active again; otherwise a new active link is inserted. Processing stops at
        /// the end of the array or at the first empty ID, which matches the empty-padded arrays
        /// from GetCustomerGroup. It does nothing at all when the array is null or customerID is
        /// empty.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection = new SqlConnection();
                SqlConnection connection = ConnectToDatabase(databaseConnection2);
                int i = 0;
                // The conditions are evaluated left to right, so the index is checked before
                // customerGroupID[i] is read.
                while (customerGroupID.Length != 0 && i < customerGroupID.Length && customerID != "" && customerGroupID[i] != "")
                {
                    SqlCommand cmd;
                    SqlDataReader SqlReader;
                    String strQueryGetStatus;
                    String strQuery, customerGroupPostID = "";
                    try
                    {
                        cmd = new SqlCommand();
                        cmd.Connection = connection;
                        cmd.CommandType = CommandType.Text;
                        strQueryGetStatus = "";
                        strQueryGetStatus = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID AND CustomerID = @customerID";
                        cmd.CommandText = String.Format(strQueryGetStatus, Name);
                        cmd.Parameters.AddWithValue("@customerGroupID", customerGroupID[i]);
                        cmd.Parameters.AddWithValue("@customerID", customerID);
                        connection.Open();
                        SqlReader = cmd.ExecuteReader();
                        if (SqlReader.HasRows)
                        {
                            SqlReader.Read();
                            customerGroupPostID = SqlReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException exceptionSql)
                    {
                        SqlExceptionError(exceptionSql);
                        // A database error ends the loop. Later groups in the array are not
                        // processed, and no log entry is written for the group that failed.
                        break;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // An empty customerGroupPostID means no link exists yet for this group and
                    // customer.
                    if (customerGroupPostID == "")
                    {
                        try
                        {
                            cmd = new SqlCommand();
                            cmd.Connection = connection;
                            cmd.CommandType = CommandType.Text;
                            String strQueryIdent = "";
                            strQuery = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True" + "', @customerGroupID, @customerID); select @@identity as IdentityNo6";
                            strQueryIdent = "";
                            strQueryIdent = strQuery;
                            cmd.CommandText = String.Format(strQueryIdent, Name);
                            cmd.Parameters.AddWithValue("@customerGroupID", customerGroupID[i]);
                            cmd.Parameters.AddWithValue("@customerID", customerID);
                            connection.Open();
                            SqlReader = cmd.ExecuteReader();
                            String IdentityNo6 = "";
                            if (SqlReader.HasRows)
                            {
                                SqlReader.Read();
                                IdentityNo6 = SqlReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException exceptionSql)
                        {
                            SqlExceptionError(exceptionSql);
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
                            cmd = new SqlCommand();
                            cmd.Connection = connection;
                            cmd.CommandType = CommandType.Text;
                            String strQueryUpdate = "";
                            // An existing link is set active whatever its current state, so no
                            // duplicate row is created.
                            strQueryUpdate = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                            cmd.CommandText = String.Format(strQueryUpdate, Name);
                            cmd.Parameters.AddWithValue("@customerGroupPostID", customerGroupPostID);
                            connection.Open();
                            int SqlResult = cmd.ExecuteNonQuery();
                        }
                        catch (SqlException exceptionSql)
                        {
                            SqlExceptionError(exceptionSql);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    // One Update entry for the Customer table is logged for each processed group,
                    // subject to the user's settings checked in InsertLogEntry.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i++;
                }
            }
        }
        /// <summary>
        /// Writes an SqlTransactionLog row for a table and record ID. If the logged-in user's flag
        /// for the given transaction type is off, it returns an empty string without touching the
        /// database.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as '-1'.
            if (id == "")
            {
                id = "-1";
            }
            SqlCommand cmd;
            SqlDataReader SqlReader;
            String strQuery;
            // The enum is converted to its numeric value to match the case labels. Types not
            // listed here skip the flag check and are always logged.
            switch (System.Convert.ToInt16(sqlTransactionType))
            {
                case (int)SqlTransactionType.Select:
                    if (loggedInUser.LogSelect == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.MultiSelect:
                    if (loggedInUser.LogMultiSelect == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.Update:
                    if (loggedInUser.LogUpdate == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.MultiUpdate:
                    if (loggedInUser.LogMultiUpdate == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.Insert:
                    if (loggedInUser.LogInsert == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.MultiInsert:
                    if (loggedInUser.LogMultiInsert == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.Delete:
                    if (loggedInUser.LogDelete == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.MultiDelete:
                    if (loggedInUser.LogMultiDelete == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.SelectAndExport:
                    if (loggedInUser.LogExport == false)
                    {
                        return "";
                    }
                    break;
                case (int)SqlTransactionType.SelectAndPrint:
                    if (loggedInUser.LogPrint == false)
                    {
                        return "";
                    }
                    break;
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            String strQueryIdent;
            string IdentityNo7 = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                strQuery = "";
                // The numeric transaction type and the current time go into the SQL text, while
                // the table, ID and user name are parameters. The new row's identity is returned,
                // or an empty string on a database error.
                strQuery = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@tableName, @tableID, '" + System.Convert.ToInt16(sqlTransactionType) + "', '" + ConvertToSqlDateTime(DateTime.Now) + "', @userName" + "); select @@identity as IdentityNo7";
                strQueryIdent = "";
                strQueryIdent = strQuery;
                cmd.CommandText = String.Format(strQueryIdent, Name);
                cmd.Parameters.AddWithValue("@tableName", table);
                cmd.Parameters.AddWithValue("@tableID", id);
                cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName);
                connection.Open();
                SqlReader = cmd.ExecuteReader();
                if (SqlReader.HasRows)
                {
                    SqlReader.Read();
                    IdentityNo7 = SqlReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return IdentityNo7;
        }
    }
}
