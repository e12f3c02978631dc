/*
 * Builds OCR payment reference numbers for bills, and also writes log rows and links customers to
 * customer groups. XCreateOCR loads the customer's numbers and the active OCR profile for the
 * currency and the customer's company. It fits each number to length, orders them into three
 * slots, and adds fill up to the minimum length. GetOCRwoModCheck then assembles and truncates the
 * string, and XCreateOCR finally appends a Luhn or Mod11 check digit. Every database method opens
 * its own connection from ConnectToDatabase(databaseConnection2), runs its commands, closes the
 * connection in finally, and on a SqlException calls SqlExceptionError and returns an empty or
 * partial result. AddCustomerGroup takes the ""-terminated array that GetCustomerGroup produces
 * and records each change through InsertLogEntry, which loggedInUser's per-type log flags gate.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Media;
using System.Management.Instrumentation;
using Microsoft.Win32;
using System.Management;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using BarcodeLib;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Ekonomi
{
    public partial class VerificationTemplate : Form
    {
        /// <summary>
        /// Returns the finished OCR string, or "" when either query raises a SqlException. Profile
        /// values keep the defaults set below when no active profile row matches, so a number is
        /// still produced.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool conTrue = true;
            short conShort = 0;

            SqlConnection adoConnection = new SqlConnection();
            SqlDataReader dtrTable;
            string strOCR = "";
            string strOCRwoMod = "";
            string strClarax = "";
            string strCustomerNumber = "";
            string strStart;
            string strOCR1 = "";
            string strOCR2 = "";
            string strOCR3 = "";
            string strPad;
            short intAdd;
            short intCheckLength;
            short intModulusType;

            bool boolCustomerNumber;
            bool boolBillNumber;
            bool boolOrgNumber;
            short intCustomerNumberOrder;
            short intBillNumberOrder;
            short intOrgNumberOrder;
            bool boolCustomerNumberLength;
            bool boolBillNumberLength;
            bool boolOrgNumberLength;
            short intCustomerNumberLength;
            short intBillNumberLength;
            short intOrgNumberLength;
            short intLengthMin;
            short intLengthMax;
            string strStartFill;
            string strFill;
            short intFillPosition;
            bool boolFillRandom;
            bool boolCheckLength;
            bool boolCheckModulus;
            short intModulus;

            string sqlConString;

            // The one connection object serves both queries; each query opens it and its finally
            // block closes it again, so the second Open works.
            adoConnection = ConnectToDatabase(databaseConnection2);

            // Both values stay empty when the customer row is missing; if a length rule is active
            // they later become all zeros, for example "" with length 5 becomes "00000".
            strStartFill = "";
            strCustomerNumber = strStartFill;
            strClarax = strStartFill;

            try
            {
                //kundnummer
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = adoConnection;
                cmd1.CommandType = CommandType.Text;
                sqlConString = "";
                sqlConString = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                // The SQL text has no format placeholders, so string.Format returns it unchanged
                // and the customer ID is supplied only through the parameter.
                cmd1.CommandText = string.Format(sqlConString, Name);
                // A null customer ID is sent as "", which matches no customer and leaves both
                // numbers empty.
                cmd1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                adoConnection.Open();
                dtrTable = cmd1.ExecuteReader();
                // Only the first returned row is read.
                if (dtrTable.HasRows)
                {
                    dtrTable.Read();

                    strCustomerNumber = dtrTable["CustomerNumber"].ToString();
                    strClarax = dtrTable["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // An empty string tells the caller that no OCR could be built.
                return "";
            }
            finally
            {
                adoConnection.Close();
            }



            // tar reda dun OCR kodprofilen för valuta och företag

            boolCustomerNumber = false;
            // Defaults used without a profile: only the bill number, in slot 1, minimum length 5,
            // maximum 12, zero fill at the end, no length or modulus digit. Example: bill "123"
            // needs 5-3 = 2 fill characters, giving "12300".
            boolBillNumber = true;
            boolOrgNumber = false;
            intCustomerNumberOrder = 0;
            intBillNumberOrder = 1;
            intOrgNumberOrder = 0;
            boolCustomerNumberLength = false;
            boolBillNumberLength = false;
            boolOrgNumberLength = false;
            intCustomerNumberLength = 5;
            intBillNumberLength = 5;
            intOrgNumberLength = 5;
            intLengthMin = 5;
            intLengthMax = 12;
            strStartFill = "";
            strFill = "000000000000000";
            intFillPosition = 0;
            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            intModulus = 0;

            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = adoConnection;
                cmd1.CommandType = CommandType.Text;
                sqlConString = "";

                string[] strCT1 = new string[19];
                // Joins the profile to its company row through the customer's CompanyID and to its
                // currency row; the profile, company link and currency link must all be Active
                // 'True'. If several profiles match, the first row read wins.
                strCT1[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,";
                strCT1[1] = "OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,";
                strCT1[2] = "OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,";
                strCT1[3] = "OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,";
                strCT1[4] = "OCRProfile.OrganisationNumberLength,";
                strCT1[5] = "OCRProfile.CustomerNumberLengthInt,";
                strCT1[6] = "OCRProfile.BillNumberLengthInt,";
                strCT1[7] = "OCRProfile.OrganisationNumberLengthInt,";
                strCT1[8] = "OCRProfile.LengthMin,OCRProfile.LengthMax,";
                strCT1[9] = "OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,";
                strCT1[10] = "OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus ";
                strCT1[11] = "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer ";
                strCT1[12] = "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND ";
                strCT1[13] = "OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND ";
                strCT1[14] = "OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ";
                strCT1[15] = "@Currency";
                strCT1[16] = " AND Customer.CustomerID = ";
                strCT1[17] = "@CustomerID";
                strCT1[18] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                sqlConString = string.Concat(strCT1);

                cmd1.CommandText = string.Format(sqlConString, Name);
                cmd1.Parameters.AddWithValue("@Currency", currency ?? "");
                cmd1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                adoConnection.Open();
                dtrTable = cmd1.ExecuteReader();

                if (dtrTable.HasRows)
                {
                    dtrTable.Read();

                    // Bit columns read back as "True" or "False", which Convert.ToBoolean accepts;
                    // the Order and LengthInt columns must hold integers that fit in a short.
                    boolCustomerNumber = Convert.ToBoolean(dtrTable["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(dtrTable["BillNumber"].ToString());
                    boolOrgNumber = Convert.ToBoolean(dtrTable["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = Convert.ToInt16(dtrTable["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(dtrTable["BillNumberOrder"].ToString());
                    intOrgNumberOrder = Convert.ToInt16(dtrTable["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(dtrTable["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(dtrTable["BillNumberLength"].ToString());
                    boolOrgNumberLength = Convert.ToBoolean(dtrTable["OrganisationNumberLength"].ToString());
                    intCustomerNumberLength = Convert.ToInt16(dtrTable["CustomerNumberLengthInt"].ToString());
                    intBillNumberLength = Convert.ToInt16(dtrTable["BillNumberLengthInt"].ToString());
                    intOrgNumberLength = Convert.ToInt16(dtrTable["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(dtrTable["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(dtrTable["LengthMax"].ToString());
                    strStartFill = dtrTable["StartFill"].ToString();
                    strFill = dtrTable["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(dtrTable["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(dtrTable["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(dtrTable["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(dtrTable["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(dtrTable["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                adoConnection.Close();
            }

            // The profile's StartFill always leads the OCR string, before any slot or fill.
            strStart = strStartFill;
            strOCR1 = "";
            strOCR2 = "";
            strOCR3 = "";

            //Check max length
            if (boolCustomerNumberLength == conTrue)
            {
                if (strCustomerNumber.Length > intCustomerNumberLength)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intCustomerNumberLength, intCustomerNumberLength);
                }
                else if (strCustomerNumber.Length < intCustomerNumberLength)
                {
                    //Add zeros at the beginning of the number
                    strPad = "";
                    conShort = 0;
                    // The loop adds one "0" per missing character; the guard repeats the branch's
                    // own condition, so at least one zero is always added here.
                    if (0 < intCustomerNumberLength - strCustomerNumber.Length)
                    {
                        do
                        {
                            strPad = strPad + "0";
                            conShort = Convert.ToInt16((int)(conShort + 1));
                        } while (conShort < intCustomerNumberLength - strCustomerNumber.Length);
                    }
                    strCustomerNumber = strPad + strCustomerNumber;
                }
            }

            // The same fit-to-length rule applies to the bill number. The parameter itself is
            // overwritten, so the later slot assignment sees the fitted value; billNumber must be
            // non-null whenever this rule is on.
            if (boolBillNumberLength == conTrue)
            {
                if (billNumber.Length > intBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLength, intBillNumberLength);
                }
                else if (billNumber.Length < intBillNumberLength)
                {
                    //Add zeros at the beginning of the number
                    strPad = "";
                    conShort = 0;
                    if (0 < intBillNumberLength - billNumber.Length)
                    {
                        do
                        {
                            strPad = strPad + "0";
                            conShort = Convert.ToInt16((int)(conShort + 1));
                        } while (conShort < intBillNumberLength - billNumber.Length);
                    }
                    billNumber = strPad + billNumber;
                }
            }

            // strClarax holds the customer's OrganisationNumber from the first query, and it gets
            // the same fit-to-length rule.
            if (boolOrgNumberLength == conTrue)
            {
                if (strClarax.Length > intOrgNumberLength)
                {
                    strClarax = strClarax.Substring(strClarax.Length - intOrgNumberLength, intOrgNumberLength);
                }
                else if (strClarax.Length < intOrgNumberLength)
                {
                    //Add zeros at the beginning of the number
                    strPad = "";
                    conShort = 0;
                    if (0 < intOrgNumberLength - strClarax.Length)
                    {
                        do
                        {
                            strPad = strPad + "0";
                            conShort = Convert.ToInt16((int)(conShort + 1));
                        } while (conShort < intOrgNumberLength - strClarax.Length);
                    }
                    strClarax = strPad + strClarax;
                }
            }

            // Each slot 1 to 3 takes the enabled field whose order equals the slot number,
            // checking customer number first, then bill number, then organisation number. When two
            // fields claim one slot only the first in that priority is used, and a disabled field
            // or one with an order outside 1 to 3 never appears. Example: bill order 1 and
            // customer order 2 give OCR1 = bill and OCR2 = customer.
            if (boolCustomerNumber == conTrue && intCustomerNumberOrder == 1)
            {
                strOCR1 = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == conTrue && intBillNumberOrder == 1)
                {
                    strOCR1 = billNumber;
                }
                else if (boolOrgNumber == conTrue && intOrgNumberOrder == 1)
                {
                    strOCR1 = strClarax;
                }
            }

            if (boolCustomerNumber == conTrue && intCustomerNumberOrder == 2)
            {
                strOCR2 = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == conTrue && intBillNumberOrder == 2)
                {
                    strOCR2 = billNumber;
                }
                else if (boolOrgNumber == conTrue && intOrgNumberOrder == 2)
                {
                    strOCR2 = strClarax;
                }
            }

            if (boolCustomerNumber == conTrue && intCustomerNumberOrder == 3)
            {
                strOCR3 = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == conTrue && intBillNumberOrder == 3)
                {
                    strOCR3 = billNumber;
                }
                else if (boolOrgNumber == conTrue && intOrgNumberOrder == 3)
                {
                    strOCR3 = strClarax;
                }
            }

            //Check for illegal characters
            strOCR1 = GetIntFromString(strOCR1);
            strOCR2 = GetIntFromString(strOCR2);
            strOCR3 = GetIntFromString(strOCR3);

            if (CheckIntString(strOCR1) == false)
            {
                strOCR1 = "";
            }

            if (CheckIntString(strOCR2) == false)
            {
                strOCR2 = "";
            }

            if (CheckIntString(strOCR3) == false)
            {
                strOCR3 = "";
            }

            // intAdd is the combined length of the three slots.
            intAdd = Convert.ToInt16((int)(strOCR2.Length + strOCR3.Length + strOCR1.Length));

            // conShort is now the length before fill: the prefix plus all slots.
            conShort = Convert.ToInt16((int)(strStart.Length + intAdd));
            // One character is reserved for the length digit and one for the modulus digit, so
            // fill is measured against the length they will finally reach.
            intCheckLength = Convert.ToInt16((short)((boolCheckLength == conTrue) ? 1 : 0));
            if (boolCheckModulus == conTrue)
            {
                intCheckLength = Convert.ToInt16((int)(intCheckLength + 1));
            }
            // intMaxFill is how many fill characters reach LengthMin. Example: min 10, prefix "9",
            // slots totalling 6, both check digits on: 10 - (2 + 7) = 1.
            short intMaxFill = Convert.ToInt16((int)(intLengthMin - (intCheckLength + conShort)));
            if (intMaxFill > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill is padded with trailing zeros when too short, for example Fill
                    // "12" with 4 needed gives "1200". Otherwise it is cut to its first intMaxFill
                    // characters.
                    if (intMaxFill > strFill.Length)
                    {
                        short intPadCount = Convert.ToInt16((int)(intMaxFill - strFill.Length));
                        conShort = 0;
                        if (0 < intPadCount)
                        {
                            do
                            {
                                strFill = strFill + "0";
                                conShort = Convert.ToInt16((int)(conShort + 1));
                            } while (conShort < intPadCount);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, intMaxFill);
                    }
                }
                else
                {
                    // A random fill is built from scratch, one randNum.Next(0, 9) value per
                    // position; Next never returns its upper bound.
                    strFill = "";
                    conShort = 0;
                    if (0 < intMaxFill)
                    {
                        do
                        {
                            int nMax = randNum.Next(0, 9);
                            strFill = strFill + nMax.ToString();
                            conShort = Convert.ToInt16((int)(conShort + 1));
                        } while (conShort < intMaxFill);
                    }
                }
            }
            else
            {
                // When the slots already reach LengthMin, no fill is used, including any
                // configured Fill text.
                strFill = "";
            }

            // The check flags are passed so that GetOCRwoModCheck leaves room for the modulus
            // digit and appends the length digit itself.
            strOCRwoMod = GetOCRwoModCheck(strStart, strOCR1, strOCR2, strOCR3, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
            strOCR = strOCRwoMod;

            if (boolCheckModulus == conTrue)
            {
                // Modulus 0 appends GetLuhn's result and 1 appends GetMod11's result; any other
                // value appends no check character even though room was reserved.
                intModulusType = intModulus;
                if (intModulusType == 0)
                {
                    strOCR = strOCR + GetLuhn(strOCR);
                }
                else if (intModulusType == 1)
                {
                    string strMod11;
                    strMod11 = GetMod11(strOCR);
                    // When GetMod11 returns "X", one digit of the number is changed and the check
                    // is computed again, so the result stays digits when the second attempt
                    // succeeds.
                    if (strMod11 == "X")
                    {
                        // The last fill digit is increased with 9 wrapping to 0, for example fill
                        // "07" becomes "08" and "09" becomes "00". The string is then rebuilt with
                        // the same order, truncation and length digit.
                        if (strFill.Length > 0)
                        {
                            intAdd = Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1));
                            intAdd = Convert.ToInt16((short)((intAdd + 1 <= 9) ? intAdd + 1 : 0));
                            strFill = strFill.Substring(0, strFill.Length - 1) + intAdd.ToString();
                            strOCR = GetOCRwoModCheck(strStart, strOCR1, strOCR2, strOCR3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // Without fill, the character three from the end is increased instead,
                            // for example "1234567" becomes "1234667". This needs strOCR to be at
                            // least three characters long with a digit in that place.
                            conShort = Convert.ToInt16(strOCR.Substring(strOCR.Length - 3, 1));
                            conShort = Convert.ToInt16((short)((conShort + 1 <= 9) ? conShort + 1 : 0));
                            strOCR = strOCR.Substring(0, strOCR.Length - 3) + conShort.ToString() + strOCR.Substring(strOCR.Length - 2, 2);
                        }
                        // The check is computed only once more, and its result is appended
                        // whatever it is.
                        strMod11 = GetMod11(strOCR);
                    }
                    strOCR = strOCR + strMod11;
                }
            }

            return strOCR;
        }

        /// <summary>
        /// Joins prefix, the three slots and fill with the fill placed by intFillPosition: 0 at the
        /// end, 1 before slot 1, 2 after slot 1, 3 after slot 2. Any other value leaves the string
        /// empty before the length step. The result is cut to fit LengthMax together with the check
        /// characters, then gets its length digit; the modulus digit is left to the caller.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool conTrue = true;
            string strOCR = "";
            short intCheckLength;

            if (intFillPosition == 0)
            {
                strOCR = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else
            {
                if (intFillPosition == 1)
                {
                    string[] strtFP1 = new string[5];
                    strtFP1[0] = strStart;
                    strtFP1[1] = strFill;
                    strtFP1[2] = ocrString1;
                    strtFP1[3] = ocrString2;
                    strtFP1[4] = ocrString3;
                    strOCR = string.Concat(strtFP1);
                }
                else
                {
                    if (intFillPosition == 2)
                    {
                        string[] strtFP2 = new string[5];
                        strtFP2[0] = strStart;
                        strtFP2[1] = ocrString1;
                        strtFP2[2] = strFill;
                        strtFP2[3] = ocrString2;
                        strtFP2[4] = ocrString3;
                        strOCR = string.Concat(strtFP2);
                    }
                    else
                    {
                        if (intFillPosition == 3)
                        {
                            string[] strtFP3 = new string[5];
                            strtFP3[0] = strStart;
                            strtFP3[1] = ocrString1;
                            strtFP3[2] = ocrString2;
                            strtFP3[3] = strFill;
                            strtFP3[4] = ocrString3;
                            strOCR = string.Concat(strtFP3);
                        }
                    }
                }
            }

            // Each enabled check character takes one place from the maximum; for example LengthMax
            // 12 with both on allows 10 characters before them.
            if (boolCheckLength == conTrue)
            {
                intLengthMax = Convert.ToInt16((int)(intLengthMax - 1));
            }
            if (boolCheckModulus == conTrue)
            {
                intLengthMax = Convert.ToInt16((int)(intLengthMax - 1));
            }
            // Truncation keeps the leftmost characters, so fill or later slots are lost first.
            if (strOCR.Length > intLengthMax)
            {
                strOCR = strOCR.Substring(0, intLengthMax);
            }

            // The length digit counts the whole final number, including itself and the modulus
            // digit still to come. Example: 10 characters plus 2 gives 12, so "2" is appended.
            if (boolCheckLength == conTrue)
            {
                intCheckLength = Convert.ToInt16((int)(strOCR.Length + 1));
                if (boolCheckModulus == conTrue)
                {
                    intCheckLength = Convert.ToInt16((int)(intCheckLength + 1));
                }
                // Each branch appends only the last decimal digit of the count; a count below 10
                // is appended as its single digit.
                if (intCheckLength < 10)
                {
                    strOCR = strOCR + Convert.ToInt16(intCheckLength);
                }
                else if (intCheckLength < 100)
                {
                    strOCR = strOCR + Convert.ToInt16(intCheckLength).ToString().Substring(1, 1);
                }
                else if (intCheckLength < 1000)
                {
                    strOCR = strOCR + Convert.ToInt16(intCheckLength).ToString().Substring(2, 1);
                }
                else if (intCheckLength < 10000)
                {
                    strOCR = strOCR + Convert.ToInt16(intCheckLength).ToString().Substring(3, 1);
                }
                else if (intCheckLength < 100000)
                {
                    strOCR = strOCR + Convert.ToInt16(intCheckLength).ToString().Substring(4, 1);
                }
            }

            return strOCR;
        }

        /// <summary>
        /// Writes one row to [Log] and returns its new identity as a string. It returns "" on a
        /// SqlException or when no identity row comes back. The title is cut to 50 characters and
        /// the text to 99999.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection adoConnection = new SqlConnection();
            SqlCommand cmdTable;
            SqlDataReader dtrTable;
            string sqlConString;
            DateTime strTimeLog;
            string strLogId = "";

            adoConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                cmdTable = new SqlCommand();
                cmdTable.Connection = adoConnection;
                cmdTable.CommandType = CommandType.Text;
                strTimeLog = DateTime.Now;
                sqlConString = "";
                string[] ACN1 = new string[9];
                ACN1[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                ACN1[1] = "@Title";
                ACN1[2] = ", ";
                ACN1[3] = "@Text";
                ACN1[4] = ", '";
                // The local time is embedded as a literal in the ConvertToSqlDateTime format
                // rather than passed as a parameter.
                ACN1[5] = ConvertToSqlDateTime(strTimeLog);
                ACN1[6] = "', ";
                ACN1[7] = "@UserName";
                // The trailing select runs in the same batch, so the reader's first row carries
                // the inserted row's identity under the alias IdentityNo5.
                ACN1[8] = "); select @@identity as IdentityNo5";
                sqlConString = string.Concat(ACN1);
                cmdTable.CommandText = string.Format(sqlConString, Name);
                cmdTable.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                cmdTable.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                // loggedInUser must be set before logging; a null UserName is stored as "".
                cmdTable.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                adoConnection.Open();
                dtrTable = cmdTable.ExecuteReader();
                if (dtrTable.HasRows)
                {
                    dtrTable.Read();
                    strLogId = dtrTable["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                adoConnection.Close();
            }

            return strLogId;
        }


        /// <summary>
        /// Returns "" for null and otherwise the first maxLength characters at most; for example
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
        /// sqlString is appended verbatim after the Active filter, so it must be empty or a valid
        /// continuation of the WHERE clause. The result always has at least 10 entries, and unused
        /// ones hold "", which AddCustomerGroup reads as the end of the list. On a SqlException the
        /// IDs read so far are still returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection adoConnection = new SqlConnection();
            string[] strCustomerGroupID;
            int i;
            SqlCommand cmdTable;
            short m;
            SqlDataReader dtrTable;
            string sqlConString;

            adoConnection = ConnectToDatabase(databaseConnection2);
            strCustomerGroupID = new string[10];

            m = 0;
            // Unused entries are pre-set to "" rather than left null, because callers stop at the
            // first "".
            if (0 < strCustomerGroupID.Length)
            {
                do
                {
                    strCustomerGroupID[m] = "";
                    m = Convert.ToInt16((int)(m + 1));
                } while (m < strCustomerGroupID.Length);
            }

            try
            {
                cmdTable = new SqlCommand();
                cmdTable.Connection = adoConnection;
                cmdTable.CommandType = CommandType.Text;
                sqlConString = "";
                sqlConString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                cmdTable.CommandText = string.Format(sqlConString, Name);
                adoConnection.Open();
                dtrTable = cmdTable.ExecuteReader();
                i = 0;
                if (dtrTable.HasRows)
                {
                    while (dtrTable.Read())
                    {
                        // When every entry is used, the next write at index i needs
                        // IncreaseStringArray to return an array longer than i with the earlier
                        // IDs kept.
                        if (i >= strCustomerGroupID.Length)
                        {
                            strCustomerGroupID = IncreaseStringArray(strCustomerGroupID, 10);
                        }
                        strCustomerGroupID[i] = dtrTable["CustomerGroupID"].ToString();
                        i++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return strCustomerGroupID;
            }
            finally
            {
                adoConnection.Close();
            }

            return strCustomerGroupID;
        }

        /// <summary>
        /// Has three results: the ID of the first group with this name, "-1" when no group has it,
        /// or "" on a SqlException.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection adoConnection = new SqlConnection();
            SqlCommand cmdTable;
            SqlDataReader dtrTable;
            string strCompanyID;
            string sqlConString;

            adoConnection = ConnectToDatabase(databaseConnection2);
            strCompanyID = "";
            try
            {
                cmdTable = new SqlCommand();
                cmdTable.Connection = adoConnection;
                cmdTable.CommandType = CommandType.Text;
                sqlConString = "";
                sqlConString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                cmdTable.CommandText = string.Format(sqlConString, Name);
                cmdTable.Parameters.AddWithValue("@Name", name ?? "");
                adoConnection.Open();
                dtrTable = cmdTable.ExecuteReader();
                if (dtrTable.HasRows)
                {
                    dtrTable.Read();
                    strCompanyID = dtrTable["CustomerGroupID"].ToString();
                }
                else
                {
                    strCompanyID = "-1";
                    // Returning from inside try still runs the finally block, so the connection is
                    // closed.
                    return strCompanyID;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                adoConnection.Close();
            }

            return strCompanyID;
        }

        /// <summary>
        /// For each group ID, makes sure an active CustomerGroupPost row links it to the customer:
        /// it inserts one when none exists and reactivates one that does. A null array does
        /// nothing. The first SqlException stops the whole run, and groups handled earlier stay
        /// changed.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection adoConnection = new SqlConnection();
                string strCGPID;
                int i;

                adoConnection = ConnectToDatabase(databaseConnection2);
                i = 0;
                // Processing stops at the end of the array, at the first "" entry, or at once when
                // customerID is "", so IDs after a gap are never handled.
                while (i < customerGroupID.Length && !(customerID == "") && !(customerGroupID[i] == ""))
                {
                    SqlCommand cmdTable;
                    SqlDataReader dtrTable;
                    SqlCommand cmdTable2;
                    SqlDataReader dtrTable2;

                    strCGPID = "";
                    try
                    {
                        cmdTable = new SqlCommand();
                        cmdTable.Connection = adoConnection;
                        cmdTable.CommandType = CommandType.Text;
                        string sqlConString = "";
                        string[] ACN1 = new string[5];
                        ACN1[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = ";
                        ACN1[1] = "@CustomerGroupID";
                        ACN1[2] = " AND CustomerID = ";
                        ACN1[3] = "@CustomerID";
                        ACN1[4] = "";
                        sqlConString = string.Concat(ACN1);
                        cmdTable.CommandText = string.Format(sqlConString, Name);
                        cmdTable.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        cmdTable.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        adoConnection.Open();
                        dtrTable = cmdTable.ExecuteReader();
                        if (dtrTable.HasRows)
                        {
                            dtrTable.Read();
                            strCGPID = dtrTable["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        adoConnection.Close();
                    }

                    // An empty strCGPID means the lookup found no link, so a new active row is
                    // inserted.
                    if (strCGPID == "")
                    {
                        string cnti;
                        try
                        {
                            cmdTable2 = new SqlCommand();
                            cmdTable2.Connection = adoConnection;
                            cmdTable2.CommandType = CommandType.Text;
                            string sqlConString2 = "";
                            string[] ACN3 = new string[6];
                            ACN3[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                            ACN3[1] = "True', ";
                            ACN3[2] = "@CustomerGroupID";
                            ACN3[3] = ", ";
                            ACN3[4] = "@CustomerID";
                            ACN3[5] = "); select @@identity as IdentityNo6";
                            sqlConString2 = string.Concat(ACN3);
                            cmdTable2.CommandText = string.Format(sqlConString2, Name);
                            cmdTable2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            cmdTable2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            adoConnection.Open();
                            dtrTable2 = cmdTable2.ExecuteReader();
                            cnti = "";
                            if (dtrTable2.HasRows)
                            {
                                dtrTable2.Read();
                                cnti = dtrTable2["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            adoConnection.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            SqlCommand cmdTable3 = new SqlCommand();
                            cmdTable3.Connection = adoConnection;
                            cmdTable3.CommandType = CommandType.Text;
                            string sqlConString3 = "";
                            // Setting Active on the existing row reuses the link, so repeated
                            // calls never add a second link for the same group and customer.
                            sqlConString3 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            cmdTable3.CommandText = string.Format(sqlConString3, Name);
                            cmdTable3.Parameters.AddWithValue("@CustomerGroupPostID", strCGPID);
                            adoConnection.Open();
                            int cntLoopt = cmdTable3.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            adoConnection.Close();
                        }
                    }

                    // One Update entry on table Customer is logged per group handled, with the
                    // customer ID as the row ID.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i++;
                }
            }
        }

        /// <summary>
        /// Records one row in SqlTransactionLog and returns its identity as a string. It returns ""
        /// when the user's flag for this transaction type is off or on a SqlException, so callers
        /// can't tell the two apart. Values 1 to 10 are each gated by one loggedInUser flag; any
        /// other value is always logged.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as "-1".
            if (id == "")
            {
                id = "-1";
            }

            // Convert.ToInt16 on an enum uses its underlying numeric value, which the checks below
            // compare.
            short num = Convert.ToInt16(sqlTransactionType);
            if (num == 1)
            {
                if (!loggedInUser.LogSelect)
                {
                    return "";
                }
            }
            else if (num == 2)
            {
                if (!loggedInUser.LogMultiSelect)
                {
                    return "";
                }
            }
            else if (num == 3)
            {
                if (!loggedInUser.LogUpdate)
                {
                    return "";
                }
            }
            else if (num == 4)
            {
                if (!loggedInUser.LogMultiUpdate)
                {
                    return "";
                }
            }
            else if (num == 5)
            {
                if (!loggedInUser.LogInsert)
                {
                    return "";
                }
            }
            else if (num == 6)
            {
                if (!loggedInUser.LogMultiInsert)
                {
                    return "";
                }
            }
            else if (num == 7)
            {
                if (!loggedInUser.LogDelete)
                {
                    return "";
                }
            }
            else if (num == 8)
            {
                if (!loggedInUser.LogMultiDelete)
                {
                    return "";
                }
            }
            else if (num == 9)
            {
                if (!loggedInUser.LogExport)
                {
                    return "";
                }
            }
            else if (num == 10)
            {
                if (!loggedInUser.LogPrint)
                {
                    return "";
                }
            }

            SqlConnection adoConnection = new SqlConnection();
            SqlCommand cmdTable;
            SqlDataReader dtrTable;
            string sqlConString;
            DateTime currentTime;
            string strLogId = "";

            adoConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                cmdTable = new SqlCommand();
                cmdTable.Connection = adoConnection;
                cmdTable.CommandType = CommandType.Text;
                sqlConString = "";
                string[] sqlLog = new string[12];
                sqlLog[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                sqlLog[1] = "@TableName";
                sqlLog[2] = ", ";
                sqlLog[3] = "@TableID";
                sqlLog[4] = ", '";
                // The transaction type is written as its number inside a quoted literal, next to
                // the time literal from ConvertToSqlDateTime.
                short num3 = Convert.ToInt16(sqlTransactionType);
                sqlLog[5] = Convert.ToInt16(num3).ToString();
                sqlLog[6] = "', '";
                currentTime = DateTime.Now;
                sqlLog[7] = ConvertToSqlDateTime(currentTime);
                sqlLog[8] = "', ";
                sqlLog[9] = "@UserName";
                sqlLog[10] = "";
                // The select in the same batch returns the new row's identity as IdentityNo7,
                // which becomes the return value.
                sqlLog[11] = "); select @@identity as IdentityNo7";
                sqlConString = string.Concat(sqlLog);
                cmdTable.CommandText = string.Format(sqlConString, Name);
                cmdTable.Parameters.AddWithValue("@TableName", table ?? "");
                cmdTable.Parameters.AddWithValue("@TableID", id ?? "");
                cmdTable.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                adoConnection.Open();
                dtrTable = cmdTable.ExecuteReader();
                if (dtrTable.HasRows)
                {
                    dtrTable.Read();
                    strLogId = dtrTable["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                adoConnection.Close();
            }

            return strLogId;
        }
    }
}
