/*
 * Builds an OCR payment reference for a bill and writes log, customer group and group membership
 * rows through SQL Server commands. XCreateOCR reads the customer's numbers and the first matching
 * OCR profile. It pads or trims each number, orders them and adds filler up to the minimum length.
 * It then calls GetOCRwoModCheck to join and cap the text and add a length digit, and finally
 * appends a Luhn or modulus 11 check digit. Each database method opens a connection from
 * ConnectToDatabase(databaseConnection2), closes it in finally, reports a SqlException through
 * SqlExceptionError and returns an empty or partial result.
 */
using System;
using System.Security.Cryptography;
using System.Data;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;


namespace Ekonomi
{
	public partial class TemplateSearch : Form
	{
		#region Get header

        /// <summary>
        /// Returns the finished OCR string, or "" when either lookup throws a SqlException.
        /// billNumber is trimmed or padded here, so it must not be null.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // Each flag test below compares against this constant true, so it acts as a plain
            // boolean check.
            bool boolOnly = true;

            string sqlString;
            string cusNr;
            string ocrFill;
            string OCRreturnNum;
            string cusNr2 = "";
            string orgNr = "";
            string stringError;
            short shortInt;
            short shortInt2;

            string stringTemp;
            bool bolCusNr;
            bool bolBillNr;
            bool bolOrgNr;
            short shrCusNrPo;
            short shrOCRBillNrPo;
            short shrOrgNrPo;
            bool bolCusNrLength;
            bool bolBillNrLength;
            bool bolOrgNrLength;
            short shrCusNrLength;
            short shrOCRBillNrLength;
            short shrOrgNrLength;
            short shrStringLengthMin;
            short shrStringLengthMax;
            string strStartFill;
            string strFill;
            short shrFillPo;
            bool bolFillRan;
            bool bolCheckLength;
            bool bolCheckModulus;
            short shrModulus;

            #region Get customer number and org num from table customer
            // If no customer row matches, cusNr2 and orgNr stay "" and later steps treat them as
            // empty segments.
            SqlConnection sqlConnection3 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection3;
                command.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
                // The query has no {0} item, so String.Format returns it unchanged; a literal
                // brace in the text would make it throw.
                command.CommandText = String.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@customerID", customerID ?? "");

                // The same connection is opened here and again for the profile query; the finally
                // block closes it between the two.
                sqlConnection3.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    cusNr2 = reader["CustomerNumber"].ToString();
                    orgNr = reader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                stringError = "";
                return stringError;
            }
            finally
            {
                sqlConnection3.Close();
            }
            #endregion

            #region Get OCR profile for customer's company
            // These defaults apply when no profile row matches: bill number alone in position 1,
            // no fixed lengths, length 5 to 12, zero filler before nothing, and no check digits.
            bolCusNr = false;
            bolBillNr = true;
            bolOrgNr = false;
            shrCusNrPo = 0;
            shrOCRBillNrPo = 1;
            shrOrgNrPo = 0;
            bolCusNrLength = false;
            bolBillNrLength = false;
            bolOrgNrLength = false;
            shrCusNrLength = 5;
            shrOCRBillNrLength = 5;
            shrOrgNrLength = 5;
            shrStringLengthMin = 5;
            shrStringLengthMax = 12;
            strStartFill = "";
            strFill = "000000000000000";
            shrFillPo = 0;
            bolFillRan = false;
            bolCheckLength = false;
            bolCheckModulus = false;
            shrModulus = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection3;
                command.CommandType = CommandType.Text;
                sqlString = "";
                // A profile qualifies only if it, its company link and its currency link are all
                // active, the currency matches, and the company is the customer's company. Only
                // the first returned row is read.
                sqlString = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency AND Customer.CustomerID = @customerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";

                command.CommandText = String.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@currency", currency ?? "");
                command.Parameters.AddWithValue("@customerID", customerID ?? "");

                sqlConnection3.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // Convert.ToBoolean needs text such as "True" or "False", and Convert.ToInt16
                    // needs digits. A FormatException here is not a SqlException, so it leaves the
                    // method uncaught.
                    bolCusNr = Convert.ToBoolean(reader["CustomerNumber"].ToString());
                    bolBillNr = Convert.ToBoolean(reader["BillNumber"].ToString());
                    bolOrgNr = Convert.ToBoolean(reader["OrganisationNumber"].ToString());
                    shrCusNrPo = Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
                    shrOCRBillNrPo = Convert.ToInt16(reader["BillNumberOrder"].ToString());
                    shrOrgNrPo = Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());
                    bolCusNrLength = Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
                    bolBillNrLength = Convert.ToBoolean(reader["BillNumberLength"].ToString());
                    bolOrgNrLength = Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
                    shrCusNrLength = Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
                    shrOCRBillNrLength = Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
                    shrOrgNrLength = Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
                    shrStringLengthMin = Convert.ToInt16(reader["LengthMin"].ToString());
                    shrStringLengthMax = Convert.ToInt16(reader["LengthMax"].ToString());
                    strStartFill = reader["StartFill"].ToString();
                    strFill = reader["Fill"].ToString();
                    shrFillPo = Convert.ToInt16(reader["FillPosition"].ToString());
                    bolFillRan = Convert.ToBoolean(reader["FillRandom"].ToString());
                    bolCheckLength = Convert.ToBoolean(reader["CheckLength"].ToString());
                    bolCheckModulus = Convert.ToBoolean(reader["CheckModulus"].ToString());
                    shrModulus = Convert.ToInt16(reader["Modulus"].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                stringError = "";
                return stringError;
            }
            finally
            {
                sqlConnection3.Close();
            }
            #endregion

            // These hold the first, second and third segment of the reference, whichever field the
            // profile puts there, despite their names.
            OCRreturnNum = "";
            cusNr = "";
            ocrFill = "";

            #region Check strings' length
            // With a fixed length on, a longer value keeps its rightmost digits and a shorter one
            // gets leading zeros. With length 5, "1234567" becomes "34567" and "42" becomes
            // "00042".
            if (bolCusNrLength == boolOnly)
            {
                if (cusNr2.Length > shrCusNrLength)
                {
                    cusNr2 = cusNr2.Substring((cusNr2.Length - shrCusNrLength), shrCusNrLength);
                }
                else if (cusNr2.Length < shrCusNrLength)
                {
                    stringTemp = "";
                    shortInt = 0;
                    if (0 < (shrCusNrLength - cusNr2.Length))
                    {
                        do
                        {
                            stringTemp = stringTemp + "0";
                            shortInt = (Int16)(shortInt + 1);
                        }
                        while (shortInt < (shrCusNrLength - cusNr2.Length));
                    }
                    cusNr2 = stringTemp + cusNr2;
                }
            }

            // Same rule for the bill number, using the bill number length from the profile.
            if (bolBillNrLength == boolOnly)
            {
                if (billNumber.Length > shrOCRBillNrLength)
                {
                    billNumber = billNumber.Substring((billNumber.Length - shrOCRBillNrLength), shrOCRBillNrLength);
                }
                else if (billNumber.Length < shrOCRBillNrLength)
                {
                    stringTemp = "";
                    shortInt = 0;
                    if (0 < (shrOCRBillNrLength - billNumber.Length))
                    {
                        do
                        {
                            stringTemp = stringTemp + "0";
                            shortInt = (Int16)(shortInt + 1);
                        }
                        while (shortInt < (shrOCRBillNrLength - billNumber.Length));
                    }
                    billNumber = stringTemp + billNumber;
                }
            }

            // Same rule for the organisation number; an empty value becomes all zeros of the set
            // length.
            if (bolOrgNrLength == boolOnly)
            {
                if (orgNr.Length > shrOrgNrLength)
                {
                    orgNr = orgNr.Substring((orgNr.Length - shrOrgNrLength), shrOrgNrLength);
                }
                else if (orgNr.Length < shrOrgNrLength)
                {
                    stringTemp = "";
                    shortInt = 0;
                    if (0 < (shrOrgNrLength - orgNr.Length))
                    {
                        do
                        {
                            stringTemp = stringTemp + "0";
                            shortInt = (Int16)(shortInt + 1);
                        }
                        while (shortInt < (shrOrgNrLength - orgNr.Length));
                    }
                    orgNr = stringTemp + orgNr;
                }
            }
            #endregion

            #region Put numbers in right order
            // Position 1 goes to cusNr, with the customer number winning over the bill number and
            // then the organisation number. If two fields share a position, only the first in that
            // order is used. A field whose position is not 1, 2 or 3 is left out of the reference.
            if (bolCusNr == boolOnly && shrCusNrPo == 1)
            {
                cusNr = cusNr2;
            }
            else
            {
                if (bolBillNr == boolOnly && shrOCRBillNrPo == 1)
                {
                    cusNr = billNumber;
                }
                else if (bolOrgNr == boolOnly && shrOrgNrPo == 1)
                {
                    cusNr = orgNr;
                }
            }
            // Position 2 fills OCRreturnNum with the same precedence order.
            if (bolCusNr == boolOnly && shrCusNrPo == 2)
            {
                OCRreturnNum = cusNr2;
            }
            else if (bolBillNr == boolOnly && shrOCRBillNrPo == 2)
            {
                OCRreturnNum = billNumber;
            }
            else if (bolOrgNr == boolOnly && shrOrgNrPo == 2)
            {
                OCRreturnNum = orgNr;
            }
            // Position 3 fills ocrFill with the same precedence order.
            if (bolCusNr == boolOnly && shrCusNrPo == 3)
            {
                ocrFill = cusNr2;
            }
            else
            {
                if (bolBillNr == boolOnly && shrOCRBillNrPo == 3)
                {
                    ocrFill = billNumber;
                }
                else if (bolOrgNr == boolOnly && shrOrgNrPo == 3)
                {
                    ocrFill = orgNr;
                }
            }
            #endregion

            #region Strip none-integer values from numbers
            // Each segment passes through GetIntFromString, and any segment that CheckIntString
            // then rejects is dropped as empty, so it adds no characters.
            cusNr = GetIntFromString(cusNr);
            OCRreturnNum = GetIntFromString(OCRreturnNum);
            ocrFill = GetIntFromString(ocrFill);
            if (CheckIntString(cusNr) == false)
            {
                cusNr = "";
            }
            if (CheckIntString(OCRreturnNum) == false)
            {
                OCRreturnNum = "";
            }
            if (CheckIntString(ocrFill) == false)
            {
                ocrFill = "";
            }
            #endregion

            #region Check if string shorter/longer than min/max-length
            // shortInt is the count of characters already present: start text plus the three
            // segments.
            shortInt = (Int16)(strStartFill.Length + OCRreturnNum.Length + cusNr.Length + ocrFill.Length);

            // shortInt2 first counts the digits reserved at the end, one for the length digit and
            // one for the check digit.
            shortInt2 = 0;
            if (bolCheckLength == boolOnly)
            {
                shortInt2 = 1;
            }
            if (bolCheckModulus == boolOnly)
            {
                shortInt2 = (Int16)(shortInt2 + 1);
            }

            // Filler needed is the minimum length less the reserved digits and present characters.
            // With minimum 10, both checks on and segments totalling 5, it is 10 - (2 + 5) = 3.
            shortInt2 = (Int16)(shrStringLengthMin - (shortInt2 + shortInt));
            if (shortInt2 > 0)
            {
                // Fixed filler is cut to exactly the needed length or extended with zeros. With
                // the default fifteen zeros and a need of 3, it becomes "000".
                if (bolFillRan != true)
                {
                    if (shortInt2 > strFill.Length)
                    {
                        shortInt = 0;
                        if (0 < (shortInt2 - strFill.Length))
                        {
                            do
                            {
                                strFill = strFill + "0";
                                shortInt = (Int16)(shortInt + 1);
                            }
                            while (strFill.Length < shortInt2);
                        }
                    }
                    else
                    {
                        // Keeps the leftmost characters of the profile's filler.
                        strFill = strFill.Substring(0, shortInt2);
                    }
                }
                else
                {
                    // Random filler replaces the profile's filler text with one random digit per
                    // needed position.
                    strFill = "";
                    shortInt = 0;
                    if (0 < shortInt2)
                    {
                        do
                        {
                            // Random.Next excludes its upper bound, so each digit is 0 through 8.
                            int myInt = randNum.Next(0, 9);
                            strFill = strFill + myInt.ToString();
                            shortInt = (Int16)(shortInt + 1);
                        }
                        while (shortInt < shortInt2);
                    }
                }
            }
            else
            {
                // When the segments already reach the minimum, no filler is used at all.
                strFill = "";
            }
            #endregion

            #region get ocr string
            // sqlString is reused from here on to hold the OCR text, which has the length digit if
            // enabled but not yet the check digit.
            sqlString = GetOCRwoModCheck(strStartFill, cusNr, OCRreturnNum, ocrFill, shrStringLengthMax, strFill, shrFillPo, bolCheckLength, bolCheckModulus);
            #endregion

            #region generate the modulus control digits
            // Modulus 0 appends GetLuhn's result and modulus 1 appends GetMod11's. Any other
            // modulus value appends nothing, although a place was reserved for it.
            if (bolCheckModulus == boolOnly)
            {
                if (shrModulus == 0)
                {
                    string stringModRes;
                    stringModRes = GetLuhn(sqlString);
                    sqlString = sqlString + stringModRes;
                }
                else if (shrModulus == 1)
                {
                    stringTemp = GetMod11(sqlString);
                    // A modulus 11 result of "X" is not appended directly. One digit is changed
                    // first and the check is then computed again.
                    if (stringTemp == "X")
                    {
                        if (strFill.Length > 0)
                        {
                            // The last filler digit is raised by one, with 9 wrapping to 0, and
                            // the string is rebuilt. Filler "007" becomes "008".
                            shortInt = (Int16)(Convert.ToInt16(strFill.Substring((strFill.Length - 1), 1)) + 1);
                            shortInt = (shortInt <= 9 ? shortInt : (Int16)0);
                            shortInt2 = shortInt;
                            strFill = strFill.Substring(0, (strFill.Length - 1)) + shortInt2;
                            sqlString = GetOCRwoModCheck(strStartFill, cusNr, OCRreturnNum, ocrFill, shrStringLengthMax, strFill, shrFillPo, bolCheckLength, true);
                        }
                        else
                        {
                            // Without filler, the digit third from the end is raised the same way,
                            // and the last two characters are kept. "4812" becomes "4912".
                            shortInt2 = (Int16)(Convert.ToInt16(sqlString.Substring((sqlString.Length - 3), 1)) + 1);
                            shortInt2 = (shortInt2 <= 9 ? shortInt2 : (Int16)0);
                            shortInt = shortInt2;
                            sqlString = sqlString.Substring(0, (sqlString.Length - 3)) + shortInt + sqlString.Substring((sqlString.Length - 2), 2);
                        }
                        // The recomputed result is appended as returned.
                        stringTemp = GetMod11(sqlString);
                    }
                    sqlString = sqlString + stringTemp;
                }
            }
            #endregion

            return sqlString;
        }

        /// <summary>
        /// Joins the start text, the three segments and the filler, caps the length, and appends a
        /// length digit when length checking is on. It never adds the check digit, which the caller
        /// appends afterwards.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool booleanOnlyTrue = true;
            string ocrPartString = "";

            #region merge ocr string
            // The fill position puts the filler at the end (0), after the start text (1), after
            // the first segment (2) or after the second (3). Any other value leaves the result "".
            if (intFillPosition == 0)
            {
                ocrPartString = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                ocrPartString = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                ocrPartString = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                ocrPartString = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            #endregion

            #region Make sure string is no longer than the MaxLength-1-1 (of which one is control digit, and the other the length digit)
            // One place is reserved for each enabled trailing digit. If LengthMax is smaller than
            // that count, the negative limit makes Substring throw.
            if (boolCheckLength == booleanOnlyTrue)
            {
                intLengthMax = (Int16)(intLengthMax - 1);
            }
            if (boolCheckModulus == booleanOnlyTrue)
            {
                intLengthMax = (Int16)(intLengthMax - 1);
            }
            // Over-long text keeps its left part. With max 12 and both checks on, a 14-character
            // text is cut to its first 10.
            if (ocrPartString.Length > intLengthMax)
            {
                ocrPartString = ocrPartString.Substring(0, intLengthMax);
            }
            #endregion

            #region put control digit with length between sections
            // The length digit is the last decimal digit of the final length, counting itself and
            // any check digit. Ten characters with both checks on gives 12, so "2" is appended.
            if (boolCheckLength == booleanOnlyTrue)
            {
                short shrLength;
                shrLength = (Int16)(ocrPartString.Length + 1);
                if (boolCheckModulus == booleanOnlyTrue)
                {
                    shrLength = (Int16)(shrLength + 1);
                }
                // Each branch takes the final character of the number's decimal form. A short
                // never reaches 100000, so every length gets a digit.
                if (shrLength < 10)
                {
                    ocrPartString = ocrPartString + (shrLength);
                }
                else if (shrLength < 100)
                {
                    ocrPartString = ocrPartString + (shrLength).ToString().Substring(1, 1);
                }
                else if (shrLength < 1000)
                {
                    ocrPartString = ocrPartString + (shrLength).ToString().Substring(2, 1);
                }
                else if (shrLength < 10000)
                {
                    ocrPartString = ocrPartString + (shrLength).ToString().Substring(3, 1);
                }
                else if (shrLength < 100000)
                {
                    ocrPartString = ocrPartString + (shrLength).ToString().Substring(4, 1);
                }
            }
            #endregion

            return ocrPartString;
        }
        #endregion

        #region Log (new)
        /// <summary>
        /// Inserts a Log row with the title, text, current time and the logged-in user's name.
        /// Returns the new identity as text, or "" when no row comes back or a SqlException occurs.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                DateTime myDateTime = DateTime.Now;
                // The timestamp is written into the SQL text through ConvertToSqlDateTime, while
                // the other values are parameters. The trailing SELECT @@identity returns the new
                // key in the same command.
                sqlString = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@title, @text, '" + ConvertToSqlDateTime(myDateTime) + "', @userName); select @@identity as IdentityNo5";

                string logTitle = title ?? "";
                string logText = text ?? "";
                // Null inputs become "", the title is capped at 50 characters and the text at
                // 99999 before they are bound.
                if (logTitle.Length > 50)
                {
                    logTitle = logTitle.Substring(0, 50);
                }
                if (logText.Length > 99999)
                {
                    logText = logText.Substring(0, 99999);
                }

                command.CommandText = String.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@title", logTitle);
                command.Parameters.AddWithValue("@text", logText);
                command.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                sqlConnection.Open();

                SqlDataReader reader = command.ExecuteReader();
                string stringId = "";
                
                if (reader.HasRows)
                {
                    reader.Read();
                    stringId = reader["IdentityNo5"].ToString();
                }
                return stringId;
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
        }
        #endregion

        /// <summary>
        /// Returns the IDs of active customer groups as strings, in query order, with unused slots
        /// set to "". AddCustomerGroup stops at the first "" slot.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            #region Fill the array with empty entries
            // Every one of the ten starting slots is set to "", so entries not filled from the
            // query still read as empty rather than null.
            string[] arrCustomerGroup = new string[10];
            short shortInt = 0;
            if (0 < arrCustomerGroup.Length)
            {
                do
                {
                    arrCustomerGroup[shortInt] = "";
                    shortInt = (Int16)(shortInt + 1);
                }
                while (shortInt < arrCustomerGroup.Length);
            }
            #endregion

            #region Get active customer groups
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string sqlQuery = "";
                // The argument is appended after the Active filter, so it must continue the WHERE
                // clause or begin a later clause. Because the text passes through String.Format, a
                // brace in it would be read as a format item.
                sqlQuery = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                command.CommandText = String.Format(sqlQuery, this.Name);

                sqlConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                int myInt = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        //kolla array inte ska överträdas, ifall ska utökas
                        if (myInt >= arrCustomerGroup.Length)
                        {
                            // When the next index reaches the array length, the array is replaced
                            // by IncreaseStringArray's result before the write.
                            arrCustomerGroup = IncreaseStringArray(arrCustomerGroup, 10);
                        }
                        arrCustomerGroup[myInt] = reader["CustomerGroupID"].ToString();
                        myInt = myInt + 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // On a SqlException the IDs read so far are still returned, with the rest left "".
                return arrCustomerGroup;
            }
            finally
            {
                sqlConnection.Close();
            }
            #endregion

            return arrCustomerGroup;
        }
        
        /// <summary>
        /// Returns the CustomerGroupID for a customer group name: "-1" when no row
        /// matches and "" on a database error.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            // A null name is sent as "", so it only matches a group whose name is empty.
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                command.CommandText = String.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@name", name ?? "");

                sqlConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    // With several groups of the same name, only the first row returned is used.
                    return reader["CustomerGroupID"].ToString();
                }
                else
                {
                    return "-1";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Makes a customer an active member of each listed group, reusing an existing
        /// CustomerGroupPost row when one exists. It does nothing when the array is null.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                int myInt = 0;
                // The loop stops at the end of the array, at the first "" entry, or at once if
                // customerID is "". A null entry does not stop it and is sent as "".
                while (myInt < customerGroupID.Length && customerID != "" && customerGroupID[myInt] != "")
                {
                    string sqlString;
                    string idNo = "";

                    #region Search for CustomerGroupPost
                    // First looks for an existing membership row for this group and customer pair.
                    // Only its first match is kept in idNo.
                    try
                    {
                        SqlCommand command3 = new SqlCommand();
                        command3.Connection = sqlConnection;
                        command3.CommandType = CommandType.Text;
                        sqlString = "";
                        sqlString = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
                            " CustomerGroupID = @customerGroupID AND CustomerID = @customerID";

                        command3.CommandText = String.Format(sqlString, this.Name);
                        command3.Parameters.AddWithValue("@customerGroupID", customerGroupID[myInt] ?? "");
                        command3.Parameters.AddWithValue("@customerID", customerID ?? "");
                        sqlConnection.Open();

                        SqlDataReader reader3 = command3.ExecuteReader();
                        if (reader3.HasRows)
                        {
                            reader3.Read();
                            idNo = reader3["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException e)
                    {
                        SqlExceptionError(e);
                        // Any SqlException in the loop returns at once, so groups later in the
                        // array are not processed.
                        return;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    #endregion
                    #region Insert without payment id
                    // With no existing row a new active membership is inserted; the returned
                    // identity is read but not passed on.
                    if (idNo == "")
                    {
                        try
                        {
                            SqlCommand command2 = new SqlCommand();
                            command2.Connection = sqlConnection;
                            command2.CommandType = CommandType.Text;
                            sqlString = "";
                            sqlString = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @customerGroupID, @customerID); select @@identity as IdentityNo6";

                            command2.CommandText = String.Format(sqlString, this.Name);
                            command2.Parameters.AddWithValue("@customerGroupID", customerGroupID[myInt] ?? "");
                            command2.Parameters.AddWithValue("@customerID", customerID ?? "");
                            sqlConnection.Open();

                            SqlDataReader reader2 = command2.ExecuteReader();
                            string stringId = "";
                            if (reader2.HasRows)
                            {
                                reader2.Read();
                                stringId = reader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException e)
                        {
                            SqlExceptionError(e);
                            return;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                    #endregion
                    #region update if payment id is right
                    else
                    {
                        // An existing row, active or not, is set active again instead of adding a
                        // duplicate.
                        try
                        {
                            SqlCommand command = new SqlCommand();
                            command.Connection = sqlConnection;
                            command.CommandType = CommandType.Text;
                            sqlString = "";
                            sqlString = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @idNo";
                            command.CommandText = String.Format(sqlString, this.Name);
                            command.Parameters.AddWithValue("@idNo", idNo);
                            sqlConnection.Open();

                            int updated = command.ExecuteNonQuery();
                        }
                        catch (SqlException e)
                        {
                            SqlExceptionError(e);
                            return;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                    #endregion
                    // An update entry against the Customer table is logged for every group
                    // processed, whether it was inserted or reactivated.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    myInt = myInt + 1;
                }
            }
        }
        /// <summary>
        /// Writes a SqlTransactionLog row unless the logged-in user's flag for that transaction
        /// type is off. Returns the new identity as text, "" when skipped, or "" on a SqlException.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1"; a null id is sent as "" by the parameter below.
            if (id == "")
            { id = "-1"; }
            string[] strArrIns;
            // Convert.ToInt16 takes the enum's numeric value, which selects the user's log setting
            // below.
            Int16 myInt2 = Convert.ToInt16(sqlTransactionType);
            // Codes 1 to 10 are each tied to one user flag, and a false flag skips the write. Any
            // other code is always logged.
            if ((myInt2 == 1 && loggedInUser.LogSelect == false) ||
                (myInt2 == 2 && loggedInUser.LogMultiSelect == false) ||
                (myInt2 == 3 && loggedInUser.LogUpdate == false) ||
                (myInt2 == 4 && loggedInUser.LogMultiUpdate == false) ||
                (myInt2 == 5 && loggedInUser.LogInsert == false) ||
                (myInt2 == 6 && loggedInUser.LogMultiInsert == false) ||
                (myInt2 == 7 && loggedInUser.LogDelete == false) ||
                (myInt2 == 8 && loggedInUser.LogMultiDelete == false) ||
                (myInt2 == 9 && loggedInUser.LogExport == false) ||
                (myInt2 == 10 && loggedInUser.LogPrint == false))
            {
                return "";
            }
            else
            {
            SqlConnection sqlConnection3 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection3;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                strArrIns = new string[5];
                // The numeric type code and the timestamp are joined into the SQL text. Table, id
                // and user name are passed as parameters.
                strArrIns[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@tableName, @tableID, '";
                strArrIns[1] = myInt2.ToString();
                strArrIns[2] = "', '";
                DateTime myDateTime = DateTime.Now;
                strArrIns[3] = ConvertToSqlDateTime(myDateTime);
                strArrIns[4] = "', @userName); select @@identity as IdentityNo7";
                sqlString = string.Concat(strArrIns);
                    
                command.CommandText = String.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@tableName", table ?? "");
                command.Parameters.AddWithValue("@tableID", id ?? "");
                command.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                sqlConnection3.Open();

                SqlDataReader reader = command.ExecuteReader();
                string stringId = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    stringId = reader["IdentityNo7"].ToString();
                }
                return stringId;
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection3.Close();
            }
            }
        }
    }
}
