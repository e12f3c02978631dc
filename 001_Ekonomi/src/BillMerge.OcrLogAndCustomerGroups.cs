/*
 * Builds OCR payment references for bills, writes rows to the Log and SqlTransactionLog tables,
 * and reads or links customer groups. XCreateOCR gathers the customer's numbers and the OCRProfile
 * for the customer's company and currency, then pads or trims each number and puts the numbers in
 * order. It then computes the fill and calls GetOCRwoModCheck to assemble and truncate before
 * appending a Luhn or mod 11 digit. AddCustomerGroup inserts or reactivates CustomerGroupPost rows
 * and records each one through InsertLogEntry. InsertLogEntry writes only when the logged-in
 * user's switch for that transaction type is on. Each query opens and closes the shared connection
 * itself, and SqlExceptions go to SqlExceptionError with "" or an early exit as the result.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class BillMerge : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds an OCR reference from the bill number and the customer's CustomerNumber and
		/// OrganisationNumber, shaped by the OCRProfile linked to the customer's company and the
		/// given currency. The locals hold the settings used when no profile matches: bill number
		/// only, in first place, with no length fixing. They also set minimum length 5, maximum 12,
		/// a fill of zeros at the end and no check digits. Only the first matching profile row is
		/// read. Returns "" on a SqlException.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			System.Data.SqlClient.SqlConnection connection = null;
			System.Data.SqlClient.SqlDataReader reader = null;
			string sqlString = null;
			string fillString = "000000000000000";
			short fillPosition = 0;
			bool boolFillRandom = false;
			bool boolCheckLength = false;
			bool boolCheckModulus = false;
			short intModulus = 0;
			bool trueValue = true;
			bool boolCustomerNumber = false;
			bool boolBillNumber = true;
			bool boolOrganisationNumber = false;
			short customerNumberOrder = 0;
			short billNumberOrder = 1;
			short organisationNumberOrder = 0;
			bool boolCustomerNumberLength = false;
			bool boolBillNumberLength = false;
			bool boolOrganisationNumberLength = false;
			short customerNumberLengthInt = 5;
			short billNumberLengthInt = 5;
			short organisationNumberLengthInt = 5;
			short intLengthMin = 5;
			string strStart = "";
			short intLengthMax = 12;
			//End All OCR

			//Get Customer info
			string customerNumber = "";
			string organisationNumber = "";
			// An unknown customerID leaves customerNumber and organisationNumber empty, so they
			// contribute empty blocks.
			connection = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand customerCommand = new System.Data.SqlClient.SqlCommand();
				customerCommand.Connection = connection;
				customerCommand.CommandType = System.Data.CommandType.Text;
				sqlString = "";
				sqlString = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
				customerCommand.CommandText = string.Format(sqlString, Name);
				customerCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				connection.Open();
				reader = customerCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					customerNumber = reader["CustomerNumber"].ToString();
					organisationNumber = reader["OrganisationNumber"].ToString();
				}
				//End if
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				connection.Close();
				//End try
			}
			//End get customer info

			//Get OCR info
			try
			{
				System.Data.SqlClient.SqlCommand ocrCommand = new System.Data.SqlClient.SqlCommand();
				ocrCommand.Connection = connection;
				ocrCommand.CommandType = System.Data.CommandType.Text;
				sqlString = "";
				sqlString = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber," 
					+ "OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,"
					+ "OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,"
					+ "OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,"
					+ "OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,"
					+ "OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus "
					+ "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer "
					+ "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID "
					+ "AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " 
					+ "AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency"
					+ " AND Customer.CustomerID = @CustomerID"
					+ " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				ocrCommand.CommandText = string.Format(sqlString, Name);
				ocrCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				ocrCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				connection.Open();
				reader = ocrCommand.ExecuteReader();
				// Without a profile row for this company and currency, the defaults set above stay
				// in force.
				if (reader.HasRows)
				{
					reader.Read();
					boolCustomerNumber = Convert.ToBoolean(reader["CustomerNumber"].ToString());
					boolBillNumber = Convert.ToBoolean(reader["BillNumber"].ToString());
					boolOrganisationNumber = Convert.ToBoolean(reader["OrganisationNumber"].ToString());
					customerNumberOrder = Convert.ToInt16(reader["CustomerNumberOrder"].ToString());
					billNumberOrder = Convert.ToInt16(reader["BillNumberOrder"].ToString());
					organisationNumberOrder = Convert.ToInt16(reader["OrganisationNumberOrder"].ToString());
					boolCustomerNumberLength = Convert.ToBoolean(reader["CustomerNumberLength"].ToString());
					boolBillNumberLength = Convert.ToBoolean(reader["BillNumberLength"].ToString());
					boolOrganisationNumberLength = Convert.ToBoolean(reader["OrganisationNumberLength"].ToString());
					customerNumberLengthInt = Convert.ToInt16(reader["CustomerNumberLengthInt"].ToString());
					billNumberLengthInt = Convert.ToInt16(reader["BillNumberLengthInt"].ToString());
					organisationNumberLengthInt = Convert.ToInt16(reader["OrganisationNumberLengthInt"].ToString());
					intLengthMin = Convert.ToInt16(reader["LengthMin"].ToString());
					intLengthMax = Convert.ToInt16(reader["LengthMax"].ToString());
					strStart = reader["StartFill"].ToString();
					fillString = reader["Fill"].ToString();
					fillPosition = Convert.ToInt16(reader["FillPosition"].ToString());
					boolFillRandom = Convert.ToBoolean(reader["FillRandom"].ToString());
					boolCheckLength = Convert.ToBoolean(reader["CheckLength"].ToString());
					boolCheckModulus = Convert.ToBoolean(reader["CheckModulus"].ToString());
					intModulus = Convert.ToInt16(reader["Modulus"].ToString());
				}
				//End if
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				connection.Close();
				//End try
			}
			//End get OCR info

			//Set OCR blocks
			string firstBlock = "";
			string secondBlock = "";
			string thirdBlock = "";
			// With length fixing on, a number keeps only its rightmost N characters when longer
			// and gets leading zeros when shorter. With N = 5, 1234567 becomes 34567 and 42
			// becomes 00042. The bill number and organisation number below get the same treatment
			// with their own lengths.
			if (boolCustomerNumberLength == trueValue)
			{
				if (customerNumber.Length > customerNumberLengthInt)
				{
					customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLengthInt, customerNumberLengthInt);
				}
				else if (customerNumber.Length < customerNumberLengthInt)
				{
					string zeros = "";
					short count = 0;
					if (0 < customerNumberLengthInt - customerNumber.Length)
					{
						do
						{
							zeros = zeros + "0";
							count = (short)(count + 1);
						} while (count < customerNumberLengthInt - customerNumber.Length);
					}
					customerNumber = zeros + customerNumber;
				}
				//End if
			}
			if (boolBillNumberLength == trueValue)
			{
				if (billNumber.Length > billNumberLengthInt)
				{
					billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
				}
				else if (billNumber.Length < billNumberLengthInt)
				{
					string zeros = "";
					short count = 0;
					if (0 < billNumberLengthInt - billNumber.Length)
					{
						do
						{
							zeros = zeros + "0";
							count = (short)(count + 1);
						} while (count < billNumberLengthInt - billNumber.Length);
					}
					billNumber = zeros + billNumber;
				}
				//End if
			}
			if (boolOrganisationNumberLength == trueValue)
			{
				if (organisationNumber.Length > organisationNumberLengthInt)
				{
					organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLengthInt, organisationNumberLengthInt);
				}
				else if (organisationNumber.Length < organisationNumberLengthInt)
				{
					string zeros = "";
					short count = 0;
					if (0 < organisationNumberLengthInt - organisationNumber.Length)
					{
						do
						{
							zeros = zeros + "0";
							count = (short)(count + 1);
						} while (count < organisationNumberLengthInt - organisationNumber.Length);
					}
					organisationNumber = zeros + organisationNumber;
				}
				//End if
			}
			//End set OCR blocks

			//Insert OCR blocks into order
			bool customerNumberSecond = false;
			// Each enabled number goes into the slot given by its order value 1, 2 or 3; an order
			// of 0 or above 3 means it is never placed. When two enabled numbers claim the same
			// slot, the customer number wins, then the bill number, then the organisation number.
			// For example, customer order 2 and bill order 1 give first = bill number and second =
			// customer number.
			if (boolCustomerNumber == trueValue && customerNumberOrder == 1)
			{
				firstBlock = customerNumber;
			}
			else
			{
				if (boolBillNumber == trueValue && billNumberOrder == 1)
				{
					firstBlock = billNumber;
				}
				else if (boolOrganisationNumber == trueValue && organisationNumberOrder == 1)
				{
					firstBlock = organisationNumber;
				}
				//End if

				if (boolCustomerNumber == trueValue && customerNumberOrder == 2)
				{
					secondBlock = customerNumber;
					// customerNumberSecond stops the bill or organisation number from overwriting
					// slot two, and keeps the customer number out of slot three.
					customerNumberSecond = true;
				}
			}
			//End if

			if (!customerNumberSecond)
			{
				if (boolBillNumber == trueValue && billNumberOrder == 2)
				{
					secondBlock = billNumber;
				}
				else if (boolOrganisationNumber == trueValue && organisationNumberOrder == 2)
				{
					secondBlock = organisationNumber;
				}
				//End if
			}

			if (!customerNumberSecond && boolCustomerNumber == trueValue && customerNumberOrder == 3)
			{
				thirdBlock = customerNumber;
			}
			else if (boolBillNumber == trueValue && billNumberOrder == 3)
			{
				thirdBlock = billNumber;
			}
			else if (boolOrganisationNumber == trueValue && organisationNumberOrder == 3)
			{
				thirdBlock = organisationNumber;
			}
			//End if

			firstBlock = GetIntFromString(firstBlock);
			secondBlock = GetIntFromString(secondBlock);
			thirdBlock = GetIntFromString(thirdBlock);

			//Force empty field if any bogus characters
			if (!(CheckIntString(firstBlock)))
			{
				firstBlock = "";
			}

			if (!(CheckIntString(secondBlock)))
			{
				secondBlock = "";
			}
			if (!(CheckIntString(thirdBlock)))
			{
				thirdBlock = "";
			}

			//Set fill
			int blockLength = secondBlock.Length + thirdBlock.Length + firstBlock.Length;
			short totalLength = (short)(strStart.Length + blockLength);
			short checkDigits = 0;
			short lengthDigit = (short)(boolCheckLength ? 1 : 0);
			checkDigits = lengthDigit;
			if (boolCheckModulus == trueValue)
			{
				checkDigits = (short)(checkDigits + 1);
			}
			short fillLength = (short)(intLengthMin - (short)(checkDigits + totalLength));

			short digit;
			if (fillLength > 0)
			{
				if (!boolFillRandom)
				{
					// A fixed fill is padded with zeros or cut to the needed length; the default
					// of fifteen zeros cut to 2 gives 00.
					if (fillLength > fillString.Length)
					{
						short count = 0;
						short missing = (short)(fillLength - fillString.Length);
						if (0 < missing)
						{
							do
							{
								fillString = fillString + "0";
								count = (short)(count + 1);
							} while (count < missing);
						}
					}
					else
					{
						fillString = fillString.Substring(0, fillLength);
					//End if
					}
				}
				else
				{
					fillString = "";
					short count = 0;
					if (0 < fillLength)
					{
						do
						{
							// Random.Next excludes its upper bound, so each random fill digit is 0
							// to 8.
							int randomDigit = randNum.Next(0, 9);
							fillString = fillString + randomDigit;
							count = (short)(count + 1);
						} while (count < fillLength);
					}
				//End if
				}
			}
			else
			{
				fillString = "";
			//End if
			}
			//End set fill

			string ocr = GetOCRwoModCheck(strStart, firstBlock, secondBlock, thirdBlock, intLengthMax, fillString, fillPosition, boolCheckLength, boolCheckModulus);

			// Modulus 0 appends a digit from GetLuhn and 1 appends one from GetMod11; any other
			// Modulus value appends no check digit.
			if (boolCheckModulus == trueValue)
			{
				if (intModulus == 0)
				{
					//Luhn
					ocr = ocr + GetLuhn(ocr);
				}
				else if (intModulus == 1)
				{
					//Mod 11
					string modCheck = GetMod11(ocr);
					// When GetMod11 returns "X", one digit is changed and the check recomputed
					// once. With fill present, its last digit is raised by one, with 9 wrapping to
					// 0 (fill 07 becomes 08), and the OCR is rebuilt. Without fill, the third
					// character from the end is raised the same way, keeping the last two
					// characters. The recomputed check is appended whatever it is.
					if (modCheck == "X")
					{
						if (fillString.Length > 0)
						{
							digit = (short)(Convert.ToInt16(fillString.Substring(fillString.Length - 1, 1)) + 1);
							digit = (short)(digit <= 9 ? digit : 0);
							fillString = fillString.Substring(0, fillString.Length - 1) + digit;
							ocr = GetOCRwoModCheck(strStart, firstBlock, secondBlock, thirdBlock, intLengthMax, fillString, fillPosition, boolCheckLength, true);
						}
						else
						{
							digit = (short)(Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
							digit = (short)(digit <= 9 ? digit : 0);
							ocr = ocr.Substring(0, ocr.Length - 3) + digit + ocr.Substring(ocr.Length - 2, 2);
						}
						modCheck = GetMod11(ocr);
					}
					ocr = ocr + modCheck;
				}
			}
			//End if
			return ocr;
		}

		/// <summary>
		/// Joins start text, three blocks and fill, with intFillPosition choosing where the fill
		/// goes: 0 at the end, 1 right after the start text, 2 after the first block, 3 after the
		/// second. Any other position leaves the result empty. The maximum is then reduced by one
		/// for each enabled check digit, and the text is cut from the right to fit.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill,
										short intFillPosition, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolCheckLength,
										[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool boolCheckModulus)
		{
			bool trueValue = true;
			string ocr = "";
			if (intFillPosition == 0)
			{
				string[] parts = new string[5];
				parts[0] = strStart;
				parts[1] = ocrString1;
				parts[2] = ocrString2;
				parts[3] = ocrString3;
				parts[4] = strFill;
				ocr = string.Concat(parts);
			}
			else if (intFillPosition == 1)
			{
				string[] parts = new string[5];
				parts[0] = strStart;
				parts[1] = strFill;
				parts[2] = ocrString1;
				parts[3] = ocrString2;
				parts[4] = ocrString3;
				ocr = string.Concat(parts);
			}
			else if (intFillPosition == 2)
			{
				string[] parts = new string[5];
				parts[0] = strStart;
				parts[1] = ocrString1;
				parts[2] = strFill;
				parts[3] = ocrString2;
				parts[4] = ocrString3;
				ocr = string.Concat(parts);
			}
			else if (intFillPosition == 3)
			{
				string[] parts = new string[5];
				parts[0] = strStart;
				parts[1] = ocrString1;
				parts[2] = ocrString2;
				parts[3] = strFill;
				parts[4] = ocrString3;
				ocr = string.Concat(parts);
			}
			//End if
			if (boolCheckLength == trueValue)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (boolCheckModulus == trueValue)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (ocr.Length > intLengthMax)
			{
				ocr = ocr.Substring(0, intLengthMax);
			}
			//End if
			if (boolCheckLength == trueValue)
			{
				// The length digit counts the final OCR, including itself and any modulus digit
				// still to come, and only the last decimal digit of that count is appended. Nine
				// characters with both checks give 11, so 1 is added.
				short length = 0;
				length = (short)(ocr.Length + 1);
				if (boolCheckModulus == trueValue)
				{
					length = (short)(length + 1);
				}
				//End if
				if (length < 10)
				{
					ocr = ocr + length;
				}
				else if (length < 100)
				{
					ocr = ocr + length.ToString().Substring(1, 1);
				}
				else if (length < 1000)
				{
					ocr = ocr + length.ToString().Substring(2, 1);
				}
				else if (length < 10000)
				{
					ocr = ocr + length.ToString().Substring(3, 1);
				}
				else if (length < 100000)
				{
					ocr = ocr + length.ToString().Substring(4, 1);
					//End if
				}
			}
			return ocr;
		}

		private string LogSaveNew(string title, string text)
		{
			string[] sqlParts;
			System.Data.SqlClient.SqlCommand command;
			System.Data.SqlClient.SqlDataReader reader;
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
			string sqlString = null;
			DateTime now;
			string identity = "";
			try
			{
				command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				now = DateTime.Now;
				sqlString = "";
				sqlParts = new string[9];
				sqlParts[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(";
				sqlParts[1] = "@Title";
				sqlParts[2] = ", ";
				sqlParts[3] = "@Text";
				sqlParts[4] = ", '";
				sqlParts[5] = ConvertToSqlDateTime(now);
				sqlParts[6] = "', ";
				sqlParts[7] = "@UserCreated";
				sqlParts[8] = "); select @@identity as IdentityNo5";
				sqlString = string.Concat(sqlParts);
				command.CommandText = string.Format(sqlString, Name);
				command.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				command.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				connection.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					identity = reader["IdentityNo5"].ToString();
				}
				//End if
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				connection.Close();
			}
			//End try
			return identity;
		}

		/// <summary>
		/// Null becomes an empty string, and longer text keeps its first maxLength characters;
		/// maxLength must not be negative, since Substring would throw.
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if (value == null) return "";
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		/// <summary>
		/// Returns the active CustomerGroup IDs matched by the extra clause sqlString. The clause
		/// is appended after Active = 'True', so it must begin with its own AND. The array starts
		/// as ten empty strings, and IncreaseStringArray(groupIDs, 10) is called whenever the next
		/// row would fall outside it. Unused slots stay "", which AddCustomerGroup treats as the
		/// end of the list. After a SqlException the IDs read so far are still returned.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
			string[] groupIDs = new string[10];
			short index = 0;
			if (0 < groupIDs.Length)
			{
				do
				{
					groupIDs[index] = "";
					index = (short)(index + 1);
				} while (index < groupIDs.Length);
			}
			System.Data.SqlClient.SqlCommand command;
			int count;
			string selectString;
			System.Data.SqlClient.SqlDataReader reader;
			try
			{
				command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				selectString = "";
				selectString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				command.CommandText = string.Format(selectString, Name);
				connection.Open();
				reader = command.ExecuteReader();
				count = 0;
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						if (count >= groupIDs.Length)
						{
							groupIDs = IncreaseStringArray(groupIDs, 10);
						}
						groupIDs[count] = reader["CustomerGroupID"].ToString();
						count = count + 1;
					}
				}
				//End if
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				connection.Close();
				//End try
			}

			return groupIDs;
		}

		/// <summary>
		/// Looks up a group by exact name, with no Active filter, and returns the first ID found.
		/// It returns "-1" when no group has that name and "" after a SqlException, so callers can
		/// tell not-found from failure.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
			string companyID = "";
			System.Data.SqlClient.SqlCommand command;
			string sqlString;
			System.Data.SqlClient.SqlDataReader reader;
			try
			{
				command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				sqlString = "";
				sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
				command.CommandText = string.Format(sqlString, Name);
				command.Parameters.AddWithValue("@Name", name ?? "");
				connection.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					companyID = reader["CustomerGroupID"].ToString();
				}
				else
				{
					companyID = "-1";
					//End if
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				connection.Close();
			}
			//End try
			return companyID;
	    }

		//Adds customer to one or many customer group(s)
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			// A null array does nothing. The loop stops at the first empty ID, or at once when
			// customerID is empty, which fits the padded arrays from GetCustomerGroup. Each
			// processed group is logged as an Update on Customer.
			if (customerGroupID == null) return;

			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);

			for (int i = 0; i < customerGroupID.Length && customerID != "" && customerGroupID[i] != ""; i++)
			{
				System.Data.SqlClient.SqlCommand insertCommand;
				System.Data.SqlClient.SqlCommand updateCommand;
				System.Data.SqlClient.SqlCommand selectCommand;
				System.Data.SqlClient.SqlDataReader insertReader;
				System.Data.SqlClient.SqlDataReader selectReader;

				string customerGroupPostID = "";
				string[] insertParts;
				string[] selectParts;
				string selectSql, insertSql;

				//SELECT if exists
				try
				{
					selectCommand = new System.Data.SqlClient.SqlCommand();
					selectCommand.Connection = connection;
					selectCommand.CommandType = System.Data.CommandType.Text;
					selectSql = "";
					selectParts = new string[4];
					selectParts[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  " +
						"CustomerGroupID = ";
					selectParts[1] = "@CustomerGroupID";
					selectParts[2] = " AND CustomerID = ";
					selectParts[3] = "@CustomerID";
					selectSql = string.Concat(selectParts);
					selectCommand.CommandText = string.Format(selectSql, Name);
					selectCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
					selectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					connection.Open();
					selectReader = selectCommand.ExecuteReader();

					if (selectReader.HasRows)
					{
						selectReader.Read();
						customerGroupPostID = selectReader["CustomerGroupPostID"].ToString();
					}
					//End if
				}
				catch (System.Data.SqlClient.SqlException ex1)
				{
					SqlExceptionError(ex1);
					// Any SqlException ends the whole loop, so the remaining groups are not linked
					// and no log entry is written for the failing one.
					break;
				}
				finally
				{
					connection.Close();
					//End try
				}

				// A missing link is inserted as active, and an existing one, active or not, is set
				// active again. A repeated call for the same group and customer therefore reuses
				// the row instead of adding a second one.
				if (customerGroupPostID == "")
				{
					//Entry not found, insert
					try
					{
						insertCommand = new System.Data.SqlClient.SqlCommand();
						insertCommand.Connection = connection;
						insertCommand.CommandType = System.Data.CommandType.Text;
						insertSql = "";
						insertParts = new string[6];
						insertParts[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
						insertParts[1] = "True', ";
						insertParts[2] = "@CustomerGroupID";
						insertParts[3] = ", ";
						insertParts[4] = "@CustomerID";
						insertParts[5] = "); select @@identity as IdentityNo6";
						insertSql = string.Concat(insertParts);
						insertCommand.CommandText = string.Format(insertSql, Name);
						insertCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
						insertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						connection.Open();
						insertReader = insertCommand.ExecuteReader();
						if (insertReader.HasRows)
						{
							insertReader.Read();
							customerGroupPostID = insertReader["IdentityNo6"].ToString();
						}
						//End if
					}
					catch (System.Data.SqlClient.SqlException ex2)
					{
						SqlExceptionError(ex2);
						break;
					}
					finally
					{
						connection.Close();
						//End try
					}
				}
				else
				{
					//Entry exists, set active
					try
					{
						updateCommand = new System.Data.SqlClient.SqlCommand();
						updateCommand.Connection = connection;
						updateCommand.CommandType = System.Data.CommandType.Text;
						string updateSql = "";
						updateSql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
						updateCommand.CommandText = string.Format(updateSql, Name);
						updateCommand.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
						connection.Open();
						updateCommand.ExecuteNonQuery();
					}
					catch (System.Data.SqlClient.SqlException ex2)
					{
						SqlExceptionError(ex2);
						break;
					}
					finally
					{
						connection.Close();
						//End try
					}
				}
				//End if
				InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
			}
		}

		/// <summary>
		/// Records an action in SqlTransactionLog and returns the new row's identity, or "" when
		/// skipped or after a SqlException. An empty id is stored as -1.
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if (id == "")
			{
				id = "-1";
			}
			string[] sqlParts;
			// Convert.ToInt16 on an Enum gives its underlying numeric value. Values 1 to 10 each
			// pick one logging switch of loggedInUser, and a false switch skips the write. Values
			// outside 1 to 10 are always logged.
			short transactionType = Convert.ToInt16(sqlTransactionType);
			if (transactionType == 1)
			{
				if (loggedInUser.LogSelect == false) return "";
			}
			else if (transactionType == 2)
			{
				if (loggedInUser.LogMultiSelect == false) return "";
			}
			else if (transactionType == 3)
			{
				if (loggedInUser.LogUpdate == false) return "";
			}
			else if (transactionType == 4)
			{
				if (loggedInUser.LogMultiUpdate == false) return "";
			}
			else if (transactionType == 5)
			{
				if (loggedInUser.LogInsert == false) return "";
			}
			else if (transactionType == 6)
			{
				if (loggedInUser.LogMultiInsert == false) return "";
			}
			else if (transactionType == 7)
			{
				if (loggedInUser.LogDelete == false) return "";
			}
			else if (transactionType == 8)
			{
				if (loggedInUser.LogMultiDelete == false) return "";
			}
			else if (transactionType == 9)
			{
				if (loggedInUser.LogExport == false) return "";
			}
			else if (transactionType == 10)
			{
				if (loggedInUser.LogPrint == false) return "";
			}
			//End if
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
			string sqlString = "";
			System.Data.SqlClient.SqlCommand command;
			System.Data.SqlClient.SqlDataReader reader;
			string identity = "";
			try
			{
				command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				sqlString = "";
				sqlParts = new string[12];
				sqlParts[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
				sqlParts[1] = "@TableName";
				sqlParts[2] = ", ";
				sqlParts[3] = "@TableID";
				sqlParts[4] = ", '";
				DateTime now;
				// The type number and the current time are written into the text as literals,
				// while table, id and user go in as parameters.
				sqlParts[5] = transactionType.ToString();
				sqlParts[6] = "', '";
				now = DateTime.Now;
				sqlParts[7] = ConvertToSqlDateTime(now);
				sqlParts[8] = "', ";
				sqlParts[9] = "@UserName";
				sqlParts[10] = "";
				sqlParts[11] = "); select @@identity as IdentityNo7";
				sqlString = string.Concat(sqlParts);
				command.CommandText = string.Format(sqlString, Name);
				command.Parameters.AddWithValue("@TableName", table ?? "");
				command.Parameters.AddWithValue("@TableID", id ?? "");
				command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				connection.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					identity = reader["IdentityNo7"].ToString();
				}
				//End if
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				connection.Close();
			}
			//End try
			return identity;
		}
    }
}
