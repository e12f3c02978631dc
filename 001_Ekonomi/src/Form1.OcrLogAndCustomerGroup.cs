/*
 * Builds OCR payment reference numbers for bills, and records customer-group links and audit rows
 * in the database. XCreateOCR reads the customer's numbers and the active OCR profile for the
 * customer's company and the currency. It forces the parts to their lengths, orders them into up
 * to three slots and sizes a fill. GetOCRwoModCheck then assembles the body and an optional length
 * digit, and XCreateOCR appends a Luhn or GetMod11 check digit. AddCustomerGroup takes the
 * empty-padded ID arrays that GetCustomerGroup returns and calls InsertLogEntry after each link it
 * handles. Every method opens the ConnectToDatabase(databaseConnection2) connection per query,
 * closes it in finally, and reports SQL errors through SqlExceptionError instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.XPath;
using System.Management;
using System.DirectoryServices;
using System.Drawing.Imaging;
using BarcodeLib;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Returns the finished OCR number, or "" if either database lookup raises a SqlException.
        /// The result depends on the customer's stored numbers, the caller's billNumber and the
        /// profile settings.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // boolWork is always true, so every "== boolWork" test below only checks that the flag
            // is set.
            bool boolWork = true;
            SqlCommand cmd = default(SqlCommand);
            SqlConnection cnn = default(SqlConnection);
            SqlDataReader dtrDataReader = default(SqlDataReader);
            short shtIterate = 0;
            short shtArrayLength = 0;
            string strCustomerNumber = "";
            string strOrganisationNumber = "";
            string strControl = "";

            string strFillFromNumbers = "";
            string strMinMaxFill = "";
            string strThirdNumber = "";

            string strControl2;
            string strTemp1;
            bool boolOCRProfileCustomerNumber;
            bool boolOCRProfileBillNumber;
            bool boolOCRProfileOrganisationNumber;
            Int16 shtOCRProfileCustomerNumberOrder;
            Int16 shtOCRProfileBillNumberOrder;
            Int16 shtOCRProfileOrganisationNumberOrder;
            bool boolOCRProfileCustomerNumberLength;
            bool boolOCRProfileBillNumberLength;
            bool boolOCRProfileOrganisationNumberLength;
            Int16 shtOCRProfileCustomerNumberLengthInt;
            Int16 shtOCRProfileBillNumberLengthInt;
            Int16 shtOCRProfileOrganisationNumberLengthInt;
            Int16 shtLengthMin;
            string strStartFill;
            string strFill;
            Int16 shtMaxLenthStartPositionStart;
            Int16 shtFillLength;
            Int16 shtCheckDigits;
            bool boolRandomFill;
            bool boolCheckLength;
            bool boolCheckModulus;
            Int16 shtModulus;
            // Both queries share this one connection: each try block opens it and its finally
            // closes it, so the second Open works only because the first block closed it.
            cnn = ConnectToDatabase(databaseConnection2);
            strControl = "";
            strControl2 = "";
            strTemp1 = "";
            strCustomerNumber = "";
            strOrganisationNumber = "";
            try
            {
                using (cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    strControl = "";
                    // When no customer row matches, both numbers stay empty. With a length rule
                    // on, an empty number becomes all zeros of the configured length.
                    strControl = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                    cmd.CommandText = string.Format(strControl, this.Name);
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cnn.Open();
                    // HasRows is checked before Read, so a missing customer leaves the numbers
                    // empty instead of failing on the column access.
                    dtrDataReader = cmd.ExecuteReader();
                    if (dtrDataReader.HasRows == true)
                    {
                        dtrDataReader.Read();
                        strCustomerNumber = dtrDataReader["CustomerNumber"].ToString();
                        strOrganisationNumber = dtrDataReader["OrganisationNumber"].ToString();
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                // A failed customer lookup ends the method here, so the profile query never runs
                // and the caller gets no number.
                return "";
            }
            finally
            {
                cnn.Close();
            }
            // Fallback profile used when no OCRProfile row matches: only the bill number, in slot
            // 1, with no length rules. Minimum length is 5 and maximum 12, the fill is zeros at
            // the end, and there is no length or check digit.
            boolOCRProfileCustomerNumber = false;
            boolOCRProfileBillNumber = true;
            boolOCRProfileOrganisationNumber = false;
            shtOCRProfileCustomerNumberOrder = 0;
            shtOCRProfileBillNumberOrder = 1;
            shtOCRProfileOrganisationNumberOrder = 0;
            boolOCRProfileCustomerNumberLength = false;
            boolOCRProfileBillNumberLength = false;
            boolOCRProfileOrganisationNumberLength = false;
            shtOCRProfileCustomerNumberLengthInt = 5;
            shtOCRProfileBillNumberLengthInt = 5;
            shtOCRProfileOrganisationNumberLengthInt = 5;
            shtLengthMin = 5;
            shtArrayLength = 12;
            strStartFill = "";
            // Fill template; later it is cut to the needed fill length or padded on the right with
            // zeros.
            strFill = "000000000000000";
            shtMaxLenthStartPositionStart = 0;
            boolRandomFill = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            shtModulus = 0;
            try
            {
                using (cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    strControl = "";
                    string[] arrControl = new string[6];
                    // A profile qualifies only if the profile, its company link and its currency
                    // link are all active. The currency must match, and the customer must belong
                    // to the linked company. If several profiles qualify, only the first row
                    // returned is used.
                    arrControl[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE ";
                    arrControl[1] = " OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ";
                    arrControl[2] = "@Currency";
                    arrControl[3] = " AND Customer.CustomerID = ";
                    arrControl[4] = "@CustomerID";
                    arrControl[5] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                    strControl = (arrControl[0] + arrControl[1] + arrControl[2] + arrControl[3] + arrControl[4] + arrControl[5]);
                    cmd.CommandText = string.Format(strControl, this.Name);
                    cmd.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cnn.Open();
                    dtrDataReader = cmd.ExecuteReader();
                    // Without a matching profile the fallback values above remain, so a number is
                    // still produced.
                    if (dtrDataReader.HasRows == true)
                    {
                        dtrDataReader.Read();
                        // Bit columns come back as "True" or "False" text, which Convert.ToBoolean
                        // parses; every value read here overrides the fallback.
                        boolOCRProfileCustomerNumber = Convert.ToBoolean(dtrDataReader["CustomerNumber"].ToString());
                        boolOCRProfileBillNumber = Convert.ToBoolean(dtrDataReader["BillNumber"].ToString());
                        boolOCRProfileOrganisationNumber = Convert.ToBoolean(dtrDataReader["OrganisationNumber"].ToString());
                        shtOCRProfileCustomerNumberOrder = Convert.ToInt16(dtrDataReader["CustomerNumberOrder"].ToString());
                        shtOCRProfileBillNumberOrder = Convert.ToInt16(dtrDataReader["BillNumberOrder"].ToString());
                        shtOCRProfileOrganisationNumberOrder = Convert.ToInt16(dtrDataReader["OrganisationNumberOrder"].ToString());
                        boolOCRProfileCustomerNumberLength = Convert.ToBoolean(dtrDataReader["CustomerNumberLength"].ToString());
                        boolOCRProfileBillNumberLength = Convert.ToBoolean(dtrDataReader["BillNumberLength"].ToString());
                        boolOCRProfileOrganisationNumberLength = Convert.ToBoolean(dtrDataReader["OrganisationNumberLength"].ToString());
                        shtOCRProfileCustomerNumberLengthInt = Convert.ToInt16(dtrDataReader["CustomerNumberLengthInt"].ToString());
                        shtOCRProfileBillNumberLengthInt = Convert.ToInt16(dtrDataReader["BillNumberLengthInt"].ToString());
                        shtOCRProfileOrganisationNumberLengthInt = Convert.ToInt16(dtrDataReader["OrganisationNumberLengthInt"].ToString());
                        shtLengthMin = Convert.ToInt16(dtrDataReader["LengthMin"].ToString());
                        // LengthMax is kept in shtArrayLength and caps the assembled body in
                        // GetOCRwoModCheck.
                        shtArrayLength = Convert.ToInt16(dtrDataReader["LengthMax"].ToString());
                        strStartFill = dtrDataReader["StartFill"].ToString();
                        strFill = dtrDataReader["Fill"].ToString();
                        // FillPosition is passed on as intFillPosition and decides where
                        // GetOCRwoModCheck places the fill.
                        shtMaxLenthStartPositionStart = Convert.ToInt16(dtrDataReader["FillPosition"].ToString());
                        boolRandomFill = Convert.ToBoolean(dtrDataReader["FillRandom"].ToString());
                        boolCheckLength = Convert.ToBoolean(dtrDataReader["CheckLength"].ToString());
                        boolCheckModulus = Convert.ToBoolean(dtrDataReader["CheckModulus"].ToString());
                        shtModulus = Convert.ToInt16(dtrDataReader["Modulus"].ToString());
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                return "";
            }
            finally
            {
                cnn.Close();
            }
            // Each slot starts empty, so a slot that no enabled part claims adds nothing to the
            // number.
            strFillFromNumbers = "";
            strMinMaxFill = strFillFromNumbers;
            strThirdNumber = strFillFromNumbers;
            // With a length rule on, the number is forced to exactly its configured length: longer
            // values keep their rightmost characters and shorter ones are left-padded with zeros.
            // Example with length 5: "1234567" becomes "34567" and "42" becomes "00042".
            if (boolOCRProfileCustomerNumberLength == boolWork)
            {
                if (strCustomerNumber.Length > shtOCRProfileCustomerNumberLengthInt)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - shtOCRProfileCustomerNumberLengthInt, shtOCRProfileCustomerNumberLengthInt);
                }
                else if (strCustomerNumber.Length < shtOCRProfileCustomerNumberLengthInt)
                {
                    strTemp1 = "";
                    short shtPadCount = 0;
                    // The do-while adds one zero per missing character, so "42" takes three passes
                    // for length 5. The outer test stops the loop from adding a zero when nothing
                    // is missing.
                    if (0 < shtOCRProfileCustomerNumberLengthInt - strCustomerNumber.Length)
                    {
                        do
                        {
                            strTemp1 = strTemp1 + "0";
                            shtPadCount = Convert.ToInt16(shtPadCount + 1);
                        } while (shtPadCount < shtOCRProfileCustomerNumberLengthInt - strCustomerNumber.Length);
                    }
                    strCustomerNumber = strTemp1 + strCustomerNumber;
                }
            }
            // Same rule for the bill number; only the local copy of the argument changes.
            if (boolOCRProfileBillNumberLength == boolWork)
            {
                if (billNumber.Length > shtOCRProfileBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - shtOCRProfileBillNumberLengthInt, shtOCRProfileBillNumberLengthInt);
                }
                else if (billNumber.Length < shtOCRProfileBillNumberLengthInt)
                {
                    strTemp1 = "";
                    short shtPadCount = 0;
                    if (0 < shtOCRProfileBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            strTemp1 = strTemp1 + "0";
                            shtPadCount = Convert.ToInt16(shtPadCount + 1);
                        } while (shtPadCount < shtOCRProfileBillNumberLengthInt - billNumber.Length);
                    }
                    billNumber = strTemp1 + billNumber;
                }
            }
            // Same rule for the organisation number.
            if (boolOCRProfileOrganisationNumberLength == boolWork)
            {
                if (strOrganisationNumber.Length > shtOCRProfileOrganisationNumberLengthInt)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - shtOCRProfileOrganisationNumberLengthInt, shtOCRProfileOrganisationNumberLengthInt);
                }
                else if (strOrganisationNumber.Length < shtOCRProfileOrganisationNumberLengthInt)
                {
                    strTemp1 = "";
                    short shtPadCount = 0;
                    if (0 < shtOCRProfileOrganisationNumberLengthInt - strOrganisationNumber.Length)
                    {
                        do
                        {
                            strTemp1 = strTemp1 + "0";
                            shtPadCount = Convert.ToInt16(shtPadCount + 1);
                        } while (shtPadCount < shtOCRProfileOrganisationNumberLengthInt - strOrganisationNumber.Length);
                    }
                    strOrganisationNumber = strTemp1 + strOrganisationNumber;
                }
            }
            // Slot 1 (strMinMaxFill) takes the first enabled part with order 1, tested in the
            // order customer, bill, organisation. If two parts share an order, the earlier one
            // wins and the other is left out.
            if (boolOCRProfileCustomerNumber == boolWork && shtOCRProfileCustomerNumberOrder == 1)
            {
                strMinMaxFill = strCustomerNumber;
            }
            else if (boolOCRProfileBillNumber == boolWork && shtOCRProfileBillNumberOrder == 1)
            {
                strMinMaxFill = billNumber;
            }
            else if (boolOCRProfileOrganisationNumber == boolWork && shtOCRProfileOrganisationNumberOrder == 1)
            {
                strMinMaxFill = strOrganisationNumber;
            }
            // Slot 2 (strFillFromNumbers) is filled with the same priority. A part whose order is
            // 0 or above 3 never lands in any slot.
            if (boolOCRProfileCustomerNumber == boolWork && shtOCRProfileCustomerNumberOrder == 2)
            {
                strFillFromNumbers = strCustomerNumber;
            }
            else
            {
                if (boolOCRProfileBillNumber == boolWork && shtOCRProfileBillNumberOrder == 2)
                {
                    strFillFromNumbers = billNumber;
                }
                else if (boolOCRProfileOrganisationNumber == boolWork && shtOCRProfileOrganisationNumberOrder == 2)
                {
                    strFillFromNumbers = strOrganisationNumber;
                }
            }
            // Slot 3 (strThirdNumber) is filled with the same priority.
            if (boolOCRProfileCustomerNumber == boolWork && shtOCRProfileCustomerNumberOrder == 3)
            {
                strThirdNumber = strCustomerNumber;
            }
            else if (boolOCRProfileBillNumber == boolWork && shtOCRProfileBillNumberOrder == 3)
            {
                strThirdNumber = billNumber;
            }
            else if (boolOCRProfileOrganisationNumber == boolWork && shtOCRProfileOrganisationNumberOrder == 3)
            {
                strThirdNumber = strOrganisationNumber;
            }
            // Each slot goes through GetIntFromString and is emptied if CheckIntString rejects it.
            // A failing part therefore drops out of the number rather than stopping the method.
            strMinMaxFill = GetIntFromString(strMinMaxFill);
            strFillFromNumbers = GetIntFromString(strFillFromNumbers);
            strThirdNumber = GetIntFromString(strThirdNumber);
            if (!CheckIntString(strMinMaxFill))
            {
                strMinMaxFill = "";
            }
            if (!CheckIntString(strFillFromNumbers))
            {
                strFillFromNumbers = "";
            }
            if (!CheckIntString(strThirdNumber))
            {
                strThirdNumber = "";
            }
            // Combined length of the three slots; with the start fill added it is the content
            // length before fill and check digits.
            int shtStartArrayLength = strFillFromNumbers.Length + strThirdNumber.Length + strMinMaxFill.Length;
            Int16 shtTotalLength = Convert.ToInt16(strStartFill.Length + shtStartArrayLength);
            // shtCheckDigits counts the digits to be appended: one for the length check and one
            // for the modulus check, so 0, 1 or 2.
            shtCheckDigits = Convert.ToInt16(0);
            short shtLengthDigit;
            if (boolCheckLength != boolWork)
            {
                shtLengthDigit = shtCheckDigits;
            }
            else
            {
                shtLengthDigit = Convert.ToInt16(1);
            }
            shtCheckDigits = shtLengthDigit;
            if (boolCheckModulus == boolWork)
            {
                shtCheckDigits = Convert.ToInt16(shtCheckDigits + 1);
            }
            // The fill covers whatever LengthMin still needs. Example: a 2-character start fill,
            // parts of 6 and 4 digits, both checks on and LengthMin 16 give 16 - (2 + 12) = 2 fill
            // characters. That makes a 14-character body, and 16 characters once both digits are
            // appended.
            shtFillLength = (Int16)(shtLengthMin - (Int16)(shtCheckDigits + shtTotalLength));
            if (shtFillLength > 0)
            {
                if (!boolRandomFill)
                {
                    // A fixed fill shorter than needed is extended with zeros on the right. A
                    // longer one keeps only its leading characters, so the default 15 zeros become
                    // "00" for a fill length of 2.
                    if (shtFillLength > strFill.Length)
                    {
                        if (0 < shtFillLength - strFill.Length)
                        {
                            do
                            {
                                strFill = strFill + "0";
                            } while (strFill.Length < shtFillLength);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, shtFillLength);
                    }
                }
                else
                {
                    // Random fill discards the template and builds shtFillLength digits, each from
                    // randNum.Next(0, 9).
                    strFill = "";
                    short shtRandomCount = 0;
                    if (0 < shtFillLength)
                    {
                        do
                        {
                            int intRandomDigit = randNum.Next(0, 9);
                            strFill = strFill + intRandomDigit.ToString();
                            shtRandomCount = Convert.ToInt16(shtRandomCount + 1);
                        } while (shtRandomCount < shtFillLength);
                    }
                }
            }
            else
            {
                // A fill length of zero or less means the content already reaches LengthMin, so no
                // fill is added.
                strFill = "";
            }
            // Builds the body with room reserved for the check digits against LengthMax. The
            // length digit, if enabled, is already appended; the modulus digit is added below.
            strControl = GetOCRwoModCheck(strStartFill, strMinMaxFill, strFillFromNumbers, strThirdNumber, shtArrayLength, strFill, shtMaxLenthStartPositionStart, boolCheckLength, boolCheckModulus);
            if (boolCheckModulus == boolWork)
            {
                // Modulus 0 appends GetLuhn's digit to the body; modulus 1 uses GetMod11.
                if (shtModulus == 0)
                {
                    strControl = strControl + GetLuhn(strControl);
                }
                else if (shtModulus == 1)
                {
                    strControl2 = GetMod11(strControl);
                    // When GetMod11 yields "X", a non-digit, one digit of the body is changed and
                    // the check is recomputed. If there is fill, its last digit goes up by one,
                    // with 9 wrapping to 0, and the body is rebuilt; for example, fill "07"
                    // becomes "08".
                    if (strControl2 == "X")
                    {
                        if (strFill.Length > 0)
                        {
                            shtIterate = Convert.ToInt16(Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1)) + 1);
                            shtIterate = Convert.ToInt16((shtIterate <= 9 ? shtIterate : 0));
                            strFill = strFill.Substring(0, strFill.Length - 1) + shtIterate;
                            // Rebuilt with the modulus flag true, the same reservation the first
                            // build used, because this branch runs only when boolCheckModulus is
                            // set.
                            strControl = GetOCRwoModCheck(strStartFill, strMinMaxFill, strFillFromNumbers, strThirdNumber, shtArrayLength, strFill, shtMaxLenthStartPositionStart, boolCheckLength, true);
                        }
                        else
                        {
                            // Without fill, the digit three places from the end is bumped the same
                            // way, and the last two characters are kept as they are.
                            shtIterate = Convert.ToInt16(Convert.ToInt16(strControl.Substring(strControl.Length - 3, 1)) + 1);
                            shtIterate = Convert.ToInt16((shtIterate <= 9 ? shtIterate : 0));
                            strControl = strControl.Substring(0, strControl.Length - 3) + shtIterate + strControl.Substring(strControl.Length - 2, 2);
                        }
                        // The check is recomputed for the changed body, and whatever GetMod11
                        // returns is appended.
                        strControl2 = GetMod11(strControl);
                    }
                    // In this branch the check digit is appended after the body and any length
                    // digit, so it ends the number.
                    strControl = strControl + strControl2;
                }
            }
            // With both checks off, the result is just the body from GetOCRwoModCheck, cut to
            // LengthMax.
            return strControl;
        }

        /// <summary>
        /// Joins the start fill, the three slot strings and the fill in the order set by
        /// intFillPosition. It then trims the result to the length left after reserving check
        /// positions, and appends the length digit when boolCheckLength is set. The start fill
        /// always comes first.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, Int16 intLengthMax, string strFill, Int16 intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool boolWork = true;
            string strNumber = "";
            short shtNumber = 0;
            // Fill placement: 0 puts it after the third slot, 1 right after the start fill, 2
            // after the first slot and 3 after the second. Any other value leaves the body empty.
            if (intFillPosition == 0)
            {
                strNumber = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                strNumber = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                strNumber = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                strNumber = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            // Each enabled check reserves one position from intLengthMax. Example: LengthMax 12
            // with both checks leaves 10 for the body; with the length digit and the modulus digit
            // the total is 12.
            if (boolCheckLength == boolWork)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (boolCheckModulus == boolWork)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so whatever comes last in the chosen order
            // is lost first.
            if (strNumber.Length > intLengthMax)
            {
                strNumber = strNumber.Substring(0, intLengthMax);
            }
            if (boolCheckLength == boolWork)
            {
                // The length digit is built from the final total length, counting itself and the
                // modulus digit if that check is on. Example: a 14-character body with both checks
                // gives 16, so "6" is appended. A 7-character body with only the length check
                // gives 8.
                shtNumber = Convert.ToInt16(strNumber.Length + 1);
                if (boolCheckModulus == boolWork)
                {
                    shtNumber = Convert.ToInt16(shtNumber + 1);
                }
                // Every branch takes the last character of the number's text, so only its units
                // digit is ever appended.
                if (shtNumber < 10)
                {
                    strNumber = strNumber + Convert.ToString(Convert.ToInt16(shtNumber));
                }
                else if (shtNumber < 100)
                {
                    strNumber = strNumber + Convert.ToString(Convert.ToInt16(shtNumber)).Substring(1, 1);
                }
                else if (shtNumber < 1000)
                {
                    strNumber = strNumber + Convert.ToString(Convert.ToInt16(shtNumber)).Substring(2, 1);
                }
                else if (shtNumber < 10000)
                {
                    strNumber = strNumber + Convert.ToString(Convert.ToInt16(shtNumber)).Substring(3, 1);
                }
                else if (shtNumber < 100000)
                {
                    strNumber = strNumber + Convert.ToString(Convert.ToInt16(shtNumber)).Substring(4, 1);
                }
            }
            return strNumber;
        }

        /// <summary>
        /// Writes a Log row with the title, text, current time and logged-in user name. Returns the
        /// new row's identity as text, or "" when the insert raises a SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection cnn = default(SqlConnection);
            SqlCommand cmd = default(SqlCommand);
            SqlDataReader dtrReader = default(SqlDataReader);
            string strControl = "";
            DateTime dtmDate = default(DateTime);
            string retVal = "";
            cnn = ConnectToDatabase(databaseConnection2);
            try
            {
                using (cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    dtmDate = DateTime.Now;
                    strControl = "";
                    string[] arrControl = new string[9];
                    // Title, text and user name are parameters. The timestamp is formatted by
                    // ConvertToSqlDateTime and placed between quotes as a literal. The trailing
                    // select returns the new identity in the same round trip.
                    arrControl[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                    arrControl[1] = "@Title";
                    arrControl[2] = ", ";
                    arrControl[3] = "@Text";
                    arrControl[4] = ", '";
                    arrControl[5] = this.ConvertToSqlDateTime(dtmDate);
                    arrControl[6] = "', ";
                    arrControl[7] = "@UserName";
                    arrControl[8] = "); select @@identity as IdentityNo5";
                    strControl = arrControl[0] + arrControl[1] + arrControl[2] + arrControl[3] + arrControl[4] + arrControl[5] + arrControl[6] + arrControl[7] + arrControl[8];
                    cmd.CommandText = string.Format(strControl, this.Name);
                    // LimitLength caps the title at 50 characters and the text at 99999, and turns
                    // null into "".
                    cmd.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                    cmd.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                    cmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    cnn.Open();
                    dtrReader = cmd.ExecuteReader();
                    // retVal stays "" when no identity row comes back.
                    if (dtrReader.HasRows)
                    {
                        dtrReader.Read();
                        retVal = dtrReader["IdentityNo5"].ToString();
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                return "";
            }
            finally
            {
                cnn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns "" for null, the first maxLength characters when the value is longer, and
        /// otherwise the value unchanged. Example: "abcdef" with maxLength 4 gives "abcd".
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
        /// Returns the IDs of active customer groups that match the extra filter, as strings in an
        /// array whose unused slots are "". AddCustomerGroup treats the first "" as the end of the
        /// list.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection cnn = default(SqlConnection);
            SqlCommand cmd = default(SqlCommand);
            SqlDataReader dtrDataReader = default(SqlDataReader);
            string[] retVal = null;
            string tempString = "";
            Int32 intAdd = 0;
            cnn = ConnectToDatabase(databaseConnection2);
            // Starts with 10 slots, each set to "" so that unfilled slots read as empty rather
            // than null.
            retVal = new string[10];
            short shtClear = 0;
            if (0 < retVal.Length)
            {
                do
                {
                    retVal[shtClear] = "";
                    shtClear = Convert.ToInt16(shtClear + 1);
                } while (shtClear < retVal.Length);
            }
            try
            {
                using (cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    tempString = "";
                    // sqlString is appended verbatim after the Active filter. It must be a valid
                    // continuation, such as an AND condition or an ORDER BY clause, or "" for all
                    // active groups.
                    tempString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                    cmd.CommandText = string.Format(tempString, this.Name);
                    cnn.Open();
                    dtrDataReader = cmd.ExecuteReader();
                    // intAdd counts the stored IDs and is always the next free slot.
                    intAdd = 0;
                    if (dtrDataReader.HasRows)
                    {
                        while (dtrDataReader.Read())
                        {
                            // When every slot is in use, IncreaseStringArray(retVal, 10) replaces
                            // the array before the next ID is stored.
                            if (intAdd >= retVal.Length)
                            {
                                retVal = IncreaseStringArray(retVal, 10);
                            }
                            retVal[intAdd] = dtrDataReader["CustomerGroupID"].ToString();
                            intAdd++;
                        }
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                // On a SQL error the IDs read so far are returned, so callers still get an array
                // rather than null.
                SqlExceptionError(SqlEx);
                return retVal;
            }
            finally
            {
                cnn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns the ID of the group with the given name, "-1" when no group has that name, and
        /// "" when the query fails. If names repeat, the first row returned wins.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection cnn = default(SqlConnection);
            SqlCommand cmd = default(SqlCommand);
            SqlDataReader dtrReader = default(SqlDataReader);
            string retVal = "";
            cnn = ConnectToDatabase(databaseConnection2);
            retVal = "";
            try
            {
                using (cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    string tempString;
                    tempString = "";
                    tempString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                    cmd.CommandText = string.Format(tempString, this.Name);
                    cmd.Parameters.AddWithValue("@Name", name ?? "");
                    cnn.Open();
                    dtrReader = cmd.ExecuteReader();
                    if (dtrReader.HasRows)
                    {
                        dtrReader.Read();
                        retVal = dtrReader["CustomerGroupID"].ToString();
                    }
                    else
                    {
                        // "-1" lets callers tell "not found" apart from a failed query, which
                        // returns "".
                        retVal = "-1";
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                return "";
            }
            finally
            {
                cnn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Links the customer to each group in customerGroupID, reactivating link rows that already
        /// exist and inserting missing ones as active. An Update entry on the Customer table is
        /// logged for each group handled. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection cnn = default(SqlConnection);
                cnn = ConnectToDatabase(databaseConnection2);
                Int32 intAdd = 0;
                SqlCommand cmd = default(SqlCommand);
                SqlCommand cmd2 = default(SqlCommand);
                SqlCommand cmd3 = default(SqlCommand);
                SqlDataReader dtrReader = default(SqlDataReader);
                SqlDataReader dtrReader2 = default(SqlDataReader);
                string tempString;
                string strGroupPostID;
                string sgp;
                // A SqlException in any step breaks out of the loop, skipping the remaining groups
                // and the log entry for the failing one.
                while (intAdd < customerGroupID.Length)
                {
                    // The loop ends at the first empty group ID, which matches the "" padding
                    // GetCustomerGroup leaves after its last ID. An empty customerID ends it
                    // before any work.
                    if (customerID == "" || customerGroupID[intAdd] == "")
                    {
                        break;
                    }
                    strGroupPostID = "";
                    try
                    {
                        using (cmd = new SqlCommand())
                        {
                            cmd.Connection = cnn;
                            cmd.CommandType = CommandType.Text;
                            tempString = "";
                            string[] arrToString = new string[4];
                            arrToString[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = ";
                            arrToString[1] = "@CustomerGroupID";
                            arrToString[2] = " AND CustomerID = ";
                            arrToString[3] = "@CustomerID";
                            tempString = arrToString[0] + arrToString[1] + arrToString[2] + arrToString[3];
                            cmd.CommandText = string.Format(tempString, this.Name);
                            cmd.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intAdd] ?? "");
                            cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            cnn.Open();
                            dtrReader = cmd.ExecuteReader();
                            // strGroupPostID stays "" when no link row exists, which sends control
                            // to the insert branch below.
                            if (dtrReader.HasRows)
                            {
                                dtrReader.Read();
                                strGroupPostID = dtrReader["CustomerGroupPostID"].ToString();
                            }
                        }
                    }
                    catch (SqlException SqlEx)
                    {
                        SqlExceptionError(SqlEx);
                        break;
                    }
                    finally
                    {
                        // Closing here lets the insert or update below reopen the same connection.
                        cnn.Close();
                    }
                    if (strGroupPostID == "")
                    {
                        try
                        {
                            using (cmd2 = new SqlCommand())
                            {
                                cmd2.Connection = cnn;
                                cmd2.CommandType = CommandType.Text;
                                tempString = "";
                                string[] arrToString2 = new string[6];
                                // New links are created already active, with both IDs passed as
                                // parameters.
                                arrToString2[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                                arrToString2[1] = "True', ";
                                arrToString2[2] = "@CustomerGroupID";
                                arrToString2[3] = ", ";
                                arrToString2[4] = "@CustomerID";
                                arrToString2[5] = "); select @@identity as IdentityNo6";
                                tempString = arrToString2[0] + arrToString2[1] + arrToString2[2] + arrToString2[3] + arrToString2[4] + arrToString2[5];
                                cmd2.CommandText = string.Format(tempString, this.Name);
                                cmd2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intAdd] ?? "");
                                cmd2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                                cnn.Open();
                                dtrReader2 = cmd2.ExecuteReader();
                                sgp = "";
                                if (dtrReader2.HasRows)
                                {
                                    dtrReader2.Read();
                                    sgp = dtrReader2["IdentityNo6"].ToString();
                                }
                            }
                        }
                        catch (SqlException SqlEx)
                        {
                            SqlExceptionError(SqlEx);
                            break;
                        }
                        finally
                        {
                            cnn.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            using (cmd3 = new SqlCommand())
                            {
                                cmd3.Connection = cnn;
                                cmd3.CommandType = CommandType.Text;
                                tempString = "";
                                // Reactivates the existing link, so a link that was deactivated
                                // earlier is restored instead of duplicated.
                                tempString = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                                cmd3.CommandText = string.Format(tempString, this.Name);
                                cmd3.Parameters.AddWithValue("@CustomerGroupPostID", strGroupPostID);
                                cnn.Open();
                                int count = cmd3.ExecuteNonQuery();
                            }
                        }
                        catch (SqlException SqlEx)
                        {
                            SqlExceptionError(SqlEx);
                            break;
                        }
                        finally
                        {
                            cnn.Close();
                        }
                    }
                    // Runs once per group after either branch succeeds; InsertLogEntry may still
                    // skip writing, depending on the user's LogUpdate flag.
                    this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    intAdd++;
                }
            }
        }

        /// <summary>
        /// Writes an audit row to SqlTransactionLog for a table, row ID and transaction type,
        /// unless the logged-in user's flag for that type is off. Returns the new identity, or ""
        /// when the write is skipped or fails.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as "-1"; a null ID reaches the parameter as "".
            if (id == "")
            {
                id = "-1";
            }
            SqlCommand cmd = default(SqlCommand);
            SqlDataReader dtrReader = default(SqlDataReader);
            SqlConnection cnn = default(SqlConnection);
            string retVal = "";
            // The enum is converted to its numeric value, which both selects the user flag below
            // and is written to the SqlTransactionType column.
            short shtSqlTransactionType = Convert.ToInt16(sqlTransactionType);

            // Each listed type returns "" early when the matching loggedInUser flag is false.
            // Values not listed fall to the default and are always logged.
            switch (shtSqlTransactionType)
            {
                case (short)(SqlTransactionType.Select):
                    if (!(loggedInUser.LogSelect))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.MultiSelect):
                    if (!(loggedInUser.LogMultiSelect))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.Update):
                    if (!(loggedInUser.LogUpdate))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.MultiUpdate):
                    if (!(loggedInUser.LogMultiUpdate))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.Insert):
                    if (!(loggedInUser.LogInsert))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.MultiInsert):
                    if (!(loggedInUser.LogMultiInsert))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.Delete):
                    if (!(loggedInUser.LogDelete))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.MultiDelete):
                    if (!(loggedInUser.LogMultiDelete))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.Export):
                    if (!(loggedInUser.LogExport))
                    {
                        return "";
                    }
                    break;
                case (short)(SqlTransactionType.Print):
                    if (!(loggedInUser.LogPrint))
                    {
                        return "";
                    }
                    break;

                default:
                    break;
            }
            cnn = ConnectToDatabase(databaseConnection2);
            string strID;
            strID = "";
            try
            {
                using (cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    strID = "";
                    string[] arrID = new string[12];
                    arrID[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                    arrID[1] = "@TableName";
                    arrID[2] = ", ";
                    arrID[3] = "@TableID";
                    arrID[4] = ", '";
                    // The type number and the timestamp are embedded as quoted literals; table
                    // name, ID and user name are passed as parameters.
                    arrID[5] = shtSqlTransactionType.ToString();
                    arrID[6] = "', '";
                    DateTime dtmDate = DateTime.Now;
                    arrID[7] = this.ConvertToSqlDateTime(dtmDate);
                    arrID[8] = "', ";
                    arrID[9] = "@UserName";
                    arrID[10] = ")";
                    arrID[11] = "; select @@identity as IdentityNo7";
                    strID = arrID[0] + arrID[1] + arrID[2] + arrID[3] + arrID[4] + arrID[5] + arrID[6] + arrID[7] + arrID[8] + arrID[9] + arrID[10] + arrID[11];
                    cmd.CommandText = string.Format(strID, this.Name);
                    cmd.Parameters.AddWithValue("@TableName", table ?? "");
                    cmd.Parameters.AddWithValue("@TableID", id ?? "");
                    cmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    cnn.Open();
                    dtrReader = cmd.ExecuteReader();
                    // retVal stays "" when no identity row comes back.
                    if (dtrReader.HasRows)
                    {
                        dtrReader.Read();
                        retVal = dtrReader["IdentityNo7"].ToString();
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                return "";
            }
            finally
            {
                cnn.Close();
            }
            return retVal;
        }

    }
}
