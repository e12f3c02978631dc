/*
 * Builds OCR payment references for bills, writes rows to the Log and SqlTransactionLog tables,
 * and reads customer groups and links customers to them. Every database method gets its own
 * connection from ConnectToDatabase(databaseConnection2), opens it around each command and closes
 * it in a finally block. A SqlException is passed to SqlExceptionError, and the method then
 * returns an empty result instead of rethrowing. XCreateOCR reads the customer and the matching
 * OCR profile, then hands the shaped parts to GetOCRwoModCheck before adding any check digit.
 * GetCustomerGroup returns an array padded with "" entries, which is the layout AddCustomerGroup
 * reads, and AddCustomerGroup logs each group through InsertLogEntry.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Management;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;

namespace Ekonomi
{
    public partial class EmailList : Form
    {
        /// <summary>
        /// Builds an OCR reference for one bill. It reads the customer's number and organisation
        /// number, loads the first active OCR profile tied to the customer's company and the
        /// currency, and shapes and orders the parts. It then works out the fill digits, assembles
        /// the string and adds a Luhn or Mod11 digit if the profile asks for one. It returns "" if
        /// either query raises SqlException. If no profile row matches, the defaults apply: for
        /// bill "123" the fill is 5-(0+3)=2, so the result is "12300".
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;

            SqlConnection thisConnection = new SqlConnection();

            // The same connection object serves both queries and is opened and closed once for
            // each.
            thisConnection = ConnectToDatabase(databaseConnection2);
            SqlDataReader rdr;
            string strCustomerNumber;
            string sOrg;
            string strReturn;
            string strOcrString1;
            string strOcrString2;
            string strOcrString3;
            string[] strArrSelect;
            string strSqlSelect;
            string strStart;
            string strFill;
            string strModulusString;
            short intCustomerNumberOrder;
            short intBillNumberOrder;
            short intOrgNumberOrder;
            short intLuhn;
            bool boolCustomerNumberLength;
            bool boolBillNumberLength;
            bool boolOrgNumberLength;
            short intCustomerNumberLength;
            short intBillNumberLength;
            short intOrgNumberLength;
            short intLength;
            short intLengthMax;
            string strTest;
            string strAdd;
            short comparisonTotalLengt;
            short intTotalLength;
            short intOcrLength;
            bool boolCustomerNumber;
            bool boolBillNumber;
            bool boolOrgNumber;
            short intFillPosition;
            bool boolFillRandom;
            bool boolCheckLength;
            bool boolCheckModulus;
            short intModulusType;
            short intModulus;
            string strMod11;
            short intFill;

            strCustomerNumber = "";
            sOrg = strCustomerNumber;
            strReturn = strCustomerNumber;

            // Retrive number
            try
            {
                SqlCommand WebWindowCmd3 = new SqlCommand();
                WebWindowCmd3.Connection = thisConnection;
                WebWindowCmd3.CommandType = CommandType.Text;
                strSqlSelect = "";
                strSqlSelect = "" +
                    "SELECT " +
                    " CustomerNumber, OrganisationNumber " +
                    "FROM Customer " +
                    "WHERE CustomerID = @CustomerID";
                // The SQL text has no {0} placeholder, so Format leaves it unchanged. A literal
                // brace in the text would make Format throw FormatException.
                WebWindowCmd3.CommandText = string.Format(strSqlSelect, this.Name);
                WebWindowCmd3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                thisConnection.Open();
                rdr = WebWindowCmd3.ExecuteReader();
                // With no customer row, both numbers stay "". If a fixed length is set they are
                // later padded to zeros only, so length 5 gives "00000".
                if (rdr.HasRows)
                {
                    rdr.Read();
                    strCustomerNumber = (rdr["CustomerNumber"].ToString());
                    sOrg = (rdr["OrganisationNumber"].ToString());
                }
            }
            catch (SqlException SqlExceptionErr)
            {
                SqlExceptionError(SqlExceptionErr);
                return "";
            }
            finally
            {
                thisConnection.Close();
            }

            // Set default values
            boolCustomerNumber = false;
            // These defaults stand whenever the profile query returns no row: bill number alone in
            // slot 1, no fixed lengths, minimum length 5, maximum 12, zero fill at the end and no
            // check digits.
            boolBillNumber = true;
            boolOrgNumber = false;
            intCustomerNumberOrder = 0;
            intBillNumberOrder = 1;
            intOrgNumberOrder = 0;

            boolCustomerNumberLength = false;
            boolBillNumberLength = false;
            boolOrgNumberLength = false;

            // A length value is used only when its matching Length flag is true. Otherwise the
            // part keeps its stored length.
            intCustomerNumberLength = 5;
            intBillNumberLength = 5;
            intOrgNumberLength = 5;

            // intLength is the profile's LengthMin and decides how many fill digits are needed.
            // intLengthMax is LengthMax and decides where the assembled string is cut.
            intLength = 5;
            intLengthMax = 12;

            strStart = "";
            strFill = "000000000000000";

            // The fill position picks where the fill goes in GetOCRwoModCheck. 0 puts it at the
            // end, and 1 to 3 put it after the start text or after the first or second part.
            intFillPosition = 0;

            boolFillRandom = false;

            boolCheckLength = false;
            boolCheckModulus = false;

            // Modulus type 0 appends GetLuhn's digit and type 1 appends GetMod11's digit. Either
            // is used only when CheckModulus is true.
            intModulusType = 0;

            try
            {
                SqlCommand WebWindowCmd4 = new SqlCommand();
                WebWindowCmd4.Connection = thisConnection;
                WebWindowCmd4.CommandType = CommandType.Text;
                strSqlSelect = "";
                strArrSelect = new string[5];
                strArrSelect[0] = "SELECT " +
                                "OCRProfile.CustomerNumber," +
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
                               "WHERE  " +
                               "OCRProfile.Active = 'True' AND " +
                               "OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND " +
                               "OCRProfileCompany.Active = 'True' AND " +
                               "OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND " +
                               "OCRProfileCurrency.Active = 'True' AND " +
                               "OCRProfileCurrency.Currency = ";
                strArrSelect[1] = "@Currency";
                strArrSelect[2] = " AND " +
                               "Customer.CustomerID = ";
                strArrSelect[3] = "@CustomerID";
                strArrSelect[4] = " AND " +
                               "Customer.CompanyID = OCRProfileCompany.CompanyID";
                // The pieces join into one query that matches the profile to the customer through
                // Customer.CompanyID. With no ORDER BY, the first row read is in no set order when
                // several active profiles match.
                strSqlSelect = string.Concat(strArrSelect);
                WebWindowCmd4.CommandText = string.Format(strSqlSelect, this.Name);
                WebWindowCmd4.Parameters.AddWithValue("@Currency", currency ?? "");
                WebWindowCmd4.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                thisConnection.Open();
                rdr = WebWindowCmd4.ExecuteReader();
                if (rdr.HasRows)
                {
                    rdr.Read();
                    // Each flag column is read as text and parsed by Convert.ToBoolean, which
                    // accepts "True" or "False" in any case. A NULL column reads as "" and makes
                    // the conversion throw FormatException, which the SqlException handler does
                    // not catch.
                    boolCustomerNumber = Convert.ToBoolean((rdr["CustomerNumber"].ToString()));
                    boolBillNumber = Convert.ToBoolean((rdr["BillNumber"].ToString()));
                    boolOrgNumber = Convert.ToBoolean((rdr["OrganisationNumber"].ToString()));

                    // Order values 1, 2 and 3 pick the slot a part fills. Any other value, such as
                    // 0, leaves the part out of the reference.
                    intCustomerNumberOrder = Convert.ToInt16((rdr["CustomerNumberOrder"].ToString()));
                    intBillNumberOrder = Convert.ToInt16((rdr["BillNumberOrder"].ToString()));
                    intOrgNumberOrder = Convert.ToInt16((rdr["OrganisationNumberOrder"].ToString()));

                    boolCustomerNumberLength = Convert.ToBoolean((rdr["CustomerNumberLength"].ToString()));
                    boolBillNumberLength = Convert.ToBoolean((rdr["BillNumberLength"].ToString()));
                    boolOrgNumberLength = Convert.ToBoolean((rdr["OrganisationNumberLength"].ToString()));

                    intCustomerNumberLength = Convert.ToInt16((rdr["CustomerNumberLengthInt"].ToString()));
                    intBillNumberLength = Convert.ToInt16((rdr["BillNumberLengthInt"].ToString()));
                    intOrgNumberLength = Convert.ToInt16((rdr["OrganisationNumberLengthInt"].ToString()));

                    intLength = Convert.ToInt16((rdr["LengthMin"].ToString()));
                    intLengthMax = Convert.ToInt16((rdr["LengthMax"].ToString()));

                    strStart = (rdr["StartFill"].ToString());
                    strFill = (rdr["Fill"].ToString());
                    intFillPosition = Convert.ToInt16((rdr["FillPosition"].ToString()));

                    boolFillRandom = Convert.ToBoolean((rdr["FillRandom"].ToString()));

                    boolCheckLength = Convert.ToBoolean((rdr["CheckLength"].ToString()));
                    boolCheckModulus = Convert.ToBoolean((rdr["CheckModulus"].ToString()));
                    intModulusType = Convert.ToInt16((rdr["Modulus"].ToString()));
                }
            }
            catch (SqlException SqlExceptionErr)
            {
                SqlExceptionError(SqlExceptionErr);
                return "";
            }
            finally
            {
                thisConnection.Close();
            }

            // Reorder strings and remove wrong characters.
            strOcrString1 = "";
            // Three slots start empty. A slot that no enabled part claims stays "" and adds
            // nothing to the result.
            strOcrString2 = strOcrString1;
            strOcrString3 = strOcrString1;
            // Fixed-length shaping keeps the rightmost characters of a long value and left-pads a
            // short one with zeros. The bill number and organisation number below follow the same
            // rule.
            if (boolCustomerNumberLength == boolTrue)
            {
                if (strCustomerNumber.Length > intCustomerNumberLength)
                {
                    // Keeps the last intCustomerNumberLength characters, so "1234567" at length 5
                    // becomes "34567".
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intCustomerNumberLength, intCustomerNumberLength);
                }
                else if (strCustomerNumber.Length < intCustomerNumberLength)
                {
                    strTest = "";
                    comparisonTotalLengt = 0;
                    // The if guards the do-while, which always runs at least once, so exactly the
                    // missing count of zeros is built. "42" at length 5 gets "000" and becomes
                    // "00042".
                    if (0 < intCustomerNumberLength - strCustomerNumber.Length)
                    {
                        do
                        {
                            strTest = strTest + "0";
                            comparisonTotalLengt = (short)(comparisonTotalLengt + 1);
                        } while (comparisonTotalLengt < intCustomerNumberLength - strCustomerNumber.Length);
                    }
                    strCustomerNumber = strTest + strCustomerNumber;
                }
            }
            if (boolBillNumberLength == boolTrue)
            {
                // billNumber must not be null here, because its Length is read directly.
                if (billNumber.Length > intBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLength, intBillNumberLength);
                }
                else if (billNumber.Length < intBillNumberLength)
                {
                    strTest = "";
                    comparisonTotalLengt = 0;
                    if (0 < intBillNumberLength - billNumber.Length)
                    {
                        do
                        {
                            strTest = strTest + "0";
                            comparisonTotalLengt = (short)(comparisonTotalLengt + 1);
                        } while (comparisonTotalLengt < intBillNumberLength - billNumber.Length);
                    }
                    billNumber = strTest + billNumber;
                }
            }
            if (boolOrgNumberLength == boolTrue)
            {
                if (sOrg.Length > intOrgNumberLength)
                {
                    sOrg = sOrg.Substring(sOrg.Length - intOrgNumberLength, intOrgNumberLength);
                }
                else if (sOrg.Length < intOrgNumberLength)
                {
                    strTest = "";
                    comparisonTotalLengt = 0;
                    if (0 < intOrgNumberLength - sOrg.Length)
                    {
                        do
                        {
                            strTest = strTest + "0";
                            comparisonTotalLengt = (short)(comparisonTotalLengt + 1);
                        } while (comparisonTotalLengt < intOrgNumberLength - sOrg.Length);
                    }
                    sOrg = strTest + sOrg;
                }
            }
            // Slot 1 goes to the first enabled part with order 1, checked in the order customer,
            // bill, organisation. If customer and bill both have order 1, the customer number
            // fills the slot and the bill number appears in no slot.
            if (boolCustomerNumber == boolTrue && intCustomerNumberOrder == 1)
            {
                strOcrString1 = strCustomerNumber;
            }
            else if (boolBillNumber == boolTrue && intBillNumberOrder == 1)
            {
                strOcrString1 = billNumber;
            }
            else if (boolOrgNumber == boolTrue && intOrgNumberOrder == 1)
            {
                strOcrString1 = sOrg;
            }

            // Slot 2 follows the same precedence with order 2.
            if (boolCustomerNumber == boolTrue && intCustomerNumberOrder == 2)
            {
                strOcrString2 = strCustomerNumber;
            }
            else if (boolBillNumber == boolTrue && intBillNumberOrder == 2)
            {
                strOcrString2 = billNumber;
            }
            else if (boolOrgNumber == boolTrue && intOrgNumberOrder == 2)
            {
                strOcrString2 = sOrg;
            }

            // Slot 3 follows the same precedence with order 3.
            if (boolCustomerNumber == boolTrue && intCustomerNumberOrder == 3)
            {
                strOcrString3 = strCustomerNumber;
            }
            else if (boolBillNumber == boolTrue && intBillNumberOrder == 3)
            {
                strOcrString3 = billNumber;
            }
            else if (boolOrgNumber == boolTrue && intOrgNumberOrder == 3)
            {
                strOcrString3 = sOrg;
            }

            // Each slot goes through GetIntFromString and is emptied when CheckIntString rejects
            // it. A rejected part drops out of the reference and nothing throws.
            strOcrString1 = GetIntFromString(strOcrString1);
            strOcrString2 = GetIntFromString(strOcrString2);
            strOcrString3 = GetIntFromString(strOcrString3);
            if (!CheckIntString(strOcrString1))
            {
                strOcrString1 = "";
            }
            if (!CheckIntString(strOcrString2))
            {
                strOcrString2 = "";
            }
            if (!CheckIntString(strOcrString3))
            {
                strOcrString3 = "";
            }

            // Calculates the fill number
            intTotalLength = (short)(strOcrString1.Length + strOcrString2.Length + strOcrString3.Length);
            // intOcrLength counts the start text plus the three parts. It leaves out fill and
            // check digits.
            intOcrLength = (short)(strStart.Length + intTotalLength);

            // intLuhn counts the trailing digits to reserve, one for the length digit and one for
            // the modulus digit, so it ranges from 0 to 2.
            intLuhn = 0;
            if (boolCheckLength == boolTrue)
            {
                intLuhn = 1;
            }
            if (boolCheckModulus == boolTrue)
            {
                intLuhn = (short)(intLuhn + 1);
            }

            // Fill is LengthMin minus the reserved digits and the current length. With LengthMin
            // 12, only a 5-digit bill number and a modulus check, fill = 12-(1+5)=6. With two
            // 5-digit parts and both checks it is 12-(2+10)=0.
            intFill = (short)(intLength - (intLuhn + intOcrLength));
            if (intFill > 0)
            {
                if (!(boolFillRandom))
                {
                    // A profile fill shorter than needed is extended with zeros, so "00" needing 5
                    // becomes "00000". Otherwise its first intFill characters are kept, so the
                    // 15-zero default needing 2 gives "00".
                    if (intFill > strFill.Length)
                    {
                        intTotalLength = 0;
                        if (0 < intFill - strFill.Length)
                        {
                            do
                            {
                                strFill = strFill + "0";
                                intTotalLength = (short)(intTotalLength + 1);
                            } while (strFill.Length < intFill);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, intFill);
                    }
                }
                else
                {
                    strTest = "";
                    // intCustomerNumberOrder is reused as the loop counter. The slots are already
                    // filled, so its ordering value is no longer needed.
                    intCustomerNumberOrder = 0;
                    if (0 < intFill)
                    {
                        do
                        {
                            // Random.Next's upper bound is exclusive, so each random fill digit is
                            // 0 through 8 and never 9. randNum is the form's single Random
                            // instance.
                            int comparisonRandom = randNum.Next(0, 9);
                            strTest = strTest + comparisonRandom;
                            intCustomerNumberOrder = (short)(intCustomerNumberOrder + 1);
                        } while (intCustomerNumberOrder < intFill);
                    }
                    strFill = strTest;
                }
            }
            else
            {
                // A zero or negative fill means no fill digits. Parts longer than LengthMin are
                // not shortened here and are only cut to LengthMax inside GetOCRwoModCheck.
                strFill = "";
            }

            // The assembled string comes back already cut to fit and carrying the length digit if
            // one is enabled. The modulus digit has not been added yet.
            strAdd = GetOCRwoModCheck(strStart, strOcrString1, strOcrString2, strOcrString3, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);

            if (boolCheckModulus == boolTrue)
            {
                if (intModulusType == 0)
                {
                    // The Luhn digit is computed over everything so far, including any length
                    // digit, and appended at the very end.
                    strAdd = strAdd + GetLuhn(strAdd);
                }
                else if (intModulusType == 1)
                {
                    // A Mod11 result of "X" triggers one change and one recomputation. Whatever
                    // the second GetMod11 call returns is appended.
                    strMod11 = GetMod11(strAdd);
                    if (strMod11 == "X")
                    {
                        if (strFill.Length > 0)
                        {
                            // Raises the last fill digit by one, with 9 wrapping to 0, so fill
                            // "0049" becomes "0040". The string is then rebuilt so the new fill
                            // sits at its configured position.
                            intFill = (short)(Convert.ToInt16((strFill.Substring(strFill.Length - 1, 1))) + 1);
                            intFill = intFill <= 9 ? intFill : (short)0;
                            strFill = strFill.Substring(0, strFill.Length - 1) + intFill;
                            strAdd = GetOCRwoModCheck(strStart, strOcrString1, strOcrString2, strOcrString3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the third character from the end is raised by one
                            // instead, with 9 wrapping to 0, so "1234567" becomes "1234667". This
                            // needs at least three characters, and that character must be a digit
                            // for Convert.ToInt16 to parse it.
                            intModulus = (short)(Convert.ToInt16((strAdd.Substring(strAdd.Length - 3, 1))) + 1);
                            intModulus = intModulus <= 9 ? intModulus : (short)0;
                            strAdd = strAdd.Substring(0, strAdd.Length - 3) + intModulus + strAdd.Substring(strAdd.Length - 2, 2);
                        }
                        strMod11 = GetMod11(strAdd);
                    }
                    strAdd = strAdd + strMod11;
                }
            }

            return strAdd;
        }

        /// <summary>
        /// Assembles the start text, the three parts and the fill in the order set by the fill
        /// position, and cuts the result to LengthMax minus one place per enabled check digit. It
        /// then appends the length digit if one is enabled. The MarshalAs attributes affect only
        /// interop marshalling and change nothing in this managed call.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool boolTrue = true;
            string strAdd = "";
            short comparisonLength;

            if (intFillPosition == 0)
            {
                // Position 0 puts the fill last. Any value outside 0 to 3 matches no branch and
                // leaves strAdd as "", so the result is at most the length digit, such as "1" or
                // "2".
                strAdd = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                string[] temp4 =
                {
                    strStart,
                    strFill,
                    ocrString1,
                    ocrString2,
                    ocrString3,
                };
                strAdd = string.Concat(temp4);
            }
            else if (intFillPosition == 2)
            {
                string[] temp5 =
                {
                    strStart,
                    ocrString1,
                    strFill,
                    ocrString2,
                    ocrString3,
                };
                strAdd = string.Concat(temp5);
            }
            else if (intFillPosition == 3)
            {
                string[] temp6 =
                {
                    strStart,
                    ocrString1,
                    ocrString2,
                    strFill,
                    ocrString3,
                };
                strAdd = string.Concat(temp6);
            }
            if (boolCheckLength == boolTrue)
            {
                // Reserves room for each trailing check digit, so LengthMax 12 with both checks
                // allows 10 characters before they are added.
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (strAdd.Length > intLengthMax)
            {
                // The cut removes characters from the end, so fill or later parts placed last are
                // lost first.
                strAdd = strAdd.Substring(0, intLengthMax);
            }
            if (boolCheckLength == boolTrue)
            {
                // The length digit counts the final total, including itself and the modulus digit
                // still to come. Ten characters with both checks give 12.
                comparisonLength = (short)(strAdd.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    comparisonLength = (short)(comparisonLength + 1);
                }
                // Only the last digit of the total is appended: 7 stays "7", and 12 becomes
                // Substring(1,1) = "2". A short cannot exceed 32767, so the branches up to 100000
                // cover every value.
                if (comparisonLength < 10)
                {
                    strAdd = strAdd + comparisonLength;
                }
                else if (comparisonLength < 100)
                {
                    strAdd = strAdd + comparisonLength.ToString().Substring(1, 1);
                }
                else if (comparisonLength < 1000)
                {
                    strAdd = strAdd + comparisonLength.ToString().Substring(2, 1);
                }
                else if (comparisonLength < 10000)
                {
                    strAdd = strAdd + comparisonLength.ToString().Substring(3, 1);
                }
                else if (comparisonLength < 100000)
                {
                    strAdd = strAdd + comparisonLength.ToString().Substring(4, 1);
                }
            }

            return strAdd;
        }

        /// <summary>
        /// Writes one row to the Log table stamped with the current time and the logged-in user's
        /// name. It returns the new identity as text, or "" when the insert raises SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection thisConnection = new SqlConnection();

            thisConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand foereCmd2 = new SqlCommand();
                foereCmd2.Connection = thisConnection;
                foereCmd2.CommandType = CommandType.Text;
                // The timestamp goes through ConvertToSqlDateTime and is placed in the SQL as a
                // quoted literal. Title, text and user name go in as parameters.
                DateTime dateTimeNow = DateTime.Now;
                string strSqlInsert = "";
                string[] temp0 =
                {
            "INSERT INTO [Log] " +
                "([Title],[Text],[DateCreated],[UserCreated]) VALUES(" +
            "@Title, @Text, '",
                    ConvertToSqlDateTime(dateTimeNow),
            "', ",
                    "@UserName",
            "); select @@identity as IdentityNo5"
                };
                strSqlInsert = string.Concat(temp0);
                foereCmd2.CommandText = string.Format(strSqlInsert, this.Name);
                // The title is cut to 50 characters and the text to 99999, and a null for either
                // is stored as "".
                foereCmd2.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                foereCmd2.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                foereCmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                thisConnection.Open();
                // The trailing select @@identity returns the last identity value the session
                // produced, and it is read from the single result row.
                SqlDataReader rdr2 = foereCmd2.ExecuteReader();
                string IdentityNo5 = "";
                if (rdr2.HasRows)
                {
                    rdr2.Read();
                    IdentityNo5 = (rdr2["IdentityNo5"].ToString());
                }
                return IdentityNo5;
            }
            catch (SqlException SqlExceptionErr)
            {
                SqlExceptionError(SqlExceptionErr);
                return "";
            }
            finally
            {
                thisConnection.Close();
            }
        }

        /// <summary>
        /// Turns null into "" and cuts anything longer than maxLength, so ("abcdef", 3) gives "abc"
        /// and (null, 3) gives "".
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            value = value ?? "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Returns the IDs of active customer groups in an array of at least ten slots. The array
        /// is filled from index 0 and every unused slot holds "", so readers stop at the first "".
        /// sqlString is appended straight after the Active filter and must continue the WHERE
        /// clause, for example by starting with AND, or be empty. On SqlException it returns the
        /// IDs gathered so far.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection thisConnection = new SqlConnection();

            thisConnection = ConnectToDatabase(databaseConnection2);
            string[] strStringArr1 = new string[10];
            for (short temp4 = 0; temp4 < strStringArr1.Length; temp4++)
            {
                strStringArr1[temp4] = "";
            }

            try
            {
                SqlCommand foereCmd23 = new SqlCommand();
                foereCmd23.Connection = thisConnection;
                foereCmd23.CommandType = CommandType.Text;
                string strSelect;
                strSelect = "";
                strSelect = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " +
                    sqlString;
                foereCmd23.CommandText = string.Format(strSelect, this.Name);
                thisConnection.Open();
                SqlDataReader rdr23 = foereCmd23.ExecuteReader();
                int i = 0;
                if (rdr23.HasRows)
                {
                    while (rdr23.Read())
                    {
                        // The array is enlarged through IncreaseStringArray before an index past
                        // its end is written.
                        if (i >= strStringArr1.Length)
                        {
                            strStringArr1 = IncreaseStringArray(strStringArr1, 10);
                        }
                        strStringArr1[i] = (rdr23["CustomerGroupID"].ToString());
                        i++;
                    }
                }
                return strStringArr1;
            }
            catch (SqlException SqlExceptionErr)
            {
                SqlExceptionError(SqlExceptionErr);
                return strStringArr1;
            }
            finally
            {
                thisConnection.Close();
            }
        }

        /// <summary>
        /// Looks up a customer group's ID by exact name. It returns the first row's ID, "-1" when
        /// no group has that name, and "" when the query raises SqlException, so callers can tell
        /// "not found" apart from "failed".
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection thisConnection = new SqlConnection();

            thisConnection = ConnectToDatabase(databaseConnection2);
            string strCompanyID;
            strCompanyID = "";

            try
            {
                SqlCommand foereCmd22 = new SqlCommand();
                foereCmd22.Connection = thisConnection;
                foereCmd22.CommandType = CommandType.Text;
                string strSelect;
                strSelect = "";
                strSelect = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                foereCmd22.CommandText = string.Format(strSelect, this.Name);
                foereCmd22.Parameters.AddWithValue("@Name", name ?? "");
                thisConnection.Open();
                SqlDataReader rdr22 = foereCmd22.ExecuteReader();
                if (rdr22.HasRows)
                {
                    rdr22.Read();
                    strCompanyID = (rdr22["CustomerGroupID"].ToString());
                }
                else
                {
                    // "-1" marks a name with no matching group, which is different from the ""
                    // returned on a database error.
                    strCompanyID = "-1";
                }
            }
            catch (SqlException SqlExceptionErr)
            {
                SqlExceptionError(SqlExceptionErr);
                return "";
            }
            finally
            {
                thisConnection.Close();
            }
            return strCompanyID;
        }

        /// <summary>
        /// Links one customer to each group ID in the array. An existing link, active or not, is
        /// set active, and a missing one is inserted as active. Each group handled writes one
        /// Update entry for the Customer table. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection thisConnection = new SqlConnection();
                thisConnection = ConnectToDatabase(databaseConnection2);
                int i = 0;
                // The loop stops at the end of the array, at the first "" ID, or at once when
                // customerID is "". A null customerID or null entry passes these checks and is
                // sent as "".
                while ((i < customerGroupID.Length) && (customerID != "") && (customerGroupID[i] != ""))
                {
                    string strInsert;
                    string thisCustomerGroupPostID;
                    SqlCommand foereCmd21;
                    SqlCommand foereCmd212;
                    SqlCommand foereCmd213;
                    thisCustomerGroupPostID = "";

                    // The lookup has no Active filter, so an inactive link is found and
                    // reactivated rather than duplicated.
                    try
                    {
                        foereCmd21 = new SqlCommand();
                        foereCmd21.Connection = thisConnection;
                        foereCmd21.CommandType = CommandType.Text;
                        strInsert = "";
                        strInsert = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND " +
                            "CustomerID = @CustomerID";
                        foereCmd21.CommandText = string.Format(strInsert, this.Name);
                        foereCmd21.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        foereCmd21.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        thisConnection.Open();
                        SqlDataReader rdr33 = foereCmd21.ExecuteReader();

                        if (rdr33.HasRows)
                        {
                            rdr33.Read();
                            thisCustomerGroupPostID = (rdr33["CustomerGroupPostID"].ToString());
                        }
                    }
                    catch (SqlException SqlExceptionErr)
                    {
                        // Any SQL error ends the whole method. Groups already handled stay linked,
                        // and the current group is neither linked nor logged.
                        SqlExceptionError(SqlExceptionErr);
                        return;
                    }
                    finally
                    {
                        thisConnection.Close();
                    }

                    // An empty post ID means no link row exists yet, so a new active row is
                    // inserted. Otherwise the found row is set active.
                    if (thisCustomerGroupPostID == "")
                    {
                        try
                        {
                            foereCmd213 = new SqlCommand();
                            foereCmd213.Connection = thisConnection;
                            foereCmd213.CommandType = CommandType.Text;
                            strInsert = "";
                            string[] temp20 =
                            {
                        "INSERT INTO [CustomerGroupPost] " +
                        "([Active],[CustomerGroupID],[CustomerID]) VALUES(" +
                        "'True', ",
                                "@CustomerGroupID",
                        ", ",
                                "@CustomerID",
                        "); select @@identity as IdentityNo6"
                            };
                            strInsert = string.Concat(temp20);
                            foereCmd213.CommandText = string.Format(strInsert, this.Name);
                            foereCmd213.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            foereCmd213.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            thisConnection.Open();
                            SqlDataReader rdr34 = foereCmd213.ExecuteReader();
                            string IdentityNo6 = "";
                            if (rdr34.HasRows)
                            {
                                rdr34.Read();
                                IdentityNo6 = (rdr34["IdentityNo6"].ToString());
                            }
                        }
                        catch (SqlException SqlExceptionErr)
                        {
                            SqlExceptionError(SqlExceptionErr);
                            return;
                        }
                        finally
                        {
                            thisConnection.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            foereCmd212 = new SqlCommand();
                            foereCmd212.Connection = thisConnection;
                            foereCmd212.CommandType = CommandType.Text;
                            strInsert = "";
                            strInsert = "UPDATE CustomerGroupPost " +
                            "SET Active = 'True' " +
                            "WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            foereCmd212.CommandText = string.Format(strInsert, this.Name);
                            foereCmd212.Parameters.AddWithValue("@CustomerGroupPostID", thisCustomerGroupPostID);
                            thisConnection.Open();
                            int insertedRows212 = foereCmd212.ExecuteNonQuery();
                        }
                        catch (SqlException SqlExceptionErr)
                        {
                            SqlExceptionError(SqlExceptionErr);
                            return;
                        }
                        finally
                        {
                            thisConnection.Close();
                        }
                    }
                    // This runs after either branch succeeds. InsertLogEntry may skip the write
                    // depending on the user's log settings.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                    i++;
                }
            }
        }

        /// <summary>
        /// Writes one SqlTransactionLog row for an action on a table row, but only when the
        /// logged-in user's flag for that kind of action is on. It returns the new identity as
        /// text. It also returns "" when logging is turned off for that kind or the insert raises
        /// SqlException, so the two cases look the same to the caller.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1". A null id passes this check and is stored as ""
            // through the parameter's null handling.
            if (id == "")
            {
                id = "-1";
            }
            // Convert.ToInt16 on the boxed enum gives its underlying number, which is then cast to
            // SqlTransactionType. A value outside the Int16 range throws OverflowException.
            SqlTransactionType sqlTransactionTypeEnum = (SqlTransactionType)(Convert.ToInt16(sqlTransactionType));
            // Each of the ten listed kinds is skipped when the user's matching Log flag is false.
            // A kind not named here is always written.
            if (((sqlTransactionTypeEnum == SqlTransactionType.Select) && (!loggedInUser.LogSelect)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.MultiSelect) && (!loggedInUser.LogMultiSelect)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.Update) && (!loggedInUser.LogUpdate)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.MultiUpdate) && (!loggedInUser.LogMultiUpdate)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.Insert) && (!loggedInUser.LogInsert)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.MultiInsert) && (!loggedInUser.LogMultiInsert)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.Delete) && (!loggedInUser.LogDelete)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.MultiDelete) && (!loggedInUser.LogMultiDelete)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.SelectAndExport) && (!loggedInUser.LogExport)) ||
                    ((sqlTransactionTypeEnum == SqlTransactionType.SelectAndPrint) && (!loggedInUser.LogPrint)))
            {
                return "";
            }

            SqlConnection thisConnection = new SqlConnection();

            thisConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand foereCmd2 = new SqlCommand();
                foereCmd2.Connection = thisConnection;
                foereCmd2.CommandType = CommandType.Text;
                string strSqlInsert = "";
                string[] temp0 =
                {
            "INSERT INTO [SqlTransactionLog] " +
                "([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(" +
            "@TableName, @TableID, '",
                    Convert.ToInt16(sqlTransactionTypeEnum).ToString(),
            "', '",
                    ConvertToSqlDateTime(DateTime.Now),
            "', @UserName",
            "); select @@identity as IdentityNo7"
                };
                // The type number and the timestamp are placed in the SQL as quoted literals.
                // Table name, row ID and user name go in as parameters.
                strSqlInsert = string.Concat(temp0);
                foereCmd2.CommandText = string.Format(strSqlInsert, this.Name);
                foereCmd2.Parameters.AddWithValue("@TableName", table ?? "");
                foereCmd2.Parameters.AddWithValue("@TableID", id ?? "");
                foereCmd2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                thisConnection.Open();
                // The trailing select @@identity returns the new row's identity, which is read
                // from the single result row.
                SqlDataReader rdr2 = foereCmd2.ExecuteReader();
                string IdentityNo7 = "";
                if (rdr2.HasRows)
                {
                    rdr2.Read();
                    IdentityNo7 = (rdr2["IdentityNo7"].ToString());
                }
                return IdentityNo7;
            }
            catch (SqlException SqlExceptionErr)
            {
                SqlExceptionError(SqlExceptionErr);
                return "";
            }
            finally
            {
                thisConnection.Close();
            }
        }
    }
}
