/*
 * Builds OCR payment reference numbers for a customer and currency, writes to the Log and
 * SqlTransactionLog tables, and reads and links customer groups. XCreateOCR first reads the
 * customer's numbers, then the matching OCR profile. It normalises and orders the parts, adds fill
 * digits, and passes the result to GetOCRwoModCheck to assemble and trim it. It then appends a
 * modulus digit itself. Every database method gets its own connection from ConnectToDatabase with
 * databaseConnection2 and opens and closes it around each command, so one connection object can be
 * reopened for the next command. AddCustomerGroup consumes the empty-string-padded arrays that
 * GetCustomerGroup returns and records each link through InsertLogEntry, which checks the
 * loggedInUser flags first.
 */
namespace Ekonomi
{
    using System.Windows.Forms;
    using System;
    using System.Data;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Data.SqlClient;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Management;
    using System.Management.Instrumentation;

    public partial class OCRSettings: Form
    {
        /// <summary>
        /// Source of the random fill digits in XCreateOCR when the profile's FillRandom flag is
        /// set; each Next(0, 10) call yields one digit from 0 to 9.
        /// </summary>
        public readonly Random randNum;
        /// <summary>
        /// Supplies the user name stamped on Log and SqlTransactionLog rows, and the per-type flags
        /// that decide whether InsertLogEntry writes anything at all.
        /// </summary>
        Users2 loggedInUser = new Users2();
        public Currencies[] currency = new Currencies[]{};
        /// <summary>
        /// Passed to ConnectToDatabase by every database method here to get the connection that
        /// method opens and closes itself.
        /// </summary>
        DatabaseConnections databaseConnection2;
        Titles[] title = new Titles[]{};

        /// <summary>
        /// Returns the assembled digit string, or an empty string if either database read raises a
        /// SqlException; when no profile row matches, the defaults set below are used instead.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            //NOTE: "XCreateOCR" == "Create OCR-number for general transfers" (Bank settlements)
            //This function is completely ruled by the dita from the database tables:
            //Table "OCRProfile" ruling the order and lengths of the three entities in an OCR-number
            //Table "OCRProfileCompany" ruling the company to which the specific "OCRProfile" is connected
            //Table "OCRProfileCurrency" ruling the currency to which the specific "OCRProfileCompanyCurrency" is connected
            //BillNumber variable handles one of the three ocrString variables in the XCreateOCR function:
            //1. Customer Number
            //2. BillNumber
            //3. Organisation Number
            //There are three different orders here since each can be 1, 2 or 3. All of them represent the position of either,
            //Customer Number as 1 and/or Bill Number as 2 and/or Organisation Number as 3.
            //If any of the three are missing in the columns listed above this function will return ""(blank)

            //WARNING!!! This function returns a value ready to be inserted into database without quotation marks. Therefore
            //you have to manually typed ' ' (single quotation marks) around the return value when inserting it into database.

            System.Boolean boolNull = true;
            // boolNull above is simply true, so every later "== boolNull" test in this method
            // means "the flag is set".
            SqlConnection objCon = new SqlConnection();
            SqlCommand objCmd;
            SqlDataReader objRed;
            String strCustomerNumber;
            String strBillNumber;
            String strOCR;
            String strOCRTemp;
            String strOrganisationNumber;
            String strCustomerNumberTemp;
            String strBillNumberTemp;
            String strOrganisationNumberTemp;
            String strFill;
            String strLuhn;
            String strMod11;
            Int16 intCustomerNumberOrder;
            Int16 intBillNumberOrder;
            Int16 intOrganisationNumberOrder;
            Int16 intFillLength;
            Int16 intCustomerNumberLengthInt;
            Int16 intBillNumberLengthInt;
            Int16 intOrganisationNumberLengthInt;
            Int16 intLengthMin;
            Int16 intLengthMax;
            Int16 intFillPosition;
            Int16 intModulus;
            Int16 intX;
            Int16 intY;
            Char[] charOCR = new Char[]{ };
            Boolean boolCustomerNumber;
            Boolean boolBillNumber;
            Boolean boolOrganisationNumber;
            Boolean boolCustomerNumberLength;
            Boolean boolBillNumberLength;
            Boolean boolOrganisationNumberLength;
            Boolean boolFillRandom;
            Boolean boolCheckLength;
            Boolean boolCheckModulus;

            //Get necessary values from A_TableCustomer to complete data from A_TableOCRProfile
            //Get customer number and organisation number
            objCon = ConnectToDatabase(databaseConnection2);
            // These stay empty when no customer row matches, which later leaves the slots holding
            // them empty.
            strCustomerNumber = "";
            strBillNumber = "";
            strOrganisationNumber = "";
            try  
            {
                objCmd = new SqlCommand();
                objCmd.Connection = objCon;
                objCmd.CommandType = System.Data.CommandType.Text;
                String strCmdText = "";
                strCmdText = "SELECT  CustomerNumber, OrganisationNumber "
                            + "FROM Customer "
                            + "WHERE CustomerID = @CustomerID";
                objCmd.CommandText = String.Format(strCmdText, this.Name);
                objCmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                objCon.Open();
                objRed = objCmd.ExecuteReader();
                // Only the first row is read; the customer number and organisation number are kept
                // as text.
                if (objRed.HasRows == true)
                {
                    objRed.Read();
                    strCustomerNumber = objRed["CustomerNumber"].ToString();
                    strOrganisationNumber = objRed["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
                //Terminate process
            }
            finally
            {
                // The same connection object is opened again for the profile query, and
                // SqlConnection.Open throws on a connection that is already open, so this close is
                // required.
                objCon.Close();
            }

            //Set default values
            boolCustomerNumber = false;
            // These defaults apply when no active profile matches: only the bill number goes into
            // slot 1, unpadded. The length range is 5 to 12, the fill is fifteen zeros placed last
            // (position 0), and no check digits are added.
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
            strFill = "";
            strOCR = "000000000000000";
            intFillPosition = 0;
            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;
            intModulus = 0;

            //Get from A_TableOCRProfile
            try  
            {
                objCmd = new SqlCommand();
                objCmd.Connection = objCon;
                objCmd.CommandType = System.Data.CommandType.Text;
                String strCmdText;
                strCmdText = "";
                // A profile qualifies only if it is active and has active links to both the
                // customer's company and the requested currency; only the first qualifying row is
                // used.
                strCmdText = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                objCmd.CommandText = String.Format(strCmdText, this.Name);
                objCmd.Parameters.AddWithValue("@Currency", currency ?? "");
                objCmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                objCon.Open();
                objRed = objCmd.ExecuteReader();
                if (objRed.HasRows == true)
                {
                    objRed.Read();
                    // Every column must hold "True"/"False" or integer text. A DBNull converts to
                    // an empty string, which makes Convert throw a FormatException; that exception
                    // is not caught by the SqlException handler and reaches the caller.
                    boolCustomerNumber = System.Convert.ToBoolean(objRed["CustomerNumber"].ToString());
                    boolBillNumber = System.Convert.ToBoolean(objRed["BillNumber"].ToString());
                    boolOrganisationNumber = System.Convert.ToBoolean(objRed["OrganisationNumber"].ToString());
                    intCustomerNumberOrder = System.Convert.ToInt16(objRed["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = System.Convert.ToInt16(objRed["BillNumberOrder"].ToString());
                    intOrganisationNumberOrder = System.Convert.ToInt16(objRed["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = System.Convert.ToBoolean(objRed["CustomerNumberLength"].ToString());
                    boolBillNumberLength = System.Convert.ToBoolean(objRed["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = System.Convert.ToBoolean(objRed["OrganisationNumberLength"].ToString());
                    intCustomerNumberLengthInt = System.Convert.ToInt16(objRed["CustomerNumberLengthInt"].ToString());
                    intBillNumberLengthInt = System.Convert.ToInt16(objRed["BillNumberLengthInt"].ToString());
                    intOrganisationNumberLengthInt = System.Convert.ToInt16(objRed["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = System.Convert.ToInt16(objRed["LengthMin"].ToString());
                    intLengthMax = System.Convert.ToInt16(objRed["LengthMax"].ToString());
                    // From here on, strFill holds the StartFill prefix and strOCR holds the Fill
                    // pattern, whatever their names suggest.
                    strFill = objRed["StartFill"].ToString();
                    strOCR = objRed["Fill"].ToString();
                    intFillPosition = System.Convert.ToInt16(objRed["FillPosition"].ToString());
                    boolFillRandom = System.Convert.ToBoolean(objRed["FillRandom"].ToString());
                    boolCheckLength = System.Convert.ToBoolean(objRed["CheckLength"].ToString());
                    boolCheckModulus = System.Convert.ToBoolean(objRed["CheckModulus"].ToString());
                    intModulus = System.Convert.ToInt16(objRed["Modulus"].ToString());
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
                //Terminate process
            }
            finally
            {
                objCon.Close();
            }
            
            //Get values from function input and save in local strings
            strCustomerNumberTemp = "";
            strBillNumberTemp = "";
            strOrganisationNumberTemp = "";

            //Adjust input string to fit Ekonomi infosys table

            //Limit length of setting to same numbers as Ekonomi
            if (boolCustomerNumberLength == boolNull)
            {
                // Truncation keeps the rightmost digits and padding adds leading zeros. With a
                // length of 5, "1234567" becomes "34567" and "42" becomes "00042"; a value of
                // exactly 5 characters is left as is.
                if (strCustomerNumber.Length > intCustomerNumberLengthInt)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intCustomerNumberLengthInt, intCustomerNumberLengthInt);
                }
                else if (strCustomerNumber.Length < intCustomerNumberLengthInt)
                {
                    string fillString = "";
                    Int16 intFillStringLength = 0;
                    // Appends one zero per missing character, so the padded string has exactly the
                    // configured length.
                    if (0 < intCustomerNumberLengthInt - strCustomerNumber.Length)
                    {
                        do
                        {
                            fillString = fillString + "0";
                            intFillStringLength = (Int16)(intFillStringLength + 1);
                        }
                        while (intFillStringLength < (intCustomerNumberLengthInt - strCustomerNumber.Length));
                    }
                    strCustomerNumber = fillString + strCustomerNumber;
                }
            }
            if (boolBillNumberLength == boolNull)
            {
                // billNumber must be non-null whenever this flag is set, because its Length is
                // read directly.
                if (billNumber.Length > intBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLengthInt, intBillNumberLengthInt);
                }
                else if (billNumber.Length < intBillNumberLengthInt)
                {
                    string fillString = "";
                    Int16 intFillStringLength = 0;
                    if (0 < intBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            fillString = fillString + "0";
                            intFillStringLength = (Int16)(intFillStringLength + 1);
                        }
                        while (intFillStringLength < (intBillNumberLengthInt - billNumber.Length));
                    }
                    billNumber = fillString + billNumber;
                }
            }
            if (boolOrganisationNumberLength == boolNull)
            {
                if (strOrganisationNumber.Length > intOrganisationNumberLengthInt)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - intOrganisationNumberLengthInt, intOrganisationNumberLengthInt);
                }
                else if (strOrganisationNumber.Length < intOrganisationNumberLengthInt)
                {
                    string fillString = "";
                    Int16 intFillStringLength = 0;
                    if (0 < intOrganisationNumberLengthInt - strOrganisationNumber.Length)
                    {
                        do
                        {
                            fillString = fillString + "0";
                            intFillStringLength = (Int16)(intFillStringLength + 1);
                        }
                        while (intFillStringLength < (intOrganisationNumberLengthInt - strOrganisationNumber.Length));
                    }
                    strOrganisationNumber = fillString + strOrganisationNumber;
                }
            }

            // The three Temp strings are output slots 1, 2 and 3, not the kinds their names
            // suggest. Each slot takes the enabled part whose order number matches, with the
            // customer number winning over the bill number, which wins over the organisation
            // number. An order number claimed by no part leaves its slot empty; with the defaults,
            // slot 1 gets the bill number and slots 2 and 3 stay empty.
            if (boolCustomerNumber == boolNull && intCustomerNumberOrder == 1)
            {
                strCustomerNumberTemp = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == boolNull && intBillNumberOrder == 1)
                {
                    strCustomerNumberTemp = billNumber;
                }
                else if (boolOrganisationNumber == boolNull && intOrganisationNumberOrder == 1)
                {
                    strCustomerNumberTemp = strOrganisationNumber;
                }
            }
            if (boolCustomerNumber == boolNull && intCustomerNumberOrder == 2)
            {
                strBillNumberTemp = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == boolNull && intBillNumberOrder == 2)
                {
                    strBillNumberTemp = billNumber;
                }
                else if (boolOrganisationNumber == boolNull && intOrganisationNumberOrder == 2)
                {
                    strBillNumberTemp = strOrganisationNumber;
                }
            }
            if (boolCustomerNumber == boolNull && intCustomerNumberOrder == 3)
            {
                strOrganisationNumberTemp = strCustomerNumber;
            }
            else
            {
                if (boolBillNumber == boolNull && intBillNumberOrder == 3)
                {
                    strOrganisationNumberTemp = billNumber;
                }
                else if (boolOrganisationNumber == boolNull && intOrganisationNumberOrder == 3)
                {
                    strOrganisationNumberTemp = strOrganisationNumber;
                }
            }

            //Remove every letter
            strCustomerNumberTemp = GetIntFromString(strCustomerNumberTemp);
            strBillNumberTemp = GetIntFromString(strBillNumberTemp);
            strOrganisationNumberTemp = GetIntFromString(strOrganisationNumberTemp);
            
            // A slot that fails CheckIntString after the letters are stripped is emptied, so that
            // part drops out of the OCR number entirely.
            if (!CheckIntString(strCustomerNumberTemp))
            {
                strCustomerNumberTemp = "";
            }
            if (!CheckIntString(strBillNumberTemp))
            {
                strBillNumberTemp = "";
            }
            if (!CheckIntString(strOrganisationNumberTemp))
            {
                strOrganisationNumberTemp = "";
            }
            Int32 intFillReminder;
            intFillReminder = 0;
            Int16 intFillTemp;
            Int16 intTemp;
            strLuhn = "";

            Int32 intTotalLength;
            // Sum of the three slot lengths; together with the prefix length below, this is how
            // many characters exist before fill and check digits.
            intTotalLength = strBillNumberTemp.Length + strOrganisationNumberTemp.Length + strCustomerNumberTemp.Length;
            Int16 intMinimumLength;
            intMinimumLength = (Int16)(strFill.Length + intTotalLength);

            // intFillTemp counts the check digits to reserve: one for the length digit and one for
            // the modulus digit, from 0 to 2.
            if (boolCheckLength == boolNull)
            {
                intFillTemp = 1;
            }
            else
            {
                intFillTemp = 0;
            }
            if (boolCheckModulus == boolNull)
            {
                intFillTemp = (Int16)(intFillTemp + 1);
            }
            // Example: LengthMin 12, prefix "9" and slot 1 "00042" give a minimum of 6. With both
            // checks on, 2 more are reserved, so the fill needed is 12 - (2 + 6) = 4.
            intFillReminder = (Int16)(intLengthMin - (Int16)(intFillTemp + intMinimumLength));

            if (intFillReminder > 0)
            {
                if (boolFillRandom == false)
                {
                    // A pattern longer than needed is cut to its first characters, and a shorter
                    // one is extended with zeros. Needing 4, fifteen zeros become "0000" and "12"
                    // becomes "1200".
                    if (intFillReminder > strOCR.Length)
                    {
                        intFillTemp = 0;
                        Int32 intZeroCount = intFillReminder - strOCR.Length;
                        if (0 < intZeroCount)
                        {
                            do
                            {
                                strOCR = strOCR + "0";
                                intFillTemp = (Int16)(intFillTemp + 1);
                            }
                            while (intFillTemp < intZeroCount);
                        }
                    }
                    else
                    {
                        strOCR = strOCR.Substring(0, intFillReminder);
                    }
                }
                else
                {
                    // In random mode the pattern is ignored and exactly intFillReminder random
                    // digits are generated, for example four for a remainder of 4.
                    strOCR = "";
                    intFillTemp = 0;
                    if (0 < intFillReminder)
                    {
                        do
                        {
                            Int32 intRandomNumber = randNum.Next(0, 10);
                            strOCR = strOCR + intRandomNumber.ToString();
                            intFillTemp = (Int16)(intFillTemp + 1);
                        }
                        while (intFillTemp < (intFillReminder));
                    }
                }
            }
            else
            {
                // When the parts and check digits already reach LengthMin, no fill is used at all.
                strOCR = "";
            }

            // The modulus flag is passed so that GetOCRwoModCheck reserves room for the modulus
            // digit and counts it in the length digit, even though the digit itself is appended
            // below.
            strOCRTemp = GetOCRwoModCheck(strFill, strCustomerNumberTemp, strBillNumberTemp, strOrganisationNumberTemp, intLengthMax, strOCR, intFillPosition, boolCheckLength, boolCheckModulus);
            strLuhn = "";

            if (boolCheckModulus == boolNull)
            {
                // Modulus 0 appends the GetLuhn digit and Modulus 1 appends the GetMod11 result.
                // Any other Modulus value adds no modulus digit, even though room for one was
                // reserved.
                if (intModulus == 0)
                {
                    //Luhn's algorithm
                    strLuhn = GetLuhn(strOCRTemp);
                    strOCRTemp = strOCRTemp + strLuhn;
                }
                else if (intModulus == 1)
                {
                    //Mod11
                    strMod11 = GetMod11(strOCRTemp);
                    //if Mod11 = 'X' Luhn OCR recalculation
                    if (strMod11 == "X")
                    {
                        // When GetMod11 returns "X", one digit is changed so that a different
                        // check value results. With a fill, its last digit is incremented,
                        // wrapping 9 to 0 (fill "0009" becomes "0000"), and the whole string is
                        // rebuilt.
                        if (strOCR.Length > 0)
                        {
                            // Convert.ToInt16 here requires the last fill character to be a digit,
                            // which always holds for random fill and zero padding but depends on
                            // the stored pattern otherwise.
                            intY = (Int16)(System.Convert.ToInt16(strOCR.Substring(strOCR.Length - 1, 1)) + 1);

                            if (intY <= 9)
                            {
                                intX = intY;
                            }
                            else
                            {
                                intX = 0;
                            }
                            intY = intX;

                            strOCR = (strOCR.Substring(0, strOCR.Length - 1)) + intY.ToString();

                            strOCRTemp = GetOCRwoModCheck(strFill, strCustomerNumberTemp, strBillNumberTemp, strOrganisationNumberTemp, intLengthMax, strOCR, intFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // Without a fill, the digit third from the end is incremented and the
                            // last two characters are kept. For example, "123472" becomes
                            // "123572". The string must be at least 3 characters long here.
                            intY = (Int16)(System.Convert.ToInt16(strOCRTemp.Substring(strOCRTemp.Length - 3, 1)) + 1);

                            if (intY <= 9)
                            {
                                intX = intY;
                            }
                            else
                            {
                                intX = 0;
                            }
                            intY = intX;

                            strOCRTemp = (strOCRTemp.Substring(0, strOCRTemp.Length - 3)) + intY.ToString() + (strOCRTemp.Substring(strOCRTemp.Length - 2, 2));
                        }
                        // The recomputed Mod11 result is appended as is, whatever it is.
                        strMod11 = GetMod11(strOCRTemp);
                    }
                    strOCRTemp = strOCRTemp + strMod11;
                }
            }
            return strOCRTemp;
        }

        //What is Luhn algorithm for calculating control numbers?
        //http://en.wikipedia.org/wiki/Luhn_algorithm
        //11 modulus
        //http://en.wikipedia.org/wiki/Modulo_11

        private string GetOCRwoModCheck(String strStart, String ocrString1, String ocrString2, String ocrString3, Int16 intLengthMax, String strFill, Int16 intFillPosition, Boolean boolCheckLength, Boolean boolCheckModulus)
        {

            //Order construct OCR string with padding
            String strOCR = "";
            // Joins the prefix, the three slots and the fill in the order given by the fill
            // position, trims the result to the room left for check digits, and appends the length
            // digit if one is requested. The modulus digit is left for the caller to add.
            Double dblOCROld;
            Double dblOCR;
            Int16 intOCRLength;
            // Position 0 puts the fill last, 1 after the prefix, 2 between slots 1 and 2, and 3
            // between slots 2 and 3. Any other value leaves the assembled string empty. Example:
            // "9", "00042", "", "" and fill "0000" at position 0 give "9000420000".
            if (intFillPosition == 0)
            {
                strOCR = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                strOCR = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                strOCR = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                strOCR = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            Boolean boolNull = true;

            //Set max length
            if (boolCheckLength == boolNull)
            {
                // One character is reserved for each check digit, so a LengthMax of 12 with both
                // checks on allows 10 assembled characters.
                intLengthMax = (Int16)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolNull)
            {
                intLengthMax = (Int16)(intLengthMax - 1);
            }
            if (strOCR.Length > intLengthMax)
            {
                // Trimming keeps the leading characters, so the end is lost first; with position
                // 0, that is the fill.
                strOCR = strOCR.Substring(0, intLengthMax);
            }

            if (boolCheckLength == boolNull)
            {
                // The length digit counts the final total, including itself and any modulus digit,
                // and only that number's last digit is written. A 10-character string with both
                // checks gives 12, so "2" is appended; a total of 7 appends "7".
                intOCRLength = (Int16)(strOCR.Length + 1);
                if (boolCheckModulus == boolNull)
                {
                    intOCRLength = (Int16)(intOCRLength + 1);
                }
                // intOCRLength is an Int16 and so always below 100000, which means one of these
                // branches always applies.
                if (intOCRLength < 10)
                {
                    strOCR = strOCR + intOCRLength.ToString();
                }
                else if (intOCRLength < 100)
                {
                    strOCR = strOCR + intOCRLength.ToString().Substring(1, 1);
                }
                else if (intOCRLength < 1000)
                {
                    strOCR = strOCR + intOCRLength.ToString().Substring(2, 1);
                }
                else if (intOCRLength < 10000)
                {
                    strOCR = strOCR + intOCRLength.ToString().Substring(3, 1);
                }
                else if (intOCRLength < 100000)
                {
                    strOCR = strOCR + intOCRLength.ToString().Substring(4, 1);
                }
            }

            return strOCR;
        }
        /// <summary>
        /// Writes one Log row with the current time and the logged-in user's name, and returns its
        /// new identity as text. It returns an empty string on a database error or when no row
        /// comes back.
        /// </summary>
        private String LogSaveNew(String title, String text)
        {
            SqlConnection objCon = new SqlConnection();
            SqlCommand objCmd;
            SqlDataReader objRed;
            String newID;
            objCon = ConnectToDatabase(databaseConnection2);
            try
            {
                objCmd = new SqlCommand();
                objCmd.Connection = objCon;
                objCmd.CommandType = System.Data.CommandType.Text;
                System.DateTime datetimeNow = System.DateTime.Now;
                String strCmdText;
                strCmdText = "";
                // The timestamp is inlined as a quoted literal produced by ConvertToSqlDateTime,
                // while the other values are parameters; the trailing select returns the new
                // identity in the same batch.
                strCmdText = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) "
                             + "VALUES(@Title, "
                             + "@Text, "
                             + "'" + ConvertToSqlDateTime(datetimeNow) + "', "
                             + "@UserCreated); "
                             + "select @@identity as IdentityNo5";
                objCmd.CommandText = String.Format(strCmdText, this.Name);
                // LimitLength truncates instead of rejecting, so an over-long title is stored as
                // its first 50 characters.
                objCmd.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                objCmd.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                objCmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                objCon.Open();
                objRed = objCmd.ExecuteReader();
                String Value = "";
                if (objRed.HasRows == true)
                {
                    objRed.Read();
                    newID = objRed["IdentityNo5"].ToString();
                    return newID;
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
                //Terminate process
            }
            finally
            {
                objCon.Close();
            }
            return "";
        }
        /// <summary>
        /// Turns null into an empty string, so AddWithValue always receives a string. Otherwise it
        /// keeps at most the first maxLength characters; for example, ("abcdef", 4) returns "abcd".
        /// </summary>
        private static String LimitLength(String value, Int32 maxLength)
        {
            if (value == null)
            {
                return "";
            }
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }
        /// <summary>
        /// Returns the IDs of active customer groups narrowed by sqlString. Unused entries stay
        /// empty strings, which mark the end of the list for AddCustomerGroup.
        /// </summary>
        private string[] GetCustomerGroup(String sqlString)
        {
            SqlConnection objCon = new SqlConnection();
            string[] customerGroup;
            String strValue;
            Int32 intValue;
            SqlCommand objCmd;
            Int16 i;
            SqlDataReader objRed;
            objCon = ConnectToDatabase(databaseConnection2);
            // The array starts with 10 entries, all set to empty strings, so even an empty result
            // has that length.
            customerGroup = new string[10];
            i = 0;
            if (0 < (customerGroup.Length ))
            {
                do
                {
                    customerGroup[i] = "";
                    i = (Int16)(i + 1);
                }
                while (i < (customerGroup.Length));
            }
            String strCmdText;
            try
            {
                objCmd = new SqlCommand();
                objCmd.Connection = objCon;
                objCmd.CommandType = System.Data.CommandType.Text;
                strCmdText = "";
                // sqlString is appended verbatim after the Active test, so it must be empty or
                // begin with something that can follow a WHERE condition, such as an AND clause or
                // ORDER BY.
                strCmdText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString; 
                objCmd.CommandText = String.Format(strCmdText, this.Name);
                objCon.Open();
                objRed = objCmd.ExecuteReader();
                intValue = 0;
                if (objRed.HasRows == true)
                {
                    while (objRed.Read())
                    {
                        // When the 11th row arrives, IncreaseStringArray(customerGroup, 10) is
                        // called, and the write below relies on the returned array having an entry
                        // at index intValue.
                        if (intValue >= (customerGroup.Length))
                        {
                            customerGroup = IncreaseStringArray(customerGroup, 10);
                        }
                        customerGroup[intValue] = objRed["CustomerGroupID"].ToString();
                        intValue = intValue + 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                // On a database error, the IDs read so far are returned rather than an empty
                // result.
                return customerGroup;
                //Terminate process
            }
            finally
            {
                objCon.Close();
            }
            return customerGroup;

        }

        /// <summary>
        /// Has three distinct outcomes: the ID of the first group with exactly this name, "-1" when
        /// no group matches, or an empty string on a database error. Callers must tell "-1" apart
        /// from "".
        /// </summary>
        private string GetCustomerGroupID(String name)
        {
            SqlConnection objCon = new SqlConnection();
            string Value;
            SqlCommand objCmd;
            SqlDataReader objRed;
            objCon = ConnectToDatabase(databaseConnection2);
            Value = "";
            try
            {
                objCmd = new SqlCommand();
                objCmd.Connection = objCon;
                objCmd.CommandType = System.Data.CommandType.Text;
                String strCmdText;
                strCmdText = "";
                strCmdText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                objCmd.CommandText = String.Format(strCmdText, this.Name);
                objCmd.Parameters.AddWithValue("@Name", name ?? "");
                objCon.Open();
                objRed = objCmd.ExecuteReader();
                if (objRed.HasRows == true)
                {
                    objRed.Read();
                    Value = objRed["CustomerGroupID"].ToString();
                }
                else
                {
                    Value = "-1";
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
                //Terminate process
            }
            finally
            {
                objCon.Close();
            }
            return Value;
        }
        /// <summary>
        /// For each group ID, makes sure an active CustomerGroupPost link exists between that group
        /// and the customer, reactivating an existing link or inserting a new one. It then logs an
        /// update for the customer.
        /// </summary>
        private void AddCustomerGroup(String[] customerGroupID, String customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection objCon = new SqlConnection();
                objCon = ConnectToDatabase(databaseConnection2);
                int i = 0;
                // Processing stops at the first empty entry, which matches GetCustomerGroup's
                // padding, and nothing is done when customerID is empty. For example, ["3", "7",
                // "", …] handles groups 3 and 7 only.
                while(customerGroupID.Length != 0 && customerID != "" && i < customerGroupID.Length && customerGroupID[i] != "")
                {
                    String customerGroupPostID = "";
                    SqlCommand objCmd;
                    String strCmdText;
                    try
                    {
                        objCmd = new SqlCommand();
                        objCmd.Connection = objCon;
                        objCmd.CommandType = System.Data.CommandType.Text;
                        strCmdText = "";
                        strCmdText = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        objCmd.CommandText = String.Format(strCmdText, this.Name);
                        objCmd.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        objCmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        objCon.Open();
                        SqlDataReader objRed;
                        objRed = objCmd.ExecuteReader();
                        // Only the first existing link for the pair is looked at; an empty
                        // customerGroupPostID after this means no link exists.
                        if (objRed.HasRows == true)
                        {
                            objRed.Read();
                            customerGroupPostID = objRed["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException sqlEx)
                    {
                        SqlExceptionError(sqlEx);
                        // A failure returns at once. Links already written for earlier groups in
                        // the array stay in place, because each command commits on its own.
                        return;
                        //Terminate process
                    }
                    finally
                    {
                        // The connection is closed after every command so the next Open on the
                        // same object in this loop succeeds.
                        objCon.Close();
                    }
                    if (customerGroupPostID == "")
                    {
                        try
                        {
                            objCmd = new SqlCommand();
                            objCmd.Connection = objCon;
                            objCmd.CommandType = System.Data.CommandType.Text;
                            strCmdText = "";
                            strCmdText = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) "
                                         + "VALUES('" + "True" + "', "
                                         + "@CustomerGroupID, "
                                         + "@CustomerID); "
                                         + "select @@identity as IdentityNo6";
                            objCmd.CommandText = String.Format(strCmdText, this.Name);
                            objCmd.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            objCmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            objCon.Open();
                            SqlDataReader objRedCustomerGroupPost = objCmd.ExecuteReader();
                            String newID = "";
                            if (objRedCustomerGroupPost.HasRows == true)
                            {
                                objRedCustomerGroupPost.Read();
                                newID = objRedCustomerGroupPost["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException sqlEx)
                        {
                            SqlExceptionError(sqlEx);
                            return;
                            //Terminate process
                        }
                        finally
                        {
                            objCon.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            objCmd = new SqlCommand();
                            objCmd.Connection = objCon;
                            objCmd.CommandType = System.Data.CommandType.Text;
                            strCmdText = "";
                            // Reactivating the found row instead of inserting keeps a single link
                            // row per group and customer pair.
                            strCmdText = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            objCmd.CommandText = String.Format(strCmdText, this.Name);
                            objCmd.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
                            objCon.Open();
                            int rowsAffected = objCmd.ExecuteNonQuery();
                        }
                        catch (SqlException sqlEx)
                        {
                            SqlExceptionError(sqlEx);
                            return;
                            //Terminate process
                        }
                        finally
                        {
                            objCon.Close();
                        }
                    }
                    // One Update entry for table "Customer" is written per processed group,
                    // subject to the user's logging flags in InsertLogEntry.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i = i + 1;
                }
            }
        }
        /// <summary>
        /// Writes a SqlTransactionLog row for the given table and row ID unless the user has
        /// logging switched off for that transaction type. Returns the new identity as text, or an
        /// empty string when skipped, failed or given no row.
        /// </summary>
        private String InsertLogEntry(System.Enum sqlTransactionType, String table, String id)
        {
            // An empty ID is stored as "-1".
            if (id == "")
            {
                id = "-1";
            }
            // Convert.ToInt16 on an enum takes its underlying numeric value, which is the code the
            // checks below compare.
            Int16 iSqlTransactionType = System.Convert.ToInt16(sqlTransactionType);
            // Codes 1 to 10 each map to one user flag, and a false flag returns without writing
            // anything. Codes outside 1 to 10 are always written.
            if ((iSqlTransactionType == 1 && loggedInUser.LogSelect == false)
                || (iSqlTransactionType == 2 && loggedInUser.LogMultiSelect == false)
                || (iSqlTransactionType == 3 && loggedInUser.LogUpdate == false)
                || (iSqlTransactionType == 4 && loggedInUser.LogMultiUpdate == false)
                || (iSqlTransactionType == 5 && loggedInUser.LogInsert == false)
                || (iSqlTransactionType == 6 && loggedInUser.LogMultiInsert == false)
                || (iSqlTransactionType == 7 && loggedInUser.LogDelete == false)
                || (iSqlTransactionType == 8 && loggedInUser.LogMultiDelete == false)
                || (iSqlTransactionType == 9 && loggedInUser.LogExport == false)
                || (iSqlTransactionType == 10 && loggedInUser.LogPrint == false))
            {
                return "";
            }
            
            SqlConnection objCon = new SqlConnection();
            SqlCommand objCmd;
            SqlDataReader objRed;
            String newID;
            objCon = ConnectToDatabase(databaseConnection2);
            try
            {
                objCmd = new SqlCommand();
                objCmd.Connection = objCon;
                objCmd.CommandType = System.Data.CommandType.Text;
                String strCmdText;
                strCmdText = "";
                // The type code and the current time are inlined as quoted literals, while the
                // table name, ID and user name are parameters.
                strCmdText = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) "
                             + "VALUES(@TableName, "
                             + "@TableID, "
                             + "'" + iSqlTransactionType + "', "
                             + "'" + ConvertToSqlDateTime(System.DateTime.Now) + "', "
                             + "@UserName"
                             + "); "
                             + "select @@identity as IdentityNo7";
                objCmd.CommandText = String.Format(strCmdText, this.Name);
                objCmd.Parameters.AddWithValue("@TableName", table ?? "");
                objCmd.Parameters.AddWithValue("@TableID", id ?? "");
                objCmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                objCon.Open();
                objRed = objCmd.ExecuteReader();
                String Value = "";
                if (objRed.HasRows == true)
                {
                    objRed.Read();
                    newID = objRed["IdentityNo7"].ToString();
                    return newID;
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
                //Terminate process
            }
            finally
            {
                objCon.Close();
            }
            return "";
        }
    }
}
