/*
 * Builds OCR payment references from customer data and stored OCR profiles, writes rows to the Log
 * and SqlTransactionLog tables, and reads and links customer groups. XCreateOCR loads the
 * customer's numbers and lays an active OCR profile over hard-coded defaults. It then pads or
 * trims and orders the parts, and sizes the fill. GetOCRwoModCheck joins the parts, trims the
 * result and adds a length digit, and XCreateOCR then appends a check character from GetLuhn or
 * GetMod11. GetCustomerGroup returns group IDs padded with empty strings, and AddCustomerGroup
 * takes an empty entry as the end of its list; after each group it handles, it calls
 * InsertLogEntry, which checks the loggedInUser log flags. Each database method gets its
 * connection from ConnectToDatabase, and a SqlException goes to SqlExceptionError and yields an
 * empty or partial result instead of being rethrown.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class DocumentSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Supplies the user name stored with log rows and the per-type flags InsertLogEntry
        /// checks; LogSaveNew and InsertLogEntry read it with no null check, so it must be set
        /// before either runs.
        /// </summary>
        private Users2 loggedInUser;
        public Currencies[] currency;
        /// <summary>
        /// Settings handed to ConnectToDatabase at the start of every database method below, each
        /// of which builds its connection from them.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        private Titles[] title;

        /// <summary>
        /// Returns the OCR reference for a bill, or "" if either query raises a SqlException.
        /// Profile values that are not valid booleans or numbers make Convert throw a
        /// FormatException, which nothing here catches.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolChecked = true;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlDataReader sqlDataReader;

            string stringOCR;
            string stringCustomerNumber;
            string stringOrganisationNumber;

            string stringTemp;
            string stringAppendix;

            short shortCheckLength;
            short shortFill;
            short shortTemp;

            // Both queries share this connection; each try opens it and each finally closes it, so
            // the second Open finds it closed.
            sqlConnection1 = ConnectToDatabase(this.databaseConnection2);

            //Variabler kring kundinformation
            stringOCR = "";
            stringCustomerNumber = stringOCR;
            stringOrganisationNumber = stringOCR;

            //Temporära variabler
            stringTemp = stringOCR;
            stringAppendix = stringOCR;

            //Profilinställningar
            short shortCustomerNumberOrder;
            short shortBillNumberOrder;
            short shortOrganisationNumberOrder;

            short shortCustomerNumberLengthInt;
            short shortBillNumberLengthInt;
            short shortOrganisationNumberLengthInt;

            short shortLengthMin;
            short shortLengthMax;

            string stringStartFill;
            string stringFillCurrent;
            short shortFillPosition;

            bool boolCustomerNumber;
            bool boolBillNumber;
            bool boolOrganisationNumber;

            bool boolCustomerNumberLength;
            bool boolBillNumberLength;
            bool boolOrganisationNumberLength;

            bool boolFillRandom;
            bool boolCheckLength;
            bool boolCheckModulus;
            short shortModulus;

            string sqlString;
            SqlCommand sqlCommand;

            sqlString = "";

            // First step: read the customer's own numbers, which may later fill OCR slots.
            sqlString = "SELECT  CustomerNumber, OrganisationNumber FROM Customer " +
                "WHERE CustomerID = @customerID";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                // The SQL text has no {0} item, so string.Format returns it unchanged and
                // this.Name is not used.
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlConnection1.Open();

                sqlDataReader = sqlCommand.ExecuteReader();
                // With no matching customer both numbers stay "", and the method goes on using
                // only the bill number and the profile.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    stringCustomerNumber = sqlDataReader["CustomerNumber"].ToString();
                    stringOrganisationNumber = sqlDataReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Defaults used when no profile row matches: only the bill number, in slot 1, with no
            // padding, a length from 5 to 12, fill after the data, and no length or check digit.
            boolOrganisationNumber = false;
            boolBillNumber = true;
            boolCustomerNumber = false;

            shortOrganisationNumberOrder = 0;
            shortBillNumberOrder = 1;
            shortCustomerNumberOrder = 0;

            boolOrganisationNumberLength = false;
            boolBillNumberLength = false;
            boolCustomerNumberLength = false;

            shortOrganisationNumberLengthInt = 5;
            shortBillNumberLengthInt = 5;
            shortCustomerNumberLengthInt = 5;

            shortLengthMax = 12;
            shortLengthMin = 5;

            stringStartFill = "";
            // Default fill of fifteen zeros; the fill step below takes a prefix of it or pads it
            // with more zeros to the needed size.
            stringFillCurrent = "000000000000000";
            shortFillPosition = 0;

            boolFillRandom = false;
            boolCheckLength = false;
            boolCheckModulus = false;

            shortModulus = 0;

            // Picks a profile that is active for this currency and is linked, through an active
            // OCRProfileCompany row, to the company of the given customer.
            sqlString = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder," +
                "OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength," +
                "OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt," +
                "OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill," +
                "OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus " +
                "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " +
                "WHERE " +
                " OCRProfile.Active = 'True'" +
                " AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID" +
                " AND OCRProfileCompany.Active = 'True'" +
                " AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID" +
                " AND OCRProfileCurrency.Active = 'True'" +
                " AND OCRProfileCurrency.Currency = @currency" +
                " AND Customer.CustomerID = @customerID" +
                " AND Customer.CompanyID = OCRProfileCompany.CompanyID";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                sqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                sqlConnection1.Open();

                sqlDataReader = sqlCommand.ExecuteReader();
                // Only the first matching row is read; with no row, the defaults above stay in
                // force.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();

                    boolCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
                    boolBillNumber = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
                    boolOrganisationNumber = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());

                    shortCustomerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
                    shortBillNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
                    shortOrganisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());

                    boolCustomerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
                    boolBillNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
                    boolOrganisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());

                    shortCustomerNumberLengthInt = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
                    shortBillNumberLengthInt = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
                    shortOrganisationNumberLengthInt = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());

                    shortLengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
                    shortLengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());

                    // StartFill is always placed first in the reference, and its length counts
                    // toward the minimum length.
                    stringStartFill = sqlDataReader["StartFill"].ToString();
                    stringFillCurrent = sqlDataReader["Fill"].ToString();
                    shortFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());

                    boolFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());

                    shortModulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Three output slots, filled in order 1, 2 and 3 by whichever enabled part has that
            // order number; the variable names do not match the parts they end up holding.
            stringOCR = "";
            string customerNumber = stringOCR;
            string billNumberString = stringOCR;
            string organisationNumber = stringOCR;

            // When length fixing is on, the value is cut to its rightmost N characters or
            // left-padded with zeros to N. Example with N = 5: "1234567" becomes "34567" and "42"
            // becomes "00042".
            if (boolCustomerNumberLength == boolChecked)
            {
                if ((short)stringCustomerNumber.Length > shortCustomerNumberLengthInt)
                {
                    stringCustomerNumber = stringCustomerNumber.Substring(stringCustomerNumber.Length - (int)shortCustomerNumberLengthInt, (int)shortCustomerNumberLengthInt);
                }
                else if ((short)stringCustomerNumber.Length < shortCustomerNumberLengthInt)
                {
                    stringTemp = "";
                    short shortj = 0;

                    // Adds one zero per missing character; the if before the do-while keeps the
                    // loop from running when no zeros are needed.
                    if (shortj < shortCustomerNumberLengthInt - stringCustomerNumber.Length)
                    {
                        do
                        {
                            stringTemp = stringTemp + "0";
                            shortj = (short)(shortj + 1);
                        } while (shortj < shortCustomerNumberLengthInt - stringCustomerNumber.Length);
                    }
                    stringCustomerNumber = stringTemp + stringCustomerNumber;
                }
            }

            // Same fixing for the bill number, which changes the parameter itself; the length
            // check reads billNumber.Length, so a null bill number throws here.
            if (boolBillNumberLength == boolChecked)
            {
                if ((short)billNumber.Length > shortBillNumberLengthInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - (int)shortBillNumberLengthInt, (int)shortBillNumberLengthInt);
                }
                else if ((short)billNumber.Length < shortBillNumberLengthInt)
                {
                    stringTemp = "";
                    short shortj = 0;

                    if (shortj < shortBillNumberLengthInt - billNumber.Length)
                    {
                        do
                        {
                            stringTemp = stringTemp + "0";
                            shortj = (short)(shortj + 1);
                        } while (shortj < shortBillNumberLengthInt - billNumber.Length);
                    }
                    billNumber = stringTemp + billNumber;
                }
            }

            // Same fixing for the organisation number, with its own length setting.
            if (boolOrganisationNumberLength == boolChecked)
            {
                if ((short)stringOrganisationNumber.Length > shortOrganisationNumberLengthInt)
                {
                    stringOrganisationNumber = stringOrganisationNumber.Substring(stringOrganisationNumber.Length - (int)shortOrganisationNumberLengthInt, (int)shortOrganisationNumberLengthInt);
                }
                else if ((short)stringOrganisationNumber.Length < shortOrganisationNumberLengthInt)
                {
                    stringTemp = "";
                    short shortj = 0;

                    if (shortj < shortOrganisationNumberLengthInt - stringOrganisationNumber.Length)
                    {
                        do
                        {
                            stringTemp = stringTemp + "0";
                            shortj = (short)(shortj + 1);
                        } while (shortj < shortOrganisationNumberLengthInt - stringOrganisationNumber.Length);
                    }
                    stringOrganisationNumber = stringTemp + stringOrganisationNumber;
                }
            }

            // Slot 1 takes the first enabled part whose order is 1, checked as customer number,
            // then bill number, then organisation number; if none matches, the slot stays "".
            if (boolCustomerNumber == boolChecked && shortCustomerNumberOrder == 1)
            {
                customerNumber = stringCustomerNumber;
            }
            else if (boolBillNumber == boolChecked && shortBillNumberOrder == 1)
            {
                customerNumber = billNumber;
            }
            else if (boolOrganisationNumber == boolChecked && shortOrganisationNumberOrder == 1)
            {
                customerNumber = stringOrganisationNumber;
            }

            // Slot 2 follows the same priority with order 2.
            if (boolCustomerNumber == boolChecked && shortCustomerNumberOrder == 2)
            {
                billNumberString = stringCustomerNumber;
            }
            else if (boolBillNumber == boolChecked && shortBillNumberOrder == 2)
            {
                billNumberString = billNumber;
            }
            else if (boolOrganisationNumber == boolChecked && shortOrganisationNumberOrder == 2)
            {
                billNumberString = stringOrganisationNumber;
            }

            // Slot 3 follows the same priority with order 3; a part whose order is not 1, 2 or 3
            // is never placed.
            if (boolCustomerNumber == boolChecked && shortCustomerNumberOrder == 3)
            {
                organisationNumber = stringCustomerNumber;
            }
            else if (boolBillNumber == boolChecked && shortBillNumberOrder == 3)
            {
                organisationNumber = billNumber;
            }
            else if (boolOrganisationNumber == boolChecked && shortOrganisationNumberOrder == 3)
            {
                organisationNumber = stringOrganisationNumber;
            }

            // Each slot goes through GetIntFromString, and any slot that CheckIntString then
            // rejects is emptied, so that slot adds nothing to the reference.
            customerNumber = GetIntFromString(customerNumber);
            billNumberString = GetIntFromString(billNumberString);
            organisationNumber = GetIntFromString(organisationNumber);

            if (CheckIntString(customerNumber) == false)
            {
                customerNumber = "";
            }
            if (CheckIntString(billNumberString) == false)
            {
                billNumberString = "";
            }
            if (CheckIntString(organisationNumber) == false)
            {
                organisationNumber = "";
            }

            // Data length is StartFill plus all three slots; check length counts the optional
            // length digit and the optional check character, one each.
            int intInfoLength = billNumberString.Length + organisationNumber.Length + customerNumber.Length;
            short shortActualLength = (short)(stringStartFill.Length + intInfoLength);
            shortCheckLength = 0;
            short length = shortCheckLength;
            if (boolCheckLength == boolChecked)
            {
                length = 1;
            }
            shortCheckLength = length;
            if (boolCheckModulus == boolChecked)
            {
                shortCheckLength = (short)(shortCheckLength + 1);
            }
            // The fill brings the total up to LengthMin. Example with the defaults and bill "123":
            // 5 - (0 + 3) = 2 fill characters. A result of zero or less means no fill.
            short shortFillSize = (short)(shortLengthMin - (short)(shortCheckLength + shortActualLength));

            if (shortFillSize > 0)
            {
                if (boolFillRandom == false)
                {
                    // Stored fill is padded with zeros on the right when it is too short. Example:
                    // fill "0", size 3 → "000".
                    if (shortFillSize > stringFillCurrent.Length)
                    {
                        short shortFillMissing = (short)(shortFillSize - stringFillCurrent.Length);
                        shortFill = 0;
                        if (shortFill < shortFillMissing)
                        {
                            do
                            {
                                stringFillCurrent = stringFillCurrent + "0";
                                shortFill = (short)(shortFill + 1);
                            } while (shortFill < shortFillMissing);
                        }
                    }
                    else
                    {
                        // A stored fill that is long enough is cut to its leftmost shortFillSize
                        // characters. With the default fill and size 2 this gives "00", so "123"
                        // becomes "12300".
                        stringFillCurrent = stringFillCurrent.Substring(0, (int)shortFillSize);
                    }
                }
                else
                {
                    // Random mode ignores the stored fill and builds shortFillSize single digits
                    // from randNum.
                    stringFillCurrent = "";
                    shortFill = 0;
                    if (shortFill < shortFillSize)
                    {
                        do
                        {
                            int intRand = randNum.Next(0, 9);
                            stringFillCurrent = stringFillCurrent + intRand.ToString();
                            shortFill = (short)(shortFill + 1);
                        } while (shortFill < shortFillSize);
                    }
                }
            }
            else
            {
                // No fill is needed when StartFill, the slots and the check characters already
                // reach LengthMin.
                stringFillCurrent = "";
            }

            // Assembles StartFill, the slots and the fill, trims to LengthMax less the check
            // characters, and adds the length digit if that is enabled.
            stringAppendix = GetOCRwoModCheck(stringStartFill, customerNumber, billNumberString, organisationNumber, shortLengthMax, stringFillCurrent, shortFillPosition, boolCheckLength, boolCheckModulus);
            if (boolCheckModulus == boolChecked)
            {
                // Modulus 0 appends the GetLuhn result for the whole string built so far, length
                // digit included; any Modulus value other than 0 or 1 appends nothing.
                if (shortModulus == 0)
                {
                    stringAppendix = stringAppendix + GetLuhn(stringAppendix);
                }
                else if (shortModulus == 1)
                {
                    // Modulus 1 appends the GetMod11 result. An "X" result triggers one change to
                    // a single digit and one more GetMod11 call; whatever that second call returns
                    // is then appended.
                    string tempMsg = GetMod11(stringAppendix);
                    if (tempMsg == "X")
                    {
                        // With a fill present, its last digit is raised by one (9 wraps to 0) and
                        // the string is rebuilt, so the length digit is recalculated too. The last
                        // fill character must be a digit, or Convert.ToInt16 throws.
                        if (stringFillCurrent.Length > 0)
                        {
                            shortFill = (short)(Convert.ToInt16(stringFillCurrent.Substring(stringFillCurrent.Length - 1, 1)) + 1);
                            if (shortFill > 9)
                            {
                                shortFill = 0;
                            }
                            short shortFill2 = shortFill;
                            stringFillCurrent = stringFillCurrent.Substring(0, stringFillCurrent.Length - 1) + shortFill2.ToString();
                            stringAppendix = GetOCRwoModCheck(stringStartFill, customerNumber, billNumberString, organisationNumber, shortLengthMax, stringFillCurrent, shortFillPosition, boolCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the third character from the end is raised by one (9
                            // wraps to 0), and the last two characters are kept as they are. This
                            // needs at least three characters and a digit in that place, or
                            // Substring or Convert throws.
                            shortTemp = (short)(Convert.ToInt16(stringAppendix.Substring(stringAppendix.Length - 3, 1)) + 1);
                            if (shortTemp > 9)
                            {
                                shortTemp = 0;
                            }
                            short shortTemp2 = shortTemp;
                            stringAppendix = stringAppendix.Substring(0, stringAppendix.Length - 3) + shortTemp2.ToString() + stringAppendix.Substring(stringAppendix.Length - 2, 2);
                        }
                        tempMsg = GetMod11(stringAppendix);
                    }
                    stringAppendix = stringAppendix + tempMsg;
                }
            }
            // The result is the assembled digits plus any check character, or "" after a database
            // error.
            return stringAppendix;
        }

        /// <summary>
        /// Joins the parts in the order that intFillPosition selects and limits the length, leaving
        /// room for the check characters. It then appends the length digit, which counts the check
        /// character the caller adds later.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool boolChecked = true;

            string stringOCR = "";
            short shortCheckLength;

            // Fill position 0 puts the fill last, 1 after StartFill, 2 after slot 1 and 3 after
            // slot 2; any other value leaves the string "", so only the length digit, if any, is
            // returned.
            if (intFillPosition == 0)
            {
                stringOCR = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                stringOCR = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                stringOCR = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                stringOCR = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            // One character of LengthMax is kept back for each enabled check character, so the
            // finished reference stays within LengthMax.
            if (boolCheckLength == boolChecked)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolChecked)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Trimming keeps the leftmost characters, so a too-long reference loses data from its
            // end, fill included when the fill is last.
            if ((short)stringOCR.Length > intLengthMax)
            {
                stringOCR = stringOCR.Substring(0, (int)intLengthMax);
            }

            // The length digit is the last digit of the final total length, itself and any check
            // character included. Example: 10 characters with both checks gives 12, so "2" is
            // appended.
            if (boolCheckLength == boolChecked)
            {
                shortCheckLength = (short)(stringOCR.Length + 1);
                if (boolCheckModulus == boolChecked)
                {
                    shortCheckLength = (short)(shortCheckLength + 1);
                }
                // Each branch takes the units digit of the total; since the value is a short, the
                // five branches cover every positive length.
                if (shortCheckLength < 10)
                {
                    short tempShort = shortCheckLength;
                    stringOCR = stringOCR + tempShort.ToString();
                }
                else if (shortCheckLength < 100)
                {
                    short tempShort = shortCheckLength;
                    stringOCR = stringOCR + tempShort.ToString().Substring(1, 1);
                }
                else if (shortCheckLength < 1000)
                {
                    short tempShort = shortCheckLength;
                    stringOCR = stringOCR + tempShort.ToString().Substring(2, 1);
                }
                else if (shortCheckLength < 10000)
                {
                    short tempShort = shortCheckLength;
                    stringOCR = stringOCR + tempShort.ToString().Substring(3, 1);
                }
                else if (shortCheckLength < 100000)
                {
                    short tempShort = shortCheckLength;
                    stringOCR = stringOCR + tempShort.ToString().Substring(4, 1);
                }
            }
            return stringOCR;
        }

        /// <summary>
        /// Writes one row to the Log table and returns the new identity as text, or "" when the
        /// insert reports no row or raises a SqlException.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            sqlConnection1 = ConnectToDatabase(this.databaseConnection2);

            string sqlString = "";
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;

            string identity = "";
            DateTime today = System.DateTime.Now;

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                sqlString = "";
                // The timestamp from ConvertToSqlDateTime is put into the SQL text; the title, the
                // text and the user name go in as parameters.
                sqlString = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) " +
                "VALUES(@title, @text, '" +
                ConvertToSqlDateTime(today) + "', @userName)" +
                "; select @@identity as IdentityNo5";

                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                // Title is cut to 50 characters and text to 99999, and a null becomes "", through
                // LimitLength.
                sqlCommand.Parameters.AddWithValue("@title", LimitLength(title, 50));
                sqlCommand.Parameters.AddWithValue("@text", LimitLength(text, 99999));
                sqlCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                sqlConnection1.Open();

                // The trailing select returns the identity as IdentityNo5, and that single row is
                // read here.
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    identity = sqlDataReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            return identity;
        }

        /// <summary>
        /// Returns "" for null and otherwise the first maxLength characters. Example: ("abcdef", 3)
        /// → "abc"; a shorter string comes back as it is.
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
        /// Returns the CustomerGroupIDs of active groups, narrowed by a caller-given SQL fragment
        /// added after the Active test, so the fragment must start with something like " AND ...".
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            sqlConnection1 = ConnectToDatabase(this.databaseConnection2);

            // The array starts as ten "" entries, so a result always has at least ten slots and
            // callers can stop at the first "". Example: three matches → three IDs and then seven
            // "".
            string[] returnArray = new string[10];
            for (short shortIndex = 0; shortIndex < returnArray.Length; shortIndex++)
            {
                returnArray[shortIndex] = "";
            }
            int sqlTemp;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string stringTemp = "";

                stringTemp = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                // The caller's fragment also passes through string.Format, so braces in it are
                // read as format items: {0} becomes the form's Name, and any other brace throws
                // FormatException.
                sqlCommand.CommandText = string.Format(stringTemp, this.Name);

                sqlConnection1.Open();

                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                sqlTemp = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // When all slots are used, IncreaseStringArray supplies a larger array
                        // before the next ID is stored.
                        if (sqlTemp >= returnArray.Length)
                        {
                            returnArray = IncreaseStringArray(returnArray, 10);
                        }

                        returnArray[sqlTemp] = sqlDataReader["CustomerGroupID"].ToString();
                        sqlTemp = sqlTemp + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // On a SqlException the IDs read so far are returned, so a failure can look like a
                // shorter list.
                SqlExceptionError(ex);
                return returnArray;
            }
            finally
            {
                sqlConnection1.Close();
            }

            return returnArray;
        }

        /// <summary>
        /// Returns the CustomerGroupID of the customer group with this name. It returns
        /// "-1" when no customer group matches and "" on a database error.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            sqlConnection1 = ConnectToDatabase(this.databaseConnection2);

            string stringCustomerID = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                // Matches on name alone, whether the group is active or not.
                string stringTemp = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";

                sqlCommand.CommandText = string.Format(stringTemp, this.Name);
                sqlCommand.Parameters.AddWithValue("@name", name ?? "");

                sqlConnection1.Open();

                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // If several groups share the name, only the first row's ID is returned.
                    sqlDataReader.Read();

                    stringCustomerID = sqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    stringCustomerID = "-1";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            return stringCustomerID;
        }

        /// <summary>
        /// Makes sure the customer belongs to each listed group, turning an existing
        /// CustomerGroupPost row back on or inserting a new active one. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection1 = new SqlConnection();

                sqlConnection1 = ConnectToDatabase(this.databaseConnection2);

                string sqlString;

                // The loop stops at the first "" group ID, matching GetCustomerGroup's padding,
                // and does nothing when customerID is "". A null entry is not "", so it goes on
                // and is sent as "".
                for (int i = 0; customerGroupID.Length != 0 && i < customerGroupID.Length && !(customerID == "") && !(customerGroupID[i] == ""); i++)
                {
                    string customerGroupPostID = "";

                    SqlCommand sqlCommand;
                    SqlDataReader sqlDataReader;

                    try
                    {
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection1;
                        sqlCommand.CommandType = System.Data.CommandType.Text;

                        sqlString = "";
                        // Finds an existing link between this group and this customer; only the
                        // first row's ID is kept.
                        sqlString = "SELECT CustomerGroupPostID" +
                        " FROM CustomerGroupPost" +
                        " WHERE  CustomerGroupID = @customerGroupID" +
                        " AND CustomerID = @customerID";

                        sqlCommand.CommandText = string.Format(sqlString, this.Name);
                        sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                        sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                        sqlConnection1.Open();

                        sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            customerGroupPostID = sqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        // A SqlException at any step ends the whole loop: later groups are
                        // skipped, and no log entry is written for the failing one.
                        SqlExceptionError(ex);
                        break;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    // An empty customerGroupPostID means no link exists yet, so a new active row
                    // is inserted; its returned identity is read but not used.
                    if (customerGroupPostID == "")
                    {
                        try
                        {
                            sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection1;
                            sqlCommand.CommandType = System.Data.CommandType.Text;

                            sqlString = "";
                            sqlString = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID])" +
                            " VALUES('True', @customerGroupID, @customerID)" +
                            "; select @@identity as IdentityNo6";

                            sqlCommand.CommandText = string.Format(sqlString, this.Name);
                            sqlCommand.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                            sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                            sqlConnection1.Open();

                            sqlDataReader = sqlCommand.ExecuteReader();
                            string stringTemp = "";
                            if (sqlDataReader.HasRows)
                            {
                                sqlDataReader.Read();
                                stringTemp = sqlDataReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            sqlConnection1.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection1;
                            sqlCommand.CommandType = System.Data.CommandType.Text;

                            sqlString = "";
                            // An existing link, active or not, is set to Active = 'True' rather
                            // than added again, so repeated calls leave one row per group and
                            // customer.
                            sqlString = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @customerGroupPostID";

                            sqlCommand.CommandText = string.Format(sqlString, this.Name);
                            sqlCommand.Parameters.AddWithValue("@customerGroupPostID", customerGroupPostID);

                            sqlConnection1.Open();

                            int result = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            sqlConnection1.Close();
                        }
                    }
                    // Logs an update of the Customer table for this customer once for each group
                    // handled; InsertLogEntry may skip it because of the user's flags.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                }
            }
        }

        /// <summary>
        /// Writes a SqlTransactionLog row for an action on a table row and returns the new
        /// identity, or "" when the user's flags skip it or a SqlException occurs.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is stored as "-1"; a null id skips this test and is stored as "" by the
            // parameter below.
            if (id == "")
            {
                id = "-1";
            }

            // Convert.ToInt16 on the enum gives its numeric value, which both picks the flag below
            // and is stored as the type.
            short sqlType = Convert.ToInt16(sqlTransactionType);

            // Types 1 to 10 are written only if the matching loggedInUser flag is true; any other
            // value is always written.
            if (
                (sqlType == 1 && loggedInUser.LogSelect == false) ||
                (sqlType == 2 && loggedInUser.LogMultiSelect == false) ||
                (sqlType == 3 && loggedInUser.LogUpdate == false) ||
                (sqlType == 4 && loggedInUser.LogMultiUpdate == false) ||
                (sqlType == 5 && loggedInUser.LogInsert == false) ||
                (sqlType == 6 && loggedInUser.LogMultiInsert == false) ||
                (sqlType == 7 && loggedInUser.LogDelete == false) ||
                (sqlType == 8 && loggedInUser.LogMultiDelete == false) ||
                (sqlType == 9 && loggedInUser.LogExport == false) ||
                (sqlType == 10 && loggedInUser.LogPrint == false)
            )
            {
                return "";
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;

            sqlConnection1 = ConnectToDatabase(this.databaseConnection2);

            string sqlString = "";

            string identity = "";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                DateTime now = System.DateTime.Now;

                sqlString = "";
                // The type number and the timestamp are placed in the SQL text; the table, the id
                // and the user name are passed as parameters.
                sqlString = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName])" +
                " VALUES(@table, @id, '" + sqlType + "', '" + ConvertToSqlDateTime(now) + "', @userName" +
                "); select @@identity as IdentityNo7";

                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                sqlCommand.Parameters.AddWithValue("@table", table ?? "");
                sqlCommand.Parameters.AddWithValue("@id", id ?? "");
                sqlCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                sqlConnection1.Open();

                sqlDataReader = sqlCommand.ExecuteReader();
                // The identity comes back as IdentityNo7; if no row is returned, the result stays
                // "".
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    identity = sqlDataReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            return identity;
        }
    }
}
