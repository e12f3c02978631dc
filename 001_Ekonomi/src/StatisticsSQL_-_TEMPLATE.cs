/*
 * Builds OCR reference strings from a bill number and writes log and audit rows, each method
 * getting a connection from ConnectToDatabase(databaseConnection2) and opening and closing it
 * around every command. XCreateOCR reads the customer's numbers and the active OCR profile for the
 * customer's company and currency. It then shapes and orders up to three digit segments and pads
 * them with fill digits. GetOCRwoModCheck joins the parts and adds the length digit, and
 * XCreateOCR appends the check digit. AddCustomerGroup takes ID arrays like those GetCustomerGroup
 * returns, stops at the first empty entry, and records each change through InsertLogEntry. Every
 * SqlException goes to SqlExceptionError, and the method then returns an empty or partial result
 * instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsSQL : Form
    {
        /// <summary>
        /// Returns the OCR reference for billNumber, or "" if either lookup raises a SqlException.
        /// Two queries run in order on the same connection: first the customer's CustomerNumber and
        /// OrganisationNumber, then the profile settings. Both must finish before any segment is
        /// shaped, because the profile decides which numbers are used, their widths and their
        /// order.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;
            SqlConnection connection = new SqlConnection();
            SqlDataReader reader;
            string ocrString1, ocrString2, ocrString3, strCustomerNumber, strOrgNumber, strFinalOcrString;
            short intFillLength, intLengthInt1, intLengthInt2, intLengthInt3;
            string strTemp = "";
            SqlConnection connection1 = ConnectToDatabase(databaseConnection2);
            // Customer and organisation numbers start as "", so a customer with no row yields
            // empty segments rather than failing later.
            strCustomerNumber = strTemp;
            strOrgNumber = strTemp;
            short i;
            SqlCommand command;
            bool boolCustomerNumber, boolCheckLength;
            string strSql;
            short intCustomerNumberOrder, intBillNumberOrder, intOrgNumberOrder;
            bool boolBillNumber, boolOrgNumber;
            SqlDataReader reader1;
            SqlCommand command1;
            short intModulus;
            string modCheck;
            short intModCheck;
            short intModResult;
            string strFill;
            short intFillPosition;
            string strStart;
            short intLengthMax;
            short intLengthMin;
            bool boolCheckModulus;
            bool boolFillRandom;
            bool boolOrgNumberLength;
            bool boolBillNumberLength;
            string strOrgNumberLengthInt;
            string strBillNumberLengthInt;
            string strCustomerNumberLengthInt;
            bool boolCustomerNumberLength;
            int intOrderZero;
            int intOcrLength;
            try
            {
                command1 = new SqlCommand();
                command1.Connection = connection1;
                command1.CommandType = CommandType.Text;
                strSql = "";
                strSql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                command1.Parameters.AddWithValue("@CustomerID", customerID);
                // The SQL has no {0} placeholder, so string.Format returns it unchanged and
                // this.Name has no effect. A literal brace added to any of the SQL strings in
                // these methods would make Format throw a FormatException.
                command1.CommandText = string.Format(strSql, this.Name);
                // connection1 is closed in finally and then opened again for the profile query,
                // which a closed SqlConnection allows.
                connection1.Open();
                reader1 = command1.ExecuteReader();
                // When no customer row exists, both numbers stay "", and any segment built from
                // them ends up empty in the reference.
                if (reader1.HasRows)
                {
                    reader1.Read();
                    strCustomerNumber = reader1["CustomerNumber"].ToString();
                    strOrgNumber = reader1["OrganisationNumber"].ToString();
                }
            }

            catch (SqlException e)
            {
                // A failed customer query ends the method with "", so no profile is read.
                SqlExceptionError(e);
                return "";
            }

            finally
            {
                connection1.Close();
            }

            // These defaults apply when no active profile matches: only the bill number, placed
            // first and unpadded, a minimum length of 5 and a maximum of 12, fifteen zero fill
            // characters placed at the end, and neither a length digit nor a check digit. Example:
            // bill "123" gives a fill length of 5 - 3 = 2 and the result "12300".
            boolCustomerNumber = false;
            boolBillNumber = true;
            boolOrgNumber = false;
            intCustomerNumberOrder = 0;
            intBillNumberOrder = 1;
            intOrgNumberOrder = 0;
            boolCustomerNumberLength = false;
            boolBillNumberLength = false;
            boolOrgNumberLength = false;
            intLengthInt1 = 5;
            intLengthInt2 = 5;
            intLengthInt3 = 5;
            intLengthMin = 5;
            intLengthMax = 12;
            strStart = "";
            strFill = "000000000000000";
            intFillPosition = 0;
            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            intModCheck = 0;
            try
            {
                command = new SqlCommand();
                command.Connection = connection1;
                command.CommandType = CommandType.Text;
                strSql = "";
                // The profile is matched through the customer's CompanyID and the requested
                // currency. The profile, its company link and its currency link must all be
                // active, and only the first matching row is read.
                strSql = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber," +
                "OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder," +
                "OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength," +
                "OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt," +
                "OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition," +
                "OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus " +
                "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " +
                "WHERE  OCRProfile.Active = 'True' AND " +
                "OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND " +
                "OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND " +
                "OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID" +
                " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                command.Parameters.AddWithValue("@Currency", currency);
                command.Parameters.AddWithValue("@CustomerID", customerID);
                command.CommandText = string.Format(strSql, this.Name);
                connection1.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // Each value is converted through its string form, so a bit column reads as
                    // "True" or "False". A NULL column gives "", which Convert.ToBoolean or
                    // Convert.ToInt16 rejects with a FormatException that the SqlException handler
                    // does not catch.
                    boolCustomerNumber = Convert.ToBoolean(reader["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(reader["BillNumber"].ToString());
                    boolOrgNumber = Convert.ToBoolean(reader["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(reader["BillNumberOrder"].ToString());
                    intOrgNumberOrder = Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(reader["BillNumberLength"].ToString());
                    boolOrgNumberLength = Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
                    intLengthInt1 = Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
                    intLengthInt2 = Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
                    intLengthInt3 = Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(reader["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(reader["LengthMax"].ToString());
                    strStart = reader["StartFill"].ToString();
                    strFill = reader["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(reader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(reader["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(reader["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(reader["CheckModulus"].ToString());
                    intModCheck = Convert.ToInt16(reader["Modulus"].ToString());
                }
            }

            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }

            finally
            {
                connection1.Close();
            }

            // These are the three segment slots, filled in order 1 to 3 below. A slot that no
            // enabled number claims stays "".
            strTemp = "";
            ocrString1 = strTemp;
            ocrString2 = strTemp;
            ocrString3 = strTemp;
            // When the length flag is set, the customer number is forced to exactly intLengthInt1
            // characters: a longer value keeps its last characters and a shorter one gets leading
            // zeros. Example: width 5 turns "1234567" into "34567" and "123" into "00123", and a
            // value that is already five long is left as it is.
            if (boolCustomerNumberLength == boolTrue)
            {
                if (strCustomerNumber.Length > intLengthInt1)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intLengthInt1, intLengthInt1);
                }

                else if (strCustomerNumber.Length < intLengthInt1)
                {
                    // Builds the zero prefix one character per missing position; with width 8 and
                    // "42" it builds six zeros.
                    strCustomerNumberLengthInt = "";
                    intOrderZero = 0;
                    if (0 < (intLengthInt1 - strCustomerNumber.Length))
                    {
                        do
                        {
                            strCustomerNumberLengthInt = strCustomerNumberLengthInt + "0";
                            intOrderZero = (short)((intOrderZero + 1));
                        }
                        while ((intOrderZero < (intLengthInt1 - strCustomerNumber.Length)));
                    }

                    strCustomerNumber = strCustomerNumberLengthInt + strCustomerNumber;
                }
            }

            // The bill number follows the same truncate-or-pad rule with width intLengthInt2. The
            // parameter itself is overwritten, so every later step sees the shaped value.
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > intLengthInt2)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intLengthInt2, intLengthInt2);
                }

                else if (billNumber.Length < intLengthInt2)
                {
                    strBillNumberLengthInt = "";
                    intOrderZero = 0;
                    if (0 < (intLengthInt2 - billNumber.Length))
                    {
                        do
                        {
                            strBillNumberLengthInt = strBillNumberLengthInt + "0";
                            intOrderZero = (short)((intOrderZero + 1));
                        }
                        while ((intOrderZero < (intLengthInt2 - billNumber.Length)));
                    }

                    billNumber = strBillNumberLengthInt + billNumber;
                }
            }

            // The organisation number follows the same rule with width intLengthInt3.
            // GetIntFromString is applied only afterwards, so any non-digit characters in the
            // stored value still count toward the width here.
            if (boolOrgNumberLength == boolTrue)
            {
                if (strOrgNumber.Length > intLengthInt3)
                {
                    strOrgNumber = strOrgNumber.Substring(strOrgNumber.Length - intLengthInt3, intLengthInt3);
                }

                else if (strOrgNumber.Length < intLengthInt3)
                {
                    strOrgNumberLengthInt = "";
                    intOrderZero = 0;
                    if (0 < (intLengthInt3 - strOrgNumber.Length))
                    {
                        do
                        {
                            strOrgNumberLengthInt = strOrgNumberLengthInt + "0";
                            intOrderZero = (short)((intOrderZero + 1));
                        }
                        while ((intOrderZero < (intLengthInt3 - strOrgNumber.Length)));
                    }

                    strOrgNumber = strOrgNumberLengthInt + strOrgNumber;
                }
            }

            // customerSecond and customerThird record that the customer number took slot 2 or 3,
            // so the bill and organisation checks for that slot are skipped.
            bool customerSecond = false;
            bool customerThird = false;
            // Each order value of 1, 2 or 3 picks a slot. For a given slot the customer number
            // wins, then the bill number, then the organisation number. Example: customer order 1,
            // bill order 2 and organisation order 3 give the slots customer, bill, organisation.
            // If bill and organisation both claim order 2, only the bill number is placed and the
            // organisation number is dropped.
            if (((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 1)))
            {
                ocrString1 = strCustomerNumber;
            }

            else
            {
                if ((boolBillNumber == boolTrue) && (intBillNumberOrder == 1))
                {
                    ocrString1 = billNumber;
                }
                else if ((boolOrgNumber == boolTrue) && (intOrgNumberOrder == 1))
                {
                    ocrString1 = strOrgNumber;
                }

                // This is checked only when the customer number did not take slot 1; when it did,
                // slot 2 is settled in the next block instead.
                if (((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 2)))
                {
                    ocrString2 = strCustomerNumber;
                    customerSecond = true;
                }
            }

            // This block runs whenever slot 2 is still open, including when the customer number
            // took slot 1. The customer check for slot 3 sits here, so when the customer took slot
            // 2, slot 3 is decided only by the next block.
            if (!customerSecond)
            {
                if ((boolBillNumber == boolTrue) && (intBillNumberOrder == 2))
                {
                    ocrString2 = billNumber;
                }

                else if ((boolOrgNumber == boolTrue) && (intOrgNumberOrder == 2))
                {
                    ocrString2 = strOrgNumber;
                }

                if (((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 3)))
                {
                    ocrString3 = strCustomerNumber;
                    customerThird = true;
                }
            }

            if (!customerThird)
            {
                if ((boolBillNumber == boolTrue) && (intBillNumberOrder == 3))
                {
                    ocrString3 = billNumber;
                }

                else if ((boolOrgNumber == boolTrue) && (intOrgNumberOrder == 3))
                {
                    ocrString3 = strOrgNumber;
                }
            }

            // Each slot passes through GetIntFromString and is emptied if CheckIntString rejects
            // it, so a rejected number drops out of the reference instead of stopping it.
            ocrString1 = GetIntFromString(ocrString1);
            ocrString2 = GetIntFromString(ocrString2);
            ocrString3 = GetIntFromString(ocrString3);
            if (!CheckIntString(ocrString1))
            {
                ocrString1 = "";
            }

            if (!CheckIntString(ocrString2))
            {
                ocrString2 = "";
            }

            if (!CheckIntString(ocrString3))
            {
                ocrString3 = "";
            }

            // From here intLengthInt1 no longer holds the customer width. It is reused for the
            // start text plus all segment lengths, and later as a loop counter.
            intOcrLength = (ocrString2.Length + (ocrString3.Length + ocrString1.Length));
            intLengthInt1 = (short)((strStart.Length + intOcrLength));
            i = 0;
            // i counts the trailing digits still to be added: one for the length digit and one for
            // the check digit.
            if (boolCheckLength == boolTrue)
            {
                i = 1;
            }

            if (boolCheckModulus == boolTrue)
            {
                i = (short)((i + 1));
            }

            // The fill makes up the shortfall to intLengthMin. Example: with start "9", segments
            // of 4, 5 and 1 digits, both checks on and a minimum of 15, intLengthInt1 = 1 + 10 =
            // 11 and i = 2, so the fill length is 15 - 13 = 2. A zero or negative result means no
            // fill.
            intFillLength = (short)((intLengthMin - (i + intLengthInt1)));
            if ((intFillLength > 0))
            {
                if (!boolFillRandom)
                {
                    // A fixed fill is the profile's Fill text cut to the needed length, or
                    // extended with zeros when it is too short. Example: Fill "12" with 5 needed
                    // becomes "12000", and the default fifteen zeros with 2 needed become "00".
                    // intLengthInt2 is reused as the loop counter here.
                    if ((intFillLength > strFill.Length))
                    {
                        intLengthInt2 = 0;
                        short intFillMissing = (short)(intFillLength - strFill.Length);
                        if (0 < intFillMissing)
                        {
                            do
                            {
                                strFill = strFill + "0";
                                intLengthInt2 = (short)((intLengthInt2 + 1));
                            }
                            while ((intLengthInt2 < intFillMissing));
                        }
                    }

                    else
                    {
                        strFill = strFill.Substring(0, intFillLength);
                    }
                }

                else
                {
                    // A random fill is rebuilt from scratch with exactly intFillLength digits from
                    // randNum, using intLengthInt1 as the counter.
                    strFill = "";
                    intLengthInt1 = 0;
                    if (0 < intFillLength)
                    {
                        do
                        {
                            int helpVariable = randNum.Next(0, 9);
                            strFill = strFill + helpVariable.ToString();
                            intLengthInt1 = (short)((intLengthInt1 + 1));
                        }
                        while ((intLengthInt1 < intFillLength));
                    }
                }
            }

            else
            {
                // When the start text and segments already reach the minimum, no fill is added at
                // all.
                strFill = "";
            }

            // This first assembly has no check digit. GetOCRwoModCheck still reserves a place for
            // it when boolCheckModulus is set, and it appends the length digit when
            // boolCheckLength is set.
            strFinalOcrString = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
            // Modulus 0 appends the GetLuhn result and modulus 1 appends the GetMod11 result; any
            // other Modulus value appends no check digit.
            if ((boolCheckModulus == boolTrue))
            {
                if ((intModCheck == 0))
                {
                    strFinalOcrString = strFinalOcrString + GetLuhn(strFinalOcrString);
                }

                else if ((intModCheck == 1))
                {
                    modCheck = GetMod11(strFinalOcrString);
                    // A GetMod11 result of "X" is not appended as is. Instead one digit of the
                    // reference is raised by one, with 9 wrapping to 0, and the check is computed
                    // again.
                    if ((modCheck == "X"))
                    {
                        // With fill present, the last fill digit is changed and the reference is
                        // rebuilt through GetOCRwoModCheck. Example: fill "07" becomes "08" and
                        // "09" becomes "00", so the bill, customer and organisation digits stay
                        // untouched.
                        if ((strFill.Length > 0))
                        {
                            intModulus = (short)((Convert.ToInt16(strFill.Substring((strFill.Length - 1), 1)) + 1));
                            if ((intModulus <= 9))
                            {
                                intOrderZero = intModulus;
                            }

                            else
                            {
                                intOrderZero = 0;
                            }

                            intModulus = (short)intOrderZero;
                            intModResult = intModulus;
                            strFill = (strFill.Substring(0, (strFill.Length - 1)) + intModResult.ToString());
                            strFinalOcrString = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }

                        else
                        {
                            // Without fill, the third character from the end is raised instead and
                            // the last two characters are kept. Example: "...472" becomes "...572"
                            // and "...972" becomes "...072". intCustomerNumberOrder and
                            // intModCheck serve as scratch values here, so intModCheck no longer
                            // holds the modulus type afterwards.
                            intCustomerNumberOrder = (short)((Convert.ToInt16(strFinalOcrString.Substring((strFinalOcrString.Length - 3), 1)) + 1));
                            if ((intCustomerNumberOrder <= 9))
                            {
                                intOrderZero = intCustomerNumberOrder;
                            }

                            else
                            {
                                intOrderZero = 0;
                            }

                            intCustomerNumberOrder = (short)intOrderZero;
                            intModCheck = intCustomerNumberOrder;
                            strFinalOcrString = (strFinalOcrString.Substring(0, (strFinalOcrString.Length - 3)) + intModCheck.ToString() + strFinalOcrString.Substring((strFinalOcrString.Length - 2), 2));
                        }
                        // GetMod11 runs once more on the altered reference, and the line below
                        // appends its result as returned.
                        modCheck = GetMod11(strFinalOcrString);
                    }

                    strFinalOcrString = strFinalOcrString + modCheck;
                }
            }

            return strFinalOcrString;
        }

        /// <summary>
        /// Joins the start text, the three segments and the fill in the order given by
        /// intFillPosition. It then cuts the result to fit intLengthMax after reserving places for
        /// the length and check digits, and appends the length digit when boolCheckLength is set.
        /// The check digit itself is left to the caller.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolCheckLength, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool boolTrue = true;
            string strTemp = "";
            short intLength;
            // Fill position 0 puts the fill last, 1 right after the start text, 2 after the first
            // segment and 3 after the second. Any other value leaves strTemp as "", so the result
            // is empty or only a length digit.
            if ((intFillPosition == 0))
            {
                string[] strTemp2 = new string[5];
                strTemp2[0] = strStart;
                strTemp2[1] = ocrString1;
                strTemp2[2] = ocrString2;
                strTemp2[3] = ocrString3;
                strTemp2[4] = strFill;
                strTemp = string.Concat(strTemp2);
            }

            else if ((intFillPosition == 1))
            {
                string[] strTemp3 = new string[5];
                strTemp3[0] = strStart;
                strTemp3[1] = strFill;
                strTemp3[2] = ocrString1;
                strTemp3[3] = ocrString2;
                strTemp3[4] = ocrString3;
                strTemp = string.Concat(strTemp3);
            }

            else if ((intFillPosition == 2))
            {
                string[] strTemp4 = new string[5];
                strTemp4[0] = strStart;
                strTemp4[1] = ocrString1;
                strTemp4[2] = strFill;
                strTemp4[3] = ocrString2;
                strTemp4[4] = ocrString3;
                strTemp = string.Concat(strTemp4);
            }

            else if ((intFillPosition == 3))
            {
                string[] strTemp5 = new string[5];
                strTemp5[0] = strStart;
                strTemp5[1] = ocrString1;
                strTemp5[2] = ocrString2;
                strTemp5[3] = strFill;
                strTemp5[4] = ocrString3;
                strTemp = string.Concat(strTemp5);
            }

            // Each trailing digit still to come takes one place from the maximum, so with a
            // maximum of 12 and both checks on, the body is cut to 10 characters. Truncation keeps
            // the leading characters, so the end of the joined string is lost first.
            if ((boolCheckLength == boolTrue))
            {
                intLengthMax = (short)((intLengthMax - 1));
            }

            if ((boolCheckModulus == boolTrue))
            {
                intLengthMax = (short)((intLengthMax - 1));
            }

            if ((strTemp.Length > intLengthMax))
            {
                strTemp = strTemp.Substring(0, intLengthMax);
            }

            // The length digit is the last digit of the final length, counting itself and any
            // check digit. Example: a 13-character body with both checks gives 15 and appends "5",
            // and a 7-character body with only the length check gives 8 and appends "8".
            if ((boolCheckLength == boolTrue))
            {
                intLength = (short)((strTemp.Length + 1));
                if ((boolCheckModulus == boolTrue))
                {
                    intLength = (short)((intLength + 1));
                }

                short LengthInt1;
                short LengthInt2;
                short LengthInt3;
                short LengthInt4;
                short LengthInt5;
                // Each branch appends the last character of the length's decimal text. intLength
                // is a short, so the < 100000 branch covers every positive value.
                if ((intLength < 10))
                {
                    LengthInt1 = intLength;
                    strTemp = strTemp + LengthInt1.ToString();
                }

                else if ((intLength < 100))
                {
                    LengthInt2 = intLength;
                    strTemp = (strTemp + LengthInt2.ToString().Substring(1, 1));
                }

                else if ((intLength < 1000))
                {
                    LengthInt3 = intLength;
                    strTemp = (strTemp + LengthInt3.ToString().Substring(2, 1));
                }

                else if ((intLength < 10000))
                {
                    LengthInt4 = intLength;
                    strTemp = (strTemp + LengthInt4.ToString().Substring(3, 1));
                }

                else if ((intLength < 100000))
                {
                    LengthInt5 = intLength;
                    strTemp = (strTemp + LengthInt5.ToString().Substring(4, 1));
                }
            }

            return strTemp;
        }

        /// <summary>
        /// Inserts one row into Log with the title cut to 50 characters, the text cut to 99999, the
        /// current time and the logged-in user's name. It returns the new row's identity as a
        /// string, or "" on a SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection connection = new SqlConnection();
            string[] strSql;
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection connection1 = ConnectToDatabase(databaseConnection2);
            string strCommandText;
            DateTime dateTime;
            string strReturn = "";
            try
            {
                command = new SqlCommand();
                command.Connection = connection1;
                command.CommandType = CommandType.Text;
                dateTime = DateTime.Now;
                strCommandText = "";
                strSql = new string[9];
                strSql[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                strSql[1] = "@Title";
                strSql[2] = ", ";
                strSql[3] = "@Text";
                strSql[4] = ", '";
                // The timestamp goes into the SQL as a quoted literal made by
                // ConvertToSqlDateTime, while title, text and user name are passed as parameters.
                strSql[5] = ConvertToSqlDateTime(dateTime);
                strSql[6] = "', ";
                strSql[7] = "@UserCreated";
                // The batch ends with select @@identity, so ExecuteReader returns one row holding
                // the new ID under the alias IdentityNo5.
                strSql[8] = "); select @@identity as IdentityNo5";
                strCommandText = string.Concat(strSql);
                command.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                command.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                command.CommandText = string.Format(strCommandText, this.Name);
                connection1.Open();
                reader = command.ExecuteReader();
                string identity;
                identity = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    strReturn = reader["IdentityNo5"].ToString();
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                connection1.Close();
            }

            return strReturn;
        }

        /// <summary>
        /// Returns "" for null, otherwise at most maxLength characters from the start. Example:
        /// ("abcdef", 3) gives "abc" and ("ab", 3) gives "ab".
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
        /// Returns the IDs of active customer groups in an array of at least ten slots. The first
        /// ten slots start as "", so callers such as AddCustomerGroup treat the first "" as the end
        /// of the list. sqlString is appended as-is after the Active filter, so it must be empty or
        /// valid SQL that continues the WHERE clause, such as an AND condition.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection connection = new SqlConnection();
            string[] returnValue;
            int index;
            SqlCommand command;
            short i;
            SqlDataReader reader;
            SqlConnection connection1 = ConnectToDatabase(databaseConnection2);
            returnValue = new string[10];
            i = 0;
            if (0 < returnValue.Length)
            {
                do
                {
                    returnValue[i] = "";
                    i = (short)((i + 1));
                }
                while ((i < returnValue.Length));
            }

            string strCommandText;
            try
            {
                command = new SqlCommand();
                command.Connection = connection1;
                command.CommandType = CommandType.Text;
                strCommandText = "";
                strCommandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                command.CommandText = string.Format(strCommandText, this.Name);
                connection1.Open();
                reader = command.ExecuteReader();
                index = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // When every slot is used, the array goes to IncreaseStringArray with 10,
                        // and the returned array replaces it before the next ID is stored.
                        if ((index >= returnValue.Length))
                        {
                            returnValue = IncreaseStringArray(returnValue, 10);
                        }

                        returnValue[index] = reader["CustomerGroupID"].ToString();
                        index = (index + 1);
                    }
                }
            }

            catch (SqlException ex)
            {
                // On a SqlException the IDs read so far are returned after the error is reported,
                // so the list may be partial.
                SqlExceptionError(ex);
                return returnValue;
            }

            finally
            {
                connection1.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Looks up a customer group by exact name. It returns the group's ID, "-1" when no group
        /// has that name, or "" when the query fails, so callers can tell a missing group from a
        /// failed lookup. If several groups share the name, the first row returned is used.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection connection = new SqlConnection();
            SqlCommand command;
            SqlDataReader reader;
            string strReturn;
            SqlConnection connection1 = ConnectToDatabase(databaseConnection2);
            strReturn = "";
            string strCommandText;
            try
            {
                command = new SqlCommand();
                command.Connection = connection1;
                command.CommandType = CommandType.Text;
                strCommandText = "";
                strCommandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                command.Parameters.AddWithValue("@Name", name);
                command.CommandText = string.Format(strCommandText, this.Name);
                connection1.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    strReturn = reader["CustomerGroupID"].ToString();
                }

                else
                {
                    strReturn = "-1";
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                connection1.Close();
            }

            return strReturn;
        }

        /// <summary>
        /// Gives customerID an active membership in each group in customerGroupID: an existing
        /// CustomerGroupPost row is reactivated, otherwise a new active row is inserted. Each group
        /// gets its own select, then an insert or update on the reused connection, then an Update
        /// entry for the customer through InsertLogEntry.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if ((customerGroupID != null))
            {
                SqlConnection connection = new SqlConnection();
                SqlConnection connection1 = ConnectToDatabase(databaseConnection2);
                short counter = 0;
                // The loop stops at the first "" entry or at the end of the array, and does not
                // run at all when the array is empty or customerID is "". Example: {"4", "7", "",
                // ""} handles groups 4 and 7 only.
                while (((customerGroupID.Length != 0) && (customerID != "") && (counter < customerGroupID.Length) && ((customerGroupID[counter] != ""))))
                {
                    SqlCommand command, command1, selectCommand;
                    SqlDataReader sqlDataReader, sqlDataReader1;
                    string groupPostID = "";
                    string strCommandText, strSql, selectCommandText;
                    try
                    {
                        selectCommand = new SqlCommand();
                        selectCommand.Connection = connection1;
                        selectCommand.CommandType = CommandType.Text;
                        selectCommandText = "";
                        // The lookup finds a membership row whether it is active or not, so an
                        // inactive row is reused instead of duplicated.
                        selectCommandText = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        selectCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[counter]);
                        selectCommand.Parameters.AddWithValue("@CustomerID", customerID);
                        selectCommand.CommandText = string.Format(selectCommandText, this.Name);
                        connection1.Open();
                        sqlDataReader = selectCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            groupPostID = sqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }

                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // Any SqlException in the select, insert or update leaves the loop. The
                        // remaining groups are skipped, and no log entry is written for the group
                        // that failed.
                        break;
                    }

                    finally
                    {
                        connection1.Close();
                    }

                    // An empty groupPostID means no membership row was found, so the insert path
                    // runs.
                    if (groupPostID == "")
                    {
                        try
                        {
                            command1 = new SqlCommand();
                            command1.Connection = connection1;
                            command1.CommandType = CommandType.Text;
                            strCommandText = "";
                            strCommandText = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            command1.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[counter]);
                            command1.Parameters.AddWithValue("@CustomerID", customerID);
                            command1.CommandText = string.Format(strCommandText, this.Name);
                            connection1.Open();
                            sqlDataReader1 = command1.ExecuteReader();
                            string identity;
                            identity = "";
                            if (sqlDataReader1.HasRows)
                            {
                                sqlDataReader1.Read();
                                identity = sqlDataReader1["IdentityNo6"].ToString();
                            }
                        }

                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }

                        finally
                        {
                            connection1.Close();
                        }
                    }

                    else
                    {
                        try
                        {
                            command = new SqlCommand();
                            command.Connection = connection1;
                            command.CommandType = CommandType.Text;
                            strSql = "";
                            strSql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            command.Parameters.AddWithValue("@CustomerGroupPostID", groupPostID);
                            command.CommandText = string.Format(strSql, this.Name);
                            connection1.Open();
                            int i = command.ExecuteNonQuery();
                        }

                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }

                        finally
                        {
                            connection1.Close();
                        }
                    }

                    // A log entry is written for every group handled, including when the row
                    // already existed and was only reactivated.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    counter = (short)((counter + 1));
                }
            }
        }

        /// <summary>
        /// Writes an SqlTransactionLog row for a change to table and id, unless the logged-in
        /// user's settings turn logging off for that transaction type. It returns the new row's
        /// identity, or "" when logging is off or the insert fails.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1", so the row always has a TableID value.
            if (id == "")
            {
                id = "-1";
            }

            string[] strSql;
            // Convert.ToInt16 on an Enum converts its underlying numeric value, which picks one of
            // the user's flags below.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            bool boolLog = true;
            // Values 1 to 10 map to the user's select, multi-select, update, multi-update, insert,
            // multi-insert, delete, multi-delete, export and print flags, in that order. Any other
            // value keeps boolLog true, so it is always logged.
            if (transactionType == 1)
            {
                boolLog = loggedInUser.LogSelect;
            }

            else if (transactionType == 2)
            {
                boolLog = loggedInUser.LogMultiSelect;
            }

            else if (transactionType == 3)
            {
                boolLog = loggedInUser.LogUpdate;
            }

            else if (transactionType == 4)
            {
                boolLog = loggedInUser.LogMultiUpdate;
            }

            else if (transactionType == 5)
            {
                boolLog = loggedInUser.LogInsert;
            }

            else if (transactionType == 6)
            {
                boolLog = loggedInUser.LogMultiInsert;
            }

            else if (transactionType == 7)
            {
                boolLog = loggedInUser.LogDelete;
            }

            else if (transactionType == 8)
            {
                boolLog = loggedInUser.LogMultiDelete;
            }

            else if (transactionType == 9)
            {
                boolLog = loggedInUser.LogExport;
            }

            else if (transactionType == 10)
            {
                boolLog = loggedInUser.LogPrint;
            }

            if (boolLog == false)
            {
                return "";
            }

            SqlConnection connection = new SqlConnection();
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection connection1 = ConnectToDatabase(databaseConnection2);
            string strCommandText;
            string strReturn = "";
            try
            {
                command = new SqlCommand();
                command.Connection = connection1;
                command.CommandType = CommandType.Text;
                strCommandText = "";
                strSql = new string[5];
                // The numeric type and the timestamp are written as quoted literals, while table,
                // id and user name are passed as parameters.
                strSql[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '";
                DateTime dateTime;
                string identity;
                strSql[1] = transactionType.ToString();
                strSql[2] = "', '";
                dateTime = DateTime.Now;
                strSql[3] = ConvertToSqlDateTime(dateTime);
                strSql[4] = "', @UserName); select @@identity as IdentityNo7";
                strCommandText = string.Concat(strSql);
                command.Parameters.AddWithValue("@TableName", table);
                command.Parameters.AddWithValue("@TableID", id);
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                command.CommandText = string.Format(strCommandText, this.Name);
                connection1.Open();
                reader = command.ExecuteReader();
                identity = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    // The identity from select @@identity is returned as a string.
                    strReturn = reader["IdentityNo7"].ToString();
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A failed insert returns "", which is the same value returned when logging is
                // turned off.
                return "";
            }

            finally
            {
                connection1.Close();
            }

            return strReturn;
        }
    }
}
