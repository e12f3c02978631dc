/*
 * Builds OCR payment reference numbers from customer data and an OCR profile, writes log and audit
 * rows, and links customers to customer groups. XCreateOCR reads the customer's numbers and the
 * matching profile, then cuts or pads each part, orders the parts, sizes a fill and hands
 * everything to GetOCRwoModCheck, which assembles the number and adds the length digit; the
 * modulus digit is added afterwards. AddCustomerGroup writes one InsertLogEntry row per processed
 * group, and InsertLogEntry checks the logged-in user's flags before writing. Every database
 * method gets its connection from ConnectToDatabase(databaseConnection2) and closes it in finally.
 * On a SqlException each one calls SqlExceptionError and returns a fallback value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;
using BarcodeLib;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using System.IO.Compression;
using System.DirectoryServices;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.IO.Ports;

namespace Ekonomi
{
    public partial class ListPosts : System.Windows.Forms.Form
    {
        //***********************************************************************
        // Generates an OCR number based on input-data and OCR-profile settings
        //***********************************************************************
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            //***********************************************************************
            // Get customerNumber, organisationNumber
            //***********************************************************************
            bool boolTrue = true;
            // XCreateOCR runs in dependent stages: two queries fill the customer numbers and the
            // profile settings, then each part is cut or padded, placed by its order, reduced to
            // digits, and combined with a fill sized against the profile's minimum length. The
            // same connection object is opened again for the second query after the first finally
            // has closed it.
            SqlConnection conn = new SqlConnection();
            SqlDataReader reader;
            string ocrNumber, strStart, customerNumber, organisationNumber, strFill;
            Int16 int16CustomerNumberOrder, int16BillNumberOrder, int16OrganisationNumberOrder;
            Int16 int16CustomerNumberLengthInt, int16BillNumberLengthInt, int16OrganisationNumberLengthInt;
            Int16 int16LengthMin, int16LengthMax;
            string[] stringMatrix;
            string sqlString;
            conn = ConnectToDatabase(databaseConnection2);
            // These stay "" when the customer has no row, so a profile that places them adds
            // nothing for that field.
            customerNumber = "";
            organisationNumber = "";

            try
            {
                // Get customerNumber and organisationNumber for the customer
                SqlCommand cmdSql2 = new SqlCommand();
                cmdSql2.Connection = conn;
                cmdSql2.CommandType = CommandType.Text;
                string strSql2 = "";
                strSql2 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                cmdSql2.CommandText = String.Format(strSql2, Name);
                // A null customerID is sent as an empty string, which matches no row and leaves
                // both numbers empty.
                cmdSql2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                conn.Open();
                SqlDataReader reader2 = cmdSql2.ExecuteReader();
                // Only the first row is read; CustomerID is expected to identify one customer.
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    customerNumber = reader2["CustomerNumber"].ToString();
                    organisationNumber = reader2["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                // Returning here skips the profile lookup, so the caller gets "" instead of a
                // number.
                return "";
            }
            finally
            {
                conn.Close();
            }

            //***********************************************************************
            // Get variables for selected ocr-profile
            //***********************************************************************
            bool customerNumberBoolean = false;
            bool billNumberBoolean = true;
            bool organisationNumberBoolean = false;

            Int16 int8CustomerNumberOrder = 0;
            Int16 int8BillNumberOrder = 1;
            Int16 int8OrganisationNumberOrder = 0;

            bool customerNumberLength = false;
            bool billNumberLength = false;
            bool organisationNumberLength = false;

            Int16 int16CustomerNumberLengthInt2 = 5;
            Int16 int16BillNumberLengthInt2 = 5;
            Int16 int16OrganisationNumberLengthInt2 = 5;

            Int16 int16LengthMin2 = 5;
            Int16 int16LengthMax2 = 12;

            string stringStartFill = "";
            // The default fill is fifteen zeros; it is later trimmed or extended to exactly the
            // number of characters needed to reach the minimum length.
            string fill = "000000000000000"; 
            Int16 int16FillPosition = 0;
            bool boolFillRandom = false;

            bool checkLength = false;
            bool checkModulus = false;
            Int16 modulus = 0;

            try
            {
                SqlCommand cmdSql = new SqlCommand();
                cmdSql.Connection = conn;
                cmdSql.CommandType = CommandType.Text;
                // 0
                sqlString = "";
                stringMatrix = new string[5];
                // The query finds profiles that are active, linked to an active company entry, and
                // linked to an active currency entry for the requested currency. It is tied to the
                // customer through stringMatrix[1] and stringMatrix[2], which match the customer's
                // CompanyID against the profile's company entry.
                stringMatrix[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,"; 
                stringMatrix[0] += "OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,"; 
                stringMatrix[0] += "OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,"; 
                stringMatrix[0] += "OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus ";
                stringMatrix[0] += "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  ";
                stringMatrix[0] += "OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' ";
                stringMatrix[0] += "AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency";
                // 1
                stringMatrix[1] = " AND Customer.CustomerID = @CustomerID";
                // 2
                stringMatrix[2] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                // Concatinate string
                sqlString = String.Concat(stringMatrix);
                // String.Concat treats the two unused null slots of stringMatrix as empty strings,
                // so the query is parts 0 to 2 joined in order.
                cmdSql.CommandText = String.Format(sqlString, Name);
                cmdSql.Parameters.AddWithValue("@Currency", currency ?? "");
                cmdSql.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                conn.Open();
                reader = cmdSql.ExecuteReader();
                // When several profiles match, only the first row returned is used; with no match
                // the defaults above stay in force.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // Each column goes through ToString before Convert, so bit columns must read
                    // "True" or "False" and numeric columns must hold whole numbers in Int16
                    // range. A NULL column gives "", and Convert then throws a FormatException,
                    // which the SqlException handler does not catch.
                    customerNumberBoolean = Convert.ToBoolean(reader["CustomerNumber"].ToString());
                    billNumberBoolean = Convert.ToBoolean(reader["BillNumber"].ToString());
                    organisationNumberBoolean = Convert.ToBoolean(reader["OrganisationNumber"].ToString());
                    int8CustomerNumberOrder = Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
                    int8BillNumberOrder = Convert.ToInt16(reader["BillNumberOrder"].ToString());
                    int8OrganisationNumberOrder = Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());
                    customerNumberLength = Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
                    billNumberLength = Convert.ToBoolean(reader["BillNumberLength"].ToString());
                    organisationNumberLength = Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
                    int16CustomerNumberLengthInt2 = Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
                    int16BillNumberLengthInt2 = Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
                    int16OrganisationNumberLengthInt2 = Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
                    int16LengthMin2 = Convert.ToInt16(reader["LengthMin"].ToString());
                    int16LengthMax2 = Convert.ToInt16(reader["LengthMax"].ToString());
                    stringStartFill = reader["StartFill"].ToString();
                    fill = reader["Fill"].ToString();
                    int16FillPosition = Convert.ToInt16(reader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(reader["FillRandom"].ToString());
                    checkLength = Convert.ToBoolean(reader["CheckLength"].ToString());
                    checkModulus = Convert.ToBoolean(reader["CheckModulus"].ToString());
                    modulus = Convert.ToInt16(reader["Modulus"].ToString());
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            //***********************************************************************
            // Cut strings to %-length
            //***********************************************************************
            if (customerNumberLength == boolTrue)
            {
                // With cutting on, the part is forced to exactly the profile length: longer values
                // keep their rightmost characters and shorter ones are left-padded with zeros.
                // With length 5, customer number "1234567" becomes "34567" and "12" becomes
                // "00012".
                if (customerNumber.Length > int16CustomerNumberLengthInt2)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - int16CustomerNumberLengthInt2, int16CustomerNumberLengthInt2);
                }
                else if (customerNumber.Length < int16CustomerNumberLengthInt2)
                {
                    string fillToLengthCustomerNumber = "";
                    Int16 intStartCustomerNumber = 0;
                    if (intStartCustomerNumber < (int16CustomerNumberLengthInt2 - customerNumber.Length))
                    {
                        // The do-while adds one zero per missing character, e.g. three zeros for a
                        // two-character value and length 5.
                        do
                        {
                            fillToLengthCustomerNumber = fillToLengthCustomerNumber + "0";
                            intStartCustomerNumber=Convert.ToInt16(intStartCustomerNumber+1) ;
                        } while (intStartCustomerNumber < (int16CustomerNumberLengthInt2 - customerNumber.Length));
                    }
                    customerNumber = fillToLengthCustomerNumber + customerNumber;
                }
            }

            if (billNumberLength == boolTrue)
            {
                // The same cut-or-pad rule applies to the bill number argument; with length 5,
                // "9876543" becomes "76543".
                if (billNumber.Length > int16BillNumberLengthInt2)
                {
                    billNumber = billNumber.Substring(billNumber.Length - int16BillNumberLengthInt2, int16BillNumberLengthInt2);
                }
                else if (billNumber.Length < int16BillNumberLengthInt2)
                {
                    string fillToLengthBillNumber = "";
                    Int16 intStartBillNumber = 0;
                    if (intStartBillNumber < (int16BillNumberLengthInt2 - billNumber.Length))
                    {
                        do
                        {
                            fillToLengthBillNumber = fillToLengthBillNumber + "0";
                            intStartBillNumber=Convert.ToInt16(intStartBillNumber+1) ;
                        } while (intStartBillNumber < (int16BillNumberLengthInt2 - billNumber.Length));
                    }
                    billNumber = fillToLengthBillNumber + billNumber;
                }
            }

            if (organisationNumberLength == boolTrue)
            {
                // The same rule applies to the organisation number; with length 4, "1234567890"
                // keeps "7890".
                if (organisationNumber.Length > int16OrganisationNumberLengthInt2)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - int16OrganisationNumberLengthInt2, int16OrganisationNumberLengthInt2);
                }
                else if (organisationNumber.Length < int16OrganisationNumberLengthInt2)
                {
                    string fillToLengthOrganisationNumber = "";
                    Int16 intStartOrganisationNumber = 0;
                    if (intStartOrganisationNumber < (int16OrganisationNumberLengthInt2 - organisationNumber.Length))
                    {
                        do
                        {
                            fillToLengthOrganisationNumber = fillToLengthOrganisationNumber + "0";
                            intStartOrganisationNumber = Convert.ToInt16(intStartOrganisationNumber + 1);
                        } while (intStartOrganisationNumber < (int16OrganisationNumberLengthInt2 - organisationNumber.Length));
                    }
                    organisationNumber = fillToLengthOrganisationNumber + organisationNumber;
                }
            }

            //***********************************************************************
            // Get strings based on order
            //***********************************************************************
            string strNumber1 = "";
            string strNumber2 = "";
            string strNumber3 = "";

            // Each of the three slots takes the first enabled field whose order equals the slot
            // number, checking customer, bill and organisation in that order. Fields with an order
            // outside 1 to 3, or that lose a tie for a slot, are left out, and an empty slot stays
            // "". Example: customer order 2 and bill order 1 give strNumber1 = bill number,
            // strNumber2 = customer number, strNumber3 = "".
            if (customerNumberBoolean == boolTrue && int8CustomerNumberOrder == 1)
            {
                strNumber1 = customerNumber;
            }
            else if (billNumberBoolean == boolTrue && int8BillNumberOrder == 1)
            {
                strNumber1 = billNumber;
            }
            else if (organisationNumberBoolean == boolTrue && int8OrganisationNumberOrder == 1)
            {
                strNumber1 = organisationNumber;
            }

            if (customerNumberBoolean == boolTrue && int8CustomerNumberOrder == 2)
            {
                strNumber2 = customerNumber;
            }
            else if (billNumberBoolean == boolTrue && int8BillNumberOrder == 2)
            {
                strNumber2 = billNumber;
            }
            else if (organisationNumberBoolean == boolTrue && int8OrganisationNumberOrder == 2)
            {
                strNumber2 = organisationNumber;
            }

            if (customerNumberBoolean == boolTrue && int8CustomerNumberOrder == 3)
            {
                strNumber3 = customerNumber;
            }
            else if (billNumberBoolean == boolTrue && int8BillNumberOrder == 3)
            {
                strNumber3 = billNumber;
            }
            else if (organisationNumberBoolean == boolTrue && int8OrganisationNumberOrder == 3)
            {
                strNumber3 = organisationNumber;
            }

            //***********************************************************************
            // Get the integer part of the strings
            //***********************************************************************
            strNumber1 = GetIntFromString(strNumber1);
            strNumber2 = GetIntFromString(strNumber2);
            strNumber3 = GetIntFromString(strNumber3);
            
            //***********************************************************************
            // Check for errors in strings
            //***********************************************************************
            if (CheckIntString(strNumber1) == false)
            {
                strNumber1 = "";
            }

            if (CheckIntString(strNumber2) == false)
            {
                strNumber2 = "";
            }

            if (CheckIntString(strNumber3) == false)
            {
                strNumber3 = "";
            }

            //***********************************************************************
            // Generate OCRnumber
            //***********************************************************************
            int intNrLength = strNumber2.Length + strNumber3.Length + strNumber1.Length;
            // int16CurrStr counts the start fill plus all three parts; each enabled check (length,
            // modulus) reserves one more character in int16TotalLcv.
            Int16 int16CurrStr = Convert.ToInt16(stringStartFill.Length + intNrLength);
            Int16 int16TotalLcv = 0;
            if (checkLength == true)
            {
                int16TotalLcv = 1;
            }

            if (checkModulus == boolTrue)
            {
                int16TotalLcv = Convert.ToInt16(int16TotalLcv + 1);
            }

            // The fill length is the shortfall to LengthMin. Example: minimum 10, empty start
            // fill, parts of 3 and 2 characters and both checks on give 10 - (2 + 5) = 3 fill
            // characters. A result of zero or less means no fill.
            Int16 int16StrLength = Convert.ToInt16(int16LengthMin2 - (int16TotalLcv + int16CurrStr));

            if (int16StrLength > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill shorter than needed is extended with zeros at its end; a longer
                    // one keeps its first characters. Needing 3 from the default zeros gives
                    // "000", and a profile fill "12" needing 4 gives "1200".
                    if (int16StrLength > fill.Length)
                    {
                        Int16 intStart = 0;
                        if (intStart < (int16StrLength - fill.Length))
                        {
                            do
                            {
                                fill = fill + "0";
                                intStart = Convert.ToInt16(intStart + 1);
                            } while (fill.Length < int16StrLength);
                        }
                    }
                    else
                    {
                        fill = fill.Substring(0, int16StrLength);
                    }
                }
                else
                {
                    // A random fill builds exactly int16StrLength digits from the randNum field,
                    // so two calls for the same bill can return different numbers.
                    fill = "";
                    Int16 intStart = 0;
                    if (intStart < int16StrLength)
                    {
                        do
                        {
                            Int32 randomint = randNum.Next(0, 9);
                            fill = fill + randomint.ToString();
                            intStart = Convert.ToInt16(intStart + 1);
                        } while (intStart < int16StrLength);
                    }
                }
            }
            else
            {
                // When the parts already reach the minimum length, no fill is used, even if the
                // profile defines one.
                fill = "";
            }

            // GetOCRwoModCheck places the fill, caps the length at LengthMax minus one per enabled
            // check character, and adds the length digit; the modulus digit is appended below.
            ocrNumber = GetOCRwoModCheck(stringStartFill, strNumber1, strNumber2, strNumber3, int16LengthMax2, fill, int16FillPosition, checkLength, checkModulus);

            if (checkModulus == boolTrue)
            {
                // Modulus 0 appends GetLuhn's result and 1 appends GetMod11's; any other value
                // appends nothing, so the character reserved for it stays unused.
                if (modulus == 0)
                {
                    ocrNumber += GetLuhn(ocrNumber);
                }
                else if (modulus == 1)
                {
                    string strMod11 = GetMod11(ocrNumber);
                    // When GetMod11 returns "X", one digit is changed before recomputing: the last
                    // fill digit if a fill exists, otherwise the third character from the end. A 9
                    // wraps to 0, so fill "007" becomes "008". The second GetMod11 result is
                    // appended as it comes, with no further retry.
                    if (strMod11 == "X")
                    {
                        if (fill.Length > 0)
                        {
                            Int16 int16Fill;
                            // The fill's last character must be a digit; a non-digit profile fill
                            // makes Convert.ToInt16 throw.
                            Int16 int16Last = Convert.ToInt16(fill.Substring(fill.Length - 1, 1));
                            int16Last = Convert.ToInt16(int16Last + 1);
                            if (int16Last > 9)
                            {
                                int16Last = 0;
                            }
                            int16Fill = int16Last;
                            fill = fill.Substring(0, fill.Length - 1) + int16Fill.ToString();
                            // The number is rebuilt so the changed fill sits at its configured
                            // position and the length digit is recomputed. boolTrue stands in for
                            // checkModulus, which is true on this branch.
                            ocrNumber = GetOCRwoModCheck(stringStartFill, strNumber1, strNumber2, strNumber3, int16LengthMax2, fill, int16FillPosition, checkLength, boolTrue);
                        }
                        else
                        {
                            // Without a fill, the digit changed is the third from the end, and the
                            // last two characters are kept as they are. The number needs at least
                            // three characters here, and that character must be a digit.
                            Int16 int16Last = Convert.ToInt16(ocrNumber.Substring(ocrNumber.Length - 3, 1));
                            Int16 int16OCR;
                            int16Last = Convert.ToInt16(int16Last + 1);
                            if (int16Last > 9)
                            {
                                int16Last = 0;
                            }
                            int16OCR = int16Last;
                            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 3) + int16OCR.ToString() + ocrNumber.Substring(ocrNumber.Length - 2, 2);
                        }
                        strMod11 = GetMod11(ocrNumber);
                    }
                    ocrNumber = ocrNumber + strMod11;
                }
            }
            return ocrNumber;
        }

        //***********************************************************************
        // Sets the OCR-number and length depending on settings
        //***********************************************************************
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, Int16 intLengthMax, string strFill, Int16 intFillPosition ,bool boolCheckLength, bool boolCheckModulus)
        {
            // ocrstring stays "" for fill positions other than 0 to 3, so the result is then at
            // most a length digit.
            string ocrstring = "";
            Int16 number;

            // Position 0 puts the fill at the end, 1 right after the start fill, 2 after the first
            // part, and 3 after the second. Example: start "9", parts "12", "34", "", fill "00"
            // and position 2 give "9120034".
            if (intFillPosition == 0)
            {
                string[] stringMatrix = new string[5];
                stringMatrix[0] = strStart;
                stringMatrix[1] = ocrString1;
                stringMatrix[2] = ocrString2;
                stringMatrix[3] = ocrString3;
                stringMatrix[4] = strFill;
                ocrstring = String.Concat(stringMatrix);
            }
            else if (intFillPosition == 1)
            {
                string[] stringMatrix = new string[5];
                stringMatrix[0] = strStart;
                stringMatrix[1] = strFill;
                stringMatrix[2] = ocrString1;
                stringMatrix[3] = ocrString2;
                stringMatrix[4] = ocrString3;
                ocrstring = String.Concat(stringMatrix);
            }
            else if (intFillPosition == 2)
            {
                string[] stringMatrix = new string[5];
                stringMatrix[0] = strStart;
                stringMatrix[1] = ocrString1;
                stringMatrix[2] = strFill;
                stringMatrix[3] = ocrString2;
                stringMatrix[4] = ocrString3;
                ocrstring = String.Concat(stringMatrix);
            }
            else if (intFillPosition == 3)
            {
                string[] stringMatrix = new string[5];
                stringMatrix[0] = strStart;
                stringMatrix[1] = ocrString1;
                stringMatrix[2] = ocrString2;
                stringMatrix[3] = strFill;
                stringMatrix[4] = ocrString3;
                ocrstring = String.Concat(stringMatrix);
            }
            // intLengthMax is a by-value parameter, so the reduction affects only this call. Each
            // enabled check character takes one place from the maximum, leaving room for the
            // digits added after the cut. The cut keeps the leftmost characters, so trailing parts
            // or fill are lost first.
            if (boolCheckLength == true)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (boolCheckModulus == true)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (ocrstring.Length > intLengthMax)
            {
                ocrstring = ocrstring.Substring(0, intLengthMax);
            }
            // The length digit is the last digit of the final total length, counting itself and
            // the modulus digit when enabled. For 9 characters with both checks, 9 + 1 + 1 = 11,
            // so "1" is appended; 7 characters with only the length check give "8".
            if (boolCheckLength == true)
            {
                number = Convert.ToInt16(ocrstring.Length + 1);
                if (boolCheckModulus == true)
                {
                    number = Convert.ToInt16(number + 1);
                }
                if (number < 10)
                {
                    Int16 temp;
                    temp = Convert.ToInt16(number);
                    ocrstring = ocrstring + temp.ToString();
                }
                else if (number < 100)
                {
                    Int16 temp;
                    temp = Convert.ToInt16(number);
                    // For counts of two to five digits, Substring picks the last character of the
                    // count's decimal text, which is the units digit.
                    ocrstring = ocrstring + temp.ToString().Substring(1, 1);
                }
                else if (number < 1000)
                {
                    Int16 temp;
                    temp = Convert.ToInt16(number);
                    ocrstring = ocrstring + temp.ToString().Substring(2, 1);
                }
                else if (number < 10000)
                {
                    Int16 temp;
                    temp = Convert.ToInt16(number);
                    ocrstring = ocrstring + temp.ToString().Substring(3, 1);
                }
                else if (number < 100000)
                {
                    Int16 temp;
                    temp = Convert.ToInt16(number);
                    ocrstring = ocrstring + temp.ToString().Substring(4, 1);
                }
            }
            return ocrstring;
        }

        //***********************************************************************
        // Set log entry in database
        //***********************************************************************
        private string LogSaveNew(string title, string text)
        {
            // Inserts one row into Log and returns its new identity, read from the trailing select
            // @@identity. Returns "" when no row comes back or after a SqlException.
            SqlConnection conn = new SqlConnection();
            string[] sqlMatrix;
            SqlCommand cmdSql2;
            SqlDataReader reader2;
            conn = ConnectToDatabase(databaseConnection2);
            string strSql2;
            string logID = "";
            
            try
            {
                cmdSql2 = new SqlCommand();
                cmdSql2.Connection = conn;
                cmdSql2.CommandType = CommandType.Text;
                DateTime datetime = DateTime.Now;
                DateTime datetime2 = datetime;
                strSql2 = "";
                sqlMatrix = new string[9];
                sqlMatrix[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
                sqlMatrix[1] = "@Title";
                sqlMatrix[2] = ", ";
                sqlMatrix[3] = "@Text";
                sqlMatrix[4] = ", '";
                // The current time is written into the SQL text between quotes via
                // ConvertToSqlDateTime, while title, text and user are passed as parameters.
                sqlMatrix[5] = ConvertToSqlDateTime(datetime);
                sqlMatrix[6] = "', ";
                sqlMatrix[7] = "@UserCreated";
                sqlMatrix[8] = "); select @@identity as IdentityNo5";

                strSql2 = String.Concat(sqlMatrix);
                cmdSql2.CommandText = String.Format(strSql2, Name);
                // The title is cut to 50 characters and the text to 99999 before insert; a null
                // UserName on loggedInUser is stored as "".
                cmdSql2.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                cmdSql2.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                cmdSql2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                conn.Open();
                reader2 = cmdSql2.ExecuteReader();

                string recordIdentyty = "";
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    logID = reader2["IdentityNo5"].ToString();
                }
            }
            catch (SqlException sex)
            {
                SqlExceptionError(sex);
                return "";
            }
            finally
            {
                conn.Close();
            }
            return logID;
        }

        //***********************************************************************
        // Cuts a string to the given maximum length
        //***********************************************************************
        private static string LimitLength(string value, int maxLength)
        {
            // Null becomes "". LimitLength("abcdef", 4) returns "abcd", and shorter values come
            // back unchanged.
            value = value ?? "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        //***********************************************************************
        // Get a list of the active customer groups from the database,
        // filtered by the given sql-condition
        //***********************************************************************
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection conn = new SqlConnection();
            // The result starts as ten "" entries, so unused slots read as empty. IDs fill it from
            // index 0, and the first "" marks the end, which AddCustomerGroup relies on to stop.
            string[] groupArray = new String[10];
            int counter;
            conn = ConnectToDatabase(databaseConnection2);
            Int16 int16_1=0;

            if (int16_1 < groupArray.Length)
            {
                do
                {
                    groupArray[int16_1] = "";
                    int16_1 = Convert.ToInt16(int16_1 + 1);
                } while (int16_1 < groupArray.Length);
            }

            try
            {
                SqlCommand cmdSql2 = new SqlCommand();
                cmdSql2.Connection = conn;
                cmdSql2.CommandType = CommandType.Text;
                string strSql2 = "";
                // sqlString is appended as raw SQL after the Active filter, so callers pass either
                // a fragment that begins with a connector such as AND or "" for all active groups.
                strSql2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                cmdSql2.CommandText = String.Format(strSql2, Name);
                conn.Open();
                SqlDataReader reader2 = cmdSql2.ExecuteReader();
                counter = 0;
                if (reader2.HasRows == true)
                {
                    while (reader2.Read())
                    {
                        // When every slot is used, IncreaseStringArray(groupArray, 10) is called
                        // before the next write; the eleventh ID, for example, triggers it once.
                        if (counter >= groupArray.Length)
                        {
                            groupArray = IncreaseStringArray(groupArray, 10);
                        }
                        groupArray[counter] = reader2["CustomerGroupID"].ToString();
                        counter=counter+1 ;
                    }
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                // After a SqlException, the IDs read so far are still returned rather than an
                // empty array.
                return groupArray;
            }
            finally
            {
                conn.Close();
            }
            return groupArray;
        }

        //***********************************************************************
        // Gets CustomerGroupID from customer group name
        //***********************************************************************
        private string GetCustomerGroupID(string name)
        {
            // Returns the ID of the first group with exactly that name, "-1" when none matches,
            // and "" after a SqlException, so callers can tell a missing group from a failed
            // query.
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string companyID = "";
            
            try
            {
                SqlCommand cmdSql2 = new SqlCommand();
                cmdSql2.Connection = conn;
                cmdSql2.CommandType = CommandType.Text;
                string strSql2 = "";
                strSql2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                cmdSql2.CommandText = String.Format(strSql2, Name);
                cmdSql2.Parameters.AddWithValue("@Name", name ?? "");
                conn.Open();
                SqlDataReader reader2 = cmdSql2.ExecuteReader();
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    companyID = reader2["CustomerGroupID"].ToString();
                }
                else
                {
                    companyID = "-1";
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                conn.Close();
            }
            return companyID;
        }

        //***********************************************************************
        // Set the related between customer and customergroup
        //***********************************************************************
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            SqlConnection conn = new SqlConnection();
            string recordIdentyty;
            // A null array does nothing and writes no log entry.
            if (customerGroupID != null)
            {
                conn = ConnectToDatabase(databaseConnection2);
                string[] sqlMatrix;
                string[] stringMatrix;
                Int32 int32_1 = 0;
                // The loop stops at the end of the array, at the first "" ID (matching
                // GetCustomerGroup's padding), or at once when customerID is "".
                while (int32_1 < customerGroupID.Length && customerID != "" && customerGroupID[int32_1] != "")
                {
                    SqlCommand cmdSql2 = new SqlCommand();
                    SqlCommand cmdSql1 = new SqlCommand();
                    SqlCommand cmdSql = new SqlCommand();
                    SqlDataReader reader1;
                    SqlDataReader reader;
                    string id = "";
                    // Each group takes two round trips on the one connection, which is opened and
                    // closed around each command: a lookup of an existing CustomerGroupPost link,
                    // then either an insert or a reactivation.
                    try
                    {
                        cmdSql1 = new SqlCommand();
                        cmdSql1.Connection = conn;
                        cmdSql1.CommandType = CommandType.Text;
                        string strSql1 = "";
                        sqlMatrix = new string[2];
                        sqlMatrix[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
                "CustomerGroupID" + " = @CustomerGroupID";
                        sqlMatrix[1] = " AND " + "CustomerID" + " = @CustomerID";
                        strSql1 = String.Concat(sqlMatrix);
                        cmdSql1.CommandText = String.Format(strSql1, Name);
                        cmdSql1.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[int32_1] ?? "");
                        cmdSql1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        conn.Open();
                        reader1 = cmdSql1.ExecuteReader();
                        if (reader1.HasRows == true)
                        {
                            reader1.Read();
                            id = reader1["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        // A SqlException in any step leaves the loop through break, so later
                        // groups are skipped and the failing group gets no log entry.
                        break;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // With no existing link, a new active link is inserted; an existing link,
                    // active or not, is set to Active = 'True'. A pair that the lookup finds
                    // therefore never gets a second row.
                    if (id == "")
                    {
                        try
                        {
                            cmdSql = new SqlCommand();
                            cmdSql.Connection = conn;
                            cmdSql.CommandType = CommandType.Text;
                            string strSql = "";

                            stringMatrix = new string[3];
                            stringMatrix[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES(";
                            stringMatrix[1] = "'True', @CustomerGroupID, @CustomerID";
                            stringMatrix[2] = "); select @@identity as IdentityNo6";

                            strSql = String.Concat(stringMatrix);
                            cmdSql.CommandText = String.Format(strSql, Name);
                            cmdSql.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[int32_1] ?? "");
                            cmdSql.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            conn.Open();
                            reader = cmdSql.ExecuteReader();

                            recordIdentyty = "";
                            if (reader.HasRows == true)
                            {
                                reader.Read();
                                recordIdentyty = reader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException sqlex)
                        {
                            SqlExceptionError(sqlex);
                            break;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            cmdSql2 = new SqlCommand();
                            cmdSql2.Connection = conn;
                            cmdSql2.CommandType = CommandType.Text;
                            string strSql2 = "";
                            strSql2 = "UPDATE CustomerGroupPost SET Active = 'True' " + "WHERE " + 
                    "CustomerGroupPostID" + " = @CustomerGroupPostID";
                            cmdSql2.CommandText = String.Format(strSql2, Name);
                            cmdSql2.Parameters.AddWithValue("@CustomerGroupPostID", id);
                            conn.Open();
                            Int32 intReturn = cmdSql2.ExecuteNonQuery();
                        }
                        catch (SqlException sqlex)
                        {
                            SqlExceptionError(sqlex);
                            break;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    // Every processed group writes its own Update entry against the Customer
                    // table, subject to the user's log settings checked in InsertLogEntry.
                    InsertLogEntry(ListPosts.SqlTransactionType.Update, "Customer", customerID);
                    int32_1=int32_1+1;
                }
            }
        }

        //***********************************************************************
        // Sets a log sql-transaction in the transaction-log table
        //***********************************************************************
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                // An empty id is stored as "-1".
                id = "-1";
            }

            // Convert.ToInt16 on the boxed enum uses its underlying numeric value. Values 1 to 10
            // are each gated by one flag on loggedInUser, and any other value is always logged.
            short sqlTransactionTypeInt16 = Convert.ToInt16(sqlTransactionType);
            switch (sqlTransactionTypeInt16)
            {
                case 1:
                    if (loggedInUser.LogSelect == false)
                    {
                        // A disabled flag returns "" before any database work, which callers
                        // cannot tell apart from a failed insert.
                        return "";
                    }
                    break;
                case 2:
                    if (loggedInUser.LogMultiSelect == false)
                    {
                        return "";
                    }
                    break;
                case 3:
                    if (loggedInUser.LogUpdate == false)
                    {
                        return "";
                    }
                    break;
                case 4:
                    if (loggedInUser.LogMultiUpdate == false)
                    {
                        return "";
                    }
                    break;
                case 5:
                    if (loggedInUser.LogInsert == false)
                    {
                        return "";
                    }
                    break;
                case 6:
                    if (loggedInUser.LogMultiInsert == false)
                    {
                        return "";
                    }
                    break;
                case 7:
                    if (loggedInUser.LogDelete == false)
                    {
                        return "";
                    }
                    break;
                case 8:
                    if (loggedInUser.LogMultiDelete == false)
                    {
                        return "";
                    }
                    break;
                case 9:
                    if (loggedInUser.LogExport == false)
                    {
                        return "";
                    }
                    break;
                case 10:
                    if (loggedInUser.LogPrint == false)
                    {
                        return "";
                    }
                    break;
            }
            SqlConnection conn = new SqlConnection();
            SqlCommand cmdSql2;
            string[] sqlMatrix;
            SqlDataReader reader2;
            conn = ConnectToDatabase(databaseConnection2);
            string strSql2;
            string logID = "";
            try
            {
                cmdSql2 = new SqlCommand();
                cmdSql2.Connection = conn;
                cmdSql2.CommandType = CommandType.Text;
                strSql2 = "";
                sqlMatrix = new string[6];
                // The type number and the current time are written into the SQL text, and table
                // name, id and user go in as parameters. The method returns the new
                // SqlTransactionLog identity, or "" after a SqlException.
                sqlMatrix[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '";
                sqlMatrix[1] = sqlTransactionTypeInt16.ToString();
                sqlMatrix[2] = "', '";
                DateTime datetime3 = DateTime.Now;
                sqlMatrix[3] = ConvertToSqlDateTime(datetime3);
                sqlMatrix[4] = "', @UserName";
                sqlMatrix[5] = "); select @@identity as IdentityNo7";
                strSql2 = String.Concat(sqlMatrix);
                cmdSql2.CommandText = String.Format(strSql2, Name);
                cmdSql2.Parameters.AddWithValue("@TableName", table ?? "");
                cmdSql2.Parameters.AddWithValue("@TableID", id ?? "");
                cmdSql2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                conn.Open();
                reader2 = cmdSql2.ExecuteReader();
                string recordIdentyty = "";
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    logID = reader2["IdentityNo7"].ToString();
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                conn.Close();
            }
            return logID;
        }
    }
}
