/*
 * Builds OCR payment reference strings from a customer's numbers and an OCR profile tied to the
 * customer's company and the bill currency, and also keeps log and customer-group records.
 * XCreateOCR reads the customer and then the profile. It trims or pads each number, orders the
 * numbers into up to three slots and works out a fill, then calls GetOCRwoModCheck to assemble and
 * cap the string before a Luhn or Mod11 digit is appended. Every other method opens a connection
 * from ConnectToDatabase(databaseConnection2), runs parameterized commands and closes it in
 * finally, reporting SqlException through SqlExceptionError and returning an empty or partial
 * result. AddCustomerGroup consumes the array GetCustomerGroup returns and calls InsertLogEntry,
 * which checks the logged-in user's log flags before writing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO.Ports;
using BarcodeLib;
using System.IO.Compression;

namespace Ekonomi
{
	public partial class NoteFollowUp : Form
	{
		/// <summary>
		/// Returns the OCR string for one bill, or "" when either query raises SqlException.
		/// Example with the defaults (no profile row): bill "42" gets no length rule and sits in
		/// slot 1, assuming GetIntFromString and CheckIntString keep it. The fill length is then 5
		/// - 2 = 3, the fill is "000", and the result is "42000".
		/// </summary>
		string XCreateOCR(string billNumber, string currency, string customerID)
		{
			bool boolTrue = true;
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlDataReader reader;
			var tmpCustomerNumber = "";
			var tmpOrganisationNumber = "";
			var tmpOCRString1 = "";
			var tmpOCRString2 = "";
			var tmpOCRString3 = "";

			// The same connection object serves both queries. Each finally closes it so the next
			// Open succeeds, because opening an SqlConnection that is already open throws.
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			tmpOrganisationNumber = "";
			tmpCustomerNumber = tmpOrganisationNumber;
			tmpOCRString1 = tmpOrganisationNumber;

			try
			{
				using (var cmd2 = new SqlCommand())
				{
					cmd2.Connection = sqlConnection1;
					cmd2.CommandType = CommandType.Text;
					string sqlString2 = "";
					sqlString2 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
					// string.Format finds no placeholders in this text, so the query is used
					// unchanged.
					cmd2.CommandText = string.Format(sqlString2, Name);
					cmd2.Parameters.AddWithValue("@customerID", customerID ?? "");
					sqlConnection1.Open();
					reader = cmd2.ExecuteReader();
					// When no customer matches, both numbers stay empty.
					if ((reader.HasRows))
					{
						reader.Read();
						tmpCustomerNumber = reader["CustomerNumber"].ToString();
						tmpOrganisationNumber = reader["OrganisationNumber"].ToString();
					}
				}
			}
			catch (SqlException exception1)
			{
				SqlExceptionError(exception1);
				return "";
			}
			finally
			{
				sqlConnection1.Close();
			}

			// These defaults apply when no active profile matches: only the bill number, in slot
			// 1, with no length rules, minimum length 5, maximum 12, zero fill after the numbers,
			// and no check digits.
			var tmpOCRCustomerNumber = false;
			var tmpOCRBillNumber = true;
			var tmpOCROrganisationNumber = false;

			var tmpCustomerNumberPos = 0;
			var tmpBillNumberPos = 1;
			var tmpOrganisationNumberPos = 0;

			var tmpCustomerNumberLength = false;
			var tmpBillNumberLength = false;
			var tmpOrganisationNumberLength = false;
			int tmpCustomerNumberLengthInt = 5;
			int tmpBillNumberLengthInt = 5;
			var tmpOrganisationNumberLengthInt = 5;
			int tmpLengthMin = 5;
			short tmpLengthMax = 12;
			var tmpStartFill = "";
			var tmpFill = "000000000000000";
			short tmpFillPosition = 0;
			var tmpFillRandom = false;
			var tmpCheckLength = false;
			var tmpCheckModulus = false;
			var tmpModulus = 0;

			try
			{
				using (var cmd1 = new SqlCommand())
				{
					cmd1.Connection = sqlConnection1;
					cmd1.CommandType = CommandType.Text;
					string sqlString1 = "";
					// Finds an active profile that is linked through an active company row to the
					// customer's CompanyID and is active for the currency. Only the first returned
					// row is read.
					sqlString1 = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber," +
						"OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder," +
						"OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength," +
						"OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt," +
						"OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition," +
						"OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus " +
						"FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  " +
						"OCRProfile.Active = 'True' AND " +
						"OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' " +
						"AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' " +
						"AND OCRProfileCurrency.Currency = @currency " +
						"AND Customer.CustomerID = @customerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";

					cmd1.CommandText = string.Format(sqlString1, Name);
					cmd1.Parameters.AddWithValue("@currency", currency ?? "");
					cmd1.Parameters.AddWithValue("@customerID", customerID ?? "");
					sqlConnection1.Open();
					reader = cmd1.ExecuteReader();
					if ((reader.HasRows))
					{
						reader.Read();

						// Columns are parsed from their text form. Text that Convert.ToBoolean or
						// Convert.ToInt16 cannot parse throws FormatException, which the
						// SqlException handler does not catch.
						tmpOCRCustomerNumber = Convert.ToBoolean(reader["CustomerNumber"].ToString());
						tmpOCRBillNumber = Convert.ToBoolean(reader["BillNumber"].ToString());
						tmpOCROrganisationNumber = Convert.ToBoolean(reader["OrganisationNumber"].ToString());

						tmpCustomerNumberPos = Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
						tmpBillNumberPos = Convert.ToInt16(reader["BillNumberOrder"].ToString());
						tmpOrganisationNumberPos = Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());

						tmpCustomerNumberLength = Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
						tmpBillNumberLength = Convert.ToBoolean(reader["BillNumberLength"].ToString());
						tmpOrganisationNumberLength = Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
						tmpCustomerNumberLengthInt = Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
						tmpBillNumberLengthInt = Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
						tmpOrganisationNumberLengthInt = Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
						tmpLengthMin = Convert.ToInt16(reader["LengthMin"].ToString());
						tmpLengthMax = Convert.ToInt16(reader["LengthMax"].ToString());
						tmpStartFill = reader["StartFill"].ToString();
						tmpFill = reader["Fill"].ToString();
						tmpFillPosition = Convert.ToInt16(reader["FillPosition"].ToString());
						tmpFillRandom = Convert.ToBoolean(reader["FillRandom"].ToString());
						tmpCheckLength = Convert.ToBoolean(reader["CheckLength"].ToString());
						tmpCheckModulus = Convert.ToBoolean(reader["CheckModulus"].ToString());
						tmpModulus = Convert.ToInt16(reader["Modulus"].ToString());
					}
				}
			}
			catch (SqlException exception1)
			{
				SqlExceptionError(exception1);
				return "";
			}
			finally
			{
				sqlConnection1.Close();
			}

			tmpOCRString1 = "";
			var str1 = "";
			var tmpOCRString2Checked = "";
			var tmpOCRString3Checked = "";

			// With a length rule, a number keeps its last LengthInt characters or is left-padded
			// with zeros. With length 5, "1234567" becomes "34567" and "123" becomes "00123".
			if (tmpCustomerNumberLength == boolTrue)
			{
				if (tmpCustomerNumber.Length > tmpCustomerNumberLengthInt)
				{
					tmpCustomerNumber = tmpCustomerNumber.Substring(tmpCustomerNumber.Length - tmpCustomerNumberLengthInt, tmpCustomerNumberLengthInt);
				}
				else if (tmpCustomerNumber.Length < tmpCustomerNumberLengthInt)
				{
					var tmpString0 = "";
					short intCount1 = 0;
					if ((0 < tmpCustomerNumberLengthInt - tmpCustomerNumber.Length))
					{
						do
						{
							tmpString0 = tmpString0 + "0";
							intCount1 = (short)(intCount1 + 1);

						} while (intCount1 < tmpCustomerNumberLengthInt - tmpCustomerNumber.Length);
					}
					tmpCustomerNumber = tmpString0 + tmpCustomerNumber;
				}
			}

			// The same trim-or-pad rule applies to the bill number, and it is written back into
			// the billNumber parameter itself.
			if (tmpBillNumberLength == boolTrue)
			{
				if (billNumber.Length > tmpBillNumberLengthInt)
				{
					billNumber = billNumber.Substring(billNumber.Length - tmpBillNumberLengthInt, tmpBillNumberLengthInt);
				}
				else if (billNumber.Length < tmpBillNumberLengthInt)
				{
					var tmpString0 = "";
					short intCount1 = 0;
					if ((0 < tmpBillNumberLengthInt - billNumber.Length))
					{
						do
						{
							tmpString0 = tmpString0 + "0";
							intCount1 = (short)(intCount1 + 1);

						} while (intCount1 < tmpBillNumberLengthInt - billNumber.Length);
					}
					billNumber = tmpString0 + billNumber;
				}
			}

			if (tmpOrganisationNumberLength == boolTrue)
			{
				if (tmpOrganisationNumber.Length > tmpOrganisationNumberLengthInt)
				{
					tmpOrganisationNumber = tmpOrganisationNumber.Substring(tmpOrganisationNumber.Length - tmpOrganisationNumberLengthInt, tmpOrganisationNumberLengthInt);
				}
				else if (tmpOrganisationNumber.Length < tmpOrganisationNumberLengthInt)
				{
					var tmpString0 = "";
					short intCount1 = 0;
					if ((0 < tmpOrganisationNumberLengthInt - tmpOrganisationNumber.Length))
					{
						do
						{
							tmpString0 = tmpString0 + "0";
							intCount1 = (short)(intCount1 + 1);

						} while (intCount1 < tmpOrganisationNumberLengthInt - tmpOrganisationNumber.Length);
					}
					tmpOrganisationNumber = tmpString0 + tmpOrganisationNumber;
				}
			}

			// Each slot takes the first enabled field, checked in the order customer, bill,
			// organisation, whose order equals the slot number. A field sharing a slot with an
			// earlier one is left out, and a slot no field claims stays empty.
			if ((tmpOCRCustomerNumber == boolTrue) && (tmpCustomerNumberPos == 1))
			{
				tmpOCRString1 = tmpCustomerNumber;
			}
			else if ((tmpOCRBillNumber == boolTrue) && (tmpBillNumberPos == 1))
			{
				tmpOCRString1 = billNumber;
			}
			else if ((tmpOCROrganisationNumber == boolTrue) && (tmpOrganisationNumberPos == 1))
			{
				tmpOCRString1 = tmpOrganisationNumber;
			}

			if (tmpOCRCustomerNumber == boolTrue && tmpCustomerNumberPos == 2)
			{
				tmpOCRString2 = tmpCustomerNumber;
			}
			else
			{
				if (tmpOCRBillNumber == boolTrue && tmpBillNumberPos == 2)
				{
					tmpOCRString2 = billNumber;
				}
				else if (tmpOCROrganisationNumber == boolTrue && tmpOrganisationNumberPos == 2)
				{
					tmpOCRString2 = tmpOrganisationNumber;
				}
			}

			if ((tmpOCRCustomerNumber == boolTrue) && (tmpCustomerNumberPos == 3))
			{
				tmpOCRString3 = tmpCustomerNumber;
			}
			else
			{
				if (tmpOCRBillNumber == boolTrue && tmpBillNumberPos == 3)
				{
					tmpOCRString3 = billNumber;
				}
				else if (tmpOCROrganisationNumber == boolTrue && tmpOrganisationNumberPos == 3)
				{
					tmpOCRString3 = tmpOrganisationNumber;
				}
			}

			// Each slot is passed through GetIntFromString and then blanked when CheckIntString
			// rejects the result.
			tmpOCRString1 = GetIntFromString(tmpOCRString1);
			tmpOCRString2Checked = GetIntFromString(tmpOCRString2);
			tmpOCRString3Checked = GetIntFromString(tmpOCRString3);

			if (CheckIntString(tmpOCRString1) == false)
			{
				tmpOCRString1 = "";
			}
			if (CheckIntString(tmpOCRString2Checked) == false)
			{
				tmpOCRString2Checked = "";
			}
			if (CheckIntString(tmpOCRString3Checked) == false)
			{
				tmpOCRString3Checked = "";
			}

			var tmpOCRActualLength = (short)(tmpOCRString2Checked.Length + tmpOCRString3Checked.Length + tmpOCRString1.Length);

			var tmpOCRTotalLength = (short)(tmpStartFill.Length + tmpOCRActualLength);
			// Counts the reserved positions: one for the length digit and one for the check digit.
			// Both count against LengthMin.
			var tmpIntCheckLength = (short)(0);
			short tmpIntCheckLength1;
			if (tmpCheckLength != boolTrue)
			{
				tmpIntCheckLength1 = tmpIntCheckLength;
			}
			else
			{
				tmpIntCheckLength1 = 1;
			}
			tmpIntCheckLength = tmpIntCheckLength1;

			// OPTIONAL CHECKS
			if (tmpCheckModulus == boolTrue)
			{
				// CHECK MODULUS
				tmpIntCheckLength = (short)(tmpIntCheckLength + 1);
			}

			// The fill makes up the shortfall to LengthMin. With LengthMin 10, no StartFill, 6
			// slot characters and both checks on, 10 - (2 + 6) = 2 fill characters are needed.
			// Zero or a negative result means no fill.
			var tmpFillLength = (short)(tmpLengthMin - (tmpIntCheckLength + tmpOCRTotalLength));
			short intTest1;
			short intTest2;

			if (tmpFillLength > 0)
			{
				if (tmpFillRandom == false)
				{
					// A fixed fill that is too short is extended with "0"s, and one that is too
					// long keeps its leftmost characters. For a needed length of 3, fill "9"
					// becomes "900" and fill "12345" becomes "123".
					if (tmpFillLength > tmpFill.Length)
					{
						var tmpFillMissing = tmpFillLength - tmpFill.Length;
						intTest1 = 0;
						if ((0 < tmpFillMissing))
						{
							do
							{
								tmpFill = tmpFill + "0";
								intTest1 = (short)(intTest1 + 1);

							} while (intTest1 < tmpFillMissing);
						}
					}
					else
					{
						tmpFill = tmpFill.Substring(0, tmpFillLength);
					}
				}
				else
				{
					// Random fill draws one digit per position from the shared randNum.
					tmpFill = "";
					intTest2 = 0;
					if ((0 < tmpFillLength))
					{
						do
						{
							var intCount1 = randNum.Next(0, 9);
							tmpFill = tmpFill + intCount1.ToString();
							intTest2 = (short)(intTest2 + 1);

						} while (intTest2 < tmpFillLength);
					}
				}
			}
			else
			{
				tmpFill = "";
			}

			// CREATE OCR STRING 
			str1 = GetOCRwoModCheck(tmpStartFill, tmpOCRString1, tmpOCRString2Checked, tmpOCRString3Checked, tmpLengthMax, tmpFill, tmpFillPosition, tmpCheckLength, tmpCheckModulus);

			// When CheckModulus is set, GetOCRwoModCheck has already reserved one character for
			// the check digit. Modulus 0 appends GetLuhn of the string, 1 appends GetMod11, and
			// any other value appends nothing.
			if (tmpCheckModulus == boolTrue)
			{
				if (tmpModulus == 0)
				{
					// LUHN 10
					str1 = str1 + GetLuhn(str1);
				}
				else if (tmpModulus == 1)
				{
					// MOD11
					var str2 = GetMod11(str1);
					// When GetMod11 yields "X", one digit is raised by one (9 wraps to 0) and the
					// check is computed again. The second result is appended whatever it is.
					if (str2 == "X")
					{
						// RE-CREATE OCR STRING
						if (tmpFill.Length > 0)
						{
							// With a fill, its last digit is raised, so fill "07" becomes "08".
							// The string is then rebuilt, which reapplies the length cap and the
							// length digit.
							var strT1 = (short)(Convert.ToInt16(tmpFill.Substring(tmpFill.Length - 1, 1)) + 1);
							strT1 = (short)(strT1 <= 9 ? strT1 : 0);
							tmpFill = tmpFill.Substring(0, tmpFill.Length - 1) + (strT1).ToString();
							str1 = GetOCRwoModCheck(tmpStartFill, tmpOCRString1, tmpOCRString2Checked, tmpOCRString3Checked, tmpLengthMax, tmpFill, tmpFillPosition, tmpCheckLength, true);
						}
						else
						{
							// Without a fill, the third character from the end is raised in place
							// and the last two are kept, so "123456" becomes "123556".
							var strT1 = (short)(Convert.ToInt16(str1.Substring(str1.Length - 3, 1)) + 1);
							strT1 = (short)(strT1 <= 9 ? strT1 : 0);
							str1 = str1.Substring(0, str1.Length - 3) + (strT1).ToString() + str1.Substring(str1.Length - 2, 2);
						}
						str2 = GetMod11(str1);
					}
					str1 = str1 + str2;
				}
			}
			return str1;
		}

		/// <summary>
		/// Joins the parts with the fill placed by FillPosition: 0 puts it after all slots, 1 after
		/// the start, 2 after slot 1 and 3 after slot 2, while any other value yields an empty
		/// string. It then caps the length and, if length checking is on, appends the last digit of
		/// the final length.
		/// </summary>
		string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{
			string str1 = "";
			if (intFillPosition == 0)
			{
				str1 = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			}
			else
			{
				if (intFillPosition == 1)
				{
					str1 = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
				}
				else
				{
					if (intFillPosition == 2)
					{
						str1 = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
					}
					else
					{
						if (intFillPosition == 3)
						{
							str1 = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
						}
					}
				}
			}

			// Each enabled check reserves one character. LengthMax 12 with both checks leaves 10,
			// so a 14-character join is cut to its first 10.
			if (boolCheckLength == true)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (boolCheckModulus == true)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (str1.Length > intLengthMax)
			{
				str1 = str1.Substring(0, intLengthMax);
			}

			if (boolCheckLength == true)
			{
				// The length digit counts itself and the pending modulus digit. Ten characters
				// plus 2 gives 12, and only its last digit, "2", is appended; below 10 the whole
				// number is appended.
				var intLengthMax1 = (short)(str1.Length + 1);
				if (boolCheckModulus == true)
				{
					intLengthMax1 = (short)(intLengthMax1 + 1);
				}
				if (intLengthMax1 < 10)
				{
					str1 = str1 + intLengthMax1;
				}
				else if (intLengthMax1 < 100)
				{
					str1 = str1 + (intLengthMax1).ToString().Substring(1, 1);
				}
				else if (intLengthMax1 < 1000)
				{
					str1 = str1 + (intLengthMax1).ToString().Substring(2, 1);
				}
				else if (intLengthMax1 < 10000)
				{
					str1 = str1 + (intLengthMax1).ToString().Substring(3, 1);
				}
				else if (intLengthMax1 < 100000)
				{
					str1 = str1 + (intLengthMax1).ToString().Substring(4, 1);
				}
			}
			return str1;
		}

		/// <summary>
		/// Writes a Log row stamped with the current time and the logged-in user. Returns the new
		/// identity as text, or "" on SqlException or when no row comes back.
		/// </summary>
		string LogSaveNew(string title, string text)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			var tmpIdentity = "";
			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			try
			{
				using (var cmd1 = new SqlCommand())
				{
					cmd1.Connection = sqlConnection1;
					cmd1.CommandType = CommandType.Text;
					var tmpSystemDateTime = System.DateTime.Now;
					var sqlString1 = "";
					sqlString1 = "INSERT INTO [Log] " +
						"([Title],[Text],[DateCreated],[UserCreated]) " +
						"VALUES(" +
						"@title, " +
						"@text, " +
						"'" + ConvertToSqlDateTime(tmpSystemDateTime) + "', " +
						"@userName); select @@identity as IdentityNo5";

					cmd1.CommandText = string.Format(sqlString1, Name);
					// Title and text are cut to 50 and 99999 characters before binding, and a null
					// becomes "".
					cmd1.Parameters.AddWithValue("@title", LimitLength(title, 50));
					cmd1.Parameters.AddWithValue("@text", LimitLength(text, 99999));
					cmd1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
					sqlConnection1.Open();
					var reader = cmd1.ExecuteReader();
					if ((reader.HasRows))
					{
						reader.Read();
						tmpIdentity = reader["IdentityNo5"].ToString();
					}
				}
			}
			catch (SqlException exception1)
			{
				SqlExceptionError(exception1);
				return "";
			}
			finally
			{
				sqlConnection1.Close();
			}
			return tmpIdentity;
		}

		/// <summary>
		/// Returns "" for null; otherwise returns at most the first maxLength characters, so
		/// ("abcdef", 3) gives "abc".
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
		/// Returns the IDs of active customer groups that match the caller's SQL fragment. The
		/// fragment is appended right after the Active filter, so it must continue that WHERE
		/// clause or be empty.
		/// </summary>
		string[] GetCustomerGroup(string sqlString)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			var customerGroupID = new string[10];
			short intCount1;
			int count1;

			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			// The array starts as ten empty strings. AddCustomerGroup stops at the first empty
			// entry, so unused slots act as the end marker.
			customerGroupID = new string[10];
			intCount1 = 0;

			if ((0 < customerGroupID.Length))
			{
				do
				{
					customerGroupID[intCount1] = "";
					intCount1 = (short)(intCount1 + 1);

				} while (intCount1 < customerGroupID.Length);
			}

			try
			{
				using (var cmd1 = new SqlCommand())
				{
					cmd1.Connection = sqlConnection1;
					cmd1.CommandType = CommandType.Text;
					string sqlString1 = "";
					sqlString1 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
					cmd1.CommandText = string.Format(sqlString1, Name);
					sqlConnection1.Open();
					var reader = cmd1.ExecuteReader();

					count1 = 0;
					if ((reader.HasRows))
					{
						while (reader.Read())
						{
							// When every slot is used, IncreaseStringArray is called with 10
							// before the next ID is written.
							if (count1 >= customerGroupID.Length)
							{
								customerGroupID = IncreaseStringArray(customerGroupID, 10);
							}
							customerGroupID[count1] = reader["CustomerGroupID"].ToString();
							count1 = count1 + 1;
						}
					}
				}
			}
			catch (SqlException exception1)
			{
				// On error, the array filled so far is returned rather than an empty result.
				SqlExceptionError(exception1);
				return (customerGroupID);
			}
			finally
			{
				sqlConnection1.Close();
			}
			return (customerGroupID);
		}

		/// <summary>
		/// Looks up a group ID by exact name. It returns "-1" when no group has that name and "" on
		/// SqlException, and with duplicate names the first row wins.
		/// </summary>
		string GetCustomerGroupID(string name)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			var tmpCompanyID = "";
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			tmpCompanyID = "";

			try
			{
				using (var cmd1 = new SqlCommand())
				{
					cmd1.Connection = sqlConnection1;
					cmd1.CommandType = CommandType.Text;
					string sqlString2 = "";
					sqlString2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";

					cmd1.CommandText = string.Format(sqlString2, Name);
					cmd1.Parameters.AddWithValue("@name", name ?? "");
					sqlConnection1.Open();
					var reader = cmd1.ExecuteReader();

					if ((reader.HasRows))
					{
						reader.Read();
						tmpCompanyID = reader["CustomerGroupID"].ToString();
					}
					else
					{
						tmpCompanyID = "-1";
					}
				}
			}
			catch (SqlException exception2)
			{
				SqlExceptionError(exception2);
				return "";
			}
			finally
			{
				sqlConnection1.Close();
			}
			return tmpCompanyID;
		}

		/// <summary>
		/// Links a customer to each group in order, stopping at the first empty ID, the end of the
		/// array, or an empty customerID. A null array does nothing.
		/// </summary>
		void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if ((customerGroupID != null))
			{
				SqlConnection sqlConnection1 = new SqlConnection();
				sqlConnection1 = ConnectToDatabase(databaseConnection2);

				int intCount1 = 0;
				while (intCount1 < customerGroupID.Length && customerID != "" && customerGroupID[intCount1] != "")
				{
					var tmpCustomerGroupID = "";
					// Looks for an existing link first, so a group that is already linked is
					// reactivated rather than inserted twice.
					try
					{
						using (var cmd3 = new SqlCommand())
						{
							cmd3.Connection = sqlConnection1;
							cmd3.CommandType = CommandType.Text;
							var sqlString3 = "SELECT CustomerGroupPostID FROM CustomerGroupPost " +
																			"WHERE  CustomerGroupID = @customerGroupID AND CustomerID = @customerID";

							cmd3.CommandText = string.Format(sqlString3, Name);
							cmd3.Parameters.AddWithValue("@customerGroupID", customerGroupID[intCount1] ?? "");
							cmd3.Parameters.AddWithValue("@customerID", customerID ?? "");
							sqlConnection1.Open();
							var reader = cmd3.ExecuteReader();

							if ((reader.HasRows))
							{
								reader.Read();
								tmpCustomerGroupID = reader["CustomerGroupPostID"].ToString();
							}
						}
					}
					catch (SqlException exception1)
					{
						// An error aborts the remaining groups, and links already written stay in
						// place.
						SqlExceptionError(exception1);
						return;
					}
					finally
					{
						sqlConnection1.Close();
					}

					// An empty lookup result means no link exists, so a new active link is
					// inserted; otherwise the found link is set active.
					if (tmpCustomerGroupID == "")
					{
						try
						{
							using (var cmd2 = new SqlCommand())
							{
								cmd2.Connection = sqlConnection1;
								cmd2.CommandType = CommandType.Text;
								var sqlString2 = "";
								sqlString2 = "INSERT INTO [CustomerGroupPost] " +
									"([Active],[CustomerGroupID],[CustomerID]) " +
									"VALUES(" +
									"'True', " +
									"@customerGroupID, " +
									"@customerID); select @@identity as IdentityNo6";

								cmd2.CommandText = string.Format(sqlString2, Name);
								cmd2.Parameters.AddWithValue("@customerGroupID", customerGroupID[intCount1] ?? "");
								cmd2.Parameters.AddWithValue("@customerID", customerID ?? "");
								sqlConnection1.Open();
								var reader = cmd2.ExecuteReader();
								var tmpString2 = "";
								if ((reader.HasRows))
								{
									reader.Read();
									tmpString2 = reader["IdentityNo6"].ToString();
								}
							}
						}
						catch (SqlException exception1)
						{
							SqlExceptionError(exception1);
							return;
						}
						finally
						{
							sqlConnection1.Close();
						}
					}
					else
					{
						try
						{
							using (var cmd1 = new SqlCommand())
							{
								cmd1.Connection = sqlConnection1;
								cmd1.CommandType = CommandType.Text;
								var sqlString1 = "";
								sqlString1 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";

								cmd1.CommandText = string.Format(sqlString1, Name);
								cmd1.Parameters.AddWithValue("@customerGroupPostID", tmpCustomerGroupID);
								sqlConnection1.Open();
								int result1 = cmd1.ExecuteNonQuery();
							}
						}
						catch (SqlException exception1)
						{
							SqlExceptionError(exception1);
							return;
						}
						finally
						{
							sqlConnection1.Close();
						}
					}
					// One Update log entry for the customer is written for each group processed.
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
					intCount1 = intCount1 + 1;
				}
			}
		}

		/// <summary>
		/// Writes a SqlTransactionLog row unless the logged-in user's flag for that transaction
		/// type is off. Types 1 to 10 each check one flag, and any other value is always logged.
		/// Returns the new identity, or "" when skipped or on SqlException.
		/// </summary>
		string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			// An empty id is stored as "-1", and a null id is bound as "".
			if (id == "")
			{
				id = "-1";
			}
			// Convert.ToInt16 takes the enum's underlying number, so the checks below depend on
			// the numeric values of the passed enum.
			var sqlTransactionType2 = Convert.ToInt16(sqlTransactionType);

			if (sqlTransactionType2 == 1 && loggedInUser.LogSelect == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 2 && loggedInUser.LogMultiSelect == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 3 && loggedInUser.LogUpdate == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 4 && loggedInUser.LogMultiUpdate == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 5 && loggedInUser.LogInsert == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 6 && loggedInUser.LogMultiInsert == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 7 && loggedInUser.LogDelete == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 8 && loggedInUser.LogMultiDelete == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 9 && loggedInUser.LogExport == false)
			{
				return "";
			}
			else if (sqlTransactionType2 == 10 && loggedInUser.LogPrint == false)
			{
				return "";
			}

			SqlConnection sqlConnection1 = new SqlConnection();
			var tmpIdentity = "";
			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			try
			{
				using (var cmd1 = new SqlCommand())
				{
					cmd1.Connection = sqlConnection1;
					cmd1.CommandType = CommandType.Text;
					var sqlString1 = "";
					// The type number and timestamp are written into the SQL text itself, while
					// table, id and user name are bound as parameters.
					sqlString1 = "INSERT INTO [SqlTransactionLog] " +
																	"([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) " +
																	"VALUES(" +
																	"@tableName, " +
																	"@tableID, " +
																	"'" + sqlTransactionType2 + "', " +
																	"'" + ConvertToSqlDateTime(System.DateTime.Now) + "', " +
																	"@userName" +
																	"); select @@identity as IdentityNo7";

					cmd1.CommandText = string.Format(sqlString1, Name);
					cmd1.Parameters.AddWithValue("@tableName", table ?? "");
					cmd1.Parameters.AddWithValue("@tableID", id ?? "");
					cmd1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
					sqlConnection1.Open();
					var reader = cmd1.ExecuteReader();
					var tmpString1 = "";
					if ((reader.HasRows))
					{
						reader.Read();
						tmpIdentity = reader["IdentityNo7"].ToString();
					}
				}
			}
			catch (SqlException exception1)
			{
				SqlExceptionError(exception1);
				return "";
			}
			finally
			{
				sqlConnection1.Close();
			}
			return tmpIdentity;
		}
	}
}
