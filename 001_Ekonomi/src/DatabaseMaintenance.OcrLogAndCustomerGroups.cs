/*
 * Builds OCR payment reference strings and records customer group memberships and audit log rows
 * in the database, all on short-lived connections. XCreateOCR reads the customer's numbers and the
 * active OCR profile for the customer's company and the currency. It pads or trims and orders
 * those numbers, adds fill digits, and hands the pieces to GetOCRwoModCheck, which joins them,
 * caps the length and adds a length digit. It then appends a Luhn or Mod11 check character.
 * AddCustomerGroup consumes arrays like those from GetCustomerGroup and writes an InsertLogEntry
 * row for every group it links; LogSaveNew writes free-text rows to a separate table.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace Ekonomi
{
    public partial class DatabaseMaintenance : Form
    {
		#region OCR Functions
		
        /// <summary>
        /// Returns the OCR reference for one bill, or "" when either lookup fails with a
        /// SqlException. Two queries run in order on the same connection object, which is closed
        /// after each and reopened by the next. The first supplies the customer and organisation
        /// numbers. The second supplies the profile that decides which of the three numbers appear
        /// and in which order, how long each is, how much fill is added and which check characters
        /// follow.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // Every flag test below compares against this local rather than testing the bool
            // directly; the effect is the same.
            bool boolTrue = true;
			
            SqlConnection sqlCon = new SqlConnection();
			
            SqlDataReader sqlReader;
            string[] sqlStrings;
			
			// Holds the Mod11 check character. It is only assigned and read inside the Mod11
			// branch.
			string controlCodeMod11X;
            // These stay "" when no customer row matches, so the later steps then work with empty
            // numbers instead of failing.
            string customerNumber = "";
            string organisationNumber = "";
			string ocrString;
			
			// Reused as a scratch digit when a Mod11 result of "X" forces one digit to be bumped;
			// it never holds a length.
			short intLengthMax;
			// Number of check characters the profile reserves, from 0 to 2: one for the length
			// digit and one for the modulus digit.
			short intCheckCount;
			
            #region Sql Query1
            sqlCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand5 = new SqlCommand();
                sqlCommand5.Connection = sqlCon;
                sqlCommand5.CommandType = CommandType.Text;

                sqlStrings = new string[6];
                sqlStrings[0] = "SELECT ";
                sqlStrings[1] = "[CustomerNumber], ";
                sqlStrings[2] = "[OrganisationNumber] ";
                sqlStrings[3] = "FROM [Customer] ";
                sqlStrings[4] = "WHERE ";
                sqlStrings[5] = "[CustomerID] = @CustomerID";
                string sqlString5 = string.Concat(sqlStrings);
                // The command text contains no {0} placeholder, so String.Format returns it
                // unchanged; a literal brace in the SQL would make it throw.
                sqlCommand5.CommandText = String.Format(sqlString5, Name);
                sqlCommand5.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCon.Open();
                SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();

                // Only the first row is read; if several customers shared the ID, the rest would
                // be ignored.
                if (sqlDataReader5.HasRows == true)
                {
                    sqlDataReader5.Read();
                    customerNumber = sqlDataReader5["CustomerNumber"].ToString();
                    organisationNumber = sqlDataReader5["OrganisationNumber"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Notify user
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion

			#region Sql Query2
            // OCR profile to use
            bool boolCustomerNumber = false;
            // These defaults apply when no active profile matches: only the bill number is used,
            // at position 1, with no per-number length, a minimum length of 5 and a maximum of 12.
            // The fill is 15 zeros placed at the end, and no check characters are added.
            bool boolBillNumber = true;
            bool boolOrganisationNumber = false;
            short shortCustomerNumberOrder = 0;
            short shortBillNumberOrder = 1;
            short shortOrganisationNumberOrder = 0;
            bool boolCustomerNumberLength = false;
            bool boolBillNumberLength = false;
            bool boolOrganisationNumberLength = false;
            short shortCustomerNumberLength = 5;
            short shortBillNumberLength = 5;
            short shortOrganisationNumberLength = 5;
            short byteLengthMin = 5;
            short byteLengthMax = 12;
            string ocrFillStart = "";
            string ocrFill = "000000000000000";
            short byteFillPosition = 0;
            Boolean boolFillRandom = false;
            Boolean boolCheckLength = false;
            Boolean boolCheckModulus = false;
            short intModulus = 0;
			
			try
			{
				SqlCommand sqlCommand0a = new SqlCommand();
				sqlCommand0a.Connection = sqlCon;
				sqlCommand0a.CommandType = CommandType.Text;

				sqlStrings = new string[3];
				// The four tables are joined in the WHERE clause. Profile, company link and
				// currency link must all be active, and the company link must match the customer's
				// CompanyID.
				sqlStrings[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer ";
				sqlStrings[1] = "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' ";
				sqlStrings[2] = "AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				string sqlString0a = string.Concat(sqlStrings);
				sqlCommand0a.CommandText = String.Format(sqlString0a, Name);
				sqlCommand0a.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlCommand0a.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				// Reopening the connection that the first query's finally block closed is allowed
				// for a SqlConnection.
				sqlCon.Open();
				sqlReader = sqlCommand0a.ExecuteReader();

				// If several profiles qualify, the first row returned wins; the query has no ORDER
				// BY, so which row that is depends on the database.
				if (sqlReader.HasRows == true)
				{
					sqlReader.Read();
					// Boolean columns are read as text and parsed, and numeric ones go through
					// Int16. Only SqlException is caught here, so a malformed value, such as
					// DBNull giving "", throws out of this method.
					boolCustomerNumber = Convert.ToBoolean(sqlReader["CustomerNumber"].ToString());
					boolBillNumber = Convert.ToBoolean(sqlReader["BillNumber"].ToString());
					boolOrganisationNumber = Convert.ToBoolean(sqlReader["OrganisationNumber"].ToString());
					shortCustomerNumberOrder = Convert.ToInt16(sqlReader["CustomerNumberOrder"].ToString());
					shortBillNumberOrder = Convert.ToInt16(sqlReader["BillNumberOrder"].ToString());
					shortOrganisationNumberOrder = Convert.ToInt16(sqlReader["OrganisationNumberOrder"].ToString());
					boolCustomerNumberLength = Convert.ToBoolean(sqlReader["CustomerNumberLength"].ToString());
					boolBillNumberLength = Convert.ToBoolean(sqlReader["BillNumberLength"].ToString());
					boolOrganisationNumberLength = Convert.ToBoolean(sqlReader["OrganisationNumberLength"].ToString());
					shortCustomerNumberLength = Convert.ToInt16(sqlReader["CustomerNumberLengthInt"].ToString());
					shortBillNumberLength = Convert.ToInt16(sqlReader["BillNumberLengthInt"].ToString());
					shortOrganisationNumberLength = Convert.ToInt16(sqlReader["OrganisationNumberLengthInt"].ToString());
					byteLengthMin = Convert.ToInt16(sqlReader["LengthMin"].ToString());
					byteLengthMax = Convert.ToInt16(sqlReader["LengthMax"].ToString());
					ocrFillStart = sqlReader["StartFill"].ToString();
					ocrFill = sqlReader["Fill"].ToString();
					byteFillPosition = Convert.ToInt16(sqlReader["FillPosition"].ToString());
					boolFillRandom = Convert.ToBoolean(sqlReader["FillRandom"].ToString());
					boolCheckLength = Convert.ToBoolean(sqlReader["CheckLength"].ToString());
					boolCheckModulus = Convert.ToBoolean(sqlReader["CheckModulus"].ToString());
					intModulus = Convert.ToInt16(sqlReader["Modulus"].ToString());
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
			    // Notify user
			    SqlExceptionError(ex);
			    return "";
			}
			finally
			{
				sqlCon.Close();
			}
            #endregion
			
			#region Number1
            // Despite their names, these three hold the first, second and third positions of the
            // reference, whichever number the profile placed there.
            string nrCustomerNumber = "";
            string nrBillNumber = "";
            string nrOrganisationNumber = "";

            // Forces the customer number to exactly the profile length. Longer values keep their
            // rightmost digits and shorter ones are left-padded with zeros. Example with length 5:
            // "1234567" becomes "34567" and "42" becomes "00042".
            if (boolCustomerNumberLength == boolTrue)
            {
                if (customerNumber.Length > shortCustomerNumberLength)
                {
                    customerNumber = customerNumber.Substring((customerNumber.Length - shortCustomerNumberLength), shortCustomerNumberLength);
                }
                else if (customerNumber.Length < shortCustomerNumberLength)
                {
                    string extra_zeros0a = "";
                    for (short i = 0; i < (shortCustomerNumberLength - customerNumber.Length); ++i)
                    {
                        extra_zeros0a = extra_zeros0a + "0";
                    }
                    customerNumber = extra_zeros0a + customerNumber;
                }
            }

            // Same fixed-length rule for the bill number.
            if (boolBillNumberLength == boolTrue)
            {
                if (billNumber.Length > shortBillNumberLength)
                {
                    billNumber = billNumber.Substring((billNumber.Length - shortBillNumberLength), shortBillNumberLength);
                }
                else if (billNumber.Length < shortBillNumberLength)
                {
                    string extra_zeros1a = "";
                    for (short i = 0; i < (shortBillNumberLength - billNumber.Length); ++i)
                    {
                        extra_zeros1a = extra_zeros1a + "0";
                    }
                    billNumber = extra_zeros1a + billNumber;
                }
            }

            // Same fixed-length rule for the organisation number.
            if (boolOrganisationNumberLength == boolTrue)
            {
                if (organisationNumber.Length > shortOrganisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring((organisationNumber.Length - shortOrganisationNumberLength), shortOrganisationNumberLength);
                }
                else if (organisationNumber.Length < shortOrganisationNumberLength)
                {
                    string extra_zeros2a = "";
                    for (short i = 0; i < (shortOrganisationNumberLength - organisationNumber.Length); ++i)
                    {
                        extra_zeros2a = extra_zeros2a + "0";
                    }
                    organisationNumber = extra_zeros2a + organisationNumber;
                }
            }

            // Position 1 takes the first enabled number whose order is 1, checked in the order
            // customer, bill, organisation. If two numbers share an order, only the first of them
            // is used and the other is dropped.
            if ((boolCustomerNumber == boolTrue) && (shortCustomerNumberOrder == 1))
            {
                nrCustomerNumber = customerNumber;
            }
            else
            {
                if ((boolBillNumber == boolTrue) && (shortBillNumberOrder == 1))
                {
                    nrCustomerNumber = billNumber;
                }
                else if ((boolOrganisationNumber == boolTrue) && (shortOrganisationNumberOrder == 1))
                {
                    nrCustomerNumber = organisationNumber;
                }
            }

            // Position 2, with the same precedence rule.
            if ((boolCustomerNumber == boolTrue) && (shortCustomerNumberOrder == 2))
            {
                nrBillNumber = customerNumber;
            }
            else if ((boolBillNumber == boolTrue) && (shortBillNumberOrder == 2))
            {
                nrBillNumber = billNumber;
            }
            else if ((boolOrganisationNumber == boolTrue) && (shortOrganisationNumberOrder == 2))
            {
                nrBillNumber = organisationNumber;
            }

            // Position 3, with the same precedence rule. A number whose order is 0 or above 3
            // never appears.
            if ((boolCustomerNumber == boolTrue) && (shortCustomerNumberOrder == 3))
            {
                nrOrganisationNumber = customerNumber;
            }
            else if ((boolBillNumber == boolTrue) && (shortBillNumberOrder == 3))
            {
                nrOrganisationNumber = billNumber;
            }
            else if ((boolOrganisationNumber == boolTrue) && (shortOrganisationNumberOrder == 3))
            {
                nrOrganisationNumber = organisationNumber;
            }

            // Each position goes through GetIntFromString, and any that then fails CheckIntString
            // is emptied, so only accepted values reach the reference.
            nrCustomerNumber = GetIntFromString(nrCustomerNumber);
            nrBillNumber = GetIntFromString(nrBillNumber);
            nrOrganisationNumber = GetIntFromString(nrOrganisationNumber);

            if (CheckIntString(nrCustomerNumber) == false)
            {
                nrCustomerNumber = "";
            }

            if (CheckIntString(nrBillNumber) == false)
            {
                nrBillNumber = "";
            }

            if (CheckIntString(nrOrganisationNumber) == false)
            {
                nrOrganisationNumber = "";
            }
			#endregion

            // Counts the characters already committed before fill. Example: start fill "", bill
            // "12345", nothing else gives 5.
            int intTempLength = (nrBillNumber.Length + nrOrganisationNumber.Length + nrCustomerNumber.Length);
            short shortZerosLength = Convert.ToInt16(ocrFillStart.Length + intTempLength);

            // Reserves one place for the length digit and one for the modulus digit, so the fill
            // is sized to reach the minimum once the check characters are added.
            intCheckCount = 0;
            if (boolCheckLength == boolTrue)
            {
                intCheckCount = 1;
            }
            if (boolCheckModulus == boolTrue)
            {
                intCheckCount = Convert.ToInt16(intCheckCount + 1);
            }

            // Fill digits needed to reach the minimum length. Example: minimum 10, both checks on,
            // 5 committed characters gives 10 - (2 + 5) = 3. Zero or less means no fill.
            short byteZerosCount = Convert.ToInt16(byteLengthMin - (intCheckCount + shortZerosLength));

            if (byteZerosCount > 0)
            {
                if (boolFillRandom == false)
                {
                    // A fixed fill is right-padded with zeros when it is too short and cut from
                    // the left when too long. Example: fill "000000000000000" and a count of 3
                    // gives "000".
                    if (byteZerosCount > ocrFill.Length)
                    {
                        short fillZerosCount = Convert.ToInt16(byteZerosCount - ocrFill.Length);
                        for (short i = 0; i < fillZerosCount; ++i)
                        {
                            ocrFill = ocrFill + "0";
                        }
                    }
                    else
                    {
                        ocrFill = ocrFill.Substring(0, byteZerosCount);
                    }
                }
                else
                {
                    // A random fill discards the profile's fill text and builds one random digit
                    // per needed position.
                    ocrFill = "";
                    for (short i = 0; i < byteZerosCount; ++i)
                    {
                        int randomNumber = randNum.Next(0, 9);
                        ocrFill = ocrFill + randomNumber;
                    }
                }
            }
            else
            {
                ocrFill = "";
            }
			
			ocrString = GetOCRwoModCheck(ocrFillStart, nrCustomerNumber, nrBillNumber, nrOrganisationNumber, byteLengthMax, ocrFill, byteFillPosition, boolCheckLength, boolCheckModulus);

            // Calculate check code
            if (boolCheckModulus == boolTrue)
            {
                // Modulus 0 appends the Luhn digit computed over the whole string, including any
                // length digit. Other values besides 1 add no check character even though one
                // place was reserved.
                if (intModulus == 0) // Luhn mod 10
                {
                    ocrString = ocrString + GetLuhn(ocrString);
                }
                else if (intModulus == 1) // Mod11
                {
					// Mod11 can yield "X", which is not a digit. The code then changes one digit
					// of the reference and computes again.
					controlCodeMod11X = GetMod11(ocrString);
                    if (controlCodeMod11X == "X")
                    {
						// With fill present, the last fill digit is increased by one, with 9
						// wrapping to 0, and the reference is rebuilt so that the length digit is
						// recalculated too. This needs the last fill character to be a digit, or
						// Convert.ToInt16 throws.
						if (ocrFill.Length > 0)
						{
							intLengthMax = Convert.ToInt16((Convert.ToInt16(ocrFill.Substring((ocrFill.Length - 1), 1))) + 1);
							if (intLengthMax > 9)
							{
								intLengthMax = 0;
							}
							ocrFill = ocrFill.Substring(0, (ocrFill.Length - 1)) + intLengthMax;
							
							ocrString = GetOCRwoModCheck(ocrFillStart, nrCustomerNumber, nrBillNumber, nrOrganisationNumber, byteLengthMax, ocrFill, byteFillPosition, boolCheckLength, true);
						}
						else
						{
							// Without fill, the digit third from the end is increased by one, with
							// 9 wrapping to 0, and the last two characters are kept. The string
							// must hold at least three characters and that one must be a digit.
							// Example: "12345" becomes "12445".
							intLengthMax = Convert.ToInt16((Convert.ToInt16(ocrString.Substring((ocrString.Length - 3), 1))) + 1);
							if (intLengthMax > 9)
							{
								intLengthMax = 0;
							}
							ocrString = ocrString.Substring(0, (ocrString.Length - 3)) + intLengthMax + ocrString.Substring((ocrString.Length - 2), 2);
						}
						// The recomputed check character is appended as it is; no second retry is
						// made if it is "X" again.
						controlCodeMod11X = GetMod11(ocrString);
                    }

                    // Add check code
                    ocrString = ocrString + controlCodeMod11X;
                }
            }

            return ocrString;
        }
		/// <summary>
		/// Joins the start fill, the three positions and the fill in the order chosen by
		/// intFillPosition. It trims the result to leave room for the check characters and, if
		/// asked, appends a length digit. A fill position other than 0 to 3 leaves the string empty
		/// before trimming. The caller appends the modulus character itself, so boolCheckModulus
		/// only reserves its place here.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, Boolean boolCheckLength, Boolean boolCheckModulus)
        {
            bool boolTrue = true;
			
			string ocrString = "";
			
            if (intFillPosition == 0) // Fill - end
            {
                string[] strings96 = new string[5];
                strings96[0] = strStart;
                strings96[1] = ocrString1;
                strings96[2] = ocrString2;
                strings96[3] = ocrString3;
                strings96[4] = strFill;
                ocrString = string.Concat(strings96);
            }
            else if (intFillPosition == 1) // Fill - start
            {
                string[] strings97 = new string[5];
                strings97[0] = strStart;
                strings97[1] = strFill;
                strings97[2] = ocrString1;
                strings97[3] = ocrString2;
                strings97[4] = ocrString3;
                ocrString = string.Concat(strings97);
            }
            else if (intFillPosition == 2) // Fill - after the first number
            {
                string[] strings98 = new string[5];
                strings98[0] = strStart;
                strings98[1] = ocrString1;
                strings98[2] = strFill;
                strings98[3] = ocrString2;
                strings98[4] = ocrString3;
                ocrString = string.Concat(strings98);
            }
            else if (intFillPosition == 3) // Fill - before the last number
            {
                string[] strings99 = new string[5];
                strings99[0] = strStart;
                strings99[1] = ocrString1;
                strings99[2] = ocrString2;
                strings99[3] = strFill;
                strings99[4] = ocrString3;
                ocrString = string.Concat(strings99);
            }

            // Make sure that the string doesn't get too long
            if (boolCheckLength == boolTrue)
            {
                // Each enabled check character takes one place from the maximum. Example: maximum
                // 12 with both checks leaves 10 for the body. The truncation keeps the leftmost
                // characters, so fill placed at the end is lost first.
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (ocrString.Length > intLengthMax)
            {
                ocrString = ocrString.Substring(0, intLengthMax);
            }

            // Calculate length
            if (boolCheckLength == boolTrue)
            {
                // The length counted is the final length: the body, plus this digit, plus the
                // modulus digit if one follows. Only its last decimal digit is appended. Example:
                // a 10-character body with both checks gives 12, and "2" is appended.
                short intLenghOcr = Convert.ToInt16((ocrString.Length) + 1);
                if (boolCheckModulus == boolTrue)
                {
                    intLenghOcr = Convert.ToInt16(intLenghOcr + 1);
                }
                // Below 10 the whole length is one digit. Each further branch picks the units
                // digit of a longer number, and lengths of 100000 or more append nothing.
                if (intLenghOcr < 10)
                {
                    short local_mainLength1 = intLenghOcr;
                    ocrString = ocrString + Convert.ToString(local_mainLength1);
                }
                else if (intLenghOcr < 100)
                {
                    short local_mainLength2 = intLenghOcr;
                    ocrString = ocrString + (Convert.ToString(local_mainLength2)).Substring(1, 1);
                }
                else if (intLenghOcr < 1000)
                {
                    short local_mainLength3 = intLenghOcr;
                    ocrString = ocrString + (Convert.ToString(local_mainLength3)).Substring(2, 1);
                }
                else if (intLenghOcr < 10000)
                {
                    short local_mainLength4 = intLenghOcr;
                    ocrString = ocrString + (Convert.ToString(local_mainLength4)).Substring(3, 1);
                }
                else if (intLenghOcr < 100000)
                {
                    short local_mainLength5 = intLenghOcr;
                    ocrString = ocrString + (Convert.ToString(local_mainLength5)).Substring(4, 1);
                }
            }

            return ocrString;
        }
		#endregion
		
		#region Log
        /// <summary>
        /// Inserts a free-text row into the Log table with the current time and the logged-in
        /// user's name. It returns the new identity value as a string, or "" when no row comes back
        /// or a SqlException occurs.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlCon = new SqlConnection();
            string[] sqlStrings;
            SqlCommand sqlCommand2;
            SqlDataReader sqlReader;

            sqlCon = ConnectToDatabase(databaseConnection2);
			
			string newID = "";
			
            #region Sql Query
            try
            {
                sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlCon;
                sqlCommand2.CommandType = CommandType.Text;

                DateTime currTime = DateTime.Now;
                DateTime sqlTime = (DateTime)currTime;
                string sqlString2 = "";
                sqlStrings = new string[10];
                sqlStrings[0] = "INSERT INTO [Log] ";
                sqlStrings[1] = "([Title] ";
                sqlStrings[2] = ",[Text] ";
                sqlStrings[3] = ",[DateCreated] ";
                sqlStrings[4] = ",[UserCreated]) ";
                sqlStrings[5] = "VALUES(";
                sqlStrings[6] = "@Title";
                sqlStrings[7] = ",@Text";
                // The timestamp is built by ConvertToSqlDateTime and placed inside quotes in the
                // SQL text, while title, text and user go in as parameters.
                sqlStrings[8] = ",'" + ConvertToSqlDateTime(sqlTime) + "'";
                // The second statement in the batch returns @@IDENTITY, the last identity value
                // created on this connection, as the reader's only row.
                sqlStrings[9] = ",@UserCreated); select @@identity as IdentityNo5";
                sqlString2 = string.Concat(sqlStrings);
                sqlCommand2.CommandText = String.Format(sqlString2, Name);
                // The title is cut to 50 characters and the text to 99999 characters before being
                // sent.
                sqlCommand2.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                sqlCommand2.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCon.Open();
                sqlReader = sqlCommand2.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    newID = sqlReader["IdentityNo5"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Notify user
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion
			
			return newID;
        }
		/// <summary>
		/// Returns "" for null and otherwise the first maxLength characters. Example: ("abcdef", 4)
		/// gives "abcd", and a shorter value is returned unchanged.
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if (value == null)
			{
				return "";
			}
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}
		#region Customer Group
        /// <summary>
        /// Returns the IDs of active customer groups matching an extra condition, in a string
        /// array. The array always has at least 10 slots, and slots beyond the last row stay "".
        /// The caller's sqlString is appended as it stands after the Active filter, so it must be a
        /// valid continuation of the WHERE clause, such as text starting with AND, or empty.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlCon = new SqlConnection();
			
			string[] customerGroupIDs;

            SqlCommand sqlCommand2;
            SqlDataReader sqlReader;

            sqlCon = ConnectToDatabase(databaseConnection2);
			
			// Every slot starts as "" because AddCustomerGroup stops at the first "" entry; null
			// slots would not stop it.
			customerGroupIDs = new string[10];
			{
				short msi = 0;
				if(0 < customerGroupIDs.Length)
				{
					do {
						customerGroupIDs[msi] = "";
						msi = (short)(msi + 1);
					} while(msi < customerGroupIDs.Length);
				}
			}
			
			#region SQL Query Code
            try
            {
                sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlCon;
                sqlCommand2.CommandType = CommandType.Text;
                string sqlString2 = "";
                sqlString2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand2.CommandText = String.Format(sqlString2, Name);
                sqlCon.Open();
                sqlReader = sqlCommand2.ExecuteReader();

                int svar8 = 0;
                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read())
                    {
                        // When all slots are used, IncreaseStringArray is called with 10 before
                        // the next ID is written.
                        if (svar8 >= customerGroupIDs.Length)
                        {
                            customerGroupIDs = IncreaseStringArray(customerGroupIDs, 10);
                        }

                        customerGroupIDs[svar8] = sqlReader["CustomerGroupID"].ToString();
                        svar8++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Notify user
                SqlExceptionError(ex);
                // On a SqlException the IDs read so far are still returned, padded with "".
                return customerGroupIDs;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion
			
			return customerGroupIDs;
        }
		#endregion
		#region Company
		/// <summary>
		/// Looks up a customer group ID by name. It returns the first match, "-1" when no group has
		/// that name, and "" on a SqlException, so callers can tell "not found" from "failed".
		/// </summary>
		private string GetCustomerGroupID(string name)
        {
            SqlConnection sqlCon = new SqlConnection();

            SqlCommand sqlCommand1;
            SqlDataReader sqlReader;
			
			string id = "";
			
            sqlCon = ConnectToDatabase(databaseConnection2);

            #region Sql Query
            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlCon;
                sqlCommand1.CommandType = CommandType.Text;
                string sqlString1 = "";
                sqlString1 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommand1.CommandText = String.Format(sqlString1, Name);
                sqlCommand1.Parameters.AddWithValue("@Name", name ?? "");
                sqlCon.Open();
                sqlReader = sqlCommand1.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    id = sqlReader["CustomerGroupID"].ToString();
                }
                else
                {
                    id = "-1";
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Notify user
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion
			
			return id;
        }
		#endregion
		#region Customer
		/// <summary>
		/// Makes the customer an active member of each listed group and writes one Update log entry
		/// for the customer per group. A null array does nothing.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
			if(customerGroupID != null)
			{
				SqlConnection sqlCon = new SqlConnection();
				sqlCon = ConnectToDatabase(databaseConnection2);

				string[] sqlStrings;

				SqlCommand sqlCommand1;
				SqlCommand sqlCommand2;
				SqlCommand sqlCommand3;

				int svar11 = 0;

				// The loop stops at the end of the array, at the first "" ID, or at once when
				// customerID is "". Bounds are tested first so that an index is never read past
				// the end. A null entry is not "" and is sent as "".
				while((svar11 < customerGroupID.Length) && (customerID != "") && ((customerGroupID[svar11]) != ""))
				{
					// Holds the ID of an existing membership row; "" means none was found and a
					// new row must be inserted.
					string customerGroupPostID = "";

					// Search for a previous deleted post
					#region Sql Query1
					try
					{
						sqlCommand3 = new SqlCommand();
						sqlCommand3.Connection = sqlCon;
						sqlCommand3.CommandType = CommandType.Text;

						string sqlString3 = "";

						sqlStrings = new string[2];
						// This lookup ignores Active, so an inactive row for the same pair is
						// found and reused instead of a duplicate being inserted.
						sqlStrings[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID";
						sqlStrings[1] = " AND CustomerID = @CustomerID";
						sqlString3 = string.Concat(sqlStrings);
						sqlCommand3.CommandText = String.Format(sqlString3, Name);
						sqlCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[svar11] ?? "");
						sqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						sqlCon.Open();
						SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();

						if (sqlDataReader3.HasRows == true)
						{
							sqlDataReader3.Read();
							customerGroupPostID = sqlDataReader3["CustomerGroupPostID"].ToString();
						}
					}
					catch (System.Data.SqlClient.SqlException ex)
					{
						// Notify user
						SqlExceptionError(ex);
						// Any SqlException in the lookup, insert or update leaves the loop, so
						// later groups are not processed and no log entry is written for the
						// failed group.
						break;
					}
					finally
					{
						sqlCon.Close();
					}
					#endregion
						
					// Create the customer group post, or reactivate an existing one
					if(customerGroupPostID == "")
					{
						#region Sql Query2
						try
						{
							sqlCommand2 = new SqlCommand();
							sqlCommand2.Connection = sqlCon;
							sqlCommand2.CommandType = CommandType.Text;

							string sqlString2 = "";

							sqlStrings = new string[6];
							sqlStrings[0] = "INSERT INTO [CustomerGroupPost] ";
							sqlStrings[1] = "([Active] ";
							sqlStrings[2] = ",[CustomerGroupID] ";
							sqlStrings[3] = ",[CustomerID]) ";
							sqlStrings[4] = "VALUES('";
							// The new row is inserted as active. The returned identity is read but
							// not used further.
							sqlStrings[5] = "True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
							sqlString2 = string.Concat(sqlStrings);
							sqlCommand2.CommandText = String.Format(sqlString2, Name);
							sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[svar11] ?? "");
							sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							sqlCon.Open();
							SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();

							string strIdentityNo6 = "";
							if (sqlDataReader2.HasRows == true)
							{
								sqlDataReader2.Read();
								strIdentityNo6 = sqlDataReader2["IdentityNo6"].ToString();
							}
						}
						catch (System.Data.SqlClient.SqlException ex)
						{
							// Notify user
							SqlExceptionError(ex);
							break;
						}
						finally
						{
							sqlCon.Close();
						}
						#endregion
					}
					else
					{
						#region Sql Query1
						try
						{
							sqlCommand1 = new SqlCommand();
							sqlCommand1.Connection = sqlCon;
							sqlCommand1.CommandType = CommandType.Text;

							string sqlString1 = "";
							// Reactivating an existing row keeps its ID rather than adding a new
							// one. This runs even when the row is already active.
							sqlString1 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							sqlCommand1.CommandText = String.Format(sqlString1, Name);
							sqlCommand1.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
							sqlCon.Open();
							int intRowsAffecteda = sqlCommand1.ExecuteNonQuery();
						}
						catch (System.Data.SqlClient.SqlException ex)
						{
							// Notify user
							SqlExceptionError(ex);
							break;
						}
						finally
						{
							sqlCon.Close();
						}
						#endregion
					}

					// Log
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

					svar11++;
				}
			}
        }
        #endregion
		/// <summary>
		/// Writes one SqlTransactionLog row for an action on a table row and returns the new
		/// identity as a string. It returns "" when the logged-in user has that kind of logging
		/// turned off, when no row comes back, or on a SqlException.
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1"; a null id passes this test and is sent as "".
            if (id == "")
            {
                id = "-1";
            }

            string[] sqlStrings;

            // Do not log anything if the user does not have logging enabled
            short tempSqlTransactionType = Convert.ToInt16(sqlTransactionType);
            if ((tempSqlTransactionType == 1 && !loggedInUser.LogSelect) || 
                (tempSqlTransactionType == 2 && !loggedInUser.LogMultiSelect) || 
                (tempSqlTransactionType == 3 && !loggedInUser.LogUpdate) || 
                (tempSqlTransactionType == 4 && !loggedInUser.LogMultiUpdate) || 
                (tempSqlTransactionType == 5 && !loggedInUser.LogInsert) ||
                (tempSqlTransactionType == 6 && !loggedInUser.LogMultiInsert) || 
                (tempSqlTransactionType == 7 && !loggedInUser.LogDelete) || 
                (tempSqlTransactionType == 8 && !loggedInUser.LogMultiDelete) || 
                (tempSqlTransactionType == 9 && !loggedInUser.LogExport) ||
                (tempSqlTransactionType == 10 && !loggedInUser.LogPrint))
            {
                return "";
            }

            SqlConnection sqlCon = new SqlConnection();
            SqlCommand sqlCommand2;
            SqlDataReader sqlReader;

            sqlCon = ConnectToDatabase(databaseConnection2);
			
			string newID = "";
			
            #region Sql Query
            try
            {
                sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlCon;
                sqlCommand2.CommandType = CommandType.Text;
                string sqlString2 = "";

                sqlStrings = new string[12];
                sqlStrings[0] = "INSERT INTO [SqlTransactionLog] ";
                sqlStrings[1] = "([TableName] ";
                sqlStrings[2] = ",[TableID] ";
                sqlStrings[3] = ",[SqlTransactionType] ";
                sqlStrings[4] = ",[DateTime] ";
                sqlStrings[5] = ",[UserName]) ";
                sqlStrings[6] = "VALUES(@TableName, @TableID, '";
                // The type number and timestamp are written as literals inside the SQL text, while
                // table, id and user name go in as parameters.
                sqlStrings[7] = Convert.ToInt16(sqlTransactionType).ToString();
                sqlStrings[8] = "', '";
                DateTime currTime = DateTime.Now;
                DateTime sqlTime = (DateTime)currTime;
                sqlStrings[9] = ConvertToSqlDateTime(sqlTime);
                sqlStrings[10] = "', @UserName";
				sqlStrings[11] = "); select @@identity as IdentityNo7";
                sqlString2 = string.Concat(sqlStrings);
                sqlCommand2.CommandText = String.Format(sqlString2, Name);
                sqlCommand2.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommand2.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlCon.Open();
                sqlReader = sqlCommand2.ExecuteReader();
                
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    newID = sqlReader["IdentityNo7"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Notify user
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion
			
			return newID;
        }
        #endregion
        
    }
}
