/*
 * Builds payment reference numbers, writes rows to the Log and SqlTransactionLog tables, and reads
 * and attaches customer groups. XCreateOCR reads the customer's numbers and the active profile for
 * the customer's company and currency. It then pads, orders and fills those parts, calls
 * GetOCRwoModCheck to join them with an optional length digit, and may append a check digit.
 * GetCustomerGroup returns an array padded with empty strings, and AddCustomerGroup stops at the
 * first empty entry; AddCustomerGroup calls InsertLogEntry once per group it handles. Every method
 * makes its own connection from ConnectToDatabase(databaseConnection2), closes it in a finally
 * block, and passes any SqlException to SqlExceptionError before returning an empty or partial
 * result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AccountsImport : Form
    {
        //=== Globala funktioner ===//
        //-------------------------------------------------------------------------------------------------
        //= Skapa OCR-referens =======================================================
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returnerar OCR-referens med eventuell längd- och kontrollsiffra
        /// </summary>
        /// <param name="billNumber"></param>
        /// <param name="currency"></param>
        /// <param name="customerID"></param>
        /// <returns>String</returns>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // Holds true and is only used as the value every profile flag below is compared
            // against.
            bool boolTrue = true;
            // Both queries below share this one connection, so each try opens it and each finally
            // closes it; a second Open on a connection left open would throw, so the two steps
            // must stay in sequence.
            SqlConnection cnAccSys = ConnectToDatabase(databaseConnection2);

            string ocr = "";
            string customerNumber = "";
            string organisationNumber = "";

            try
            {
                SqlCommand customerCmd = new SqlCommand();
                customerCmd.Connection = cnAccSys;
                customerCmd.CommandType = CommandType.Text;

                string insertCmd = "";
                insertCmd = ("SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID");
                // The command text has no format placeholders, so string.Format with this.Name
                // returns it unchanged; the same pattern recurs in every query below.
                customerCmd.CommandText = string.Format(insertCmd, this.Name);
                customerCmd.Parameters.AddWithValue("@customerID", customerID ?? "");

                cnAccSys.Open();
                SqlDataReader dtrCustomer = customerCmd.ExecuteReader();

                // When no customer row matches, customerNumber and organisationNumber stay empty,
                // and a profile that uses them contributes only padding zeros or nothing for those
                // parts.
                if (dtrCustomer.HasRows)
                {
                    dtrCustomer.Read();

                    customerNumber = dtrCustomer["CustomerNumber"].ToString();
                    organisationNumber = dtrCustomer["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                // A failed customer lookup returns an empty reference, not a partial one, after
                // SqlExceptionError has reported the error.
                return "";
            }
            finally
            {
                cnAccSys.Close();
            }

            // Defaults used when no active profile matches: bill number only, in first place, no
            // width rule, minimum 5, maximum 12, zero fill at the end, no check digits. Example:
            // bill "42" gives 2 digits, 5 - 2 = 3 fill characters, so "42000".
            bool boolCustomerNumber = false;
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short shtCustomerNumberSort = 0;
            short shtBillNumberSort = 1;
            short shtOrganisationNumberSort = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;

            short shtCustomerNumberLength = 5;
            short shtBillNumberLength = 5;
            short shtOrganisationNumberLength = 5;
            short shtMinLength = 5;
            short shtMaxLength = 12;
            string strStartFill = "";
            string strFill = "000000000000000";
            short shtFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short shtModulus = 0;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnAccSys;
                command.CommandType = CommandType.Text;

                string insertCmd = "";

                // Profile, company link and currency link must all be active, and the customer is
                // joined through CompanyID, so the chosen profile depends on both the currency and
                // the customer's company. With several matches, only the first row read is used,
                // and there is no ORDER BY to decide which.
                insertCmd += "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus ";
                insertCmd += "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer ";
                insertCmd += "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' ";
                insertCmd += "AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency";
                insertCmd += " AND Customer.CustomerID = @customerID";
                insertCmd += " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                command.CommandText = string.Format(insertCmd, this.Name);
                command.Parameters.AddWithValue("@currency", currency ?? "");
                command.Parameters.AddWithValue("@customerID", customerID ?? "");

                cnAccSys.Open();
                SqlDataReader dtr = command.ExecuteReader();

                if (dtr.HasRows)
                {
                    dtr.Read();
                    // Convert.ToBoolean needs the text "True" or "False", which is how bit columns
                    // render, and Convert.ToInt16 needs digits. A NULL column renders as "" and
                    // raises FormatException, which the SqlException handler does not catch.
                    boolCustomerNumber = Convert.ToBoolean(dtr["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(dtr["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(dtr["OrganisationNumber"].ToString());
                    shtCustomerNumberSort = Convert.ToInt16(dtr["CustomerNumberOrder"].ToString());
                    shtBillNumberSort = Convert.ToInt16(dtr["BillNumberOrder"].ToString());
                    shtOrganisationNumberSort = Convert.ToInt16(dtr["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(dtr["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(dtr["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(dtr["OrganisationNumberLength"].ToString());
                    shtCustomerNumberLength = Convert.ToInt16(dtr["CustomerNumberLengthInt"].ToString());
                    shtBillNumberLength = Convert.ToInt16(dtr["BillNumberLengthInt"].ToString());
                    shtOrganisationNumberLength = Convert.ToInt16(dtr["OrganisationNumberLengthInt"].ToString());
                    shtMinLength = Convert.ToInt16(dtr["LengthMin"].ToString());
                    shtMaxLength = Convert.ToInt16(dtr["LengthMax"].ToString());
                    strStartFill = dtr["StartFill"].ToString();
                    strFill = dtr["Fill"].ToString();
                    shtFillPosition = Convert.ToInt16(dtr["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(dtr["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(dtr["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(dtr["CheckModulus"].ToString());
                    shtModulus = Convert.ToInt16(dtr["Modulus"].ToString());
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                cnAccSys.Close();
            }

            string strOne = "";
            string strTwo = "";
            string strThree = "";

            // With the width rule on, the customer number is forced to exactly the configured
            // width: a longer value keeps its rightmost digits and a shorter one gets leading
            // zeros. Example with width 5: "1234567" becomes "34567" and "123" becomes "00123".
            if (boolCustomerNumberLength == boolTrue)
            {
                if (customerNumber.Length > shtCustomerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - shtCustomerNumberLength, shtCustomerNumberLength);
                }
                else if (customerNumber.Length < shtCustomerNumberLength)
                {
                    string zero = "";

                    // Runs width minus current length times, e.g. 5 - 3 = 2 iterations, so two
                    // zeros are prepended.
                    for (short i = 0; (i <= (shtCustomerNumberLength - customerNumber.Length) - 1); i++)
                    {
                        zero += "0";
                    }

                    customerNumber = zero + customerNumber;
                }
            }

            // Same keep-rightmost or zero-pad rule, applied to the bill number passed in by the
            // caller.
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > shtBillNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - shtBillNumberLength, shtBillNumberLength);
                }
                else if (billNumber.Length < shtBillNumberLength)
                {
                    string zero = "";

                    for (short i = 0; (i <= (shtBillNumberLength - billNumber.Length) - 1); i++)
                    {
                        zero += "0";
                    }

                    billNumber = zero + billNumber;
                }
            }


            // Same width rule for the organisation number read from the Customer row.
            if (boolOrganisationNumberLength == boolTrue)
            {
                if (organisationNumber.Length > shtOrganisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - shtOrganisationNumberLength, shtOrganisationNumberLength);
                }
                else if (organisationNumber.Length < shtOrganisationNumberLength)
                {
                    string zero = "";

                    for (short i = 0; (i <= (shtOrganisationNumberLength - organisationNumber.Length) - 1); i++)
                    {
                        zero += "0";
                    }

                    organisationNumber = zero + organisationNumber;
                }
            }

            // Each of the three slots takes the first enabled field whose order equals the slot
            // number, checked in the sequence customer, bill, organisation. If two fields share a
            // number, only the earlier one is used; a field with an order outside 1–3 never
            // appears.
            if (boolCustomerNumber == boolTrue && shtCustomerNumberSort == 1)
            {
                strOne = customerNumber;
            }
            else
            {
                if (boolBillNumber == boolTrue && shtBillNumberSort == 1)
                {
                    strOne = billNumber;
                }
                else
                {
                    if (boolOrganisationNumber == boolTrue && shtOrganisationNumberSort == 1)
                    {
                        strOne = organisationNumber;
                    }
                }
            }

            // Slot two follows the same priority as slot one, written as an else-if chain.
            if (boolCustomerNumber == boolTrue && shtCustomerNumberSort == 2)
            {
                strTwo = customerNumber;
            }
            else if (boolBillNumber == boolTrue && shtBillNumberSort == 2)
            {
                strTwo = billNumber;
            }
            else
                if (boolOrganisationNumber == boolTrue && shtOrganisationNumberSort == 2)
            {
                strTwo = organisationNumber;
            }

            // Slot three follows the same priority; a slot that no field claims stays empty.
            if (boolCustomerNumber == boolTrue && shtCustomerNumberSort == 3)
            {
                strThree = customerNumber;
            }
            else
            {
                if (boolBillNumber == boolTrue && shtBillNumberSort == 3)
                {
                    strThree = billNumber;
                }
                else
                {
                    if (boolOrganisationNumber == boolTrue && shtOrganisationNumberSort == 3) { strThree = organisationNumber; }
                }
            }

            // Each part passes through GetIntFromString, and any part that CheckIntString rejects
            // becomes empty, so it adds nothing to the length count or to the reference body.
            strOne = GetIntFromString(strOne);
            strTwo = GetIntFromString(strTwo);
            strThree = GetIntFromString(strThree);

            if (!CheckIntString(strOne)) { strOne = ""; }
            if (!CheckIntString(strTwo)) { strTwo = ""; }
            if (!CheckIntString(strThree)) { strThree = ""; }

            // Example: start fill "9" with parts "00123", "4567" and "" gives strLength 9 and
            // shtLength 10.
            int strLength = strTwo.Length + strThree.Length + strOne.Length;

            short shtLength = Convert.ToInt16(strStartFill.Length + strLength);

            short shtChkLength = 0;

            // One position is counted for each check digit appended later, so the fill brings the
            // final reference, not only the body, up to the minimum length.
            if (boolCheckLength == boolTrue) { shtChkLength = 1; }

            if (boolCheckModulus == boolTrue) { shtChkLength += 1; }

            // Continuing the example: minimum 15 with both checks on gives 15 - (2 + 10) = 3 fill
            // characters; zero or a negative value means no fill.
            short shtDifference = Convert.ToInt16(shtMinLength - (shtChkLength + shtLength));

            if (shtDifference > 0)
            {
                if (boolFillRandom == false)
                {
                    // Fixed fill uses the profile's fill text: it is cut to its first
                    // shtDifference characters, or extended with zeros when too short. For
                    // example, fill "00" with a difference of 5 becomes "00000".
                    if (shtDifference > strFill.Length)
                    {
                        int fillCount = shtDifference - strFill.Length;

                        for (short i = 0; (i <= fillCount - 1); i++) { strFill = strFill + "0"; }
                    }
                    else
                    {
                        strFill = strFill.Substring(0, shtDifference);
                    }
                }
                else
                {
                    // Random fill discards the profile fill and builds shtDifference digits, one
                    // randNum.Next(0, 9) value at a time.
                    strFill = "";

                    for (short i = 0; (i <= (shtDifference) - 1); i++)
                    {
                        int rInt = randNum.Next(0, 9);

                        strFill += rInt.ToString();
                    }
                }
            }
            else
            {
                // The parts already reach the minimum, so no fill is inserted at any position.
                strFill = "";
            }

            // Joins start fill, parts and fill, trims to the maximum less the check positions, and
            // adds the length digit when enabled; the check digit, if any, is appended below.
            ocr = GetOCRwoModCheck(strStartFill, strOne, strTwo, strThree, shtMaxLength, strFill, shtFillPosition, boolCheckLength, boolCheckModulus);

            //= Om Modulus ska beräknas =============================
            if (boolCheckModulus == boolTrue)
            {
                // Modulus 0 appends GetLuhn's result and 1 uses GetMod11; any other value appends
                // nothing, even though GetOCRwoModCheck already left room for a check digit.
                if (shtModulus == 0)
                {
                    ocr = ocr + GetLuhn(ocr);
                }
                else if (shtModulus == 1)
                {
                    string tempModCheck = GetMod11(ocr);

                    // GetMod11 can return "X". In that case one digit of the reference is raised
                    // by one, with 9 wrapping to 0, and the check is computed again on the changed
                    // reference.
                    if (tempModCheck == "X")
                    {
                        // When there is fill, its last digit is changed and the whole reference is
                        // rebuilt, which keeps truncation and the length digit consistent.
                        // Example: fill "009" becomes "000".
                        if (strFill.Length > 0)
                        {
                            short nilChecker = Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1));
                            nilChecker = Convert.ToInt16(nilChecker + 1);
                            if (nilChecker > 9) { nilChecker = 0; }

                            strFill = strFill.Substring(0, strFill.Length - 1) + nilChecker.ToString();

                            ocr = GetOCRwoModCheck(strStartFill, strOne, strTwo, strThree, shtMaxLength, strFill, shtFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the third character from the end is raised in place
                            // and the last two are kept. The reference must be at least three
                            // characters long with a digit in that position, or Substring or
                            // Convert.ToInt16 throws.
                            short nilChecker = Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1));
                            nilChecker = Convert.ToInt16(nilChecker + 1);
                            if (nilChecker > 9) { nilChecker = 0; }

                            ocr = ocr.Substring(0, ocr.Length - 3) + nilChecker.ToString() + ocr.Substring(ocr.Length - 2, 2);
                        }

                        tempModCheck = GetMod11(ocr);
                    }

                    // The recomputed GetMod11 result is appended as it comes back, without being
                    // checked for "X" again.
                    ocr = ocr + tempModCheck;
                }
            }

            return ocr;
        }
        //-------------------------------------------------------------------------------------------------
        //= Sätt samman OCR-referens =======================================================
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returnerar sammansatt OCR-referens utan modulus
        /// </summary>
        /// <param name="strStart"></param>
        /// <param name="ocrString1"></param>
        /// <param name="ocrString2"></param>
        /// <param name="ocrString3"></param>
        /// <param name="intLengthMax"></param>
        /// <param name="strFill"></param>
        /// <param name="intFillPosition"></param>
        /// <param name="boolCheckLength"></param>
        /// <param name="boolCheckModulus"></param>
        /// <returns>String</returns>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            // Only serves as the value the two flags are compared against.
            bool boolTrue = true;
            string ocr1 = "";

            // intFillPosition sets where the fill goes: 0 after all parts, 1 before them, 2 after
            // the first part, 3 after the second; the start fill always leads. Any other value
            // leaves the body empty.
            if (intFillPosition == 0) { ocr1 = strStart + ocrString1 + ocrString2 + ocrString3 + strFill; }
            else if (intFillPosition == 1) { ocr1 = strStart + strFill + ocrString1 + ocrString2 + ocrString3; }
            else if (intFillPosition == 2) { ocr1 = strStart + ocrString1 + strFill + ocrString2 + ocrString3; }
            else if (intFillPosition == 3) { ocr1 = strStart + ocrString1 + ocrString2 + strFill + ocrString3; }

            // Reserves room for each appended digit within the maximum: 12 with both checks on
            // leaves 10 for the body.
            if (boolCheckLength == boolTrue) { intLengthMax -= 1; }

            if (boolCheckModulus == boolTrue) { intLengthMax -= 1; }

            // Truncation keeps the leftmost characters, so the cut falls on the trailing part or
            // on end-positioned fill, never on the start fill.
            if (ocr1.Length > intLengthMax) { ocr1 = ocr1.Substring(0, intLengthMax); }

            if (boolCheckLength == boolTrue)
            {
                // The length digit counts the finished reference: body, itself, and the check
                // digit if one follows. Example: a body of 10 with modulus on gives 12.
                short tempLength = Convert.ToInt16(ocr1.Length + 1);

                if (boolCheckModulus == boolTrue) { tempLength += 1; }

                // Every branch appends only the last decimal digit of the length, so 12 appends
                // "2"; a short never reaches 100000, so every positive length is covered.
                if (tempLength < 10) { short chker = tempLength; ocr1 += chker.ToString(); }
                else if (tempLength < 100) { short chker = tempLength; ocr1 += chker.ToString().Substring(1, 1); }
                else if (tempLength < 1000) { short chker = tempLength; ocr1 += chker.ToString().Substring(2, 1); }
                else if (tempLength < 10000) { short chker = tempLength; ocr1 += chker.ToString().Substring(3, 1); }
                else if (tempLength < 100000) { short chker = tempLength; ocr1 += chker.ToString().Substring(4, 1); }
            }

            return ocr1;
        }
        //-------------------------------------------------------------------------------------------------
        //= Spara till Logg =============================================================
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returnerar ID för post som lagts till
        /// </summary>
        /// <param name="title"></param>
        /// <param name="text"></param>
        /// <returns>String</returns>
        private string LogSaveNew(string title, string text)
        {
            // Opens its own connection, closed in finally whatever the outcome.
            SqlConnection cnAccSys = ConnectToDatabase(databaseConnection2);

            string insertID = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnAccSys;
                cmd.CommandType = CommandType.Text;

                DateTime thisTime = System.DateTime.Now;
                
                string insertCmd = "";

                // Title and text go through ProperSqlString with limits 50 and 99999, and the time
                // through ConvertToSqlDateTime, all spliced into the text; only the user name is a
                // parameter. The trailing select @@identity returns the new row's id in the same
                // batch as IdentityNo5.
                insertCmd = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('" + ProperSqlString(title, 50) + "', '" + ProperSqlString(text, 99999) + "', '" + ConvertToSqlDateTime(thisTime) + "', @userName); select @@identity as IdentityNo5";

                cmd.CommandText = string.Format(insertCmd, this.Name);
                cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                cnAccSys.Open();
                SqlDataReader dtr = cmd.ExecuteReader();

                // Returns the new Log id as text; "" means either no id came back or the insert
                // failed.
                if (dtr.HasRows)
                {
                    dtr.Read();

                    insertID = dtr["IdentityNo5"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                cnAccSys.Close();
            }

            return insertID;
        }
        //-------------------------------------------------------------------------------------------------
        //= Hämta kund grupper ============================================================
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returnerar ID för aktiva kundgrupper
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns>String array</returns>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection cnAccSys = ConnectToDatabase(databaseConnection2);

            // Starts with ten slots, all set to "". Unused slots stay empty, which
            // AddCustomerGroup treats as the end of the list.
            string[] customerGroupID = new string[10];

            for (short i = 0; (i <= customerGroupID.Length - 1); i++) { customerGroupID[i] = ""; }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnAccSys;
                cmd.CommandType = CommandType.Text;

                string insertCmd = "";

                // sqlString is appended unchanged after the Active condition, with no parameters,
                // so it must be empty or begin with a connector such as " AND ..." to form valid
                // SQL.
                insertCmd = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                cmd.CommandText = string.Format(insertCmd, this.Name);
                cnAccSys.Open();
                SqlDataReader dtr = cmd.ExecuteReader();

                int intCount = 0;

                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        // When every slot is filled, the array is replaced by the result of
                        // IncreaseStringArray(customerGroupID, 10) before writing, which must
                        // leave room at index intCount.
                        if (intCount >= customerGroupID.Length)
                        {
                            customerGroupID = IncreaseStringArray(customerGroupID, 10);
                        }

                        customerGroupID[intCount] = dtr["CustomerGroupID"].ToString();

                        intCount++;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                // On a database error, the groups already read are still returned, with the
                // remaining slots empty.
                return customerGroupID;
            }
            finally
            {
                cnAccSys.Close();
            }

            return customerGroupID;
        }
        //-------------------------------------------------------------------------------------------------
        //= Sök efter företag =========================================================
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returnerar ID för företaget som hittas, annars -1
        /// </summary>
        /// <param name="name"></param>
        /// <returns>String</returns>
        private string GetCustomerGroupID(string name)
        {
            // Opens its own connection, closed in finally.
            SqlConnection cnAccSys = ConnectToDatabase(databaseConnection2);

            string value = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnAccSys;
                cmd.CommandType = CommandType.Text;

                string insertCmd = "";

                insertCmd = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";

                cmd.CommandText = string.Format(insertCmd, this.Name);
                cmd.Parameters.AddWithValue("@name", name ?? "");
                cnAccSys.Open();
                SqlDataReader dtr = cmd.ExecuteReader();

                // Reads only the first matching row. "-1" means no group has that name and ""
                // means the query failed, so callers can tell the two cases apart.
                if (dtr.HasRows)
                {
                    dtr.Read();

                    value = dtr["CustomerGroupID"].ToString();
                }
                else
                {
                    value = "-1";
                }

            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                cnAccSys.Close();
            }

            return value;
        }
        //-------------------------------------------------------------------------------------------------
        //= Lägga till Kundgrupp ===========================================================
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Lägger till en kundgrupp på en kund
        /// </summary>
        /// <param name="customerGroupID"></param>
        /// <param name="customerID"></param>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            // A null array does nothing and opens no connection.
            if (customerGroupID != null)
            {
                SqlConnection cnAccSys = ConnectToDatabase(databaseConnection2);

                int i = 0;

                // Stops at the end of the array, at the first empty ID, or at once if customerID
                // is empty; IDs after an empty slot are never reached.
                while (customerGroupID.Length != 0 && customerID != "" && i < customerGroupID.Length && customerGroupID[i] != "")
                {
                    string selectID = "";
            
                    try
                    {
                        SqlCommand cmdSelect = new SqlCommand();
                        cmdSelect.Connection = cnAccSys;
                        cmdSelect.CommandType = CommandType.Text;

                        string insertCmdSelect = "";

                        // Looks up an existing link first, so this method never adds a second row
                        // for the same group and customer.
                        insertCmdSelect = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID AND CustomerID = @customerID";

                        cmdSelect.CommandText = string.Format(insertCmdSelect, this.Name);
                        cmdSelect.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                        cmdSelect.Parameters.AddWithValue("@customerID", customerID ?? "");
                        cnAccSys.Open();

                        SqlDataReader dtrSelect = cmdSelect.ExecuteReader();

                        if (dtrSelect.HasRows)
                        {
                            dtrSelect.Read();

                            selectID = dtrSelect["CustomerGroupPostID"].ToString();
                        }
                        else
                        {
                            selectID = "";
                        }

                    }
                    catch (SqlException SqlEx)
                    {
                        SqlExceptionError(SqlEx);
                        // break leaves the whole loop: the remaining groups are skipped, and no
                        // log entry is written for the current one.
                        break;
                    }
                    finally
                    {
                        cnAccSys.Close();
                    }

                    // With no existing link, a new active row is inserted and its identity is read
                    // back as IdentityNo6.
                    if (selectID == "")
                    {
                        try
                        {
                            SqlCommand cmdInsert = new SqlCommand();
                            cmdInsert.Connection = cnAccSys;
                            cmdInsert.CommandType = CommandType.Text;

                            string insertCmdInsert = "";

                            insertCmdInsert = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True', @customerGroupID, @customerID); select @@identity as IdentityNo6";

                            cmdInsert.CommandText = string.Format(insertCmdInsert, this.Name);
                            cmdInsert.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                            cmdInsert.Parameters.AddWithValue("@customerID", customerID ?? "");
                            cnAccSys.Open();

                            SqlDataReader dtrInsert = cmdInsert.ExecuteReader();

                            string insertIDIns = "";

                            if (dtrInsert.HasRows)
                            {
                                dtrInsert.Read();

                                insertIDIns = dtrInsert["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException sqlExIns)
                        {
                            SqlExceptionError(sqlExIns);
                            break;
                        }
                        finally
                        {
                            cnAccSys.Close();
                        }

                        
                    }
                    else
                    {
                        // An existing link, which may be inactive, is set active again rather than
                        // duplicated.
                        try
                        {
                            SqlCommand cmdCustomer = new SqlCommand();
                            cmdCustomer.Connection = cnAccSys;
                            cmdCustomer.CommandType = CommandType.Text;

                            string insertCmdCustomer = "";

                            insertCmdCustomer = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";

                            cmdCustomer.CommandText = string.Format(insertCmdCustomer, this.Name);
                            cmdCustomer.Parameters.AddWithValue("@customerGroupPostID", selectID);
                            cnAccSys.Open();

                            int intInvCustomer = cmdCustomer.ExecuteNonQuery();
                        }
                        catch (SqlException sqlExCustomer)
                        {
                            SqlExceptionError(sqlExCustomer);
                            break;
                        }
                        finally
                        {
                            cnAccSys.Close();

                        }

                    }

                    // Writes one Update entry against the Customer table for each group handled;
                    // InsertLogEntry may skip it depending on the user's log settings.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                    i++;
                }
            }
        }
        //-------------------------------------------------------------------------------------------------
        //= SQL postlogg ==================================================================
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Lägg till en post i SqlTransactionLog
        /// </summary>
        /// <param name="sqlTransactionType"></param>
        /// <param name="table"></param>
        /// <param name="id"></param>
        /// <returns>String</returns>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is logged as "-1", so TableID always holds some value.
            if (id == "") { id = "-1"; }

            // Convert.ToInt16 takes the enum's underlying number. Values 1–10 are each gated by
            // one of the user's log flags, and any other value is always logged.
            short shtChoice = Convert.ToInt16(sqlTransactionType);

            // When the user's flag for that kind is off, nothing is written and "" is returned
            // before any connection is made.
            if (shtChoice == 1) { if (!loggedInUser.LogSelect) { return ""; } }              // Visa
            else if (shtChoice == 2) { if (!loggedInUser.LogMultiSelect) { return ""; } }    // Söka
            else if (shtChoice == 3) { if (!loggedInUser.LogUpdate) { return ""; } }         // Uppdatera
            else if (shtChoice == 4) { if (!loggedInUser.LogMultiUpdate) { return ""; } }    // Massuppdatera
            else if (shtChoice == 5) { if (!loggedInUser.LogInsert) { return ""; } }         // Lägg till
            else if (shtChoice == 6) { if (!loggedInUser.LogMultiInsert) { return ""; } }    // Massinsättningar
            else if (shtChoice == 7) { if (!loggedInUser.LogDelete) { return ""; } }         // Radera
            else if (shtChoice == 8) { if (!loggedInUser.LogMultiDelete) { return ""; } }    // Massradering
            else if (shtChoice == 9) { if (!loggedInUser.LogExport) { return ""; } }         // Exportera
            else if (shtChoice == 10) { if (!loggedInUser.LogPrint) { return ""; } }         // Skriv ut

            SqlConnection cnAccSys = ConnectToDatabase(databaseConnection2);

            string insertID = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnAccSys;
                cmd.CommandType = CommandType.Text;

                string insertCmd = "";

                // The transaction number and timestamp are spliced into the text, while table, id
                // and user are parameters; @@identity returns the new row's id as IdentityNo7.
                insertCmd = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@tableName, @tableID, '" + shtChoice + "', '" + ConvertToSqlDateTime(System.DateTime.Now) + "', @userName" + "); select @@identity as IdentityNo7";

                cmd.CommandText = string.Format(insertCmd, this.Name);
                cmd.Parameters.AddWithValue("@tableName", table ?? "");
                cmd.Parameters.AddWithValue("@tableID", id ?? "");
                cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                cnAccSys.Open();
                SqlDataReader dtr = cmd.ExecuteReader();

                if (dtr.HasRows)
                {
                    dtr.Read();

                    insertID = dtr["IdentityNo7"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                cnAccSys.Close();

            }

            // Returns the new SqlTransactionLog id; "" means the entry was skipped or failed.
            return insertID;
        }
    }
}
