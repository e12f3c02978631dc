/*
 * Builds OCR payment reference numbers from an OCR profile, writes user-action and
 * database-transaction logs, and manages a customer's group memberships. XCreateOCR reads the
 * customer's numbers and then the active profile for the customer's company and the currency. It
 * trims or pads the parts, puts them in order and adds fill digits. GetOCRwoModCheck then caps the
 * length and adds a length digit, and a Luhn or modulus-11 digit is appended last. The group
 * methods insert or reactivate CustomerGroupPost rows and log each one through InsertLogEntry,
 * which skips entries that the logged-in user's Log flags turn off.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class AddOrder : System.Windows.Forms.Form
	{
		// The return value is the generated OCR
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			// Returns an empty string if either database read fails. If no customer matches, the
			// customer and organisation numbers stay empty and are later left out.
			string strStart;
			string[] strArrOCRNumberOrder;
			string strCustomerNumber = "";
			string strOrganisationNumber = "";
			string strGetOcrWoChecks;

			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
			try
			{	// Here we find the customer's numbers
				System.Data.SqlClient.SqlCommand sqlCommandCustomer = new System.Data.SqlClient.SqlCommand();
				sqlCommandCustomer.Connection = connection;
				sqlCommandCustomer.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT  CustomerNumber, OrganisationNumber" +
					" FROM Customer" +
					" WHERE CustomerID = @CustomerID";


				sqlCommandCustomer.CommandText = String.Format( commandText, Name );
				sqlCommandCustomer.Parameters.AddWithValue("@CustomerID", customerID);

				connection.Open();
				SqlDataReader sqlCustomerDataReader = sqlCommandCustomer.ExecuteReader();
				if (sqlCustomerDataReader.HasRows)
				{
				sqlCustomerDataReader.Read();
				strCustomerNumber = sqlCustomerDataReader["CustomerNumber"].ToString();
				strOrganisationNumber = sqlCustomerDataReader["OrganisationNumber"].ToString();
				}

			}
			catch (SqlException sqlEx)
			{
				SqlExceptionError(sqlEx);
				return "";
			}
			finally
			{
				connection.Close();
			}

			// Do look-up on the selected currency, only 1 OCR profile per Company and Currency is allowed.
			bool CustomerNumber = false;
			// Defaults used when no profile matches: only the bill number, in position 1, with a
			// minimum length of 5, a maximum of 12, no check digits and a fill string of zeros.
			bool BillNumber = true;
			bool OrganisationNumber = false;
			short CustomerNumberOrder = 0;
			short BillNumberOrder = 1;
			short OrganisationNumberOrder = 0;
			bool CustomerNumberLength = false;
			bool BillNumberLength = false;
			bool OrganisationNumberLength = false;
			short CustomerNumberLengthInt = 5;
			short BillNumberLengthInt = 5;
			short OrganisationNumberLengthInt = 5;
			short LengthMin = 5;
			short LengthMax = 12;
			string StartFill = "";
			string Fill = "000000000000000";
			short FillPosition = 0;
			bool FillRandom = false;
			bool CheckLength = false;
			bool CheckModulus = false;
			short Modulus = 0;


			try
			{

				// first we try to get the OCR profile
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string query1 = "";
				string[] queryList1 = {"SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber" +
					",OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder" +
					",OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength" +
					",OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt" +
					",OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill" +
					",OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus" +
	                " FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer" +
                     " WHERE  OCRProfile.Active = 'True'" +
                     " AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID" +
                     " AND OCRProfileCompany.Active = 'True'" +
                     " AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID" +
                     " AND OCRProfileCurrency.Active = 'True'" +
                     " AND OCRProfileCurrency.Currency = @Currency" +
                     " AND Customer.CustomerID = @CustomerID" +
                     " AND Customer.CompanyID = OCRProfileCompany.CompanyID"};

				query1 = string.Concat(queryList1);

				sqlCommand.CommandText = String.Format(query1, Name);
				sqlCommand.Parameters.AddWithValue("@Currency", currency);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID);

				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// Only the first profile row is read. The profile is chosen through the
					// customer's CompanyID and the currency, and each value is read as text before
					// it is converted.
					sqlDataReader.Read();
					CustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
					BillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
					OrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
					CustomerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
					BillNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
					OrganisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
					CustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
					BillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
					OrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
					CustomerNumberLengthInt = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
					BillNumberLengthInt = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
					OrganisationNumberLengthInt = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
					LengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
					LengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
					StartFill = sqlDataReader["StartFill"].ToString();
					Fill = sqlDataReader["Fill"].ToString();
					FillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
					FillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
					CheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
					CheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
					Modulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
				}
			}
			catch (SqlException sqlEx)
			{
				SqlExceptionError(sqlEx);
				return "";
			}
			finally
			{
				// Disconnect from the data source
				connection.Close();
			}
			//Cut or enlarge indiv strings lengths OCR
			strArrOCRNumberOrder = new string[3];
			// When a part's Length flag is set, the part is forced to exactly that length. Longer
			// values keep their rightmost digits and shorter values get leading zeros. With a
			// length of 5, '1234567' becomes '34567' and '42' becomes '00042'.
			if(CustomerNumberLength == true)
			{
				if (strCustomerNumber.Length > CustomerNumberLengthInt)

				{
				strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - CustomerNumberLengthInt, CustomerNumberLengthInt);
				}
				else if (strCustomerNumber.Length < CustomerNumberLengthInt) 
				{
				string strCusNoAdd = "";
				short z =0;
				if(0 < CustomerNumberLengthInt - strCustomerNumber.Length)
					{
					do
					{
						strCusNoAdd = strCusNoAdd + "0";
						z ++;
					}while(z <(CustomerNumberLengthInt - strCustomerNumber.Length));
					}
					
				strCustomerNumber = strCusNoAdd + strCustomerNumber;

				}
			}

			// The same trim-or-pad rule, applied to the bill number.
			if(BillNumberLength == true)
			{
				if (billNumber.Length > BillNumberLengthInt)

				{
				billNumber = billNumber.Substring(billNumber.Length - BillNumberLengthInt, BillNumberLengthInt);
				}
				else if (billNumber.Length < BillNumberLengthInt) 
				{
				string strBiNoAdd = "";
				short z =0;
				if(0 < BillNumberLengthInt - billNumber.Length)
					{
					do
					{
						strBiNoAdd = strBiNoAdd + "0";
						z ++;
					}while(z <(BillNumberLengthInt - billNumber.Length));
					}
					
				billNumber = strBiNoAdd + billNumber;

				}
			}

			// The same trim-or-pad rule, applied to the organisation number.
			if(OrganisationNumberLength == true)
			{
				if (strOrganisationNumber.Length > OrganisationNumberLengthInt)

				{
				strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - OrganisationNumberLengthInt, OrganisationNumberLengthInt);
				}
				else if (strOrganisationNumber.Length < OrganisationNumberLengthInt) 
				{
				string strOrgNoAdd = "";
				short z =0;
				if(0 < OrganisationNumberLengthInt - strOrganisationNumber.Length)
					{
					do
					{
						strOrgNoAdd = strOrgNoAdd + "0";
						z++;
					}while(z <(OrganisationNumberLengthInt - strOrganisationNumber.Length));
					}
					
				strOrganisationNumber = strOrgNoAdd + strOrganisationNumber;

				}
			}

			// We put the numbers in an array, in the correct position, excluding unused strings
			strArrOCRNumberOrder[0] = "";
			strArrOCRNumberOrder[1] = "";
			strArrOCRNumberOrder[2] = "";

			// Each slot from 0 to 2 takes the first enabled part whose order number is 1, 2 or 3,
			// checking customer, bill and organisation in that order. If two parts share an order
			// number, the earlier one wins and the other is dropped. An order of 0 or above 3
			// leaves the part out.
			if((CustomerNumber == true) && CustomerNumberOrder == 1)
			{
				strArrOCRNumberOrder[0] = strCustomerNumber;
			}
			else if((BillNumber == true) && BillNumberOrder == 1)
			{
				strArrOCRNumberOrder[0] = billNumber;
			}
			else if((OrganisationNumber == true) && OrganisationNumberOrder == 1)
			{
				strArrOCRNumberOrder[0] = strOrganisationNumber;
			}

			if((CustomerNumber == true) && CustomerNumberOrder == 2)
			{
				strArrOCRNumberOrder[1] = strCustomerNumber;
			}
			else if((BillNumber == true) && BillNumberOrder == 2)
			{
				strArrOCRNumberOrder[1] = billNumber;
			}
			else if((OrganisationNumber == true) && OrganisationNumberOrder == 2)
			{
				strArrOCRNumberOrder[1] = strOrganisationNumber;
			}
			 
			if((CustomerNumber == true) && CustomerNumberOrder == 3)
			{
				strArrOCRNumberOrder[2] = strCustomerNumber;
			}
			else if((BillNumber == true) && BillNumberOrder == 3)
			{
				strArrOCRNumberOrder[2] = billNumber;
			}
			else if((OrganisationNumber == true) && OrganisationNumberOrder == 3)
			{
				strArrOCRNumberOrder[2] = strOrganisationNumber;
			}

			// Each slot is passed through GetIntFromString, and a slot that then fails
			// CheckIntString is blanked, so it adds no characters.
			strArrOCRNumberOrder[0]= GetIntFromString(strArrOCRNumberOrder[0]);
			strArrOCRNumberOrder[1] = GetIntFromString(strArrOCRNumberOrder[1]);
			strArrOCRNumberOrder[2] = GetIntFromString(strArrOCRNumberOrder[2]);

			if(CheckIntString(strArrOCRNumberOrder[0]) == false)
			{
				strArrOCRNumberOrder[0] = "";
			}
			
			if(CheckIntString(strArrOCRNumberOrder[1]) == false)
			{
				strArrOCRNumberOrder[1] = "";
			}
			
			if(CheckIntString(strArrOCRNumberOrder[2]) == false)
			{
				strArrOCRNumberOrder[2] = "";
			}

			// The information length counts StartFill plus the three parts. Fill digits are added
			// only to reach LengthMin.
			int TotalIntNumbers = strArrOCRNumberOrder[1].Length + strArrOCRNumberOrder[2].Length + strArrOCRNumberOrder[0].Length;
			short OCRTotalLengthIformation = (short)(StartFill.Length + TotalIntNumbers);



			// Here we will calculate the fill string
			short i =0;

			// First we determine how many check digits there are in LengthMax.

			if(CheckLength == true)
				{
				// i counts the check digits, one for the length digit and one for the modulus
				// digit, so when both flags are set i is 2.
				i = 1;
				}
			if(CheckModulus == true)
				{
				i = (short)(i +1);
				}
 
			// x is how many fill digits are still needed to reach LengthMin. For example,
			// LengthMin 10, an empty StartFill, bill '00042' and both checks give x = 10 - (2 + 5)
			// = 3.
			short x = (short)(LengthMin - (i + OCRTotalLengthIformation));
				
				if (x > 0)
				{
					// Without random fill, the profile's Fill is cut to its first x characters or
					// padded with zeros up to x. With x = 3, the default fill gives '000'.
					if(FillRandom == false)
					{
						// Filled up with normal values (longer)
						if(x > Fill.Length)
						{
							short z =0;
							int fillMissing = x - Fill.Length;
							if(0 < fillMissing)
							{
							do
								{
									Fill = Fill + "0";
									z ++;
									}while(z < fillMissing);
							}
						}
							// Fill-string to long, cutting off
						else
						{
							Fill = Fill.Substring(0,x);
						}
					}
					else
					{
						// First we blank out the Fill-string, not used.
						Fill = "";
						// Random fill ignores the profile's Fill and draws x digits from randNum.
						// Next(0, 9) has an exclusive upper bound, so the digits run from 0 to 8.
						short z =0;
						//If we want a random string...
						if(0 < x)
						{
							do
							{
								int intRandNum = randNum.Next(0, 9);
								Fill = Fill + intRandNum;
								z ++;
							}while(z <(x));
						}
					}
				}

			else
			{

			// When the parts already reach LengthMin, no fill is used at all.
			Fill = "";
			}

			strStart = StartFill;

			// The fill position comes from the profile. LengthMax is applied inside
			// GetOCRwoModCheck, which keeps a place free for each check digit.
			strGetOcrWoChecks = GetOCRwoModCheck(strStart, strArrOCRNumberOrder[0], strArrOCRNumberOrder[1], strArrOCRNumberOrder[2], LengthMax, Fill, FillPosition, CheckLength, CheckModulus);

			if(CheckModulus == true)
			{
				// Modulus 0 appends a Luhn digit and 1 appends a modulus-11 digit. Any other value
				// appends nothing.
				if(Modulus == 0)
				{
					// If we use a Luhn check
					strGetOcrWoChecks = strGetOcrWoChecks + GetLuhn(strGetOcrWoChecks);
				}
				else if ( Modulus == 1 )
				{
					// If we use modulus 11
	
					string modCheck;

					modCheck = GetMod11(strGetOcrWoChecks);

					// A modulus-11 result of 'X' is handled by changing one digit and computing
					// again. The last fill digit is raised by one, with 9 wrapping to 0, and the
					// string is rebuilt, so a fill ending in '7' ends in '8'.
					if(modCheck == "X")
						//  take care of the problems with mod11 where X is used.
					{
						if(Fill.Length > 0)
						{
							i = (short)( Convert.ToInt16(Fill.Substring(Fill.Length - 1,1)) + 1 );
								if( i > 9) 
								{
									i = 0;
								}
							short iShort = i;
							Fill = Fill.Substring(0,Fill.Length-1) + iShort;
							// The string is rebuilt with CheckModulus set to true, so one place
							// stays free for the digit appended below.
							strGetOcrWoChecks = GetOCRwoModCheck(strStart, strArrOCRNumberOrder[0], strArrOCRNumberOrder[1], strArrOCRNumberOrder[2], LengthMax, Fill, FillPosition, CheckLength, true);

						}
						else
						{
							// Without fill, the digit three places from the end is raised the same
							// way, and the two characters after it are kept.
							i = (short)( Convert.ToInt16(strGetOcrWoChecks.Substring(strGetOcrWoChecks.Length - 3,1)) + 1 );
								if( i > 9) 
								{
									i = 0;
								}
							short iShort = i;
						
							strGetOcrWoChecks = strGetOcrWoChecks.Substring(0,strGetOcrWoChecks.Length-3)+ iShort + strGetOcrWoChecks.Substring(strGetOcrWoChecks.Length-2,2);
						}
						modCheck = GetMod11(strGetOcrWoChecks);
					}
				strGetOcrWoChecks = strGetOcrWoChecks + modCheck;
				}
			}
			return strGetOcrWoChecks;
		}
		/// <summary>
		/// Joins StartFill, the three parts and the fill, placing the fill according to
		/// intFillPosition. Position 0 puts it at the end, 1 after the start, 2 after the first
		/// part and 3 after the second. Any other position gives an empty string. The result is cut
		/// to LengthMax minus one place for each enabled check, and with CheckLength a length digit
		/// is appended.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{

			// NOTE LengthCheck does NOT work here, but on the whole string!
			string ocrString ="";
			short i;		

			// Here we put the string in correct order.
			if(intFillPosition == 0)
			{
				ocrString = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			}
			else if(intFillPosition == 1)
			{
				ocrString = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
			}
			else if(intFillPosition == 2)
			{
				ocrString = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
			}
			else if(intFillPosition == 3)
			{
				ocrString = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
			}

			if(boolCheckLength == true)
			{
				// The maximum is reduced by one for each check digit, so LengthMax 12 with both
				// checks leaves 10 characters.
				intLengthMax = (short)(intLengthMax - 1);
			}
			if(boolCheckModulus == true)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}

			if (ocrString.Length > intLengthMax)
			{
				ocrString = ocrString.Substring(0,intLengthMax);
			}


			if(boolCheckLength == true)
			{
				// The length digit is the last digit of the final OCR length, counting the length
				// digit itself and any modulus digit. A 12-character body with both checks gives
				// 14, so '4' is appended; a total of 7 appends '7'.
				i = (short)(ocrString.Length + 1);
				if(boolCheckModulus == true)
				{
					i = (short)(i + 1);
				}

				if (i < 10)
				{
					short j = i;
					ocrString = ocrString + j;
				}
				else if (i < 100)
				{
					short j = i;
					ocrString = ocrString + j.ToString().Substring(1, 1);
					
				}
				else if (i < 1000)
					{
					short j = i;
					ocrString = ocrString + j.ToString().Substring(2, 1);
				}
				else if (i < 10000)
				{
					short j = i;
					ocrString = ocrString + j.ToString().Substring(3, 1);
				}
				else if(i < 100000)
				{
					short j = i;
					ocrString = ocrString + j.ToString().Substring(4, 1);
				}
			}
			return ocrString;
		}

		//	Here we are inserting a log entry regarding the actions of the user in the program
		private string LogSaveNew(string title, string text)
		{
			// Writes a Log row with the title cut to 50 characters and the text to 99999, and
			// returns the new id from @@identity. It returns an empty string on failure or when no
			// id comes back. The creation time is written into the SQL text through
			// ConvertToSqlDateTime, while title, text and user are parameters.
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				DateTime dateTimeNow = DateTime.Now;
				string query = "";

				string[] queryList = { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated])" +
				                      " VALUES(@Title, @Text",
                                      ", '",                        ConvertToSqlDateTime(dateTimeNow),
				                      "', @UserCreated);" +
				                      " select @@identity as IdentityNo5" };

				query = String.Concat(queryList);

				sqlCommand.CommandText = String.Format(query, Name);
				sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);

				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				string text2 = "";
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text2 = sqlDataReader["IdentityNo5"].ToString();
				}
				return text2;
			}
			catch (SqlException exception)
			{
				SqlExceptionError(exception);
				return "";
			}
			finally
			{
				connection.Close();
			}
		}


		/// <summary>
		/// Returns '' for null, and otherwise at most maxLength characters from the start, so
		/// ('abcdef', 4) gives 'abcd'.
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if (value == null)
			{
				return "";
			}
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		//	Here we are retrieving the ids of the customerGoups the customer is assigned to
		private string[] GetCustomerGroup(string sqlString)
		{
			// Returns the active CustomerGroupID values that match the clause in sqlString, which
			// is appended after the Active filter. The array starts as ten '' entries and is
			// passed to IncreaseStringArray(text, 10) whenever it is full. Unused entries in the
			// first ten stay '', and AddCustomerGroup stops at the first empty entry. On a SQL
			// error, whatever was filled so far is returned.
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
            // Default values, might be changed later
			string[] text = new string[10];
			for (short num = 0; num < text.Length; num++)
			{
				text[num] = "";
			}

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				 string sqlQuery = "";
                 sqlQuery = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                sqlCommand.CommandText = String.Format(sqlQuery, Name);

				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				int num2 = 0;
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						if (num2 >= text.Length)
						{
							text = IncreaseStringArray(text, 10);
						}
						text[num2] = sqlDataReader["CustomerGroupID"].ToString();
						num2++;
					}
				}
				return text;
			}
        catch (SqlException exception)
            {
				SqlExceptionError(exception);
                return text;
            }
			finally
			{
				connection.Close();
			}
		}
		//	Here we are retrieving the id of a customer group from its name
		private string GetCustomerGroupID(string name)
		{
			// Looks up the id by exact Name without the Active filter. It returns '-1' when no
			// group has that name and '' on a SQL error, so the two cases can be told apart.
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
			string text = "";

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
				sqlCommand.CommandText = String.Format(query, Name);
				sqlCommand.Parameters.AddWithValue("@Name", name);

				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
						text = sqlDataReader["CustomerGroupID"].ToString();
				}
                else
				{
					text = "-1";
				}
            return text;
			}
        catch (SqlException exception)
            {
				SqlExceptionError(exception);
                return "";
            }
			finally
			{
				connection.Close();
			}
		}
		/// 	Here we are assigning the customer to the customerGroups select by the user
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			// If the variable is null, we asume the add-dialog is not in use and do nothing
			if (customerGroupID != null)
			{
				// For each group id, in array order, an existing CustomerGroupPost row for this
				// customer is reactivated, or else a new active row is inserted. One Update log
				// entry for the customer is written per group. Any SQL error reports the problem
				// and stops the whole loop, and groups already handled stay as they are.
				System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
				int num = 0;
				// The loop ends at the first empty id, matching the '' padding of
				// GetCustomerGroup's array, and never runs for an empty customerID.
				while (num < customerGroupID.Length && !(customerID == "") && !(customerGroupID[num] == ""))
				{
					System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
					System.Data.SqlClient.SqlCommand sqlCommand3 = new System.Data.SqlClient.SqlCommand();
					System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
					SqlDataReader sqlDataReader;
					SqlDataReader sqlDataReader2;
					string customerGroupPostID = "";
					try
					{
						sqlCommand2.Connection = connection;
						sqlCommand2.CommandType = CommandType.Text;
                        string query3 = "";
                        // The lookup ignores Active, so an inactive link is found and reused
                        // instead of a second row being added.
                        string[] queryList3 = { "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
                                                " CustomerGroupID = @CustomerGroupID" +
                                                " AND CustomerID = @CustomerID"};

                        query3 = string.Concat(queryList3);
						sqlCommand2.CommandText = String.Format(query3, Name);
						sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num]);
						sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID);

						connection.Open();
						sqlDataReader2 = sqlCommand2.ExecuteReader();
						if (sqlDataReader2.HasRows)
						{
							sqlDataReader2.Read();
							customerGroupPostID = sqlDataReader2["CustomerGroupPostID"].ToString();
						}
                        else
                        {
                            customerGroupPostID = "";
                        }
					}
				catch (SqlException sqlEx)
				{
					SqlExceptionError(sqlEx);
				return;
				}
				finally
				{
					connection.Close();
				}
						// An empty post id means no link exists yet, so a new active row is
						// inserted.
						if (customerGroupPostID == "")
						{
						try
						{
							sqlCommand.Connection = connection;
							sqlCommand.CommandType = CommandType.Text;
							string query = "";
							string[] queryList = { "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID])" +
								                    " VALUES('",                
                                                    "True', @CustomerGroupID, @CustomerID);" +
								                    " select @@identity as IdentityNo6"};
                            query = string.Concat(queryList);
                            sqlCommand.CommandText = String.Format(query, Name);
							sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[num]);
							sqlCommand.Parameters.AddWithValue("@CustomerID", customerID);

							connection.Open();
							sqlDataReader = sqlCommand.ExecuteReader();
							string iD = "";
							if (sqlDataReader.HasRows)
							{
								sqlDataReader.Read();
								iD = sqlDataReader["IdentityNo6"].ToString();
							}
						}
					catch (SqlException sqlEx)
					{
						SqlExceptionError(sqlEx);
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
							// Reactivation sets only Active, and the row's other columns stay as
							// they were.
							sqlCommand3.Connection = connection;
							sqlCommand3.CommandType = CommandType.Text;
							string query2 = "";
                            query2 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            sqlCommand3.CommandText = String.Format( query2, Name );
							sqlCommand3.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);

							connection.Open();
							sqlCommand3.ExecuteNonQuery();
						}
					catch (SqlException sqlEx)
					{
						SqlExceptionError(sqlEx);
					return;
					}
					finally
					{
						connection.Close();
					}
					}
					// The entry is logged once per group, even when the row was already active.
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
					num++;
				}
			}
		}

				//	Here we are inserting log-entries regarding the transactions with the database into the log-table
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			//	If the log won't track the data-type the user has just asked for, we stop the method
			if (id == "")
			{
				// An empty id is stored as '-1', the same marker SyncStockWithOrder passes for
				// multi-row updates.
				id = "-1";
			}

			// The enum's numeric value selects the user's log flag: 1 select, 2 multi-select, 3
			// update, 4 multi-update, 5 insert, 6 multi-insert, 7 delete, 8 multi-delete, 9
			// export, 10 print. When that flag is off, nothing is written and '' is returned.
			// Values outside 1 to 10 are always logged.
			short num = Convert.ToInt16(sqlTransactionType);
			if 
				(
					num == 1 && !loggedInUser.LogSelect ||
					num == 2 && !loggedInUser.LogMultiSelect ||
					num == 3 && !loggedInUser.LogUpdate ||
					num == 4 && !loggedInUser.LogMultiUpdate ||
				 	num == 5 && !loggedInUser.LogInsert ||
					num == 6 && !loggedInUser.LogMultiInsert ||
					num == 7 && !loggedInUser.LogDelete ||
					num == 8 && !loggedInUser.LogMultiDelete ||
					num == 9 && !loggedInUser.LogExport ||
					num == 10 && !loggedInUser.LogPrint
				)
			{
				return "";
			}
			System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
		
			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
                // The transaction type number and the current time are written into the SQL text,
                // while table, id and user are parameters. The new log id is returned, or '' on
                // failure.
                string[] queryList =                               {"INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName])" +
					                    " VALUES(@TableName, @TableID, '",                      num.ToString(),                                "', '", 
                                        ConvertToSqlDateTime(DateTime.Now),
                                        "', @UserName" +
							                    ");" +
							             " select @@identity as IdentityNo7"};

                query = String.Concat(queryList);


				sqlCommand.CommandText = String.Format( query, Name );
				sqlCommand.Parameters.AddWithValue("@TableName", table);
				sqlCommand.Parameters.AddWithValue("@TableID", id);
				sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName);

				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				string text = "";
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader["IdentityNo7"].ToString();
				}
				return text;
			}
			catch (SqlException exception)
			{
				SqlExceptionError(exception);
				return "";
			}
			finally
			{
				connection.Close();
			}
		}
	}
}
