/*
 * Builds payment reference (OCR) strings for bills, writes log rows, and links customers to
 * customer groups, using short SQL Server commands on the connection from
 * ConnectToDatabase(databaseConnection2). XCreateOCR reads the customer's numbers and the OCR
 * profile that matches the customer's company and the currency. It shapes those parts and hands
 * them to GetOCRwoModCheck for assembly, then adds a check value from GetLuhn or GetMod11.
 * GetCustomerGroup returns group ids padded with empty strings, and AddCustomerGroup walks them
 * until the first empty entry, inserting or reactivating each link and calling InsertLogEntry.
 * Each database method opens and closes its connection per command, and on SqlException reports
 * through SqlExceptionError and returns early.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Ekonomi
{
	// Statistics Data
	public partial class StatisticsData : Form
	{
		/// <summary>
		/// Returns the reference for one bill, or "" when either query throws a SqlException. The
		/// result is the start text, then the parts placed in slots 1 to 3 by the profile order
		/// fields, plus fill digits so the whole reaches LengthMin. It is cut to LengthMax, then
		/// gets an optional length digit and check digit.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			// Create the OCR String for the Bill
			bool boolTrue = true;
			// One connection object serves both queries; each try block opens it and its finally
			// closes it, which is what lets the second query call Open again.
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			SqlDataReader sqlDataReader;
			string ocrString1 = "";
			string ocrString2;
			string cString;
			string ocrString3;
			string ocrString4;
			string ocrString;
			int ocrStringInt1;
			int ocrStringInt2;
			int ocrStringInt3;
			int ocrStringInt4;
			int iArray;

			string inString;
			string strCustomerNumber;
			string strOrganisationNumber;

			// Get the customer numbers
			strCustomerNumber = "";
			// Both stay empty when no customer row matches; an empty value still becomes all zeros
			// if its length flag pads it.
			strOrganisationNumber = "";

			try
			{
				SqlCommand sqlCommand3 = new SqlCommand();
				sqlCommand3.Connection = sqlConnection;
				sqlCommand3.CommandType = CommandType.Text;
				string sqlCommand3CommandText = "";
				sqlCommand3CommandText = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
				// The text holds no {0} placeholder, so string.Format returns it unchanged and
				// this.Name has no effect; the same holds for every command in this file.
				sqlCommand3.CommandText = string.Format(sqlCommand3CommandText, this.Name);
				sqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
				// Only the first matching customer row is read.
				if (sqlDataReader3.HasRows)
				{
					sqlDataReader3.Read();
					strCustomerNumber = sqlDataReader3["CustomerNumber"].ToString();
					strOrganisationNumber = sqlDataReader3["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			// Defaults used when no active profile matches the currency and the customer's
			// company: only the bill number, in slot 1, no length shaping, minimum 5 and maximum
			// 12 characters, zero fill at the end, and no length or check digit.
			bool boolCustomerNumber = false;
			bool boolBillNumber = true;
			bool boolOrganisationNumber = false;
			short intCustomerNumberOrder = 0;
			short intBillNumberOrder = 1;
			short intOrganisationNumberOrder = 0;
			bool boolCustomerNumberLength = false;
			bool boolBillNumberLength = false;
			bool boolOrganisationNumberLength = false;
			short intCustomerNumberLength = 5;
			short intBillNumberLength = 5;
			short intOrganisationNumberLength = 5;
			short intLengthMin = 5;
			short intLengthMax = 12;
			string strStart = "";
			string strFill = "000000000000000";
			short intFillPosition = 0;
			bool boolFillRandom = false;
			bool boolCheckLength = false;
			bool boolCheckModulus = false;
			short intModulus = 0;

			try
			{
				// Get the OCR Profiles for the Company
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlCommandCommandText = "";
				sqlCommandCommandText = "SELECT "
				+ "OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,"
				+ "OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,"
				+ "OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,"
				+ "OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,"
				+ "OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,"
				+ "OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus "
				+ "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer "
				+ "WHERE "
				+ " OCRProfile.Active = 'True' "
				+ "AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID "
				+ "AND OCRProfileCompany.Active = 'True' "
				+ "AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID "
				+ "AND OCRProfileCurrency.Active = 'True' "
				+ "AND OCRProfileCurrency.Currency = @Currency "
				+ "AND Customer.CustomerID = @CustomerID "
				+ "AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				sqlCommand.CommandText = string.Format(sqlCommandCommandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				// If several profiles match, only the first row returned is used; the query has no
				// ORDER BY, so which one is not fixed.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// Each column is turned into text and parsed, so bit columns must read as True
					// or False and number columns must fit a short; a parse failure throws an
					// exception that the SqlException handler does not catch.
					boolCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
					boolBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
					boolOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
					intCustomerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
					intBillNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
					intOrganisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
					boolCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
					boolBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
					boolOrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
					intCustomerNumberLength = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
					intBillNumberLength = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
					intOrganisationNumberLength = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
					intLengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
					intLengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
					strStart = sqlDataReader["StartFill"].ToString();
					strFill = sqlDataReader["Fill"].ToString();
					intFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
					boolFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
					boolCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
					boolCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
					intModulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
				}
			}
			catch(SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			ocrString1 = "";
			ocrString2 = ocrString1;
			cString = ocrString1;
			ocrString3 = ocrString1;
			// With the length flag on, a number longer than its length keeps its rightmost digits
			// and a shorter one is left-padded with zeros; for length 5, "1234567" becomes "34567"
			// and "123" becomes "00123".
			if(boolCustomerNumberLength == boolTrue)
			{
				if(strCustomerNumber.Length > intCustomerNumberLength)
				{
					strCustomerNumber = strCustomerNumber.Substring((strCustomerNumber.Length - intCustomerNumberLength), intCustomerNumberLength);
				}
				else if(strCustomerNumber.Length < intCustomerNumberLength)
				{
					short pos1;
					inString = "";
					pos1 = 0;
					// The guard is always true inside this branch, and the do-while adds one zero
					// per missing character.
					if(0 < (intCustomerNumberLength - strCustomerNumber.Length))
					{
						do
						{
							inString = (inString + "0");
							pos1 += 1;
						}while(pos1 < (intCustomerNumberLength - strCustomerNumber.Length));
					}

					strCustomerNumber = (inString + strCustomerNumber);
				}
			}

			// Same shaping for the bill number; billNumber must not be null here, since its Length
			// is read.
			if(boolBillNumberLength == boolTrue)
			{
				if(billNumber.Length > intBillNumberLength)
				{
					billNumber = billNumber.Substring((billNumber.Length - intBillNumberLength), intBillNumberLength);
				}
				else if(billNumber.Length < intBillNumberLength)
				{
					short pos2;
					inString = "";
					pos2 = 0;
					if(0 < (intBillNumberLength - billNumber.Length))
					{
						do
						{
							inString = (inString + "0");
							pos2 += 1;
						}while(pos2 < (intBillNumberLength - billNumber.Length));
					}

					billNumber = (inString + billNumber);
				}
			}

			if(boolOrganisationNumberLength == boolTrue)
			{
				if(strOrganisationNumber.Length > intOrganisationNumberLength)
				{
					strOrganisationNumber = strOrganisationNumber.Substring((strOrganisationNumber.Length - intOrganisationNumberLength), intOrganisationNumberLength);
				}
				else if(strOrganisationNumber.Length < intOrganisationNumberLength)
				{
					short pos3;
					inString = "";
					pos3 = 0;
					if(0 < (intOrganisationNumberLength - strOrganisationNumber.Length))
					{
						do
						{
							inString = (inString + "0");
							pos3 += 1;
						}while(pos3 < (intOrganisationNumberLength - strOrganisationNumber.Length));
					}

					strOrganisationNumber = (inString + strOrganisationNumber);
				}
			}

			// Fill slot 1 from the first part whose flag is on and whose order is 1, checking
			// customer, bill, then organisation number; slots 2 and 3 below do the same. A slot
			// that no part claims stays empty, and if two parts share an order only the first in
			// that sequence is used.
			if((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 1))
			{
				ocrString2 = strCustomerNumber;
			}
			else if((boolBillNumber == boolTrue) && (intBillNumberOrder == 1))
			{
				ocrString2 = billNumber;
			}
			else if((boolOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 1))
			{
				ocrString2 = strOrganisationNumber;
			}

			if((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 2))
			{
				cString = strCustomerNumber;
			}
			else if((boolBillNumber == boolTrue) && (intBillNumberOrder == 2))
			{
				cString = billNumber;
			}
			else if((boolOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 2))
			{
				cString = strOrganisationNumber;
			}

			if((boolCustomerNumber == boolTrue) && (intCustomerNumberOrder == 3))
			{
				ocrString3 = strCustomerNumber;
			}
			else if((boolBillNumber == boolTrue) && (intBillNumberOrder == 3))
			{
				ocrString3 = billNumber;
			}
			else if((boolOrganisationNumber == boolTrue) && (intOrganisationNumberOrder == 3))
			{
				ocrString3 = strOrganisationNumber;
			}

			ocrString2 = GetIntFromString(ocrString2);
			cString = GetIntFromString(cString);
			ocrString3 = GetIntFromString(ocrString3);
			// A slot that fails CheckIntString after GetIntFromString is emptied, so it adds
			// neither characters nor length below.
			if(!CheckIntString(ocrString2))
			{
				ocrString2 = "";
			}
			if(!CheckIntString(cString))
			{
				cString = "";
			}
			if(!CheckIntString(ocrString3))
			{
				ocrString3 = "";
			}

			// ocrStringInt2 is the length before fill; pos4 counts the one or two trailing
			// characters reserved for the length digit and the check digit.
			ocrStringInt1 = (cString.Length + ocrString3.Length + ocrString2.Length);
			ocrStringInt2 = (strStart.Length + ocrStringInt1);
			short pos4 = 0;
			pos4 = (boolCheckLength == boolTrue) ? (short)(pos4 + 1) : pos4;
			if(boolCheckModulus == boolTrue)
			{
				pos4 += 1;
			}

			// Number of fill digits needed to reach LengthMin. Example: LengthMin 10, no start
			// text, parts of 5 and 2 characters, both check options on: 10 - (2 + 7) = 1 fill
			// digit. Zero or less means no fill.
			ocrStringInt3 = (short)(intLengthMin - (pos4 + ocrStringInt2));
			if(ocrStringInt3 > 0)
			{
				if(boolFillRandom == false)
				{
					// Fixed fill: a fill text shorter than needed is extended with zeros, a longer
					// one is cut to its leading characters; with fill "00" and 4 needed, the
					// result is "0000".
					if(ocrStringInt3 > strFill.Length)
					{
						short pos5;
						int fillCount = ocrStringInt3 - strFill.Length;
						pos5 = 0;
						if(0 < fillCount)
						{
							do
							{
								strFill = (strFill + "0");
								pos5 += 1;
							}while(pos5 < fillCount);
						}
					}
					else
					{
						strFill = strFill.Substring(0, ocrStringInt3);
					}
				}
				else
				{
					// Random fill builds exactly ocrStringInt3 digits from randNum, one per loop
					// pass, discarding the profile's fill text.
					strFill = "";
					short pos6 = 0;
					if(0 < ocrStringInt3)
					{
						do
						{
							iArray = randNum.Next(0, 9);
							strFill = (strFill + iArray.ToString());
							pos6 += 1;
						}while(pos6 < ocrStringInt3);
					}
				}
			}
			else
			{
				// No fill is needed when the start text, slots and reserved digits already reach
				// LengthMin.
				strFill = "";
			}

			// Assembly and the length digit happen in GetOCRwoModCheck; the check value, if any,
			// is added here afterwards, which is why GetOCRwoModCheck leaves room for it.
			ocrString = GetOCRwoModCheck(strStart, ocrString2, cString, ocrString3, intLengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
			if(boolCheckModulus == boolTrue)
			{
				// Modulus 0 appends GetLuhn's result and modulus 1 appends GetMod11's.
				if(intModulus == 0)
				{
					ocrString = (ocrString + GetLuhn(ocrString));
				}
				else if(intModulus == 1)
				{
					ocrString4 = GetMod11(ocrString);
					// "X" from GetMod11 is not appended as is: one digit of the reference is
					// changed so that a new check value is computed.
					if(ocrString4 == "X")
					{

						if(strFill.Length > 0)
						{
							// With fill present, its last digit is raised by one, 9 wrapping to 0
							// (fill "0009" becomes "0000"), and the reference is rebuilt so the
							// length digit and truncation are applied again.
							ocrStringInt4 = Convert.ToInt16(strFill.Substring((strFill.Length - 1), 1));
							ocrStringInt4 += 1;
							ocrStringInt4 = (ocrStringInt4 <= 9) ? ocrStringInt4 : 0;
							short pos7 = ((short)(ocrStringInt4));
							strFill = (strFill.Substring(0, (strFill.Length - 1)) + pos7.ToString());
							ocrString = GetOCRwoModCheck(strStart, ocrString2, cString, ocrString3, intLengthMax, strFill, intFillPosition, boolCheckLength, true);
						}
						else
						{
							// Without fill, the third character from the end is raised by one with
							// the same wrap, keeping the last two characters as they are.
							ocrStringInt4 = Convert.ToInt16(ocrString.Substring((ocrString.Length - 3), 1));
							ocrStringInt4 += 1;
							ocrStringInt4 = (ocrStringInt4 <= 9) ? ocrStringInt4 : 0;
							short pos8 = ((short)(ocrStringInt4));
							ocrString = (ocrString.Substring(0, (ocrString.Length - 3)) + pos8.ToString() + ocrString.Substring((ocrString.Length - 2), 2));
						}
						// Recompute the check value for the changed reference; this second result
						// is appended whatever it is.
						ocrString4 = GetMod11(ocrString);
					}

					ocrString = (ocrString + ocrString4);
				}
			}

			return ocrString;
		}

		/// <summary>
		/// Joins the start text, the three slots (ocrString1 to ocrString3 are the caller's slots 1
		/// to 3) and the fill, then trims and adds the length digit. FillPosition 0 puts fill last,
		/// 1 right after the start text, 2 after slot 1, 3 after slot 2; any other value leaves the
		/// result empty before the length step.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
		{
			bool boolTrue = true;
			string ocrString = "";
			if(intFillPosition == 0)
			{
				string[] array01 = new string[5];
				array01[0] = strStart;
				array01[1] = ocrString1;
				array01[2] = ocrString2;
				array01[3] = ocrString3;
				array01[4] = strFill;
				ocrString = string.Concat(array01);
			}
			else if(intFillPosition == 1)
			{
				string[] array04 = new string[5];
				array04[0] = strStart;
				array04[1] = strFill;
				array04[2] = ocrString1;
				array04[3] = ocrString2;
				array04[4] = ocrString3;
				ocrString = string.Concat(array04);
			}
			else if(intFillPosition == 2)
			{
				string[] array03 = new string[5];
				array03[0] = strStart;
				array03[1] = ocrString1;
				array03[2] = strFill;
				array03[3] = ocrString2;
				array03[4] = ocrString3;
				ocrString = string.Concat(array03);
			}
			else if(intFillPosition == 3)
			{
				string[] array02 = new string[5];
				array02[0] = strStart;
				array02[1] = ocrString1;
				array02[2] = ocrString2;
				array02[3] = strFill;
				array02[4] = ocrString3;
				ocrString = string.Concat(array02);
			}

			// Reserve one character each for the length digit and the check digit, so the finished
			// reference stays within LengthMax; with max 12 and both on, the body is cut to 10.
			if(boolCheckLength == boolTrue)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}

			if(boolCheckModulus == boolTrue)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}

			if(ocrString.Length > intLengthMax)
			{
				ocrString = ocrString.Substring(0, intLengthMax);
			}

			// The length digit is the last digit of the finished length, counting itself and the
			// check digit the caller adds. Example: a 10 character body with both options gives
			// 12, so "2" is appended; a 7 character body with only the length option gives 8.
			if(boolCheckLength == boolTrue)
			{
				short pos1 = (short)((short)(ocrString.Length + 1));
				if(boolCheckModulus == boolTrue)
				{
					pos1 = (short)(pos1 + 1);
				}
				// The branches pick the last decimal digit of pos1; pos1 is at least 1 and a short
				// never reaches 100000, so one branch always applies.
				if(pos1 < 10)
				{
					short pos5;
					pos5 = pos1;
					ocrString = (ocrString + pos5.ToString());
				}
				else if(pos1 < 100)
				{
					short pos4;
					pos4 = pos1;
					ocrString = (ocrString + pos4.ToString().Substring(1, 1));
				}
				else if(pos1 < 1000)
				{
					short pos3;
					pos3 = pos1;
					ocrString = (ocrString + pos3.ToString().Substring(2, 1));
				}
				else if(pos1 < 10000)
				{
					short pos2;
					pos2 = pos1;
					ocrString = (ocrString + pos2.ToString().Substring(3, 1));
				}
				else if(pos1 < 100000)
				{
					short pos6;
					pos6 = pos1;
					ocrString = (ocrString + pos6.ToString().Substring(4, 1));
				}
			}

			return ocrString;
		}

		/// <summary>
		/// Writes one row to the Log table and returns its identity as text, or "" on a
		/// SqlException or when no row is returned.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			// Save a log entry to the log table, return the identity.
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string sqlString;
			SqlDataReader sqlDataReader;
			string identityNo = "";

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				DateTime dateTimeNow = DateTime.Now;
				sqlString = "";
				// The creation date is written into the SQL text from ConvertToSqlDateTime, while
				// title, text and user are parameters; the trailing select returns @@identity in
				// the same batch so the reader can fetch it.
				sqlString = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '" + ConvertToSqlDateTime(dateTimeNow) + "', @UserCreated); select @@identity as IdentityNo5";
				sqlCommand.CommandText = string.Format(sqlString, this.Name);
				// Title is cut to 50 characters and text to 99999 before binding; LimitLength
				// turns null into "".
				sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				// loggedInUser must be set before this is called, since its UserName is read
				// directly.
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					identityNo = sqlDataReader["IdentityNo5"].ToString();
				}
			}
			catch(SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			return identityNo;
		}

		/// <summary>
		/// Returns value cut to maxLength characters, with null treated as empty; ("abcdef", 3)
		/// gives "abc", and a string of 3 or fewer characters comes back unchanged.
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			value = value ?? "";
			return (value.Length > maxLength) ? value.Substring(0, maxLength) : value;
		}

		/// <summary>
		/// Returns the ids of active customer groups as a string array whose unused slots are "".
		/// sqlString is appended to the SQL after the Active test, so it must be empty or continue
		/// the statement, for example with an AND condition.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			// Get the list of active customer groups
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			// Start with ten empty entries; AddCustomerGroup treats the first "" as the end of the
			// list.
			string[] customerGroupID = new string[10];
			short pos1 = 0;
			if(0 < customerGroupID.Length)
			{
				do
				{
					customerGroupID[pos1] = "";
					pos1 += 1;
				}while(pos1 < customerGroupID.Length);
			}

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlCommand1CommandText = "";
				sqlCommand1CommandText = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				sqlCommand.CommandText = string.Format(sqlCommand1CommandText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				int pos2 = 0;
				if(sqlDataReader.HasRows)
				{
					while(sqlDataReader.Read())
					{
						// When all slots are taken, IncreaseStringArray is asked to grow the array
						// before the next id is stored.
						if(pos2 >= customerGroupID.Length)
						{
							customerGroupID = IncreaseStringArray(customerGroupID, 10);
						}
						customerGroupID[pos2] = sqlDataReader["CustomerGroupID"].ToString();
						pos2 = (pos2 + 1);
					}
				}
			}
			catch(SqlException sqlException)
			{
				// On a SqlException the ids read so far are returned, still followed by empty
				// slots.
				SqlExceptionError(sqlException);
				return customerGroupID;
			}
			finally
			{
				sqlConnection.Close();
			}

			return customerGroupID;
		}

		/// <summary>
		/// Looks up a customer group id by customer group name. It returns "-1" when there
		/// is no match and "" on a database error.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			// Get the id of the customer group with the given name
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			SqlDataReader sqlDataReader;
			string sqlString = "";
			string id = "";

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				sqlString = "";
				sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
				sqlCommand.CommandText = string.Format(sqlString, this.Name);
				sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				// With several groups of the same name, only the first row returned is used.
				if(sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					id = sqlDataReader["CustomerGroupID"].ToString();
				}
				else
				{
					id = "-1";
				}
			}
			catch(SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			return id;
		}

		/// <summary>
		/// Links customerID to each group id in order, stopping at the end of the array or at the
		/// first "" entry, and doing nothing for a null array or an empty customerID. An existing
		/// link row is set Active, otherwise a new active row is inserted, and each processed group
		/// is followed by an Update log entry for the Customer table. A SqlException stops the
		/// whole loop, leaving earlier groups already linked.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			// Connect a customer to a customer group
			if(customerGroupID == null)
			{
				return;
			}
			else
			{
				SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
				SqlDataReader sqlDataReader;
				int pos3 = 0;
				while((pos3 < customerGroupID.Length) && customerID != "" && customerGroupID[pos3] != "")
				{
					string customerGroupPostID = "";
					try
					{
						SqlCommand sqlCommand3 = new SqlCommand();
						sqlCommand3.Connection = sqlConnection;
						sqlCommand3.CommandType = CommandType.Text;
						string sqlCommand3CommandText = "";
						sqlCommand3CommandText = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
						sqlCommand3.CommandText = string.Format(sqlCommand3CommandText, this.Name);
						sqlCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[pos3] ?? "");
						sqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						// The shared connection is opened for each command and closed in each
						// finally, so the next command in this pass or the next pass can open it
						// again.
						sqlConnection.Open();
						SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
						if(sqlDataReader3.HasRows)
						{
							sqlDataReader3.Read();
							customerGroupPostID = sqlDataReader3["CustomerGroupPostID"].ToString();
						}
					}
					catch(SqlException sqlException3)
					{
						SqlExceptionError(sqlException3);
						return;
					}
					finally
					{
						sqlConnection.Close();
					}

					// An empty id means no link row was found; otherwise the found row is
					// reactivated, so repeated calls do not add another row for the same customer
					// and group.
					if(customerGroupPostID == "")
					{
						try
						{
							SqlCommand sqlCommand2 = new SqlCommand();
							sqlCommand2.Connection = sqlConnection;
							sqlCommand2.CommandType = CommandType.Text;
							string sqlCommand2CommandText = "";
							sqlCommand2CommandText = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True" + "', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
							sqlCommand2.CommandText = string.Format(sqlCommand2CommandText, this.Name);
							sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[pos3] ?? "");
							sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							sqlConnection.Open();
							sqlDataReader = sqlCommand2.ExecuteReader();
							string sqlTransactionLogIdentityNo6 = "";
							if(sqlDataReader.HasRows)
							{
								sqlDataReader.Read();
								sqlTransactionLogIdentityNo6 = sqlDataReader["IdentityNo6"].ToString();
							}
						}
						catch(SqlException sqlException2)
						{
							SqlExceptionError(sqlException2);
							return;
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
							SqlCommand sqlCommand1 = new SqlCommand();
							sqlCommand1.Connection = sqlConnection;
							sqlCommand1.CommandType = CommandType.Text;
							string sqlCommand1CommandText = "";
							sqlCommand1CommandText = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							sqlCommand1.CommandText = string.Format(sqlCommand1CommandText, this.Name);
							sqlCommand1.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
							sqlConnection.Open();
							int intAffectedRows2 = sqlCommand1.ExecuteNonQuery();
						}
						catch(SqlException sqlException1)
						{
							SqlExceptionError(sqlException1);
							return;
						}
						finally
						{
							sqlConnection.Close();
						}
					}

					// Logged once per group with customerID as the row id; whether a row is
					// written depends on InsertLogEntry's per-user flags.
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
					pos3 = (pos3 + 1);
				}
			}
		}

		/// <summary>
		/// Writes a SqlTransactionLog row for the given table and id and returns its identity, or
		/// "" when the user's flag for this type is off, on a SqlException, or when no row comes
		/// back.
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			// Inserts a Log Entry in SQL
			if(id == "")
			{
				// An empty id is stored as "-1".
				id = "-1";
			}
			// The enum is converted to its numeric value; values 1 to 10 are each gated by one
			// flag on loggedInUser, and any other value is always logged.
			short shortSqlTransactionType = Convert.ToInt16(sqlTransactionType);
			if(shortSqlTransactionType == 1)
			{
				if(!loggedInUser.LogSelect)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 2)
			{
				if(!loggedInUser.LogMultiSelect)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 3)
			{
				if(!loggedInUser.LogUpdate)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 4)
			{
				if(!loggedInUser.LogMultiUpdate)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 5)
			{
				if(!loggedInUser.LogInsert)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 6)
			{
				if(!loggedInUser.LogMultiInsert)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 7)
			{
				if(!loggedInUser.LogDelete)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 8)
			{
				if(!loggedInUser.LogMultiDelete)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 9)
			{
				if(!loggedInUser.LogExport)
				{
					return "";
				}
			}
			else if(shortSqlTransactionType == 10)
			{
				if(!loggedInUser.LogPrint)
				{
					return "";
				}
			}

			// Reached only when the type is outside 1 to 10 or its flag is on.
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string sqlString;
			SqlDataReader sqlDataReader;
			string identityNo = "";

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				sqlString = "";
				// The type number and the current time are placed in the SQL text, the table, id
				// and user are parameters, and @@identity is selected in the same batch.
				sqlString = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName])"
				+ " VALUES(@TableName, @TableID, '" + shortSqlTransactionType + "', '" + ConvertToSqlDateTime(DateTime.Now) + "', @UserName)"
				+ "; select @@identity as IdentityNo7";
				sqlCommand.CommandText = string.Format(sqlString, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
				sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					identityNo = sqlDataReader["IdentityNo7"].ToString();
				}
			}
			catch(SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			return identityNo;
		}
	}
}
