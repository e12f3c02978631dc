/*
 * Builds an OCR payment reference for a bill. It uses the customer's numbers and the active OCR
 * profile that matches the customer's company and the currency. This part also holds the database
 * helpers for the Log table, customer group links and the per-user transaction log. XCreateOCR
 * reads the customer, then the profile, fixes the width of each chosen part, orders the parts and
 * works out the filler digits. It then hands assembly to GetOCRwoModCheck and appends a Luhn or
 * Mod11 check digit. Every query opens and closes its own connection from
 * ConnectToDatabase(databaseConnection2), and SQL errors are reported through SqlExceptionError
 * and turned into an empty result instead of an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
	public partial class CustomerTransaction : Form
	{
		/// <summary>
		/// Returns "" when either query throws a SqlException. When no customer row or no profile
		/// row is found, it carries on with empty customer numbers or with the defaults set below.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			// Constant true that every profile flag below is compared against.
			bool flag = true;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			SqlDataReader sqlDataReader;
			SqlCommand sqlCommand;
			string commandText = "";
			string text = "";
			string text2 = "";

			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				commandText = "";
				// The customer and organisation numbers stay empty when no customer row matches;
				// they reach the reference only if the profile selects them.
				commandText = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader["CustomerNumber"].ToString();
					text2 = sqlDataReader["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			// These defaults apply when no active profile matches: the bill number alone in slot
			// 1, no width fixing, a minimum of 5 and a maximum of 12 characters, a fill of fifteen
			// zeros placed after the parts, and no check digits.
			bool flag2 = false;
			bool flag3 = true;
			bool flag4 = false;
			short num = 0;
			short num2 = 1;
			short num3 = 0;
			bool flag5 = false;
			bool flag6 = false;
			bool flag7 = false;
			short num4 = 5;
			short num5 = 5;
			short num6 = 5;
			short num7 = 5;
			short num8 = 12;
			string text3 = "";
			string text4 = "000000000000000";
			short num9 = 0;
			bool boolFillRandom = false;
			bool boolCheckLength = false;
			bool boolCheckModulus = false;
			short modulus = 0;
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				commandText = "";
				// The profile must be active and linked, through active rows, both to the
				// customer's company and to the requested currency; only the first matching row is
				// read.
				commandText = string.Concat(new string[]
				{
					"SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency",
					" AND Customer.CustomerID = @customerID",
					" AND Customer.CompanyID = OCRProfileCompany.CompanyID"
				});
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
				sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// The Order columns give each part's slot from 1 to 3, and the LengthInt
					// columns are the fixed widths used when the matching Length flag is true.
					flag2 = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
					flag3 = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
					flag4 = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
					num = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
					num2 = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
					num3 = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
					flag5 = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
					flag6 = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
					flag7 = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
					num4 = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
					num5 = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
					num6 = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
					num7 = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
					num8 = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
					text3 = sqlDataReader["StartFill"].ToString();
					text4 = sqlDataReader["Fill"].ToString();
					num9 = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
					boolFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
					boolCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
					boolCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
					modulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			string text5 = "";
			string text6 = "";
			string text7 = "";
			// When the profile fixes the customer number width, a longer number keeps its
			// rightmost num4 characters and a shorter one is left-padded with zeros. For width 5,
			// "1234567" becomes "34567" and "42" becomes "00042".
			if (flag5 == flag)
			{
				if (text.Length > num4)
				{
					text = text.Substring(text.Length - num4, num4);
				}
				else
				{
					if (text.Length < num4)
					{
						string text8 = "";
						short num11 = 0;
						if (0 < num4 - text.Length)
						{
							do
							{
								text8 += "0";
								num11 += 1;
							}
							while (num11 < num4 - text.Length);
						}
						text = text8 + text;
					}
				}
			}
			// Same width rule for the bill number, using num5.
			if (flag6 == flag)
			{
				if (billNumber.Length > num5)
				{
					billNumber = billNumber.Substring(billNumber.Length - num5, num5);
				}
				else
				{
					if (billNumber.Length < num5)
					{
						string text9 = "";
						short num13 = 0;
						if (0 < num5 - billNumber.Length)
						{
							do
							{
								text9 += "0";
								num13 += 1;
							}
							while (num13 < num5 - billNumber.Length);
						}
						billNumber = text9 + billNumber;
					}
				}
			}
			// Same width rule for the organisation number, using num6.
			if (flag7 == flag)
			{
				if (text2.Length > num6)
				{
					text2 = text2.Substring(text2.Length - num6, num6);
				}
				else
				{
					if (text2.Length < num6)
					{
						string text10 = "";
						short num14 = 0;
						if (0 < num6 - text2.Length)
						{
							do
							{
								text10 += "0";
								num14 += 1;
							}
							while (num14 < num6 - text2.Length);
						}
						text2 = text10 + text2;
					}
				}
			}
			// Slot 1 (text6) takes the first enabled part whose order is 1, checked as customer
			// number, then bill number, then organisation number. A slot with no matching part
			// stays empty.
			if (flag2 == flag && num == 1)
			{
				text6 = text;
			}
			else if (flag3 == flag && num2 == 1)
			{
				text6 = billNumber;
			}
			else if (flag4 == flag && num3 == 1)
			{
				text6 = text2;
			}
			// Slot 2 goes into text5 and slot 3 into text7, with the same precedence.
			if (flag2 == flag && num == 2)
			{
				text5 = text;
			}
			else if (flag3 == flag && num2 == 2)
			{
				text5 = billNumber;
			}
			else if (flag4 == flag && num3 == 2)
			{
				text5 = text2;
			}
			if (flag2 == flag && num == 3)
			{
				text7 = text;
			}
			else if (flag3 == flag && num2 == 3)
			{
				text7 = billNumber;
			}
			else if (flag4 == flag && num3 == 3)
			{
				text7 = text2;
			}
			// Each slot is passed through GetIntFromString and emptied when CheckIntString rejects
			// it, so only accepted values reach the reference.
			text6 = this.GetIntFromString(text6);
			text5 = this.GetIntFromString(text5);
			text7 = this.GetIntFromString(text7);
			if (!this.CheckIntString(text6))
			{
				text6 = "";
			}
			if (!this.CheckIntString(text5))
			{
				text5 = "";
			}
			if (!this.CheckIntString(text7))
			{
				text7 = "";
			}
			// num16 is the length of the start text plus all three slots, before any fill or check
			// digit.
			int num15 = text5.Length + text7.Length + text6.Length;
			int num16 = text3.Length + num15;
			// b counts the positions reserved for check digits, from 0 to 2.
			byte b = 0;
			if (boolCheckLength == flag)
			{
				b += 1;
			}
			if (boolCheckModulus == flag)
			{
				b += 1;
			}
			// The fill length is whatever is still missing to reach LengthMin. For LengthMin 10,
			// no start text, one part "00042" and both checks on, length = 10 - (2 + 5) = 3.
			int length = (int)(num7 - (int)(b + (short)num16));
			if (length > 0)
			{
				// With FillRandom the fill is made of length fresh digits from randNum.Next(0, 9),
				// whose upper bound is exclusive, so each digit is 0 to 8.
				if (boolFillRandom)
				{
					text4 = "";
					int num18 = 0;
					if (0 < length)
					{
						do
						{
							int num17 = randNum.Next(0, 9);
							text4 += num17.ToString();
							num18 = num18 + 1;
						}
						while (num18 < length);
					}
				}
				else
				{
					// Otherwise the profile's Fill text is right-padded with zeros, or cut to its
					// first length characters, so that it is exactly length long. With Fill
					// "000000000000000" and length 3, it becomes "000".
					if (length > text4.Length)
					{
						int num19 = 0;
						int fillCount = length - text4.Length;
						if (0 < fillCount)
						{
							do
							{
								text4 += "0";
								num19 = num19 + 1;
							}
							while (num19 < fillCount);
						}
					}
					else
					{
						text4 = text4.Substring(0, length);
					}
				}
			}
			else
			{
				// When the start text, parts and check digits already reach LengthMin, no fill is
				// added.
				text4 = "";
			}
			// Assembles start text, slots and fill, cut to LengthMax less the check positions,
			// with the length digit added when CheckLength is set; the modulus digit is appended
			// below.
			text = this.GetOCRwoModCheck(text3, text6, text5, text7, num8, text4, num9, boolCheckLength, boolCheckModulus);
			if (boolCheckModulus == flag)
			{
				// Modulus 0 appends GetLuhn's digit and 1 appends GetMod11's; any other value
				// appends no check digit.
				if (modulus == 0)
				{
					text += this.GetLuhn(text);
				}
				else
				{
					if (modulus == 1)
					{
						// When Mod11 yields "X", one digit is raised by one, with 9 wrapping to 0,
						// and the check is taken once more. The appended value is whatever that
						// second GetMod11 call returns.
						string mod = this.GetMod11(text);
						if (mod == "X")
						{
							// With fill present, the fill's last digit is changed and the
							// reference rebuilt, which also recomputes the length digit; fill
							// "000" becomes "001".
							if (text4.Length > 0)
							{
								short num20 = (short)(Convert.ToInt16(text4.Substring(text4.Length - 1, 1)) + 1);
								if (num20 > 9)
								{
									num20 = 0;
								}
								short num21 = num20;
								string str = text4.Substring(0, text4.Length - 1);
								text4 = str + num21.ToString();
								text = this.GetOCRwoModCheck(text3, text6, text5, text7, num8, text4, num9, boolCheckLength, true);
							}
							else
							{
								// Without fill, the third character from the end is raised and the
								// last two are kept; "1234567" becomes "1234667".
								short num22 = (short)(Convert.ToInt16(text.Substring(text.Length - 3, 1)) + 1);
								if (num22 > 9)
								{
									num22 = 0;
								}
								short num23 = num22;
								int startIndex = text.Length - 3;
								int startIndex2 = text.Length - 2;
								text = text.Substring(0, startIndex) + num23.ToString() + text.Substring(startIndex2, 2);
							}
							mod = this.GetMod11(text);
						}
						text += mod;
					}
				}
			}
			return text;
		}

		/// <summary>
		/// Joins the start text, the three slots and the fill. FillPosition 0 puts the fill last, 1
		/// right after the start text, 2 after the first slot and 3 after the second; any other
		/// value gives an empty result. One position per enabled check is then reserved from
		/// intLengthMax, and the text keeps only its leftmost characters to fit.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{
			bool flag = true;
			string text = "";
			if (intFillPosition == 0)
			{
				text = string.Concat(new string[]
				{
					strStart,
					ocrString1,
					ocrString2,
					ocrString3,
					strFill
				});
			}
			else
			{
				if (intFillPosition == 1)
				{
					text = string.Concat(new string[]
					{
						strStart,
						strFill,
						ocrString1,
						ocrString2,
						ocrString3
					});
				}
				else
				{
					if (intFillPosition == 2)
					{
						text = string.Concat(new string[]
						{
							strStart,
							ocrString1,
							strFill,
							ocrString2,
							ocrString3
						});
					}
					else
					{
						if (intFillPosition == 3)
						{
							text = string.Concat(new string[]
							{
								strStart,
								ocrString1,
								ocrString2,
								strFill,
								ocrString3
							});
						}
					}
				}
			}
			// With LengthMax 12 and both checks on, the body is cut to 10 characters.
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
			// The length digit counts the finished reference: the body, this digit and the modulus
			// digit when one follows. Only the last decimal digit of that count is appended, so a
			// body of 8 with both checks gives 10 and "0" is added.
			if (boolCheckLength == flag)
			{
				short num = (short)((short)text.Length + 1);

				if (boolCheckModulus == flag)
				{
					num += 1;
				}

				if (num < 10)
				{
					text += num.ToString();
				}
				else
				{
					if (num < 100)
					{
						text = text + num.ToString().Substring(1, 1);
					}
					else
					{
						if (num < 1000)
						{
							text = text + num.ToString().Substring(2, 1);
						}
						else
						{
							if (num < 10000)
							{
								text = text + num.ToString().Substring(3, 1);
							}
							else
							{
								if (num < 100000)
								{
									text = text + num.ToString().Substring(4, 1);
								}
							}
						}
					}
				}
			}
			return text;
		}

		/// <summary>Lägger till informationstext i databasens loggtabell</summary>
		/// <param name="title">Textsträng som förklarar det som loggas</param>
		/// <param name="text">Textsträng med den aktuella loggtexten</param>
		/// <returns>Platsnumret i databasen för den inlagda loggposten</returns>
		private string LogSaveNew(string title, string text)
		{
			// Writes one Log row stamped with the current time and the logged-in user, and returns
			// its new ID read through select @@identity. Returns "" when the insert fails or no
			// row comes back. Title and text go through ProperSqlString with 50 and 99999 before
			// being placed between quotes.
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			SqlCommand sqlCommand;
			SqlDataReader sqlDataReader;
			string text3 = "";

			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				DateTime dateTime = DateTime.Now;
				string text2 = "";
				text2 = string.Concat(new string[]
				{
					"INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('",
					this.ProperSqlString(title, 50),
					"', '",
					this.ProperSqlString(text, 99999),
					"', '",
					this.ConvertToSqlDateTime(dateTime),
					"', @userName); select @@identity as IdentityNo5"
				});
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text3 = sqlDataReader["IdentityNo5"].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				string result = "";
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			return text3;
		}

		/// <summary>
		/// Returns the IDs of active customer groups matching the condition in sqlString. That text
		/// is appended right after "Active = 'True' ", so it must be empty or begin with a
		/// connector such as AND. The array starts as ten empty strings and grows by ten through
		/// IncreaseStringArray when full; AddCustomerGroup stops at the first empty entry. On a SQL
		/// error the IDs read so far are returned.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{

			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			SqlDataReader sqlDataReader;
			string[] array = new string[10];
			short num = 0;
			if ((int)num < array.Length)
			{
				do
				{
					array[(int)num] = "";
					num += 1;
				}
				while ((int)num < array.Length);
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				int num2 = 0;
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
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
				this.SqlExceptionError(ex);
				string[] result = array;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			return array;
		}

		/// <summary>
		/// Looks up a group ID by exact name. It returns the first matching row's ID, "-1" when no
		/// group has that name, and "" when the query fails, so callers can tell "not found" from
		/// "error".
		/// </summary>
		private string GetCustomerGroupID(string name)
		{

			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			SqlDataReader sqlDataReader;

			string result = "";

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@name", name ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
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
				string result2 = "";
				return result2;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// For each group ID, makes sure an active CustomerGroupPost row links the group to the
		/// customer. A pair that already has a row is set active again rather than inserted a
		/// second time. The loop ends at the end of the array, at the first empty ID, when
		/// customerID is empty, or at the first SQL error; a null array does nothing.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				SqlConnection sqlConnection = new SqlConnection();
				SqlCommand sqlCommand = new SqlCommand();
				SqlCommand sqlCommand2 = new SqlCommand();
				SqlDataReader sqlDataReader;
				SqlDataReader sqlDataReader2;
				sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
				int i = 0;
				while (i < customerGroupID.Length && !(customerID == "") && !(customerGroupID[i] == ""))
				{
					string text = "";
					try
					{
						sqlCommand2 = new SqlCommand();
						sqlCommand2.Connection = sqlConnection;
						sqlCommand2.CommandType = CommandType.Text;
						string commandText = "";
						commandText = string.Concat(new string[]
						{
							"SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID",
							" AND CustomerID = @customerID"
						});
						sqlCommand2.CommandText = string.Format(commandText, this.Name);
						sqlCommand2.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
						sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");
						sqlConnection.Open();
						sqlDataReader = sqlCommand2.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							sqlDataReader.Read();
							text = sqlDataReader["CustomerGroupPostID"].ToString();
						}
					}
					catch (SqlException ex)
					{
						this.SqlExceptionError(ex);
						break;
					}
					finally
					{
						sqlConnection.Close();
					}
					if (text == "")
					{
						try
						{
							sqlCommand = new SqlCommand();
							sqlCommand.Connection = sqlConnection;
							sqlCommand.CommandType = CommandType.Text;
							string text2 = "";
							text2 = string.Concat(new string[]
							{
								"INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('",
								"True', @customerGroupID, @customerID",
								"); select @@identity as IdentityNo6"
							});
							sqlCommand.CommandText = string.Format(text2, this.Name);
							sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
							sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
							sqlConnection.Open();
							sqlDataReader2 = sqlCommand.ExecuteReader();
							string str = "";
							if (sqlDataReader2.HasRows)
							{
								sqlDataReader2.Read();
								str = sqlDataReader2["IdentityNo6"].ToString();
							}
						}
						catch (SqlException ex2)
						{
							this.SqlExceptionError(ex2);
							break;
						}
						finally
						{
							sqlConnection.Close();
						}
					}
					else
					{
						try
						{
							sqlCommand = new SqlCommand();
							sqlCommand.Connection = sqlConnection;
							sqlCommand.CommandType = CommandType.Text;
							string commandText2 = "";
							commandText2 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
							sqlCommand.CommandText = string.Format(commandText2, this.Name);
							sqlCommand.Parameters.AddWithValue("@customerGroupPostID", text);
							sqlConnection.Open();
							int num = sqlCommand.ExecuteNonQuery();
						}
						catch (SqlException ex3)
						{
							this.SqlExceptionError(ex3);
							break;
						}
						finally
						{
							sqlConnection.Close();
						}
					}
					// Each processed group logs an Update against the Customer table with
					// customerID, subject to the user's LogUpdate flag.
					this.InsertLogEntry(CustomerTransaction.SqlTransactionType.Update, "Customer", customerID);
					i++;
				}
			}
		}

		/// <summary>
		/// Writes one SqlTransactionLog row for the given operation and returns its new ID. It
		/// returns "" when logging is turned off for that operation or the insert fails. The enum
		/// value is converted to a number: 1 to 10 each map to one of the logged-in user's Log
		/// flags, and any other value is always logged. An empty id is stored as "-1".
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if (id == "")
			{
				id = "-1";
			}
			short num = Convert.ToInt16(sqlTransactionType);
			bool flag = true;
			if (num == 1)
			{
				flag = this.loggedInUser.LogSelect;
			}
			else if (num == 2)
			{
				flag = this.loggedInUser.LogMultiSelect;
			}
			else if (num == 3)
			{
				flag = this.loggedInUser.LogUpdate;
			}
			else if (num == 4)
			{
				flag = this.loggedInUser.LogMultiUpdate;
			}
			else if (num == 5)
			{
				flag = this.loggedInUser.LogInsert;
			}
			else if (num == 6)
			{
				flag = this.loggedInUser.LogMultiInsert;
			}
			else if (num == 7)
			{
				flag = this.loggedInUser.LogDelete;
			}
			else if (num == 8)
			{
				flag = this.loggedInUser.LogMultiDelete;
			}
			else if (num == 9)
			{
				flag = this.loggedInUser.LogExport;
			}
			else if (num == 10)
			{
				flag = this.loggedInUser.LogPrint;
			}
			if (!flag)
			{
				return "";
			}
			SqlConnection sqlConnection = new SqlConnection();
			SqlCommand sqlCommand = new SqlCommand();
			SqlDataReader sqlDataReader;
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = string.Concat(new string[]
				{
					"INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(",
					"@tableName, @tableID, '",
					num.ToString(),
					"', '",
					this.ConvertToSqlDateTime(DateTime.Now),
					"', @userName",
					"); select @@identity as IdentityNo7"
				});
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableName", table ?? "");
				sqlCommand.Parameters.AddWithValue("@tableID", id ?? "");
				sqlCommand.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader["IdentityNo7"].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				string result = "";
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			return text;
		}
	}
}
