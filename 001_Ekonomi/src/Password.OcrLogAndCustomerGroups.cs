/*
 * Builds OCR numbers from customer data and a profile chosen by the customer's company and
 * currency. It also writes free-text and per-table transaction log rows, and reads and links
 * customer groups, all against the database behind databaseConnection2. Every method gets a
 * connection from ConnectToDatabase, runs one command at a time and closes the connection in a
 * finally block, so a method with several queries reopens the same connection object each time.
 * SQL errors go to SqlExceptionError and become an empty or partial result rather than an
 * exception. XCreateOCR calls GetOCRwoModCheck to assemble and trim the number before adding a
 * check digit, and AddCustomerGroup records each link through InsertLogEntry, which checks the
 * logged-in user's logging flags.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
	public partial class Password : Form
	{
		/// <summary>
		/// This method returns an OCR number. The OCR number is built up from the customers customer number, billnumber/fakturanumber 
		/// and organisation number. All depending on the customers OCR profile.
		/// </summary>
		/// <returns>An OCR number</returns>
		private string XCreateOCR(string billNumber, string currency, string customerID)
		{
			// active is a constant true that the profile flags below are compared against with
			// Equals.
			bool active = true;
			// This one connection is opened and closed twice, once for the customer query and once
			// for the profile query.
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string customerNumber = "";
			string organisationNumber = "";
			try
			{
				SqlCommand customerCommand = new SqlCommand()
				{
					Connection = sqlConnection,
					CommandType = CommandType.Text
				};
				// Reads the customer's number and organisation number; with no matching row both
				// stay empty, and any OCR part built from them is empty too.
				string customerSql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
				customerCommand.CommandText = string.Format(customerSql, this.Name);
				// A null customerID is sent as an empty string, which matches no customer, so the
				// defaults and empty numbers are used.
				customerCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlConnection.Open();
				SqlDataReader customerReader = customerCommand.ExecuteReader();
				if (customerReader.HasRows)
				{
					customerReader.Read();
					customerNumber = customerReader["CustomerNumber"].ToString();
					organisationNumber = customerReader["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				// Closing here, whether or not the read succeeded, is what lets the same
				// connection be opened again for the profile query below.
				sqlConnection.Close();
			}
			// These defaults apply when no active profile matches the customer's company and
			// currency: only the bill number, placed first, no fixed lengths, minimum length 5,
			// maximum 12, zero fill at the end and no check digits.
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
				SqlCommand profileCommand = new SqlCommand()
				{
					Connection = sqlConnection,
					CommandType = CommandType.Text
				};
				// Links the profile to the customer through the company table and requires the
				// profile, the company link and the currency link to be active; only the first
				// matching row is read, so with several active profiles the database's row order
				// decides.
				string profileSql = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
				profileCommand.CommandText = string.Format(profileSql, this.Name);
				profileCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				profileCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlConnection.Open();
				SqlDataReader profileReader = profileCommand.ExecuteReader();
				if (profileReader.HasRows)
				{
					profileReader.Read();
					// Each column is read as text and converted; only SqlException is caught, so a
					// value that Convert cannot parse throws out of this method.
					useCustomerNumber = Convert.ToBoolean(profileReader["CustomerNumber"].ToString());
					useBillNumber = Convert.ToBoolean(profileReader["BillNumber"].ToString());
					useOrganisationNumber = Convert.ToBoolean(profileReader["OrganisationNumber"].ToString());
					customerNumberOrder = Convert.ToInt16(profileReader["CustomerNumberOrder"].ToString());
					billNumberOrder = Convert.ToInt16(profileReader["BillNumberOrder"].ToString());
					organisationNumberOrder = Convert.ToInt16(profileReader["OrganisationNumberOrder"].ToString());
					fixCustomerNumberLength = Convert.ToBoolean(profileReader["CustomerNumberLength"].ToString());
					fixBillNumberLength = Convert.ToBoolean(profileReader["BillNumberLength"].ToString());
					fixOrganisationNumberLength = Convert.ToBoolean(profileReader["OrganisationNumberLength"].ToString());
					customerNumberLength = Convert.ToInt16(profileReader["CustomerNumberLengthInt"].ToString());
					billNumberLength = Convert.ToInt16(profileReader["BillNumberLengthInt"].ToString());
					organisationNumberLength = Convert.ToInt16(profileReader["OrganisationNumberLengthInt"].ToString());
					lengthMin = Convert.ToInt16(profileReader["LengthMin"].ToString());
					lengthMax = Convert.ToInt16(profileReader["LengthMax"].ToString());
					startFill = profileReader["StartFill"].ToString();
					fill = profileReader["Fill"].ToString();
					fillPosition = Convert.ToInt16(profileReader["FillPosition"].ToString());
					fillRandom = Convert.ToBoolean(profileReader["FillRandom"].ToString());
					checkLength = Convert.ToBoolean(profileReader["CheckLength"].ToString());
					checkModulus = Convert.ToBoolean(profileReader["CheckModulus"].ToString());
					modulus = Convert.ToInt16(profileReader["Modulus"].ToString());
				}
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			string firstPart = "";
			string secondPart = "";
			string thirdPart = "";
			// With a fixed length, a longer number keeps its rightmost digits and a shorter one is
			// left-padded with zeros: for length 5, "1234567" becomes "34567" and "12" becomes
			// "00012". The bill and organisation numbers below follow the same rule.
			if (fixCustomerNumberLength.Equals(active))
			{
				if (customerNumber.Length > customerNumberLength)
				{
					customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLength, customerNumberLength);
				}
				else if (customerNumber.Length < customerNumberLength)
				{
					string zeros = "";
					short count = 0;
					if (0 < customerNumberLength - customerNumber.Length)
					{
						do
						{
							zeros = string.Concat(zeros, "0");
							count = (short)(count + 1);
						}
						while (count < customerNumberLength - customerNumber.Length);
					}
					customerNumber = string.Concat(zeros, customerNumber);
				}
			}
			// The bill number is trimmed or padded here even when the profile does not use it in
			// the OCR.
			if (fixBillNumberLength.Equals(active))
			{
				if (billNumber.Length > billNumberLength)
				{
					billNumber = billNumber.Substring(billNumber.Length - billNumberLength, billNumberLength);
				}
				else if (billNumber.Length < billNumberLength)
				{
					string zeros = "";
					short count = 0;
					if (0 < billNumberLength - billNumber.Length)
					{
						do
						{
							zeros = string.Concat(zeros, "0");
							count = (short)(count + 1);
						}
						while (count < billNumberLength - billNumber.Length);
					}
					billNumber = string.Concat(zeros, billNumber);
				}
			}
			if (fixOrganisationNumberLength.Equals(active))
			{
				if (organisationNumber.Length > organisationNumberLength)
				{
					organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLength, organisationNumberLength);
				}
				else if (organisationNumber.Length < organisationNumberLength)
				{
					string zeros = "";
					short count = 0;
					if (0 < organisationNumberLength - organisationNumber.Length)
					{
						do
						{
							zeros = string.Concat(zeros, "0");
							count = (short)(count + 1);
						}
						while (count < organisationNumberLength - organisationNumber.Length);
					}
					organisationNumber = string.Concat(zeros, organisationNumber);
				}
			}
			// Each of positions 1 to 3 takes the first used part whose order matches, checked in
			// the order customer, bill, organisation. A part with any other order value is left
			// out, and a position that no part claims stays empty.
			if (useCustomerNumber.Equals(active) && customerNumberOrder == 1)
			{
				firstPart = customerNumber;
			}
			else if (useBillNumber.Equals(active) && billNumberOrder == 1)
			{
				firstPart = billNumber;
			}
			else if (useOrganisationNumber.Equals(active) && organisationNumberOrder == 1)
			{
				firstPart = organisationNumber;
			}
			if (useCustomerNumber.Equals(active) && customerNumberOrder == 2)
			{
				secondPart = customerNumber;
			}
			else if (useBillNumber.Equals(active) && billNumberOrder == 2)
			{
				secondPart = billNumber;
			}
			else if (useOrganisationNumber.Equals(active) && organisationNumberOrder == 2)
			{
				secondPart = organisationNumber;
			}
			if (useCustomerNumber.Equals(active) && customerNumberOrder == 3)
			{
				thirdPart = customerNumber;
			}
			else if (useBillNumber.Equals(active) && billNumberOrder == 3)
			{
				thirdPart = billNumber;
			}
			else if (useOrganisationNumber.Equals(active) && organisationNumberOrder == 3)
			{
				thirdPart = organisationNumber;
			}
			// Parts go through GetIntFromString and are then blanked if CheckIntString rejects
			// them, so only values those checks accept reach the OCR.
			firstPart = this.GetIntFromString(firstPart);
			secondPart = this.GetIntFromString(secondPart);
			thirdPart = this.GetIntFromString(thirdPart);
			if (!this.CheckIntString(firstPart))
			{
				firstPart = "";
			}
			if (!this.CheckIntString(secondPart))
			{
				secondPart = "";
			}
			if (!this.CheckIntString(thirdPart))
			{
				thirdPart = "";
			}
			// contentLength counts the start fill plus the three parts; checkDigits reserves one
			// place for the length digit and one for the modulus digit.
			int partsLength = (secondPart.Length + thirdPart.Length) + firstPart.Length;
			short contentLength = (short)(startFill.Length + partsLength);
			short checkDigits = 0;
			if (checkLength.Equals(active))
			{
				checkDigits = 1;
			}
			if (checkModulus.Equals(active))
			{
				checkDigits = (short)(checkDigits + 1);
			}
			// The fill tops the number up to lengthMin. Example: lengthMin 12, no start fill,
			// parts totalling 7 digits and both checks on give 12 - (2 + 7) = 3, so a fixed fill
			// of "000000000000000" is cut to "000". A fill shorter than needed is extended with
			// zeros.
			short fillLength = (short)(lengthMin - (checkDigits + contentLength));
			if (fillLength <= 0)
			{
				fill = "";
			}
			else if (!fillRandom)
			{
				if (fillLength <= fill.Length)
				{
					fill = fill.Substring(0, fillLength);
				}
				else
				{
					while (fill.Length < fillLength)
					{
						fill = string.Concat(fill, "0");
					}
				}
			}
			else
			{
				// Random fill draws fillLength digits from randNum and ignores the profile's Fill
				// text.
				fill = "";
				short count = 0;
				if (0 < fillLength)
				{
					do
					{
						int randomDigit = this.randNum.Next(0, 9);
						fill = string.Concat(fill, randomDigit.ToString());
						count = (short)(count + 1);
					}
					while (count < fillLength);
				}
			}
			// GetOCRwoModCheck places the fill, trims to lengthMax and appends the length digit;
			// the modulus digit is added afterwards, so it is computed over that whole string.
			string ocr = this.GetOCRwoModCheck(startFill, firstPart, secondPart, thirdPart, lengthMax, fill, fillPosition, checkLength, checkModulus);
			if (checkModulus.Equals(active))
			{
				// Modulus 0 appends GetLuhn's result and 1 uses GetMod11; any other value adds no
				// check digit, although a place was reserved for one.
				if (modulus == 0)
				{
					ocr = string.Concat(ocr, this.GetLuhn(ocr));
				}
				else if (modulus == 1)
				{
					string checkDigit = this.GetMod11(ocr);
					// When GetMod11 gives "X", one digit is bumped (9 wraps to 0) and the check
					// digit is recomputed. If there is fill, its last digit is bumped and the
					// number rebuilt.
					if (checkDigit == "X")
					{
						if (fill.Length > 0)
						{
							short digit = (short)(Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
							if (digit > 9)
							{
								digit = 0;
							}
							fill = string.Concat(fill.Substring(0, fill.Length - 1), digit.ToString());
							ocr = this.GetOCRwoModCheck(startFill, firstPart, secondPart, thirdPart, lengthMax, fill, fillPosition, checkLength, true);
						}
						else
						{
							// Without fill, the character third from the end of the OCR is bumped
							// and the last two characters are kept unchanged around it.
							short digit = (short)(Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
							if (digit > 9)
							{
								digit = 0;
							}
							ocr = string.Concat(ocr.Substring(0, ocr.Length - 3), digit.ToString(), ocr.Substring(ocr.Length - 2, 2));
						}
						checkDigit = this.GetMod11(ocr);
					}
					ocr = string.Concat(ocr, checkDigit);
				}
			}
			return ocr;
		}

		/// <summary>
		/// Concatenates the start fill, three parts and fill, and intFillPosition decides where the
		/// fill goes: 0 at the end, 1 before the first part, 2 after it, 3 before the third part.
		/// Any other value leaves the result empty.
		/// </summary>
		private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
		{
			bool active = true;
			string ocr = "";
			if (intFillPosition == 0)
			{
				string[] parts = new string[] { strStart, ocrString1, ocrString2, ocrString3, strFill };
				ocr = string.Concat(parts);
			}
			else if (intFillPosition == 1)
			{
				string[] parts = new string[] { strStart, strFill, ocrString1, ocrString2, ocrString3 };
				ocr = string.Concat(parts);
			}
			else if (intFillPosition == 2)
			{
				string[] parts = new string[] { strStart, ocrString1, strFill, ocrString2, ocrString3 };
				ocr = string.Concat(parts);
			}
			else if (intFillPosition == 3)
			{
				string[] parts = new string[] { strStart, ocrString1, ocrString2, strFill, ocrString3 };
				ocr = string.Concat(parts);
			}
			// One place of intLengthMax is held back for each enabled check digit before trimming
			// from the left: with maximum 12 and both checks on, the body is cut to its first 10
			// characters.
			if (boolCheckLength.Equals(active))
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (boolCheckModulus.Equals(active))
			{
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (ocr.Length > intLengthMax)
			{
				ocr = ocr.Substring(0, intLengthMax);
			}
			if (boolCheckLength.Equals(active))
			{
				// The length digit counts the final length, including itself and the modulus digit
				// when one follows, and only the last digit of that count is appended: a
				// 10-character body with both checks gives 12, so "2" is added. A count of 100000
				// or more adds nothing.
				short totalLength = (short)(ocr.Length + 1);
				if (boolCheckModulus.Equals(active))
				{
					totalLength = (short)(totalLength + 1);
				}
				if (totalLength < 10)
				{
					ocr = string.Concat(ocr, totalLength.ToString());
				}
				else if (totalLength < 100)
				{
					ocr = string.Concat(ocr, totalLength.ToString().Substring(1, 1));
				}
				else if (totalLength < 1000)
				{
					ocr = string.Concat(ocr, totalLength.ToString().Substring(2, 1));
				}
				else if (totalLength < 10000)
				{
					ocr = string.Concat(ocr, totalLength.ToString().Substring(3, 1));
				}
				else if (totalLength < 100000)
				{
					ocr = string.Concat(ocr, totalLength.ToString().Substring(4, 1));
				}
			}
			return ocr;
		}

		/// <summary>
		/// Will log the string text on the specified string title in the database. 
		/// If it fails something is wrong.
		/// </summary>
		/// <param name="title">Title string</param>
		/// <param name="text">The text to log.</param>
		private string LogSaveNew(string title, string text)
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string identity = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand()
				{
					Connection = sqlConnection,
					CommandType = CommandType.Text
				};
				DateTime dateTime = DateTime.Now;
				// The timestamp is formatted by ConvertToSqlDateTime and written into the SQL
				// text, while title, text and user go in as parameters; the trailing select
				// returns the new row's identity.
				string[] parts = new string[] { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '", this.ConvertToSqlDateTime(dateTime), "', @UserCreated); select @@identity as IdentityNo5" };
				string sql = string.Concat(parts);
				sqlCommand.CommandText = string.Format(sql, this.Name);
				// Title and text are cut by LimitLength to 50 and 99999 characters before
				// insertion.
				sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					identity = sqlDataReader["IdentityNo5"].ToString();
				}
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			// Returns the new Log row's identity, or an empty string if no row came back or a SQL
			// error occurred.
			return identity;
		}

		/// <summary>
		/// Null becomes an empty string, and a longer value keeps its first maxLength characters: a
		/// 60-character title with a limit of 50 keeps characters 0 to 49.
		/// </summary>
		private static string LimitLength(string value, int maxLength)
		{
			if (value == null)
			{
				return "";
			}
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		private string[] GetCustomerGroup(string sqlString)
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// The array starts with ten empty strings; slots after the last group read stay empty,
			// and AddCustomerGroup treats the first empty slot as its end marker.
			string[] groupIDs = new string[10];
			short index = 0;
			if (0 < groupIDs.Length)
			{
				do
				{
					groupIDs[index] = "";
					index = (short)(index + 1);
				}
				while (index < groupIDs.Length);
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand()
				{
					Connection = sqlConnection,
					CommandType = CommandType.Text
				};
				// sqlString is appended unchanged after the active filter, so it must begin with a
				// clause keyword such as AND to form valid SQL.
				string sql = string.Concat("SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' ", sqlString);
				sqlCommand.CommandText = string.Format(sql, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				int count = 0;
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// When every slot is filled, IncreaseStringArray is called with 10 before
						// the next ID is stored.
						if (count >= groupIDs.Length)
						{
							groupIDs = this.IncreaseStringArray(groupIDs, 10);
						}
						groupIDs[count] = sqlDataReader["CustomerGroupID"].ToString();
						count++;
					}
				}
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				// On a SQL error the IDs read so far are still returned.
				return groupIDs;
			}
			finally
			{
				sqlConnection.Close();
			}
			return groupIDs;
		}

		/// <summary>
		/// Looks a group up by exact name and returns its ID, "-1" when no group has that name, or
		/// an empty string on a SQL error, so callers can tell a missing group from a failed query.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string companyID = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand()
				{
					Connection = sqlConnection,
					CommandType = CommandType.Text
				};
				string sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
				sqlCommand.CommandText = string.Format(sql, this.Name);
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
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return companyID;
		}

		/// <summary>
		/// For each group ID in order, makes sure an active CustomerGroupPost row links that group
		/// to the customer: an existing link is set active again and a missing one is inserted.
		/// Processing stops at the first empty ID or when customerID is empty. A SQL error in any
		/// step breaks the loop, and groups handled before it stay linked.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
				int index = 0;
				while (index < customerGroupID.Length && !(customerID == "") && !(customerGroupID[index] == ""))
				{
					string postID = "";
					try
					{
						SqlCommand selectCommand = new SqlCommand()
						{
							Connection = sqlConnection,
							CommandType = CommandType.Text
						};
						// Looking for an existing link first means re-adding a group reactivates
						// its row instead of inserting a second one.
						string selectSql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
						selectCommand.CommandText = string.Format(selectSql, this.Name);
						selectCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
						selectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
						sqlConnection.Open();
						SqlDataReader selectReader = selectCommand.ExecuteReader();
						if (selectReader.HasRows)
						{
							selectReader.Read();
							postID = selectReader["CustomerGroupPostID"].ToString();
						}
					}
					catch (SqlException sqlException)
					{
						this.SqlExceptionError(sqlException);
						break;
					}
					finally
					{
						sqlConnection.Close();
					}
					// An empty postID means no link row exists yet, so an active one is inserted.
					if (postID == "")
					{
						try
						{
							SqlCommand insertCommand = new SqlCommand()
							{
								Connection = sqlConnection,
								CommandType = CommandType.Text
							};
							string insertSql = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
							insertCommand.CommandText = string.Format(insertSql, this.Name);
							insertCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
							insertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
							sqlConnection.Open();
							SqlDataReader insertReader = insertCommand.ExecuteReader();
							string newPostID = "";
							if (insertReader.HasRows)
							{
								insertReader.Read();
								newPostID = insertReader["IdentityNo6"].ToString();
							}
						}
						catch (SqlException sqlException)
						{
							this.SqlExceptionError(sqlException);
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
							SqlCommand updateCommand = new SqlCommand()
							{
								Connection = sqlConnection,
								CommandType = CommandType.Text
							};
							string updateSql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							updateCommand.CommandText = string.Format(updateSql, this.Name);
							updateCommand.Parameters.AddWithValue("@CustomerGroupPostID", postID);
							sqlConnection.Open();
							updateCommand.ExecuteNonQuery();
						}
						catch (SqlException sqlException)
						{
							this.SqlExceptionError(sqlException);
							break;
						}
						finally
						{
							sqlConnection.Close();
						}
					}
					// Each processed group records an Update on the Customer table for this
					// customer through InsertLogEntry.
					this.InsertLogEntry(Password.SqlTransactionType.Update, "Customer", customerID);
					index++;
				}
			}
		}

		/// <summary>
		/// Writes one SqlTransactionLog row for an action on a table row and returns the new
		/// identity, or an empty string when the user's flags skip it or a SQL error occurs.
		/// </summary>
		private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
		{
			// An empty ID is logged as "-1".
			if (id == "")
			{
				id = "-1";
			}
			// The enum value is converted to its number. Values 1 to 10 are each gated by the
			// matching flag on loggedInUser (select, multi-select, update, multi-update, insert,
			// multi-insert, delete, multi-delete, export, print), and any other number is always
			// logged.
			short transactionType = Convert.ToInt16(sqlTransactionType);
			if (transactionType == 1)
			{
				if (!this.loggedInUser.LogSelect)
				{
					return "";
				}
			}
			else if (transactionType == 2)
			{
				if (!this.loggedInUser.LogMultiSelect)
				{
					return "";
				}
			}
			else if (transactionType == 3)
			{
				if (!this.loggedInUser.LogUpdate)
				{
					return "";
				}
			}
			else if (transactionType == 4)
			{
				if (!this.loggedInUser.LogMultiUpdate)
				{
					return "";
				}
			}
			else if (transactionType == 5)
			{
				if (!this.loggedInUser.LogInsert)
				{
					return "";
				}
			}
			else if (transactionType == 6)
			{
				if (!this.loggedInUser.LogMultiInsert)
				{
					return "";
				}
			}
			else if (transactionType == 7)
			{
				if (!this.loggedInUser.LogDelete)
				{
					return "";
				}
			}
			else if (transactionType == 8)
			{
				if (!this.loggedInUser.LogMultiDelete)
				{
					return "";
				}
			}
			else if (transactionType == 9)
			{
				if (!this.loggedInUser.LogExport)
				{
					return "";
				}
			}
			else if (transactionType == 10 && !this.loggedInUser.LogPrint)
			{
				return "";
			}
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string identity = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand()
				{
					Connection = sqlConnection,
					CommandType = CommandType.Text
				};
				// The type number and current time are written into the SQL text; table name, ID
				// and user name are passed as parameters.
				string[] parts = new string[] { "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '", transactionType.ToString(), "', '", this.ConvertToSqlDateTime(DateTime.Now), "', @UserName", "); select @@identity as IdentityNo7" };
				string sql = string.Concat(parts);
				sqlCommand.CommandText = string.Format(sql, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableName", table ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", id ?? "");
				sqlCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					identity = sqlDataReader["IdentityNo7"].ToString();
				}
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return identity;
		}
	}
}
