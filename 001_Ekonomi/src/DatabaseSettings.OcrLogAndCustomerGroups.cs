/*
 * Builds OCR payment reference strings for a customer's bill, and writes rows to the Log,
 * CustomerGroupPost and SqlTransactionLog tables, all through the connection from
 * ConnectToDatabase(databaseConnection2). XCreateOCR reads the customer's numbers and the active
 * OCR profile for the customer's company and currency, then pads or trims each part and puts the
 * parts in order. It adds fill digits to reach the minimum length and lets GetOCRwoModCheck join
 * and cap the string before a check digit is appended. Every query opens the connection just
 * before it runs and closes it in a finally block, so each query starts on a closed connection.
 * SQL errors go to SqlExceptionError, after which a method returns an empty string, returns a
 * partly filled array or stops its loop.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class DatabaseSettings : Form
	{
		/// <summary>
		/// Returns the OCR string, or an empty string if either query throws a SqlException. When
		/// no customer row matches, the customer and organisation parts stay empty. When no profile
		/// row matches, the defaults below apply: only the bill number is used, in first place,
		/// with no length or modulus check digit.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			// flag is only a constant true, so every "x == flag" test below is just a test that x
			// is true.
			bool flag = true;
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string s = text;
			string s2 = text;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				// Only the first matching row is read; its values become the customer-number part
				// (s) and the organisation-number part (s2).
				sql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
				// The SQL has no {0} placeholder, so string.Format returns it unchanged; any
				// literal brace added to the text would have to be doubled.
				sqlCommand.CommandText = string.Format(sql, this.Name);
				sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					s = sqlDataReader["CustomerNumber"].ToString();
					s2 = sqlDataReader["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection2.Close();
			}
			// These are the defaults used when no active profile matches the customer's company
			// and currency. intCustomerNumber holds the bill-number length, read from
			// BillNumberLengthInt.
			bool flag2 = false;
			bool flag3 = true;
			bool flag4 = false;
			short num = 0;
			short num2 = 1;
			short num3 = 0;
			bool flag5 = false;
			bool flag6 = false;
			bool flag7 = false;
			short customerNumberLengthInt = 5;
			short intCustomerNumber = 5;
			short organisationNumberLengthInt = 5;
			short intLengthMin = 5;
			short intLengthMax = 12;
			string fillStart = "";
			string text2 = "000000000000000";
			short intFillPosition = 0;
			bool flag8 = false;
			bool boolCheckLength = false;
			bool boolCheckModulus = false;
			short num4 = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				// The joins require the profile, its company link and its currency link all to be
				// active, and the company to be the customer's; if several rows match, only the
				// first is used.
				sql = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency AND Customer.CustomerID = @customerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				sqlCommand.CommandText = string.Format(sql, this.Name);
				sqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
				sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// A column value these conversions cannot parse raises a FormatException,
					// which is not a SqlException and so passes out of this method.
					flag2 = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
					flag3 = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
					flag4 = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
					num = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
					num2 = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
					num3 = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
					flag5 = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
					flag6 = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
					flag7 = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
					customerNumberLengthInt = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
					intCustomerNumber = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
					organisationNumberLengthInt = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
					intLengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
					intLengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
					fillStart = sqlDataReader["StartFill"].ToString();
					text2 = sqlDataReader["Fill"].ToString();
					intFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
					flag8 = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
					boolCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
					boolCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
					num4 = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection2.Close();
			}
			text = "";
			string text3 = text;
			string text4 = text;
			string text5 = text;
			// When the profile fixes the customer-number length, the part is cut to its rightmost
			// digits or left-padded with zeros. With length 5, "1234567" becomes "34567" and "42"
			// becomes "00042".
			if (flag5 == flag)
			{
				if (s.Length > (int)customerNumberLengthInt)
				{
					s = s.Substring(s.Length - (int)customerNumberLengthInt, (int)customerNumberLengthInt);
				}
				else if (s.Length < (int)customerNumberLengthInt)
				{
					string zeros = "";
					short num5 = 0;
					if (0 < customerNumberLengthInt - s.Length)
					{
						do
						{
							zeros += "0";
							num5 += 1;
						}
						while (num5 < customerNumberLengthInt - s.Length);
					}
					s = zeros + s;
				}
			}
			// The bill number gets the same keep-rightmost-or-zero-pad treatment, using the
			// BillNumberLengthInt value held in intCustomerNumber.
			if (flag6 == flag)
			{
				if (billNumber.Length > (int)intCustomerNumber)
				{
					billNumber = billNumber.Substring(billNumber.Length - (int)intCustomerNumber, (int)intCustomerNumber);
				}
				else if (billNumber.Length < (int)intCustomerNumber)
				{
					string zeros = "";
					short num6 = 0;
					if (0 < intCustomerNumber - billNumber.Length)
					{
						do
						{
							zeros += "0";
							num6 += 1;
						}
						while (num6 < intCustomerNumber - billNumber.Length);
					}
					billNumber = zeros + billNumber;
				}
			}
			// The organisation number is treated the same way, using OrganisationNumberLengthInt.
			if (flag7 == flag)
			{
				if (s2.Length > (int)organisationNumberLengthInt)
				{
					s2 = s2.Substring(s2.Length - (int)organisationNumberLengthInt, (int)organisationNumberLengthInt);
				}
				else if (s2.Length < (int)organisationNumberLengthInt)
				{
					string zeros = "";
					short num7 = 0;
					if (0 < organisationNumberLengthInt - s2.Length)
					{
						do
						{
							zeros += "0";
							num7 += 1;
						}
						while (num7 < organisationNumberLengthInt - s2.Length);
					}
					s2 = zeros + s2;
				}
			}
			// Each of the three positions takes the first enabled part whose order equals that
			// position, tried in the order customer, bill, organisation. If two parts share an
			// order only the first is placed, and a position that no part claims stays empty.
			if (flag2 == flag && (int)num == 1)
			{
				text3 = s;
			}
			else if (flag3 == flag && (int)num2 == 1)
			{
				text3 = billNumber;
			}
			else if (flag4 == flag && (int)num3 == 1)
			{
				text3 = s2;
			}
			if (flag2 == flag && (int)num == 2)
			{
				text4 = s;
			}
			else if (flag3 == flag && (int)num2 == 2)
			{
				text4 = billNumber;
			}
			else if (flag4 == flag && (int)num3 == 2)
			{
				text4 = s2;
			}
			if (flag2 == flag && (int)num == 3)
			{
				text5 = s;
			}
			else if (flag3 == flag && (int)num2 == 3)
			{
				text5 = billNumber;
			}
			else if (flag4 == flag && (int)num3 == 3)
			{
				text5 = s2;
			}
			// Each placed part is run through GetIntFromString and then emptied if CheckIntString
			// rejects it, so a part that fails the check adds nothing to the reference.
			text3 = this.GetIntFromString(text3);
			text4 = this.GetIntFromString(text4);
			text5 = this.GetIntFromString(text5);
			if (!this.CheckIntString(text3))
			{
				text3 = "";
			}
			if (!this.CheckIntString(text4))
			{
				text4 = "";
			}
			if (!this.CheckIntString(text5))
			{
				text5 = "";
			}
			// The fill needed is the minimum length minus the start text, the three parts and one
			// place per enabled check digit. Example: an empty start, parts of 5, 5 and 0 digits,
			// both checks on and LengthMin 15 give num11 = 15 - (2 + 10) = 3 fill digits.
			int num8 = text4.Length + text5.Length + text3.Length;
			short num9 = (short)(fillStart.Length + num8);
			short num10 = 0;
			num10 = (short)((boolCheckLength == flag) ? 1 : 0);
			if (boolCheckModulus == flag)
			{
				num10 += 1;
			}
			short num11 = (short)(intLengthMin - (num10 + num9));
			short num12;
			if (num11 > 0)
			{
				// Fixed fill takes the first num11 characters of the profile's Fill text, extended
				// with zeros when Fill is too short. With Fill "000000000000000" and num11 = 3 the
				// fill is "000".
				if (!flag8)
				{
					if (num11 > (short)text2.Length)
					{
						int missing = num11 - text2.Length;
						num12 = 0;
						if (0 < missing)
						{
							do
							{
								text2 += "0";
								num12 += 1;
							}
							while (num12 < missing);
						}
					}
					else
					{
						text2 = text2.Substring(0, (int)num11);
					}
				}
				else
				{
					// Random fill draws each digit from randNum.Next(0, 9), so the reference can
					// differ between calls for the same input.
					text2 = "";
					num12 = 0;
					if (0 < (int)num11)
					{
						do
						{
							int num13 = this.randNum.Next(0, 9);
							text2 += num13.ToString();
							num12 += 1;
						}
						while ((int)num12 < (int)num11);
					}
				}
			}
			else
			{
				// When the parts already reach the minimum length, no fill is used.
				text2 = "";
			}
			// Both check flags are passed so that the joined text is capped with room left for the
			// check digits appended here.
			string text7 = this.GetOCRwoModCheck(fillStart, text3, text4, text5, intLengthMax, text2, intFillPosition, boolCheckLength, boolCheckModulus);
			if (boolCheckModulus == flag)
			{
				// Modulus 0 appends the result of GetLuhn; modulus 1 appends the result of
				// GetMod11.
				if (num4 == 0)
				{
					text7 += this.GetLuhn(text7);
				}
				else if ((int)num4 == 1)
				{
					string mod = this.GetMod11(text7);
					// An "X" result is not appended; instead one digit is changed and the check is
					// recomputed. With fill present, the last fill digit is raised by one (9 wraps
					// to 0) and the string is rebuilt, so fill "009" becomes "000". Without fill,
					// the digit three places from the end is raised the same way and the last two
					// characters are kept.
					if (mod == "X")
					{
						if (text2.Length > 0)
						{
							short num14 = (short)(Convert.ToInt16(text2.Substring(text2.Length - 1, 1)) + 1);
							num14 = ((num14 <= 9) ? num14 : (short)0);
							num12 = num14;
							text2 = text2.Substring(0, text2.Length - 1) + num12.ToString();
							text7 = this.GetOCRwoModCheck(fillStart, text3, text4, text5, intLengthMax, text2, intFillPosition, boolCheckLength, true);
						}
						else
						{
							short num15 = (short)(Convert.ToInt16(text7.Substring(text7.Length - 3, 1)) + 1);
							num15 = ((num15 <= 9) ? num15 : (short)0);
							text7 = text7.Substring(0, text7.Length - 3) + ((int)num15).ToString() + text7.Substring(text7.Length - 2, 2);
						}
						// The second GetMod11 result is appended as returned; there is no further
						// retry.
						mod = this.GetMod11(text7);
					}
					text7 += mod;
				}
			}
			return text7;
		}

		/// <summary>
		/// Joins the start text, the three parts and the fill, caps the length, and optionally
		/// appends a length digit. FillPosition 0 puts the fill last, 1 right after the start, 2
		/// after the first part and 3 after the second; any other value leaves the joined text
		/// empty.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
		{
			bool flag = true;
			string text = "";
			if (intFillPosition == 0)
			{
				string[] array = new string[5];
				array[0] = strStart;
				array[1] = ocrString1;
				array[2] = ocrString2;
				array[3] = ocrString3;
				array[4] = strFill;
				text = string.Concat(array);
			}
			else if (intFillPosition == 1)
			{
				string[] array2 = new string[5];
				array2[0] = strStart;
				array2[1] = strFill;
				array2[2] = ocrString1;
				array2[3] = ocrString2;
				array2[4] = ocrString3;
				text = string.Concat(array2);
			}
			else if (intFillPosition == 2)
			{
				string[] array3 = new string[5];
				array3[0] = strStart;
				array3[1] = ocrString1;
				array3[2] = strFill;
				array3[3] = ocrString2;
				array3[4] = ocrString3;
				text = string.Concat(array3);
			}
			else if (intFillPosition == 3)
			{
				string[] array4 = new string[5];
				array4[0] = strStart;
				array4[1] = ocrString1;
				array4[2] = ocrString2;
				array4[3] = strFill;
				array4[4] = ocrString3;
				text = string.Concat(array4);
			}
			// Each enabled check digit takes one place from the maximum, so the joined text is cut
			// to LengthMax minus one or two characters, dropping characters from the end.
			if (boolCheckLength == flag)
			{
				intLengthMax -= 1;
			}
			if (boolCheckModulus == flag)
			{
				intLengthMax -= 1;
			}
			if (text.Length > (int)intLengthMax)
			{
				text = text.Substring(0, (int)intLengthMax);
			}
			// The length digit is the last digit of the final length, counting itself and the
			// modulus digit. Example: 10 characters with both checks give 10 + 1 + 1 = 12, so "2"
			// is appended. Taking position 1, 2, 3 or 4 of the number's text always picks its last
			// digit.
			if (boolCheckLength == flag)
			{
				short num = (short)(text.Length + 1);
				if (boolCheckModulus == flag)
				{
					num += 1;
				}
				if ((int)num < 10)
				{
					short num2 = num;
					text += num2.ToString();
				}
				else if ((int)num < 100)
				{
					short num2 = num;
					text += num2.ToString().Substring(1, 1);
				}
				else if ((int)num < 1000)
				{
					short num2 = num;
					text += num2.ToString().Substring(2, 1);
				}
				else if ((int)num < 10000)
				{
					short num2 = num;
					text += num2.ToString().Substring(3, 1);
				}
				else if ((int)num < 100000)
				{
					short num2 = num;
					text += num2.ToString().Substring(4, 1);
				}
			}
			return text;
		}

		/// <summary>
		/// Inserts a Log row stamped with the current time and the logged-in user, and returns its
		/// new identity as text, or an empty string on a SQL error. The title is cut to 50
		/// characters and the text to 99999 before they are bound.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string text2 = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				DateTime value = now;
				string titleValue = title ?? "";
				if (titleValue.Length > 50)
				{
					titleValue = titleValue.Substring(0, 50);
				}
				string textValue = text ?? "";
				if (textValue.Length > 99999)
				{
					textValue = textValue.Substring(0, 99999);
				}
				// The date is placed in the SQL text as a quoted literal from
				// ConvertToSqlDateTime, while title, text and user go in as parameters. The
				// trailing select returns @@identity under the alias IdentityNo5.
				string sql = string.Concat(new string[]
				{
					"INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@title, @text, '",
					this.ConvertToSqlDateTime(value),
					"', @userCreated); select @@identity as IdentityNo5"
				});
				sqlCommand.CommandText = string.Format(sql, this.Name);
				sqlCommand.Parameters.AddWithValue("@title", titleValue);
				sqlCommand.Parameters.AddWithValue("@text", textValue);
				sqlCommand.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text2 = sqlDataReader["IdentityNo5"].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection2.Close();
			}
			return text2;
		}

		/// <summary>
		/// Returns the IDs of active customer groups, further filtered by sqlString, which is
		/// appended directly after the Active condition and so must continue the WHERE clause. The
		/// array always has at least 10 entries, and unused entries are empty strings, which
		/// AddCustomerGroup treats as the end of the list.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string[] array = new string[10];
			for (short num = 0; (int)num < array.Length; num += 1)
			{
				array[(int)num] = "";
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				sqlCommand.CommandText = string.Format(sql, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				int num2 = 0;
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// When all slots are used, the array is grown through IncreaseStringArray
						// with 10 before the next ID is stored.
						if (num2 >= array.Length)
						{
							array = this.IncreaseStringArray(array, 10);
						}
						array[num2] = sqlDataReader["CustomerGroupID"].ToString();
						num2++;
					}
				}
			}
			catch (SqlException ex)
			{
				// On error, the IDs read so far are returned, still padded with empty strings.
				this.SqlExceptionError(ex);
				return array;
			}
			finally
			{
				sqlConnection2.Close();
			}
			return array;
		}

		/// <summary>
		/// Returns the ID of the first group with exactly this name, "-1" when no group has it, or
		/// an empty string when the query fails, so callers can tell "not found" from an error.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string result = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
				sqlCommand.CommandText = string.Format(sql, this.Name);
				sqlCommand.Parameters.AddWithValue("@name", name ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["CustomerGroupID"].ToString();
				}
				else
				{
					result = "-1";
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection2.Close();
			}
			return result;
		}

		/// <summary>
		/// Links the customer to each group ID in order, creating an active CustomerGroupPost row
		/// or reactivating an existing one. Processing stops at the first empty ID, so the padding
		/// from GetCustomerGroup ends the loop. Nothing is done when customerID is empty or the
		/// array is null.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID == null)
			{
				return;
			}
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			int num = 0;
			while (num < customerGroupID.Length && !(customerID == "") && !(customerGroupID[num] == ""))
			{
				string text = "";
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string sql = "";
					// Looks for an existing link for this group and customer; whether one is found
					// decides between insert and reactivate.
					sql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID AND CustomerID = @customerID";
					sqlCommand.CommandText = string.Format(sql, this.Name);
					sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[num] ?? "");
					sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
					sqlConnection2.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						text = sqlDataReader["CustomerGroupPostID"].ToString();
					}
				}
				catch (SqlException ex)
				{
					this.SqlExceptionError(ex);
					// Any SQL error breaks out of the loop, so the remaining groups are not
					// processed.
					break;
				}
				finally
				{
					sqlConnection2.Close();
				}
				// When no link exists yet, an active one is inserted.
				if (text == "")
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection2;
						sqlCommand.CommandType = CommandType.Text;
						string text4 = "";
						text4 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @customerGroupID, @customerID); select @@identity as IdentityNo6";
						sqlCommand.CommandText = string.Format(text4, this.Name);
						sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[num] ?? "");
						sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
						sqlConnection2.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						string text5 = "";
						if (sqlDataReader.HasRows)
						{
							sqlDataReader.Read();
							text5 = sqlDataReader["IdentityNo6"].ToString();
						}
					}
					catch (SqlException ex)
					{
						this.SqlExceptionError(ex);
						break;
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
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection2;
						sqlCommand.CommandType = CommandType.Text;
						string text5 = "";
						// An existing link is set active again, so calling twice for the same
						// group adds no second row.
						text5 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
						sqlCommand.CommandText = string.Format(text5, this.Name);
						sqlCommand.Parameters.AddWithValue("@customerGroupPostID", text);
						sqlConnection2.Open();
						sqlCommand.ExecuteNonQuery();
					}
					catch (SqlException ex2)
					{
						this.SqlExceptionError(ex2);
						break;
					}
					finally
					{
						sqlConnection2.Close();
					}
				}
				// One Update entry for the Customer table is logged per group processed, subject
				// to the user's log settings checked in InsertLogEntry.
				this.InsertLogEntry(DatabaseSettings.SqlTransactionType.Update, "Customer", customerID);
				num++;
			}
		}

		/// <summary>
		/// Writes a SqlTransactionLog row for the table and ID unless the logged-in user has
		/// logging turned off for this kind of action. Returns the new identity, or an empty string
		/// when skipped or on error. An empty id is stored as "-1".
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if (id == "")
			{
				id = "-1";
			}
			// The enum value is converted to its number. Values 1 to 10 each map to one of the
			// user's log flags, and any other number is always logged.
			short num = Convert.ToInt16(sqlTransactionType);
			if ((num == 1 && !this.loggedInUser.LogSelect)
				|| (num == 2 && !this.loggedInUser.LogMultiSelect)
				|| (num == 3 && !this.loggedInUser.LogUpdate)
				|| (num == 4 && !this.loggedInUser.LogMultiUpdate)
				|| (num == 5 && !this.loggedInUser.LogInsert)
				|| (num == 6 && !this.loggedInUser.LogMultiInsert)
				|| (num == 7 && !this.loggedInUser.LogDelete)
				|| (num == 8 && !this.loggedInUser.LogMultiDelete)
				|| (num == 9 && !this.loggedInUser.LogExport)
				|| (num == 10 && !this.loggedInUser.LogPrint))
			{
				return "";
			}
			SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				string[] array = new string[5];
				// The type number and the timestamp go into the SQL text as quoted literals;
				// table, id and user are parameters.
				array[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@tableName, @tableID, '";
				short num2 = num;
				array[1] = num2.ToString();
				array[2] = "', '";
				DateTime now = DateTime.Now;
				array[3] = ConvertToSqlDateTime(now);
				array[4] = "', @userName); select @@identity as IdentityNo7";
				sql = string.Concat(array);
				sqlCommand.CommandText = string.Format(sql, Name);
				sqlCommand.Parameters.AddWithValue("@tableName", table ?? "");
				sqlCommand.Parameters.AddWithValue("@tableID", id ?? "");
				sqlCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader["IdentityNo7"].ToString();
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
			return text;
		}
	}
}
