/*
 * Builds an OCR payment reference for a bill, writes free-text and per-transaction log rows, and
 * links a customer to customer groups, all through short-lived connections made by
 * ConnectToDatabase(databaseConnection2). XCreateOCR reads the customer's numbers and the OCR
 * profile for the customer's company and the currency. It then trims or pads each number, orders
 * the chosen numbers into three slots and sizes a fill to reach the profile's minimum length.
 * GetOCRwoModCheck joins the pieces and adds a length digit, and XCreateOCR finishes with a Luhn
 * or Mod11 check digit. GetCustomerGroup returns IDs padded with "" that AddCustomerGroup walks
 * until the first "", and AddCustomerGroup records each link through InsertLogEntry.
 */
using System.Data.SqlClient;
using System;
using System.Data;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CancelConfirmAgreement : Form
    {
        //============================
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            short returnShort;
            string returnString;
            string ocrString;
            string modNumber;

            string strStart = "", strFill = "", strCompany;
            string customerNumber = "", organisationNumber = "";

            // Always true and never reassigned, so every "== boolReturn" test below just checks
            // that a flag is true.
            bool boolReturn = true;

            SqlDataReader tempSqlDataReader;

            // The same connection object serves both lookups: each try block opens it and its
            // finally closes it, so the second Open starts from a closed connection.
            SqlConnection tempSqlConnection = ConnectToDatabase(databaseConnection2);

            //Customer
            try
            {
                SqlCommand tempSqlCommand = new SqlCommand();
                tempSqlCommand.Connection = tempSqlConnection;
                tempSqlCommand.CommandType = CommandType.Text;

                strStart = "";
                strFill = "";
                strCompany = "";

                // If no customer row matches, customerNumber and organisationNumber stay "" and
                // later drop out of the OCR as empty parts.
                strStart = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
                tempSqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                // The query has no {0} placeholder, so String.Format returns it unchanged and
                // this.Name is never used; the same holds for every String.Format call in this
                // file.
                tempSqlCommand.CommandText = String.Format(strStart, this.Name);
                tempSqlConnection.Open();

                tempSqlDataReader = tempSqlCommand.ExecuteReader();

                // Only the first row is read, and the reader is left to the connection's Close in
                // the finally block.
                if (tempSqlDataReader.HasRows)
                {
                    tempSqlDataReader.Read();

                    customerNumber = tempSqlDataReader["CustomerNumber"].ToString();
                    organisationNumber = tempSqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException tempSqlException)
            {
                // A database error ends the method with "" instead of a partial reference.
                SqlExceptionError(tempSqlException);
                return "";
            }
            finally
            {
                tempSqlConnection.Close();
            }


            //OCRProfile
            bool boolCustomerNumber = false;
            // These defaults apply when no profile row matches. The OCR is then the bill number
            // alone in slot 1, with a minimum length of 5, a maximum of 12, zero fill at the end
            // and no length or check digit.
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short intCustomerNumberOrder = 0;
            short intBillNumberOrder = 1;
            short intOrganisationNumberOrder = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;
            short intCustomerNumberLength = 5;
            short intBillNumberLength = 5;
            short intOrganisationNumberLength = 5;
            short intLengthMin = 5;
            short intLengthMax = 12;
            string startFill = "";
            string fill = "000000000000000";
            short intFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short intModulus = 0;
            try
            {
                SqlCommand tempSqlCommand = new SqlCommand();
                tempSqlCommand.Connection = tempSqlConnection;
                tempSqlCommand.CommandType = CommandType.Text;

                strCompany = "";
                string[] tempStringArray = new string[5];
                // The joins keep only an active profile that is active for the customer's company
                // (through Customer.CompanyID) and active for the given currency; currency and
                // customer ID are bound as parameters.
                tempStringArray[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ";
                tempStringArray[1] = "@currency";
                tempStringArray[2] = " AND Customer.CustomerID = ";
                tempStringArray[3] = "@customerID";
                tempStringArray[4] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                strCompany = string.Concat(tempStringArray);
                tempSqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
                tempSqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                tempSqlCommand.CommandText = String.Format(strCompany, this.Name);
                tempSqlConnection.Open();

                tempSqlDataReader = tempSqlCommand.ExecuteReader();

                // If several profiles qualify, the first row returned is used and the rest are
                // ignored.
                if (tempSqlDataReader.HasRows)
                {
                    tempSqlDataReader.Read();

                    // The profile columns are read back as text and converted. Text that
                    // Convert.ToBoolean or Convert.ToInt16 cannot parse, including the "" from a
                    // NULL column, throws a FormatException, which the SqlException handler below
                    // does not catch.
                    boolCustomerNumber = Convert.ToBoolean(tempSqlDataReader["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(tempSqlDataReader["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(tempSqlDataReader["OrganisationNumber"].ToString());

                    intCustomerNumberOrder = Convert.ToInt16(tempSqlDataReader["CustomerNumberOrder"].ToString());
                    intBillNumberOrder = Convert.ToInt16(tempSqlDataReader["BillNumberOrder"].ToString());
                    intOrganisationNumberOrder = Convert.ToInt16(tempSqlDataReader["OrganisationNumberOrder"].ToString());

                    boolCustomerNumberLength = Convert.ToBoolean(tempSqlDataReader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(tempSqlDataReader["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(tempSqlDataReader["OrganisationNumberLength"].ToString());

                    intCustomerNumberLength = Convert.ToInt16(tempSqlDataReader["CustomerNumberLengthInt"].ToString());
                    intBillNumberLength = Convert.ToInt16(tempSqlDataReader["BillNumberLengthInt"].ToString());
                    intOrganisationNumberLength = Convert.ToInt16(tempSqlDataReader["OrganisationNumberLengthInt"].ToString());

                    intLengthMin = Convert.ToInt16(tempSqlDataReader["LengthMin"].ToString());
                    intLengthMax = Convert.ToInt16(tempSqlDataReader["LengthMax"].ToString());
                    // startFill is a literal prefix that GetOCRwoModCheck always places first. Its
                    // length counts toward the minimum-length calculation.
                    startFill = tempSqlDataReader["StartFill"].ToString();
                    fill = tempSqlDataReader["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(tempSqlDataReader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(tempSqlDataReader["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(tempSqlDataReader["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(tempSqlDataReader["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(tempSqlDataReader["Modulus"].ToString());
                }
            }
            catch (SqlException tempSqlException)
            {
                SqlExceptionError(tempSqlException);
                return "";
            }
            finally
            {
                tempSqlConnection.Close();
            }

            // When length control is on, the value is cut to its rightmost digits or left-padded
            // with zeros. With length 5, "1234567" becomes "34567" and "123" becomes "00123".
            if (boolCustomerNumberLength == boolReturn)
            {
                if (customerNumber.Length > intCustomerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - intCustomerNumberLength, intCustomerNumberLength);
                }
                else if (customerNumber.Length < intCustomerNumberLength)
                {
                    strStart = "";
                    for (short shortLoop1 = 0; shortLoop1 < intCustomerNumberLength - customerNumber.Length; shortLoop1++)
                    {
                        strStart = strStart + "0";
                    }
                    customerNumber = strStart + customerNumber;
                }
            }

            // Same trim-or-pad rule for the bill number, using its own length setting; strFill
            // only holds the padding zeros here.
            if (boolBillNumberLength == boolReturn)
            {
                if (billNumber.Length > intBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - intBillNumberLength, intBillNumberLength);
                }
                else if (billNumber.Length < intBillNumberLength)
                {
                    strFill = "";
                    for (short shortLoop1 = 0; shortLoop1 < intBillNumberLength - billNumber.Length; shortLoop1++)
                    {
                        strFill = strFill + "0";
                    }
                    billNumber = strFill + billNumber;
                }
            }

            // Same rule for the organisation number; strCompany is borrowed as the padding buffer.
            if (boolOrganisationNumberLength == boolReturn)
            {
                if (organisationNumber.Length > intOrganisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - intOrganisationNumberLength, intOrganisationNumberLength);
                }
                else if (organisationNumber.Length < intOrganisationNumberLength)
                {
                    strCompany = "";
                    for (short shortLoop1 = 0; shortLoop1 < intOrganisationNumberLength - organisationNumber.Length; shortLoop1++)
                    {
                        strCompany = strCompany + "0";
                    }
                    organisationNumber = strCompany + organisationNumber;
                }
            }


            // From here strStart, strFill and strCompany are reused as OCR slots 1, 2 and 3
            // (first, second and third number), whatever their names say.
            strStart = "";
            strFill = "";
            strCompany = "";

            // Each slot takes the first enabled field whose order equals the slot number, checked
            // as customer, then bill, then organisation. If two fields share an order only the
            // first is used, and a slot with no match stays "".
            if (boolCustomerNumber == boolReturn && intCustomerNumberOrder == 1)
            {
                strStart = customerNumber;
            }
            else if (boolBillNumber == boolReturn && intBillNumberOrder == 1)
            {
                strStart = billNumber;
            }
            else if (boolOrganisationNumber == boolReturn && intOrganisationNumberOrder == 1)
            {
                strStart = organisationNumber;
            }

            // Slot 2, with the same precedence as slot 1.
            if (boolCustomerNumber == boolReturn && intCustomerNumberOrder == 2)
            {
                strFill = customerNumber;
            }
            else
            {
                if (boolBillNumber == boolReturn && intBillNumberOrder == 2)
                {
                    strFill = billNumber;
                }
                else if (boolOrganisationNumber == boolReturn && intOrganisationNumberOrder == 2)
                {
                    strFill = organisationNumber;
                }
            }

            // Slot 3, with the same precedence.
            if (boolCustomerNumber == boolReturn && intCustomerNumberOrder == 3)
            {
                strCompany = customerNumber;
            }
            else
            {
                if (boolBillNumber == boolReturn && intBillNumberOrder == 3)
                {
                    strCompany = billNumber;
                }
                else if (boolOrganisationNumber == boolReturn && intOrganisationNumberOrder == 3)
                {
                    strCompany = organisationNumber;
                }
            }

            // Each slot is passed through GetIntFromString, and any slot that CheckIntString then
            // rejects is blanked to "" in the lines that follow.
            strStart = GetIntFromString(strStart);
            strFill = GetIntFromString(strFill);
            strCompany = GetIntFromString(strCompany);


            //check if numbers contain non int values
            if (!CheckIntString(strStart)) { strStart = ""; }
            if (!CheckIntString(strFill)) { strFill = ""; }
            if (!CheckIntString(strCompany)) { strCompany = ""; }

            // intCheck is the total digit count of the three slots. The prefix is added next to
            // give the OCR length before fill and control digits.
            int intCheck = strFill.Length + strCompany.Length + strStart.Length;
            short intOCRLength = (short)(startFill.Length + intCheck);

            // returnShort counts the characters reserved at the end: one for the length digit and
            // one for the check digit.
            returnShort = 0;
            if (boolCheckLength == boolReturn)
            {
                returnShort = 1;
            }
            if (boolCheckModulus == boolReturn)
            {
                returnShort++;
            }
            // This is how many fill digits are needed to reach the minimum. For example, with
            // LengthMin 10, an empty prefix, one 5-digit slot and both checks on, 10 - (2 + 5) = 3
            // fill digits.
            short intFillRedusable = (short)(intLengthMin - (returnShort + intOCRLength));


            // When the parts already reach the minimum (zero or negative), no fill is used at all.
            if (intFillRedusable > 0)
            {
                if (boolFillRandom == false)
                {
                    //Fill with the profile's fill string
                    if (intFillRedusable > fill.Length)
                    {
                        // A profile fill shorter than needed is extended with trailing zeros. With
                        // a fill of "12" and 4 digits needed, it becomes "1200".
                        short intFillCount = (short)(intFillRedusable - fill.Length);
                        for (short shortLoop1 = 0; shortLoop1 < intFillCount; shortLoop1++)
                        {
                            fill = fill + "0";
                        }
                    }
                    else
                    {
                        // A longer fill keeps its leftmost characters. The default
                        // "000000000000000" with 3 digits needed gives "000".
                        fill = fill.Substring(0, intFillRedusable);
                    }
                }
                else
                {
                    //Fill with random
                    fill = "";
                    // Random fill appends one randNum.Next(0, 9) value per needed digit; the upper
                    // bound is exclusive, so each digit is 0 to 8.
                    for (short shortLoop1 = 0; shortLoop1 < intFillRedusable; shortLoop1++)
                    {
                        fill = fill + randNum.Next(0, 9);
                    }
                }
            }
            else
            {
                fill = "";
            }

            // Builds the reference without its check digit, but reserves room for it when
            // CheckModulus is on.
            ocrString = GetOCRwoModCheck(startFill, strStart, strFill, strCompany, intLengthMax, fill, intFillPosition, boolCheckLength, boolCheckModulus);


            if (boolCheckModulus == boolReturn)
            {
                // Modulus 0 appends GetLuhn's digit and modulus 1 appends GetMod11's. Any other
                // value appends nothing.
                if (intModulus == 0)
                {
                    ocrString = ocrString + GetLuhn(ocrString);
                }
                else if (intModulus == 1)
                {
                    modNumber = GetMod11(ocrString);

                    // When Mod11 yields "X", one digit is bumped and the check is run again, so a
                    // numeric check digit can be found.
                    if (modNumber == "X")
                    {
                        if (fill.Length > 0)
                        {
                            // The last fill digit goes up by one and wraps 9 to 0. For example,
                            // fill "007" becomes "008" and "009" becomes "000".
                            intCheck = Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1;

                            if (intCheck > 9) { intCheck = 0; } else { intCheck = intCheck; }

                            returnString = intCheck.ToString();

                            fill = fill.Substring(0, fill.Length - 1) + returnString;


                            // The reference is rebuilt from the changed fill. boolReturn (true)
                            // matches boolCheckModulus in this branch, so the same space is
                            // reserved.
                            ocrString = GetOCRwoModCheck(startFill, strStart, strFill, strCompany, intLengthMax, fill, intFillPosition, boolCheckLength, boolReturn);
                        }
                        else
                        {
                            // Without fill, the third character from the end goes up by one and
                            // the last two characters are kept. For example, "1234567895" becomes
                            // "1234567995".
                            intCheck = Convert.ToInt16(ocrString.Substring(ocrString.Length - 3, 1)) + 1;

                            if (intCheck > 9) { intCheck = 0; } else { intCheck = intCheck; }

                            returnString = intCheck.ToString();

                            ocrString = ocrString.Substring(0, ocrString.Length - 3) + returnString + ocrString.Substring(ocrString.Length - 2, 2);
                        }
                        // The recomputed Mod11 value is appended whatever it is, even if it is "X"
                        // again.
                        modNumber = GetMod11(ocrString);
                    }
                    ocrString = ocrString + modNumber;
                }
            }

            return ocrString;
        }


        //============================
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            // Stays "" for a fill position other than 0 to 3, so only the length digit (if
            // enabled) would be produced.
            string ocr = "";

            // The fill position picks where the fill goes. 0 puts it at the end, 1 after the
            // prefix, 2 after slot 1 and 3 after slot 2; the prefix always comes first.
            if (intFillPosition == 0)
            {
                ocr = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                ocr = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                ocr = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                ocr = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // Each enabled control digit takes one place from the maximum. For example, 12 with
            // both on leaves 10 characters for the body.
            if (boolCheckLength == true)
            {
                intLengthMax--;
            }

            if (boolCheckModulus == true)
            {
                intLengthMax--;
            }

            // Truncation keeps the leftmost characters, so slot 3 or a trailing fill is cut first.
            if (ocr.Length > intLengthMax)
            {
                ocr = ocr.Substring(0, intLengthMax);
            }


            if (boolCheckLength == true)
            {
                // tempShort is the final length, counting this length digit and the check digit
                // the caller will add.
                short tempShort = (short)(ocr.Length + 1);

                if (boolCheckModulus == true)
                {
                    tempShort++;
                }

                // Each branch appends only the last decimal digit of the final length. For
                // example, a 10-character body with both checks gives a length of 12, so "2" is
                // appended, while a length of 7 appends "7".
                if (tempShort < 10)
                {
                    short tempShort2 = tempShort;
                    ocr = ocr + tempShort2.ToString();
                }
                else if (tempShort < 100)
                {
                    short tempShort2 = tempShort;
                    ocr = ocr + tempShort2.ToString().Substring(1, 1);
                }
                else if (tempShort < 1000)
                {
                    short tempShort2 = tempShort;
                    ocr = ocr + tempShort2.ToString().Substring(2, 1);
                }
                else if (tempShort < 10000)
                {
                    short tempShort2 = tempShort;
                    ocr = ocr + tempShort2.ToString().Substring(3, 1);
                }
                else if (tempShort < 100000)
                {
                    short tempShort2 = tempShort;
                    ocr = ocr + tempShort2.ToString().Substring(4, 1);
                }
            }


            return ocr;
        }


        //============================
        private string LogSaveNew(string title, string text)
        {
            // Writes one row to the Log table and returns its identity as text. It returns "" when
            // no identity row comes back or on a SqlException.
            SqlConnection tempSqlConnection = ConnectToDatabase(databaseConnection2);

            string returnValue = "";

            try
            {
                SqlCommand tempSqlCommand = new SqlCommand();
                tempSqlCommand.Connection = tempSqlConnection;
                tempSqlCommand.CommandType = CommandType.Text;

                DateTime now;
                now = DateTime.Now;

                string strText;

                strText = "";
                string[] tempStringArray = new string[9];
                tempStringArray[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('";
                // Title and text are inserted through ProperSqlString with limits of 50 and 99999,
                // inside quotes in the SQL text. Only the user name is a bound parameter.
                tempStringArray[1] = ProperSqlString(title, 50);
                tempStringArray[2] = "', '";
                tempStringArray[3] = ProperSqlString(text, 99999);
                tempStringArray[4] = "', '";
                // The timestamp is local DateTime.Now, formatted by ConvertToSqlDateTime and
                // quoted into the SQL text.
                tempStringArray[5] = ConvertToSqlDateTime(now);
                tempStringArray[6] = "', ";
                tempStringArray[7] = "@userName";
                // The trailing SELECT of @@identity returns the new row's key in the column
                // IdentityNo5, read back below.
                tempStringArray[8] = "); select @@identity as IdentityNo5";
                strText = string.Concat(tempStringArray);
                // A null UserName is sent as "".
                tempSqlCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                tempSqlCommand.CommandText = String.Format(strText, this.Name);
                tempSqlConnection.Open();

                SqlDataReader tempSqlDataReader = tempSqlCommand.ExecuteReader();

                if (tempSqlDataReader.HasRows)
                {
                    tempSqlDataReader.Read();

                    returnValue = tempSqlDataReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException tempSqlException)
            {
                SqlExceptionError(tempSqlException);
                return "";
            }
            finally
            {
                tempSqlConnection.Close();
            }
            return returnValue;
        }


        //============================
        private string[] GetCustomerGroup(string sqlString)
        {
            // Returns the IDs of active customer groups matching the caller's extra condition.
            // Unused slots hold "", so readers stop at the first "".
            SqlConnection tempSqlConnection = ConnectToDatabase(databaseConnection2);

            // Starts with 10 slots, all set to "", so the result is never null and ends where the
            // first "" appears.
            string[] returnString = new string[10];
            for (short loop1 = 0; loop1 < returnString.Length; loop1++)
            {
                returnString[loop1] = "";
            }


            try
            {
                SqlCommand tempSqlCommand = new SqlCommand();
                tempSqlCommand.Connection = tempSqlConnection;
                tempSqlCommand.CommandType = CommandType.Text;

                string query = "";
                // sqlString is appended as raw SQL after the Active filter, so it must start with
                // a connector such as AND or ORDER BY. It also passes through String.Format, so
                // braces in it are read as format items.
                query = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                tempSqlCommand.CommandText = String.Format(query, this.Name);
                tempSqlConnection.Open();

                SqlDataReader sqlDataReader = tempSqlCommand.ExecuteReader();

                int intCount = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // When the next index reaches the current length, the array is replaced by
                        // IncreaseStringArray(returnString, 10) before writing.
                        if (intCount >= returnString.Length)
                        {
                            returnString = IncreaseStringArray(returnString, 10);
                        }

                        returnString[intCount] = sqlDataReader["CustomerGroupID"].ToString();
                        intCount = intCount + 1;
                    }
                }
            }
            catch (SqlException tempSqlException)
            {
                SqlExceptionError(tempSqlException);
                // On a database error, the IDs read so far are returned, still padded with "".
                return returnString;
            }
            finally
            {
                tempSqlConnection.Close();
            }

            return returnString;
        }


        //============================
        private string GetCustomerGroupID(string name)
        {
            // Looks up a group ID by exact name. It returns the ID from the first row read, "-1"
            // when no group has that name, and "" on a SqlException.
            SqlConnection tempSqlConnection = ConnectToDatabase(databaseConnection2);

            string returnValue = "";

            try
            {
                SqlCommand tempSqlCommand = new SqlCommand();
                tempSqlCommand.Connection = tempSqlConnection;
                tempSqlCommand.CommandType = CommandType.Text;

                string query = "";

                query = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                // A null name is sent as "", which then only matches a group with an empty name.
                tempSqlCommand.Parameters.AddWithValue("@name", name ?? "");

                tempSqlCommand.CommandText = String.Format(query, this.Name);
                tempSqlConnection.Open();

                SqlDataReader sqlDataReader = tempSqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();

                    returnValue = sqlDataReader["CustomerGroupID"].ToString();
                }
                else { returnValue = "-1"; }
            }
            catch (SqlException tempSqlException)
            {
                SqlExceptionError(tempSqlException);
                return "";
            }
            finally
            {
                tempSqlConnection.Close();
            }
            return returnValue;
        }


        //============================
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            // A null array does nothing, and no connection is made.
            if (customerGroupID != null)
            {
                // One connection object is reused for every command in the loop, each opened and
                // closed by its own try/finally.
                SqlConnection tempSqlConnection = ConnectToDatabase(databaseConnection2);


                int intLoop1 = 0;
                // The loop stops at the end of the array, at the first "" entry (matching
                // GetCustomerGroup's padding) or at once if customerID is "". A null entry would
                // pass the "" test and be sent as "".
                while (customerGroupID.Length != 0 && intLoop1 < customerGroupID.Length && customerID != "" && customerGroupID[intLoop1] != "")
                {
                    string returnValue = "";

                    /*
                     * Check if CustomerGroupID is connected to CustomerID
                     */
                    try
                    {
                        // First looks for an existing CustomerGroupPost row linking this group to
                        // this customer, whether active or not.
                        SqlCommand tempSqlCommand = new SqlCommand();
                        tempSqlCommand.Connection = tempSqlConnection;
                        tempSqlCommand.CommandType = CommandType.Text;

                        string strText = "";
                        string[] tempStringArray3 = new string[5];
                        tempStringArray3[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = ";
                        tempStringArray3[1] = "@customerGroupID";
                        tempStringArray3[2] = " AND CustomerID = ";
                        tempStringArray3[3] = "@customerID";
                        tempStringArray3[4] = "";
                        strText = string.Concat(tempStringArray3);
                        tempSqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[intLoop1] ?? "");
                        tempSqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                        tempSqlCommand.CommandText = String.Format(strText, this.Name);
                        tempSqlConnection.Open();

                        SqlDataReader tempSqlDataReader = tempSqlCommand.ExecuteReader();

                        // Only the first matching row's ID is used; returnValue stays "" when no
                        // link exists, which selects the insert branch.
                        if (tempSqlDataReader.HasRows)
                        {
                            tempSqlDataReader.Read();

                            returnValue = tempSqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException tempSqlException)
                    {
                        SqlExceptionError(tempSqlException);
                        // Any SQL error leaves the whole loop, so later groups are not processed
                        // and no log entry is written for this one.
                        break;
                    }
                    finally
                    {
                        tempSqlConnection.Close();
                    }


                    /*
                     * Adding
                     */
                    if (returnValue == "")
                    {
                        try
                        {
                            // No link exists, so a new active link row is inserted and its
                            // identity is read back as IdentityNo6 into identityValue.
                            SqlCommand tempSqlCommand = new SqlCommand();
                            tempSqlCommand.Connection = tempSqlConnection;
                            tempSqlCommand.CommandType = CommandType.Text;

                            string identityValue = "";

                            string strText = "";
                            string[] tempStringArray2 = new string[6];
                            tempStringArray2[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                            tempStringArray2[1] = "True', ";
                            tempStringArray2[2] = "@customerGroupID";
                            tempStringArray2[3] = ", ";
                            tempStringArray2[4] = "@customerID";
                            tempStringArray2[5] = "); select @@identity as IdentityNo6";
                            strText = string.Concat(tempStringArray2);
                            tempSqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[intLoop1] ?? "");
                            tempSqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                            tempSqlCommand.CommandText = String.Format(strText, this.Name);
                            tempSqlConnection.Open();

                            SqlDataReader tempSqlDataReader = tempSqlCommand.ExecuteReader();

                            if (tempSqlDataReader.HasRows)
                            {
                                tempSqlDataReader.Read();

                                identityValue = tempSqlDataReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException tempSqlException)
                        {
                            SqlExceptionError(tempSqlException);
                            break;
                        }
                        finally
                        {
                            tempSqlConnection.Close();
                        }
                    }
                    /*
                     * Updating
                     */
                    else
                    {
                        try
                        {
                            SqlCommand tempSqlCommand = new SqlCommand();
                            tempSqlCommand.Connection = tempSqlConnection;
                            tempSqlCommand.CommandType = CommandType.Text;

                            string strText = "";
                            // An existing link, active or not, is set active again by its
                            // CustomerGroupPostID, so repeating a group never creates a duplicate
                            // row.
                            strText = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
                            tempSqlCommand.Parameters.AddWithValue("@customerGroupPostID", returnValue);

                            tempSqlCommand.CommandText = String.Format(strText, this.Name);
                            tempSqlConnection.Open();

                            int intRows = tempSqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException tempSqlException)
                        {
                            SqlExceptionError(tempSqlException);
                            break;
                        }
                        finally
                        {
                            tempSqlConnection.Close();
                        }
                    }


                    // After each linked or reactivated group, an Update entry is logged against
                    // the Customer table with the customer's ID; InsertLogEntry may skip it if the
                    // user's LogUpdate flag is off.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    intLoop1++;
                }
            }
        }


        //============================
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is logged as "-1"; a null ID is not changed here and is sent as "" by
            // the parameter below.
            if (id == "") { id = "-1"; }

            string strText;

            // Convert.ToInt16 turns the enum value into its underlying number. That number is
            // compared with each SqlTransactionType member and later stored in the log row.
            short tempShort = Convert.ToInt16(sqlTransactionType);
            // Each known transaction type is logged only if the user's matching Log flag is true.
            // A type not listed here is always logged.
            if (tempShort == (short)SqlTransactionType.Select)
            {
                if (loggedInUser.LogSelect == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.MultiSelect)
            {
                if (loggedInUser.LogMultiSelect == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.Update)
            {
                if (loggedInUser.LogUpdate == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.MultiUpdate)
            {
                if (loggedInUser.LogMultiUpdate == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.Insert)
            {
                if (loggedInUser.LogInsert == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.MultiInsert)
            {
                if (loggedInUser.LogMultiInsert == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.Delete)
            {
                if (loggedInUser.LogDelete == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.MultiDelete)
            {
                if (loggedInUser.LogMultiDelete == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.SelectAndExport)
            {
                if (loggedInUser.LogExport == false)
                {
                    return "";
                }
            }
            else if (tempShort == (short)SqlTransactionType.SelectAndPrint)
            {
                if (loggedInUser.LogPrint == false)
                {
                    return "";
                }
            }


            // Reached only when the type passed the user's log-flag check.
            SqlConnection tempSqlConnection = ConnectToDatabase(databaseConnection2);

            string returnValue = "";

            try
            {
                SqlCommand tempSqlCommand = new SqlCommand();
                tempSqlCommand.Connection = tempSqlConnection;
                tempSqlCommand.CommandType = CommandType.Text;

                strText = "";
                string[] tempStringArray = new string[12];
                // Table name, table ID and user name are bound parameters. The type number and the
                // timestamp are written as quoted text in the SQL.
                tempStringArray[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                tempStringArray[1] = "@tableName";
                tempStringArray[2] = ", ";
                tempStringArray[3] = "@tableID";
                tempStringArray[4] = ", '";
                short tempShort2 = tempShort;
                // The type is stored as its numeric value, for example whatever short
                // SqlTransactionType.Update converts to, not as its name.
                tempStringArray[5] = tempShort2.ToString();
                tempStringArray[6] = "', '";
                DateTime now; now = DateTime.Now;
                tempStringArray[7] = ConvertToSqlDateTime(now);
                tempStringArray[8] = "', ";
                tempStringArray[9] = "@userName";
                tempStringArray[10] = "";
                // The appended SELECT returns the new SqlTransactionLog row's key as IdentityNo7,
                // read back below.
                tempStringArray[11] = "); select @@identity as IdentityNo7";
                strText = string.Concat(tempStringArray);
                tempSqlCommand.Parameters.AddWithValue("@tableName", table ?? "");
                tempSqlCommand.Parameters.AddWithValue("@tableID", id ?? "");
                tempSqlCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                tempSqlCommand.CommandText = String.Format(strText, this.Name);
                tempSqlConnection.Open();

                SqlDataReader sqlDataReader = tempSqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();

                    // Returns the new log row's ID as text. It returns "" when logging was skipped
                    // by a flag or when no row came back.
                    returnValue = sqlDataReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException tempSqlException)
            {
                SqlExceptionError(tempSqlException);
                // A database error is reported through SqlExceptionError, and "" is returned as if
                // nothing had been logged.
                return "";
            }
            finally
            {
                tempSqlConnection.Close();
            }
            return returnValue;
        }

    }
}
