/*
 * Builds OCR payment reference numbers from a customer's numbers and the active OCR profile for
 * the customer's company and currency, and keeps customer group links, an audit log and a per-user
 * transaction log in the database reached through databaseConnection2. XCreateOCR reads the
 * customer row, then the profile, then shapes and orders up to three digit segments, adds filler,
 * and hands them to GetOCRwoModCheck before adding a Luhn or modulus-11 check digit.
 * GetCustomerGroup returns group IDs with "" marking unused slots, and AddCustomerGroup stops at
 * the first "". AddCustomerGroup records each change through InsertLogEntry, which writes only
 * when the logged-in user's flag for that transaction type allows it. Each method opens its
 * connection per command and closes it in finally.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Media;
using System.Drawing.Printing;

namespace Ekonomi
{
	public partial class OrderAgreementInfo : Form
	{
		/// <summary>
		/// Returns the OCR string, or "" if either query throws a SqlException. The locals hold the
		/// settings used when no profile row matches: bill number only in slot 1, no length
		/// shaping, minimum 5, maximum 12, filler taken from the zero string at the end, and no
		/// check digits.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			bool boolItTrue = true;
			SqlConnection scData; 
			scData = new SqlConnection();
			SqlDataReader sdrReader;
			string strCustomerNumber = "";
			string strOrganisationNumber = "";
			bool boolCustomerNumber = false;
			bool boolBillNumber = true;
			bool boolOrganisationNumber = false;
			short intCustomerNumberOrder = 0;
			short intBillNumberOrder = 1;
			short intOrganisationNumberOrder = 0;
			bool boolCustomerNumberLength = false;
			bool boolBillNumberLength = false;
			bool boolOrganisationNumberLength = false;
			short intCustomerNumberLengthInt = 5;
			short intBillNumberLengthInt = 5;
			short intOrganisationNumberLengthInt = 5;
			string strOCRString;
			string strLenght = "000000000000000";
			short intLengthMax = 12;
			short intLengthMin = 5;
			short intDiffLength;
			string strStart = "";
			short intFillPosition = 0;
			bool boolCheckLength = false;
			bool boolCheckModulus = false;
			bool boolFillRandom = false;
			string strModulus;
			short intModulus = 0;
			
			// The same connection object serves both queries, so each block opens it and closes it
			// in its finally before the next one runs.
			scData = ConnectToDatabase(databaseConnection2);
			string strSqlString = "SELECT  CustomerNumber, OrganisationNumber " +
								"FROM Customer " + 
								"WHERE CustomerID = @CustomerID";
 
			try{
				SqlCommand cmdData = new SqlCommand();
				cmdData.Connection = scData;
				cmdData.CommandType = CommandType.Text;
				cmdData.CommandText = String.Format(strSqlString, this.Name);
				cmdData.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				scData.Open();
				
				sdrReader = cmdData.ExecuteReader();
				// With no matching customer, both numbers stay "" and only the bill number can
				// contribute.
				if (sdrReader.HasRows == true)
				{
					sdrReader.Read();
					strCustomerNumber = sdrReader["CustomerNumber"].ToString();
					strOrganisationNumber = sdrReader["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException exSql)
			{
				SqlExceptionError(exSql);
				return "";
			}
			finally
			{
				scData.Close();
			}
			
			strSqlString = "SELECT OCRProfile.CustomerNumber," +
								"OCRProfile.BillNumber,OCRProfile.OrganisationNumber," +
								"OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder," +
								"OCRProfile.OrganisationNumberOrder," +
								"OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength," +
								"OCRProfile.OrganisationNumberLength," +
								"OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt," +
								"OCRProfile.OrganisationNumberLengthInt," +
								"OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill," +
								"OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom," +
								"OCRProfile.CheckLength," +
								"OCRProfile.CheckModulus,OCRProfile.Modulus " +
								"FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " +
								"WHERE  OCRProfile.Active = 'True' " +
									"AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID " +
									"AND OCRProfileCompany.Active = 'True' " +
									"AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " +
									"AND OCRProfileCurrency.Active = 'True' " +
									"AND OCRProfileCurrency.Currency = @Currency " +
									"AND Customer.CustomerID = @CustomerID " +
									"AND Customer.CompanyID = OCRProfileCompany.CompanyID";

			try{
				SqlCommand cmdData = new SqlCommand();
				cmdData.Connection = scData;
				cmdData.CommandType = CommandType.Text;
				cmdData.CommandText = String.Format(strSqlString, this.Name);
				cmdData.Parameters.AddWithValue("@Currency", currency ?? "");
				cmdData.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				scData.Open();
				
				sdrReader = cmdData.ExecuteReader();
				// Only the first matching profile row is read; if several profiles match the
				// company and currency, the row order decides which one applies. Conversion errors
				// in these fields are not SqlExceptions and are not caught here.
				if(sdrReader.HasRows == true)
				{
					sdrReader.Read();
					boolCustomerNumber = System.Convert.ToBoolean(sdrReader["CustomerNumber"].ToString());
					boolBillNumber = System.Convert.ToBoolean(sdrReader["BillNumber"].ToString());
					boolOrganisationNumber = System.Convert.ToBoolean(sdrReader["OrganisationNumber"].ToString());
					
					intCustomerNumberOrder = System.Convert.ToInt16(sdrReader["CustomerNumberOrder"].ToString());
					intBillNumberOrder = System.Convert.ToInt16(sdrReader["BillNumberOrder"].ToString());
					intOrganisationNumberOrder = System.Convert.ToInt16(sdrReader["OrganisationNumberOrder"].ToString());
						
					boolCustomerNumberLength = System.Convert.ToBoolean(sdrReader["CustomerNumberLength"].ToString());
					boolBillNumberLength = System.Convert.ToBoolean(sdrReader["BillNumberLength"].ToString());
					boolOrganisationNumberLength = System.Convert.ToBoolean(sdrReader["OrganisationNumberLength"].ToString());
						
					intCustomerNumberLengthInt = System.Convert.ToInt16(sdrReader["CustomerNumberLengthInt"].ToString());
					intBillNumberLengthInt = System.Convert.ToInt16(sdrReader["BillNumberLengthInt"].ToString());
					intOrganisationNumberLengthInt = System.Convert.ToInt16(sdrReader["OrganisationNumberLengthInt"].ToString());
						
					intLengthMin = System.Convert.ToInt16(sdrReader["LengthMin"].ToString());
					intLengthMax = System.Convert.ToInt16(sdrReader["LengthMax"].ToString());
					strStart = sdrReader["StartFill"].ToString();
					strLenght = sdrReader["Fill"].ToString();
					intFillPosition = System.Convert.ToInt16(sdrReader["FillPosition"].ToString());
					boolFillRandom = System.Convert.ToBoolean(sdrReader["FillRandom"].ToString());
					boolCheckLength = System.Convert.ToBoolean(sdrReader["CheckLength"].ToString());
					boolCheckModulus = System.Convert.ToBoolean(sdrReader["CheckModulus"].ToString());
					intModulus = System.Convert.ToInt16(sdrReader["Modulus"].ToString());
				}
			}
			catch (SqlException exSql)
			{
				SqlExceptionError(exSql);
				return "";
			}
			finally
			{
				scData.Close();
			}
			string strCustomerNumberLength = "";
			string strBillNumberLength = "";
			string strOrganisationNumberLength = "";
 
			// With length shaping on, each number is cut to its last N characters or left-padded
			// with zeros to N. With N = 5, "12345678" becomes "45678" and "42" becomes "00042".
			if (boolCustomerNumberLength == boolItTrue)
			{
				if (strCustomerNumber.Length > intCustomerNumberLengthInt)
				{
					strCustomerNumber = strCustomerNumber.Substring(strCustomerNumber.Length - intCustomerNumberLengthInt, intCustomerNumberLengthInt);
				}
				else if(strCustomerNumber.Length < intCustomerNumberLengthInt)
				{
					// The bound is recomputed on each pass, but strCustomerNumber changes only
					// after the loop, so exactly N minus length zeros are added.
					for(short i = 0; i < (intCustomerNumberLengthInt - strCustomerNumber.Length); i++)
					{
						strCustomerNumberLength = strCustomerNumberLength + "0";
					}
					strCustomerNumber = strCustomerNumberLength + strCustomerNumber;
				}
			}
			// billNumber is used without a null check, so a null bill number throws here when
			// shaping is on and further down otherwise.
			if (boolBillNumberLength == boolItTrue)
			{
				if (billNumber.Length > intBillNumberLengthInt)
				{
					billNumber = billNumber.Substring(billNumber.Length - intBillNumberLengthInt, intBillNumberLengthInt);
				}
				else if(billNumber.Length < intBillNumberLengthInt)
				{
					for(short i = 0; i < (intBillNumberLengthInt - billNumber.Length); i++)
					{
						strBillNumberLength = strBillNumberLength + "0";
					}
					billNumber = strBillNumberLength + billNumber;
				}
			}

			if (boolOrganisationNumberLength == boolItTrue)
			{
				if (strOrganisationNumber.Length > intOrganisationNumberLengthInt)
				{
					strOrganisationNumber = strOrganisationNumber.Substring(strOrganisationNumber.Length - intOrganisationNumberLengthInt, intOrganisationNumberLengthInt);
				}
				else if(strOrganisationNumber.Length < intOrganisationNumberLengthInt)
				{
					for(short i = 0; i < (intOrganisationNumberLengthInt - strOrganisationNumber.Length); i++)
					{
						strOrganisationNumberLength = strOrganisationNumberLength + "0";
					}
					strOrganisationNumber = strOrganisationNumberLength + strOrganisationNumber;
				}
			}
			
			string strOCRString1 = "";
			string strOCRString2 = "";
			string strOCRString3 = "";

			// Each of the three slots takes the first enabled field whose order number matches,
			// checking customer, then bill, then organisation. If two fields share an order
			// number, the later one is left out, and an order outside 1–3 leaves that field out
			// entirely.
			if (boolCustomerNumber == boolItTrue && intCustomerNumberOrder == 1)
			{
				strOCRString1 = strCustomerNumber;
			}
			else if(boolBillNumber == boolItTrue && intBillNumberOrder == 1)
			{
				strOCRString1 = billNumber;
				
			}
			else if(boolOrganisationNumber == boolItTrue && intOrganisationNumberOrder == 1) 
			{
				strOCRString1 = strOrganisationNumber;
			}
			
			if(boolCustomerNumber == boolItTrue && intCustomerNumberOrder == 2)
			{
				strOCRString2 = strCustomerNumber;
			}
			else if(boolBillNumber == boolItTrue && intBillNumberOrder == 2)
			{
				strOCRString2 = billNumber;
				
			}
			else if(boolOrganisationNumber == boolItTrue && intOrganisationNumberOrder == 2) 
			{
				strOCRString2 = strOrganisationNumber;
			}

			if(boolCustomerNumber == boolItTrue && intCustomerNumberOrder == 3)
			{
				strOCRString3 = strCustomerNumber;
			}
			else if(boolBillNumber == boolItTrue && intBillNumberOrder == 3)
			{
				strOCRString3 = billNumber;
				
			}
			else if(boolOrganisationNumber == boolItTrue && intOrganisationNumberOrder == 3) 
			{
				strOCRString3 = strOrganisationNumber;
			}
			
			// Each segment goes through GetIntFromString, and any segment that then fails
			// CheckIntString is dropped as "", so a bad value shortens the number instead of
			// stopping it.
			strOCRString1 = GetIntFromString(strOCRString1);
			strOCRString2 = GetIntFromString(strOCRString2);
			strOCRString3 = GetIntFromString(strOCRString3);
						
			if (! CheckIntString(strOCRString1))
			{
				strOCRString1 = "";
			}
			if (! CheckIntString(strOCRString2))
			{
				strOCRString2 = "";
			}
			if (! CheckIntString(strOCRString3))
			{
				strOCRString3 = "";
			}
			
			int intStringLength = strOCRString2.Length +
				strOCRString3.Length + strOCRString1.Length;
			
			// intReal counts every character except the filler and check digits. The short
			// conversion throws OverflowException above 32767.
			short intReal = System.Convert.ToInt16(strStart.Length + intStringLength);
			
			intDiffLength = 0;
			// Each enabled check adds one to the number of reserved characters: one for the length
			// digit and one for the modulus digit.
			if (boolCheckLength == boolItTrue)
			{
				intDiffLength = 1;
			}
			if (boolCheckModulus == boolItTrue)
			{
				intDiffLength = (short)(intDiffLength + 1);;
			}
			// intDiffWrite is the number of filler digits needed to reach LengthMin. Example:
			// minimum 10, start "9", segments of 6 digits and both checks on gives 10 − (2 + 7) =
			// 1.
			short intDiffWrite = (short)(intLengthMin - (intDiffLength + intReal));
 
			if (intDiffWrite > 0)
			{
				// Fixed filler is the profile's Fill string cut to the needed length, or padded
				// with zeros when it is shorter. Random filler appends digits drawn from randNum.
				if (boolFillRandom == false)
				{
					if (intDiffWrite > strLenght.Length)
					{
						short intFillCount = (short)(intDiffWrite - strLenght.Length);
						for(short i = 0; i < intFillCount; i++)
						{
							strLenght = strLenght + "0";
						}
					} 
					else
					{
						strLenght = strLenght.Substring(0,intDiffWrite);
						
					}
				}
				else
				{
					strLenght = "";
					for(short i = 0; i < (intDiffWrite); i++)
					{
						int tmpRandom = randNum.Next(0,9);
						strLenght = strLenght + tmpRandom;
					} 
					
				}
				
			}
			else
			{
				// When the content already reaches LengthMin, no filler is used at all.
				strLenght = "";
			}
			
			strOCRString = GetOCRwoModCheck(strStart, strOCRString1,
				strOCRString2, strOCRString3, intLengthMax, strLenght,
				intFillPosition, boolCheckLength, boolCheckModulus);
			
			// A modulus value of 0 appends GetLuhn's digit and 1 appends GetMod11's result. Any
			// other value appends nothing, even though GetOCRwoModCheck has already reserved a
			// character for it.
			if (boolCheckModulus == boolItTrue)
			{ 
				if (intModulus == 0)
				{
					strOCRString = strOCRString + GetLuhn(strOCRString);
				}
				else if (intModulus == 1)
				{
					strModulus = GetMod11(strOCRString);
					// A modulus-11 result of "X" is avoided by changing one digit and recomputing.
					// With filler present, its last digit goes up by one (9 wraps to 0) and the
					// string is rebuilt. Without filler, the third character from the end is
					// bumped the same way and the last two characters are kept.
					if (strModulus == "X")
					{
						if (strLenght.Length > 0)
						{
							short strTemp;
							
							strTemp = (short)(System.Convert.ToInt16(strLenght.Substring(strLenght.Length-1, 1)) + 1);
							strTemp = ((strTemp <= 9) ? (short)strTemp : (short)0);
							strLenght = strLenght.Substring(0, strLenght.Length-1) + strTemp;
							
							strOCRString = GetOCRwoModCheck(strStart, strOCRString1, strOCRString2, strOCRString3, intLengthMax, strLenght, intFillPosition, boolCheckLength, true);
						}
						else
						{
							short strTemp = (short)(System.Convert.ToInt16(strOCRString.Substring(strOCRString.Length-3, 1)) + 1);
							strTemp = ((strTemp <= 9) ? (short)strTemp : (short)0);
							strOCRString = strOCRString.Substring(0, strOCRString.Length-3) + strTemp +  strOCRString.Substring(strOCRString.Length-2, 2);
						}
						// The recomputed result is appended as returned, so the code relies on the
						// single bump having moved the result away from "X".
						strModulus = GetMod11(strOCRString);
					}

					strOCRString = strOCRString + strModulus;
				}
			}
			return strOCRString;
		}
		
		/// <summary>
		/// Joins the start text, the three segments and the filler, trims the result, and then
		/// appends the length digit. FillPosition 0 puts the filler at the end, 1 right after the
		/// start text, 2 after segment 1, and 3 after segment 2. Any other value leaves the body
		/// empty apart from the length digit.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{
			bool boolItTrue = true;
			
			string strOCRString = "";
				
			if (intFillPosition == 0)
			{
				strOCRString = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			}
			else if(intFillPosition == 1)
			{
				strOCRString = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
			}
			else if(intFillPosition == 2)
			{
				strOCRString = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
			}
			else if(intFillPosition == 3)
			{
				strOCRString = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
			}

			// One character of LengthMax is reserved for each check that follows. The trim keeps
			// the left part, so the end of the content is what gets cut off.
			if (boolCheckLength == boolItTrue)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (boolCheckModulus == boolItTrue)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (strOCRString.Length > intLengthMax)
			{
				strOCRString = strOCRString.Substring(0,intLengthMax);
				
			}
			
			if (boolCheckLength == boolItTrue)
			{
				// The length digit encodes the final total length, counting itself and any modulus
				// digit still to come, and only the last decimal digit is written. Example: a
				// 10-character body with both checks gives 10 + 1 + 1 = 12, so "2" is appended.
				short intNumberLength = System.Convert.ToInt16(strOCRString.Length + 1);
				if (boolCheckModulus == boolItTrue)
				{
					intNumberLength = (short)(intNumberLength + 1);
				}
				if (intNumberLength < 10)
				{
					strOCRString = strOCRString + intNumberLength;
				}
				else if (intNumberLength < 100)
				{
					strOCRString = strOCRString + intNumberLength.ToString().Substring(1, 1);
				}
				else if(intNumberLength < 1000)
				{
					strOCRString = strOCRString + intNumberLength.ToString().Substring(2, 1);
				}
				else if(intNumberLength < 10000)
				{
					strOCRString = strOCRString + intNumberLength.ToString().Substring(3, 1);
				}
				else if(intNumberLength < 100000)
				{
					strOCRString = strOCRString + intNumberLength.ToString().Substring(4, 1);
				}
			}
			return strOCRString;
		}
		
		/// <summary>
		/// Inserts a Log row with the title cut to 50 characters and the text to 99999, stamped
		/// with the current time and the logged-in user's name. Returns the new identity as a
		/// string, or "" on a SqlException or when no row comes back.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			SqlConnection scData; 
			scData = new SqlConnection();
 
			scData = ConnectToDatabase(databaseConnection2);
			
			string strSqlString;
			SqlCommand cmdData;
			SqlDataReader sdrReader;
			string strReturnValue = "";
			
			strSqlString = "";
			
            DateTime t = DateTime.Now;
            
			// The timestamp is placed into the SQL text through ConvertToSqlDateTime, while the
			// title, text and user name go in as parameters. The trailing select returns
			// @@identity in the same batch.
			strSqlString = "INSERT INTO [Log] " + 
				"([Title],[Text],[DateCreated],[UserCreated]) " +
				"VALUES(@Title, @Text, '" +
				ConvertToSqlDateTime(t) + "', " +
				"@UserName); select @@identity as IdentityNo5";
		
			try
			{
				cmdData = new SqlCommand();
				cmdData.Connection = scData;
				cmdData.CommandType = CommandType.Text;
				cmdData.CommandText = String.Format(strSqlString, this.Name);
				cmdData.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				cmdData.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				cmdData.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				scData.Open();
				
				sdrReader = cmdData.ExecuteReader();
				if (sdrReader.HasRows == true)
				{
					sdrReader.Read();
					strReturnValue = (string)sdrReader["IdentityNo5"].ToString();
				}
				return strReturnValue;
			}
			catch (SqlException exSql)
			{
				SqlExceptionError(exSql);
				return "";
			}
			finally
			{
				scData.Close();
			}
		}
 
		/// <summary>
		/// Returns "" for null and never returns a string longer than maxLength.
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
		/// sqlString is appended directly after the Active filter, so the caller must pass a
		/// complete SQL fragment, for example one starting with "AND". Unused slots stay "", which
		/// marks the end of the list for AddCustomerGroup.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			SqlConnection scData; 
			scData = new SqlConnection();
			
			scData = ConnectToDatabase(databaseConnection2);
			
			// The array starts with 10 empty slots and grows by 10 through IncreaseStringArray
			// whenever a row arrives and the array is already full.
			string[] returnArray = new string[10];
			for(short i = 0; i < returnArray.Length; i++)
			{
				returnArray[i] = "";
			}
			
			string strSqlString;
			SqlCommand cmdData;
			SqlDataReader sdrReader;
			
			strSqlString = "";
			strSqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

			try
			{
				cmdData = new SqlCommand();
				cmdData.Connection = scData;
				cmdData.CommandType = CommandType.Text;
				cmdData.CommandText = String.Format(strSqlString, this.Name);
				scData.Open();
				
				sdrReader = cmdData.ExecuteReader();
				int intArrayCount = 0;
				if (sdrReader.HasRows == true)
				{
					while (sdrReader.Read()) 
					{
						if (intArrayCount >= returnArray.Length) 
						{
							returnArray = IncreaseStringArray(returnArray, 10);
						}
						returnArray[intArrayCount] = (string)sdrReader["CustomerGroupID"].ToString();
						intArrayCount++;
					}
				}
				return returnArray;
			}
			catch (SqlException exSql)
			{
				SqlExceptionError(exSql);
				// After a SQL error the array is still returned, holding whatever IDs were read
				// before the failure, or all "" if none were.
				return returnArray;
			}
			finally
			{
				scData.Close();
			}
		}
		
		/// <summary>
		/// Returns the ID of the first group with this exact name, "-1" when no group has that
		/// name, and "" when the query fails, so callers can tell a missing group from a database
		/// error.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			SqlConnection scData; 
			scData = new SqlConnection();
			
			scData = ConnectToDatabase(databaseConnection2);
				
			string strSqlString;
			SqlCommand cmdData;
			SqlDataReader sdrReader;
			string strReturnValue;
			
			strReturnValue = "";
			strSqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

			try
			{
				cmdData = new SqlCommand();
				cmdData.Connection = scData;
				cmdData.CommandType = CommandType.Text;
				cmdData.CommandText = String.Format(strSqlString, this.Name);
				cmdData.Parameters.AddWithValue("@Name", name ?? "");
				scData.Open();
				
				sdrReader = cmdData.ExecuteReader();
				if (sdrReader.HasRows == true)
				{
					sdrReader.Read();
					strReturnValue = (string)sdrReader["CustomerGroupID"].ToString();
				}
				else
				{
					strReturnValue = "-1";
				}
				return strReturnValue;
			}
			catch (SqlException exSql)
			{
				SqlExceptionError(exSql);
				return "";
			}
			finally
			{
				scData.Close();
			}
		}
		
		/// <summary>
		/// Makes sure the customer is actively linked to each given group. It reactivates an
		/// existing CustomerGroupPost row or inserts a new one, and logs an Update on Customer
		/// after each group. A null array does nothing.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			
			if (customerGroupID != null)
			{
				SqlConnection scData; 
				scData = new SqlConnection();
				scData = ConnectToDatabase(databaseConnection2);
				
				// The loop stops at the end of the array, at the first "" entry (the padding from
				// GetCustomerGroup), or right away when customerID is "". A null entry does not
				// stop it.
				for(short i = 0; (i < customerGroupID.Length && customerID != "" && customerGroupID[i] != ""); i++)
				{
					String strSqlString;
					SqlCommand cmdData;
					SqlDataReader sdrReader;
					string strID = "";
			
					strSqlString = "";
					strSqlString = "SELECT CustomerGroupPostID FROM CustomerGroupPost " + 
						"WHERE  CustomerGroupID = @CustomerGroupID " +
						"AND CustomerID = @CustomerID";
					// Looking up an existing link first avoids a duplicate row for the same group
					// and customer. Any SqlException here or below breaks out of the loop, so the
					// remaining groups are skipped.
					try
					{
						cmdData = new SqlCommand();
						cmdData.Connection = scData;
						cmdData.CommandType = CommandType.Text;
						cmdData.CommandText = String.Format(strSqlString, this.Name);
						cmdData.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
						cmdData.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						scData.Open();
				
						sdrReader = cmdData.ExecuteReader();
						if (sdrReader.HasRows == true)
						{
							sdrReader.Read();
							strID = (string)sdrReader["CustomerGroupPostID"].ToString();
						}
					}
					
					catch (SqlException exSql)
					{
						SqlExceptionError(exSql);
						break;
					}
					finally
					{
						scData.Close();
					}
					if (strID == "")
					{
						try
						{
							strSqlString = "";
							// New links are inserted as active. The identity returned by the
							// trailing select is read but not used.
							strSqlString = "INSERT INTO [CustomerGroupPost] " +
								"([Active],[CustomerGroupID],[CustomerID]) " +
								"VALUES('True', @CustomerGroupID, @CustomerID" + 
								"); select @@identity as IdentityNo6";
							
							cmdData = new SqlCommand();
							cmdData.Connection = scData;
							cmdData.CommandType = CommandType.Text;
							cmdData.CommandText = String.Format(strSqlString, this.Name);
							cmdData.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
							cmdData.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							scData.Open();
				
							sdrReader = cmdData.ExecuteReader();
							if (sdrReader.HasRows == true)
							{
								sdrReader.Read();
								string returnValue = (string)sdrReader["IdentityNo6"].ToString();
							}
						}
						catch (SqlException exSql)
						{
							SqlExceptionError(exSql);
							break;
						}
						finally
						{
							scData.Close();
						}
					}
					else
					{
						strSqlString = "";
			
						try
						{
							strSqlString = "";
							// An existing link is set active again, whatever its current state.
							strSqlString = "UPDATE CustomerGroupPost SET " +
								"Active = 'True' " +
								"WHERE CustomerGroupPostID = @CustomerGroupPostID";
							
							cmdData = new SqlCommand();
							cmdData.Connection = scData;
							cmdData.CommandType = CommandType.Text;
							cmdData.CommandText = String.Format(strSqlString, this.Name);
							cmdData.Parameters.AddWithValue("@CustomerGroupPostID", strID);
							scData.Open();
				
							int rowsAffected = cmdData.ExecuteNonQuery();
						}
						catch (SqlException exSql)
						{
							SqlExceptionError(exSql);
							break;
						}
						finally
						{
							scData.Close();
						}
					}
					// One Update entry on Customer is written for each group handled, each going
					// through the user's LogUpdate setting.
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
				}
			}
		}
 
		/// <summary>
		/// Writes a SqlTransactionLog row only when the logged-in user's flag for this transaction
		/// type is on, and returns "" when logging is off or the insert fails. Types that no branch
		/// checks are always logged. An empty id is stored as "-1".
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if (id == "")
			{
				id = "-1";
			}
			// The enum is turned into its numeric value. That number is compared with each
			// SqlTransactionType member and is also written directly into the SQL text as the
			// stored type.
			short sqlType = System.Convert.ToInt16(sqlTransactionType);
			if (sqlType == (short)SqlTransactionType.Select)
			{
				if (loggedInUser.LogSelect == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.MultiSelect)
			{
				if (loggedInUser.LogMultiSelect == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.Update)
			{
				if (loggedInUser.LogUpdate == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.MultiUpdate)
			{
				if (loggedInUser.LogMultiUpdate == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.Insert)
			{
				if (loggedInUser.LogInsert == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.MultiInsert)
			{
				if (loggedInUser.LogMultiInsert == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.Delete)
			{
				if (loggedInUser.LogDelete == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.MultiDelete)
			{
				if (loggedInUser.LogMultiDelete == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.SelectAndExport)
			{
				if (loggedInUser.LogExport == false)
				{
					return "";
				}
			}
			else if (sqlType == (short)SqlTransactionType.SelectAndPrint)
			{
				if (loggedInUser.LogPrint == false)
				{
					return "";
				}
			}
			SqlConnection scData; 
			scData = new SqlConnection();
 
			scData = ConnectToDatabase(databaseConnection2);
			
			string strSqlString;
			SqlCommand cmdData;
			SqlDataReader sdrReader;
			string strReturnValue = "";
			
			strSqlString = "";
			strSqlString = "INSERT INTO [SqlTransactionLog] " + 
				"([TableName],[TableID],[SqlTransactionType]," +
				"[DateTime],[UserName]) " +
				"VALUES(@TableName, @TableID, '" + sqlType + "', '" + 
				ConvertToSqlDateTime(DateTime.Now) + "', @UserName" +
				"); select @@identity as IdentityNo7";
 
			// Returns the new row's identity as a string from the trailing select, or "" when no
			// row comes back.
			try
			{
				cmdData = new SqlCommand();
				cmdData.Connection = scData;
				cmdData.CommandType = CommandType.Text;
				cmdData.CommandText = String.Format(strSqlString, this.Name);
				cmdData.Parameters.AddWithValue("@TableName", table ?? "");
				cmdData.Parameters.AddWithValue("@TableID", id ?? "");
				cmdData.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				scData.Open();
				
				sdrReader = cmdData.ExecuteReader();
				if (sdrReader.HasRows == true)
				{
					sdrReader.Read();
					strReturnValue = (string)sdrReader["IdentityNo7"].ToString();
				}
				return strReturnValue;
			}
			catch (SqlException exSql)
			{
				SqlExceptionError(exSql);
				return "";
			}
			finally
			{
				scData.Close();
			}
		}		
	}
}
