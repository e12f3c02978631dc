/*
 * Builds an OCR payment reference for a bill from the customer's data and an OCR profile stored in
 * the database. XCreateOCR first reads the customer's customer number and organisation number. It
 * then reads the active profile that matches the customer's company and the currency. It brings
 * each source number to a fixed length, places up to three parts in the profile's order and works
 * out how much fill is needed to reach the minimum length. GetOCRwoModCheck then joins the pieces,
 * cuts the result to the maximum length and can append a length digit, after which XCreateOCR
 * appends a modulus check digit. Both queries use one connection, which is opened and closed
 * around each query in turn.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Management;
using System.Media;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Web;

namespace Ekonomi
{
    public partial class History : Form
    {
        /// <summary>
        /// Generate OCR number.
        /// </summary>
        /// <param name="billNumber">Bill number.</param>
        /// <param name="currency">Currency.</param>
        /// <param name="customerID">Customer ID.</param>
        /// <returns>Generated OCR number.</returns>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {            
            // Common Variables.
            SqlConnection sqlConnection = new SqlConnection();
            // One reader variable serves both queries, and each query assigns it anew.
            SqlDataReader sqlDataReader;
            
            string str;
            string str1 = "";
            string str2 = "";
            string ocrPart1;
            string ocrPart2;
            string ocrPart3;
            string zeros;
            string ocrNumber;
            // These defaults apply when no profile row matches: only the bill number is used, in
            // slot 1, with minimum length 5, maximum length 12, zero fill at the end and no check
            // digits.
            bool isCustomerNumber = false;
            bool isBillNumber = true;
            bool isOrganizationNumber = false;
            short customerNumberOrder = 0;
            short billNumberOrder = 1;
            short organizationNumberOrder = 0;
            bool isCustomerNumberLength = false;
            bool isBillNumberLength = false;
            bool isOrganizationNumberLength = false;
            short customerNumberLengthInt = 5;
            short billNumberLengthInt = 5;
            short organizationNumberLengthInt = 5;
            short lengthMin = 5;
            short lengthMax = 12;
            string startFill = "";
            string strFill1 = "000000000000000";
            short fillPosition = 0;
            bool isFillRandom = false;
            bool isCheckLength = false;
            bool isCheckModulus = false;
            short modulus = 0;
            short num3 = 0;
            short checkDigits = 0;
            short totalLength = 0;

            // The connection is made once here; each try block opens it and each finally closes
            // it, so the second query can open it again.
            sqlConnection = ConnectToDatabase(databaseConnection2);

            str = "";
            str2 = str;
            str1 = str;

            // Get customer number and organisation number.
            //*********************************************
            try
            {
                SqlCommand sqlCommand = new SqlCommand();

                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string str10 = "";

                str10 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";

                sqlCommand.CommandText = String.Format(str10, this.Name);
                // A null customerID is bound as an empty string.
                sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");

                sqlConnection.Open();

                sqlDataReader = sqlCommand.ExecuteReader();

                // Only the first row is read; when there is no row, str1 and str2 stay empty and
                // add nothing to the number.
                if (sqlDataReader.HasRows == true)
                {
                    sqlDataReader.Read();

                    str1 = sqlDataReader["CustomerNumber"].ToString();
                    str2 = sqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                // A SQL error is reported through SqlExceptionError and ends generation with an
                // empty string; the finally block still closes the connection.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // Get OCR profile from database.
            //*******************************
            try
            {
                SqlCommand sqlCommand = new SqlCommand();

                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string str10 = "";

                // The profile is linked to the customer through Customer.CompanyID and
                // OCRProfileCompany, and to the currency through OCRProfileCurrency; every link
                // must be active, and only the first matching row is used.
                str10 = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";

                sqlCommand.CommandText = String.Format(str10, this.Name);
                sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? "");
                sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");

                sqlConnection.Open();

                sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows == true)
                {
                    sqlDataReader.Read();

                    // Each column is read as text and then parsed, so boolean columns must read
                    // "True" or "False" and numeric columns must be whole numbers in short range.
                    isCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
                    isBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
                    isOrganizationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
                    organizationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
                    isCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
                    isBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
                    isOrganizationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
                    organizationNumberLengthInt = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
                    startFill = sqlDataReader["StartFill"].ToString();
                    strFill1 = sqlDataReader["Fill"].ToString();
                    fillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
                    isFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
                    isCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
                    isCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
                    modulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // Prepare customer number, bill number and organisation number values.
            //*********************************************************************
            str = "";
            ocrPart1 = str;
            ocrPart2 = str;
            ocrPart3 = str;
            // With the length flag on, a source number keeps only its last N characters, or is
            // left-padded with zeros up to N. For example, with length 5, "1234567" becomes
            // "34567" and "42" becomes "00042".
            if (isCustomerNumberLength == true)
            {
                if (str1.Length > customerNumberLengthInt)
                {
                    str1 = str1.Substring(str1.Length - customerNumberLengthInt, customerNumberLengthInt);
                }
                else if (str1.Length < customerNumberLengthInt)
                {
                    zeros = "";
                    num3 = 0;
                    if (0 < customerNumberLengthInt - str1.Length)
                    {
                        do
                        {
                            zeros += "0";
                            num3 = (short)(num3 + 1);
                        } while (num3 < customerNumberLengthInt - str1.Length);
                    }
                    str1 = zeros + str1;
                }
            }
            if (isBillNumberLength == true)
            {
                if (billNumber.Length > billNumberLengthInt)
                {
                    // Bill numbers are cut or padded by the same rule, using billNumberLengthInt.
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
                }
                else if (billNumber.Length < billNumberLengthInt)
                {
                    zeros = "";
                    num3 = 0;
                    if (0 < billNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            zeros += "0";
                            num3 = (short)(num3 + 1);
                        } while (num3 < billNumberLengthInt - billNumber.Length);
                    }
                    billNumber = zeros + billNumber;
                }
            }
            if (isOrganizationNumberLength == true)
            {
                if (str2.Length > organizationNumberLengthInt)
                {
                    // Organisation numbers follow the same rule, using
                    // organizationNumberLengthInt.
                    str2 = str2.Substring(str2.Length - organizationNumberLengthInt, organizationNumberLengthInt);
                }
                else if (str2.Length < organizationNumberLengthInt)
                {
                    zeros = "";
                    num3 = 0;
                    if (0 < organizationNumberLengthInt - str2.Length)
                    {
                        do
                        {
                            zeros += "0";
                            num3 = (short)(num3 + 1);
                        } while (num3 < organizationNumberLengthInt - str2.Length);
                    }
                    str2 = zeros + str2;
                }
            }

            
            // Prepare string sequence by criterion order.
            //********************************************
            if ((isCustomerNumber == true) && (customerNumberOrder == 1))
            {
                // Each of the three slots takes the first enabled source whose order equals the
                // slot number, checked in the order customer, bill, organisation. If two sources
                // share an order, the earlier one wins. A source with order 0 or above 3 is never
                // placed, and a slot with no match stays empty.
                ocrPart1 = str1;
            }
            else if ((isBillNumber == true) && (billNumberOrder == 1))
            {
                ocrPart1 = billNumber;
            }
            else if ((isOrganizationNumber == true) && (organizationNumberOrder == 1))
            {
                ocrPart1 = str2;
            }
            if ((isCustomerNumber == true) && (customerNumberOrder == 2))
            {
                ocrPart2 = str1;
            }
            else if ((isBillNumber == true) && (billNumberOrder == 2))
            {
                ocrPart2 = billNumber;
            }
            else if ((isOrganizationNumber == true) && (organizationNumberOrder == 2))
            {
                ocrPart2 = str2;
            }
            if ((isCustomerNumber == true) && (customerNumberOrder == 3))
            {
                ocrPart3 = str1;
            }
            else if ((isBillNumber == true) && (billNumberOrder == 3))
            {
                ocrPart3 = billNumber;
            }
            else if ((isOrganizationNumber == true) && (organizationNumberOrder == 3))
            {
                ocrPart3 = str2;
            }
            // Each part goes through GetIntFromString and is then cleared if CheckIntString
            // rejects it, so a rejected part adds nothing to the length or the number.
            ocrPart1 = GetIntFromString(ocrPart1);
            ocrPart2 = GetIntFromString(ocrPart2);
            ocrPart3 = GetIntFromString(ocrPart3);
            if (!CheckIntString(ocrPart1))
            {
                ocrPart1 = "";
            }
            if (!CheckIntString(ocrPart2))
            {
                ocrPart2 = "";
            }
            if (CheckIntString(ocrPart3) == false)
            {
                ocrPart3 = "";
            }


            // Calculate fill length.
            //***********************
            int partsLength = ocrPart2.Length + ocrPart3.Length + ocrPart1.Length;
            // totalLength is the prefix plus the three parts, and checkDigits counts the trailing
            // digits reserved for the length check and the modulus check.
            totalLength = (short)(startFill.Length + partsLength);
            checkDigits = 0;
            if (isCheckLength == true)
            {
                checkDigits = 1;
            }
            if (isCheckModulus == true)
            {
                checkDigits = (short)(checkDigits + 1);
            }
            // num9 is the number of fill digits needed to reach lengthMin. For example, lengthMin
            // 10, no prefix, parts of 6 digits and both checks give 10 − (2 + 6) = 2.
            short num9 = (short)(lengthMin - (short)(checkDigits + totalLength));


            // Add fill string.
            //*****************
            if (num9 > 0)
            {
                // For a fixed fill, the profile's fill string is cut to num9 characters or
                // right-padded with zeros. For example, fill "000" with num9 2 gives "00", and
                // fill "9" with num9 3 gives "900".
                if (!isFillRandom)
                {
                    if (num9 > strFill1.Length)
                    {
                        short missingLength = (short)(num9 - strFill1.Length);
                        num3 = 0;
                        if (0 < missingLength)
                        {
                            do
                            {
                                strFill1 += "0";
                                num3 = (short)(num3 + 1);
                            } while (num3 < missingLength);
                        }
                    }
                    else
                    {
                        strFill1 = strFill1.Substring(0, num9);
                    }
                }
                else
                {
                    strFill1 = "";
                    num3 = 0;
                    if (0 < num9)
                    {
                        do
                        {
                            // Random.Next(0, 9) returns a value from 0 to 8, so each random fill
                            // character is one of those digits.
                            int intRandomNumber = this.randNum.Next(0, 9);

                            strFill1 += intRandomNumber;

                            num3 = (short)(num3 + 1);
                        } while (num3 < num9);
                    }
                }
            }
            else
            {
                // When the parts already reach or pass the minimum length, no fill is added.
                strFill1 = "";
            }


            // Generate OCR number.
            //*********************
            ocrNumber = GetOCRwoModCheck(startFill, ocrPart1, ocrPart2, ocrPart3, lengthMax, strFill1, fillPosition, isCheckLength, isCheckModulus);

            
            // Add modulus check.
            //*******************
            if (isCheckModulus == true)
            {
                // A modulus setting of 0 appends the result of GetLuhn, 1 appends the result of
                // GetMod11, and any other value appends nothing, even though a place for the check
                // digit was already reserved.
                if (modulus == 0)
                {
                    // Modulus 10.
                    ocrNumber += GetLuhn(ocrNumber);
                }
                else if (modulus == 1)
                {
                    // Modulus 11.
                    string str3 = GetMod11(ocrNumber);
                    // When GetMod11 returns "X", the code changes one digit and computes the check
                    // again. If there is fill, the last fill digit goes up by one, with 9 wrapping
                    // to 0, so "47" becomes "48". The number is then rebuilt with the same
                    // truncation and length digit.
                    if (str3 == "X")
                    {
                        if (strFill1.Length > 0)
                        {
                            num9 = (short)(Convert.ToInt16(strFill1.Substring(strFill1.Length - 1, 1)) + 1);
                            num3 = ((num9 <= 9) ? num9 : ((short)0));
                            num9 = num3;
                            short num5 = num9;
                            strFill1 = strFill1.Substring(0, strFill1.Length - 1) + num5.ToString();
                            ocrNumber = GetOCRwoModCheck(startFill, ocrPart1, ocrPart2, ocrPart3, lengthMax, strFill1, fillPosition, isCheckLength, true);
                        }
                        else
                        {
                            // Without fill, the digit third from the end goes up by one, again
                            // with 9 wrapping to 0. For example, "1234567" becomes "1234667". This
                            // needs an ocrNumber of at least three characters.
                            num9 = (short)(Convert.ToInt16(ocrNumber.Substring(ocrNumber.Length - 3, 1)) + 1);
                            num3 = ((num9 <= 9) ? num9 : ((short)0));
                            num9 = num3;
                            short num6 = num9;
                            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 3) + num6.ToString() + ocrNumber.Substring(ocrNumber.Length - 2, 2);
                        }
                        // The recomputed GetMod11 result is appended as it is returned.
                        str3 = GetMod11(ocrNumber);
                    }
                    ocrNumber += str3;
                }
            }

            // The result is an empty string after a SQL error and the assembled number otherwise.
            return ocrNumber;
        }

        /// <summary>
        /// Create OCR number (without modulus check).
        /// </summary>
        /// <param name="strStart">Start part of OCR number.</param>
        /// <param name="ocrString1">OCR part1 string.</param>
        /// <param name="ocrString2">OCR part2 string.</param>
        /// <param name="ocrString3">OCR part3 string.</param>
        /// <param name="intLengthMax">Max length.</param>
        /// <param name="strFill">Fill string.</param>
        /// <param name="intFillPosition">Filling position.</param>
        /// <param name="boolCheckLength">Check length (boolean).</param>
        /// <param name="boolCheckModulus">Check modulus (boolean).</param>
        /// <returns>OCR string.</returns>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            // The fill position places the fill at the end (0), after the prefix (1), between
            // parts 1 and 2 (2), or between parts 2 and 3 (3). Any other value leaves str empty,
            // so at most a length digit is returned.
            string str = "";
            if (intFillPosition == 0)
            {
                str = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                str = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                str = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                str = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // The maximum drops by one for each check digit so that the finished number, check
            // digits included, stays within the profile's LengthMax. For example, with LengthMax
            // 12 and both checks, the body is cut to its leftmost 10 characters.
            if (boolCheckLength == true)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            if (boolCheckModulus == true)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            if (str.Length > intLengthMax)
            {
                str = str.Substring(0, intLengthMax);
            }

            // The length digit is the last digit of the final length, counting itself and any
            // modulus digit still to be appended. For example, a 10-character body with both
            // checks gives 12, so "2" is appended, and a 7-character body with only the length
            // check gives 8.
            if (boolCheckLength == true)
            {
                short num = (short)(str.Length + 1);
                if (boolCheckModulus == true)
                {
                    num = (short)(num + 1);
                }
                // Each branch takes the last digit of num's decimal form, chosen by how many
                // digits num has.
                if (num < 10)
                {
                    str += num.ToString();
                }
                else if (num < 100)
                {
                    str += num.ToString().Substring(1, 1);
                }
                else if (num < 1000)
                {
                    str += num.ToString().Substring(2, 1);
                }
                else if (num < 10000)
                {
                    str += num.ToString().Substring(3, 1);
                }
                else if (num < 100000)
                {
                    str += num.ToString().Substring(4, 1);
                }
            }
            
            // When the modulus check is on, the caller appends that digit after this string, which
            // is why the length digit already counts it.
            return str;
        }
    }
}
