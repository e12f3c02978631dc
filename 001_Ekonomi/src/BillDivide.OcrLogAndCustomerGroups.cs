/*
 * Builds OCR payment references for bills, writes log rows, and links customers to customer
 * groups. XCreateOCR reads the customer's numbers and the active OCR profile for the customer's
 * company and currency. It pads and orders up to three number parts and adds fill digits to reach
 * the profile's minimum length. GetOCRwoModCheck joins these pieces, cuts them to the maximum and
 * appends the length digit, and XCreateOCR then appends a Luhn or mod-11 check digit.
 * AddCustomerGroup takes the IDs that GetCustomerGroup returns, where the first empty entry ends
 * the list, and logs each change through InsertLogEntry.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.Net.Mail;
using System.Web.UI.DataVisualization.Charting;

namespace Ekonomi
{
	public partial class BillDivide : Form
	{
		/// <summary>
		/// Returns the OCR number, or "" when either query raises a SqlException. When no profile
		/// row exists, the defaults use only the bill number, unpadded, with minimum length 5 and
		/// no check digits. If GetIntFromString and CheckIntString leave "123" as it is, bill "123"
		/// gets two fill zeros at the end and becomes "12300".
		/// </summary>
		string XCreateOCR(string billNumber, string currency, string customerID)
		{
			// b is never changed, so every "== b" test below is a plain test for true.
			bool b = true;
			// The one connection is opened and closed once per query; each finally block closes it
			// so that the next Open doesn't find it already open.
			SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
			// Both numbers stay "" when no customer row is found; with length fixing on, each then
			// becomes all zeros, e.g. "00000".
			string customerNumber = "", organisationNumber = "";
			{
				try
				{
					SqlCommand cmdCustomer = new SqlCommand();
					cmdCustomer.Connection = myConnection;
					cmdCustomer.CommandType = CommandType.Text;
					string sqlCustomer = "";
					sqlCustomer = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
					// The query holds no format placeholders, so string.Format returns it
					// unchanged; the same holds for every query below.
					cmdCustomer.CommandText = string.Format(sqlCustomer, this.Name);
					cmdCustomer.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					myConnection.Open();
					SqlDataReader drCustomer = cmdCustomer.ExecuteReader();
					// Only the first row is read.
					if ((drCustomer.HasRows))
					{
						drCustomer.Read();
						customerNumber = drCustomer["CustomerNumber"].ToString();
						organisationNumber = drCustomer["OrganisationNumber"].ToString();
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{
					myConnection.Close();
				}
			}
			// These defaults apply when no active profile matches: the bill number alone in first
			// place, no padding, a total length of 5 to 12, a zero fill appended at the end, and
			// no check digits.
			bool customerNumberUse = false;
			bool billNumberUse = true;
			bool organisationNumberUse = false;
			Int16 customerNumberOrder = 0;
			Int16 billNumberOrder = 1;
			Int16 organisationNumberOrder = 0;
			bool customerNumberLength = false;
			bool billNumberLength = false;
			bool organisationNumberLength = false;
			Int16 customerNumberLengthInt = 5;
			Int16 billNumberLengthInt = 5;
			Int16 organisationNumberLengthInt = 5;
			Int16 lengthMin = 5;
			Int16 lengthMax = 12;
			string startFill = "";
			string fill = "000000000000000";
			Int16 fillPosition = 0;
			bool fillRandom = false;
			bool checkLength = false;
			bool checkModulus = false;
			Int16 modulus = 0;
			{
				try
				{
					SqlCommand cmdOCRProfile = new SqlCommand();
					cmdOCRProfile.Connection = myConnection;
					cmdOCRProfile.CommandType = CommandType.Text;
					string sqlOCRProfile = "";
					// A profile applies only when the profile, its company link and its currency
					// link are all active, the currency matches, and the company link is the
					// customer's company; if several rows match, the first one returned is used.
					sqlOCRProfile = "SELECT OCRProfile.CustomerNumber," +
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
					"OCRProfile.Modulus " +
					"FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " +
					"WHERE " +
					" OCRProfile.Active = 'True' " +
					"AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID " +
					"AND OCRProfileCompany.Active = 'True' " +
					"AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID " +
					"AND OCRProfileCurrency.Active = 'True' " +
					"AND OCRProfileCurrency.Currency = @Currency " +
					"AND Customer.CustomerID = @CustomerID " +
					"AND Customer.CompanyID = OCRProfileCompany.CompanyID";
					cmdOCRProfile.CommandText = string.Format(sqlOCRProfile, this.Name);
					cmdOCRProfile.Parameters.AddWithValue("@Currency", currency ?? "");
					cmdOCRProfile.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					myConnection.Open();
					SqlDataReader drOCRProfile = cmdOCRProfile.ExecuteReader();
					if ((drOCRProfile.HasRows))
					{
						drOCRProfile.Read();
						// Values are read as text and converted, so a NULL column (which gives "")
						// makes Convert throw; only SqlException is caught here, so a conversion
						// error leaves the method.
						customerNumberUse = Convert.ToBoolean(drOCRProfile["CustomerNumber"].ToString());
						billNumberUse = Convert.ToBoolean(drOCRProfile["BillNumber"].ToString());
						organisationNumberUse = Convert.ToBoolean(drOCRProfile["OrganisationNumber"].ToString());
						customerNumberOrder = Convert.ToInt16(drOCRProfile["CustomerNumberOrder"].ToString());
						billNumberOrder = Convert.ToInt16(drOCRProfile["BillNumberOrder"].ToString());
						organisationNumberOrder = Convert.ToInt16(drOCRProfile["OrganisationNumberOrder"].ToString());
						customerNumberLength = Convert.ToBoolean(drOCRProfile["CustomerNumberLength"].ToString());
						billNumberLength = Convert.ToBoolean(drOCRProfile["BillNumberLength"].ToString());
						organisationNumberLength = Convert.ToBoolean(drOCRProfile["OrganisationNumberLength"].ToString());
						customerNumberLengthInt = Convert.ToInt16(drOCRProfile["CustomerNumberLengthInt"].ToString());
						billNumberLengthInt = Convert.ToInt16(drOCRProfile["BillNumberLengthInt"].ToString());
						organisationNumberLengthInt = Convert.ToInt16(drOCRProfile["OrganisationNumberLengthInt"].ToString());
						lengthMin = Convert.ToInt16(drOCRProfile["LengthMin"].ToString());
						lengthMax = Convert.ToInt16(drOCRProfile["LengthMax"].ToString());
						startFill = drOCRProfile["StartFill"].ToString();
						fill = drOCRProfile["Fill"].ToString();
						fillPosition = Convert.ToInt16(drOCRProfile["FillPosition"].ToString());
						fillRandom = Convert.ToBoolean(drOCRProfile["FillRandom"].ToString());
						checkLength = Convert.ToBoolean(drOCRProfile["CheckLength"].ToString());
						checkModulus = Convert.ToBoolean(drOCRProfile["CheckModulus"].ToString());
						modulus = Convert.ToInt16(drOCRProfile["Modulus"].ToString());
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{
					myConnection.Close();
				}
			}
			string customer1 = "";
			string customer2 = "";
			string customer3 = "";
			string ocr = "";
			// With length fixing on, a number is cut to its last N characters or left-padded with
			// zeros to N; e.g. N = 5 turns "1234567" into "34567" and "42" into "00042".
			if(customerNumberLength == b)
			{
				if (customerNumber.Length > customerNumberLengthInt)
				{
					customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLengthInt, customerNumberLengthInt);
				}
				else if (customerNumber.Length < customerNumberLengthInt)
				{
					string pre = "";
					for (Int16 i1 = 0; i1 < customerNumberLengthInt - customerNumber.Length; i1++)
					{
						pre = pre + "0";
					}
					customerNumber = pre + customerNumber;
				}
			}
			// The same rule, applied to the bill number with billNumberLengthInt.
			if (billNumberLength == b)
			{
				if (billNumber.Length > billNumberLengthInt)
				{
					billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
				}
				else if (billNumber.Length < billNumberLengthInt)
				{
					string pre = "";
					for (Int16 i1 = 0; i1 < billNumberLengthInt - billNumber.Length; i1++)
					{
						pre = pre + "0";
					}
					billNumber = pre + billNumber;
				}
			}
			// The same rule, applied to the organisation number with organisationNumberLengthInt.
			if (organisationNumberLength == b)
			{
				if (organisationNumber.Length > organisationNumberLengthInt)
				{
					organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLengthInt, organisationNumberLengthInt);
				}
				else if (organisationNumber.Length < organisationNumberLengthInt)
				{
					string pre = "";
					for (Int16 i1 = 0; i1 < organisationNumberLengthInt - organisationNumber.Length; i1++)
					{
						pre = pre + "0";
					}
					organisationNumber = pre + organisationNumber;
				}
			}
			
			// Each of the three slots takes the first used field, checked in the order customer,
			// bill, organisation, whose order equals the slot number. A field whose order is not
			// 1, 2 or 3, or that loses such a tie, is left out, and an unfilled slot stays empty.
			if (customerNumberUse == b && customerNumberOrder == 1)
			{
				customer1 = customerNumber;
			}
			else if (billNumberUse == b && billNumberOrder == 1)
			{
				customer1 = billNumber;
			}
			else if (organisationNumberUse == b && organisationNumberOrder == 1)
			{
				customer1 = organisationNumber;
			}
			
			if (customerNumberUse == b && customerNumberOrder == 2)
			{
				customer2 = customerNumber;
			}
			else if (billNumberUse == b && billNumberOrder == 2)
			{
				customer2 = billNumber;
			}
			else if (organisationNumberUse == b && organisationNumberOrder == 2)
			{
				customer2 = organisationNumber;
			}
			
			if (customerNumberUse == b && customerNumberOrder == 3)
			{
				customer3 = customerNumber;
			}
			else if (billNumberUse == b && billNumberOrder == 3)
			{
				customer3 = billNumber;
			}
			else if (organisationNumberUse == b && organisationNumberOrder == 3)
			{
				customer3 = organisationNumber;
			}
			
			// Each slot goes through GetIntFromString and is emptied when CheckIntString rejects
			// the result, so a rejected part simply drops out of the number.
			customer1 = GetIntFromString(customer1);
			customer2 = GetIntFromString(customer2);
			customer3 = GetIntFromString(customer3);
			if (! CheckIntString(customer1))
			{
				customer1 = "";
			}
			if (! CheckIntString(customer2))
			{
				customer2 = "";
			}
			if (! CheckIntString(customer3))
			{
				customer3 = "";
			}
			// Only the parts kept count here; startFill also counts toward the minimum length.
			Int16 customerLength = (Int16)(customer2.Length + customer3.Length + customer1.Length);
			Int16 sumLength = (Int16)(startFill.Length + customerLength);
			Int16 modLength = 0;
			// modLength reserves one place for the length digit that GetOCRwoModCheck appends and
			// one for the check digit appended below.
			if (checkLength == b) { modLength += 1;} else {modLength = 0;}
			if (checkModulus == b) {modLength += 1;}
			// Example: lengthMin 10, empty startFill, parts of 3 and 2 digits, and both checks on
			// give 10 - (2 + 5) = 3 fill digits.
			Int16 fillLength = (Int16)(lengthMin - (modLength + sumLength));
			
			// Zero or less means the parts already reach the minimum, so no fill is used.
			if (fillLength > 0)
			{
				if (fillRandom == false)
				{
					// A fixed fill shorter than needed is extended with zeros; a longer one keeps
					// its first fillLength characters, e.g. "000000000000000" is cut to "000" for
					// 3.
					if (fillLength > fill.Length)
					{
						for (Int16 i1 = (Int16)fill.Length; i1 < fillLength; i1++)
						{
							fill += "0";
						}
					}
					else
					{
						fill = fill.Substring(0, fillLength);
					}
				}
				else
				{
					// Random fill draws a fresh digit for each place from randNum, so the same
					// input can give different OCR numbers.
					fill = "";
					for (Int16 i1 = 0; i1 < fillLength; i1++)
					{
						int number1= randNum.Next(0,9);
						fill += number1.ToString();
					}
				}
			}
			else
			{
				fill = "";
			}
			// checkModulus is passed so that the cut to lengthMax leaves a place for the check
			// digit added below.
			ocr = GetOCRwoModCheck(startFill, customer1, customer2, customer3, lengthMax, fill, fillPosition, checkLength, checkModulus);
			if (checkModulus == b)
			{
				// Modulus 0 appends the GetLuhn digit and 1 uses GetMod11; any other value appends
				// nothing.
				if (modulus == 0)
				{
					ocr += GetLuhn(ocr);
				}
				else if(modulus == 1)
				{
					string temp = GetMod11(ocr);
					// A mod-11 result of "X" is not a digit, so one digit of the number is changed
					// and the check is recomputed: the last fill digit when there is fill,
					// otherwise the third character from the end.
					if (temp == "X")
					{
						if (fill.Length > 0)
						{
							// Adds one to the last fill digit, with 9 wrapping to 0, e.g. fill
							// "007" becomes "008" and "009" becomes "000"; the number is then
							// rebuilt from the same parts.
							Int16 suffixLast = (Int16)(Convert.ToInt16(fill.Substring((fill.Length - 1), 1)) + 1);
							suffixLast = ((Int16)(suffixLast <= 9 ? suffixLast : 0));
							fill = fill.Substring(0, (fill.Length - 1)) + suffixLast;
							ocr = GetOCRwoModCheck(startFill, customer1, customer2, customer3, lengthMax, fill, fillPosition, checkLength, true);
						}
						else
						{
							// Without fill, the character three places from the end is raised by
							// one (9 wraps to 0) and the last two are kept, e.g. "123456" becomes
							// "123556".
							Int16 suffix = (Int16)(Convert.ToInt16(ocr.Substring((ocr.Length - 3), 1)) + 1);
							suffix = ((Int16)(suffix <= 9 ? suffix : 0));
							ocr = ocr.Substring(0, (ocr.Length - 3)) + suffix + ocr.Substring((ocr.Length - 2), 2);
						}
						temp = GetMod11(ocr);
					}
					// temp now holds the check computed on the changed number, and that value is
					// appended.
					ocr += temp;
				}
			}
			return ocr;
		}
		
		/// <summary>
		/// Places the fill in the slot that intFillPosition chooses: 0 at the end, 1 before the
		/// first part, 2 after the first, 3 after the second. Any other value leaves the number
		/// empty. The result is cut to the maximum less one place per check digit and, with
		/// boolCheckLength, the last digit of the final length is appended.
		/// </summary>
		string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, Int16 intLengthMax, string strFill, Int16 intFillPosition, bool boolCheckLength, bool boolCheckModulus)
		{
			bool b = true;
			string number = "";
			
			if (intFillPosition == 0)
			{
				number = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			}
			else if (intFillPosition == 1)
			{
				number = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
			}
			else if (intFillPosition == 2)
			{
				number = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
			}
			else if (intFillPosition == 3)
			{
				number = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
			}
			
			// Example: intLengthMax 12 with both checks on leaves 10 characters for the body.
			if (boolCheckLength == b) {intLengthMax -= 1;}
			if (boolCheckModulus == b) {intLengthMax -= 1;}
			if (number.Length > intLengthMax)
			{
				number = number.Substring(0, intLengthMax);
			}
			
			if (boolCheckLength == b)
			{
				// The total counts the body, the length digit itself and, when on, the check digit
				// still to come; e.g. a 9-character body with both checks gives 11, so "1" is
				// appended and the final number is 11 long.
				Int16 ocrTotalLength = (Int16)(number.Length + 1);
				if (boolCheckModulus == b)
				{
					ocrTotalLength += 1;
				}
				// At every size only the last digit of the total is kept; below 10 the total is
				// itself that digit.
				if (ocrTotalLength < 10)
				{
					Int16 a = ocrTotalLength;
					number += a;
				}
				else if (ocrTotalLength < 100)
				{
					Int16 a = ocrTotalLength;
					number += a.ToString().Substring(1, 1);
				}
				else if (ocrTotalLength < 1000)
				{
					Int16 a = ocrTotalLength;
					number += a.ToString().Substring(2, 1);
				}
				else if (ocrTotalLength < 10000)
				{
					Int16 a = ocrTotalLength;
					number += a.ToString().Substring(3, 1);
				}
				else if (ocrTotalLength < 100000)
				{
					Int16 a = ocrTotalLength;
					number += a.ToString().Substring(4, 1);
				}
			}
			
			return number;
		}
		
		/// <summary>
		/// Inserts a Log row stamped with the current time and the logged-in user, and returns its
		/// new identity as text, or "" on a SqlException or when no row comes back.
		/// </summary>
		string LogSaveNew(string title, string text)
		{
			SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
			{
				try
				{
					SqlCommand cmdLogInsert = new SqlCommand();
					cmdLogInsert.Connection = myConnection;
					cmdLogInsert.CommandType = CommandType.Text;
					DateTime dateNow = DateTime.Now;
					string sqlLogInsert = "";
					// The date goes into the SQL text through ConvertToSqlDateTime and the other
					// values are parameters; the select @@identity in the same batch returns the
					// new row's ID to the reader.
					sqlLogInsert = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, " +
					"@Text, '" + ConvertToSqlDateTime(dateNow) + "', @UserName); select @@identity as IdentityNo5";
					cmdLogInsert.CommandText = string.Format(sqlLogInsert, this.Name);
					// Title and text are cut to 50 and 99999 characters before the insert.
					cmdLogInsert.Parameters.AddWithValue("@Title", LimitLength(title, 50));
					cmdLogInsert.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
					cmdLogInsert.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
					myConnection.Open();
					SqlDataReader drLogInsert = cmdLogInsert.ExecuteReader();
					string logID = "";
					if ((drLogInsert.HasRows))
					{
						drLogInsert.Read();
						logID = drLogInsert["IdentityNo5"].ToString();
					}
					return logID;
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{
					myConnection.Close();
				}
			}
		}
		
		/// <summary>
		/// Null counts as empty; e.g. a 60-character value with maxLength 50 keeps its first 50
		/// characters.
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			value = value ?? "";
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}
		
		/// <summary>
		/// Returns the IDs of active customer groups that match sqlString. sqlString is appended
		/// after the Active filter, so it must be empty or start with its own AND, ORDER BY or
		/// similar clause.
		/// </summary>
		string[] GetCustomerGroup(string sqlString)
		{
			SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
			{
				// Unused places stay "", which AddCustomerGroup takes as the end of the list;
				// three groups give an array of 10 with 7 empty entries.
				string[] customerGroupID = new string[10];
				for (Int16 i = 0; i < customerGroupID.Length; i++)
				{
					customerGroupID[i] = "";
				}
				try
				{
					SqlCommand cmdCustomerGroup = new SqlCommand();
					cmdCustomerGroup.Connection = myConnection;
					cmdCustomerGroup.CommandType = CommandType.Text;
					string sqlCustomerGroup = "";
					sqlCustomerGroup = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
					cmdCustomerGroup.CommandText = string.Format(sqlCustomerGroup, this.Name);
					myConnection.Open();
					SqlDataReader drCustomerGroup = cmdCustomerGroup.ExecuteReader();
					int searchKeyCounter = 0;
					if ((drCustomerGroup.HasRows))
					{
						while (drCustomerGroup.Read())
						{
							// When every place is filled, IncreaseStringArray is called with 10
							// before the next ID is stored.
							if (searchKeyCounter >= customerGroupID.Length)
							{
								customerGroupID = IncreaseStringArray(customerGroupID, 10);
							}
							customerGroupID[searchKeyCounter] = drCustomerGroup["CustomerGroupID"].ToString();
							searchKeyCounter = searchKeyCounter + 1;
						}
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					// On a SqlException the IDs read so far are returned.
					return customerGroupID;
				}
				finally
				{
					myConnection.Close();
				}
				return customerGroupID;
			}
		}
		
		/// <summary>
		/// Returns the first matching group's ID, "-1" when no group has that name, and "" on a
		/// SqlException, so callers can tell a missing group from a failed query.
		/// </summary>
		string GetCustomerGroupID(string name)
		{
			SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
			{
				string ID = "";
				try
				{
					SqlCommand cmdGroup = new SqlCommand();
					cmdGroup.Connection = myConnection;
					cmdGroup.CommandType = CommandType.Text;
					string sqlGroup = "";
					sqlGroup = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
					cmdGroup.CommandText = string.Format(sqlGroup, this.Name);
					cmdGroup.Parameters.AddWithValue("@Name", name ?? "");
					myConnection.Open();
					SqlDataReader drGroup = cmdGroup.ExecuteReader();
					if ((drGroup.HasRows))
					{
						drGroup.Read();
						ID = drGroup["CustomerGroupID"].ToString();
					}
					else
					{
						ID = "-1";
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{
					myConnection.Close();
				}
				return ID;
			}
		}
		
		/// <summary>
		/// Makes the customer an active member of every listed group. An existing CustomerGroupPost
		/// row is set Active again; otherwise a new active row is inserted. Each group handled
		/// writes an Update entry for the customer through InsertLogEntry.
		/// </summary>
		void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
				{
					// The loop stops at the first empty group ID and never starts for an empty
					// customer ID; a SqlException in any query breaks out of it, leaving later
					// groups unhandled.
					for (int i = 0; customerGroupID.Length != 0 && i < customerGroupID.Length && customerID != "" && customerGroupID[i] != ""; i++)
					{
						string customerGroupPostID = "";
						{
							try
							{
								SqlCommand cmdCustomerGroup = new SqlCommand();
								cmdCustomerGroup.Connection = myConnection;
								cmdCustomerGroup.CommandType = CommandType.Text;
								string sqlCustomerGroup = "";
								sqlCustomerGroup = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
								" CustomerGroupID = @CustomerGroupID AND " +
								"CustomerID = @CustomerID";
								cmdCustomerGroup.CommandText = string.Format(sqlCustomerGroup, this.Name);
								cmdCustomerGroup.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
								cmdCustomerGroup.Parameters.AddWithValue("@CustomerID", customerID ?? "");
								myConnection.Open();
								SqlDataReader drCustomerGroup = cmdCustomerGroup.ExecuteReader();
								if ((drCustomerGroup.HasRows))
								{
									drCustomerGroup.Read();
									customerGroupPostID = drCustomerGroup["CustomerGroupPostID"].ToString();
								}
							}
							catch (SqlException ex)
							{
								SqlExceptionError(ex);
								break;
							}
							finally
							{
								myConnection.Close();
							}
							// An empty ID means no membership row exists yet.
							if (customerGroupPostID == "")
							{
								try
								{
									SqlCommand cmdCustomerGroupInsert = new SqlCommand();
									cmdCustomerGroupInsert.Connection = myConnection;
									cmdCustomerGroupInsert.CommandType = CommandType.Text;
									string sqlCustomerGroupInsert = "";
									sqlCustomerGroupInsert = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True" + "', " +
									"@CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
									cmdCustomerGroupInsert.CommandText = string.Format(sqlCustomerGroupInsert, this.Name);
									cmdCustomerGroupInsert.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
									cmdCustomerGroupInsert.Parameters.AddWithValue("@CustomerID", customerID ?? "");
									myConnection.Open();
									SqlDataReader drCustomerGroupInsert = cmdCustomerGroupInsert.ExecuteReader();
									string customerGroupPostIDN = "";
									if ((drCustomerGroupInsert.HasRows))
									{
										drCustomerGroupInsert.Read();
										customerGroupPostIDN = drCustomerGroupInsert["IdentityNo6"].ToString();
									}
								}
								catch (SqlException ex)
								{
									SqlExceptionError(ex);
									break;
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
									SqlCommand cmdCustomerGroupUpdate = new SqlCommand();
									cmdCustomerGroupUpdate.Connection = myConnection;
									cmdCustomerGroupUpdate.CommandType = CommandType.Text;
									string sqlCustomerGroupUpdate = "";
									sqlCustomerGroupUpdate = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
									cmdCustomerGroupUpdate.CommandText = string.Format(sqlCustomerGroupUpdate, this.Name);
									cmdCustomerGroupUpdate.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
									myConnection.Open();
									int resultCustomerGroupUpdate = cmdCustomerGroupUpdate.ExecuteNonQuery();
								}
								catch (SqlException ex)
								{
									SqlExceptionError(ex);
									break;
								}
								finally
								{
									myConnection.Close();
								}
							}
							// Logged once per group, after that group's insert or update.
							InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Writes a SqlTransactionLog row and returns its identity as text. It returns "" without
		/// writing when the user has logging turned off for that kind of change, and also "" on a
		/// SqlException.
		/// </summary>
		string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			// An empty ID is stored as "-1".
			if (id == "")
			{
				id = "-1";
			}
			{
				// The enum's numeric value selects the user's log flag: 1 select, 2 multi-select,
				// 3 update, 4 multi-update, 5 insert, 6 multi-insert, 7 delete, 8 multi-delete, 9
				// export, 10 print. Any other value is always logged.
				Int16 logJump = Convert.ToInt16(sqlTransactionType);
				if ((logJump == 1) && (loggedInUser.LogSelect == false))
				{
					return "";
				}
				else if ((logJump == 2) && (loggedInUser.LogMultiSelect == false))
				{
					return "";
				}
				else if ((logJump == 3) && (loggedInUser.LogUpdate == false))
				{
					return "";
				}
				else if ((logJump == 4) && (loggedInUser.LogMultiUpdate == false))
				{
					return "";
				}
				else if ((logJump == 5) && (loggedInUser.LogInsert == false))
				{
					return "";
				}
				else if ((logJump == 6) && (loggedInUser.LogMultiInsert == false))
				{
					return "";
				}
				else if ((logJump == 7) && (loggedInUser.LogDelete == false))
				{
					return "";
				}
				else if ((logJump == 8) && (loggedInUser.LogMultiDelete == false))
				{
					return "";
				}
				else if ((logJump == 9) && (loggedInUser.LogExport == false))
				{
					return "";
				}
				else if ((logJump == 10) && (loggedInUser.LogPrint == false))
				{
					return "";
				}
				SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
				{
					try
					{
						SqlCommand cmdLogInsert = new SqlCommand();
						cmdLogInsert.Connection = myConnection;
						cmdLogInsert.CommandType = CommandType.Text;
						string sqlLogInsert = "";
						// The kind is written into the SQL text as its number; table, ID and user
						// name are parameters.
						sqlLogInsert = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(" +
						"@TableName, @TableID, '" + logJump + "', '" + ConvertToSqlDateTime(DateTime.Now) + "', " +
						"@UserName" + "); select @@identity as IdentityNo7";
						cmdLogInsert.CommandText = string.Format(sqlLogInsert, this.Name);
						cmdLogInsert.Parameters.AddWithValue("@TableName", table ?? "");
						cmdLogInsert.Parameters.AddWithValue("@TableID", id ?? "");
						cmdLogInsert.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
						myConnection.Open();
						SqlDataReader drLogInsert = cmdLogInsert.ExecuteReader();
						string logID = "";
						if ((drLogInsert.HasRows))
						{
							drLogInsert.Read();
							logID = drLogInsert["IdentityNo7"].ToString();
						}
						return logID;
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return "";
					}
					finally
					{
						myConnection.Close();
					}
				}
			}
		}
	}
}
