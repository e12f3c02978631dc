/*
 * Builds payment reference (OCR) strings, writes log rows and links customers to customer groups,
 * all against the database reached through ConnectToDatabase(databaseConnection2). XCreateOCR
 * first reads the customer's numbers, then the active OCR profile for the customer's company and
 * the given currency. It normalises each number's length, orders up to three of them, computes
 * filler digits, lets GetOCRwoModCheck assemble and cap the string, and finally appends a Luhn or
 * Mod11 check digit. Every query method opens its connection just for its command and closes it in
 * finally, reports SQL errors through SqlExceptionError and then returns an empty or partial
 * result. AddCustomerGroup calls InsertLogEntry once per group it handles, and InsertLogEntry
 * consults loggedInUser's flags before writing anything.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class EmailAdd:Form {

		/// <summary>
		/// Profile defaults apply when no profile row matches: only the bill number is used, in
		/// slot 1, with no length or modulus check digits. The fill is at most lengthMin minus the
		/// check digits, so such a number is neither padded nor capped beyond the bill number
		/// itself. Only SqlException is caught, so a profile value that Convert.ToBoolean or
		/// Convert.ToInt16 cannot parse ends the call with an exception.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID) {

			bool boolTrue = true;
			SqlConnection sqlConnection = new SqlConnection();
			SqlDataReader sqlDataReader;
			string strCustomerNumber = "";
			string strCustomerNumberfiltered = "";
			string strOrgNumber = "";
			string strOCRfiltered = "";
			string oCRwoModCheckFiltered = "";
			bool isCustomerNumber = false;
			bool isBillNumber = true;
			bool isOrganisationNumber = false;
			short no1 = 0;
			short no2 = 1;
			short no3 = 0;
			bool isCustomerNumberLength = false;
			bool isBillNumberLength = false;
			bool isOrganisationNumberLength = false;
			short lengthCustomerNumber = 5;
			short lengthBillNumber = 5;
			short lenthOrganisationNumber = 5;
			short lengthMin = 5;
			short lengthMax = 12;
			string startFill = "";
			string strFill = "000000000000000";
			short fillPosition = 0;
			bool isFillRandom = false;
			bool isCheckLength = false;
			bool isCheckModulus = false;
			short modulus = 0;
			// The same connection object serves both queries below; each try block opens it and
			// its finally closes it, so the second Open works on a closed connection.
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try {
				// Connect to database and execute cmd 
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				// The query text has no {0} placeholder, so String.Format with this.Name returns
				// it unchanged; the same pattern recurs in every method here.
				sqlCommand.CommandText = String.Format(strSQL, this.Name);
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				// Only the first row is read; with no customer row both numbers stay empty
				// strings.
				if(sqlDataReader.HasRows == true) {
					sqlDataReader.Read();
					strCustomerNumber = sqlDataReader["CustomerNumber"].ToString();
					strOrgNumber = sqlDataReader["OrganisationNumber"].ToString();
				}
			} catch(SqlException sqlException) {
				// Any SQL error makes the whole OCR result an empty string.
				SqlExceptionError(sqlException);
			return "";
			} finally {
				sqlConnection.Close();
			}


			try {
				// Execute cmd 
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT OCRProfile.CustomerNumber," +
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
				"WHERE " +
				" OCRProfile.Active = 'True' " +
				"AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID " +
				"AND OCRProfileCompany.Active = 'True' " +
				"AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " +
				"AND OCRProfileCurrency.Active = 'True' " +
				"AND OCRProfileCurrency.Currency = @Currency" +
				" AND Customer.CustomerID = @CustomerID " +
				"AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.CommandText = String.Format(strSQL, this.Name);
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				// Only the first matching profile row is used, and with no ORDER BY, which one
				// that is when several match is up to the database; with no row the defaults
				// declared above remain.
				if(sqlDataReader.HasRows == true) {
					sqlDataReader.Read();
					isCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
					isBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
					isOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
					no1 = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
					no2 = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
					no3 = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
					isCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
					isBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
					isOrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
					lengthCustomerNumber = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
					lengthBillNumber = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
					lenthOrganisationNumber = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
					lengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
					lengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
					startFill = sqlDataReader["StartFill"].ToString();
					strFill = sqlDataReader["Fill"].ToString();
					fillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
					isFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
					isCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
					isCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
					modulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
				}
			} catch(SqlException sqlException) {
				SqlExceptionError(sqlException);
			return "";
			} finally {
				sqlConnection.Close();
			}
			// Length
			strCustomerNumberfiltered = "";
			// All three component slots start empty, so a slot that no component claims
			// contributes nothing.
			strOCRfiltered = strCustomerNumberfiltered;
			oCRwoModCheckFiltered = strCustomerNumberfiltered;
			// When enabled, a component is forced to exactly its configured length, keeping the
			// rightmost characters or left-padding with zeros: with length 5, "1234567" becomes
			// "34567" and "42" becomes "00042". The same rule is repeated for the bill number and
			// the organisation number.
			if(isCustomerNumberLength == boolTrue) {
				if(strCustomerNumber.Length > lengthCustomerNumber) {
					strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - lengthCustomerNumber, lengthCustomerNumber);
				} else if(strCustomerNumber.Length < lengthCustomerNumber) {
					string sAdd = "";
					short incI = 0;
					if(0 < lengthCustomerNumber - strCustomerNumber.Length) do {
						sAdd = sAdd + "0";
						incI++;
					} while(incI < lengthCustomerNumber - strCustomerNumber.Length);
					strCustomerNumber = sAdd + strCustomerNumber;
				}
			}
			if(isBillNumberLength == boolTrue) {
				if(billNumber.Length > lengthBillNumber) {
					billNumber = billNumber.Substring(billNumber.Length - lengthBillNumber, lengthBillNumber);
				} else if(billNumber.Length < lengthBillNumber) {
					string sAdd = "";
					short incI = 0;
					if(0 < lengthBillNumber - billNumber.Length) do {
						sAdd = sAdd + "0";
						incI++;
					} while(incI < lengthBillNumber - billNumber.Length);
					billNumber = sAdd + billNumber;
				}
			}
			if(isOrganisationNumberLength == boolTrue) {
				if(strOrgNumber.Length > lenthOrganisationNumber) {
					strOrgNumber = strOrgNumber.Substring(strOrgNumber.Length - lenthOrganisationNumber, lenthOrganisationNumber);
				} else if(strOrgNumber.Length < lenthOrganisationNumber) {
					string sAdd = "";
					short incI = 0;
					if(0 < lenthOrganisationNumber - strOrgNumber.Length) do {
						sAdd = sAdd + "0";
						incI++;
					} while(incI < lenthOrganisationNumber - strOrgNumber.Length);
					strOrgNumber = sAdd + strOrgNumber;
				}
			}
			// Set OCR Number
			if(isCustomerNumber == boolTrue && no1 == 1) {
				strCustomerNumberfiltered = strCustomerNumber;
			} else if(isBillNumber == boolTrue && no2 == 1) {
				strCustomerNumberfiltered = billNumber;
			} else if(isOrganisationNumber == boolTrue && no3 == 1) {
				strCustomerNumberfiltered = strOrgNumber;
			}
			if(isCustomerNumber == boolTrue && no1 == 2) {
				strOCRfiltered = strCustomerNumber;
			} else if(isBillNumber == boolTrue && no2 == 2) {
				strOCRfiltered = billNumber;
			} else if(isOrganisationNumber == boolTrue && no3 == 2) {
				strOCRfiltered = strOrgNumber;
			}
			if(isCustomerNumber == boolTrue && no1 == 3) {
				oCRwoModCheckFiltered = strCustomerNumber;
			} else if(isBillNumber == boolTrue && no2 == 3) {
				oCRwoModCheckFiltered = billNumber;
			} else if(isOrganisationNumber == boolTrue && no3 == 3) {
				oCRwoModCheckFiltered = strOrgNumber;
			}
			// Each slot goes through GetIntFromString and is cleared entirely if CheckIntString
			// then rejects it.
			strCustomerNumberfiltered = GetIntFromString(strCustomerNumberfiltered);
			strOCRfiltered = GetIntFromString(strOCRfiltered);
			oCRwoModCheckFiltered = GetIntFromString(oCRwoModCheckFiltered);
			if(!CheckIntString(strCustomerNumberfiltered)) {
				strCustomerNumberfiltered = "";
			}
			if(!CheckIntString(strOCRfiltered)) {
				strOCRfiltered = "";
			}
			if(!CheckIntString(oCRwoModCheckFiltered)) {
				oCRwoModCheckFiltered = "";
			}
			int intStringLength = strOCRfiltered.Length + oCRwoModCheckFiltered.Length + strCustomerNumberfiltered.Length;
			// Counts the start prefix together with the three components; the fill and check
			// digits are added on top of this.
			short intLength = (short)(startFill.Length + intStringLength);
			short intCheckNumbers = 0;
			if(isCheckLength == boolTrue) {
				intCheckNumbers = 1;
			} else {
				intCheckNumbers = 0;
			}
			if(isCheckModulus == boolTrue) {
				intCheckNumbers = (short)(intCheckNumbers + 1);
			}
			// Fill is whatever is left to reach lengthMin after the prefix, the components and one
			// digit per enabled check. Example: lengthMin 10, both checks on, no prefix,
			// components totalling 5 gives 10 - 2 - 5 = 3 fill digits. A zero or negative result
			// means no fill.
			short intFill = (short)(lengthMin - intCheckNumbers - intLength);
			if(intFill > 0) {
				if(!isFillRandom) {
					// Profile fill text longer than needed is cut to its first intFill characters;
					// shorter text is padded on the right with zeros.
					if(intFill > strFill.Length) {
						short incI = 0;
						short fillMissing = (short)(intFill - strFill.Length);
						if(0 < fillMissing) do {
							strFill = strFill + "0";
							incI++;
						} while(incI < fillMissing);
					} else {
						strFill = strFill.Substring(0, intFill);
					}
				} else {
					strFill = "";
					short incI = 0;
					if(0 < intFill) do {
						// Random.Next(0, 9) excludes its upper bound, so random fill digits range
						// from 0 to 8.
						int rndValue = randNum.Next(0, 9);
						strFill = strFill + rndValue.ToString();
						incI++;
					} while(incI < intFill);
				}
			} else {
				strFill = "";
			}
			// GetOCRwoModCheck places the fill, caps the length with room for the check digits,
			// and appends the length digit if enabled; only the modulus digit is added here.
			string sOCR = GetOCRwoModCheck(startFill, strCustomerNumberfiltered, strOCRfiltered, oCRwoModCheckFiltered, lengthMax, strFill, fillPosition, isCheckLength, isCheckModulus);
			if(isCheckModulus == boolTrue) {
				// Modulus 0 appends the GetLuhn result and 1 the GetMod11 result; any other
				// modulus value appends nothing, although a place for the digit was reserved in
				// the length.
				if(modulus == 0) {
					sOCR = sOCR + GetLuhn(sOCR);
				} else if(modulus == 1) {
					string strMod11 = GetMod11(sOCR);
					// When GetMod11 returns "X", one digit of the reference is changed and Mod11
					// is computed again once; if it is "X" a second time, that "X" is appended as
					// it is.
					if(strMod11 == "X") {
						// With fill present, the last fill digit is raised by one, wrapping 9 to 0
						// (for example, fill "007" becomes "008"), and the string is rebuilt so
						// prefix, components and length digit stay consistent.
						if(strFill.Length > 0) {
							// Get last nubmer of strFill and raise it with 1, if 9 then 0
							// Rebuild sOCR with new strFill
							short n;
							n = Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1));
							n++;
							if(n > 9) {
								n = 0;
							}
							short incI = n;
							strFill = strFill.Substring(0, strFill.Length - 1) + incI.ToString();
							sOCR = GetOCRwoModCheck(startFill, strCustomerNumberfiltered, strOCRfiltered, oCRwoModCheckFiltered, lengthMax, strFill, fillPosition, isCheckLength, true);
						} else {
							// Get the last number in checksum, raise it with 1, if 9 then 0
							short n;
							// Without fill, the third character from the end is raised by one,
							// wrapping 9 to 0: "123456" becomes "123556". A reference shorter than
							// three characters makes Substring throw here.
							n = Convert.ToInt16(sOCR.Substring(sOCR.Length - 3, 1));
							n++;
							if(n > 9) {
								n = 0;
							}
							short incI = n;
							sOCR = sOCR.Substring(0, sOCR.Length - 3) + incI.ToString() + sOCR.Substring(sOCR.Length - 2, 2);
						}
						strMod11 = GetMod11(sOCR);
					}
					sOCR = sOCR + strMod11;
				}
			}
			return sOCR;
		}


		/// <summary>
		/// Joins the prefix, the three components and the fill, with fillPosition choosing where
		/// the fill goes: 0 at the end, 1 after the prefix, 2 after the first component, 3 after
		/// the second. Any other position value leaves the body empty.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus) {
			bool boolTrue = true;
			string strOCRwoModCheck = "";
			if(intFillPosition == 0) {
				strOCRwoModCheck = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			} else if(intFillPosition == 1) {
				strOCRwoModCheck = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
			} else if(intFillPosition == 2) {
				strOCRwoModCheck = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
			} else if(intFillPosition == 3) {
				strOCRwoModCheck = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
			}
			// Each enabled check digit reserves one character of the maximum: with lengthMax 12
			// and both checks on, the body may hold at most 10 characters.
			if(boolCheckLength == boolTrue) {
				intLengthMax = (short)(intLengthMax - 1);
			}
			if(boolCheckModulus == boolTrue) {
				intLengthMax = (short)(intLengthMax - 1);
			}
			// Overlong bodies are cut from the right, so the prefix and leading components survive
			// and trailing content is lost.
			if(strOCRwoModCheck.Length > intLengthMax) {
				strOCRwoModCheck = strOCRwoModCheck.Substring(0, intLengthMax);
			}
			// The length digit is the last digit of the final total length, counting itself and
			// the later modulus digit. Example: a 10-character body with both checks gives 12, so
			// "2" is appended; a 5-character body with only the length check gives 6, so "6" is
			// appended.
			if(boolCheckLength == boolTrue) {
				short intLength = (short)(strOCRwoModCheck.Length + 1);
				if(boolCheckModulus == boolTrue) {
					intLength = (short)(intLength + 1);
				}
				short x1, x10, x100, x1000, x10000;
				if(intLength < 10) {
					x1 = (short)(intLength);
					strOCRwoModCheck = strOCRwoModCheck + x1.ToString();
				} else if(intLength < 100) {
					x10 = (short)(intLength);
					strOCRwoModCheck = strOCRwoModCheck + x10.ToString().Substring(1, 1);
				} else if(intLength < 1000) {
					x100 = (short)(intLength);
					strOCRwoModCheck = strOCRwoModCheck + x100.ToString().Substring(2, 1);
				} else if(intLength < 10000) {
					x1000 = (short)(intLength);
					strOCRwoModCheck = strOCRwoModCheck + x1000.ToString().Substring(3, 1);
				} else if(intLength < 100000) {
					x10000 = (short)(intLength);
					strOCRwoModCheck = strOCRwoModCheck + x10000.ToString().Substring(4, 1);
				}
			}
			return strOCRwoModCheck;
		}



		/// <summary>
		/// Inserts a Log row stamped with the current time and the logged-in user's name, and
		/// returns the new identity as a string, or "" when no row comes back or on a SQL error.
		/// </summary>
		private string LogSaveNew(string title, string text) {

			SqlConnection sqlConnection = new SqlConnection();
			SqlDataReader sqlDataReader;
			SqlConnection sqlConn = ConnectToDatabase(databaseConnection2);
			string strSQL = "";
			string strIdReturn = "";
			DateTime dtmNow = DateTime.Now;
			try {
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConn;
				sqlCommand.CommandType = CommandType.Text;
				DateTime dateTimeNow = DateTime.Now;
				strSQL = "";
				// The date is embedded as a literal built by ConvertToSqlDateTime, while title,
				// text and user go in as parameters; the trailing select @@identity returns the id
				// just generated on this connection.
				strSQL = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(" +
				"@Title, " +
				"@Text, '" +
				ConvertToSqlDateTime(dtmNow) + "', " +
				"@UserName); " +
				"select @@identity as IdentityNo5";
				// The title is cut to 50 characters and the text to 99999 characters; null values
				// become empty strings.
				sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				sqlCommand.CommandText = String.Format(strSQL, this.Name);
				sqlConn.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				string strTest = "";
				if(sqlDataReader.HasRows == true) {
					sqlDataReader.Read();
					strIdReturn = sqlDataReader["IdentityNo5"].ToString();
				}
			} catch(SqlException sqlException) {
				SqlExceptionError(sqlException);
				return "";
			} finally {
				sqlConn.Close();
			}
			return strIdReturn;
		}

		/// <summary>
		/// Returns "" for null, otherwise at most the first maxLength characters: ("abcdef", 3)
		/// gives "abc".
		/// </summary>
		private static string LimitLength(string value, int maxLength) {
			if(value == null) {
				return "";
			}
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		/// <summary>
		/// Returns the IDs of active customer groups. The caller's text is appended directly after
		/// the Active filter, so it must begin with a space and a clause such as AND or ORDER BY,
		/// or be empty. The array always has at least 10 slots, and unused slots hold "".
		/// </summary>
		private string[] GetCustomerGroup(string sqlString) {
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string[] strCustomerNumbers = new string[10];
			short incC = 0;
			// Pre-filling with "" matters because AddCustomerGroup stops at the first empty entry;
			// a null would not stop it.
			if(0 < strCustomerNumbers.Length) do {
				strCustomerNumbers[incC] = "";
				incC++;
			} while(incC < strCustomerNumbers.Length);
			try {
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				sqlCommand.CommandText = String.Format(strSQL, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				int i = 0;
				if(sqlDataReader.HasRows) {
					while(sqlDataReader.Read()) {
						// When the array is full it is replaced by IncreaseStringArray with 10 as
						// the growth argument, before the next row is stored.
						if(i >= strCustomerNumbers.Length) {
							strCustomerNumbers = IncreaseStringArray(strCustomerNumbers, 10);
						}
						strCustomerNumbers[i] = sqlDataReader["CustomerGroupID"].ToString();
						i++;
					}
				}
			} catch(SqlException sqlException) {
				SqlExceptionError(sqlException);
				// On a SQL error the groups read so far are still returned.
				return strCustomerNumbers;
			} finally {
				sqlConnection.Close();
			}
			return strCustomerNumbers;
		}

		/// <summary>
		/// Looks a group up by name, returning the first matching ID, "-1" when no group has that
		/// name, and "" on a SQL error, so callers can tell "not found" from "failed".
		/// </summary>
		private string GetCustomerGroupID(string name) {
			SqlConnection sqlConnection = new SqlConnection();
			SqlDataReader sqlDataReader;
			string returnString;
			sqlConnection = ConnectToDatabase(databaseConnection2);
			returnString = "";
			try {
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
				sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
				sqlCommand.CommandText = String.Format(strSQL, this.Name);
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows == true) {
					sqlDataReader.Read();
					returnString = sqlDataReader["CustomerGroupID"].ToString();
				} else {
					returnString = "-1";
				}
			} catch(SqlException sqlException) {
				SqlExceptionError(sqlException);
				return "";
			} finally {
				sqlConnection.Close();
			}
			return returnString;
		}

		/// <summary>
		/// For each group ID, in order, ensures an active CustomerGroupPost row links the group to
		/// the customer: an existing row is set active again, otherwise a new active row is
		/// inserted. A SQL error in any step stops the loop, leaving the groups handled before it
		/// in place.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID) {
			if(customerGroupID != null) {
				SqlConnection sqlConnection = new SqlConnection();
				sqlConnection = ConnectToDatabase(databaseConnection2);
				int incCG = 0;
				// The loop ends at the array's end or at the first "" entry, and never runs when
				// customerID is "". A null entry does not end it and is sent as an empty string.
				while(customerGroupID.Length != 0 && incCG < customerGroupID.Length && customerID != "" && customerGroupID[incCG] != "") {
					// Check if CustomerGroupPost exists
					string customerGroupPostID = "";
					try {
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection;
						sqlCommand.CommandType = CommandType.Text;
						string strSQL = "";
						strSQL = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
						" CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
						sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[incCG] ?? "");
						sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						sqlCommand.CommandText = String.Format(strSQL, this.Name);
						sqlConnection.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						if(sqlDataReader.HasRows == true) {
							sqlDataReader.Read();
							customerGroupPostID = sqlDataReader["CustomerGroupPostID"].ToString();
						}
					} catch(SqlException sqlException) {
						SqlExceptionError(sqlException);
						break;
					} finally {
						sqlConnection.Close();
					}
					// An empty post ID means the lookup found no existing link, so a new one is
					// inserted.
					if(customerGroupPostID == "") {
						// Insert into DATABASE
						try {
							SqlCommand sqlCommand2 = new SqlCommand();
							sqlCommand2.Connection = sqlConnection;
							sqlCommand2.CommandType = CommandType.Text;
							string strSQL2 = "";
							strSQL2 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" +
							"True', " +
							"@CustomerGroupID, " +
							"@CustomerID); select @@identity as IdentityNo6";
							sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[incCG] ?? "");
							sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							sqlCommand2.CommandText = String.Format(strSQL2, this.Name);
							sqlConnection.Open();
							SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
							string strTest = "";
							if(sqlDataReader.HasRows == true) {
								sqlDataReader.Read();
								strTest = sqlDataReader["IdentityNo6"].ToString();
							}
						} catch(SqlException sqlException) {
							SqlExceptionError(sqlException);
							break;
						} finally {
							sqlConnection.Close();
						}
					} else {
						// Update DATABASE
						try {
							SqlCommand sqlCommand = new SqlCommand();
							sqlCommand.Connection = sqlConnection;
							sqlCommand.CommandType = CommandType.Text;
							string strSQL = "";
							strSQL = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							sqlCommand.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
							sqlCommand.CommandText = String.Format(strSQL, this.Name);
							sqlConnection.Open();
							int rowsAffected = sqlCommand.ExecuteNonQuery();
						} catch(SqlException sqlException) {
							SqlExceptionError(sqlException);
							break;
						} finally {
							sqlConnection.Close();
						}
					}
					// An Update log entry for the customer is written for every group handled,
					// whether the link was inserted or reactivated.
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
					incCG++;
				}
			}
		}


		/// <summary>
		/// Writes a SqlTransactionLog row unless the logged-in user's flag for this transaction
		/// type is off, in which case it returns "" without touching the database. An empty id is
		/// logged as "-1". Types whose numeric value falls outside 1 to 10 have no flag and are
		/// always logged.
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id) {
			if(id == "") {
				id = "-1";
			}
			// Convert.ToInt16 on an Enum yields its underlying numeric value, and that value is
			// what selects the case here and is stored in the log row.
			switch(Convert.ToInt16(sqlTransactionType)) {
				case 1:
					if(loggedInUser.LogSelect == false) {
						return "";
					}
					break;
				case 2:
					if(loggedInUser.LogMultiSelect == false) {
						return "";
					}
					break;
				case 3:
					if(loggedInUser.LogUpdate == false) {
						return "";
					}
					break;
				case 4:
					if(loggedInUser.LogMultiUpdate == false) {
						return "";
					}
					break;
				case 5:
					if(loggedInUser.LogInsert == false) {
						return "";
					}
					break;
				case 6:
					if(loggedInUser.LogMultiInsert == false) {
						return "";
					}
					break;
				case 7:
					if(loggedInUser.LogDelete == false) {
						return "";
					}
					break;
				case 8:
					if(loggedInUser.LogMultiDelete == false) {
						return "";
					}
					break;
				case 9:
					if(loggedInUser.LogExport == false) {
						return "";
					}
					break;
				case 10:
					if(loggedInUser.LogPrint == false) {
						return "";
					}
					break;
			}
			SqlConnection sqlConnection = new SqlConnection();
			SqlDataReader sqlDataReader;
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string strSQL = "";
			string strIdReturn = "";
			try {
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				strSQL = "";
				// The type number and the timestamp are embedded as quoted literals; table, id and
				// user name are parameters. The new log row's identity is returned, or "" on a SQL
				// error.
				strSQL = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(" +
				"@TableName, " +
				"@TableID, '" +
				Convert.ToInt16(sqlTransactionType) + "', '" +
				ConvertToSqlDateTime(System.DateTime.Now) + "', " +
				"@UserName" +
				"); select @@identity as IdentityNo7";
				sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
				sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				sqlCommand.CommandText = String.Format(strSQL, this.Name);
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				string strTest = "";
				if(sqlDataReader.HasRows == true) {
					sqlDataReader.Read();
					strIdReturn = sqlDataReader["IdentityNo7"].ToString();
				}
			} catch(SqlException sqlException) {
				SqlExceptionError(sqlException);
				return "";
			} finally {
				sqlConnection.Close();
			}
			return strIdReturn;
		}
	}
	// End instance class
}
