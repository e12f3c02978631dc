/*
 * Builds invoice OCR payment references from customer data and an OCR profile, and writes log and
 * customer group rows, all through connections from databaseConnection2. XCreateOCR reads the
 * customer's numbers and then the active profile that matches the currency and the customer's
 * company. It pads or trims and orders up to three number parts, sizes a fill, hands assembly to
 * GetOCRwoModCheck, then may append a Luhn or mod-11 digit. Each database step opens the
 * connection, closes it in finally and sends a SqlException to SqlExceptionError. AddCustomerGroup
 * creates or reactivates CustomerGroupPost rows and records each through InsertLogEntry, which
 * writes only when the logged-in user's flag for that transaction type is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class Print : Form
	{
		/// <summary>
		/// Returns the OCR string, or "" when either query throws a SqlException. If no Customer
		/// row matches, the customer and organisation numbers stay "", so only the bill number can
		/// contribute digits.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			// One connection serves both queries; closing it in each finally is what allows the
			// second Open further down.
			SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
			string customerNumber = "";
			string organisationNumber = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlText = "";
				sqlText = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
				sqlCommand.CommandText = string.Format(sqlText, this.Name);
				sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// Only the first row is read; a missing row leaves both numbers as "".
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					customerNumber = sqlDataReader["CustomerNumber"].ToString();
					organisationNumber = sqlDataReader["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
			// These defaults apply when no profile row matches: only the bill number, in slot 1,
			// with no length fixing, a minimum length of 5, a maximum of 12, zero fill at the end
			// and no check digits.
			bool useCustomerNumber = false;
			bool useBillNumber = true;
			bool useOrganisationNumber = false;
			short customerNumberOrder = 0;
			short billNumberOrder = 1;
			short organisationNumberOrder = 0;
			bool fixCustomerNumberLength = false;
			bool fixBillNumberLength = false;
			bool fixOrganisationNumberLength = false;
			short customerNumberLength = 5;
			short billNumberLength = 5;
			short organisationNumberLength = 5;
			short lengthMin = 5;
			short lengthMax = 12;
			string startFill = "";
			string fill = "000000000000000";
			short fillPosition = 0;
			bool fillRandom = false;
			bool checkLength = false;
			bool checkModulus = false;
			short modulus = 0;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = connection;
				sqlCommand2.CommandType = CommandType.Text;
				string profileSql = "";
				string[] array = new string[5];
				array[0] = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = ";
				array[1] = "@currency";
				array[2] = " AND Customer.CustomerID = ";
				array[3] = "@customerID";
				array[4] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				// Profile, company and currency rows must all be active and linked through the
				// customer's CompanyID; when several profiles match, only the first row returned
				// is used.
				profileSql = string.Concat(array);
				sqlCommand2.CommandText = string.Format(profileSql, this.Name);
				sqlCommand2.Parameters.AddWithValue("@currency", currency ?? "");
				sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// Flags are parsed from text such as True or False and numbers from their text
					// form, so the columns must hold values these conversions accept.
					useCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
					useBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
					useOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
					customerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
					billNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
					organisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
					fixCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
					fixBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
					fixOrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
					customerNumberLength = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
					billNumberLength = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
					organisationNumberLength = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
					lengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
					lengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
					startFill = sqlDataReader["StartFill"].ToString();
					fill = sqlDataReader["Fill"].ToString();
					fillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
					fillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
					checkLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
					checkModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
					modulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
				}
			}
			catch (SqlException e2)
			{
				this.SqlExceptionError(e2);
				return "";
			}
			finally
			{
				connection.Close();
			}
			string ocrString1 = "";
			string ocrString2 = "";
			string ocrString3 = "";
			// A fixed length keeps the rightmost digits or left-pads with zeros. With length 5,
			// "1234567" becomes "34567" and "42" becomes "00042"; the bill and organisation
			// numbers below follow the same rule.
			if (fixCustomerNumberLength)
			{
				if (customerNumber.Length > customerNumberLength)
				{
					customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLength, customerNumberLength);
				}
				else if (customerNumber.Length < customerNumberLength)
				{
					customerNumber = new string('0', customerNumberLength - customerNumber.Length) + customerNumber;
				}
			}
			if (fixBillNumberLength)
			{
				if (billNumber.Length > billNumberLength)
				{
					billNumber = billNumber.Substring(billNumber.Length - billNumberLength, billNumberLength);
				}
				else if (billNumber.Length < billNumberLength)
				{
					billNumber = new string('0', billNumberLength - billNumber.Length) + billNumber;
				}
			}
			if (fixOrganisationNumberLength)
			{
				if (organisationNumber.Length > organisationNumberLength)
				{
					organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLength, organisationNumberLength);
				}
				else if (organisationNumber.Length < organisationNumberLength)
				{
					organisationNumber = new string('0', organisationNumberLength - organisationNumber.Length) + organisationNumber;
				}
			}
			// Slot order: the customer number is tested first, then the bill number, then the
			// organisation number, so when two parts share an order value the earlier one wins. A
			// part whose order is not 1, 2 or 3 is never placed.
			if (useCustomerNumber && customerNumberOrder == 1)
			{
				ocrString1 = customerNumber;
			}
			else if (useBillNumber && billNumberOrder == 1)
			{
				ocrString1 = billNumber;
			}
			else if (useOrganisationNumber && organisationNumberOrder == 1)
			{
				ocrString1 = organisationNumber;
			}
			if (useCustomerNumber && customerNumberOrder == 2)
			{
				ocrString2 = customerNumber;
			}
			else if (useBillNumber && billNumberOrder == 2)
			{
				ocrString2 = billNumber;
			}
			else if (useOrganisationNumber && organisationNumberOrder == 2)
			{
				ocrString2 = organisationNumber;
			}
			if (useCustomerNumber && customerNumberOrder == 3)
			{
				ocrString3 = customerNumber;
			}
			else if (useBillNumber && billNumberOrder == 3)
			{
				ocrString3 = billNumber;
			}
			else if (useOrganisationNumber && organisationNumberOrder == 3)
			{
				ocrString3 = organisationNumber;
			}
			// Each slot is filtered through GetIntFromString and blanked when CheckIntString
			// rejects it, so a rejected part adds nothing to the length count below.
			ocrString1 = this.GetIntFromString(ocrString1);
			ocrString2 = this.GetIntFromString(ocrString2);
			ocrString3 = this.GetIntFromString(ocrString3);
			if (!this.CheckIntString(ocrString1))
			{
				ocrString1 = "";
			}
			if (!this.CheckIntString(ocrString2))
			{
				ocrString2 = "";
			}
			if (!this.CheckIntString(ocrString3))
			{
				ocrString3 = "";
			}
			int numbersLength = ocrString2.Length + ocrString3.Length + ocrString1.Length;
			// ocrLength counts the start fill plus the placed parts; checkDigits reserves one
			// place for the length digit and one for the modulus digit.
			short ocrLength = (short)(startFill.Length + numbersLength);
			short checkDigits = (short)(checkLength ? 1 : 0);
			if (checkModulus)
			{
				checkDigits += 1;
			}
			// Fill tops the code up to lengthMin. Example: lengthMin 10, no start fill, parts
			// totalling 6 digits, both check flags set gives 10 - (2 + 6) = 2 fill characters.
			short fillLength = (short)(lengthMin - (short)(checkDigits + ocrLength));
			if (fillLength > 0)
			{
				if (!fillRandom)
				{
					// A fixed fill is extended with zeros when the profile's fill is too short,
					// otherwise cut to its first fillLength characters; the default fill with
					// length 2 gives "00".
					if (fillLength > fill.Length)
					{
						fill += new string('0', fillLength - fill.Length);
					}
					else
					{
						fill = fill.Substring(0, fillLength);
					}
				}
				else
				{
					fill = "";
					// Random fill appends one randNum.Next(0, 9) value per missing position,
					// fillLength values in all.
					for (short count = 0; count < fillLength; count++)
					{
						fill += this.randNum.Next(0, 9);
					}
				}
			}
			else
			{
				// When the parts already reach lengthMin, no fill is used at all.
				fill = "";
			}
			// Passing checkModulus lets GetOCRwoModCheck reserve one place for the check digit
			// added below.
			string ocr = this.GetOCRwoModCheck(startFill, ocrString1, ocrString2, ocrString3, lengthMax, fill, fillPosition, checkLength, checkModulus);
			if (checkModulus)
			{
				// Modulus 0 selects Luhn and 1 selects mod-11; any other value appends no check
				// digit, though a place was still reserved for it.
				if (modulus == 0)
				{
					ocr += this.GetLuhn(ocr);
				}
				else if (modulus == 1)
				{
					string modCheck = this.GetMod11(ocr);
					// An "X" result cannot be written as one digit, so one digit of the code is
					// changed and the check recomputed.
					if (modCheck == "X")
					{
						// With fill, the last fill digit is stepped (9 wraps to 0) and the code
						// rebuilt; true keeps the check-digit place reserved as in the first
						// build.
						if (fill.Length > 0)
						{
							short lastDigit = (short)(Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
							if (lastDigit > 9)
							{
								lastDigit = 0;
							}
							fill = fill.Substring(0, fill.Length - 1) + lastDigit;
							ocr = this.GetOCRwoModCheck(startFill, ocrString1, ocrString2, ocrString3, lengthMax, fill, fillPosition, checkLength, true);
						}
						else
						{
							// Without fill, the digit third from the end is stepped: "1234567"
							// becomes "1234667".
							short digit = (short)(Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
							if (digit > 9)
							{
								digit = 0;
							}
							ocr = ocr.Substring(0, ocr.Length - 3) + digit + ocr.Substring(ocr.Length - 2, 2);
						}
						// The check is recomputed once, on the altered string, and whatever it
						// returns is appended.
						modCheck = this.GetMod11(ocr);
					}
					ocr += modCheck;
				}
			}
			return ocr;
		}

		/// <summary>
		/// Assembles start fill, the three slots and the fill, then trims and may add the length
		/// digit. fillPosition 0 puts the fill last, 1 right after the start fill, 2 after slot 1
		/// and 3 after slot 2; any other value yields an empty result.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{
			string result = "";
			if (intFillPosition == 0)
			{
				result = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			}
			else if (intFillPosition == 1)
			{
				result = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
			}
			else if (intFillPosition == 2)
			{
				result = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
			}
			else if (intFillPosition == 3)
			{
				result = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
			}
			if (boolCheckLength)
			{
				// One place is held back for each check digit, so lengthMax 12 with both flags
				// leaves 10 characters before trimming.
				intLengthMax--;
			}
			if (boolCheckModulus)
			{
				intLengthMax--;
			}
			if (result.Length > (int)intLengthMax)
			{
				// Trimming keeps the leftmost characters, so the end of the code is what is lost.
				result = result.Substring(0, (int)intLengthMax);
			}
			if (boolCheckLength)
			{
				// num is the final length including the length digit and any modulus digit, and
				// only its last digit is appended. A 10-character result with both flags gives 12,
				// so "2" is added; lengths from 100000 upward add nothing.
				int num = result.Length + 1;
				if (boolCheckModulus)
				{
					num++;
				}
				if (num < 10)
				{
					short num2 = (short)num;
					result += num2;
				}
				else if (num < 100)
				{
					short num2 = (short)num;
					result += num2.ToString().Substring(1, 1);
				}
				else if (num < 1000)
				{
					short num2 = (short)num;
					result += num2.ToString().Substring(2, 1);
				}
				else if (num < 10000)
				{
					short num2 = (short)num;
					result += num2.ToString().Substring(3, 1);
				}
				else if (num < 100000)
				{
					short num2 = (short)num;
					result += num2.ToString().Substring(4, 1);
				}
			}
			return result;
		}

		/// <summary>
		/// Inserts a Log row stamped with the current time and user and returns its identity as
		/// text, or "" on a database error or when no row comes back.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
			string result = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				string sqlText = "";
				// The time is embedded as a literal from ConvertToSqlDateTime, while title, text
				// and user go in as parameters; the trailing select returns the identity created
				// by this insert.
				sqlText = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@title, @text, '" + this.ConvertToSqlDateTime(now) + "', @userName); select @@identity as IdentityNo5";
				sqlCommand.CommandText = string.Format(sqlText, this.Name);
				// Title is capped at 50 characters and text at 99999 before sending.
				sqlCommand.Parameters.AddWithValue("@title", LimitLength(title, 50));
				sqlCommand.Parameters.AddWithValue("@text", LimitLength(text, 99999));
				sqlCommand.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["IdentityNo5"].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
			return result;
		}

		/// <summary>
		/// Null becomes ""; longer values keep their first maxLength characters.
		/// LimitLength("abcdef", 3) returns "abc".
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if (value == null)
			{
				return "";
			}
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		/// <summary>
		/// Returns IDs of active customer groups. sqlString is appended verbatim after the Active
		/// test, so it must be valid SQL continuing that WHERE clause. The array has at least 10
		/// slots, grows by 10 through IncreaseStringArray when full, and on a database error holds
		/// whatever was read so far.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
			string[] array = new string[10];
			short num = 0;
			// Blank slots must be "" rather than null, because AddCustomerGroup stops at the first
			// "" entry.
			if (0 < array.Length)
			{
				do
				{
					array[(int)num] = "";
					num += 1;
				}
				while (num < array.Length);
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlText = "";
				sqlText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				sqlCommand.CommandText = string.Format(sqlText, this.Name);
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				int count = 0;
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						if (count >= array.Length)
						{
							array = this.IncreaseStringArray(array, 10);
						}
						array[count] = sqlDataReader["CustomerGroupID"].ToString();
						count++;
					}
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return array;
			}
			finally
			{
				connection.Close();
			}
			return array;
		}

		/// <summary>
		/// Looks up a CustomerGroupID by customer group name; "-1" means no customer group matched and "" means a
		/// database error.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlText = "";
				sqlText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
				sqlCommand.CommandText = string.Format(sqlText, this.Name);
				sqlCommand.Parameters.AddWithValue("@name", name ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// If several groups share the name, only the first returned row's ID is used.
					sqlDataReader.Read();
					text = sqlDataReader["CustomerGroupID"].ToString();
				}
				else
				{
					text = "-1";
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
			return text;
		}

		/// <summary>
		/// Links the customer to each group ID in order: the loop stops at the end of the array, at
		/// the first "" entry, or at once if customerID is "". A SqlException in any step ends the
		/// whole loop, leaving later groups unprocessed.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
				int num = 0;
				while (num < customerGroupID.Length && !(customerID == "") && !(customerGroupID[num] == ""))
				{
					string text = "";
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = connection;
						sqlCommand.CommandType = CommandType.Text;
						string selectSql = "";
						string[] array = new string[4];
						array[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = ";
						array[1] = "@customerGroupID";
						array[2] = " AND CustomerID = ";
						array[3] = "@customerID";
						selectSql = string.Concat(array);
						sqlCommand.CommandText = string.Format(selectSql, this.Name);
						sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[num] ?? "");
						sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
						// Each of the three commands reopens the same connection, which relies on
						// the preceding finally having closed it.
						connection.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							sqlDataReader.Read();
							text = sqlDataReader["CustomerGroupPostID"].ToString();
						}
					}
					catch (SqlException e)
					{
						this.SqlExceptionError(e);
						break;
					}
					finally
					{
						connection.Close();
					}
					// No existing CustomerGroupPost row: a new active one is inserted; its
					// identity is read but not returned.
					if (text == "")
					{
						try
						{
							SqlCommand sqlCommand2 = new SqlCommand();
							sqlCommand2.Connection = connection;
							sqlCommand2.CommandType = CommandType.Text;
							string insertSql = "";
							string[] array2 = new string[6];
							array2[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
							array2[1] = "True', ";
							array2[2] = "@customerGroupID";
							array2[3] = ", ";
							array2[4] = "@customerID";
							array2[5] = "); select @@identity as IdentityNo6";
							insertSql = string.Concat(array2);
							sqlCommand2.CommandText = string.Format(insertSql, this.Name);
							sqlCommand2.Parameters.AddWithValue("@customerGroupID", customerGroupID[num] ?? "");
							sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
							connection.Open();
							SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
							string identity = "";
							if (sqlDataReader2.HasRows)
							{
								sqlDataReader2.Read();
								identity = sqlDataReader2["IdentityNo6"].ToString();
							}
						}
						catch (SqlException e2)
						{
							this.SqlExceptionError(e2);
							break;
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
							SqlCommand sqlCommand3 = new SqlCommand();
							sqlCommand3.Connection = connection;
							sqlCommand3.CommandType = CommandType.Text;
							string updateSql = "";
							// An existing row is set active whatever its current state, so
							// re-adding a group never creates a duplicate.
							updateSql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
							sqlCommand3.CommandText = string.Format(updateSql, this.Name);
							sqlCommand3.Parameters.AddWithValue("@customerGroupPostID", text);
							connection.Open();
							int affectedByUpdateQuery = sqlCommand3.ExecuteNonQuery();
						}
						catch (SqlException e3)
						{
							this.SqlExceptionError(e3);
							break;
						}
						finally
						{
							connection.Close();
						}
					}
					// Every processed group is logged as an Update on the Customer table, on both
					// the insert and the update path.
					this.InsertLogEntry(Print.SqlTransactionType.Update, "Customer", customerID);
					num++;
				}
			}
		}

		/// <summary>
		/// Writes a SqlTransactionLog row when the user's matching log flag allows it and returns
		/// its identity, or "" when logging is switched off or the insert fails. An empty id is
		/// stored as "-1".
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if (id == "")
			{
				id = "-1";
			}
			// The enum's numeric value selects the flag: 1 to 10 map to the user's Log properties
			// in the order below, and any other value is always logged.
			short transactionType = Convert.ToInt16(sqlTransactionType);
			bool writeLog;
			if (transactionType == 1)
			{
				writeLog = this.loggedInUser.LogSelect;
			}
			else if (transactionType == 2)
			{
				writeLog = this.loggedInUser.LogMultiSelect;
			}
			else if (transactionType == 3)
			{
				writeLog = this.loggedInUser.LogUpdate;
			}
			else if (transactionType == 4)
			{
				writeLog = this.loggedInUser.LogMultiUpdate;
			}
			else if (transactionType == 5)
			{
				writeLog = this.loggedInUser.LogInsert;
			}
			else if (transactionType == 6)
			{
				writeLog = this.loggedInUser.LogMultiInsert;
			}
			else if (transactionType == 7)
			{
				writeLog = this.loggedInUser.LogDelete;
			}
			else if (transactionType == 8)
			{
				writeLog = this.loggedInUser.LogMultiDelete;
			}
			else if (transactionType == 9)
			{
				writeLog = this.loggedInUser.LogExport;
			}
			else if (transactionType == 10)
			{
				writeLog = this.loggedInUser.LogPrint;
			}
			else
			{
				writeLog = true;
			}
			if (!writeLog)
			{
				return "";
			}
			SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
			string result = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlText = "";
				// Transaction type and timestamp are embedded as literals; table name, id and user
				// name are passed as parameters.
				sqlText = string.Concat(new string[]
				{
					"INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(",
					"@tableName",
					", ",
					"@tableID",
					", '",
					transactionType.ToString(),
					"', '",
					this.ConvertToSqlDateTime(DateTime.Now),
					"', ",
					"@userName",
					"); select @@identity as IdentityNo7"
				});
				sqlCommand.CommandText = string.Format(sqlText, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableName", table ?? "");
				sqlCommand.Parameters.AddWithValue("@tableID", id ?? "");
				sqlCommand.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["IdentityNo7"].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return "";
			}
			finally
			{
				connection.Close();
			}
			return result;
		}
	}
}
