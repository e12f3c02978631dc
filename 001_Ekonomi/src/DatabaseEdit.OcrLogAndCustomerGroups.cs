/*
 * Builds OCR payment reference strings and maintains log, audit and customer-group rows.
 * XCreateOCR reads the customer's numbers and the active OCR profile for the customer's company
 * and currency. It then normalises and orders up to three number parts, sizes a fill, and lets
 * GetOCRwoModCheck assemble and truncate the result before a Luhn or modulus-11 check is appended.
 * Each database method opens the connection from ConnectToDatabase per command and closes it in
 * finally, reports SqlException through SqlExceptionError and returns an empty result.
 * GetCustomerGroup yields the empty-string-terminated ID array that AddCustomerGroup consumes, and
 * AddCustomerGroup audits each change through InsertLogEntry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class DatabaseEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns the OCR reference for a bill, or an empty string if either query raises
		/// SqlException; a customer or profile that is not found falls back to the defaults set
		/// below rather than failing.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			bool boolTrue = true;
			
			SqlDataReader reader;
			
			// Stay empty when no Customer row matches, so the customer and organisation parts then
			// contribute nothing unless length padding fills them with zeros.
			string customerNumberString = "";
			string organisationNumberString = "";
			
			SqlConnection connection = new SqlConnection();
			
			// The same connection object serves both queries; each finally block closes it so the
			// next Open succeeds, since opening an already open SqlConnection throws.
			connection = ConnectToDatabase(databaseConnection2);
			
			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = connection;
				command1.CommandType = CommandType.Text;
				string tempSql = "";
				tempSql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
				// String.Format leaves the text unchanged here because it contains no {0}
				// placeholder.
				command1.CommandText = String.Format(tempSql, this.Name);
				command1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				
				connection.Open();
				reader = command1.ExecuteReader();
				// Only the first matching row is read; CustomerID is expected to identify one
				// customer.
				if (reader.HasRows == true)
				{
					reader.Read();
					customerNumberString = reader["CustomerNumber"].ToString();
					organisationNumberString = reader["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
			
			// Defaults used when no active profile matches: the bill number alone in slot 1, no
			// length normalisation, minimum 5 and maximum 12 characters, a zero fill appended at
			// the end, and no check digits.
			bool boolCustomerNumber = false;
			bool boolBillNumber = true;
			bool boolOrganizationNumber = false;
			short shortCustomerNumberOrder = 0;
			short shortBillNumberOrder = 1;
			short shortOrganizationNumberOrder = 0;
			bool boolCustomerNumberLength = false;
			bool boolBillNumberLength = false;
			bool boolOrganizationNumberLength = false;
			short shortCustomerNumberLength = 5;
			short shortBillNumberLength = 5;
			short shortOrganizationNumberLength = 5;
			short shortLengthMin = 5;
			short shortLengthMax = 12;
			string ocrStartFill = "";
			string ocrFill = "000000000000000";
			short shortFillPosition = 0;
			bool boolFillRandom = false;
			bool boolCheckLength = false;
			bool boolCheckModulus = false;
			short shortModulus = 0;
			string ocr;
			string modCheck;
			
			
			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = connection;
				command1.CommandType = CommandType.Text;
				string tempSql = "";
				// Joins the profile to its company and currency links so that only a profile
				// active for the customer's company and the given currency is picked; if several
				// match, the first row returned wins.
				tempSql = "SELECT " +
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
					"WHERE " +
					" OCRProfile.Active = 'True' " +
					"AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID" +
					" AND OCRProfileCompany.Active = 'True' " +
					"AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID" +
					" AND OCRProfileCurrency.Active = 'True' " +
					"AND OCRProfileCurrency.Currency = @Currency " +
					"AND Customer.CustomerID = @CustomerID " +
					"AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				command1.CommandText = String.Format(tempSql, this.Name);
				command1.Parameters.AddWithValue("@Currency", currency ?? "");
				command1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				
				connection.Open();
				reader = command1.ExecuteReader();
				if (reader.HasRows == true)
				{
					reader.Read();
					boolCustomerNumber = Convert.ToBoolean(reader["CustomerNumber"].ToString());
					boolBillNumber = Convert.ToBoolean(reader["BillNumber"].ToString());
					boolOrganizationNumber = Convert.ToBoolean(reader["OrganisationNumber"].ToString());
					shortCustomerNumberOrder = Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
					shortBillNumberOrder = Convert.ToInt16(reader["BillNumberOrder"].ToString());
					shortOrganizationNumberOrder = Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());
					boolCustomerNumberLength = Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
					boolBillNumberLength = Convert.ToBoolean(reader["BillNumberLength"].ToString());
					boolOrganizationNumberLength = Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
					shortCustomerNumberLength = Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
					shortBillNumberLength = Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
					shortOrganizationNumberLength = Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
					shortLengthMin = Convert.ToInt16(reader["LengthMin"].ToString());
					shortLengthMax = Convert.ToInt16(reader["LengthMax"].ToString());
					ocrStartFill = reader["StartFill"].ToString();
					ocrFill = reader["Fill"].ToString();
					shortFillPosition = Convert.ToInt16(reader["FillPosition"].ToString());
					boolFillRandom = Convert.ToBoolean(reader["FillRandom"].ToString());
					boolCheckLength = Convert.ToBoolean(reader["CheckLength"].ToString());
					boolCheckModulus = Convert.ToBoolean(reader["CheckModulus"].ToString());
					shortModulus = Convert.ToInt16(reader["Modulus"].ToString());
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
			
			string tempStringInt1 = "";
			string tempStringInt2 = "";
			string tempStringInt3 = "";
			
			// With length fixing on, a longer value keeps its rightmost digits and a shorter one
			// is left-padded with zeros. Example with length 5: "1234567" becomes "34567" and "42"
			// becomes "00042".
			if (boolCustomerNumberLength == boolTrue)
			{
				if (customerNumberString.Length > shortCustomerNumberLength)
				{
					customerNumberString = customerNumberString.Substring(customerNumberString.Length - shortCustomerNumberLength, shortCustomerNumberLength);
				}
				else if (customerNumberString.Length < shortCustomerNumberLength)
				{
					string tempString = "";
					short tempInt = 0;
					if ((0 < shortCustomerNumberLength - customerNumberString.Length))
					{
						do
						{
							tempString = tempString + "0";
							tempInt = (short) (tempInt + 1);
						}
						while ((tempInt < shortCustomerNumberLength - customerNumberString.Length));
					}
					customerNumberString = tempString + customerNumberString;
				}
			}
			if (boolBillNumberLength == boolTrue)
			{
				if (billNumber.Length > shortBillNumberLength)
				{
					billNumber = billNumber.Substring(billNumber.Length - shortBillNumberLength, shortBillNumberLength);
				}
				else if (billNumber.Length < shortBillNumberLength)
				{
					string tempString = "";
					short tempInt = 0;
					if ((0 < shortBillNumberLength - billNumber.Length))
					{
						do
						{
							tempString = tempString + "0";
							tempInt = (short) (tempInt + 1);
						}
						while ((tempInt < shortBillNumberLength - billNumber.Length));
					}
					billNumber = tempString + billNumber;
				}
			}
			if (boolOrganizationNumberLength == boolTrue)
			{
				if (organisationNumberString.Length > shortOrganizationNumberLength)
				{
					organisationNumberString = organisationNumberString.Substring(organisationNumberString.Length - shortOrganizationNumberLength, shortOrganizationNumberLength);
				}
				else if (organisationNumberString.Length < shortOrganizationNumberLength)
				{
					string tempString = "";
					short tempInt = 0;
					if ((0 < shortOrganizationNumberLength - organisationNumberString.Length))
					{
						do
						{
							tempString = tempString + "0";
							tempInt = (short) (tempInt + 1);
						}
						while ((tempInt < shortOrganizationNumberLength - organisationNumberString.Length));
					}
					organisationNumberString = tempString + organisationNumberString;
				}
			}
			// Each of the three slots takes the first enabled part whose order equals the slot
			// number, testing customer number, then bill number, then organisation number; a slot
			// that no part claims stays empty.
			if ((boolCustomerNumber == boolTrue) && (shortCustomerNumberOrder == 1))
			{
				tempStringInt1 = customerNumberString;
			}
			else if ((boolBillNumber == boolTrue) && (shortBillNumberOrder == 1))
			{
				tempStringInt1 = billNumber;
			}
			else if ((boolOrganizationNumber == boolTrue) && (shortOrganizationNumberOrder == 1))
			{
				tempStringInt1 = organisationNumberString;
			}
			
			if ((boolCustomerNumber == boolTrue) && (shortCustomerNumberOrder == 2))
			{
				tempStringInt2 = customerNumberString;
			}
			else if ((boolBillNumber == boolTrue) && (shortBillNumberOrder == 2))
			{
				tempStringInt2 = billNumber;
			}
			else if ((boolOrganizationNumber == boolTrue) && (shortOrganizationNumberOrder == 2))
			{
				tempStringInt2 = organisationNumberString;
			}
			
			if ((boolCustomerNumber == boolTrue) && (shortCustomerNumberOrder == 3))
			{
				tempStringInt3 = customerNumberString;
			}
			else if ((boolBillNumber == boolTrue) && (shortBillNumberOrder == 3))
			{
				tempStringInt3 = billNumber;
			}
			else if ((boolOrganizationNumber == boolTrue) && (shortOrganizationNumberOrder == 3))
			{
				tempStringInt3 = organisationNumberString;
			}
			
			// Each slot passes through GetIntFromString, and any slot that CheckIntString rejects
			// is dropped to an empty string rather than aborting the reference.
			tempStringInt1 = GetIntFromString(tempStringInt1);
			tempStringInt2 = GetIntFromString(tempStringInt2);
			tempStringInt3 = GetIntFromString(tempStringInt3);
			
			
			if (this.CheckIntString(tempStringInt1) == false)
			{
				tempStringInt1 = "";
			}
			if (this.CheckIntString(tempStringInt2) == false)
			{
				tempStringInt2 = "";
			}
			if (this.CheckIntString(tempStringInt3) == false)
			{
				tempStringInt3 = "";
			}
			
			// Content length before fill and check digits: the start fill plus the three slots.
			int lengthOverall = (tempStringInt2.Length + tempStringInt3.Length + tempStringInt1.Length);
			
			short lengthCheck = (short) (ocrStartFill.Length + lengthOverall);
							
			//Check for overall lenght
			short checkingLength = 0;
			if (boolCheckLength == boolTrue)
			{
				checkingLength = 1;
			}
			
			if (boolCheckModulus == boolTrue)
			{
				checkingLength++;
			}
			
			
			// Fill needed to reach the minimum. Example: LengthMin 10, no start fill, slots
			// totalling 5 characters and both checks on gives 10 - (2 + 5) = 3 fill characters.
			short shortLengthFill = (short) (shortLengthMin - (checkingLength + lengthCheck));
			
			
			if (shortLengthFill > 0)
			{
				if (boolFillRandom == false)
				{
					// A fixed fill shorter than needed is extended with trailing zeros; otherwise
					// only its leading characters are kept. With the default fill and 3 needed,
					// the result is "000".
					if (shortLengthFill > ocrFill.Length)
					{
						short fillCount = (short) (shortLengthFill - ocrFill.Length);
						short tempInt = 0;
						if ((0 < fillCount))
						{
							do
							{
								ocrFill = ocrFill + "0";
								tempInt = (short) (tempInt + 1);
							}
							while ((tempInt < fillCount));
						}
					}
					else
					{
						ocrFill = ocrFill.Substring(0, shortLengthFill);
					}
				}
				else
				{
					// Random fill replaces the profile fill entirely with one randNum.Next(0, 9)
					// value per needed character.
					ocrFill = "";
					short tempInt = 0;
					if (0 < shortLengthFill)
					{
						do
						{
							int randNr = randNum.Next(0, 9);
							ocrFill = ocrFill + randNr;
							tempInt = (short) (tempInt + 1);
						}
						while ((tempInt < shortLengthFill));
					}
				}
			}
			else
			{
				// Content already meets the minimum, so no fill is inserted.
				ocrFill = "";
			}
			
			// The mod-check flag is passed so GetOCRwoModCheck reserves a character for the check
			// digit appended below.
			ocr = GetOCRwoModCheck(ocrStartFill, tempStringInt1, tempStringInt2, tempStringInt3, shortLengthMax, ocrFill, shortFillPosition, boolCheckLength, boolCheckModulus);
			
			if (boolCheckModulus == boolTrue)
			{
				// Modulus 0 selects GetLuhn and modulus 1 selects GetMod11; any other value leaves
				// the reference without a check digit even though a character was reserved for it.
				if (shortModulus == 0)
				{
					ocr = ocr + GetLuhn(ocr);
				}
				else if (shortModulus == 1)
				{
					modCheck = GetMod11(ocr);
					// When GetMod11 returns "X", one digit is bumped by 1 (9 wraps to 0) so the
					// recomputed check comes out different; a fill digit is preferred, otherwise
					// the character third from the end of the reference is changed.
					if (modCheck == "X")
					{
						if (ocrFill.Length > 0)
						{
							// Taking the last fill character through Convert.ToInt16 assumes it is
							// a digit; a non-digit there throws FormatException, which is not
							// caught here.
							short modInt = (short) (Convert.ToInt16((ocrFill).Substring(ocrFill.Length - 1, 1)) + 1);
							if (modInt > 9)
							{
								modInt = 0;
							}
							ocrFill = ocrFill.Substring(0, ocrFill.Length - 1) + modInt;
							
							// Rebuilding from the altered fill also recomputes the length digit so
							// it still matches the new reference.
							ocr = GetOCRwoModCheck(ocrStartFill, tempStringInt1, tempStringInt2, tempStringInt3, shortLengthMax, ocrFill, shortFillPosition, boolCheckLength, true);
						}
						else
						{
							short modInt = (short) (Convert.ToInt16((ocr).Substring(ocr.Length - 3, 1)) + 1);
							if (modInt > 9)
							{
								modInt = 0;
							}
							ocr = ocr.Substring(0, ocr.Length - 3) + modInt + ocr.Substring(ocr.Length - 2, 2);
						}
						// The check is recomputed once on the adjusted reference and appended as
						// returned.
						modCheck = GetMod11(ocr);
					}
					ocr = ocr + modCheck;
				}
			}
			return ocr;
		}
		
		/// <summary>
		/// Places the fill by position (0 at the end, 1 after the start fill, 2 between slots 1 and
		/// 2, 3 between slots 2 and 3), truncates to the maximum minus reserved check characters
		/// and appends the length digit if asked. Any other fill position yields an empty reference
		/// before the length digit.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{
			string ocr = "";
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
			
			// Each enabled check digit reserves one character of the maximum. Example: maximum 12
			// with both checks leaves at most 10 characters of content.
			if (boolCheckLength == true)
			{
				intLengthMax = (short) (intLengthMax - 1);
			}
			
			if (boolCheckModulus == true)
			{
				intLengthMax = (short) (intLengthMax - 1);
			}
			
			// Truncation keeps the leftmost characters, so trailing slots or an end-positioned
			// fill are cut first.
			if (ocr.Length > intLengthMax)
			{
				ocr = ocr.Substring(0, intLengthMax);
			}
			Debug.WriteLine("12345 ocr: " + ocr);
			if (boolCheckLength == true)
			{
				// The length digit describes the final length, counting itself and the later
				// modulus digit. Example: 10 characters of content with both checks gives 12, and
				// only its last digit, 2, is appended.
				short tempInt1 = (short) (ocr.Length + 1);
				if (boolCheckModulus == true)
				{
					tempInt1 = (short) (tempInt1 + 1);
				}
				if (tempInt1 < 10)
				{
					short tempInt = tempInt1;
					ocr = ocr + tempInt;
				}
				else if (tempInt1 < 100)
				{
					short tempInt = tempInt1;
					// For two-, three-, four- or five-digit totals the chosen index is always the
					// last character, so the appended value is the total modulo 10.
					ocr = ocr + tempInt.ToString().Substring(1, 1);
				}
				else if (tempInt1 < 1000)
				{
					short tempInt = tempInt1;
					ocr = ocr + tempInt.ToString().Substring(2, 1);
				}
				else if (tempInt1 < 10000)
				{
					short tempInt = tempInt1;
					ocr = ocr + tempInt.ToString().Substring(3, 1);
				}
				else if (tempInt1 < 100000)
				{
					short tempInt = tempInt1;
					ocr = ocr + tempInt.ToString().Substring(4, 1);
				}
			}
			
			return ocr;
		}
		
		/// <summary>
		/// Writes one row to the Log table stamped with the current time and the logged-in user,
		/// returning the new row's identity as a string, or an empty string when no row comes back
		/// or SqlException is raised.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			
			SqlConnection connection = new SqlConnection();
			
			connection = ConnectToDatabase(databaseConnection2);
			
			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = connection;
				command1.CommandType = CommandType.Text;
				DateTime logNow = System.DateTime.Now;
				DateTime logDateTime = logNow;
				string tempSql = "";
				// Title and text are embedded through ProperSqlString with limits 50 and 99999,
				// while the user name goes in as a parameter.
				tempSql = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('" +
					ProperSqlString(title, 50) + "', '" +
					ProperSqlString(text, 99999) + "', '" +
					ConvertToSqlDateTime(logNow) + "', " +
					"@UserCreated" + 
					"); select @@identity as IdentityNo5";
				command1.CommandText = String.Format(tempSql, this.Name);
				command1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				
				connection.Open();
				SqlDataReader reader = command1.ExecuteReader();
				string strTemp = "";
				string strIdentityNr = "";
				if (reader.HasRows == true)
				{
					reader.Read();
					strIdentityNr = reader["IdentityNo5"].ToString();
				}
				return strIdentityNr;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
		}
		
		
		/// <summary>
		/// Returns IDs of active customer groups, further restricted by sqlString, which is
		/// appended straight after the Active test, so it must begin with a clause such as AND or
		/// ORDER BY, or be empty.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			
			
			SqlConnection connection = new SqlConnection();
			
			connection = ConnectToDatabase(databaseConnection2);
			
			// Starts with ten empty strings; unused slots stay empty, and AddCustomerGroup stops
			// at the first empty entry, so that marks the end of the list.
			string[] customerGroupIDStrings = new string[10];
			short tempInt = 0;
			if (tempInt < customerGroupIDStrings.Length)
			{
				
				do
				{
					
					customerGroupIDStrings[tempInt] = "";
					tempInt = (short) (tempInt + 1);
				}
				while (tempInt < customerGroupIDStrings.Length);
			}
			
			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = connection;
				command1.CommandType = CommandType.Text;
				string tempSql = "";
				tempSql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				command1.CommandText = String.Format(tempSql, this.Name);
				
				connection.Open();
				SqlDataReader reader = command1.ExecuteReader();
				int count = 0;
				if (reader.HasRows == true)
				{
					while (reader.Read() == true)
					{
						// When full, the array is grown through IncreaseStringArray with 10 as its
						// second argument before the next ID is stored.
						if (count >= customerGroupIDStrings.Length)
						{
							customerGroupIDStrings = this.IncreaseStringArray(customerGroupIDStrings, 10);
						}
						customerGroupIDStrings[count] = reader["CustomerGroupID"].ToString();
						count = count + 1;
					}
				}
				return customerGroupIDStrings;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				// On SqlException the IDs read so far are still returned, padded with empty
				// strings.
				return customerGroupIDStrings;
			}
			finally
			{
				connection.Close();
			}
		}
		
		/// <summary>
		/// Returns the ID of the group with the given name, "-1" when none exists and an empty
		/// string when SqlException is raised, so callers can tell a missing group from a failed
		/// query.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			
			SqlConnection connection = new SqlConnection();
			
			connection = ConnectToDatabase(databaseConnection2);
			string ID = "";
			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = connection;
				command1.CommandType = CommandType.Text;
				string tempSql = "";
				tempSql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
				command1.CommandText = String.Format(tempSql, this.Name);
				command1.Parameters.AddWithValue("@Name", name ?? "");
				
				connection.Open();
				SqlDataReader reader = command1.ExecuteReader();
				if (reader.HasRows == true)
				{
					reader.Read();
					ID = reader["CustomerGroupID"].ToString();
				}
				else
				{
					ID = "-1";
				}
				return ID;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
		}
		
		/// <summary>
		/// Links a customer to each group in the array, stopping at the array's end or the first
		/// empty ID, and doing nothing for a null array or an empty customerID.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				
				SqlConnection connection = new SqlConnection();
				
				connection = ConnectToDatabase(databaseConnection2);
				
				int tempInt = 0;
				// The empty-string checks follow the convention of GetCustomerGroup, whose unused
				// slots are empty strings.
				while ( (tempInt < customerGroupID.Length) && (customerID != "") && (customerGroupID[tempInt] != "") )
				{
					string tempID = "";
					
					try
					{
						SqlCommand command1 = new SqlCommand();
						command1.Connection = connection;
						command1.CommandType = CommandType.Text;
						string tempSql = "";
						// Looks for an existing link first so that a customer is never given a
						// second row for the same group.
						tempSql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
							" CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
						command1.CommandText = String.Format(tempSql, this.Name);
						command1.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[tempInt] ?? "");
						command1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						
						connection.Open();
						SqlDataReader reader = command1.ExecuteReader();
						
						if (reader.HasRows == true)
						{
							reader.Read();
							tempID = reader["CustomerGroupPostID"].ToString();
							
						}
					}
					catch (SqlException e)
					{
						// Returning on SqlException leaves the groups already handled committed
						// and skips the rest, since each step runs as its own command without a
						// transaction.
						SqlExceptionError(e);
						return;
					}
					finally
					{
						connection.Close();
					}
					
					
					// No existing link means a new active row is inserted; otherwise the existing
					// row is reactivated, so linking is idempotent.
					if (tempID == "")
					{
						
						try
						{
							SqlCommand command2 = new SqlCommand();
							command2.Connection = connection;
							command2.CommandType = CommandType.Text;
							string tempSqlInsert = "";
							
							tempSqlInsert = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" +
								"True', " +
								"@CustomerGroupID, " +
								"@CustomerID" + 
								"); select @@identity as IdentityNo6";
							
							command2.CommandText = String.Format(tempSqlInsert, this.Name);
							command2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[tempInt] ?? "");
							command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							
							connection.Open();
							SqlDataReader temp = command2.ExecuteReader();
							string strIdentityNr = "";
							if (temp.HasRows == true)
							{
								temp.Read();
								strIdentityNr = temp["IdentityNo6"].ToString();
							}
							
							
						}
						catch(SqlException e)
						{
							SqlExceptionError(e);
							return;
						}
						finally
						{
							connection.Close();
						}
					}
					else
					{
						try
						{
							SqlCommand command2 = new SqlCommand();
							command2.Connection = connection;
							command2.CommandType = CommandType.Text;
							string tempSqlUpdate = "";
							
							tempSqlUpdate = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							
							command2.CommandText = String.Format(tempSqlUpdate, this.Name);
							command2.Parameters.AddWithValue("@CustomerGroupPostID", tempID);
							connection.Open();
							int intUpdated = command2.ExecuteNonQuery();
							
						}
						catch(SqlException e)
						{
							SqlExceptionError(e);
							return;
						}
						finally
						{
							connection.Close();
						}
					}
					
					// An audit entry for the customer is written once per processed group, whether
					// the link was inserted or reactivated.
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
					
					tempInt++;
				}
			}
		}
		
		
		
		/// <summary>
		/// Writes an audit row when the logged-in user's flag for the operation kind is set and
		/// returns its identity, or returns an empty string when the entry is skipped or
		/// SqlException is raised.
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			// An empty ID is recorded as "-1" so the row always carries a value.
			if (id == "")
			{
				id = "-1";
			}
			// Enum values 1 to 10 map to the user's Select, MultiSelect, Update, MultiUpdate,
			// Insert, MultiInsert, Delete, MultiDelete, Export and Print flags; any value below 1
			// or above 10 is always logged.
			if ( 
				((Convert.ToInt16(sqlTransactionType) == 1) && (loggedInUser.LogSelect == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 2) && (loggedInUser.LogMultiSelect == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 3) && (loggedInUser.LogUpdate == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 4) && (loggedInUser.LogMultiUpdate == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 5) && (loggedInUser.LogInsert == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 6) && (loggedInUser.LogMultiInsert == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 7) && (loggedInUser.LogDelete == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 8) && (loggedInUser.LogMultiDelete == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 9) && (loggedInUser.LogExport == true)) ||
				((Convert.ToInt16(sqlTransactionType) == 10) && (loggedInUser.LogPrint == true)) ||
				(Convert.ToInt16(sqlTransactionType) < 1) ||
				(Convert.ToInt16(sqlTransactionType) > 10)
			  )
			{
			Debug.WriteLine("\n");
			Debug.WriteLine("InsertLogEntry - Insert log entry behöver loggas för: " + table);
			Debug.WriteLine("InsertLogEntry - TableName: " + table);
			Debug.WriteLine("InsertLogEntry - TableID: " + id);
			Debug.WriteLine("InsertLogEntry - SqlTransactionType: " + sqlTransactionType);
			Debug.WriteLine("\n");
			}
			else
			{
				Debug.WriteLine("InsertLogEntry - Insert log entry behöver INTE loggas för: " + table);
				return "";	
			}
			
			
			string tempString = "";
			SqlConnection connection = new SqlConnection();
			
			connection = ConnectToDatabase(databaseConnection2);
			

			
			
			try
			{
				SqlCommand command1 = new SqlCommand();
				command1.Connection = connection;
				command1.CommandType = CommandType.Text;
				tempString = "";
				
				// The transaction-type code is embedded as a quoted numeric literal; table name,
				// ID and user name are bound as parameters.
				tempString = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(" +
					"@TableName, " +
					"@TableID, '" +
					Convert.ToInt16(sqlTransactionType) + "', '" +
					ConvertToSqlDateTime(System.DateTime.Now) + "', " +
					"@UserName" +
					"); select @@identity as IdentityNo7";
				
				command1.CommandText = String.Format(tempString, this.Name);
				command1.Parameters.AddWithValue("@TableName", table ?? "");
				command1.Parameters.AddWithValue("@TableID", id ?? "");
				command1.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				
				connection.Open();
				SqlDataReader reader = command1.ExecuteReader();
				string strIdentityNr = "";
				string strTemp = "";
				if (reader.HasRows == true)
				{
					reader.Read();
					strIdentityNr = reader["IdentityNo7"].ToString();
				}
				
				return strIdentityNr;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
		}
	}
}
