/*
 * Builds payment reference (OCR) strings, writes audit rows to the Log and SqlTransactionLog
 * tables, and reads and assigns customer groups. XCreateOCR first reads the customer's numbers and
 * the active OCR profile for the customer's company and currency, falling back to built-in
 * defaults. It shapes and orders the parts, then hands them to GetOCRwoModCheck for assembly, and
 * finally appends a check digit. Each database method opens and closes its own connection from
 * ConnectToDatabase(databaseConnection2) around every command. On a SqlException it reports
 * through SqlExceptionError and returns an empty or partial result. AddCustomerGroup records its
 * changes through InsertLogEntry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Management;
using BarcodeLib;

namespace Ekonomi
{
	public partial class Accounts : Form
	{
		/// <summary>
		/// Returns an empty string when either query raises a SqlException. Only SqlException is
		/// caught, so a profile value that Convert cannot parse propagates to the caller.
		/// </summary>
		private string XCreateOCR(string  billNumber,string  currency,string  customerID)
		{
			bool  OCRProfileCustomerNumber;
			bool  OCRProfileBillNumber;
			bool  OCRProfileOrgNumber;

			int  OCRProfileCustomerNumberOrder;
			int  OCRProfileBillNumberOrder;
			int  OCRProfileOrgNumberOrder;

			bool  OCRProfileCustomerNumberLength;
			bool  OCRProfileBillNumberLength;
			bool  OCRProfileOrgNumberLength;

			int  OCRProfileCustomerNumberLengthInt;
			int  OCRProfileBillNumberLengthInt;
			int  OCRProfileOrgNumberLengthNInt;

			int  OCRProfileLengthMin;
			short  OCRProfileLengthMax;

			string  OCRProfileStartFill;
			string  OCRProfileFill;
			short  OCRProfileFillPosition;
			bool  OCRProfileFillRandom;

			// The one connection is reused by both queries; each finally closes it so the next
			// Open succeeds.
			System.Data.SqlClient.SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

			SqlCommand myCommand;
			SqlDataReader myReader;
			string sqlSelect;
			string CustomerNumber = "";
			string BillNumber = "";
			string OrgNumber = "";
			string OCRCustomerNumber;
			string OCRBillNumber;
			string OCROrgNumber;
			short i;
			short j = 0;
			string fillString;
			bool  OCRProfileCheckLength = false;
			bool  OCRProfileCheckModulus = false;
			short  OCRProfileModulus = 0;
			string retValue;

			try
			{
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				sqlSelect = "";
				sqlSelect = "SELECT  CustomerNumber, OrganisationNumber" +
							" FROM Customer" +
							" WHERE CustomerID = @CustomerID";
				myCommand.CommandText = string.Format(sqlSelect, this.Name);
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				myConnection.Open();
				myReader = myCommand.ExecuteReader();
				// When no customer row matches, CustomerNumber and OrgNumber stay empty and only
				// the bill number can contribute.
				if (myReader.HasRows)
				{
					myReader.Read();
					CustomerNumber = myReader["CustomerNumber"].ToString();
					OrgNumber = myReader["OrganisationNumber"].ToString();
					
				}
			}
			catch(SqlException errorReceived)
			{
				SqlExceptionError(errorReceived);
				return "";
			}
			finally
			{
				myConnection.Close();
			}


			// Defaults used when no active profile matches the company and currency: bill number
			// alone in slot 1, no trimming, 5 to 12 characters, zero fill at the end, no check
			// digits.
			OCRProfileCustomerNumber = false;
			OCRProfileBillNumber = true;	
			OCRProfileOrgNumber = false;

			OCRProfileCustomerNumberOrder = 0;
			OCRProfileBillNumberOrder = 1;
			OCRProfileOrgNumberOrder = 0;

			OCRProfileCustomerNumberLength = false;
			OCRProfileBillNumberLength = false;
			OCRProfileOrgNumberLength = false;

			OCRProfileCustomerNumberLengthInt = 5;
			OCRProfileBillNumberLengthInt = 5;
			OCRProfileOrgNumberLengthNInt = 5;
			OCRProfileLengthMin = 5;
			OCRProfileLengthMax = 12;

			OCRProfileStartFill = "";
			OCRProfileFill = "000000000000000";
			OCRProfileFillPosition = 0;
			OCRProfileFillRandom = false;

			OCRProfileCheckLength = false;
			OCRProfileCheckModulus = false;
			OCRProfileModulus = 0;

			try
			{
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				sqlSelect = "";
				sqlSelect = "SELECT OCRProfile.CustomerNumber," +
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
							"OCRProfile.Modulus" +

							" FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer" +
							" WHERE  OCRProfile.Active = 'True' " +
							" AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID" +
							" AND OCRProfileCompany.Active = 'True'" +
							" AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID" +
							" AND OCRProfileCurrency.Active = 'True'" +
							" AND OCRProfileCurrency.Currency = @Currency" +
							" AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";

				myCommand.CommandText = string.Format(sqlSelect, this.Name);
				myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				myConnection.Open();
				myReader = myCommand.ExecuteReader();
				if (myReader.HasRows)
				{
					myReader.Read();
                    // Boolean columns arrive as "True"/"False" text, which Convert.ToBoolean
                    // parses.
                    OCRProfileCustomerNumber = Convert.ToBoolean(myReader["CustomerNumber"].ToString());
                    OCRProfileBillNumber = Convert.ToBoolean(myReader["BillNumber"].ToString());
                    OCRProfileOrgNumber = Convert.ToBoolean(myReader["OrganisationNumber"].ToString());
                    OCRProfileCustomerNumberOrder = Convert.ToInt16(myReader["CustomerNumberOrder"].ToString());
                    OCRProfileBillNumberOrder = Convert.ToInt16(myReader["BillNumberOrder"].ToString());
                    OCRProfileOrgNumberOrder = Convert.ToInt16(myReader["OrganisationNumberOrder"].ToString());
                    OCRProfileCustomerNumberLength = Convert.ToBoolean(myReader["CustomerNumberLength"].ToString());
                    OCRProfileBillNumberLength = Convert.ToBoolean(myReader["BillNumberLength"].ToString());
                    OCRProfileOrgNumberLength = Convert.ToBoolean(myReader["OrganisationNumberLength"].ToString());
                    OCRProfileCustomerNumberLengthInt = Convert.ToInt16(myReader["CustomerNumberLengthInt"].ToString());
                    OCRProfileBillNumberLengthInt = Convert.ToInt16(myReader["BillNumberLengthInt"].ToString());
                    OCRProfileOrgNumberLengthNInt = Convert.ToInt16(myReader["OrganisationNumberLengthInt"].ToString());
                    OCRProfileLengthMin = Convert.ToInt16(myReader["LengthMin"].ToString());
                    OCRProfileLengthMax = Convert.ToInt16(myReader["LengthMax"].ToString());
                    OCRProfileStartFill = myReader["StartFill"].ToString();
                    OCRProfileFill = myReader["Fill"].ToString();
                    OCRProfileFillPosition = Convert.ToInt16(myReader["FillPosition"].ToString());
                    OCRProfileFillRandom = Convert.ToBoolean(myReader["FillRandom"].ToString());
                    OCRProfileCheckLength = Convert.ToBoolean(myReader["CheckLength"].ToString());
                    OCRProfileCheckModulus = Convert.ToBoolean(myReader["CheckModulus"].ToString());
                    OCRProfileModulus = Convert.ToInt16(myReader["Modulus"].ToString());
				}
			}
			catch(SqlException errorReceived)
			{
				SqlExceptionError(errorReceived);
				return "";
			}
			finally
			{
				myConnection.Close();
			}

			OCRCustomerNumber = "";
			OCRBillNumber = "";
			OCROrgNumber = "";

			// With a fixed length set, a longer value keeps its rightmost digits and a shorter one
			// is left-padded with zeros. For example, with length 5, "1234567" becomes "34567" and
			// "42" becomes "00042".
			if(OCRProfileCustomerNumberLength == true)
			{
				if(CustomerNumber.Length > OCRProfileCustomerNumberLengthInt)
				{
					CustomerNumber = CustomerNumber.Substring(CustomerNumber.Length-OCRProfileCustomerNumberLengthInt,OCRProfileCustomerNumberLengthInt);
				}
				else if(CustomerNumber.Length < OCRProfileCustomerNumberLengthInt)
				{
					string tmp="";
					for(i=0; i < OCRProfileCustomerNumberLengthInt-CustomerNumber.Length; i++)
					{
						tmp += "0";
					}
					CustomerNumber = tmp + CustomerNumber;
				}
			}
			if(OCRProfileBillNumberLength == true)
			{
				if(billNumber.Length > OCRProfileBillNumberLengthInt)
				{
					billNumber = billNumber.Substring(billNumber.Length-OCRProfileBillNumberLengthInt,OCRProfileBillNumberLengthInt);
				}
				else if(billNumber.Length < OCRProfileBillNumberLengthInt)
				{
					string tmp="";
					for(i=0; i < OCRProfileBillNumberLengthInt-billNumber.Length; i++)
					{
						tmp += "0";
					}
					billNumber = tmp + billNumber;
				}
			}
			if(OCRProfileOrgNumberLength == true)
			{
				if(OrgNumber.Length > OCRProfileOrgNumberLengthNInt)
				{
					OrgNumber = OrgNumber.Substring(OrgNumber.Length-OCRProfileOrgNumberLengthNInt,OCRProfileOrgNumberLengthNInt);
				}
				else if(OrgNumber.Length < OCRProfileOrgNumberLengthNInt)
				{
					string tmp="";
					for(i=0; i < OCRProfileOrgNumberLengthNInt-OrgNumber.Length; i++)
					{
						tmp += "0";
					}
					OrgNumber = tmp + OrgNumber;
				}
			}


			// The order values 1, 2 and 3 pick which value fills slot 1 (OCRBillNumber), slot 2
			// (OCRCustomerNumber) and slot 3 (OCROrgNumber). When two enabled values share an
			// order, customer number wins over bill number, which wins over org number. A value
			// whose order is not 1 to 3 is left out.
			if(OCRProfileCustomerNumber == true && OCRProfileCustomerNumberOrder == 1)
			{
				OCRBillNumber = CustomerNumber;
			}
			else 
			{
				if(OCRProfileBillNumber == true && OCRProfileBillNumberOrder == 1)
				{
					OCRBillNumber = billNumber;
				}
				else if(OCRProfileOrgNumber == true && OCRProfileOrgNumberOrder == 1)
				{
					OCRBillNumber = OrgNumber;
				}
			}
			if(OCRProfileCustomerNumber == true && OCRProfileCustomerNumberOrder == 2)
			{
				OCRCustomerNumber = CustomerNumber;
			}
			else 
			{
				if(OCRProfileBillNumber == true && OCRProfileBillNumberOrder == 2)
				{
					OCRCustomerNumber = billNumber;
				}
				else if(OCRProfileOrgNumber == true && OCRProfileOrgNumberOrder == 2)
				{
					OCRCustomerNumber = OrgNumber;
				}
			}
			if(OCRProfileCustomerNumber == true && OCRProfileCustomerNumberOrder == 3)
			{
				OCROrgNumber = CustomerNumber;
			}
			else 
			{
				if(OCRProfileBillNumber == true && OCRProfileBillNumberOrder == 3)
				{
					OCROrgNumber = billNumber;
				}
				else if(OCRProfileOrgNumber == true && OCRProfileOrgNumberOrder == 3)
				{
					OCROrgNumber = OrgNumber;
				}
			}


			// Each slot is passed through GetIntFromString and emptied if CheckIntString rejects
			// it, so a rejected slot simply adds nothing to the reference.
			OCRCustomerNumber = GetIntFromString(OCRCustomerNumber);
			OCRBillNumber = GetIntFromString(OCRBillNumber);
			OCROrgNumber = GetIntFromString(OCROrgNumber);

            if(!CheckIntString(OCRCustomerNumber))
            {
                OCRCustomerNumber = "";
            }
            if(!CheckIntString(OCRBillNumber))
            {
                OCRBillNumber = "";
            }
            if(!CheckIntString(OCROrgNumber))
            {
                OCROrgNumber = "";
            }

			int OCRLength = OCRCustomerNumber.Length + OCROrgNumber.Length + OCRBillNumber.Length;
			// Counts the prefix plus the three slots, but not the fill or the check digits.
			short OCRPossibleLength = (short)(OCRProfileStartFill.Length + OCRLength);

			


			// i counts the check digits the profile will append, 0 to 2, so that the fill leaves
			// room for them.
			i = 0;
			if(OCRProfileCheckLength == true)
			{
				i = 1;
			}
			if(OCRProfileCheckModulus == true)
			{
				i++;
			}



			fillString = OCRProfileFill;

			// j is how many fill digits are needed to reach LengthMin. For example, with LengthMin
			// 10, no prefix, a 5-digit bill number and both checks on, j = 10 - (2 + 5) = 3, so
			// the default fill is cut to "000". When the fill text is shorter than j, zeros are
			// appended.
			j = (short)(OCRProfileLengthMin - (i + OCRPossibleLength));
			if(j > 0)
			{
				if(!OCRProfileFillRandom)
				{
					if(j > fillString.Length)
					{
						short missing = (short)(j - fillString.Length);
						for(i=0; i < missing; i++)
						{
							fillString += "0";
						}

					}
					else
					{
						fillString = fillString.Substring(0,j);
					}
				}
				else
				{
					fillString = "";

					// With FillRandom, the fill is j digits taken from the form's randNum instead
					// of the profile's fill text.
					for(i=0; i < j; i++)
					{

						int rnd = this.randNum.Next(0, 9);
						fillString += rnd.ToString();

					}

				}
			}
			else
			{
				fillString = "";
			}

			// The slots are passed in slot order, with the bill-number slot first. The length
			// digit, if enabled, is already appended here; the modulus digit is added below.
			retValue = GetOCRwoModCheck(OCRProfileStartFill, OCRBillNumber, OCRCustomerNumber, OCROrgNumber,OCRProfileLengthMax,fillString,OCRProfileFillPosition,OCRProfileCheckLength,OCRProfileCheckModulus);

			if(OCRProfileCheckModulus == true)
			{
				// A Modulus setting of 0 appends what GetLuhn returns; 1 uses GetMod11. Any other
				// value appends nothing even when CheckModulus is on.
				if(OCRProfileModulus == 0)
				{
					retValue += GetLuhn(retValue);

				}
				else if(OCRProfileModulus == 1)
				{
					
					
					string mod;

					mod = GetMod11(retValue);

					// When GetMod11 returns "X", the reference is altered and the check is
					// recomputed so that a digit can be appended. If fill exists, its last digit
					// is raised by one, with 9 wrapping to 0, and the string is rebuilt; the
					// rebuild also recomputes the length digit.
					if(mod == "X")
					{
						if(fillString.Length > 0)
						{
							short tmpFill;
							tmpFill = (short)(System.Convert.ToInt16(fillString.Substring(fillString.Length-1,1)));
							tmpFill++;
							if(tmpFill <= 9)
								tmpFill = tmpFill;
							else
								tmpFill = 0;
							fillString = fillString.Substring(0,fillString.Length-1) + tmpFill;
							retValue = GetOCRwoModCheck(OCRProfileStartFill, OCRBillNumber, OCRCustomerNumber, OCROrgNumber,OCRProfileLengthMax,fillString,OCRProfileFillPosition,OCRProfileCheckLength,true);
						}
						else
						{
							// Without fill, the digit third from the end is raised by one instead,
							// and the last two characters are kept. For example, "123456" becomes
							// "123556".
							short modifyDigit;
							string modifyDigitString;
							modifyDigit = (short)(Convert.ToInt16(retValue.Substring(retValue.Length-3,1)));
							modifyDigit++;
							if(modifyDigit <= 9)
								modifyDigit = modifyDigit;
							else
								modifyDigit = 0;
							modifyDigitString = modifyDigit.ToString();

							retValue = retValue.Substring(0,retValue.Length-3) + modifyDigitString + retValue.Substring(retValue.Length-2,2); 

						}
						// The second result is appended as it is, without testing it for "X"
						// again.
						mod = GetMod11(retValue);
					}

					retValue += mod;
				}
			}

			return retValue;

			
		}

		/// <summary>
		/// Joins the prefix, three slots and fill into one string, cuts it to the maximum length,
		/// and optionally appends a length digit. FillPosition 0 puts the fill last, 1 right after
		/// the prefix, 2 after the first slot, and 3 after the second slot. Any other position
		/// leaves the result empty.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2,string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{
			short i;

			string retValue="";

			if(intFillPosition == 0)
			{
				retValue = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			}
			else if(intFillPosition == 1)
			{
				retValue = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
			}
			else if(intFillPosition == 2)
			{
				retValue = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
			}
			else if(intFillPosition == 3)
			{
				retValue = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
			}

			// One place is reserved for each check digit, so the final string, including the
			// modulus digit the caller appends, fits intLengthMax. For example, with max 12 and
			// both checks on, the body is cut to 10 characters.
			if(boolCheckLength == true)
			{
				intLengthMax -= 1;
			}
			if(boolCheckModulus == true)
			{
				intLengthMax -= 1;
			}

			if(retValue.Length > intLengthMax)
			{
				retValue = retValue.Substring(0,intLengthMax);
			}

			if(boolCheckLength == true)
			{

				// The length digit is the last digit of the final total length, counting itself
				// and any modulus digit still to come. For example, a 9-character body with a
				// modulus check gives a total of 11, so "1" is appended.
				i = (short)(retValue.Length + 1);
				if(boolCheckModulus == true)
				{
					i++;
				}

				if(i < 10)
				{
					retValue += i;
				}
				else if(i < 100)
				{
					retValue += i.ToString().Substring(1,1);
				}
				else if(i < 1000)
				{
					retValue += i.ToString().Substring(2,1);
				}
				else if(i < 10000)
				{
					retValue += i.ToString().Substring(3,1);
				}
				else if(i < 100000)
				{
					retValue += i.ToString().Substring(4,1);
				}
			}

			return retValue;
		}

		/// <summary>
		/// Inserts a Log row stamped with the current time and the logged-in user, and returns the
		/// new identity as text. It returns "" on a SQL error or when no identity row comes back.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			System.Data.SqlClient.SqlConnection myConnection2 = ConnectToDatabase(databaseConnection2);
			SqlCommand myCommand;
			SqlDataReader myReader;
			string sqlSelect;
			string logIdentityNumber = "";
			System.DateTime sqlDateTimeNow = System.DateTime.Now;

			try
			{
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection2;
				myCommand.CommandType = CommandType.Text;
				sqlSelect = "";
				sqlSelect = "INSERT INTO [Log] " +
					"([Title],[Text],[DateCreated],[UserCreated]) VALUES(" +
					"@Title, @Text, '" + ConvertToSqlDateTime(sqlDateTimeNow) + "', @UserCreated); select @@identity as IdentityNo5" ;
				myCommand.CommandText = string.Format(sqlSelect, this.Name);
				// Title is cut to 50 characters and text to 99999 through LimitLength, and null
				// becomes an empty string.
				myCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				myCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				myCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				myConnection2.Open();
				myReader = myCommand.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					logIdentityNumber = myReader["IdentityNo5"].ToString();
					
				}
			
			}
			catch(SqlException errorReceived)
			{
				SqlExceptionError(errorReceived);
				return "";
			}
			finally
			{
				myConnection2.Close();
			}
			return logIdentityNumber;
		}

		/// <summary>
		/// Returns "" for null and otherwise at most maxLength leading characters; for example,
		/// LimitLength("abcdef", 3) gives "abc".
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if(value == null)
			{
				return "";
			}
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		/// <summary>
		/// Returns the IDs of active customer groups matching the extra clause, in a string array
		/// of at least 10 slots. Unused slots hold "", which AddCustomerGroup treats as the end of
		/// the list.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			System.Data.SqlClient.SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
			string[] customerGroupID;

			customerGroupID = new string[10];

			for(short i = 0; i < customerGroupID.Length; i++)
			{
				customerGroupID[i] = "";
			}

			SqlCommand myCommand;
			string sqlSelect;
			SqlDataReader myReader;
			int j;

			try
			{
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				sqlSelect = "";


				sqlSelect = "SELECT CustomerGroupID FROM CustomerGroup " +
							"WHERE Active = 'True' " + sqlString;
            	myCommand.CommandText = string.Format(sqlSelect, this.Name);
				myConnection.Open();

				myReader = myCommand.ExecuteReader();
				j = 0;
				if(myReader.HasRows)
				{
					while(myReader.Read())
					{
						// The array is grown through IncreaseStringArray before the eleventh,
						// twenty-first and later IDs are written.
						if(j >= customerGroupID.Length)
						{
							customerGroupID = IncreaseStringArray(customerGroupID,10);
						}
						customerGroupID[j] = myReader["CustomerGroupID"].ToString();
						j++;
					}
				}
			}
			catch(SqlException errorReceived)
			{
				SqlExceptionError(errorReceived);
				// On a SQL error, the IDs read so far are still returned, followed by the
				// remaining empty slots.
				return customerGroupID;
			}
			finally
			{
				myConnection.Close();
			}
			return customerGroupID;
			
		}

		/// <summary>
		/// Looks up a group ID by exact name. It returns "-1" when no group has that name, "" on a
		/// SQL error, and the first row's ID if several match.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			System.Data.SqlClient.SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

			SqlCommand myCommand;
			string sqlSelect;
			SqlDataReader myReader;
			string customerGroupID;
			customerGroupID = "";

			try
			{
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				sqlSelect = "";
				sqlSelect = "SELECT CustomerGroupID FROM CustomerGroup " +
							"WHERE Name = @Name";
            	myCommand.CommandText = string.Format(sqlSelect, this.Name);
				myCommand.Parameters.AddWithValue("@Name", name ?? "");
				myConnection.Open();

				myReader = myCommand.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					customerGroupID = myReader["CustomerGroupID"].ToString();
				}
				else
				{
					customerGroupID = "-1";
				}
			}
			catch(SqlException errorReceived)
			{
				SqlExceptionError(errorReceived);
				return "";
			}
			finally
			{
				myConnection.Close();
			}
			return customerGroupID;
		}

		/// <summary>
		/// For each listed group, it reactivates the customer's existing membership row or inserts
		/// a new active one. Processing stops at the first empty entry, and nothing runs when
		/// customerID is empty. A SQL error returns at once; groups handled before it keep their
		/// changes.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if(customerGroupID != null)
			{
				System.Data.SqlClient.SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
				
				for(int i = 0; customerGroupID.Length != 0 && customerID != "" && i < customerGroupID.Length && customerGroupID[i] != ""; i++)
				{
					SqlCommand myCommand;
					string sqlCommand;
					SqlDataReader myReader;
					string customerGroupPostID = "";

					try
					{
						myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						sqlCommand = "";
						sqlCommand = "SELECT CustomerGroupPostID FROM CustomerGroupPost " +
							"WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
						myCommand.CommandText = string.Format(sqlCommand, this.Name);
						myCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
						myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						// The same connection is opened and closed around each command, so each
						// step sees the previous step's committed result.
						myConnection.Open();

						myReader = myCommand.ExecuteReader();
						if(myReader.HasRows)
						{
							myReader.Read();
							customerGroupPostID = myReader["CustomerGroupPostID"].ToString();
						}
					}
					catch(SqlException errorReceived)
					{
						SqlExceptionError(errorReceived);
						return;
					}
					finally
					{
						myConnection.Close();
					}
			
					// An empty post ID means no membership row exists yet for this customer and
					// group.
					if(customerGroupPostID == "")
					{
					
						try
						{
							myCommand = new SqlCommand();
							myCommand.Connection = myConnection;
							myCommand.CommandType = CommandType.Text;
							sqlCommand = "";
							sqlCommand = "INSERT INTO [CustomerGroupPost] " + 
								"([Active],[CustomerGroupID],[CustomerID]) VALUES(" +
								"'" + "True" + "', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6" ;
							myCommand.CommandText = string.Format(sqlCommand, this.Name);
							myCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
							myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							myConnection.Open();
							myReader = myCommand.ExecuteReader();

							string RetValue = "";
							if(myReader.HasRows)
							{
								myReader.Read();
								RetValue = myReader["IdentityNo6"].ToString();
							}																	
						}
						catch(SqlException errorReceived)
						{
							SqlExceptionError(errorReceived);
							return;
						}
						finally
						{
							myConnection.Close();
						}
					}
					else
					{
						try
						{
							myCommand = new SqlCommand();
							myCommand.Connection = myConnection;
							myCommand.CommandType = CommandType.Text;
							sqlCommand = "";
							sqlCommand = "UPDATE CustomerGroupPost" +
								" SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							myCommand.CommandText = string.Format(sqlCommand, this.Name);
							myCommand.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
							myConnection.Open();

							int numberOfTerms = myCommand.ExecuteNonQuery();
						}
						catch(SqlException errorReceived)
						{
							SqlExceptionError(errorReceived);
							return;
						}
						finally
						{
							myConnection.Close();
						}
					}

					// One Update entry for the customer is logged per group processed, so adding
					// three groups writes three log rows.
					this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
				}
			}
		}

		/// <summary>
		/// Writes a SqlTransactionLog row and returns its identity as text. It returns "" when the
		/// user's logging setting for this type is off or on a SQL error. An empty id is logged as
		/// "-1".
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if(id == "")
			{
				id = "-1";
			}

			// The enum value is converted to its number: codes 1 to 10 map to the user's LogSelect
			// through LogPrint flags. Any other code is always logged.
			short transactionType = Convert.ToInt16(sqlTransactionType);

			if(transactionType == 1 && !this.loggedInUser.LogSelect ||
				transactionType == 2 && !this.loggedInUser.LogMultiSelect ||
				transactionType == 3 && !this.loggedInUser.LogUpdate ||
				transactionType == 4 && !this.loggedInUser.LogMultiUpdate ||
				transactionType == 5 && !this.loggedInUser.LogInsert ||
				transactionType == 6 && !this.loggedInUser.LogMultiInsert ||
				transactionType == 7 && !this.loggedInUser.LogDelete ||
				transactionType == 8 && !this.loggedInUser.LogMultiDelete ||
				transactionType == 9 && !this.loggedInUser.LogExport ||
				transactionType == 10 && !this.loggedInUser.LogPrint)
			{
				return "";
			}

			System.Data.SqlClient.SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

			SqlCommand myCommand;
			SqlDataReader myReader;
			string sqlSelect;
			string sqltransaction_identity_number = "";

			try
			{
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				sqlSelect = "";
				sqlSelect = "INSERT INTO [SqlTransactionLog] " +
					"([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(" +
					"@TableName, @TableID, '" + transactionType + "', '" + ConvertToSqlDateTime(System.DateTime.Now) + "', @UserName); select @@identity as IdentityNo7";


				myCommand.CommandText = string.Format(sqlSelect, this.Name);
				myCommand.Parameters.AddWithValue("@TableName", table ?? "");
				myCommand.Parameters.AddWithValue("@TableID", id ?? "");
				myCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
				myConnection.Open();
				myReader = myCommand.ExecuteReader();
				
				if(myReader.HasRows)
				{
					myReader.Read();
					sqltransaction_identity_number = myReader["IdentityNo7"].ToString();
				}
			
			}
			catch(SqlException errorReceived)
			{
				SqlExceptionError(errorReceived);
				return "";
			}
			finally
			{
				myConnection.Close();
			}
			return sqltransaction_identity_number;
		}
	}
}
