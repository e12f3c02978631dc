/*
 * Builds a numeric payment reference for a bill and writes audit and customer-group rows.
 * XCreateOCR reads the customer's numbers and the active profile for the customer's company and
 * currency. It then pads or cuts the parts, orders them and adds fill digits up to a minimum
 * length. GetOCRwoModCheck joins the pieces, trims them and adds the length digit, and XCreateOCR
 * then appends a check digit. The other methods insert rows into Log and SqlTransactionLog, read
 * customer groups and link customers to them. Each query opens a connection from
 * databaseConnection2, closes it in finally and reports SqlException through SqlExceptionError,
 * returning an empty or partial result.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class DatabaseRowInfo : Form
	{
		/// <summary>
		/// Returns "" only when a query throws SqlException. Otherwise it always returns a string,
		/// even with no customer or profile row; the defaults below then apply and the bill number
		/// alone forms the reference.
		/// </summary>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			bool enabled = true;
			new SqlConnection();
			// One connection object serves both queries. Each finally closes it, so the profile
			// lookup can open it again.
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string customerNumber = "";
			string organisationNumber = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				sql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
				sqlCommand.CommandText = string.Format(sql, base.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// When no customer matches, both numbers stay empty. Only the first row is read.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					customerNumber = sqlDataReader["CustomerNumber"].ToString();
					organisationNumber = sqlDataReader["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			// Defaults used when no active profile matches: only the bill number, in slot 1, with
			// no fixed lengths, minimum length 5, maximum 12, zero fill at the end, and no length
			// or check digit.
			bool useCustomerNumber = false;
			bool useBillNumber = true;
			bool useOrganisationNumber = false;
			short customerNumberOrder = 0;
			short billNumberOrder = 1;
			short organisationNumberOrder = 0;
			bool fixCustomerNumberLength = false;
			bool fixBillNumberLength = false;
			bool fixOrganisationNumberLength = false;
			short customerNumberLength = 5;
			short billNumberLength = 5;
			short organisationNumberLength = 5;
			short lengthMin = 5;
			short lengthMax = 12;
			string startFill = "";
			string fill = "000000000000000";
			short fillPosition = 0;
			bool fillRandom = false;
			bool checkLength = false;
			bool checkModulus = false;
			short modulus = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				// The profile must be active and linked through active company and currency rows,
				// with the company taken from the customer's CompanyID. If several profiles match,
				// only the first row returned is used.
				sql = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				sqlCommand.CommandText = string.Format(sql, base.Name);
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					useCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
					useBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
					useOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
					customerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
					billNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
					organisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
					fixCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
					fixBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
					fixOrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
					customerNumberLength = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
					billNumberLength = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
					organisationNumberLength = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
					lengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
					lengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
					startFill = sqlDataReader["StartFill"].ToString();
					fill = sqlDataReader["Fill"].ToString();
					fillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
					fillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
					checkLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
					checkModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
					modulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			string ocrPart1 = "";
			string ocrPart2 = "";
			string ocrPart3 = "";
			// A fixed length keeps the rightmost characters when the value is too long and
			// left-pads with zeros when it is too short. With length 5, "1234567" becomes "34567"
			// and "123" becomes "00123". Bill and organisation numbers follow the same rule below.
			if (fixCustomerNumberLength == enabled)
			{
				if (customerNumber.Length > customerNumberLength)
				{
					customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLength, customerNumberLength);
				}
				else if (customerNumber.Length < customerNumberLength)
				{
					string zeros = "";
					short counter = 0;
					if (0 < customerNumberLength - customerNumber.Length)
					{
						do
						{
							zeros += "0";
							counter += 1;
						}
						while (counter < customerNumberLength - customerNumber.Length);
					}
					customerNumber = zeros + customerNumber;
				}
			}
			if (fixBillNumberLength == enabled)
			{
				if (billNumber.Length > billNumberLength)
				{
					billNumber = billNumber.Substring(billNumber.Length - billNumberLength, billNumberLength);
				}
				else if (billNumber.Length < billNumberLength)
				{
					string zeros = "";
					short counter = 0;
					if (0 < billNumberLength - billNumber.Length)
					{
						do
						{
							zeros += "0";
							counter += 1;
						}
						while (counter < billNumberLength - billNumber.Length);
					}
					billNumber = zeros + billNumber;
				}
			}
			if (fixOrganisationNumberLength == enabled)
			{
				if (organisationNumber.Length > organisationNumberLength)
				{
					organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLength, organisationNumberLength);
				}
				else if (organisationNumber.Length < organisationNumberLength)
				{
					string zeros = "";
					short counter = 0;
					if (0 < organisationNumberLength - organisationNumber.Length)
					{
						do
						{
							zeros += "0";
							counter += 1;
						}
						while (counter < organisationNumberLength - organisationNumber.Length);
					}
					organisationNumber = zeros + organisationNumber;
				}
			}
			// Each of the three slots takes the first enabled field whose order equals the slot
			// number, checked in the order customer, bill, organisation. An order outside 1–3
			// leaves that field unused, and a slot with no match stays empty. If two enabled
			// fields share an order, only the first of them is used.
			if (useCustomerNumber == enabled && customerNumberOrder == 1)
			{
				ocrPart1 = customerNumber;
			}
			else if (useBillNumber == enabled && billNumberOrder == 1)
			{
				ocrPart1 = billNumber;
			}
			else if (useOrganisationNumber == enabled && organisationNumberOrder == 1)
			{
				ocrPart1 = organisationNumber;
			}
			if (useCustomerNumber == enabled && customerNumberOrder == 2)
			{
				ocrPart2 = customerNumber;
			}
			else if (useBillNumber == enabled && billNumberOrder == 2)
			{
				ocrPart2 = billNumber;
			}
			else if (useOrganisationNumber == enabled && organisationNumberOrder == 2)
			{
				ocrPart2 = organisationNumber;
			}
			if (useCustomerNumber == enabled && customerNumberOrder == 3)
			{
				ocrPart3 = customerNumber;
			}
			else if (useBillNumber == enabled && billNumberOrder == 3)
			{
				ocrPart3 = billNumber;
			}
			else if (useOrganisationNumber == enabled && organisationNumberOrder == 3)
			{
				ocrPart3 = organisationNumber;
			}
			// Every part passes through GetIntFromString and is blanked when CheckIntString
			// rejects the result. Only parts that those helpers accept reach the reference.
			ocrPart1 = GetIntFromString(ocrPart1);
			ocrPart2 = GetIntFromString(ocrPart2);
			ocrPart3 = GetIntFromString(ocrPart3);
			if (!CheckIntString(ocrPart1))
			{
				ocrPart1 = "";
			}
			if (!CheckIntString(ocrPart2))
			{
				ocrPart2 = "";
			}
			if (!CheckIntString(ocrPart3))
			{
				ocrPart3 = "";
			}
			int partsLength = ocrPart2.Length + ocrPart3.Length + ocrPart1.Length;
			short totalLength = (short)(startFill.Length + partsLength);
			// After the next lines, checkDigits counts the trailing digits to reserve: 1 for the
			// length digit when checkLength is set, plus 1 for the check digit when checkModulus
			// is set.
			short checkDigits = 0;
			short lengthDigits;
			if (checkLength != enabled)
			{
				lengthDigits = checkDigits;
			}
			else
			{
				lengthDigits = 1;
			}
			checkDigits = lengthDigits;
			if (checkModulus == enabled)
			{
				checkDigits += 1;
			}
			// The fill makes up the shortfall to lengthMin after the start text, the parts and the
			// reserved digits. Example: lengthMin 12, parts totalling 2 digits, no start text and
			// both checks on gives 12 − (2 + 2) = 8 fill characters. A result of zero or less
			// means no fill.
			short fillLength = (short)(lengthMin - (checkDigits + totalLength));
			if (fillLength > 0)
			{
				if (!fillRandom)
				{
					// A fixed fill is cut to the needed length or extended with "0". Needing 8
					// from the default string of zeros gives "00000000".
					if (fillLength > fill.Length)
					{
						short counter = 0;
						short missing = (short)(fillLength - fill.Length);
						if (0 < missing)
						{
							do
							{
								fill += "0";
								counter += 1;
							}
							while (counter < missing);
						}
					}
					else
					{
						fill = fill.Substring(0, fillLength);
					}
				}
				else
				{
					// With random fill, fillLength digits are drawn one at a time from randNum.
					fill = "";
					short counter = 0;
					if (0 < fillLength)
					{
						do
						{
							int value = randNum.Next(0, 9);
							fill += value.ToString();
							counter += 1;
						}
						while (counter < fillLength);
					}
				}
			}
			else
			{
				fill = "";
			}
			// At this point the reference has no check digit; the check digit is added below.
			string ocr = GetOCRwoModCheck(startFill, ocrPart1, ocrPart2, ocrPart3, lengthMax, fill, fillPosition, checkLength, checkModulus);
			if (checkModulus == enabled)
			{
				// Modulus 0 appends the result of GetLuhn and 1 appends the result of GetMod11.
				// Any other value appends nothing, even when checkModulus is on.
				if (modulus == 0)
				{
					ocr += GetLuhn(ocr);
				}
				else if (modulus == 1)
				{
					string mod = GetMod11(ocr);
					// When GetMod11 returns "X", one digit is raised by one (9 wraps to 0) and the
					// check is computed again. If there is fill, the change goes to the last fill
					// digit and the reference is rebuilt. Otherwise it goes to the third character
					// from the end. The second result is appended as it comes back.
					if (mod == "X")
					{
						if (fill.Length > 0)
						{
							short lastFillDigit = (short)(Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
							lastFillDigit = ((lastFillDigit <= 9) ? lastFillDigit : (short)0);
							fill = fill.Substring(0, fill.Length - 1) + lastFillDigit.ToString();
							ocr = GetOCRwoModCheck(startFill, ocrPart1, ocrPart2, ocrPart3, lengthMax, fill, fillPosition, checkLength, true);
						}
						else
						{
							short changedDigit = (short)(Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
							changedDigit = ((changedDigit <= 9) ? changedDigit : (short)0);
							ocr = ocr.Substring(0, ocr.Length - 3) + changedDigit.ToString() + ocr.Substring(ocr.Length - 2, 2);
						}
						mod = GetMod11(ocr);
					}
					ocr += mod;
				}
			}
			return ocr;
		}
		/// <summary>
		/// Joins the start text, the three parts and the fill, placing the fill by intFillPosition:
		/// 0 at the end, 1 before part 1, 2 after part 1, 3 after part 2. Any other value leaves
		/// the body empty. The result is cut to the maximum minus the reserved digits. With
		/// boolCheckLength it then appends one length digit.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
		{
			bool enabled = true;
			string ocr = "";
			if (intFillPosition == 0)
			{
				ocr = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
			}
			else if (intFillPosition == 1)
			{
				ocr = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
			}
			else if (intFillPosition == 2)
			{
				ocr = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
			}
			else if (intFillPosition == 3)
			{
				ocr = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
			}
			// One character is reserved per enabled trailing digit. With intLengthMax 12 and both
			// flags on, at most 10 characters are kept, so the finished reference stays within 12.
			if (boolCheckLength == enabled)
			{
				intLengthMax -= 1;
			}
			if (boolCheckModulus == enabled)
			{
				intLengthMax -= 1;
			}
			if (ocr.Length > intLengthMax)
			{
				ocr = ocr.Substring(0, intLengthMax);
			}
			if (boolCheckLength == enabled)
			{
				// The length counts this digit and any pending check digit, and only its last
				// digit is appended. A 10-character body with both checks gives 12, so "2" is
				// appended.
				short length = (short)(ocr.Length + 1);
				if (boolCheckModulus == enabled)
				{
					length += 1;
				}
				if (length < 10)
				{
					ocr += length.ToString();
				}
				else if (length < 100)
				{
					ocr += length.ToString().Substring(1, 1);
				}
				else if (length < 1000)
				{
					ocr += length.ToString().Substring(2, 1);
				}
				else if (length < 10000)
				{
					ocr += length.ToString().Substring(3, 1);
				}
				else if (length < 100000)
				{
					ocr += length.ToString().Substring(4, 1);
				}
			}
			return ocr;
		}
		/// <summary>
		/// Inserts a Log row stamped with the current time, passed as text from
		/// ConvertToSqlDateTime, and the logged-in user. Returns the new identity from the trailing
		/// select. Returns "" on SqlException or when no row comes back.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			new SqlConnection();
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string logID = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				string[] parts = new string[3];
				parts[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '";
				parts[1] = ConvertToSqlDateTime(DateTime.Now);
				parts[2] = "', @UserName); select @@identity as IdentityNo5";
				sql = string.Concat(parts);
				sqlCommand.CommandText = string.Format(sql, base.Name);
				// Title and text are capped to 50 and 99999 characters before they are sent.
				sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					logID = sqlDataReader["IdentityNo5"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return logID;
		}
		/// <summary>
		/// Null becomes "". A longer string keeps its first maxLength characters, so a 60-character
		/// title is cut to 50.
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if (value == null)
			{
				return "";
			}
			return (value.Length > maxLength) ? value.Substring(0, maxLength) : value;
		}
		/// <summary>
		/// Returns the IDs of active customer groups in read order. The array starts with 10 slots
		/// set to "" and is enlarged through IncreaseStringArray when full. A "" entry marks the
		/// end for AddCustomerGroup. On SqlException it returns whatever was read so far.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			new SqlConnection();
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string[] groupIDs = new string[10];
			short index = 0;
			if (0 < groupIDs.Length)
			{
				do
				{
					groupIDs[index] = "";
					index += 1;
				}
				while (index < groupIDs.Length);
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				// sqlString is appended directly after the Active filter. It must therefore
				// continue the WHERE clause, for example starting with AND, or be empty.
				sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
				sqlCommand.CommandText = string.Format(sql, base.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				int count = 0;
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						if (count >= groupIDs.Length)
						{
							groupIDs = this.IncreaseStringArray(groupIDs, 10);
						}
						groupIDs[count] = sqlDataReader["CustomerGroupID"].ToString();
						count++;
					}
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return groupIDs;
			}
			finally
			{
				sqlConnection.Close();
			}
			return groupIDs;
		}
		/// <summary>
		/// Returns the first matching group's ID, "-1" when no group has that name, and "" on
		/// SqlException, so callers can tell not-found apart from failure.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			new SqlConnection();
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string companyID = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
				sqlCommand.CommandText = string.Format(sql, base.Name);
				sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					companyID = sqlDataReader["CustomerGroupID"].ToString();
				}
				else
				{
					companyID = "-1";
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return companyID;
		}
		/// <summary>
		/// Links the customer to each group in turn. An existing CustomerGroupPost row is set
		/// active again; otherwise a new active row is inserted. Each processed group also writes
		/// an Update entry for Customer through InsertLogEntry.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				new SqlConnection();
				SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
				int index = 0;
				// The loop stops at the end of the array, at the first "" ID, or at once if
				// customerID is "". For {"3","7","",…} only groups 3 and 7 are handled. A
				// SqlException breaks out and leaves earlier groups linked.
				while (index < customerGroupID.Length && !(customerID == "") && !(customerGroupID[index] == ""))
				{
					string customerGroupPostID = "";
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection;
						sqlCommand.CommandType = CommandType.Text;
						string sql = "";
						sql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
						sqlCommand.CommandText = string.Format(sql, base.Name);
						sqlCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
						sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						sqlConnection.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							sqlDataReader.Read();
							customerGroupPostID = sqlDataReader["CustomerGroupPostID"].ToString();
						}
					}
					catch (SqlException e)
					{
						SqlExceptionError(e);
						break;
					}
					finally
					{
						sqlConnection.Close();
					}
					if (customerGroupPostID == "")
					{
						try
						{
							SqlCommand sqlCommand2 = new SqlCommand();
							sqlCommand2.Connection = sqlConnection;
							sqlCommand2.CommandType = CommandType.Text;
							string sql2 = "";
							sql2 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
							sqlCommand2.CommandText = string.Format(sql2, base.Name);
							sqlCommand2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
							sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							sqlConnection.Open();
							sqlCommand2.ExecuteReader();
						}
						catch (SqlException e2)
						{
							SqlExceptionError(e2);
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
							SqlCommand sqlCommand3 = new SqlCommand();
							sqlCommand3.Connection = sqlConnection;
							sqlCommand3.CommandType = CommandType.Text;
							string sql3 = "";
							sql3 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							sqlCommand3.CommandText = string.Format(sql3, base.Name);
							sqlCommand3.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
							sqlConnection.Open();
							sqlCommand3.ExecuteNonQuery();
						}
						catch (SqlException e3)
						{
							SqlExceptionError(e3);
							break;
						}
						finally
						{
							sqlConnection.Close();
						}
					}
					this.InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
					index++;
				}
			}
		}
		/// <summary>
		/// An empty id is stored as "-1". Types 1–10 are each skipped, returning "", when the
		/// logged-in user's matching Log flag is off; any other number is always logged. Returns
		/// the new SqlTransactionLog identity, or "".
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			if (id == "")
			{
				id = "-1";
			}
			// The enum value is converted to its number, which is compared below and written into
			// the row as text.
			short transactionType = Convert.ToInt16(sqlTransactionType);
			if (transactionType == 1 && !this.loggedInUser.LogSelect)
			{
				return "";
			}
			if (transactionType == 2 && !this.loggedInUser.LogMultiSelect)
			{
				return "";
			}
			if (transactionType == 3 && !this.loggedInUser.LogUpdate)
			{
				return "";
			}
			if (transactionType == 4 && !this.loggedInUser.LogMultiUpdate)
			{
				return "";
			}
			if (transactionType == 5 && !this.loggedInUser.LogInsert)
			{
				return "";
			}
			if (transactionType == 6 && !this.loggedInUser.LogMultiInsert)
			{
				return "";
			}
			if (transactionType == 7 && !this.loggedInUser.LogDelete)
			{
				return "";
			}
			if (transactionType == 8 && !this.loggedInUser.LogMultiDelete)
			{
				return "";
			}
			if (transactionType == 9 && !this.loggedInUser.LogExport)
			{
				return "";
			}
			if (transactionType == 10 && !this.loggedInUser.LogPrint)
			{
				return "";
			}
			new SqlConnection();
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string logID = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				string[] parts = new string[6];
				parts[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '";
				parts[1] = transactionType.ToString();
				parts[2] = "', '";
				parts[3] = ConvertToSqlDateTime(DateTime.Now);
				parts[4] = "', @UserName";
				parts[5] = "); select @@identity as IdentityNo7";
				sql = string.Concat(parts);
				sqlCommand.CommandText = string.Format(sql, base.Name);
				sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
				sqlCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					logID = sqlDataReader["IdentityNo7"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return logID;
		}
	}
}
