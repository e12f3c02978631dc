/*
 * Builds OCR payment reference numbers from a customer's data and an OCR profile, writes log rows,
 * and manages customer group membership, all through short-lived SqlClient commands on connections
 * from ConnectToDatabase(databaseConnection2). XCreateOCR reads the customer's numbers and the
 * matching profile, arranges up to three numeric fields into ordered slots and sizes a run of fill
 * digits. It then calls GetOCRwoModCheck to place the fill, cap the length and add a length digit,
 * and appends a Luhn or Mod11 check digit itself. GetCustomerGroup returns group IDs in an array
 * padded with empty strings, and AddCustomerGroup treats an empty entry as the end of its list
 * while it links or reactivates each group and records the change through InsertLogEntry. Every
 * database method reports an SqlException through SqlExceptionError and then returns an empty or
 * partial result, or stops, instead of rethrowing.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Drawing.Printing;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class Supplier : Form
	{
		#region Old_functions


        /// <summary>
        /// Returns the OCR reference for a bill. Customer data comes from Customer, and layout
        /// rules come from the active OCRProfile linked to both the customer's company and the
        /// currency. Returns "" if either query raises an SqlException. When no profile matches,
        /// the defaults below apply: the bill number alone, zero-filled at the end to at least five
        /// characters and capped at twelve, assuming it passes the digit checks.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // flag is always true, so each comparison with it below is a plain truth test.
            bool flag = true;
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(databaseConnection2);
            // These stay empty if no customer row is found, unless the fixed-length option later
            // pads them to all zeros.
            string customerNumber = "";
            string organisationNumber = "";
            string result;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
                // The text holds no {0}, so string.Format returns it unchanged and base.Name is
                // never inserted; the same holds for every query in this file.
                sqlCommand.CommandText = string.Format(strSQL, new object[]
                {
                    base.Name
                });
                sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                // The connection is closed in finally and reopened for the profile query below, so
                // the two queries never overlap on it.
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // Only the first row is read.
                    sqlDataReader.Read();
                    customerNumber = sqlDataReader["CustomerNumber"].ToString();
                    organisationNumber = sqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                this.SqlExceptionError(e);
                result = "";
                return result;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Defaults used when no active profile matches: only the bill number, in slot 1, with
            // no length forcing, a minimum total of 5 and maximum of 12 characters, zero fill at
            // the end, and no length or check digit.
            bool ocrCustomerNumber = false;
            bool ocrBillNumber = true;
            bool ocrOrganisationNumber = false;
            short ocrCustomerNumberInt = 0;
            short ocrBillNumberInt = 1;
            short ocrOrganisationNumberInt = 0;
            bool ocrCustomerNumberLength = false;
            bool ocrBillNumberLength = false;
            bool ocrOrganisationNumberLength = false;
            short numCustomerNumberLength = 5;
            short numBillNumberLength = 5;
            short numOrganisationNumberLength = 5;
            short numLengthMin = 5;
            short numLengthMax = 12;
            string ocrStartFill = "";
            string ocrFill = "000000000000000";
            short ocrFillPosition = 0;
            bool ocrFillRandom = false;
            bool ocrCheckLength = false;
            bool ocrCheckModulus = false;
            short ocrModulus = 0;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";
                // The customer's CompanyID selects the profile through OCRProfileCompany, and the
                // currency must appear in OCRProfileCurrency; the profile and both links must be
                // Active.
                strSQL = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE " + " OCRProfile.Active = 'True' AND " + " OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND " + " OCRProfileCompany.Active = 'True' AND " + " OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND " + " OCRProfileCurrency.Active = 'True' AND " + " OCRProfileCurrency.Currency = @currency AND " + " Customer.CustomerID = @customerID AND " + " Customer.CompanyID = OCRProfileCompany.CompanyID";
                sqlCommand.CommandText = string.Format(strSQL, new object[]
                {
                    base.Name
                });
                sqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // If several profiles match, the first row returned is used. Every column must
                    // hold a value, since each one is converted from its text form.
                    sqlDataReader.Read();
                    ocrCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
                    ocrBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
                    ocrOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
                    ocrCustomerNumberInt = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
                    ocrBillNumberInt = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
                    ocrOrganisationNumberInt = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
                    ocrCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
                    ocrBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
                    ocrOrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
                    numCustomerNumberLength = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
                    numBillNumberLength = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
                    numOrganisationNumberLength = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
                    numLengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
                    numLengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
                    ocrStartFill = sqlDataReader["StartFill"].ToString();
                    ocrFill = sqlDataReader["Fill"].ToString();
                    ocrFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
                    ocrFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
                    ocrCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
                    ocrCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
                    ocrModulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                this.SqlExceptionError(e);
                result = "";
                return result;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Three output slots filled in order 1, 2, 3 below; each can hold any of the three
            // fields, depending on the profile's order values.
            string ocrString = "";
            string billNumberToDigit = "";
            string organisationNumber2 = "";
            // Forcing a fixed length keeps the rightmost characters or left-pads with zeros: with
            // length 5, "1234567" becomes "34567" and "42" becomes "00042".
            if (ocrCustomerNumberLength == flag)
            {
                if (customerNumber.Length > (int)numCustomerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - (int)numCustomerNumberLength, (int)numCustomerNumberLength);
                }
                else if (customerNumber.Length < (int)numCustomerNumberLength)
                {
                    string cipherZero = "";
                    short k = 0;
                    if (0 < (int)numCustomerNumberLength - customerNumber.Length)
                    {
                        do
                        {
                            cipherZero += "0";
                            k += 1;
                        }
                        while (k < (int)((short)((int)numCustomerNumberLength - customerNumber.Length)));
                    }
                    customerNumber = cipherZero + customerNumber;
                }
            }
            // Same fixed-length rule for the bill number, which comes from the caller rather than
            // the database.
            if (ocrBillNumberLength == flag)
            {
                if (billNumber.Length > (int)numBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - (int)numBillNumberLength, (int)numBillNumberLength);
                }
                else if (billNumber.Length < (int)numBillNumberLength)
                {
                    string cipherZero = "";
                    short k = 0;
                    if (0 < (int)numBillNumberLength - billNumber.Length)
                    {
                        do
                        {
                            cipherZero += "0";
                            k += 1;
                        }
                        while (k < (int)((short)((int)numBillNumberLength - billNumber.Length)));
                    }
                    billNumber = cipherZero + billNumber;
                }
            }
            // Same rule for the organisation number; an empty value with the option on becomes all
            // zeros, for example "00000" for length 5.
            if (ocrOrganisationNumberLength == flag)
            {
                if (organisationNumber.Length > (int)numOrganisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - (int)numOrganisationNumberLength, (int)numOrganisationNumberLength);
                }
                else if (organisationNumber.Length < (int)numOrganisationNumberLength)
                {
                    string cipherZero = "";
                    short k = 0;
                    if (0 < (int)numOrganisationNumberLength - organisationNumber.Length)
                    {
                        do
                        {
                            cipherZero += "0";
                            k += 1;
                        }
                        while (k < (int)((short)((int)numOrganisationNumberLength - organisationNumber.Length)));
                    }
                    organisationNumber = cipherZero + organisationNumber;
                }
            }
            // Each slot takes the first enabled field whose order equals the slot number, checking
            // customer, then bill, then organisation. If two fields share an order, only the
            // earlier one in that sequence is used, and a field whose order is outside 1 to 3 is
            // never used.
            if (ocrCustomerNumber == flag && ocrCustomerNumberInt == 1)
            {
                ocrString = customerNumber;
            }
            else if (ocrBillNumber == flag && ocrBillNumberInt == 1)
            {
                ocrString = billNumber;
            }
            else if (ocrOrganisationNumber == flag && ocrOrganisationNumberInt == 1)
            {
                ocrString = organisationNumber;
            }
            if (ocrCustomerNumber == flag && ocrCustomerNumberInt == 2)
            {
                billNumberToDigit = customerNumber;
            }
            else if (ocrBillNumber == flag && ocrBillNumberInt == 2)
            {
                billNumberToDigit = billNumber;
            }
            else if (ocrOrganisationNumber == flag && ocrOrganisationNumberInt == 2)
            {
                billNumberToDigit = organisationNumber;
            }
            if (ocrCustomerNumber == flag && ocrCustomerNumberInt == 3)
            {
                organisationNumber2 = customerNumber;
            }
            else if (ocrBillNumber == flag && ocrBillNumberInt == 3)
            {
                organisationNumber2 = billNumber;
            }
            else if (ocrOrganisationNumber == flag && ocrOrganisationNumberInt == 3)
            {
                organisationNumber2 = organisationNumber;
            }
            // Each slot goes through GetIntFromString and is emptied if CheckIntString rejects the
            // result, so a rejected field drops out of the reference instead of failing the call.
            ocrString = this.GetIntFromString(ocrString);
            billNumberToDigit = this.GetIntFromString(billNumberToDigit);
            organisationNumber2 = this.GetIntFromString(organisationNumber2);
            if (!this.CheckIntString(ocrString))
            {
                ocrString = "";
            }
            if (!this.CheckIntString(billNumberToDigit))
            {
                billNumberToDigit = "";
            }
            if (!this.CheckIntString(organisationNumber2))
            {
                organisationNumber2 = "";
            }
            // totalLength counts start fill plus slot data; k2 counts the reserved trailing
            // characters, one for the length digit and one for the check digit.
            int ocrDataLength = billNumberToDigit.Length + organisationNumber2.Length + ocrString.Length;
            short totalLength = (short)(ocrStartFill.Length + ocrDataLength);
            short k2 = 0;
            short length = k2;
            if (ocrCheckLength == flag)
            {
                length = 1;
            }
            k2 = length;
            if (ocrCheckModulus == flag)
            {
                k2 += 1;
            }
            // lengthFill is the number of fill digits needed to reach LengthMin. For example, with
            // LengthMin 10, no start fill, 3 data digits and both checks on, the result is 10 - (2
            // + 3) = 5. Zero or less means no fill.
            short lengthFill = (short)(numLengthMin - (short)(k2 + totalLength));
            if (lengthFill > 0)
            {
                if (!ocrFillRandom)
                {
                    // Fixed fill is padded with "0" when the profile's Fill string is too short,
                    // or cut to its first lengthFill characters; with the default Fill and
                    // lengthFill 5 the result is "00000".
                    if (lengthFill > (short)ocrFill.Length)
                    {
                        int missingFill = (int)lengthFill - ocrFill.Length;
                        int k3 = 0;
                        if (0 < missingFill)
                        {
                            do
                            {
                                ocrFill += "0";
                                k3 += 1;
                            }
                            while (k3 < missingFill);
                        }
                    }
                    else
                    {
                        ocrFill = ocrFill.Substring(0, (int)lengthFill);
                    }
                }
                else
                {
                    // Random fill discards the profile's Fill string and builds lengthFill digits
                    // from randNum.Next(0, 9).
                    ocrFill = "";
                    short k4 = 0;
                    if (0 < (int)lengthFill)
                    {
                        do
                        {
                            int numFill = this.randNum.Next(0, 9);
                            ocrFill += numFill;
                            k4 += 1;
                        }
                        while (k4 < (int)((short)((int)lengthFill - 0)));
                    }
                }
            }
            else
            {
                ocrFill = "";
            }
            // Produces the reference with fill placed, length capped and any length digit added;
            // the check digit is appended below.
            string returnString = this.GetOCRwoModCheck(ocrStartFill, ocrString, billNumberToDigit, organisationNumber2, numLengthMax, ocrFill, ocrFillPosition, ocrCheckLength, ocrCheckModulus);
            if (ocrCheckModulus == flag)
            {
                // Modulus 0 appends GetLuhn's digit and 1 appends GetMod11's; any other value
                // appends no check digit.
                if (ocrModulus == 0)
                {
                    returnString += this.GetLuhn(returnString);
                }
                else if (ocrModulus == 1)
                {
                    string modNumber = this.GetMod11(returnString);
                    // An "X" result is avoided by nudging one digit of the reference and computing
                    // Mod11 again.
                    if (modNumber == "X")
                    {
                        // With fill present, the last fill digit is raised by one, with 9 wrapping
                        // to 0; for example, fill "00" becomes "01". The reference is then rebuilt
                        // from the same slots.
                        if (ocrFill.Length > 0)
                        {
                            short num = (short)(Convert.ToInt16(ocrFill.Substring(ocrFill.Length - 1, 1)) + 1);
                            short num2;
                            if (num <= 9)
                            {
                                num2 = num;
                            }
                            else
                            {
                                num2 = 0;
                            }
                            num = num2;
                            short num3 = num;
                            ocrFill = ocrFill.Substring(0, ocrFill.Length - 1) + num3;
                            // Passing true matches ocrCheckModulus on this path, so the cap and
                            // length digit come out the same as in the first build.
                            returnString = this.GetOCRwoModCheck(ocrStartFill, ocrString, billNumberToDigit, organisationNumber2, numLengthMax, ocrFill, ocrFillPosition, ocrCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the character three from the end is raised instead and
                            // the last two are kept: "1234567" becomes "1234667".
                            short num = (short)(Convert.ToInt16(returnString.Substring(returnString.Length - 3, 1)) + 1);
                            short num4;
                            if (num <= 9)
                            {
                                num4 = num;
                            }
                            else
                            {
                                num4 = 0;
                            }
                            num = num4;
                            short num5 = num;
                            returnString = returnString.Substring(0, returnString.Length - 3) + num5 + returnString.Substring(returnString.Length - 2, 2);
                        }
                        // The recomputed value is appended whatever it is.
                        modNumber = this.GetMod11(returnString);
                    }
                    returnString += modNumber;
                }
            }
            result = returnString;
            return result;
        }
        /// <summary>
        /// Joins start fill, the three slots and the fill in the order FillPosition chooses. It
        /// then caps the result so the reserved characters still fit within intLengthMax, and
        /// appends the length digit when boolCheckLength is set. It never adds a check digit;
        /// boolCheckModulus only reserves room for one and counts it in the length.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool flag = true;
            string finalString = "";
            short num;
            // FillPosition 0 puts the fill last, 1 right after the start fill, 2 after slot 1 and
            // 3 after slot 2; any other value leaves finalString empty.
            if (intFillPosition == (short)0)
            {
                finalString = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == (short)1)
            {
                finalString = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == (short)2)
            {
                finalString = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == (short)3)
            {
                finalString = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            // Each enabled check character lowers the cap by one, so with LengthMax 12 and both
            // checks, a 14-character join keeps only its first 10 characters.
            if (boolCheckLength == flag)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == flag)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (finalString.Length > (int)intLengthMax)
            {
                finalString = finalString.Substring(0, (int)intLengthMax);
            }
            // The length digit is the last digit of the final length, counting itself and any
            // check digit. For 10 characters with both checks the length is 12, so "2" is
            // appended; for 7 characters it is 9.
            if (boolCheckLength == flag)
            {
                num = (short)(finalString.Length + 1);
                if (boolCheckModulus == flag)
                {
                    num = (short)(num + 1);
                }
                if (num < 10)
                {
                    short k = num;
                    finalString += k;
                }
                else if (num >= 10 && num < 100)
                {
                    short k = num;
                    // Substring(1, 1) of a two-digit number is its units digit; the branches below
                    // take the units digit of longer numbers the same way.
                    finalString += k.ToString().Substring(1, 1);
                }
                else if (num >= 100 && num < 1000)
                {
                    short k = num;
                    finalString += k.ToString().Substring(2, 1);
                }
                else if (num >= 1000 && num < 10000)
                {
                    short k = num;
                    finalString += k.ToString().Substring(3, 1);
                }
                else if (num >= 10000 && num < 100000)
                {
                    short k = num;
                    finalString += k.ToString().Substring(4, 1);
                }
            }
            return finalString;
        }
        /// <summary>
        /// Writes a Log row stamped with the current time and logged-in user. Returns the new
        /// identity as text, or "" on an SqlException or when no identity row comes back.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string result2;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                System.DateTime saveDate = System.DateTime.Now;
                string strSQL = "";
                // The date is concatenated as text from ConvertToSqlDateTime while the other
                // values are parameters. The trailing select returns @@identity in the same batch,
                // so ExecuteReader can read it.
                strSQL = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@title, @text, '" + this.ConvertToSqlDateTime(saveDate) + "', @userName); select @@identity as IdentityNo5";
                sqlCommand.CommandText = string.Format(strSQL, new object[]
                {
                    base.Name
                });
                string titleValue = title ?? "";
                string textValue = text ?? "";
                // Title is cut to 50 characters and text to 99999 before binding, and null becomes
                // an empty string.
                if (titleValue.Length > 50)
                {
                    titleValue = titleValue.Substring(0, 50);
                }
                if (textValue.Length > 99999)
                {
                    textValue = textValue.Substring(0, 99999);
                }
                sqlCommand.Parameters.AddWithValue("@title", titleValue);
                sqlCommand.Parameters.AddWithValue("@text", textValue);
                sqlCommand.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                string result = "";
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    result = sqlDataReader["IdentityNo5"].ToString();
                }
                result2 = result;
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                this.SqlExceptionError(e);
                result2 = "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return result2;
        }
        /// <summary>
        /// Returns the IDs of active customer groups that match an extra SQL fragment. The array
        /// starts with ten empty-string slots that fill in order, so an empty entry marks the end
        /// for AddCustomerGroup.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string[] arrResult = new string[10];
            short k = 0;
            if (0 < arrResult.Length)
            {
                do
                {
                    arrResult[(int)k] = "";
                    k += 1;
                }
                while (k < arrResult.Length);
            }
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";
                // sqlString is appended verbatim after a space, so it must be a complete clause
                // such as further AND conditions; an empty string selects every active group.
                // Because the text then passes through string.Format, any braces in it are read as
                // format items.
                strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand.CommandText = string.Format(strSQL, new object[]
                {
                    base.Name
                });
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                int i = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // Once every slot is used, IncreaseStringArray is called with 10 before
                        // the next ID is stored.
                        if (i >= arrResult.Length)
                        {
                            arrResult = this.IncreaseStringArray(arrResult, 10);
                        }
                        arrResult[i] = sqlDataReader["CustomerGroupID"].ToString();
                        i++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // On error, the IDs read so far are still returned, with no other sign of failure.
                this.SqlExceptionError(e);
            }
            finally
            {
                sqlConnection.Close();
            }
            return arrResult;
        }
        /// <summary>
        /// Looks up a customer group by name and returns its CustomerGroupID. Returns
        /// "-1" when no customer group has that name, and "" on a database error, so callers must check
        /// for both.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string result = "";
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                sqlCommand.CommandText = string.Format(strSQL, new object[]
                {
                    base.Name
                });
                sqlCommand.Parameters.AddWithValue("@name", name ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // If several groups share the name, the first row returned is used.
                    result = sqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    result = "-1";
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                this.SqlExceptionError(e);
                result = "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return result;
        }
        /// <summary>
        /// Links a customer to each group ID in order. An existing CustomerGroupPost row is set
        /// Active, otherwise a new active row is inserted, and each handled group logs an Update
        /// through InsertLogEntry.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            // A null array does nothing.
            if (customerGroupID != null)
            {
                System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                int num = 0;
                // The loop ends at the first empty ID, matching GetCustomerGroup's padding, and
                // never starts when customerID is empty.
                while (num < customerGroupID.Length && !(customerID == "") && !(customerGroupID[num] == ""))
                {
                    string cgpID = "";
                    try
                    {
                        System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string strSQL = "";
                        // Looks for any existing link, active or not, so an existing row is
                        // reactivated rather than a second one inserted.
                        strSQL = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " + " CustomerGroupID = @customerGroupID AND " + " CustomerID = @customerID";
                        sqlCommand.CommandText = string.Format(strSQL, new object[]
                        {
                            base.Name
                        });
                        sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[num] ?? "");
                        sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                        sqlConnection.Open();
                        System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            cgpID = sqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (System.Data.SqlClient.SqlException e)
                    {
                        this.SqlExceptionError(e);
                        // break leaves the whole loop, so this group gets no log entry and later
                        // groups are not processed; the same applies to the two handlers below.
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // No existing link: insert an active one.
                    if (cgpID == "")
                    {
                        try
                        {
                            System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                            sqlCommand2.Connection = sqlConnection;
                            sqlCommand2.CommandType = CommandType.Text;
                            string strsql2 = "";
                            strsql2 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True', @customerGroupID, @customerID); select @@identity as IdentityNo6";
                            sqlCommand2.CommandText = string.Format(strsql2, new object[]
                            {
                                base.Name
                            });
                            sqlCommand2.Parameters.AddWithValue("@customerGroupID", customerGroupID[num] ?? "");
                            sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
                            sqlConnection.Open();
                            System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                            string result = "";
                            if (sqlDataReader2.HasRows)
                            {
                                sqlDataReader2.Read();
                                result = sqlDataReader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (System.Data.SqlClient.SqlException e)
                        {
                            this.SqlExceptionError(e);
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
                            System.Data.SqlClient.SqlCommand sqlCommand3 = new System.Data.SqlClient.SqlCommand();
                            sqlCommand3.Connection = sqlConnection;
                            sqlCommand3.CommandType = CommandType.Text;
                            string strSQL = "";
                            // An existing link is set Active whether or not it already was.
                            strSQL = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                            sqlCommand3.CommandText = string.Format(strSQL, new object[]
                            {
                                base.Name
                            });
                            sqlCommand3.Parameters.AddWithValue("@customerGroupPostID", cgpID);
                            sqlConnection.Open();
                            int result2 = sqlCommand3.ExecuteNonQuery();
                        }
                        catch (System.Data.SqlClient.SqlException e)
                        {
                            this.SqlExceptionError(e);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                    // Logged once per handled group, always against the Customer table and
                    // customerID rather than the link row.
                    this.InsertLogEntry(Supplier.SqlTransactionType.Update, "Customer", customerID);
                    num++;
                }
            }
        }
        /// <summary>
        /// Writes one SqlTransactionLog row for an operation on a table row unless the logged-in
        /// user's matching Log flag is off. Returns the new identity as text, or "" when skipped or
        /// on an SqlException.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1"; a null id is bound as an empty string further down.
            if (id == "")
            {
                id = "-1";
            }
            // The enum's numeric value both selects the permission flag and is stored as the
            // transaction type.
            short ste = Convert.ToInt16(sqlTransactionType);
            // Values 1 to 10 map in order to LogSelect, LogMultiSelect, LogUpdate, LogMultiUpdate,
            // LogInsert, LogMultiInsert, LogDelete, LogMultiDelete, LogExport and LogPrint. Any
            // other value is always logged.
            if ((ste == 1 && !this.loggedInUser.LogSelect) || (ste == 2 && !this.loggedInUser.LogMultiSelect) || (ste == 3 && !this.loggedInUser.LogUpdate) || (ste == 4 && !this.loggedInUser.LogMultiUpdate) || (ste == 5 && !this.loggedInUser.LogInsert) || (ste == 6 && !this.loggedInUser.LogMultiInsert) || (ste == 7 && !this.loggedInUser.LogDelete) || (ste == 8 && !this.loggedInUser.LogMultiDelete) || (ste == 9 && !this.loggedInUser.LogExport) || (ste == 10 && !this.loggedInUser.LogPrint))
            {
                return "";
            }
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string result;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";
                System.DateTime logDate = System.DateTime.Now;
                // The type number and timestamp are concatenated into the SQL, while table, id and
                // user name are parameters; the trailing select returns the new identity.
                strSQL = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@tableName, @tableID, '" + ste + "', '" + this.ConvertToSqlDateTime(logDate) + "', @userName" + "); select @@identity as IdentityNo7";
                sqlCommand.CommandText = string.Format(strSQL, new object[]
                {
                    base.Name
                });
                sqlCommand.Parameters.AddWithValue("@tableName", table ?? "");
                sqlCommand.Parameters.AddWithValue("@tableID", id ?? "");
                sqlCommand.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                string result2 = "";
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    result2 = sqlDataReader["IdentityNo7"].ToString();
                }
                result = result2;
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                this.SqlExceptionError(e);
                result = "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return result;
        }
		#endregion
	}
}
