/*
 * Builds a numeric payment reference for a bill and provides helpers for logging and customer
 * groups. The reference is built in several steps. First the customer's numbers are read, then the
 * active profile that matches the currency and the customer's company. Each field is then
 * normalised, ordered and padded with fill. GetOCRwoModCheck assembles and truncates the result
 * and may add a length digit, and a Luhn or mod-11 check digit can be appended last. LogSaveNew
 * and InsertLogEntry insert audit rows and return the new identity. GetCustomerGroup lists group
 * IDs in an array whose unused entries are "", which AddCustomerGroup reads up to the first "" to
 * create or reactivate the customer's group links. Every database method opens and closes one
 * connection per statement and returns an empty value after calling SqlExceptionError.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement : Form
    {
        #region Methods

        /// <summary>
        /// Returns the finished reference, or "" if either lookup raises a SqlException. The result
        /// is built from billNumber, which is the only field the caller supplies, plus the customer
        /// and organisation numbers looked up by customerID. Which of these fields appear, in what
        /// order, at what length and with what check digits is decided by the matching profile row
        /// or, without one, by the defaults below.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            #region Variables

            // Generic
            bool boolIsTrue = true;

            SqlConnection sqlConnectionSqlCE = new SqlConnection();
            SqlDataReader sqlDataReader;
            string strOCR, inputValidateOcrResult, sqlSearchString;
            string strCustomerNumber = string.Empty, strOrganisationNumber = string.Empty;
            string strOCRPart1 = string.Empty;
            string strOCRPart2 = string.Empty;
            string strOCRPart3 = string.Empty;
            short intFillLength, intLengthMin, intLengthMax, intFillPosition;
            short intCustomerNumberOrder, intBillNumberOrder, intOrganisationNumberOrder;
            string[] stringArrayOCRStringOrder;
            bool boolCustomerNumber, boolBillNumber, boolOrganisationNumber;
            bool boolCustomerNumberLength, boolBillNumberLength, boolOrganisationNumberLength;
            short intCustomerNumberLengthInt, intBillNumberLengthInt, intOrganisationNumberLengthInt;
            string strStart, strFill;
            bool boolFillRandom, boolCheckLength, boolCheckModulus;
            short intModulus, intIndex;
            string strModResult;
            #endregion Variables

            #region OCR, Open database connection

            // Both lookups share this one connection. Each lookup opens it inside its own try and
            // closes it in finally, so the second Open runs on a closed connection.
            sqlConnectionSqlCE = ConnectToDatabase(databaseConnection2);

            #endregion OCR, Open database connection

            #region OCR, Select

            #region Customer, Select

            SqlCommand sqlCommandToSqlServerApplication2 = new SqlCommand();
            sqlCommandToSqlServerApplication2.Connection = sqlConnectionSqlCE;
            sqlCommandToSqlServerApplication2.CommandType = CommandType.Text;

            sqlSearchString = "";
            sqlSearchString = "SELECT  CustomerNumber, OrganisationNumber " +
            "FROM Customer " +
            "WHERE CustomerID = @CustomerID";

            // The query text holds no {0} placeholder, so string.Format returns it unchanged. A
            // literal brace added to the text would make Format throw.
            sqlCommandToSqlServerApplication2.CommandText = string.Format(sqlSearchString, this.Name);
            sqlCommandToSqlServerApplication2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
            try
            {
                sqlConnectionSqlCE.Open();
                sqlDataReader = sqlCommandToSqlServerApplication2.ExecuteReader();

                // Only the first matching row is read. If no customer matches, both numbers stay
                // "" and contribute nothing to the reference.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    strCustomerNumber = sqlDataReader["CustomerNumber"].ToString();
                    strOrganisationNumber = sqlDataReader["OrganisationNumber"].ToString();
                }
            }

            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }

            finally
            {
                sqlConnectionSqlCE.Close();
            }

            #endregion Customer, Select

            #region OCR, Default values

            // These defaults apply when no active profile matches. The bill number alone goes in
            // slot 1, with no length normalisation, a minimum of 5 and a maximum of 12 characters.
            // The fill is fifteen zeros placed at the end (position 0), and no length or modulus
            // digit is added.
            boolCustomerNumber = false;
            boolBillNumber = true;
            boolOrganisationNumber = false;
            intCustomerNumberOrder = 0;
            intBillNumberOrder = 1;
            intOrganisationNumberOrder = 0;
            boolCustomerNumberLength = false;
            boolBillNumberLength = false;
            boolOrganisationNumberLength = false;

            intCustomerNumberLengthInt = 5;
            intBillNumberLengthInt = 5;
            intOrganisationNumberLengthInt = 5;

            intLengthMin = 5;
            intLengthMax = 12;

            strStart = "";
            strOCR = "000000000000000";
            intFillPosition = 0;
            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            intModulus = 0;

            #endregion OCR, Default values

            #region OCR, Profile

            SqlCommand sqlCommandToSqlServerApplication = new SqlCommand();
            sqlCommandToSqlServerApplication.Connection = sqlConnectionSqlCE;
            sqlCommandToSqlServerApplication.CommandType = CommandType.Text;

            sqlSearchString = "";
            stringArrayOCRStringOrder = new string[5];

            // The join yields a profile only when the profile, its company link and its currency
            // link are all Active = 'True', the currency matches and the customer's CompanyID is
            // one of the profile's linked companies. There is no ORDER BY, and only the first row
            // is read.
            stringArrayOCRStringOrder[0] = "SELECT OCRProfile.CustomerNumber," +
            "OCRProfile.BillNumber," +
            "OCRProfile.OrganisationNumber," +
            "OCRProfile.CustomerNumberOrder," +
            "OCRProfile.BillNumberOrder," +
            "OCRProfile.OrganisationNumberOrder," +
            "OCRProfile.CustomerNumberLength," +
            "OCRProfile.BillNumberLength," +
            "OCRProfile.OrganisationNumberLength," +
            "OCRProfile.CustomerNumberLengthInt," +
            "OCRProfile.BillNumberLengthInt," +
            "OCRProfile.OrganisationNumberLengthInt," +
            "OCRProfile.LengthMin," +
            "OCRProfile.LengthMax," +
            "OCRProfile.StartFill," +
            "OCRProfile.Fill," +
            "OCRProfile.FillPosition," +
            "OCRProfile.FillRandom," +
            "OCRProfile.CheckLength," +
            "OCRProfile.CheckModulus," +
            "OCRProfile.Modulus " +
            "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " +
            "WHERE  OCRProfile.Active = 'True' " +

            "AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID " +
            "AND OCRProfileCompany.Active = 'True' " +

            "AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " +
            "AND OCRProfileCurrency.Active = 'True' " +
            "AND OCRProfileCurrency.Currency = ";
            stringArrayOCRStringOrder[1] = "@Currency";
            stringArrayOCRStringOrder[2] = " " +

            "AND Customer.CustomerID = ";
            stringArrayOCRStringOrder[3] = "@CustomerID";
            stringArrayOCRStringOrder[4] = " " +

            "AND Customer.CompanyID = OCRProfileCompany.CompanyID";

            // The five pieces join into one statement. The @Currency and @CustomerID placeholders
            // are then bound as parameters below, with null values passed as "".
            sqlSearchString = string.Concat(stringArrayOCRStringOrder);

            sqlCommandToSqlServerApplication.CommandText = string.Format(sqlSearchString, this.Name);
            sqlCommandToSqlServerApplication.Parameters.AddWithValue("@Currency", currency ?? "");
            sqlCommandToSqlServerApplication.Parameters.AddWithValue("@CustomerID", customerID ?? "");
            try
            {
                sqlConnectionSqlCE.Open();
                sqlDataReader = sqlCommandToSqlServerApplication.ExecuteReader();

                // With no matching profile, every default set above remains in force.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // Each column is turned into text and converted. Convert.ToBoolean accepts
                    // "True" or "False", and Convert.ToInt16 parses decimal digits, so the flag
                    // and number columns must hold text of those forms.
                    boolCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());

                    intOrganisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
                    intCustomerNumberLengthInt = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());

                    intBillNumberLengthInt = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
                    intOrganisationNumberLengthInt = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
                    strStart = sqlDataReader["StartFill"].ToString();

                    // The profile's Fill text replaces the default fifteen zeros. It is later cut
                    // or extended to the exact fill length needed.
                    strOCR = sqlDataReader["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
                }
            }

            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }

            finally
            {
                sqlConnectionSqlCE.Close();
            }

            #endregion OCR, Profile

            #endregion OCR, Select

            #region OCR, Format

            strOCRPart1 = "";
            strOCRPart2 = "";
            strOCRPart3 = "";

            #region OCR, Length

            // When the flag is set, the field is forced to exactly LengthInt characters. A longer
            // value keeps its rightmost characters and a shorter one gets leading zeros. With
            // length 5, "1234567" becomes "34567" and "123" becomes "00123".
            if (boolCustomerNumberLength == boolIsTrue)
            {
                if (strCustomerNumber.Length > intCustomerNumberLengthInt)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intCustomerNumberLengthInt, intCustomerNumberLengthInt);
                }
                else if (strCustomerNumber.Length < intCustomerNumberLengthInt)
                {
                    sqlSearchString = "";
                    short intCounter1 = 0;
                    // The guard skips the do-while when no zeros are needed. sqlSearchString is
                    // reused here only as a buffer for the leading zeros, since the query text is
                    // no longer needed.
                    if (intCounter1 < intCustomerNumberLengthInt - strCustomerNumber.Length)
                    {
                        do
                        {
                            sqlSearchString = sqlSearchString + "0";
                            intCounter1 = (short)(intCounter1 + 1);
                        } while (intCounter1 < (intCustomerNumberLengthInt - strCustomerNumber.Length));
                    }
                    strCustomerNumber = sqlSearchString + strCustomerNumber;
                }
            }

            // The bill number follows the same rule and overwrites the billNumber parameter
            // locally. With length 5, bill "42" becomes "00042".
            if (boolBillNumberLength == boolIsTrue)
            {
                if (billNumber.Length > intBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLengthInt, intBillNumberLengthInt);
                }
                else if (billNumber.Length < intBillNumberLengthInt)
                {
                    sqlSearchString = "";
                    short intCounter1 = 0;
                    if (intCounter1 < intBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            sqlSearchString = sqlSearchString + "0";
                            intCounter1 = (short)(intCounter1 + 1);
                        } while (intCounter1 < (intBillNumberLengthInt - billNumber.Length));
                    }
                    billNumber = sqlSearchString + billNumber;
                }
            }

            // The organisation number follows the same rule. With length 5, "5566778899" keeps its
            // last five characters, "78899".
            if (boolOrganisationNumberLength == boolIsTrue)
            {
                if (strOrganisationNumber.Length > intOrganisationNumberLengthInt)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - intOrganisationNumberLengthInt, intOrganisationNumberLengthInt);
                }
                else if (strOrganisationNumber.Length < intOrganisationNumberLengthInt)
                {
                    sqlSearchString = "";
                    short intCounter1 = 0;
                    if (intCounter1 < intOrganisationNumberLengthInt - strOrganisationNumber.Length)
                    {
                        do
                        {
                            sqlSearchString = sqlSearchString + "0";
                            intCounter1 = (short)(intCounter1 + 1);
                        } while (intCounter1 < (intOrganisationNumberLengthInt - strOrganisationNumber.Length));
                    }
                    strOrganisationNumber = sqlSearchString + strOrganisationNumber;
                }
            }

            #endregion OCR, Length

            #region OCR, Order

            // Each of slots 1 to 3 takes the first enabled field whose order equals that slot,
            // checked in the sequence customer, bill, organisation. If two enabled fields share an
            // order, the earlier one in that sequence wins and the other is left out. A field
            // whose order is 0 or above 3 never appears, and a slot nobody claims stays "".
            if (boolCustomerNumber == boolIsTrue && intCustomerNumberOrder == 1)
            {
                strOCRPart1 = strCustomerNumber;
            }
            else if (boolBillNumber == boolIsTrue && intBillNumberOrder == 1)
            {
                strOCRPart1 = billNumber;
            }
            else if (boolOrganisationNumber == boolIsTrue && intOrganisationNumberOrder == 1)
            {
                strOCRPart1 = strOrganisationNumber;
            }

            if (boolCustomerNumber == boolIsTrue && intCustomerNumberOrder == 2)
            {
                strOCRPart2 = strCustomerNumber;
            }
            else if (boolBillNumber == boolIsTrue && intBillNumberOrder == 2)
            {
                strOCRPart2 = billNumber;
            }
            else if (boolOrganisationNumber == boolIsTrue && intOrganisationNumberOrder == 2)
            {
                strOCRPart2 = strOrganisationNumber;
            }

            if (boolCustomerNumber == boolIsTrue && intCustomerNumberOrder == 3)
            {
                strOCRPart3 = strCustomerNumber;
            }
            else if (boolBillNumber == boolIsTrue && intBillNumberOrder == 3)
            {
                strOCRPart3 = billNumber;
            }
            else if (boolOrganisationNumber == boolIsTrue && intOrganisationNumberOrder == 3)
            {
                strOCRPart3 = strOrganisationNumber;
            }

            // Every part goes through GetIntFromString. Any part for which CheckIntString then
            // returns false is cleared, so only parts that pass that check reach the reference.
            strOCRPart1 = GetIntFromString(strOCRPart1);
            strOCRPart2 = GetIntFromString(strOCRPart2);
            strOCRPart3 = GetIntFromString(strOCRPart3);

            if (CheckIntString(strOCRPart1) == false)
            {
                strOCRPart1 = "";
            }

            if (CheckIntString(strOCRPart2) == false)
            {
                strOCRPart2 = "";
            }

            if (CheckIntString(strOCRPart3) == false)
            {
                strOCRPart3 = "";
            }

            #endregion OCR, Order

            #region OCR, Fill

            // intLengthPut counts the characters already placed, which are the start text plus the
            // three parts.
            int intStringLength = strOCRPart2.Length + strOCRPart3.Length + strOCRPart1.Length;
            short intLengthPut = (short)(strStart.Length + intStringLength);
            intFillLength = 0;

            // One character is reserved for each enabled check digit, the length digit and the
            // modulus digit.
            intFillLength = boolCheckLength == boolIsTrue ? (short)(1) : (short)0;
            if (boolCheckModulus == boolIsTrue)
            {
                intFillLength = (short)(intFillLength + 1);
            }

            // Fill length is LengthMin minus the placed characters and the reserved check
            // characters. For example, bill "123" with start "" and both checks on, at minimum 8,
            // gives 8 - (2 + 3) = 3 fill characters.
            intFillLength = (short)(intLengthMin - (intFillLength + intLengthPut));

            if (intFillLength > 0)
            {
                if (boolFillRandom == false)
                {
                    // If the profile's fill text is shorter than needed, zeros are appended until
                    // it reaches the fill length. A fill of "12" that must be 5 long becomes
                    // "12000".
                    if (intFillLength > strOCR.Length)
                    {
                        short intCounter2 = 0;
                        short intFillMissing = (short)(intFillLength - strOCR.Length);
                        if (intCounter2 < intFillMissing)
                        {
                            do
                            {
                                strOCR = strOCR + "0";
                                intCounter2 = (short)(intCounter2 + 1);
                            } while (intCounter2 < intFillMissing);
                        }
                    }
                    else
                    {
                        // Otherwise the first intFillLength characters are kept. The default
                        // fifteen zeros cut to 3 give "000".
                        strOCR = strOCR.Substring(0, intFillLength);
                    }
                }
                else
                {
                    // Random fill discards the profile text and builds the fill one digit at a
                    // time from the form's randNum generator.
                    strOCR = "";
                    short intCounter2 = 0;
                    if (intCounter2 < intFillLength)
                    {
                        do
                        {
                            int randFiller = randNum.Next(0, 9);
                            strOCR = strOCR + randFiller.ToString();
                            intCounter2 = (short)(intCounter2 + 1);
                        } while (intCounter2 < intFillLength);
                    }
                }
            }
            else
            {
                strOCR = "";
            }

            #endregion OCR, Fill

            // GetOCRwoModCheck places the fill, applies the maximum length and appends the length
            // digit when that is enabled. The modulus digit is handled afterwards.
            inputValidateOcrResult = GetOCRwoModCheck(strStart, strOCRPart1, strOCRPart2, strOCRPart3, intLengthMax, strOCR, intFillPosition, boolCheckLength, boolCheckModulus);

            #region OCR, Modulus check

            // A modulus value of 0 appends the digit from GetLuhn, and 1 appends the mod-11
            // result. The modulus position was already reserved in the maximum length.
            if (boolCheckModulus == boolIsTrue)
            {
                if (intModulus == 0)
                {
                    inputValidateOcrResult = inputValidateOcrResult + GetLuhn(inputValidateOcrResult);
                }
                else if (intModulus == 1)
                {
                    strModResult = GetMod11(inputValidateOcrResult);

                    if (strModResult == "X")
                    {
                        // With fill present, the last fill digit is raised by one, with 9 wrapping
                        // to 0, so fill "047" becomes "048". The whole reference is then rebuilt.
                        // That last character must be a digit, or Convert.ToInt16 throws.
                        if (strOCR.Length > 0)
                        {
                            intIndex = Convert.ToInt16(strOCR.Substring(strOCR.Length - 1, 1));
                            intIndex = (short)(intIndex + 1);

                            intIndex = intIndex < 10 ? (short)(intIndex) : (short)(0);
                            strOCR = strOCR.Substring(0, strOCR.Length - 1) + intIndex;

                            // Passing true keeps the check-digit reservation the same as in the
                            // first build, because this branch runs only when the modulus check is
                            // on.
                            inputValidateOcrResult = GetOCRwoModCheck(strStart, strOCRPart1, strOCRPart2, strOCRPart3, intLengthMax, strOCR, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // Without fill, the digit third from the end is raised with the same
                            // wrap and the last two characters are kept, so "1234567" becomes
                            // "1234667". The reference needs at least three characters here, and
                            // that character must be a digit.
                            intIndex = Convert.ToInt16(inputValidateOcrResult.Substring(inputValidateOcrResult.Length - 3, 1));

                            intIndex = (short)(intIndex + 1);
                            intIndex = intIndex < 10 ? (short)(intIndex) : (short)(0);

                            inputValidateOcrResult = inputValidateOcrResult.Substring(0, inputValidateOcrResult.Length - 3) + intIndex + inputValidateOcrResult.Substring(inputValidateOcrResult.Length - 2, 2);
                        }

                        strModResult = GetMod11(inputValidateOcrResult);
                    }

                    inputValidateOcrResult = inputValidateOcrResult + strModResult;
                }
            }

            #endregion OCR, Modulus check
            #endregion OCR, Format

            return inputValidateOcrResult;
        }
        /// <summary>
        /// Joins the start text, the three parts and the fill. The fill goes at the end for
        /// position 0, after the start for position 1, after part 1 for 2 and after part 2 for 3.
        /// It then applies the maximum length and, if requested, appends the length digit. Example:
        /// start "", parts "123", "", "" and fill "00" at position 0 give "12300".
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            #region Variables

            string strResult = "";

            #endregion Variables

            #region GetOCRwoModCheck

            if (intFillPosition == 0)
            {
                string[] stringArrayOCRStringOrder = new string[5];
                stringArrayOCRStringOrder[0] = strStart;
                stringArrayOCRStringOrder[1] = ocrString1;
                stringArrayOCRStringOrder[2] = ocrString2;
                stringArrayOCRStringOrder[3] = ocrString3;
                stringArrayOCRStringOrder[4] = strFill;
                strResult = string.Concat(stringArrayOCRStringOrder);
            }
            else if (intFillPosition == 1)
            {
                string[] stringArrayOCRStringOrder = new string[5];
                stringArrayOCRStringOrder[0] = strStart;
                stringArrayOCRStringOrder[1] = strFill;
                stringArrayOCRStringOrder[2] = ocrString1;
                stringArrayOCRStringOrder[3] = ocrString2;
                stringArrayOCRStringOrder[4] = ocrString3;
                strResult = string.Concat(stringArrayOCRStringOrder);
            }
            else if (intFillPosition == 2)
            {
                string[] stringArrayOCRStringOrder = new string[5];
                stringArrayOCRStringOrder[0] = strStart;
                stringArrayOCRStringOrder[1] = ocrString1;
                stringArrayOCRStringOrder[2] = strFill;
                stringArrayOCRStringOrder[3] = ocrString2;
                stringArrayOCRStringOrder[4] = ocrString3;
                strResult = string.Concat(stringArrayOCRStringOrder);
            }
            else if (intFillPosition == 3)
            {
                string[] stringArrayOCRStringOrder = new string[5];
                stringArrayOCRStringOrder[0] = strStart;
                stringArrayOCRStringOrder[1] = ocrString1;
                stringArrayOCRStringOrder[2] = ocrString2;
                stringArrayOCRStringOrder[3] = strFill;
                stringArrayOCRStringOrder[4] = ocrString3;
                strResult = string.Concat(stringArrayOCRStringOrder);
            }

            // One character is reserved for each enabled check digit so that the finished
            // reference stays within the profile maximum. The default maximum of 12 with both
            // checks on leaves 10.
            if (boolCheckLength == true)
            {
                intLengthMax = (short)(intLengthMax - 1); // Substracting check length digits
            }

            if (boolCheckModulus == true)
            {
                intLengthMax = (short)(intLengthMax - 1); // Substracting check modulus digits
            }

            // Truncation keeps the leftmost characters, so the end of the string is cut first. At
            // position 0 the fill is lost first, and otherwise part 3.
            if (strResult.Length > intLengthMax)
            {
                strResult = strResult.Substring(0, intLengthMax);
            }

            // The length digit describes the final total length, which includes this digit and any
            // modulus digit still to come.
            if (boolCheckLength == true) // Checking check the number of digits after length of string
            {
                short strLength = (short)(strResult.Length + 1);

                if (boolCheckModulus == true)
                {
                    strLength = (short)(strLength + 1);
                }

                // Only the last decimal digit of that total is appended. "12300" with both checks
                // on gives 5 + 1 + 1 = 7, producing "123007". A ten-character body with both
                // checks on gives 12 and appends "2".
                if (strLength < 10)
                {
                    strResult = strResult + strLength;
                }
                else if (strLength < 100)
                {
                    strResult = strResult + strLength.ToString().Substring(1, 1);
                }
                else if (strLength < 1000)
                {
                    strResult = strResult + strLength.ToString().Substring(2, 1);
                }
                else if (strLength < 10000)
                {
                    strResult = strResult + strLength.ToString().Substring(3, 1);
                }
                else if (strLength < 100000)
                {
                    strResult = strResult + strLength.ToString().Substring(4, 1);
                }
            }

            #endregion GetOCRwoModCheck

            return strResult;
        }
        /// <summary>
        /// Inserts one Log row and returns the new identity as text. The result is "" if nothing
        /// was returned or a SqlException occurred.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            #region LogSaveNew, Variables

            //Local
            SqlConnection sqlConnectionSqlCE = new SqlConnection();
            string[] stringArrayOCRStringOrder;
            SqlCommand sqlCommandToSqlServerApplication3;
            SqlDataReader sqlDataReader;
            string sqlSearchString, mboIdentityToBeReturned = "";
            DateTime nowTime;
            #endregion LogSaveNew, Variables

            #region LogSaveNew

            // Open connection and select
            sqlConnectionSqlCE = ConnectToDatabase(databaseConnection2);

            #region Select

            sqlCommandToSqlServerApplication3 = new SqlCommand();
            sqlCommandToSqlServerApplication3.Connection = sqlConnectionSqlCE;
            sqlCommandToSqlServerApplication3.CommandType = CommandType.Text;

            // DateTime
            nowTime = DateTime.Now;

            sqlSearchString = "";
            stringArrayOCRStringOrder = new string[9];

            stringArrayOCRStringOrder[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
            stringArrayOCRStringOrder[1] = "@Title";
            stringArrayOCRStringOrder[2] = ", ";
            stringArrayOCRStringOrder[3] = "@Text";
            stringArrayOCRStringOrder[4] = ", '";
            // The timestamp from ConvertToSqlDateTime is placed in the SQL text between quotes,
            // while title, text and user are bound as parameters.
            stringArrayOCRStringOrder[5] = ConvertToSqlDateTime(nowTime);
            stringArrayOCRStringOrder[6] = "', ";
            stringArrayOCRStringOrder[7] = "@UserCreated";
            // The same batch selects @@identity, the last identity value created in this session,
            // as column IdentityNo5 for the reader below.
            stringArrayOCRStringOrder[8] = "); select @@identity as IdentityNo5";
            sqlSearchString = string.Concat(stringArrayOCRStringOrder);

            sqlCommandToSqlServerApplication3.CommandText = string.Format(sqlSearchString, this.Name);
            // LimitLength turns null into "" and caps the title at 50 characters and the text at
            // 99999.
            sqlCommandToSqlServerApplication3.Parameters.AddWithValue("@Title", LimitLength(title, 50));
            sqlCommandToSqlServerApplication3.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
            // loggedInUser must be set. Only a null UserName is replaced, with "".
            sqlCommandToSqlServerApplication3.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
            try
            {
                sqlConnectionSqlCE.Open();
                sqlDataReader = sqlCommandToSqlServerApplication3.ExecuteReader();

                string mboIdentityApplicationString = "";
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    mboIdentityToBeReturned = sqlDataReader["IdentityNo5"].ToString();
                }
            }

            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }

            finally
            {
                sqlConnectionSqlCE.Close();
            }

            #endregion Select

            return mboIdentityToBeReturned;

            #endregion LogSaveNew
        }
        /// <summary>
        /// Returns "" for null and otherwise at most the first maxLength characters. ("abcdef", 3)
        /// gives "abc", and ("ab", 3) returns "ab" unchanged.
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
        /// Returns the IDs of active customer groups that also satisfy the caller's extra SQL. The
        /// array has at least ten entries, and every entry past the last ID read is "", which
        /// AddCustomerGroup treats as the end of the list.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            #region GetCustomerGroup, Variables

            // Local
            SqlConnection sqlConnectionSqlCE = new SqlConnection();
            string[] stringArrayCompany;
            int intCounterCompany;
            SqlCommand sqlCommandToSqlServerApplication9;
            short iToSqlServerApplication9;
            SqlDataReader sqlDataReader;
            #endregion GetCustomerGroup, Variables

            #region GetCustomerGroup

            //Open connection and select
            sqlConnectionSqlCE = ConnectToDatabase(databaseConnection2);

            // Pre-filling with "" is what lets callers find the end of the list without a separate
            // count.
            stringArrayCompany = new string[10];
            for (iToSqlServerApplication9 = 0; iToSqlServerApplication9 < stringArrayCompany.Length; iToSqlServerApplication9++)
            {
                stringArrayCompany[iToSqlServerApplication9] = "";
            }

            string sqlSearchString;

            try
            {
                sqlCommandToSqlServerApplication9 = new SqlCommand();
                sqlCommandToSqlServerApplication9.Connection = sqlConnectionSqlCE;
                sqlCommandToSqlServerApplication9.CommandType = CommandType.Text;

                sqlSearchString = "";
                // sqlString is placed straight after "Active = 'True' ", so it must continue the
                // WHERE clause, for example starting with AND, or be "".
                sqlSearchString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                // The text goes through string.Format, so any brace inside sqlString is parsed as
                // a format item.
                sqlCommandToSqlServerApplication9.CommandText = string.Format(sqlSearchString, this.Name);
                sqlConnectionSqlCE.Open();

                sqlDataReader = sqlCommandToSqlServerApplication9.ExecuteReader();

                intCounterCompany = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // When the next index reaches the array length, IncreaseStringArray is
                        // called with 10 before the next ID is stored.
                        if (intCounterCompany >= stringArrayCompany.Length)
                        {
                            stringArrayCompany = IncreaseStringArray(stringArrayCompany, 10);
                        }

                        stringArrayCompany[intCounterCompany] = sqlDataReader["CustomerGroupID"].ToString();
                        intCounterCompany++;
                    }
                }
            }

            catch (SqlException sqlException)
            {
                // On a SqlException, the IDs already read are returned along with the "" entries
                // that follow them.
                SqlExceptionError(sqlException);
                return stringArrayCompany;
            }

            finally
            {
                sqlConnectionSqlCE.Close();
            }
            return stringArrayCompany;

            #endregion GetCustomerGroup
        }
        /// <summary>
        /// Returns the CustomerGroupID of the first CustomerGroup row whose Name matches. Returns "-1" when
        /// none matches, and "" on a SqlException, so callers must tell these two cases apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            #region GetCustomerGroupID

            //Local
            SqlConnection sqlConnectionSqlCE = new SqlConnection();
            SqlCommand sqlCommandToSqlServerApplication3;
            SqlDataReader sqlDataReader;
            string reValue, sqlSearchString;

            //Connection
            sqlConnectionSqlCE = ConnectToDatabase(databaseConnection2);
            reValue = "";

            #region CustomerGroupID

            try
            {
                sqlCommandToSqlServerApplication3 = new SqlCommand();
                sqlCommandToSqlServerApplication3.Connection = sqlConnectionSqlCE;
                sqlCommandToSqlServerApplication3.CommandType = CommandType.Text;

                sqlSearchString = "";
                // The name is bound as a parameter. If several groups share a name, only the first
                // row returned is used, and there is no ORDER BY.
                sqlSearchString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

                sqlCommandToSqlServerApplication3.CommandText = string.Format(sqlSearchString, this.Name);
                sqlCommandToSqlServerApplication3.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnectionSqlCE.Open();

                sqlDataReader = sqlCommandToSqlServerApplication3.ExecuteReader();

                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    reValue = sqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    reValue = "-1";
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                sqlConnectionSqlCE.Close();
            }
            return reValue;

            #endregion CustomerGroupID

            #endregion GetCustomerGroupID
        }
        /// <summary>
        /// Makes sure the customer has an active CustomerGroupPost link for each group ID in the
        /// array. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                #region AddCustomerGroup

                //Local
                SqlConnection sqlConnectionSqlCE = new SqlConnection();
                SqlCommand sqlCommandToSqlServerApplication;
                SqlCommand sqlCommandToSqlServerApplication2;
                string mboIdentityToBeReturned = "";
                string[] mstrMSExcuteNonQueryString;
                string[] mstrMSExcuteReadString;

                SqlDataReader sqlDataReader;
                SqlDataReader sqlDataReader2;

                //Connection
                sqlConnectionSqlCE = ConnectToDatabase(databaseConnection2);

                int intCount = 0;

                // The loop stops at the end of the array or at the first "" entry, matching the
                // padding from GetCustomerGroup. If customerID is "", no group is processed at
                // all.
                while (intCount < customerGroupID.Length && customerID != "" && customerGroupID[intCount] != "")
                {
                    // The post ID is reset for each group so that the previous group's link is
                    // never updated by mistake.
                    mboIdentityToBeReturned = "";

                    #region CustomerGroupPostID

                    try
                    {
                        sqlCommandToSqlServerApplication = new SqlCommand();
                        sqlCommandToSqlServerApplication.Connection = sqlConnectionSqlCE;
                        sqlCommandToSqlServerApplication.CommandType = CommandType.Text;

                        string sqlSearchString = "";
                        mstrMSExcuteReadString = new string[5];

                        mstrMSExcuteReadString[0] = "SELECT CustomerGroupPostID " +
                        "FROM CustomerGroupPost " +

                        "WHERE  CustomerGroupID = ";
                        mstrMSExcuteReadString[1] = "@CustomerGroupID";
                        mstrMSExcuteReadString[2] = " " +

                        "AND CustomerID = ";
                        mstrMSExcuteReadString[3] = "@CustomerID";
                        mstrMSExcuteReadString[4] = "";
                        sqlSearchString = string.Concat(mstrMSExcuteReadString);

                        sqlCommandToSqlServerApplication.CommandText = string.Format(sqlSearchString, this.Name);
                        sqlCommandToSqlServerApplication.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intCount] ?? "");
                        sqlCommandToSqlServerApplication.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConnectionSqlCE.Open();

                        sqlDataReader = sqlCommandToSqlServerApplication.ExecuteReader();

                        // An existing link's ID leads to the update branch. No row leaves "",
                        // which leads to an insert.
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            mboIdentityToBeReturned = sqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }

                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        // A SqlException stops the whole loop. The remaining groups are skipped
                        // and no log entry is written for this one, though finally still closes
                        // the connection first.
                        break;
                    }

                    finally
                    {
                        sqlConnectionSqlCE.Close();
                    }

                    #endregion CustomerGroupPostID
                    #region Insert

                    // A new link is inserted as active. Its identity is read back but not
                    // returned.
                    if (mboIdentityToBeReturned == "")
                    {
                        try
                        {
                            sqlCommandToSqlServerApplication2 = new SqlCommand();
                            sqlCommandToSqlServerApplication2.Connection = sqlConnectionSqlCE;
                            sqlCommandToSqlServerApplication2.CommandType = CommandType.Text;

                            string sqlCommandString = "";
                            mstrMSExcuteNonQueryString = new string[6];

                            mstrMSExcuteNonQueryString[0] = "INSERT INTO [CustomerGroupPost] " + "([Active],[CustomerGroupID],[CustomerID]) " + "VALUES('";
                            mstrMSExcuteNonQueryString[1] = "True', ";
                            mstrMSExcuteNonQueryString[2] = "@CustomerGroupID";
                            mstrMSExcuteNonQueryString[3] = ", ";
                            mstrMSExcuteNonQueryString[4] = "@CustomerID";
                            mstrMSExcuteNonQueryString[5] = "); select @@identity as IdentityNo6";
                            sqlCommandString = string.Concat(mstrMSExcuteNonQueryString);

                            sqlCommandToSqlServerApplication2.CommandText = string.Format(sqlCommandString, this.Name);
                            sqlCommandToSqlServerApplication2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intCount] ?? "");
                            sqlCommandToSqlServerApplication2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnectionSqlCE.Open();

                            sqlDataReader2 = sqlCommandToSqlServerApplication2.ExecuteReader();

                            string mboIdentityApplicationString = "";
                            if (sqlDataReader2.HasRows)
                            {
                                sqlDataReader2.Read();
                                mboIdentityApplicationString = sqlDataReader2["IdentityNo6"].ToString();
                            }
                        }

                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);
                            break;
                        }

                        finally
                        {
                            sqlConnectionSqlCE.Close();
                        }
                    }

                    #endregion Insert
                    #region Update

                    else
                    {
                        try
                        {
                            SqlCommand sqlCommandToSqlServerApplication3 = new SqlCommand();
                            sqlCommandToSqlServerApplication3.Connection = sqlConnectionSqlCE;
                            sqlCommandToSqlServerApplication3.CommandType = CommandType.Text;

                            string sqlUpdateString = "";
                            mstrMSExcuteReadString = new string[3];

                            //Update values
                            mstrMSExcuteReadString[0] = "UPDATE CustomerGroupPost SET Active = 'True' " + "WHERE CustomerGroupPostID = '";
                            // This ID is placed in quotes in the SQL text. Its value comes from
                            // the CustomerGroupPostID column read above, not from the caller.
                            mstrMSExcuteReadString[1] = mboIdentityToBeReturned;
                            mstrMSExcuteReadString[2] = "'";
                            sqlUpdateString = string.Concat(mstrMSExcuteReadString);

                            sqlCommandToSqlServerApplication3.CommandText = string.Format(sqlUpdateString, this.Name);
                            sqlConnectionSqlCE.Open();

                            // Reactivating an existing link sets Active to 'True' whether or not
                            // it was already active.
                            int intRowsAffected = sqlCommandToSqlServerApplication3.ExecuteNonQuery();
                        }

                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);
                            break;
                        }

                        finally
                        {
                            sqlConnectionSqlCE.Close();
                        }
                    }

                    // One log entry is written per group processed, recorded as an Update on the
                    // customer. InsertLogEntry may skip it depending on the user's log settings.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                    #endregion Update

                    intCount++;
                }
                #endregion AddCustomerGroup
            }
        }
        /// <summary>
        /// Records one SqlTransactionLog row when the user's settings allow logging for that
        /// transaction type. It returns the new identity as text, or "" if logging is off, nothing
        /// was returned or a SqlException occurred.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            #region InsertLogEntry, Variables

            // An empty id is stored as "-1". A null id is not changed here and is bound as ""
            // later.
            if (id == "")
            {
                id = "-1";
            }

            string[] stringArrayOCRStringOrder;

            // The boxed enum converts to its underlying number, which must fit in a short. That
            // number is both compared below and stored in the log row.
            short intLoggIdMBO = Convert.ToInt16(sqlTransactionType);

            // Each listed type is gated by its own flag on loggedInUser. Export and print selects
            // use LogExport and LogPrint, and any type not listed is always logged.
            if (intLoggIdMBO == (short)SqlTransactionType.Select)
            {
                if (loggedInUser.LogSelect == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.MultiSelect)
            {
                if (loggedInUser.LogMultiSelect == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.Update)
            {
                if (loggedInUser.LogUpdate == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.MultiUpdate)
            {
                if (loggedInUser.LogMultiUpdate == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.Insert)
            {
                if (loggedInUser.LogInsert == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.MultiInsert)
            {
                if (loggedInUser.LogMultiInsert == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.Delete)
            {
                if (loggedInUser.LogDelete == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.MultiDelete)
            {
                if (loggedInUser.LogMultiDelete == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.SelectAndExport)
            {
                if (loggedInUser.LogExport == false)
                {
                    return "";
                }
            }
            else if (intLoggIdMBO == (short)SqlTransactionType.SelectAndPrint)
            {
                if (loggedInUser.LogPrint == false)
                {
                    return "";
                }
            }

            //Local
            SqlConnection sqlConnectionSqlCE = new SqlConnection();
            SqlCommand sqlCommandToSqlServerApplication3;
            SqlDataReader sqlDataReader;
            string sqlCommandString, mboIdentityToBeReturned = "";
            DateTime nowTime;

            #endregion InsertLogEntry, Variables

            #region InsertLogEntry

            // Open connection and select
            sqlConnectionSqlCE = ConnectToDatabase(databaseConnection2);

            #region SqlTransactionLog

            sqlCommandToSqlServerApplication3 = new SqlCommand();
            sqlCommandToSqlServerApplication3.Connection = sqlConnectionSqlCE;
            sqlCommandToSqlServerApplication3.CommandType = CommandType.Text;

            sqlCommandString = "";
            stringArrayOCRStringOrder = new string[12];

            stringArrayOCRStringOrder[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
            stringArrayOCRStringOrder[1] = "@TableName";
            stringArrayOCRStringOrder[2] = ", ";
            stringArrayOCRStringOrder[3] = "@TableID";
            stringArrayOCRStringOrder[4] = ", '";
            // The type number and the timestamp are placed in the SQL text between quotes. Table
            // name, table ID and user name are bound as parameters.
            stringArrayOCRStringOrder[5] = intLoggIdMBO.ToString();
            stringArrayOCRStringOrder[6] = "', '";
            nowTime = DateTime.Now;
            stringArrayOCRStringOrder[7] = ConvertToSqlDateTime(nowTime);
            stringArrayOCRStringOrder[8] = "', ";
            stringArrayOCRStringOrder[9] = "@UserName";
            stringArrayOCRStringOrder[10] = "";
            // The trailing select returns @@identity as IdentityNo7, and the reader reads it into
            // the returned value.
            stringArrayOCRStringOrder[11] = "); select @@identity as IdentityNo7";
            sqlCommandString = string.Concat(stringArrayOCRStringOrder);

            sqlCommandToSqlServerApplication3.CommandText = string.Format(sqlCommandString, this.Name);
            sqlCommandToSqlServerApplication3.Parameters.AddWithValue("@TableName", table ?? "");
            sqlCommandToSqlServerApplication3.Parameters.AddWithValue("@TableID", id ?? "");
            sqlCommandToSqlServerApplication3.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
            try
            {
                sqlConnectionSqlCE.Open();
                sqlDataReader = sqlCommandToSqlServerApplication3.ExecuteReader();

                string mboIdentityApplicationString = "";
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    mboIdentityToBeReturned = sqlDataReader["IdentityNo7"].ToString();
                }
            }

            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }

            finally
            {
                sqlConnectionSqlCE.Close();
            }

            #endregion SqlTransactionLog

            return mboIdentityToBeReturned;

            #endregion InsertLogEntry
        }

        #endregion Methods
    }
}
