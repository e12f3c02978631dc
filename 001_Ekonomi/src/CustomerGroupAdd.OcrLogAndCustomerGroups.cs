/*
 * Builds OCR payment reference numbers, writes entries to the Log and SqlTransactionLog tables,
 * and links a customer to customer groups. XCreateOCR reads the customer's numbers and the
 * matching OCR profile, pads or trims each part, and orders them into three slots.
 * GetOCRwoModCheck then joins the parts with a prefix and a fill, and may add a length digit;
 * XCreateOCR appends the modulus check digit last. GetCustomerGroup and GetCustomerGroupID produce
 * group IDs that AddCustomerGroup uses to create or reactivate CustomerGroupPost rows, and each
 * link is recorded through InsertLogEntry. Every method opens and closes its own connection from
 * databaseConnection2, and on a SqlException it reports through SqlExceptionError and returns
 * early.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Net.Mail;
using BarcodeLib;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class CustomerGroupAdd : Form
    {
        /// <summary>
        /// Returns the digit string for a bill in the given currency, or "" if either query fails;
        /// the profile settings decide which parts are used, how long each part is, the fill, and
        /// the check digits.
        /// </summary>
        string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;
            SqlConnection sqlCon = new SqlConnection();
            SqlDataReader sqlDataR;
            string strTemp;
            string ocrString1;
            string ocrString2;
            string ocrString3;
            string ocrTemp;
            string strCustomerNumber;
            string strOrganisationNumber;
            string strReturnString;



            //hitta ocrnmr i tabellen customer
            sqlCon = ConnectToDatabase(databaseConnection2);
            // The customer and organisation numbers start empty, so an unknown customerID leaves
            // both parts empty, and they are blanked later.
            strTemp = "";
            strCustomerNumber = strTemp;
            strOrganisationNumber = strTemp;
            try
            {
                SqlCommand sqlCom1 = new SqlCommand();
                sqlCom1.Connection = sqlCon;
                sqlCom1.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
                sqlCom1.CommandText = string.Format(strSQL, Name);
                sqlCom1.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlCon.Open();
                sqlDataR = sqlCom1.ExecuteReader();
                // Only the first returned row is read.
                if (sqlDataR.HasRows)
                {
                    sqlDataR.Read();
                    strCustomerNumber = sqlDataR["CustomerNumber"].ToString();
                    strOrganisationNumber = sqlDataR["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException sqlErr)
            {
                SqlExceptionError(sqlErr);
                return "";
            }
            finally { sqlCon.Close(); }

            // These defaults apply when no active profile matches: the bill number alone in slot
            // 1, a minimum length of 5, a maximum of 12, a fill of zeros at the end, and no length
            // or modulus digit.
            bool boolUseCustomerNumber = false;
            bool boolUseBillNumber = true;
            bool boolUseOrganisationNumber = false;
            short intCustomerNumberOrder = 0;
            short intBillNumberOrder = 1;
            short intOrganisationNumberOrder = 0;
            bool boolCustomerNumberUseLength = false;
            bool boolBillNumberUseLenth = false;
            bool boolOrganisationNumberUseLength = false;
            short  intCustomerNumberLength = 5;
            short intBillNumberLength = 5;
            short intOrganisationNumberLength = 5;
            short intLengthMin = 5;
            short intLengthMax = 12;
            string strStart = "";
            string strFill = "000000000000000";
            short intFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short intModulus = 0;
            try
            {
                SqlCommand sqlCom1 = new SqlCommand();
                sqlCom1.Connection = sqlCon;
                sqlCom1.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                // A profile matches only when it is active, linked through an active
                // OCRProfileCompany row to the customer's company, and linked through an active
                // OCRProfileCurrency row to the given currency; if several match, only the first
                // row read is used.
                strSQL = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,"+
                "OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,"+
                "OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,"+
                "OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,"+
                "OCRProfile.LengthMin,OCRProfile.LengthMax,"+
                "OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,"+
                "OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus "+
                "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer "+
                "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' "+
                "AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' "+
                "AND OCRProfileCurrency.Currency = @currency "+
                "AND Customer.CustomerID = @customerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                sqlCom1.CommandText = string.Format(strSQL, Name);
                sqlCom1.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCom1.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlCon.Open();
                sqlDataR = sqlCom1.ExecuteReader();
                if (sqlDataR.HasRows)
                {
                    sqlDataR.Read();
                    // Each column is read as text and then converted; a NULL column gives "",
                    // which these conversions reject with a FormatException that the SqlException
                    // handler does not catch.
                    boolUseCustomerNumber = Convert.ToBoolean(sqlDataR["CustomerNumber"].ToString());
                    boolUseBillNumber = Convert.ToBoolean(sqlDataR["BillNumber"].ToString());
                    boolUseOrganisationNumber = Convert.ToBoolean(sqlDataR["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = Convert.ToInt16(sqlDataR["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(sqlDataR["BillNumberOrder"].ToString());
                    intOrganisationNumberOrder = Convert.ToInt16(sqlDataR["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberUseLength = Convert.ToBoolean(sqlDataR["CustomerNumberLength"].ToString());
                    boolBillNumberUseLenth = Convert.ToBoolean(sqlDataR["BillNumberLength"].ToString());
                    boolOrganisationNumberUseLength = Convert.ToBoolean(sqlDataR["OrganisationNumberLength"].ToString());
                    intCustomerNumberLength = Convert.ToInt16(sqlDataR["CustomerNumberLengthInt"].ToString());
                    intBillNumberLength = Convert.ToInt16(sqlDataR["BillNumberLengthInt"].ToString());
                    intOrganisationNumberLength = Convert.ToInt16(sqlDataR["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(sqlDataR["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(sqlDataR["LengthMax"].ToString());
                    strStart = sqlDataR["StartFill"].ToString();
                    strFill = sqlDataR["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(sqlDataR["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(sqlDataR["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(sqlDataR["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(sqlDataR["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(sqlDataR["Modulus"].ToString());
                }

            }
            catch (SqlException sqlErr)
            {
                SqlExceptionError(sqlErr);
                return "";
            }
            finally { sqlCon.Close(); }
 

            strTemp = "";
            ocrString1 = strTemp;
            ocrString2 = strTemp;
            ocrString3 = strTemp;
            // When the profile fixes a part's length, a longer value keeps its rightmost
            // characters and a shorter value is padded with leading zeros. With a length of 5,
            // "1234567" becomes "34567" and "123" becomes "00123".
            if (boolCustomerNumberUseLength == boolTrue)
            {
                if (strCustomerNumber.Length > intCustomerNumberLength)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intCustomerNumberLength, intCustomerNumberLength);
                }
                else if (strCustomerNumber.Length < intCustomerNumberLength)
                {
                    string strZero = "";
                    short intCounter;
                    intCounter = 0;
                    // The loop adds exactly as many zeros as the length is short. The guard skips
                    // the loop when the difference is zero or less, which would otherwise never
                    // meet the exit test.
                    if (intCounter < (intCustomerNumberLength - strCustomerNumber.Length))
                    {
                        do
                        {
                            strZero = strZero + "0";
                            intCounter = Convert.ToInt16(intCounter + 1);
                        } while (!(intCounter == (intCustomerNumberLength - strCustomerNumber.Length)));
                    }
                    strCustomerNumber = strZero + strCustomerNumber;
                }

            }
            // The bill number follows the same trim-or-pad rule with its own length setting.
            if (boolBillNumberUseLenth == boolTrue)
            {
                if (billNumber.Length > intBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLength, intBillNumberLength);
                }
                else if (billNumber.Length < intBillNumberLength)
                {
                    string strZero = "";
                    short intCounter;
                    intCounter = 0;
                    if (intCounter < (intBillNumberLength - billNumber.Length))
                    {
                        do
                        {
                            strZero = strZero + "0";
                            intCounter = Convert.ToInt16(intCounter + 1);
                        } while (!(intCounter == (intBillNumberLength - billNumber.Length)));
                    }
                    billNumber = strZero + billNumber;
                }

            }
            // The organisation number follows the same trim-or-pad rule with its own length
            // setting.
            if (boolOrganisationNumberUseLength == boolTrue)
            {
                if (strOrganisationNumber.Length > intOrganisationNumberLength)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - intOrganisationNumberLength, intOrganisationNumberLength);
                }
                else if (strOrganisationNumber.Length < intOrganisationNumberLength)
                {
                    string strZero = "";
                    short intCounter;
                    intCounter = 0;
                    if (intCounter < (intOrganisationNumberLength - strOrganisationNumber.Length))
                    {
                        do
                        {
                            strZero = strZero + "0";
                            intCounter = Convert.ToInt16(intCounter + 1);
                        } while (!(intCounter == (intOrganisationNumberLength - strOrganisationNumber.Length)));
                    }
                    strOrganisationNumber = strZero + strOrganisationNumber;
                }

            }
            // Each slot from 1 to 3 takes the first enabled part whose order equals the slot
            // number, checking customer, then bill, then organisation. A part with an order
            // outside 1–3 is never placed, and a slot with no match stays "".
            if ((boolUseCustomerNumber == boolTrue) && (intCustomerNumberOrder == 1))
            {
                ocrString1 = strCustomerNumber;
            }
            else if ((boolUseBillNumber == boolTrue) && (intBillNumberOrder == 1))
            {
                ocrString1 = billNumber;
            }
            else if ((boolUseOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 1))
            {
                ocrString1 = strOrganisationNumber;
            }
            if ((boolUseCustomerNumber == boolTrue) && (intCustomerNumberOrder == 2))
            {
                ocrString2 = strCustomerNumber;
            }
            else if ((boolUseBillNumber == boolTrue) && (intBillNumberOrder == 2))
            {
                ocrString2 = billNumber;
            }
            else if ((boolUseOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 2))
            {
                ocrString2 = strOrganisationNumber;
            }
            if ((boolUseCustomerNumber == boolTrue) && (intCustomerNumberOrder == 3))
            {
                ocrString3 = strCustomerNumber;
            }
            else if ((boolUseBillNumber == boolTrue) && (intBillNumberOrder == 3))
            {
                ocrString3 = billNumber;
            }
            else if ((boolUseOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 3))
            {
                ocrString3 = strOrganisationNumber;
            }
            // Each slot is passed through GetIntFromString, and any slot that then fails
            // CheckIntString is blanked, so it adds nothing to the reference.
            ocrString1 = GetIntFromString(ocrString1);
            ocrString2 = GetIntFromString(ocrString2);
            ocrString3 = GetIntFromString(ocrString3);
            if (CheckIntString(ocrString1) == false)
            {
                ocrString1 = "";
            }
            if (CheckIntString(ocrString2) == false)
            {
                ocrString2 = "";
            }
            if (CheckIntString(ocrString3) == false)
            {
                ocrString3 = "";
            }
            // intTemp is the combined length of the three slots, and intTemp2 adds the prefix
            // length.
            short intTemp = Convert.ToInt16(ocrString2.Length + ocrString3.Length + ocrString1.Length);
            short intTemp2 = Convert.ToInt16(strStart.Length + intTemp);
            short intTemp4;
            intTemp4 = 0;
            // intTemp4 counts the check digits to be appended: one for the length digit and one
            // for the modulus digit.
            if (boolCheckLength == boolTrue)
            {
                intTemp4 = 1;
            }
            if (boolCheckModulus == boolTrue)
            {
                intTemp4 = Convert.ToInt16(intTemp4 + 1);
            }
            // intTemp6 is how many fill characters are needed to reach the minimum length. For
            // example, with a minimum of 5, no prefix, bill "12" and both checks on, this is 5 -
            // (2 + 2) = 1.
            short intTemp6 = Convert.ToInt16(intLengthMin - Convert.ToInt16(intTemp4 + intTemp2));
            if (intTemp6 > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill is cut to the needed length, or padded on the right with zeros
                    // when the profile's fill is too short.
                    if (intTemp6 > strFill.Length)
                    {
                        short intCounter;
                        intCounter = 0;
                        short intFillMissing = Convert.ToInt16(intTemp6 - strFill.Length);
                        if (intCounter < intFillMissing)
                        {
                            do
                            {
                                strFill = strFill + "0";
                                intCounter = Convert.ToInt16(intCounter + 1);
                            } while (intCounter < intFillMissing);
                        }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, intTemp6);
                    }
                }
                else
                {
                    // A random fill is rebuilt from scratch, taking one randNum.Next(0, 9) value
                    // for each missing character.
                    strFill = "";
                    short intCounter;
                    intCounter = 0;
                    if (intCounter < intTemp6)
                    {
                        do
                        {
                            int intRandom = randNum.Next(0,9);
                            strFill = strFill + intRandom.ToString();
                            intCounter = Convert.ToInt16(intCounter + 1);
                        } while (!(intCounter == intTemp6));
                    }
                }
            }
            else
            {
                // When the parts already reach the minimum length, no fill is used.
                strFill = "";
            }
            
            // Continuing the example, fill position 0 gives "120", and the length digit makes it
            // "1205" before the modulus digit is added.
            strReturnString = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, intLengthMax, strFill, intFillPosition,boolCheckLength,boolCheckModulus);
            if (boolCheckModulus == boolTrue)
            {
                if (intModulus == 0)
                {
                    // Modulus setting 0 appends the GetLuhn result, computed over the full string
                    // including any length digit.
                    strReturnString = strReturnString + GetLuhn(strReturnString);
                }
                else if (intModulus == 1)
                {
                    // With modulus setting 1, an "X" result from GetMod11 is not appended
                    // directly; one digit is changed first so that the check is recomputed on a
                    // different number.
                    ocrTemp = GetMod11(strReturnString);
                    if (ocrTemp == "X")
                    {
                        // When there is a fill, its last digit is raised by one (9 wraps to 0),
                        // and the reference is rebuilt so the length digit and truncation are
                        // applied again.
                        if (strFill.Length > 0)
                        {
                            short intTemp3;
                            intTemp3 = Convert.ToInt16(Convert.ToInt16(strFill.Substring((strFill.Length - 1), 1)) + 1);
                            if (intTemp3 > 9)
                            {
                                intTemp3 = 0;
                            }
                            short intTemp5 = intTemp3;
                            strFill = strFill.Substring(0, strFill.Length - 1) + intTemp5;
                            // true is passed for the modulus flag so that the rebuilt string again
                            // leaves room for the check digit.
                            strReturnString = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            short intTemp3;
                            // Without a fill, the digit three places from the end is raised by one
                            // (9 wraps to 0), and the last two characters are kept unchanged.
                            intTemp3 = Convert.ToInt16(Convert.ToInt16(strReturnString.Substring((strReturnString.Length - 3), 1)) + 1);
                            if (intTemp3 > 9)
                            {
                                intTemp3 = 0;
                            }
                            short intTemp5 = intTemp3;
                            strReturnString = strReturnString.Substring(0, strReturnString.Length - 3) + intTemp5 + strReturnString.Substring(strReturnString.Length - 2, 2);
                        }
                        // The check digit is recomputed only once, and the result is appended
                        // whatever its value.
                        ocrTemp = GetMod11(strReturnString);
                    }

                    strReturnString = strReturnString + ocrTemp;
                }

            }




            return strReturnString;

        }
        /// <summary>
        /// Joins the prefix, the three slots and the fill, cuts the result to fit the maximum
        /// length, and appends the length digit when enabled; it never adds the modulus digit.
        /// </summary>
        string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool boolTrue = true;
            string strMode;
            strMode = "";
            // Fill position 0 puts the fill last, 1 puts it right after the prefix, 2 after slot
            // 1, and 3 after slot 2. Any other value leaves the result "".
            if (intFillPosition == 0)
            {
                strMode = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                strMode = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                strMode = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                strMode = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            // The maximum loses one place for each check digit still to be appended, so the final
            // string stays within intLengthMax.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so the end of the string is lost first.
            if (strMode.Length > intLengthMax)
            {
                strMode = strMode.Substring(0, intLengthMax);
            }
            // The length digit is the final total length, counting the length digit itself and any
            // modulus digit. A 10-character body with both checks gives 12, so "2" is appended.
            if (boolCheckLength == boolTrue)
            {
                short intTemp;
                intTemp = Convert.ToInt16(strMode.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    intTemp = Convert.ToInt16(intTemp + 1);
                }
                // Totals below 10 are appended whole. Longer totals contribute only their last
                // digit.
                if (intTemp < 10)
                {
                    short intTemp1 = intTemp;
                    strMode = strMode + intTemp1;
                }
                else if (intTemp < 100)
                {
                    short intTemp2 = intTemp;
                    strMode = strMode + intTemp2.ToString().Substring(1, 1);
                }
                else if (intTemp < 1000)
                {
                    short intTemp3 = intTemp;
                    strMode = strMode + intTemp3.ToString().Substring(2, 1);
                }
                else if (intTemp < 10000)
                {
                    short intTemp4 = intTemp;
                    strMode = strMode + intTemp4.ToString().Substring(3, 1);
                }
                else if (intTemp < 100000)
                {
                    short intTemp5 = intTemp;
                    strMode = strMode + intTemp5.ToString().Substring(4, 1);
                }
            }

            return strMode;
        }
        /// <summary>
        /// Inserts a Log row stamped with the current time and the logged-in user's name, and
        /// returns the new row's identity, or "" on a SQL error.
        /// </summary>
        string LogSaveNew(string title, string text)
        {
            SqlConnection sqlCon = new SqlConnection();
            SqlCommand sqlCom1;
            SqlDataReader sqlDataR;
            string strTemp;
            string strReturn;
            sqlCon = ConnectToDatabase(databaseConnection2);


            strReturn = "";
            DateTime dateValue;
            try
            {
                sqlCom1 = new SqlCommand();
                sqlCom1.Connection = sqlCon;
                sqlCom1.CommandType = System.Data.CommandType.Text;
                dateValue = DateTime.Now;
                strTemp = "";
                // The title and text go through ProperSqlString with limits of 50 and 99999. The
                // SELECT of @@identity in the same batch makes the reader's first row the ID just
                // created.
                strTemp = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('" + ProperSqlString(title, 50) + "', '" + ProperSqlString(text, 99999) + "', '" + ConvertToSqlDateTime(dateValue) + "', @userName); select @@identity as IdentityNo5";
                sqlCom1.CommandText = string.Format(strTemp, Name);
                sqlCom1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                sqlCon.Open();
                sqlDataR = sqlCom1.ExecuteReader();
                string strTemp1;
                strTemp1 = "";
                if (sqlDataR.HasRows)
                {
                    sqlDataR.Read();
                    strReturn = sqlDataR["IdentityNo5"].ToString();
                }
            }
            catch (SqlException sqlErr)
            {
                SqlExceptionError(sqlErr);
                return "";
            }
            finally { sqlCon.Close(); }
            return strReturn;

        }

        /// <summary>
        /// Returns the IDs of active customer groups. sqlString is appended directly after the
        /// Active filter, so it must begin with a connector such as AND or ORDER BY, or be empty.
        /// </summary>
        string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlCon = new SqlConnection();
            string[] strReturn;
            // The ten starting slots are set to "", so with fewer than ten groups the list ends at
            // the first empty entry, which AddCustomerGroup treats as the end.
            strReturn = new string[10];
            {
                short intCounter;
                intCounter = 0;
                if (intCounter < strReturn.Length)
                {
                    do
                    {
                        strReturn[intCounter] = "";
                        intCounter = Convert.ToInt16(intCounter + 1);
                    } while (!(intCounter == strReturn.Length));
                }
            }


            sqlCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCom1 = new SqlCommand();
                sqlCom1.Connection = sqlCon;
                sqlCom1.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCom1.CommandText = string.Format(strSQL, Name);
                sqlCon.Open();
                SqlDataReader sqlDataR = sqlCom1.ExecuteReader();
                int counter = 0;
                if (sqlDataR.HasRows)
                {
                    while (sqlDataR.Read())
                    {
                        // When the array is full, it is grown through IncreaseStringArray with 10
                        // before the next ID is stored.
                        if (counter >= strReturn.Length)
                        {
                            strReturn = IncreaseStringArray(strReturn, 10);
                        }
                        strReturn[counter] = sqlDataR["CustomerGroupID"].ToString();
                        counter = counter + 1;
                    }
                }
            }
            catch (SqlException sqlErr)
            {
                SqlExceptionError(sqlErr);
                // On a SQL error, the IDs read so far are still returned.
                return strReturn;
            }
            finally { sqlCon.Close(); }

            return strReturn;
        }
        /// <summary>
        /// Looks up a group ID by exact name. It returns "-1" when no group has that name and ""
        /// when the query fails, so callers can tell the two cases apart.
        /// </summary>
        string GetCustomerGroupID(string name)
        {
            SqlConnection sqlCon = new SqlConnection();
            string strReturn;
            sqlCon = ConnectToDatabase(databaseConnection2);

            strReturn = "";
            try
            {
                SqlCommand sqlCom1 = new SqlCommand();
                sqlCom1.Connection = sqlCon;
                sqlCom1.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                sqlCom1.CommandText = string.Format(strSQL, Name);
                sqlCom1.Parameters.AddWithValue("@name", name ?? "");
                sqlCon.Open();
                SqlDataReader sqlDataR = sqlCom1.ExecuteReader();
                if (sqlDataR.HasRows)
                {
                    sqlDataR.Read();
                    strReturn = sqlDataR["CustomerGroupID"].ToString();
                }
                else
                {
                    strReturn = "-1";
                }
            }
            catch (SqlException sqlErr)
            {
                SqlExceptionError(sqlErr);
                return "";
            }
            finally { sqlCon.Close(); }

            return strReturn;
        }
        /// <summary>
        /// For each group ID up to the first empty entry, makes sure an active CustomerGroupPost
        /// row links the group to the customer. A null array or an empty customerID does nothing.
        /// </summary>
        void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {

                string[] strTemp;
                SqlConnection sqlCon = new SqlConnection();
                sqlCon = ConnectToDatabase(databaseConnection2);
                int intCounter = 0;
                // The loop stops at the end of the array or at the first "" entry, and it never
                // starts when customerID is "".
                while ((intCounter < customerGroupID.Length) && (customerID != "") && (customerGroupID[intCounter] != ""))
                {
                    string strCustomerGroupPostID = "";
                    SqlCommand sqlCom4;
                    SqlDataReader sqlDataR1;
                    try
                    {
                        sqlCom4 = new SqlCommand();
                        sqlCom4.Connection = sqlCon;
                        sqlCom4.CommandType = System.Data.CommandType.Text;
                        string strTemp2 = "";
                        {
                            strTemp = new string[5];
                            // This first looks for an existing link row, active or not, between
                            // the group and the customer.
                            strTemp[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " + " CustomerGroupID = ";
                            strTemp[1] = "@customerGroupID";
                            strTemp[2] = " AND CustomerID = ";
                            strTemp[3] = "@customerID";
                            strTemp[4] = "";
                            strTemp2 = string.Concat(strTemp);
                        }
                        sqlCom4.CommandText = string.Format(strTemp2, Name);
                        sqlCom4.Parameters.AddWithValue("@customerGroupID", customerGroupID[intCounter] ?? "");
                        sqlCom4.Parameters.AddWithValue("@customerID", customerID ?? "");
                        sqlCon.Open();
                        sqlDataR1 = sqlCom4.ExecuteReader();
                        if (sqlDataR1.HasRows)
                        {
                            sqlDataR1.Read();
                            strCustomerGroupPostID = sqlDataR1["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException sqlErr)
                    {
                        SqlExceptionError(sqlErr);
                        return;
                    }
                    finally { sqlCon.Close(); }
                    // With no existing row, a new active row is inserted; otherwise the existing
                    // row is set active again, so running this twice does not create a duplicate.
                    if (strCustomerGroupPostID == "")
                    {
                        try
                        {
                            sqlCom4 = new SqlCommand();
                            sqlCom4.Connection = sqlCon;
                            sqlCom4.CommandType = System.Data.CommandType.Text;
                            string strTemp3 = "";
                            {
                                strTemp = new string[6];
                                strTemp[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                                strTemp[1] = "True', ";
                                strTemp[2] = "@customerGroupID";
                                strTemp[3] = ", ";
                                strTemp[4] = "@customerID";
                                strTemp[5] = "); select @@identity as IdentityNo6";
                                strTemp3 = string.Concat(strTemp);
                            }
                            sqlCom4.CommandText = string.Format(strTemp3, Name);
                            sqlCom4.Parameters.AddWithValue("@customerGroupID", customerGroupID[intCounter] ?? "");
                            sqlCom4.Parameters.AddWithValue("@customerID", customerID ?? "");
                            sqlCon.Open();
                            sqlDataR1 = sqlCom4.ExecuteReader();
                            string strTemp1 = "";
                            if (sqlDataR1.HasRows)
                            {
                                sqlDataR1.Read();
                                strTemp1 = sqlDataR1["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException sqlErr)
                        {
                            // A SQL error ends the whole method, so groups already handled stay
                            // linked and later ones are skipped.
                            SqlExceptionError(sqlErr);
                            return;
                        }
                        finally { sqlCon.Close(); }
                    }
                    else
                    {
                        SqlCommand sqlCom5;
                        try
                        {
                            sqlCom5 = new SqlCommand();
                            sqlCom5.Connection = sqlCon;
                            sqlCom5.CommandType = System.Data.CommandType.Text;
                            string strTemp4 = "";
                            strTemp4 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                            sqlCom5.CommandText = string.Format(strTemp4, Name);
                            sqlCom5.Parameters.AddWithValue("@customerGroupPostID", strCustomerGroupPostID);
                            sqlCon.Open();
                            int intTemp1 = sqlCom5.ExecuteNonQuery();
                        }
                        catch (SqlException sqlErr)
                        {
                            SqlExceptionError(sqlErr);
                            return;
                        }
                        finally { sqlCon.Close(); }
                    }
                    // One Update entry on the Customer table is written for each group processed.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    intCounter = intCounter + 1;
                }
            }
        }
        /// <summary>
        /// Writes a SqlTransactionLog row for an action on a table row and returns the new
        /// identity. It returns "" when the user's log flag for that action is off or the insert
        /// fails.
        /// </summary>
        string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {

            // An empty id is stored as "-1".
            if (id == "")
            {
                id = "-1";
            }
            string strReturn = "";
            string[] strTemp;
            // The enum value is turned into its number. Codes 1–10 are each gated by one of the
            // logged-in user's log flags, and any other code is always logged.
            short intTemp = Convert.ToInt16(sqlTransactionType);
            if (intTemp == 1)
            {
                if (loggedInUser.LogSelect == false)
                {
                    return "";
                }
            }
            else if (intTemp == 2)
            {
                if (loggedInUser.LogMultiSelect == false)
                {
                    return "";
                }
            }
            else if (intTemp == 3)
            {
                if (loggedInUser.LogUpdate == false)
                {
                    return "";
                }
            }
            else if (intTemp == 4)
            {
                if (loggedInUser.LogMultiUpdate == false)
                {
                    return "";
                }
            }
            else if (intTemp == 5)
            {
                if (loggedInUser.LogInsert == false)
                {
                    return "";
                }
            }
            else if (intTemp == 6)
            {
                if (loggedInUser.LogMultiInsert == false)
                {
                    return "";
                }
            }
            else if (intTemp == 7)
            {
                if (loggedInUser.LogDelete == false)
                {
                    return "";
                }
            }
            else if (intTemp == 8)
            {
                if (loggedInUser.LogMultiDelete == false)
                {
                    return "";
                }
            }
            else if (intTemp == 9)
            {
                if (loggedInUser.LogExport == false)
                {
                    return "";
                }
            }
            else if (intTemp == 10)
            {
                if (loggedInUser.LogPrint == false)
                {
                    return "";
                }
            }


            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCom1 = new SqlCommand();
                sqlCom1.Connection = sqlCon;
                sqlCom1.CommandType = System.Data.CommandType.Text;
                string strTemp1 = "";
                strTemp = new string[12];
                // The statement is built from pieces, with the action number and timestamp placed
                // as quoted text between the parameters, and ends by selecting @@identity for the
                // new row.
                strTemp[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                strTemp[1] = "@tableName";
                strTemp[2] = ", ";
                strTemp[3] = "@tableID";
                strTemp[4] = ", '";
                DateTime dateValue;
                short localintNameOfSqlTransactionType = intTemp;
                strTemp[5] = localintNameOfSqlTransactionType.ToString();
                strTemp[6] = "', '";
                dateValue = DateTime.Now;
                strTemp[7] = ConvertToSqlDateTime(dateValue);
                strTemp[8] = "', ";
                strTemp[9] = "@userName";
                strTemp[10] = "";
                strTemp[11] = "); select @@identity as IdentityNo7";
                strTemp1 = string.Concat(strTemp);
                sqlCom1.CommandText = string.Format(strTemp1, Name);
                sqlCom1.Parameters.AddWithValue("@tableName", table ?? "");
                sqlCom1.Parameters.AddWithValue("@tableID", id ?? "");
                sqlCom1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                sqlCon.Open();
                SqlDataReader sqlDataR = sqlCom1.ExecuteReader();
                strTemp1 = "";
                if (sqlDataR.HasRows)
                {
                    sqlDataR.Read();
                    strReturn = sqlDataR["IdentityNo7"].ToString();
                }
            }
            catch (SqlException sqlErr)
            {
                SqlExceptionError(sqlErr);
                return "";
            }
            finally { sqlCon.Close(); }
            return strReturn;

        }


    }
}
