/*
 * Builds OCR payment reference strings for a customer's bill from a profile chosen by company and
 * currency, and records customer group links and audit rows. XCreateOCR reads the customer's
 * numbers and then the active OCR profile. It pads or trims each part, places up to three parts in
 * order and adds fill, then hands assembly to GetOCRwoModCheck before appending a check digit.
 * GetCustomerGroup returns an array whose unused slots are empty strings, and AddCustomerGroup
 * stops at the first such slot. AddCustomerGroup also writes an audit row through InsertLogEntry
 * for every group it processes. Each querying method opens and closes its own connection from
 * ConnectToDatabase(databaseConnection2) and reports SQL failures through SqlExceptionError before
 * returning an empty or partial result.
 */
using System;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class LogList
	{
		/// <summary>
		/// Returns the OCR reference for billNumber, or "" if either query throws a SqlException.
		/// If no profile row matches the customer's company and the currency, the defaults below
		/// apply: only the bill number, in the first segment and not padded, with a minimum length
		/// of 5, a maximum of 12, zero fill at the end and neither a length nor a check digit.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			SqlConnection sqlCon = ConnectToDatabase(databaseConnection2);
			// returnValue is only the empty seed here; customerNumber and organisationNumber stay
			// "" when no customer row is found.
			string returnValue = "";
			string customerNumber = returnValue;
			string organisationNumber = returnValue;
			try
			{
				SqlCommand sqlCom = new SqlCommand();
				sqlCom.Connection = sqlCon;
				sqlCom.CommandType = System.Data.CommandType.Text;
				string sql = "";
				sql = "SELECT  CustomerNumber, OrganisationNumber " +
					"FROM Customer WHERE CustomerID = @customerID";
				// The SQL has no {0} placeholder and no braces, so String.Format returns it
				// unchanged.
				sqlCom.CommandText = String.Format(sql, this.Name);
				sqlCom.Parameters.AddWithValue("@customerID", customerID ?? "");
				sqlCon.Open();
				SqlDataReader sqlRea = sqlCom.ExecuteReader();
				// Only the first returned row is read.
				if (sqlRea.HasRows)
				{
					sqlRea.Read();
					customerNumber = sqlRea["CustomerNumber"].ToString();

					organisationNumber = sqlRea["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				// Closing here lets the profile query below open the same connection again; a
				// closed SqlConnection can be reopened.
				sqlCon.Close();
			}
			// Defaults for when no profile row is found. An order value of 1 to 3 places a part in
			// the first, second or third segment, and 0 leaves it out. The maxLength_* values
			// apply only when the matching boolLength* flag is set.
			bool boolCustomerNumber = false;
			bool boolBillNumber = true;
			bool boolOrganisationNumber = false;
			short order_CustomerNumber = 0;
			short order_BillNumber = 1;
			short order_OrganisationNumber = 0;
			bool boolLengthCustomerNumber = false;
			bool boolLengthBillNumber = false;
			bool boolLengthOrganisationNumber = false;
			short maxLength_CustomerNumber = 5;
			short maxLength_BillNumber = 5;
			short maxLength_OrganisationNumber = 5;
			short lengthMin = 5;
			short lengthMax = 12;
			string strStart = "";
			string strFill = "000000000000000";
			short intFillPosition = 0;
			bool boolFillRandom = false;
			bool boolCheckLength = false;
			bool boolCheckModulus = false;
			short intModulus = 0;
			

			
			try
			{
				SqlCommand sqlCom = new SqlCommand();
				sqlCom.Connection = sqlCon;
				sqlCom.CommandType = System.Data.CommandType.Text;
				string sql = "";
				// Links the profile to the customer through OCRProfileCompany and
				// Customer.CompanyID, and requires an active currency entry equal to @currency.
				// Only the first matching row is used.
				sql = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @currency AND Customer.CustomerID = @customerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				sqlCom.CommandText = String.Format(sql, this.Name);
				sqlCom.Parameters.AddWithValue("@currency", currency ?? "");
				sqlCom.Parameters.AddWithValue("@customerID", customerID ?? "");

				sqlCon.Open();
				SqlDataReader sqlRea = sqlCom.ExecuteReader();
				if (sqlRea.HasRows)
				{
					sqlRea.Read();
					// Flags are parsed from their text form, so the columns must read as "True" or
					// "False".
					boolCustomerNumber = Convert.ToBoolean(sqlRea["CustomerNumber"].ToString());

					boolBillNumber = Convert.ToBoolean(sqlRea["BillNumber"].ToString());

					boolOrganisationNumber = Convert.ToBoolean(sqlRea["OrganisationNumber"].ToString());

					order_CustomerNumber = Convert.ToInt16(sqlRea["CustomerNumberOrder"].ToString());

					order_BillNumber = Convert.ToInt16(sqlRea["BillNumberOrder"].ToString());

					order_OrganisationNumber = Convert.ToInt16(sqlRea["OrganisationNumberOrder"].ToString());

					boolLengthCustomerNumber = Convert.ToBoolean(sqlRea["CustomerNumberLength"].ToString());

					boolLengthBillNumber = Convert.ToBoolean(sqlRea["BillNumberLength"].ToString());

					boolLengthOrganisationNumber = Convert.ToBoolean(sqlRea["OrganisationNumberLength"].ToString());

					maxLength_CustomerNumber = Convert.ToInt16(sqlRea["CustomerNumberLengthInt"].ToString());

					maxLength_BillNumber = Convert.ToInt16(sqlRea["BillNumberLengthInt"].ToString());

					maxLength_OrganisationNumber = Convert.ToInt16(sqlRea["OrganisationNumberLengthInt"].ToString());

					lengthMin = Convert.ToInt16(sqlRea["LengthMin"].ToString());

					lengthMax = Convert.ToInt16(sqlRea["LengthMax"].ToString());

					strStart = sqlRea["StartFill"].ToString();

					strFill = sqlRea["Fill"].ToString();

					intFillPosition = Convert.ToInt16(sqlRea["FillPosition"].ToString());

					boolFillRandom = Convert.ToBoolean(sqlRea["FillRandom"].ToString());

					boolCheckLength = Convert.ToBoolean(sqlRea["CheckLength"].ToString());

					boolCheckModulus = Convert.ToBoolean(sqlRea["CheckModulus"].ToString());

					intModulus = Convert.ToInt16(sqlRea["Modulus"].ToString());

				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlCon.Close();
			}

			returnValue = "";
			string ocrString1 = returnValue;
			string ocrString2 = returnValue;
			string ocrString3 = returnValue;
			// When enabled, each part is forced to exactly its maximum length. Longer values keep
			// their rightmost characters and shorter ones get leading zeros. With a maximum of 5,
			// "1234567" becomes "34567" and "42" becomes "00042".
			if (boolLengthCustomerNumber == true)
			{
				if (customerNumber.Length > maxLength_CustomerNumber)
				{
					customerNumber = customerNumber.Substring(customerNumber.Length - maxLength_CustomerNumber, maxLength_CustomerNumber);
				}
				else if (customerNumber.Length < maxLength_CustomerNumber)
				{
					string strTempNumber = "";
					short intTempLength = 0;
					while (intTempLength < maxLength_CustomerNumber - customerNumber.Length)
					{
						strTempNumber += "0";
						intTempLength += 1;
					}
					customerNumber = strTempNumber + customerNumber;
				}
			}
			if (boolLengthBillNumber == true)
			{
				if (billNumber.Length > maxLength_BillNumber)
				{
					billNumber = billNumber.Substring(billNumber.Length - maxLength_BillNumber, maxLength_BillNumber);
				}
				else if (billNumber.Length < maxLength_BillNumber)
				{
					string strTempNumber = "";
					short intTempLength = 0;
					while (intTempLength < maxLength_BillNumber - billNumber.Length)
					{
						strTempNumber += "0";
						intTempLength += 1;
					}
					billNumber = strTempNumber + billNumber;
				}
			}
			if (boolLengthOrganisationNumber == true)
			{
				if (organisationNumber.Length > maxLength_OrganisationNumber)
				{
					organisationNumber = organisationNumber.Substring(organisationNumber.Length - maxLength_OrganisationNumber, maxLength_OrganisationNumber);
				}
				else if (organisationNumber.Length < maxLength_OrganisationNumber)
				{
					string strTempNumber = "";
					short intTempLength = 0;
					while (intTempLength < maxLength_OrganisationNumber - organisationNumber.Length)
					{
						strTempNumber += "0";
						intTempLength += 1;
					}
					organisationNumber = strTempNumber + organisationNumber;
				}
			}
			// Each segment takes the first included part whose order matches, checking customer,
			// then bill, then organisation. A part with order 0 or above 3 is never placed, and a
			// segment that no part claims stays "".
			if (boolCustomerNumber == true && order_CustomerNumber == 1) { ocrString1 = customerNumber; }
			else
			{
				if (boolBillNumber == true && order_BillNumber == 1) { ocrString1 = billNumber; }
				else if (boolOrganisationNumber == true && order_OrganisationNumber == 1) { ocrString1 = organisationNumber; }
			}
			if (boolCustomerNumber == true && order_CustomerNumber == 2) { ocrString2 = customerNumber; }
			else
			{
				if (boolBillNumber == true && order_BillNumber == 2) { ocrString2 = billNumber; }
				else if (boolOrganisationNumber == true && order_OrganisationNumber == 2) { ocrString2 = organisationNumber; }
			}
			if (boolCustomerNumber == true && order_CustomerNumber == 3) { ocrString3 = customerNumber; }
			else
			{
				if (boolBillNumber == true && order_BillNumber == 3) { ocrString3 = billNumber; }
				else if (boolOrganisationNumber == true && order_OrganisationNumber == 3) { ocrString3 = organisationNumber; }
			}
			// Each segment goes through GetIntFromString, and any segment that then fails
			// CheckIntString becomes "" and adds nothing to the length.
			ocrString1 = GetIntFromString(ocrString1);
			ocrString2 = GetIntFromString(ocrString2);
			ocrString3 = GetIntFromString(ocrString3);
			if (CheckIntString(ocrString1) == false) { ocrString1 = ""; }
			if (CheckIntString(ocrString2) == false) { ocrString2 = ""; }
			if (CheckIntString(ocrString3) == false) { ocrString3 = ""; }
			// This maxLength is the length of the start text plus the segments, not the profile's
			// lengthMax.
			int ocrLenth = ocrString2.Length + ocrString3.Length + ocrString1.Length;
			short maxLength = Convert.ToInt16(strStart.Length + ocrLenth);
			short fillLength = 0;
			// One character is reserved for each enabled check so that the fill brings the
			// finished string up to lengthMin. Example: start "", segments totalling 5 characters,
			// both checks on and lengthMin 10 give lngTemp = 10 - (2 + 5) = 3.
			if (boolCheckLength == true) { fillLength += 1; }
			if (boolCheckModulus == true) { fillLength += 1; }
			short lngTemp = Convert.ToInt16(lengthMin - (fillLength + maxLength));
			if (lngTemp > 0)
			{
				if (boolFillRandom == false)
				{
					// Fixed fill is cut to its first lngTemp characters, or padded on the right
					// with "0" when the pattern is shorter. With lngTemp 3 and the default
					// pattern, the fill is "000".
					if (lngTemp > strFill.Length)
					{
						short strFillFill = 0;
						short fillMissing = Convert.ToInt16(lngTemp - strFill.Length);
						while (strFillFill < fillMissing)
						{
							strFill += "0";
							strFillFill += 1;
						}
					}
					else { strFill = strFill.Substring(0, lngTemp); }
				}
				else
				{
					// Random fill discards the configured pattern and builds lngTemp digits from
					// randNum.
					strFill = "";
					short strFillFill = 0;
					while (strFillFill < lngTemp)
					{
						int lngTempTemp = randNum.Next(0, 9);
						strFill += lngTempTemp.ToString();
						strFillFill += 1;
					}
				}
			}
			else { strFill = ""; }
			// Assembles the start text, segments and fill, caps the length and adds the length
			// digit if it is enabled. The check digit is appended afterwards, so it covers that
			// whole string.
			string ocrString = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, lengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);
			if (boolCheckModulus == true)
			{
				// intModulus 0 appends GetLuhn's result and 1 appends GetMod11's result. Any other
				// value adds nothing, even with the check enabled.
				if (intModulus == 0)
				{
					ocrString += GetLuhn(ocrString);
				}
				else if (intModulus == 1)
				{
					string mod11 = GetMod11(ocrString);
					// When GetMod11 returns "X", one digit is raised by one (9 wraps to 0) and
					// GetMod11 runs again on the changed string. With fill present, the last fill
					// digit changes and the string is rebuilt, so fill "000" becomes "001".
					// Otherwise the character third from the end is changed in place and the last
					// two characters are kept.
					if (mod11 == "X")
					{
						if (strFill.Length > 0)
						{
							short x = Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1));
							x++;
							if (x <= 9) { } else { x = 0; } short ltempString = x;
							strFill = strFill.Substring(0, strFill.Length - 1) + ltempString.ToString();
							// boolCheckModulus is true in this branch, so passing true keeps the
							// same length cap as the first build.
							ocrString = GetOCRwoModCheck(strStart, ocrString1, ocrString2, ocrString3, lengthMax, strFill, intFillPosition, boolCheckLength,true);
						}
						else
						{
							short x = Convert.ToInt16(ocrString.Substring(ocrString.Length - 3, 1));
							x++;
							if (x <= 9) { } else { x = 0; } short ltempString = x;
							ocrString = ocrString.Substring(0, ocrString.Length - 3) + ltempString.ToString() + ocrString.Substring(ocrString.Length - 2, 2);
						}
						mod11 = GetMod11(ocrString);
					}
					ocrString += mod11;
				}
			}
			return ocrString;
		}

		/// <summary>
		/// Joins the parts in the order set by intFillPosition: 0 puts the fill last, 1 right after
		/// strStart, 2 after the first segment and 3 after the second. Any other value leaves the
		/// text "". The text is then cut to its leftmost characters so that it fits intLengthMax
		/// with one position reserved for each enabled check, and the length digit is appended if
		/// enabled.
		/// </summary>
		private string GetOCRwoModCheck(string strStart,
			string ocrString1, string ocrString2, string ocrString3,
			short intLengthMax, string strFill, short intFillPosition,
			bool boolCheckLength, bool boolCheckModulus)
		{
			string text = "";
			if (intFillPosition == 0) { text = strStart + ocrString1 + ocrString2 + ocrString3 + strFill; }
			else if (intFillPosition == 1) { text = strStart + strFill + ocrString1 + ocrString2 + ocrString3; }
			else if (intFillPosition == 2) { text = strStart + ocrString1 + strFill + ocrString2 + ocrString3; }
			else if (intFillPosition == 3) { text = strStart + ocrString1 + ocrString2 + strFill + ocrString3; }
			if (boolCheckLength == true) { intLengthMax = Convert.ToInt16(intLengthMax - 1); }
			if (boolCheckModulus == true) { intLengthMax = Convert.ToInt16(intLengthMax - 1); }
			// Example: intLengthMax 12 with both checks gives a cap of 10, so a 13-character text
			// keeps its first 10.
			if (text.Length > intLengthMax) { text = text.Substring(0, intLengthMax); }
			if (boolCheckLength == true)
			{
				// The length digit is the last decimal digit of the final length, counting itself
				// and the check digit if one follows. Each branch takes the last character of
				// iTemp's text. A 10-character text with both checks gives iTemp 12 and appends
				// "2"; with only the length check it gives 11 and appends "1".
				short iTemp = Convert.ToInt16(text.Length + 1);
				if (boolCheckModulus == true) { iTemp = Convert.ToInt16(iTemp + 1); }
				if (iTemp < 10)
				{
					short i = iTemp;
					text += i.ToString();
				}
				else if (iTemp < 100)
				{
					short i = iTemp;
					text += i.ToString().Substring(1, 1);
				}
				else if (iTemp < 1000)
				{
					short i = iTemp;
					text += i.ToString().Substring(2, 1);
				}
				else if (iTemp < 10000)
				{
					short i = iTemp;
					text += i.ToString().Substring(3, 1);
				}
				else if (iTemp < 100000)
				{
					short i = iTemp;
					text += i.ToString().Substring(4, 1);
				}
			}

			return text;
		}


		/// <summary>
		/// Inserts a Log row stamped with the current time and the logged-in user's name, and
		/// returns the new identity as text. Returns "" if no row comes back or the insert fails.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			SqlConnection sqlCon = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCom = new SqlCommand();
				sqlCom.Connection = sqlCon;
				sqlCom.CommandType = System.Data.CommandType.Text;
				DateTime dateTimeNow = DateTime.Now;
				string sql = "";
				sql = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES("
					+ "@title, @text, '" + ConvertToSqlDateTime(dateTimeNow)
					+ "', @userName); select @@identity as IdentityNo5";
				sqlCom.CommandText = String.Format(sql, this.Name);
				// Title and text are cut to 50 and 99999 characters, and LimitLength also turns
				// null into "".
				sqlCom.Parameters.AddWithValue("@title", LimitLength(title, 50));
				sqlCom.Parameters.AddWithValue("@text", LimitLength(text, 99999));
				sqlCom.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

				sqlCon.Open();
				SqlDataReader sqlRea = sqlCom.ExecuteReader();
				string insertedID = "";
				if (sqlRea.HasRows)
				{
					sqlRea.Read();
					insertedID = sqlRea["IdentityNo5"].ToString();
				}
				return insertedID;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlCon.Close();
			}
		}
		
		/// <summary>
		/// Keeps the first maxLength characters: "abcdef" with 3 gives "abc", and null gives "".
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if (value == null) { return ""; }
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		/// <summary>
		/// Returns the IDs of active customer groups that match the caller's extra SQL. sqlString
		/// is appended straight after the Active filter, so it must continue that WHERE clause, and
		/// an empty string selects every active group. The array always starts as ten "" slots so
		/// that callers can stop at the first empty entry. On a SQL error the partly filled array
		/// is returned.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			SqlConnection sqlCon = ConnectToDatabase(databaseConnection2);
			string[] returnValue = new string[10];
			short shrTemp = 0;
			if (shrTemp < returnValue.Length)
			{
				do
				{
					returnValue[shrTemp] = "";
					shrTemp += 1;
				}
				while (shrTemp < returnValue.Length);
			}
			try
			{
				SqlCommand sqlCom = new SqlCommand();
				sqlCom.Connection = sqlCon;
				sqlCom.CommandType = System.Data.CommandType.Text;
				string sql = "";
				sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString; 
				// sqlString also passes through String.Format, so braces in it are read as format
				// items.
				sqlCom.CommandText = String.Format(sql, this.Name);
				sqlCon.Open();
				SqlDataReader sqlRea = sqlCom.ExecuteReader();
				int intTemp = 0;
				if (sqlRea.HasRows)
				{
					while (sqlRea.Read())
					{
						// When every slot is used, the array is grown through IncreaseStringArray
						// with 10 before the next ID is stored.
						if (intTemp >= returnValue.Length)
						{
							returnValue = IncreaseStringArray(returnValue, 10);
						}
						returnValue[intTemp] = sqlRea["CustomerGroupID"].ToString();
						intTemp += 1;
					}
				}
				return returnValue;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return returnValue;
			}
			finally
			{
				sqlCon.Close();
			}
		}

		/// <summary>
		/// Looks up a group by name. Returns its ID, "-1" when no group has that name, or "" when
		/// the query fails, so callers must tell the two failure values apart.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			SqlConnection sqlCon = ConnectToDatabase(databaseConnection2);
			string returnValue = "";
			try
			{
				SqlCommand sqlCom = new SqlCommand();
				sqlCom.Connection = sqlCon;
				sqlCom.CommandType = System.Data.CommandType.Text;
				string sql = "";
				sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
				sqlCom.CommandText = String.Format(sql, this.Name);
				sqlCom.Parameters.AddWithValue("@name", name ?? "");
				sqlCon.Open();
				SqlDataReader sqlRea = sqlCom.ExecuteReader();
				if (sqlRea.HasRows)
				{
					sqlRea.Read();
					returnValue = sqlRea["CustomerGroupID"].ToString();
				}
				else { returnValue = "-1"; }
				return returnValue;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlCon.Close();
			}
		}

		/// <summary>
		/// Links customerID to each group ID in array order. It stops at the first "" entry or the
		/// end of the array, and does nothing if customerID is "". A missing link is inserted as
		/// active, and an existing link found by the lookup is set active again rather than
		/// inserted twice. A SqlException stops the remaining groups, but groups already handled
		/// stay done.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				SqlConnection sqlCon = ConnectToDatabase(databaseConnection2);
				short i = 0;
				while(i < customerGroupID.Length &&
					customerID!="" && 
					customerGroupID[i]!="")
				{
					string customerGroupID_old = "";
					try
					{
						SqlCommand sqlCom = new SqlCommand();
						sqlCom.Connection = sqlCon;
						sqlCom.CommandType = System.Data.CommandType.Text;
						string sql = "";
						sql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
							" CustomerGroupID = @customerGroupID " +
							"AND CustomerID = @customerID";
						sqlCom.CommandText = String.Format(sql, this.Name);
						sqlCom.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
						sqlCom.Parameters.AddWithValue("@customerID", customerID ?? "");

						sqlCon.Open();
						SqlDataReader sqlRea = sqlCom.ExecuteReader();
						if (sqlRea.HasRows)
						{
							sqlRea.Read();
							customerGroupID_old = sqlRea["CustomerGroupPostID"].ToString();
						}
					}
					catch (SqlException e)
					{
						SqlExceptionError(e);
						return;
					}
					finally
					{
						sqlCon.Close();
					}
					if (customerGroupID_old == "")
					{
						try
						{
							SqlCommand sqlCom = new SqlCommand();
							sqlCom.Connection = sqlCon;
							sqlCom.CommandType = System.Data.CommandType.Text;
							string sql = "";
							sql = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('"
								+ "True" + "', "
								+ "@customerGroupID, "
								+ "@customerID); select @@identity as IdentityNo6";
							sqlCom.CommandText = String.Format(sql, this.Name);
							sqlCom.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
							sqlCom.Parameters.AddWithValue("@customerID", customerID ?? "");
							sqlCon.Open();
							SqlDataReader sqlRea = sqlCom.ExecuteReader();
							string insertedID = "";
							if (sqlRea.HasRows)
							{
								sqlRea.Read();
								insertedID = sqlRea["IdentityNo6"].ToString();
							}
						}
						catch (SqlException e)
						{
							SqlExceptionError(e);
							return;
						}
						finally
						{
							sqlCon.Close();
						}
					}
					else if (customerGroupID_old != "")
					{
						try
						{
							SqlCommand sqlCom = new SqlCommand();
							sqlCom.Connection = sqlCon;
							sqlCom.CommandType = System.Data.CommandType.Text;
							string sql = "";
							sql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";
							sqlCom.CommandText = String.Format(sql, this.Name);
							sqlCom.Parameters.AddWithValue("@customerGroupPostID", customerGroupID_old);
							sqlCon.Open();
							int intTemp = sqlCom.ExecuteNonQuery();
						}
						catch (SqlException e)
						{
							SqlExceptionError(e);
							return;
						}
						finally
						{
							sqlCon.Close();
						}
					}
					// One Update audit row for the Customer table is written per group processed,
					// not once per call.
					InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
					i++;
				}

			}
		}

		/// <summary>
		/// Writes a SqlTransactionLog row unless the logged-in user's flag for that transaction
		/// type is off, in which case it returns "" without touching the database. The enum is
		/// converted to its number. Values 1 to 10 map to the user's flags in switch order, and any
		/// other value is always logged. An empty id is stored as "-1". Returns the new identity,
		/// or "" on failure.
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if (id == "") { id = "-1"; }
			short s = Convert.ToInt16(sqlTransactionType);
			switch (s)
			{
				case 1:
					if (loggedInUser.LogSelect == false) { return ""; }
					break;
				case 2:
					if (loggedInUser.LogMultiSelect == false) { return ""; }
					break;
				case 3:
					if (loggedInUser.LogUpdate == false) { return ""; }
					break;
				case 4:
					if (loggedInUser.LogMultiUpdate == false) { return ""; }
					break;
				case 5:
					if (loggedInUser.LogInsert == false) { return ""; }
					break;
				case 6:
					if (loggedInUser.LogMultiInsert == false) { return ""; }
					break;
				case 7:
					if (loggedInUser.LogDelete == false) { return ""; }
					break;
				case 8:
					if (loggedInUser.LogMultiDelete == false) { return ""; }
					break;
				case 9:
					if (loggedInUser.LogExport == false) { return ""; }
					break;
				case 10:
					if (loggedInUser.LogPrint == false) { return ""; }
					break;
			}
			SqlConnection sqlCon = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCom = new SqlCommand();
				sqlCom.Connection = sqlCon;
				sqlCom.CommandType = System.Data.CommandType.Text;
				string sql = "";
				sql = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES("
					+ "@table, @id, '" + s + "', '" + ConvertToSqlDateTime(DateTime.Now) + "', @userName" + "); select @@identity as IdentityNo7";
				sqlCom.CommandText = String.Format(sql, this.Name);
				sqlCom.Parameters.AddWithValue("@table", table ?? "");
				sqlCom.Parameters.AddWithValue("@id", id ?? "");
				sqlCom.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

				sqlCon.Open();
				SqlDataReader sqlRea = sqlCom.ExecuteReader();
				string insertedID = "";
				if (sqlRea.HasRows)
				{
					sqlRea.Read();
					insertedID = sqlRea["IdentityNo7"].ToString();
				}

				return insertedID;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlCon.Close();
			}
		}
	}
}
