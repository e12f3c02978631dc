/*
 * Builds OCR payment reference numbers and handles the logging and customer-group tables of the
 * same database. XCreateOCR reads the customer's numbers and the active OCR profile for the
 * customer's company and currency, then normalises, orders and pads the parts before
 * GetOCRwoModCheck joins and trims them and a Luhn or Mod11 check digit is added. LogSaveNew and
 * InsertLogEntry each insert one row and return the new identity as text, or "" on an SQL error.
 * GetCustomerGroup, GetCustomerGroupID and AddCustomerGroup read group IDs and then link a
 * customer to them, logging an update for every group handled. Every method opens and closes its
 * own connection from databaseConnection2 around each command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Management;
using System.Windows.Forms;
using System.Xml.XPath;

namespace Ekonomi
{
	public partial class DatabaseBackup : Form
	{
		/// <summary>
		/// Returns "" if either query fails with an SqlException; otherwise it always returns a
		/// code, even when the customer or the profile is not found, because the profile variables
		/// then keep their defaults.
		/// </summary>
		private string XCreateOCR(
			string billNumber,
			string currency,
			string customerID
		)
		{
			bool boolTrue = true;
			// The same connection object is opened and closed twice in this method, once per
			// query, so each Open relies on the previous finally having closed it.
			SqlConnection dBConnection = ConnectToDatabase(databaseConnection2);

			SqlCommand cmdDatabaseCommand3 = null;

			string strSQL3 = null;

			SqlDataReader dbdrDatabaseReader3;

			// Stay empty when no Customer row matches, so the later parts built from them are
			// empty rather than null.
			string customerNumber = "";
			string organisationNumber = "";

			string customerNoFinal = "",
				orderNoFinal = "",
				organisationNoFinal = "";
			string strOCRCode;
			try
			{
				cmdDatabaseCommand3 = new SqlCommand();
				cmdDatabaseCommand3.Connection = dBConnection;
				cmdDatabaseCommand3.CommandType = CommandType.Text;

				strSQL3 = "";
				strSQL3 =
					"SELECT  CustomerNumber, OrganisationNumber" +
					" FROM Customer" +
					" WHERE CustomerID = @CustomerID";

				// The SQL text has no {0} placeholder, so string.Format hands it back unchanged;
				// Name is not used in the query.
				cmdDatabaseCommand3.CommandText = string.Format(strSQL3, Name);
				cmdDatabaseCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				dBConnection.Open();
				dbdrDatabaseReader3 = cmdDatabaseCommand3.ExecuteReader();

				if (dbdrDatabaseReader3.HasRows)
				{
					dbdrDatabaseReader3.Read();
					customerNumber = dbdrDatabaseReader3["CustomerNumber"].ToString();
					organisationNumber = dbdrDatabaseReader3["OrganisationNumber"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				dBConnection.Close();
			}
			// Defaults that apply when no active profile matches: only the bill number is used, in
			// slot 1, with no fixed part lengths, no length or check digit, minimum length 5,
			// maximum 12 and zero fill at the end.
			bool boolCustomerNo = false,
				boolBillNo = true,
				boolOrganisationNo = false;
			short intCustomerNoOrder = 0,
				intBillNoOrder = 1,
				intOrgNoOrder = 0;
			bool boolCustomerNoLength = false,
				boolBillNoLength = false,
				boolOrganisationNoLength = false;
			short intCustomerNoLength = 5,
				intBillNoLength = 5,
				intOrgNoLength = 5;
			short intLengthMin = 5,
				intLengthMax2 = 12,
				intFillPosition = 0,
				intModulus = 0;
			short intCheckLength = default,
				intLengthTotal = default;

			bool boolCheckLength2 = false,
				boolCheckModulus = false,
				boolFillRandom = false;

			string strStartFill = "";
			// Default fill of fifteen zeros; the fill step later cuts it to the needed length or
			// extends it with more zeros.
			string strFill2 = "000000000000000";

			try
			{
				cmdDatabaseCommand3 = new SqlCommand();
				cmdDatabaseCommand3.Connection = dBConnection;
				cmdDatabaseCommand3.CommandType = CommandType.Text;

				strSQL3 = "";
				// The profile must be active and linked, through active rows, both to the
				// customer's company and to the requested currency; only the first matching row is
				// read.
				string[] items = {
					"SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber",
					",OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder",
					",OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength",
					",OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt",
					",OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill",
					",OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus",
					",OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer",
					" WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID",
					" AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID",
					" AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency",
					" AND Customer.CustomerID = @CustomerID",
					" AND Customer.CompanyID = OCRProfileCompany.CompanyID"
				};
				strSQL3 = string.Concat(items);

				cmdDatabaseCommand3.CommandText = string.Format(strSQL3, Name);
				cmdDatabaseCommand3.Parameters.AddWithValue("@Currency", currency ?? "");
				cmdDatabaseCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				dBConnection.Open();
				dbdrDatabaseReader3 = cmdDatabaseCommand3.ExecuteReader();

				if (dbdrDatabaseReader3.HasRows)
				{
					dbdrDatabaseReader3.Read();
					// Profile columns are read as text and converted, so a column that does not
					// hold a valid boolean or short throws a FormatException, which the
					// SqlException handler does not catch.
					boolCustomerNo = Convert.ToBoolean(dbdrDatabaseReader3["CustomerNumber"].ToString());
					boolBillNo = Convert.ToBoolean(dbdrDatabaseReader3["BillNumber"].ToString());
					boolOrganisationNo = Convert.ToBoolean(dbdrDatabaseReader3["OrganisationNumber"].ToString()
					);
					intCustomerNoOrder = Convert.ToInt16(dbdrDatabaseReader3["CustomerNumberOrder"].ToString());
					intBillNoOrder = Convert.ToInt16(dbdrDatabaseReader3["BillNumberOrder"].ToString());
					intOrgNoOrder = Convert.ToInt16(dbdrDatabaseReader3["OrganisationNumberOrder"].ToString());
					boolCustomerNoLength = Convert.ToBoolean(dbdrDatabaseReader3["CustomerNumberLength"].ToString());
					boolBillNoLength = Convert.ToBoolean(dbdrDatabaseReader3["BillNumberLength"].ToString());
					boolOrganisationNoLength = Convert.ToBoolean(dbdrDatabaseReader3["OrganisationNumberLength"].ToString()
					);
					intCustomerNoLength = Convert.ToInt16(dbdrDatabaseReader3["CustomerNumberLengthInt"].ToString());
					intBillNoLength = Convert.ToInt16(dbdrDatabaseReader3["BillNumberLengthInt"].ToString());
					intOrgNoLength = Convert.ToInt16(dbdrDatabaseReader3["OrganisationNumberLengthInt"].ToString()
					);
					intLengthMin = Convert.ToInt16(dbdrDatabaseReader3["LengthMin"].ToString());
					intLengthMax2 = Convert.ToInt16(dbdrDatabaseReader3["LengthMax"].ToString());
					strStartFill = dbdrDatabaseReader3["StartFill"].ToString();
					strFill2 = dbdrDatabaseReader3["Fill"].ToString();
					intFillPosition = Convert.ToInt16(dbdrDatabaseReader3["FillPosition"].ToString());
					boolFillRandom = Convert.ToBoolean(dbdrDatabaseReader3["FillRandom"].ToString());
					boolCheckLength2 = Convert.ToBoolean(dbdrDatabaseReader3["CheckLength"].ToString());
					boolCheckModulus = Convert.ToBoolean(dbdrDatabaseReader3["CheckModulus"].ToString());
					intModulus = Convert.ToInt16(dbdrDatabaseReader3["Modulus"].ToString());
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				dBConnection.Close();
			}
			// When a fixed length is set, a part is cut to its rightmost digits or left-padded
			// with zeros; with length 5, "1234567" becomes "34567" and "42" becomes "00042".
			if (boolCustomerNoLength == boolTrue)
			{
				if ((customerNumber.Length) > intCustomerNoLength)
				{
					customerNumber = customerNumber.Substring(
						customerNumber.Length - intCustomerNoLength,
						intCustomerNoLength
					);
				}
				else
				{
					if (customerNumber.Length < intCustomerNoLength)
					{
						string strZero1 = "";
						short i1 = 0;
						if (0 < (intCustomerNoLength - customerNumber.Length))
						{
							do
							{
								strZero1 = strZero1 + "0";
								i1 = (short)(i1 + 1);
							} while (i1 < (intCustomerNoLength - customerNumber.Length));
						}
						customerNumber = strZero1 + customerNumber;
					}
				}
			}
			if (boolBillNoLength == boolTrue)
			{
				// billNumber is used without a null check, so a null bill number throws here when
				// its fixed length is on, and in GetOCRwoModCheck at the latest.
				if (billNumber.Length > intBillNoLength)
				{
					billNumber = billNumber.Substring(
						billNumber.Length - intBillNoLength,
						intBillNoLength
					);
				}
				else
				{
					if (billNumber.Length < intBillNoLength)
					{
						string strZero2 = "";
						short i2 = 0;
						if (0 < (intBillNoLength - billNumber.Length))
						{
							do
							{
								strZero2 = strZero2 + "0";
								i2 = (short)(i2 + 1);
							} while (i2 < (intBillNoLength - billNumber.Length));
						}
						billNumber = strZero2 + billNumber;
					}
				}
			}
			if (boolOrganisationNoLength == boolTrue)
			{
				if ((organisationNumber.Length) > intOrgNoLength)
				{
					organisationNumber = organisationNumber.Substring(
						organisationNumber.Length - intOrgNoLength,
						intOrgNoLength
					);
				}
				else
				{
					if (organisationNumber.Length < intOrgNoLength)
					{
						string strZero3 = "";
						short i3 = 0;
						if (0 < (intOrgNoLength - organisationNumber.Length))
						{
							do
							{
								strZero3 = strZero3 + "0";
								i3 = (short)(i3 + 1);
							} while (i3 < (intOrgNoLength - organisationNumber.Length));
						}
						organisationNumber = strZero3 + organisationNumber;
					}
				}
			}
			// Fills the first slot with whichever enabled part has order 1; if several parts share
			// an order, customer number wins over bill number, which wins over organisation
			// number. A slot nobody claims stays empty.
			if (boolCustomerNo == boolTrue && intCustomerNoOrder == 1)
			{
				customerNoFinal = customerNumber;
			}
			else
			{
				if (boolBillNo == boolTrue && intBillNoOrder == 1)
				{
					customerNoFinal = billNumber;
				}
				else
				{
					if (boolOrganisationNo == boolTrue && intOrgNoOrder == 1)
					{
						customerNoFinal = organisationNumber;
					}
				}
			}
			// Same selection for order 2, stored in orderNoFinal, regardless of which part it came
			// from.
			if (boolCustomerNo == boolTrue && intCustomerNoOrder == 2)
			{
				orderNoFinal = customerNumber;
			}
			else
			{
				if (boolBillNo == boolTrue && intBillNoOrder == 2)
				{
					orderNoFinal = billNumber;
				}
				else
				{
					if (boolOrganisationNo == boolTrue && intOrgNoOrder == 2)
					{
						orderNoFinal = organisationNumber;
					}
				}
			}
			// Same selection for order 3, stored in organisationNoFinal.
			if (boolCustomerNo == boolTrue && intCustomerNoOrder == 3)
			{
				organisationNoFinal = customerNumber;
			}
			else
			{
				if (boolBillNo == boolTrue && intBillNoOrder == 3)
				{
					organisationNoFinal = billNumber;
				}
				else
				{
					if (boolOrganisationNo == boolTrue && intOrgNoOrder == 3)
					{
						organisationNoFinal = organisationNumber;
					}
				}
			}
			// Plocka ut numerisk del av nummer
			customerNoFinal = GetIntFromString(customerNoFinal);
			orderNoFinal = GetIntFromString(orderNoFinal);
			organisationNoFinal = GetIntFromString(organisationNoFinal);
			// A part that CheckIntString rejects is dropped entirely, leaving an empty slot rather
			// than failing the whole code.
			if (!CheckIntString(customerNoFinal))
			{
				customerNoFinal = "";
			}
			if (!CheckIntString(orderNoFinal))
			{
				orderNoFinal = "";
			}
			if (!CheckIntString(organisationNoFinal))
			{
				organisationNoFinal = "";
			}

			// Count OCR length
			int intLength = (orderNoFinal.Length + organisationNoFinal.Length + customerNoFinal.Length);
			// Length so far is start fill plus the three slots; the check digits still to come are
			// counted into intLengthTotal just below.
			short intLength2 = (short)(strStartFill.Length + intLength);
			intLengthTotal = 0;
			if (boolCheckLength2 == boolTrue)
			{
				intLengthTotal = 1;
			}

			if (boolCheckModulus == boolTrue)
			{
				intLengthTotal = (short)(intLengthTotal + 1);
			}

			// intLengthTotal becomes the number of fill digits still needed to reach LengthMin;
			// with LengthMin 10, no start fill, 6 part digits and both checks on, 10 - (2 + 6)
			// gives 2 fill digits.
			intLengthTotal = (short)(intLengthMin - (intLengthTotal + intLength2));

			// Fyller på med x antal nollor eller random för att nå den definerade
			// nummerlängden.

			if (intLengthTotal > 0)
			{
				// Om randomfyllning
				if (boolFillRandom == false)
				{
					// Om inte random

					if (intLengthTotal <= strFill2.Length)
					{
						// With a profile Fill of "000000" and 2 digits needed, the fill becomes
						// "00"; a shorter profile Fill is extended with zeros instead.
						strFill2 = strFill2.Substring(0, intLengthTotal);
					}
					else
					{
						// Om kortare

						short intFillCount = (short)(intLengthTotal - strFill2.Length);
						short i4 = 0;
						if (0 < intFillCount)
						{
							do
							{
								strFill2 = strFill2 + "0";
								i4 = (short)(i4 + 1);
							} while (i4 < intFillCount);
						}
					}
				}
				else
				{
					// Om random
					strFill2 = "";
					short i5 = 0;
					if (0 < intLengthTotal)
					{
						do
						{
							// Random fill replaces the profile Fill completely, one digit per loop
							// pass, so the code differs between calls with the same input.
							int rand = randNum.Next(0, 9);
							strFill2 = strFill2 + rand.ToString();
							i5 = (short)(i5 + 1);
						} while (i5 < intLengthTotal);
					}
				}
			}
			else
			{
				// When the parts already reach LengthMin the fill is dropped, so no fill digits
				// appear in the code.
				strFill2 = "";
			}
			// Skapa OCR-nummer
			strOCRCode = GetOCRwoModCheck(
				strStartFill,
				customerNoFinal,
				orderNoFinal,
				organisationNoFinal,
				intLengthMax2,
				strFill2,
				intFillPosition,
				boolCheckLength2,
				boolCheckModulus
			);

			// Räkna ut och lägg på kontrollsumma
			if (boolCheckModulus == boolTrue)
			{
				// Modulus 0 appends a Luhn digit and 1 a Mod11 digit; any other value appends
				// nothing even though a place for the check digit was reserved in the length and
				// trim steps.
				if (intModulus == 0)
				{
					strOCRCode = strOCRCode + GetLuhn(strOCRCode);
				}
				else if (intModulus == 1)
				{
					// A Mod11 result of "X" is not a digit, so the code is changed by one digit
					// and the check is computed again; the digit from that second computation is
					// appended without testing it for "X" again.
					string modCheck = GetMod11(strOCRCode);

					if (modCheck == "X")
					{
						// Gör om strOCRCode
						if ((strFill2.Length) > 0)
						{
							// Raises the last fill digit by one, wrapping 9 to 0 (fill "07"
							// becomes "08"), and rebuilds the whole code so the length digit is
							// regenerated around the new fill.
							intModulus = (short)(Convert.ToInt16(strFill2.Substring(strFill2.Length - 1, 1)) + 1);
							intModulus = (short)((intModulus <= 9) ? intModulus : 0);
							strFill2 = strFill2.Substring(0, strFill2.Length - 1) + intModulus;
							strOCRCode = GetOCRwoModCheck(
								strStartFill,
								customerNoFinal,
								orderNoFinal,
								organisationNoFinal,
								intLengthMax2,
								strFill2,
								intFillPosition,
								boolCheckLength2,
								true
							);
						}
						else
						{
							// Without fill, the digit third from the end is raised by one,
							// wrapping 9 to 0, and the last two characters are kept as they are;
							// the code needs at least three characters here or Substring throws.
							intCheckLength = (short)(Convert.ToInt16(
									strOCRCode.Substring(strOCRCode.Length - 3, 1)
								) + 1);
							intCheckLength = (short)((intCheckLength <= 9) ? intCheckLength : 0);
							strOCRCode = strOCRCode.Substring(0, strOCRCode.Length - 3) +
								intCheckLength + strOCRCode.Substring(strOCRCode.Length - 2, 2);
						}
						modCheck = GetMod11(strOCRCode);
					}
					strOCRCode = strOCRCode + modCheck;
				}
			}
			return strOCRCode;
		}

		/// <summary>
		/// Joins the start fill, the three slots and the fill, cuts the result to fit the maximum
		/// length minus any check digits, and appends the last digit of the final total length when
		/// the length check is on; the Mod11 retry in XCreateOCR calls it again with a changed
		/// fill.
		/// </summary>
		private string GetOCRwoModCheck(
			string strStart,
			string ocrString1,
			string ocrString2,
			string ocrString3,
			short intLengthMax,
			string strFill,
			short intFillPosition,
			bool boolCheckLength,
			bool boolCheckModulus
		)
		{
			bool boolTrue = true;
			string strOCRNumber = "";

			short intLong = default;

			// Sätt samman numret
			if (intFillPosition == 0)
			{
				// FillPosition picks where the fill goes: 0 after all slots, 1 right after the
				// start, 2 after the first slot, 3 after the second. Any other value leaves
				// strOCRNumber empty.
				string[] items = { strStart, ocrString1, ocrString2, ocrString3, strFill };
				strOCRNumber = string.Concat(items);
			}
			else if (intFillPosition == 1)
			{
				string[] items = { strStart, strFill, ocrString1, ocrString2, ocrString3 };
				strOCRNumber = string.Concat(items);
			}
			else if (intFillPosition == 2)
			{
				string[] items = { strStart, ocrString1, strFill, ocrString2, ocrString3 };
				strOCRNumber = string.Concat(items);
			}
			else if (intFillPosition == 3)
			{
				string[] items = { strStart, ocrString1, ocrString2, strFill, ocrString3 };
				strOCRNumber = string.Concat(items);
			}

			// Check to see redueced length needed for length and modulas cont
			if (boolCheckLength == boolTrue)
			{
				// Each check digit reserves one place, so a maximum of 12 with both checks on cuts
				// the body to 10 characters.
				intLengthMax = (short)(intLengthMax - 1);
			}
			if (boolCheckModulus == boolTrue)
			{
				intLengthMax = (short)(intLengthMax - 1);
			}

			// Trims to MaxLength
			if ((strOCRNumber.Length) > intLengthMax)
			{
				// Trimming keeps the leftmost characters, so the end of the last slot or of a
				// trailing fill is lost first.
				strOCRNumber = strOCRNumber.Substring(0, intLengthMax);
			}

			// Check ocr length
			if (boolCheckLength == boolTrue)
			{
				// Counts the finished length including this length digit and the check digit still
				// to come; a 10-character body with both checks gives 12, and only its last digit
				// "2" is appended.
				intLong = (short)((strOCRNumber.Length) + 1);
				if (boolCheckModulus == boolTrue)
				{
					intLong = (short)(intLong + 1);
				}

				// lägg på längd
				if (intLong < 10)
				{
					short i = intLong;
					strOCRNumber = strOCRNumber + i.ToString();
				}
				else if (intLong < 100)
				{
					short t = intLong;
					// For two to five digit lengths the single character at the last index is
					// taken, which is always the units digit of the length.
					strOCRNumber = strOCRNumber + t.ToString().Substring(1, 1);
				}
				else if (intLong < 1000)
				{
					short h = intLong;
					strOCRNumber = strOCRNumber + h.ToString().Substring(2, 1);
				}
				else if (intLong < 10000)
				{
					short t = intLong;
					strOCRNumber = strOCRNumber + t.ToString().Substring(3, 1);
				}
				else if (intLong < 100000)
				{
					short s = intLong;
					strOCRNumber = strOCRNumber + s.ToString().Substring(4, 1);
				}
			}
			return strOCRNumber;
		}

		/// <summary>
		/// Returns the new Log row's identity as text, or "" on an SQL error.
		/// </summary>
		private string LogSaveNew(string title, string text)
		{
			SqlCommand cmdDatabaseCommand5 = null;

			string strSQL5 = null;

			SqlDataReader dbdrDatabaseReader5;

			SqlConnection dBConnection2 = ConnectToDatabase(databaseConnection2);

			string strRetVal = "";
			try
			{
				cmdDatabaseCommand5 = new SqlCommand();
				cmdDatabaseCommand5.Connection = dBConnection2;
				cmdDatabaseCommand5.CommandType = CommandType.Text;

				DateTime date = DateTime.Now;
				strSQL5 = "";
				string[] items = {
					"INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(",
					"@Title, @Text, '",
					ConvertToSqlDateTime(date),
					"', @UserCreated",
					"); select @@identity as IdentityNo5"
				};
				strSQL5 = string.Concat(items);
				cmdDatabaseCommand5.CommandText = string.Format(strSQL5, Name);
				// Title is cut to 50 characters and text to 99999 before insertion; null values
				// become "" through LimitLength.
				cmdDatabaseCommand5.Parameters.AddWithValue("@Title", LimitLength(title, 50));
				cmdDatabaseCommand5.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
				cmdDatabaseCommand5.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

				dBConnection2.Open();
				dbdrDatabaseReader5 = cmdDatabaseCommand5.ExecuteReader();

				if (dbdrDatabaseReader5.HasRows)
				{
					dbdrDatabaseReader5.Read();
					// The trailing select @@identity in the same batch returns the new row's ID as
					// the reader's only row.
					strRetVal = dbdrDatabaseReader5["IdentityNo5"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				dBConnection2.Close();
			}
			return strRetVal;
		}

		/// <summary>
		/// Null gives ""; otherwise the first maxLength characters are kept, so LimitLength("Backup
		/// done", 6) returns "Backup".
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
		/// The caller's sqlString is appended straight after the Active filter, so it has to begin
		/// with a condition such as " AND ..." or an ORDER BY clause.
		/// </summary>
		private string[] GetCustomerGroup(string sqlString)
		{
			SqlCommand cmdDatabaseCommand2 = null;

			string strSQL2 = null;
			int i;
			SqlDataReader dbdrDatabaseReader2;

			short i2;
			SqlConnection dBConnection2 = ConnectToDatabase(databaseConnection2);

			// Starts with ten empty entries so callers that walk the array up to the first "" stop
			// where the results end.
			string[] strCustomerGroupIDs = new string[10];
			i2 = 0;
			if (0 < (strCustomerGroupIDs.Length))
			{
				do
				{
					strCustomerGroupIDs[i2] = "";
					i2 = (short)(i2 + 1);
				} while (i2 < (strCustomerGroupIDs.Length));
			}
			try
			{
				cmdDatabaseCommand2 = new SqlCommand();
				cmdDatabaseCommand2.Connection = dBConnection2;
				cmdDatabaseCommand2.CommandType = CommandType.Text;

				strSQL2 = "";
				strSQL2 =
					"SELECT CustomerGroupID FROM CustomerGroup" +
					" WHERE Active = 'True' " +
					sqlString;
				cmdDatabaseCommand2.CommandText = string.Format(strSQL2, Name);

				dBConnection2.Open();
				dbdrDatabaseReader2 = cmdDatabaseCommand2.ExecuteReader();

				i = 0;
				if (dbdrDatabaseReader2.HasRows)
				{
					while (dbdrDatabaseReader2.Read())
					{
						if (i >= strCustomerGroupIDs.Length)
						{
							// When the array is full it is grown by ten through
							// IncreaseStringArray before the next ID is stored.
							strCustomerGroupIDs = IncreaseStringArray(strCustomerGroupIDs, 10);
						}
						strCustomerGroupIDs[i] = dbdrDatabaseReader2["CustomerGroupID"].ToString();
						i++;
					}
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				// On an SQL error the IDs read so far are still returned, together with the
				// remaining empty entries.
				return strCustomerGroupIDs;
			}
			finally
			{
				dBConnection2.Close();
			}
			return strCustomerGroupIDs;
		}

		/// <summary>
		/// Returns the ID of the first group with this exact name, "-1" when none matches and "" on
		/// an SQL error, so callers can tell a missing group from a failed query.
		/// </summary>
		private string GetCustomerGroupID(string name)
		{
			SqlCommand cmdDatabaseCommand4 = null;

			string strSQL4 = null;
			SqlDataReader dbdrDatabaseReader4;
			SqlConnection dBConnection4 = ConnectToDatabase(databaseConnection2);

			string strReturnValue = "";
			try
			{
				cmdDatabaseCommand4 = new SqlCommand();
				cmdDatabaseCommand4.Connection = dBConnection4;
				cmdDatabaseCommand4.CommandType = CommandType.Text;

				strSQL4 = "";
				strSQL4 =
					"SELECT CustomerGroupID" +
					" FROM CustomerGroup" +
					" WHERE Name = @Name";
				cmdDatabaseCommand4.CommandText = string.Format(strSQL4, Name);
				cmdDatabaseCommand4.Parameters.AddWithValue("@Name", name ?? "");

				dBConnection4.Open();
				dbdrDatabaseReader4 = cmdDatabaseCommand4.ExecuteReader();

				if (dbdrDatabaseReader4.HasRows)
				{
					dbdrDatabaseReader4.Read();
					strReturnValue = dbdrDatabaseReader4["CustomerGroupID"].ToString();
				}
				else
				{
					strReturnValue = "-1";
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				dBConnection4.Close();
			}
			return strReturnValue;
		}

		/// <summary>
		/// Handles the groups in array order and stops at the end of the array or the first ""
		/// entry; with an empty customerID nothing is done. A null array is ignored.
		/// </summary>
		private void AddCustomerGroup(string[] customerGroupID, string customerID)
		{
			if (customerGroupID != null)
			{
				SqlCommand cmdDatabaseCommand3 = null;

				SqlCommand cmdDatabaseCommand4 = null;

				string strSQL3 = null;

				string strSQL4 = null;

				SqlDataReader dbdrDatabaseReader3;

				SqlDataReader dbdrDatabaseReader4;
				SqlConnection dBConnection3 = ConnectToDatabase(databaseConnection2);

				int intCounter = 0;
				// Entries after the first "" are never handled, which matches the empty padding
				// that GetCustomerGroup leaves after its results.
				while (intCounter < customerGroupID.Length && customerID != "" && customerGroupID[intCounter] != "")
				{
					string customerGroupPostID = "";
					try
					{
						cmdDatabaseCommand3 = new SqlCommand();
						cmdDatabaseCommand3.Connection = dBConnection3;
						cmdDatabaseCommand3.CommandType = CommandType.Text;

						strSQL3 = "";
						string[] items = {
							"SELECT CustomerGroupPostID FROM CustomerGroupPost",
							" WHERE  CustomerGroupID = @CustomerGroupID",
							" AND CustomerID = @CustomerID"
						};
						strSQL3 = string.Concat(items);
						cmdDatabaseCommand3.CommandText = string.Format(strSQL3, Name);
						cmdDatabaseCommand3.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intCounter] ?? "");
						cmdDatabaseCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");

						dBConnection3.Open();
						dbdrDatabaseReader3 = cmdDatabaseCommand3.ExecuteReader();

						if (dbdrDatabaseReader3.HasRows)
						{
							dbdrDatabaseReader3.Read();
							// A non-empty ID here means the customer already has a link row for
							// this group, active or not.
							customerGroupPostID = dbdrDatabaseReader3["CustomerGroupPostID"].ToString();
						}
					}
					catch (SqlException e)
					{
						SqlExceptionError(e);
						// An SQL error in any step breaks out of the whole loop, so later groups
						// are skipped and no log entry is written for the group that failed.
						break;
					}
					finally
					{
						dBConnection3.Close();
					}
					// No existing link row, so a new active one is inserted; the identity read
					// back is not used.
					if (customerGroupPostID == "")
					{
						try
						{
							cmdDatabaseCommand4 = new SqlCommand();
							cmdDatabaseCommand4.Connection = dBConnection3;
							cmdDatabaseCommand4.CommandType = CommandType.Text;

							strSQL4 = "";
							string[] items = {
								"INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('",
								"True', @CustomerGroupID, @CustomerID",
								"); select @@identity as IdentityNo6"
							};
							strSQL4 = string.Concat(items);
							cmdDatabaseCommand4.CommandText = string.Format(strSQL4, Name);
							cmdDatabaseCommand4.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[intCounter] ?? "");
							cmdDatabaseCommand4.Parameters.AddWithValue("@CustomerID", customerID ?? "");

							dBConnection3.Open();
							dbdrDatabaseReader4 = cmdDatabaseCommand4.ExecuteReader();

							string strRetVal6 = "";
							if (dbdrDatabaseReader4.HasRows)
							{
								dbdrDatabaseReader4.Read();
								strRetVal6 = dbdrDatabaseReader4["IdentityNo6"].ToString();
							}
						}
						catch (SqlException e)
						{
							SqlExceptionError(e);
							break;
						}
						finally
						{
							dBConnection3.Close();
						}
					}
					else
					{
						// An existing link is set active again instead of inserting a second row
						// for the same customer and group.
						try
						{
							cmdDatabaseCommand3 = new SqlCommand();
							cmdDatabaseCommand3.Connection = dBConnection3;
							cmdDatabaseCommand3.CommandType = CommandType.Text;

							strSQL3 = "";
							strSQL3 =
								"UPDATE CustomerGroupPost" +
								" SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
							cmdDatabaseCommand3.CommandText = string.Format(strSQL3, Name);
							cmdDatabaseCommand3.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);

							dBConnection3.Open();
							cmdDatabaseCommand3.ExecuteNonQuery();
						}
						catch (SqlException e)
						{
							SqlExceptionError(e);
							break;
						}
						finally
						{
							dBConnection3.Close();
						}
					}
					// Logged for every group handled, whether it was inserted or reactivated,
					// always as an update on the customer.
					InsertLogEntry(
						SqlTransactionType.Update,
						"Customer",
						customerID
					);
					intCounter = intCounter + 1;
				}
			}
		}

		/// <summary>
		/// Writes one SqlTransactionLog row unless the logged-in user's flag for that transaction
		/// type is off, returning the new identity, or "" when skipped or on an SQL error.
		/// </summary>
		private string InsertLogEntry(
			Enum sqlTransactionType,
			string table,
			string id
		)
		{
			// An empty id is stored as "-1"; null is not replaced here but becomes "" when the
			// parameter is added.
			if (id == "")
			{
				id = "-1";
			}
			// The enum is turned into its numeric value, which both picks the user flag to check
			// and is written into TableName's row as the transaction type.
			short intTransType = Convert.ToInt16(sqlTransactionType);
			// Types 1 to 10 each map to one user flag in the order select, multi-select, update,
			// multi-update, insert, multi-insert, delete, multi-delete, export, print; any other
			// value is always logged.
			if (intTransType == 1)
			{
				if (!loggedInUser.LogSelect)
				{
					return "";
				}
			}
			else if (intTransType == 2)
			{
				if (!loggedInUser.LogMultiSelect)
				{
					return "";
				}
			}
			else if (intTransType == 3)
			{
				if (!loggedInUser.LogUpdate)
				{
					return "";
				}
			}
			else if (intTransType == 4)
			{
				if (!loggedInUser.LogMultiUpdate)
				{
					return "";
				}
			}
			else if (intTransType == 5)
			{
				if (!loggedInUser.LogInsert)
				{
					return "";
				}
			}
			else if (intTransType == 6)
			{
				if (!loggedInUser.LogMultiInsert)
				{
					return "";
				}
			}
			else if (intTransType == 7)
			{
				if (!loggedInUser.LogDelete)
				{
					return "";
				}
			}
			else if (intTransType == 8)
			{
				if (!loggedInUser.LogMultiDelete)
				{
					return "";
				}
			}
			else if (intTransType == 9)
			{
				if (!loggedInUser.LogExport)
				{
					return "";
				}
			}
			else if (intTransType == 10)
			{
				if (!loggedInUser.LogPrint)
				{
					return "";
				}
			}

			SqlCommand cmdDatabaseCommand7 = null;

			SqlDataReader dbdrDatabaseReader7;

			SqlConnection dBConnection7 = ConnectToDatabase(databaseConnection2);

			string strSQL = "";
			string strRetVal = "";
			try
			{
				cmdDatabaseCommand7 = new SqlCommand();
				cmdDatabaseCommand7.Connection = dBConnection7;
				cmdDatabaseCommand7.CommandType = CommandType.Text;

				strSQL = "";
				string[] items = {
					"INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(",
					"@TableName, @TableID, '",
					intTransType.ToString(),
					"', '",
					ConvertToSqlDateTime(DateTime.Now),
					"', @UserName",
					"); select @@identity as IdentityNo7"
				};
				strSQL = string.Concat(items);
				cmdDatabaseCommand7.CommandText = string.Format(strSQL, Name);
				cmdDatabaseCommand7.Parameters.AddWithValue("@TableName", table ?? "");
				cmdDatabaseCommand7.Parameters.AddWithValue("@TableID", id ?? "");
				cmdDatabaseCommand7.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

				dBConnection7.Open();
				dbdrDatabaseReader7 = cmdDatabaseCommand7.ExecuteReader();

				if (dbdrDatabaseReader7.HasRows)
				{
					dbdrDatabaseReader7.Read();
					// The new log row's identity comes back from the select @@identity at the end
					// of the same batch.
					strRetVal = dbdrDatabaseReader7["IdentityNo7"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				dBConnection7.Close();
			}
			return strRetVal;
		}
	}
}
