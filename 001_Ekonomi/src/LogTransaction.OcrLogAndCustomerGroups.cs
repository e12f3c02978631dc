/*
 * Builds Swedish OCR payment reference numbers from a customer's numbers and a bill number, shaped
 * by an OCR profile chosen by the customer's company and the currency. It also writes general log
 * rows, reads customer group ids and records group membership, and logs user actions according to
 * each user's log settings. XCreateOCR reads the customer, then the profile. It pads or trims each
 * part, puts up to three parts in order and works out the fill. It hands assembly to
 * GetOCRwoModCheck, then appends a Luhn or modulus-11 check digit. Every database method opens the
 * connection from ConnectToDatabase(databaseConnection2) around one command and closes it in
 * finally. On an SQL error it calls SqlExceptionError and returns an empty or partial result.
 * AddCustomerGroup writes one InsertLogEntry after each group it handles.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using ZXing;

namespace Ekonomi
{
    public partial class LogTransaction : Form
    {
        #region XCreateOCR
        /// <summary>
        /// Create Swedish OCR number.
        /// </summary>
        /// <param name="billNumber">Bill number.</param>
        /// <param name="currency">Currency, for example SEK.</param>
        /// <param name="customerID">Sql customer ID, reference to Customer table.</param>
        /// <returns>Returns Swedish OCR number.</returns>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // The defaults below apply when no profile row matches. The number is then just the
            // bill number in slot 1, with no padding, a minimum length of 5 and a maximum of 12.
            // It gets no length digit and no check digit, and fill goes at the end.
            bool boolTrue = true;
            SqlConnection sqlConnection1 = new SqlConnection();

            string strOCR;
            string strCustomerNumber = "", strOrganisationNumber = "";
            string ocrString1 = "", ocrString2 = "", ocrString3 = "";
            int customerNumberOrder = 0, billNumberOrder = 1, organisationNumberOrder = 0;
            bool boolCustomerNumberLength = false, boolBillNumberLength = false, boolOrganisationNumberLength = false;
            bool boolCustomerNumber = false, boolBillCheck = true, boolOrganisationNumber = false;
            int customerNumberLengthInt = 5, billNumberLengthInt = 5, organisationNumberLengthInt = 5;
            short intLengthMin = 5;
            short intFillLength = 12;
            string strStart = "";
            string fillString = "000000000000000";
            short fillPosition = 0;
            bool boolRandom = false, boolPipa = false, boolModulus = false;
            int boolModulus2 = 0;

            // When the customer is not found, both customer number and organisation number stay
            // "". Any slot that uses them then contributes nothing.
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                string sqlString1 = "";
                sqlString1 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();
                    strCustomerNumber = sqlDataReader1["CustomerNumber"].ToString();
                    strOrganisationNumber = sqlDataReader1["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }



            // Get settings
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection2;
                sqlCommand2.CommandType = CommandType.Text;
                string selectString2 = "";
                string[] selectStringArray2 =
				{
					"SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE "
						, " OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = "
						, "@Currency"
						, " AND Customer.CustomerID = "
						, "@CustomerID"
						, " AND Customer.CompanyID = OCRProfileCompany.CompanyID"
					};
                // The profile is linked to the customer through OCRProfileCompany on the
                // customer's CompanyID, and to the currency through OCRProfileCurrency. Every link
                // row must be active, and only the first matching profile row is used.
                selectString2 = string.Concat(selectStringArray2);
                sqlCommand2.CommandText = string.Format(selectString2, this.Name);
                sqlCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                if (sqlDataReader2.HasRows == true)
                {
                    sqlDataReader2.Read();
                    // Only SqlException is caught. A profile value that Convert.ToBoolean or
                    // Convert.ToInt16 cannot parse throws out of this method.
                    boolCustomerNumber = Convert.ToBoolean(sqlDataReader2["CustomerNumber"].ToString());
                    boolBillCheck = Convert.ToBoolean(sqlDataReader2["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(sqlDataReader2["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(sqlDataReader2["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(sqlDataReader2["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(sqlDataReader2["OrganisationNumberOrder"].ToString());
                    boolCustomerNumberLength = Convert.ToBoolean(sqlDataReader2["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(sqlDataReader2["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(sqlDataReader2["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = Convert.ToInt16(sqlDataReader2["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = Convert.ToInt16(sqlDataReader2["BillNumberLengthInt"].ToString());
                    organisationNumberLengthInt = Convert.ToInt16(sqlDataReader2["OrganisationNumberLengthInt"].ToString());
                    intLengthMin = Convert.ToInt16(sqlDataReader2["LengthMin"].ToString());
                    // LengthMax is stored in intFillLength and passed on as the maximum total
                    // length, which includes any length or check digit.
                    intFillLength = Convert.ToInt16(sqlDataReader2["LengthMax"].ToString());
                    strStart = sqlDataReader2["StartFill"].ToString();
                    fillString = sqlDataReader2["Fill"].ToString();
                    fillPosition = Convert.ToInt16(sqlDataReader2["FillPosition"].ToString());
                    boolRandom = Convert.ToBoolean(sqlDataReader2["FillRandom"].ToString());
                    boolPipa = Convert.ToBoolean(sqlDataReader2["CheckLength"].ToString());
                    boolModulus = Convert.ToBoolean(sqlDataReader2["CheckModulus"].ToString());
                    boolModulus2 = Convert.ToInt16(sqlDataReader2["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }





            strOCR = "";
            ocrString1 = strOCR;
            ocrString2 = strOCR;
            ocrString3 = strOCR;

            // A part with a fixed length keeps its rightmost characters when too long and is
            // left-padded with zeros when too short. With length 5, "1234567" becomes "34567" and
            // "42" becomes "00042". The bill number and organisation number below follow the same
            // rule.
            if (boolCustomerNumberLength == boolTrue)
            {
                if (strCustomerNumber.Length > customerNumberLengthInt)
                {
                    strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - customerNumberLengthInt, customerNumberLengthInt);
                }
                else if (strCustomerNumber.Length < customerNumberLengthInt)
                {
                    string sqlString3 = "";
                    int j = 0;
                    if (0 < customerNumberLengthInt - strCustomerNumber.Length)
                    {
                        do
                        {
                            sqlString3 = string.Concat(sqlString3, "0");
                            ++j;
                        }
                        while (j < customerNumberLengthInt - strCustomerNumber.Length);
                    }
                    strCustomerNumber = string.Concat(sqlString3, strCustomerNumber);
                }
            }
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > billNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
                }
                else if (billNumber.Length < billNumberLengthInt)
                {
                    string sqlString4 = "";
                    int j = 0;
                    if (0 < billNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            sqlString4 = string.Concat(sqlString4, "0");
                            ++j;
                        }
                        while (j < billNumberLengthInt - billNumber.Length);
                    }
                    billNumber = string.Concat(sqlString4, billNumber);
                }
            }
            if (boolOrganisationNumberLength == boolTrue)
            {
                if (strOrganisationNumber.Length > organisationNumberLengthInt)
                {
                    strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - organisationNumberLengthInt, organisationNumberLengthInt);
                }
                else if (strOrganisationNumber.Length < organisationNumberLengthInt)
                {
                    string sqlString5 = "";
                    int j = 0;
                    if (0 < organisationNumberLengthInt - strOrganisationNumber.Length)
                    {
                        do
                        {
                            sqlString5 = string.Concat(sqlString5, "0");
                            ++j;
                        }
                        while (j < organisationNumberLengthInt - strOrganisationNumber.Length);
                    }
                    strOrganisationNumber = string.Concat(sqlString5, strOrganisationNumber);
                }
            }
            // Each of the three slots takes the first enabled part whose order equals the slot
            // number, checked in the order customer, bill, organisation. If two parts share an
            // order, the later one is dropped. A slot that no part claims stays "".
            if (boolCustomerNumber == boolTrue && customerNumberOrder == 1)
            {
                ocrString1 = strCustomerNumber;
            }
            else if (boolBillCheck == boolTrue && billNumberOrder == 1)
            {
                ocrString1 = billNumber;
            }
            else if (boolOrganisationNumber == boolTrue && organisationNumberOrder == 1)
            {
                ocrString1 = strOrganisationNumber;
            }
            if (boolCustomerNumber == boolTrue && customerNumberOrder == 2)
            {
                ocrString2 = strCustomerNumber;
            }
            else if (boolBillCheck == boolTrue && billNumberOrder == 2)
            {
                ocrString2 = billNumber;
            }
            else if (boolOrganisationNumber == boolTrue && organisationNumberOrder == 2)
            {
                ocrString2 = strOrganisationNumber;
            }
            if (boolCustomerNumber == boolTrue && customerNumberOrder == 3)
            {
                ocrString3 = strCustomerNumber;
            }
            else if (boolBillCheck == boolTrue && billNumberOrder == 3)
            {
                ocrString3 = billNumber;
            }
            else if (boolOrganisationNumber == boolTrue && organisationNumberOrder == 3)
            {
                ocrString3 = strOrganisationNumber;
            }

            // Each slot is passed through GetIntFromString. A slot that CheckIntString rejects is
            // emptied, so it adds no characters to the number.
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

            // The current length counts the start text and the three slots. intCheckLength
            // reserves one place for the length digit and one for the check digit when each is
            // enabled.
            int ocrCompLength = (ocrString2.Length + ocrString3.Length + ocrString1.Length);
            short currentLength = (short)(strStart.Length + ocrCompLength);
            short intCheckLength = 0;
            if (boolPipa != boolTrue)
            {
                intCheckLength = 0;
            }
            else
            {
                intCheckLength = 1;
            }

            if (boolModulus == boolTrue)
            {
                intCheckLength += 1;
            }
            // For example, an empty start, two 5-character parts, both digits enabled and minimum
            // 15 give 15 - (2 + 10) = 3 fill characters. Zero or a negative difference means no
            // fill.
            short intSizeDiff = (short)(intLengthMin - (short)(intCheckLength + currentLength));
            if (intSizeDiff > 0)
            {
                if (!boolRandom)
                {
                    // Fixed fill is cut to its leading intSizeDiff characters, or extended with
                    // "0" characters when it is too short. With "000000000000000" and a difference
                    // of 3, it becomes "000".
                    if (intSizeDiff > fillString.Length)
                    {
                        int num = 0;
                        int fillMissing = intSizeDiff - fillString.Length;
                        if (0 < fillMissing)
                        {
                            do
                            {
                                fillString = string.Concat(fillString, "0");
                                ++num;
                            }
                            while (num < fillMissing);
                        }
                    }
                    else
                    {
                        fillString = fillString.Substring(0, intSizeDiff);
                    }
                }
                else
                {
                    // Random fill builds intSizeDiff characters one by one from randNum.Next(0,
                    // 9).
                    fillString = "";
                    int num = 0;
                    if (0 < intSizeDiff)
                    {
                        do
                        {
                            int outInt = randNum.Next(0, 9);
                            fillString = string.Concat(fillString, outInt.ToString());
                            ++num;
                        }
                        while (num < intSizeDiff);
                    }
                }
            }
            else
            {
                fillString = "";
            }

            // The first assembly is done without a check digit; the check digit is computed from
            // this result and appended below.
            strOCR = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, intFillLength, fillString, fillPosition, boolPipa, boolModulus);
            if (boolModulus == boolTrue)
            {
                // Modulus 0 appends a Luhn digit and 1 appends a modulus-11 digit. Any other value
                // appends nothing.
                if (boolModulus2 == 0)
                {
                    strOCR = string.Concat(strOCR, GetLuhn(strOCR));
                }
                else if (boolModulus2 == 1)
                {
                    string strMod3 = GetMod11(strOCR);
                    // A modulus-11 result of "X" is not a digit. To avoid it, the last fill digit
                    // is raised by one, wrapping 9 to 0 (for example, fill "007" becomes "008"),
                    // and the number is rebuilt. Without fill, the character third from the end is
                    // raised in the same way. The check digit is then computed again.
                    if (strMod3 == "X")
                    {
                        if (fillString.Length > 0)
                        {
                            short intFill = (short)(Convert.ToInt16(fillString.Substring(fillString.Length - 1, 1)) + 1);
                            intFill = (short)((intFill <= 9) ? intFill : 0);
                            fillString = string.Concat(fillString.Substring(0, fillString.Length - 1), intFill.ToString());
                            // boolCheckModulus is passed as true because this branch runs only
                            // when boolModulus is set. The rebuilt number keeps the same length,
                            // with the same place left for the check digit.
                            strOCR = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, intFillLength, fillString, fillPosition, boolPipa, true);
                        }
                        else
                        {
                            short intBankgiro = (short)(Convert.ToInt16(strOCR.Substring(strOCR.Length - 3, 1)) + 1);
                            intBankgiro = (short)((intBankgiro <= 9) ? intBankgiro : 0);
                            // The last two characters are kept as they were and only the one
                            // before them is changed.
                            strOCR = string.Concat(strOCR.Substring(0, strOCR.Length - 3), intBankgiro.ToString(), strOCR.Substring(strOCR.Length - 2, 2));
                        }
                        strMod3 = GetMod11(strOCR);
                    }
                    strOCR = string.Concat(strOCR, strMod3);
                }
            }
            return strOCR;
        }
        #endregion XCreateOCR




        #region GetOCRwoModCheck
        /// <summary>
        /// Create Swedish OCR.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            // Joins the start text, the three slots and the fill in the order chosen by
            // intFillPosition. Position 0 puts the fill at the end, 1 right after the start, 2
            // after the first slot and 3 after the second. Any other value leaves the body empty.
            bool boolTrue = true;
            // Create OCR and return it as an string.
            string strOCRMod = "";
            if (intFillPosition == 0)
            {
                string[] selectStringArray1 =
				{
					strStart
						, ocrString1
						, ocrString2
						, ocrString3
						, strFill
				};
                strOCRMod = string.Concat(selectStringArray1);
            }
            else if (intFillPosition == 1)
            {
                string[] selectStringArray1 =
				{
					strStart
						, strFill
						, ocrString1
						, ocrString2
						, ocrString3
				};
                strOCRMod = string.Concat(selectStringArray1);
            }
            else if (intFillPosition == 2)
            {
                string[] selectStringArray1 =
				{
					strStart
						, ocrString1
						, strFill
						, ocrString2
						, ocrString3
				};
                strOCRMod = string.Concat(selectStringArray1);
            }
            else if (intFillPosition == 3)
            {
                string[] selectStringArray1 =
				{
					strStart
						, ocrString1
						, ocrString2
						, strFill
						, ocrString3
				};
                strOCRMod = string.Concat(selectStringArray1);
            }

            // Places are held back for the length digit and the check digit. With maximum 12 and
            // both enabled, the body is cut to 10 characters.
            if (boolCheckLength == boolTrue)
            {
                intLengthMax -= 1;
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax -= 1;
            }

            // Truncation keeps the leading characters, so the trailing slots or fill are the ones
            // that lose digits.
            if (strOCRMod.Length > intLengthMax)
            {
                strOCRMod = strOCRMod.Substring(0, intLengthMax);
            }

            // The length digit is the last digit of the final total length, counting itself and a
            // check digit when one is enabled. A 10-character body gives 10 + 1 + 1 = 12, so "2"
            // is appended. A 5-character body with only the length digit gives "6".
            if (boolCheckLength == boolTrue)
            {
                short intLength = (short)(strOCRMod.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    intLength = (short)(intLength + 1);
                }

                if (intLength < 10)
                {
                    short int1 = intLength;
                    strOCRMod = string.Concat(strOCRMod, int1.ToString());
                }
                else if (intLength < 100)
                {
                    short int2 = intLength;
                    // Substring(1, 1) of a two-digit length is its units digit. Each later branch
                    // likewise takes the last digit. A short length never has more than five
                    // digits.
                    strOCRMod = string.Concat(strOCRMod, int2.ToString().Substring(1, 1));
                }
                else if (intLength < 1000)
                {
                    short int3 = intLength;
                    strOCRMod = string.Concat(strOCRMod, int3.ToString().Substring(2, 1));
                }
                else if (intLength < 10000)
                {
                    short int4 = intLength;
                    strOCRMod = string.Concat(strOCRMod, int4.ToString().Substring(3, 1));
                }
                else if (intLength < 100000)
                {
                    short int5 = intLength;
                    strOCRMod = string.Concat(strOCRMod, int5.ToString().Substring(4, 1));
                }
            }
            return strOCRMod;
        }
        #endregion GetOCRwoModCheck


        #region LogSaveNew
        /// <summary>
        /// Adds a row to Log with the title and text cut by ProperSqlString to 50 and 99999. It
        /// returns the new identity, or "" on an SQL error. Title and text are written into the SQL
        /// text, while the user name is passed as a parameter.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            string insertID = "";
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;

                string sqlString = "";
                string[] selectStringArray =
				{
					"INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('"
						,ProperSqlString(title, 50)
						, "', '"
						, ProperSqlString(text, 99999)
						, "', '"
						, ConvertToSqlDateTime(dateTime)
						, "', "
						, "@UserName"
						, "); select @@identity as IdentityNo5"
				};
                sqlString = string.Concat(selectStringArray);
                sqlCommand1.CommandText = string.Format(sqlString, this.Name);
                sqlCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                string selectString2 = "";
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();
                    insertID = sqlDataReader1["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            return insertID;
        }
        #endregion LogSaveNew


        #region GetCustomerGroup
        /// <summary>
        /// Get relevant customerGroupID
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            // Returns the ids of active CustomerGroup rows that match the caller's extra SQL. That
            // text is appended after the Active filter, so it must begin with a connector such as
            // "AND". The array starts as 10 empty strings, and unused places stay "", which
            // callers such as AddCustomerGroup treat as the end of the list. After an SQL error,
            // the ids read so far are returned.
            SqlConnection sqlConnection1 = new SqlConnection();

            string[] customergroupIDArray = new string[10];
            for (int j = 0; j < customergroupIDArray.Length; ++j)
            {
                customergroupIDArray[j] = "";
            }

            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                string sqlString3 = "";
                sqlString3 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand1.CommandText = string.Format(sqlString3, this.Name);
                sqlConnection2.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                int j = 0;
                if (sqlDataReader1.HasRows == true)
                {
                    while (sqlDataReader1.Read() == true)
                    {
                        // When the next index reaches the array's length, for example the eleventh
                        // row at index 10, IncreaseStringArray enlarges the array before the
                        // write.
                        if (j >= customergroupIDArray.Length)
                        {
                            customergroupIDArray = IncreaseStringArray(customergroupIDArray, 10);
                        }
                        customergroupIDArray[j] = sqlDataReader1["CustomerGroupID"].ToString();
                        ++j;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return customergroupIDArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            return customergroupIDArray;
        }
        #endregion GetCustomerGroup


        #region GetCustomerGroupID
        /// <summary>
        /// Get the customerGroupID by entering the customer group's name.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            // Looks up a group id by exact name, active or not, taking the first match. It returns
            // "-1" when no group has that name and "" after an SQL error, so callers can tell the
            // two cases apart.
            SqlConnection sqlConnection1 = new SqlConnection();

            string customerGroupID = "";
            string sqlString2;
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                sqlString2 = "";
                sqlString2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommand1.CommandText = string.Format(sqlString2, this.Name);
                sqlCommand1.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();
                    customerGroupID = sqlDataReader1["CustomerGroupID"].ToString();
                }
                else
                {
                    customerGroupID = "-1";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            return customerGroupID;
        }
        #endregion GetCustomerGroupID


        #region AddCustomerGroup
        /// <summary>
        /// Add customer to customer group list table.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            // Makes sure the customer belongs to each listed group. It adds a new active
            // CustomerGroupPost row, or sets Active on an existing one, so a customer never gets a
            // second row for the same group. A null array does nothing.
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection1 = new SqlConnection();

                SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
                // The loop stops at the end of the array or at the first empty id, and it never
                // runs when customerID is empty. An SQL error in any step returns at once, and
                // groups already handled keep their changes.
                for (int j = 0; j < customerGroupID.Length && !(customerID == "") && !(customerGroupID[j] == ""); ++j)
                {
                    string sqlString2;
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection2;
                        sqlCommand1.CommandType = CommandType.Text;
                        sqlString2 = "";
                        string[] selectStringArray3 =
						{
							"SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = "
								, "@CustomerGroupID"
								, " AND CustomerID = "
								, "@CustomerID"
						};
                        sqlString2 = string.Concat(selectStringArray3);
                        sqlCommand1.CommandText = string.Format(sqlString2, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[j] ?? "");
                        sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlConnection2.Open();
                        SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                        sqlString2 = "";
                        if (sqlDataReader1.HasRows == true)
                        {
                            sqlDataReader1.Read();
                            sqlString2 = sqlDataReader1["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        sqlConnection2.Close();
                    }
                    // An empty sqlString2 means the select found no link for this pair, so a new
                    // row is inserted; otherwise the found id is updated.
                    if (sqlString2 == "")
                    {
                        try
                        {
                            SqlCommand sqlCommand3 = new SqlCommand();
                            sqlCommand3.Connection = sqlConnection2;
                            sqlCommand3.CommandType = CommandType.Text;
                            string sqlString3 = "";
                            string[] selectStringArray4 =
							{
								"INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('"
									, "True', "
									, "@CustomerGroupID"
									, ", "
									, "@CustomerID"
									, "); select @@identity as IdentityNo6"
							};
                            sqlString3 = string.Concat(selectStringArray4);
                            sqlCommand3.CommandText = string.Format(sqlString3, this.Name);
                            sqlCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[j] ?? "");
                            sqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnection2.Open();
                            SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
                            string sqlString4 = "";
                            if (sqlDataReader3.HasRows == true)
                            {
                                sqlDataReader3.Read();
                                sqlString4 = sqlDataReader3["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            sqlConnection2.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            SqlCommand sqlCommand4 = new SqlCommand();
                            sqlCommand4.Connection = sqlConnection2;
                            sqlCommand4.CommandType = CommandType.Text;
                            string sqlString4 = "";
                            // An existing link, possibly an inactive one, is reactivated instead
                            // of being inserted again.
                            sqlString4 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            sqlCommand4.CommandText = string.Format(sqlString4, this.Name);
                            sqlCommand4.Parameters.AddWithValue("@CustomerGroupPostID", sqlString2);
                            sqlConnection2.Open();
                            int result2 = sqlCommand4.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            sqlConnection2.Close();
                        }
                    }
                    // One Update entry on Customer is logged for each group handled, using
                    // customerID as the row id.
                    InsertLogEntry(LogTransaction.SqlTransactionType.Update, "Customer", customerID);
                }
            }
        }
        #endregion AddCustomerGroup


        #region InsertLogEntry
        /// <summary>
        /// Save user action in the SQLTransaction log.
        /// </summary>
        private string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
        {
            // Writes a SqlTransactionLog row for a user action and returns its new id. An empty id
            // is stored as "-1". It returns "" when the logged-in user's flag for this action type
            // is off, and also after an SQL error.
            if (id == "")
            {
                id = "-1";
            }

            // Convert.ToInt16 on the enum gives its numeric value. That value is compared with
            // each SqlTransactionType below and stored as text in the log row.
            short transactionType = Convert.ToInt16(sqlTransactionType);

            // Each of the ten listed types is skipped when the user's matching Log flag is false.
            // Any other type is always written.
            if (transactionType == (short)SqlTransactionType.Select && loggedInUser.LogSelect == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.MultiSelect && loggedInUser.LogMultiSelect == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.Update && loggedInUser.LogUpdate == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.MultiUpdate && loggedInUser.LogMultiUpdate == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.Insert && loggedInUser.LogInsert == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.MultiInsert && loggedInUser.LogMultiInsert == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.Delete && loggedInUser.LogDelete == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.MultiDelete && loggedInUser.LogMultiDelete == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.SelectAndExport && loggedInUser.LogExport == false)
            {
                return "";
            }
            if (transactionType == (short)SqlTransactionType.SelectAndPrint && loggedInUser.LogPrint == false)
            {
                return "";
            }

            SqlConnection sqlConnection1 = new SqlConnection();

            string insertID = "";
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection2;
                sqlCommand1.CommandType = CommandType.Text;
                string sqlString2 = "";
                string[] selectStringArray2 =
				{
					"INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES("
						, "@TableName"
						, ", "
						, "@TableID"
						, ", '"
						, transactionType.ToString()
						, "', '"
						, ConvertToSqlDateTime(DateTime.Now)
						, "', "
						, "@UserName"
						, "); select @@identity as IdentityNo7"
				};
                sqlString2 = string.Concat(selectStringArray2);
                sqlCommand1.CommandText = string.Format(sqlString2, this.Name);
                sqlCommand1.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommand1.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                string selectString1 = "";
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();
                    // The identity is selected in the same batch as the insert, so insertID is the
                    // SqlTransactionLogID of the row just written.
                    insertID = sqlDataReader1["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            return insertID;
        }
        #endregion InsertLogEntry

    }
}
