/*
 * Builds OCR payment reference strings from OCR profile settings, writes free-text log rows and
 * per-table transaction log rows, and reads and attaches customer groups, all through connections
 * from ConnectToDatabase on databaseConnection2. Each database method opens the connection for one
 * command and closes it in a finally block. Each one reports a SqlException through
 * SqlExceptionError and returns an empty or partial result instead of throwing. XCreateOCR reads
 * the customer and a matching profile, normalises and orders the number parts and sizes the fill.
 * It then lets GetOCRwoModCheck assemble the string and appends a Luhn or modulus-11 check digit.
 * AddCustomerGroup links a customer to each group ID up to the first empty one, and logs each
 * change through InsertLogEntry, which obeys the logged-in user's logging flags.
 */
using System;
using System.Data;
using System.Windows.Forms;

using System.Data.SqlClient;

using System.Management;
using System.Timers;

namespace Ekonomi
{
	public partial class Vat:System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns the OCR reference for one bill, or "" if either database lookup raises a
        /// SqlException. The customer ID gives the customer and organisation numbers, and together
        /// with the currency it selects the profile. When no customer row matches, both numbers
        /// stay empty. When no profile matches, the defaults set below apply.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            bool boolTrue = true;
            SqlConnection myConn = new SqlConnection();
            // One connection object serves both queries; each finally block closes it so that the
            // next Open can succeed.
            myConn = ConnectToDatabase(this.databaseConnection2);
            string CustomerNumber = "";
            string OrganisationNumber = "";
            SqlCommand myCommand3;
            string sqlString3;

            try
            {
                myCommand3 = new SqlCommand();
                myCommand3.Connection = myConn;
                myCommand3.CommandType = CommandType.Text;

                sqlString3 = "";
                sqlString3 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer " +
                    "WHERE CustomerID = @CustomerID";

                // The query text has no format placeholders, so String.Format returns it
                // unchanged; the customer ID is sent as a parameter, with null sent as an empty
                // string.
                myCommand3.CommandText = String.Format(sqlString3, this.Name);
                myCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                // Open sits inside the try, so a connection failure raised as SqlException is
                // reported and yields "" like a query error.
                myConn.Open();
                SqlDataReader sqlReader;
                sqlReader = myCommand3.ExecuteReader();
                // Only the first row is read; with no match both numbers remain "" and become
                // empty parts later.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    CustomerNumber = sqlReader["CustomerNumber"].ToString();
                    OrganisationNumber = sqlReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                myConn.Close();
            }
            // Fallback profile used when no active profile row matches: only the bill number is
            // used, in slot 1. There is no forced length and no length or check digit, the minimum
            // length is 5 and the maximum 12, and a zero fill goes at the end (position 0).
            bool CustomerNumberUse2 = false;
            bool BillNumberUse2 = true;
            bool OrganisationNumberUse2 = false;
            short CustomerNumberOrder2 = 0;
            short BillNumberOrder2 = 1;
            short OrganisationNumberOrder2 = 0;
            bool CustomerNumberLength2 = false;
            bool BillNumberLength2 = false;
            bool OrganisationNumberLength2 = false;
            short CustomerNumberLengthInt2 = 5;
            short BillNumberLengthInt2 = 5;
            short OrganisationNumberLengthInt2 = 5;
            short LengthMin2 = 5;
            short LengthMax2 = 12;
            string StartFill2 = "";
            string Fill2 = "000000000000000";
            short FillPosition2 = 0;
            bool FillRandom2 = false;
            bool CheckLength2 = false;
            bool CheckModulus2 = false;
            short Modulus2 = 0;
            try
            {
                SqlCommand myCommand;
                string sqlString;
                myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = CommandType.Text;

                sqlString = "";
                // A profile qualifies only if it is active, its company link and currency link are
                // active, the currency matches, and the company link matches the customer's
                // company; the first qualifying row wins.
                sqlString = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber"
                    + ",OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder"
                    + ",OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength"
                    + ",OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt"
                    + ",OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition"
                    + ",OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus"
                    + " FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer"
                    + " WHERE OCRProfile.Active = 'True' AND"
                    + " OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND"
                    + " OCRProfileCompany.Active = 'True' AND"
                    + " OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND"
                    + " OCRProfileCurrency.Active = 'True' AND"
                    + " OCRProfileCurrency.Currency = @Currency "
                    + " AND Customer.CustomerID = @CustomerID"
                    + " AND Customer.CompanyID = OCRProfileCompany.CompanyID";

                myCommand.CommandText = String.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                // Reopens the connection that the customer lookup closed in its finally block.
                myConn.Open();
                SqlDataReader sqlReader;
                sqlReader = myCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // Bit columns come back as "True" or "False", which Convert.ToBoolean parses;
                    // each part's order value is compared later against slots 1, 2 and 3.
                    CustomerNumberUse2 = Convert.ToBoolean(sqlReader["CustomerNumber"].ToString());
                    BillNumberUse2 = Convert.ToBoolean(sqlReader["BillNumber"].ToString());
                    OrganisationNumberUse2 = Convert.ToBoolean(sqlReader["OrganisationNumber"].ToString());
                    CustomerNumberOrder2 = Convert.ToInt16(sqlReader["CustomerNumberOrder"].ToString());
                    BillNumberOrder2 = Convert.ToInt16(sqlReader["BillNumberOrder"].ToString());
                    OrganisationNumberOrder2 = Convert.ToInt16(sqlReader["OrganisationNumberOrder"].ToString());
                    CustomerNumberLength2 = Convert.ToBoolean(sqlReader["CustomerNumberLength"].ToString());
                    BillNumberLength2 = Convert.ToBoolean(sqlReader["BillNumberLength"].ToString());
                    OrganisationNumberLength2 = Convert.ToBoolean(sqlReader["OrganisationNumberLength"].ToString());
                    CustomerNumberLengthInt2 = Convert.ToInt16(sqlReader["CustomerNumberLengthInt"].ToString());
                    BillNumberLengthInt2 = Convert.ToInt16(sqlReader["BillNumberLengthInt"].ToString());
                    OrganisationNumberLengthInt2 = Convert.ToInt16(sqlReader["OrganisationNumberLengthInt"].ToString());
                    LengthMin2 = Convert.ToInt16(sqlReader["LengthMin"].ToString());
                    LengthMax2 = Convert.ToInt16(sqlReader["LengthMax"].ToString());
                    StartFill2 = sqlReader["StartFill"].ToString();
                    Fill2 = sqlReader["Fill"].ToString();
                    FillPosition2 = Convert.ToInt16(sqlReader["FillPosition"].ToString());
                    FillRandom2 = Convert.ToBoolean(sqlReader["FillRandom"].ToString());
                    CheckLength2 = Convert.ToBoolean(sqlReader["CheckLength"].ToString());
                    CheckModulus2 = Convert.ToBoolean(sqlReader["CheckModulus"].ToString());
                    Modulus2 = Convert.ToInt16(sqlReader["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                myConn.Close();
            }

            // Slots start empty so that a position no part claims adds nothing to the joined
            // string.
            string CustomerNumber2 = "";
            string BillNumber2 = "";
            string OrganisationNumber2 = "";

            // When forced length is on, each part is made exactly its configured length: longer
            // values keep their rightmost characters, shorter ones get leading zeros. With length
            // 5, "1234567" becomes "34567" and "42" becomes "00042".
            if (CustomerNumberLength2 == boolTrue)
            {
                if (CustomerNumber.Length > CustomerNumberLengthInt2)
                {
                    CustomerNumber = CustomerNumber.Substring(CustomerNumber.Length - CustomerNumberLengthInt2, CustomerNumberLengthInt2);
                }
                else if (CustomerNumber.Length < CustomerNumberLengthInt2)
                {
                    string Prefix = "";
                    short pp = 0;
                    // The guard keeps the do-while from adding a zero when none is needed, since a
                    // do-while body always runs once.
                    if (pp < CustomerNumberLengthInt2 - (CustomerNumber.Length))
                    {
                        do
                        {
                            Prefix = Prefix + "0";
                            pp = (short)(pp + 1);
                        }
                        while (pp < CustomerNumberLengthInt2 - (CustomerNumber.Length));
                    }
                    CustomerNumber = Prefix + CustomerNumber;
                }
            }
            // The bill number follows the same trim-or-pad rule, and the billNumber parameter
            // itself is overwritten with the result.
            if (BillNumberLength2 == boolTrue)
            {
                if (billNumber.Length > BillNumberLengthInt2)
                {
                    billNumber = billNumber.Substring(billNumber.Length - BillNumberLengthInt2, BillNumberLengthInt2);
                }
                else if (billNumber.Length < BillNumberLengthInt2)
                {
                    string Prefix = "";
                    short pp = 0;
                    if (pp < BillNumberLengthInt2 - (billNumber.Length))
                    {
                        do
                        {
                            Prefix = Prefix + "0";
                            pp = (short)(pp + 1);
                        }
                        while (pp < BillNumberLengthInt2 - (billNumber.Length));
                    }
                    billNumber = Prefix + billNumber;
                }

            }
            if (OrganisationNumberLength2 == boolTrue)
            {
                if (OrganisationNumber.Length > OrganisationNumberLengthInt2)
                {
                    OrganisationNumber = OrganisationNumber.Substring(OrganisationNumber.Length - OrganisationNumberLengthInt2, OrganisationNumberLengthInt2);
                }
                else if (OrganisationNumber.Length < OrganisationNumberLengthInt2)
                {
                    string Prefix = "";
                    short pp = 0;
                    if (pp < OrganisationNumberLengthInt2 - (OrganisationNumber.Length))
                    {
                        do
                        {
                            Prefix = Prefix + "0";
                            pp = (short)(pp + 1);
                        }
                        while (pp < OrganisationNumberLengthInt2 - (OrganisationNumber.Length));
                    }
                    OrganisationNumber = Prefix + OrganisationNumber;
                }
            }

            // The three result variables are slots 1, 2 and 3 of the final string, whatever their
            // names say. Each slot takes the enabled part whose order equals the slot number. When
            // two parts claim the same slot, customer number wins over bill number, which wins
            // over organisation number. A part with any other order value is left out.
            if (CustomerNumberUse2 == boolTrue && CustomerNumberOrder2 == 1)
            {
                CustomerNumber2 = CustomerNumber;
            }
            else if (BillNumberUse2 == boolTrue && BillNumberOrder2 == 1)
            {
                CustomerNumber2 = billNumber;
            }
            else if (OrganisationNumberUse2 == boolTrue && OrganisationNumberOrder2 == 1)
            {
                CustomerNumber2 = OrganisationNumber;
            }

            if (CustomerNumberUse2 == boolTrue && CustomerNumberOrder2 == 2)
            {
                BillNumber2 = CustomerNumber;
            }
            else if (BillNumberUse2 == boolTrue && BillNumberOrder2 == 2)
            {
                BillNumber2 = billNumber;
            }
            else if (OrganisationNumberUse2 == boolTrue && OrganisationNumberOrder2 == 2)
            {
                BillNumber2 = OrganisationNumber;
            }

            if (CustomerNumberUse2 == boolTrue && CustomerNumberOrder2 == 3)
            {
                OrganisationNumber2 = CustomerNumber;
            }
            else if (BillNumberUse2 == boolTrue && BillNumberOrder2 == 3)
            {
                OrganisationNumber2 = billNumber;
            }
            else if (OrganisationNumberUse2 == boolTrue && OrganisationNumberOrder2 == 3)
            {
                OrganisationNumber2 = OrganisationNumber;
            }

            // Each slot is passed through GetIntFromString and then cleared if CheckIntString
            // rejects it, so a rejected part drops out rather than stopping the reference.
            CustomerNumber2 = GetIntFromString(CustomerNumber2);
            BillNumber2 = GetIntFromString(BillNumber2);
            OrganisationNumber2 = GetIntFromString(OrganisationNumber2);

            if (CheckIntString(CustomerNumber2) == false) { CustomerNumber2 = ""; }
            if (CheckIntString(BillNumber2) == false) { BillNumber2 = ""; }
            if (CheckIntString(OrganisationNumber2) == false) { OrganisationNumber2 = ""; }

            int intLength2 = 0;
            short intAddFill2 = 0;
            short intFillAdd2 = 0;
            // intAddFill2 counts the start text plus all three slots. One more character is
            // reserved for each enabled length or check digit, and any shortfall below LengthMin2
            // becomes fill. Example: LengthMin2 12, empty start text, a lone 5-digit bill number
            // and both checks on give 12 - (2 + 5) = 5 fill characters.
            intLength2 = BillNumber2.Length + OrganisationNumber2.Length + CustomerNumber2.Length;
            intAddFill2 = (short)(StartFill2.Length + intLength2);
            if (CheckLength2 == boolTrue)
            {
                intFillAdd2 = 1;
            }
            else
            {
                intFillAdd2 = 0;
            }
            if (CheckModulus2 == boolTrue)
            {
                intFillAdd2 = (short)(intFillAdd2 + 1);
            }

            intFillAdd2 = (short)(LengthMin2 - (intFillAdd2 + intAddFill2));
            // With no shortfall the fill is emptied. A fixed fill is cut to its first characters
            // or padded with zeros to the exact count, so the 15-zero default with 5 needed gives
            // "00000". A random fill is rebuilt one digit at a time from randNum.
            if (intFillAdd2 > 0)
            {
                if (FillRandom2 == false)
                {
                    // Example: 18 fill characters needed with a 15-character fill appends three
                    // zeros.
                    if (intFillAdd2 > Fill2.Length)
                    {
                        short pp = 0;
                        short fillMissing = (short)(intFillAdd2 - Fill2.Length);
                        if (pp < fillMissing)
                        {
                            do
                            {
                                Fill2 = Fill2 + "0";
                                pp = (short)(pp + 1);
                            }
                            while (pp < fillMissing);
                        }
                    }
                    else
                    {
                        Fill2 = Fill2.Substring(0, intFillAdd2);
                    }
                }
                else
                {
                    Fill2 = "";
                    short pp = 0;
                    if (pp < intFillAdd2)
                    {
                        do
                        {
                            int r = randNum.Next(0, 9);
                            Fill2 = Fill2 + r.ToString();
                            pp = (short)(pp + 1);
                        }
                        while (pp < intFillAdd2);
                    }
                }
            }
            else
            {
                Fill2 = "";
            }

            string ResultString = "";
            // GetOCRwoModCheck joins the parts, caps the length and adds the length digit; the
            // check digit is computed over that whole string and appended after it. Modulus2 0
            // selects Luhn and 1 selects modulus 11; any other value appends no check digit even
            // with CheckModulus2 on.
            ResultString = GetOCRwoModCheck(StartFill2, CustomerNumber2, BillNumber2, OrganisationNumber2, LengthMax2, Fill2, FillPosition2, CheckLength2, CheckModulus2);
            if (CheckModulus2 == boolTrue)
            {
                if (Modulus2 == 0)//Luhn
                {
                    ResultString = ResultString + GetLuhn(ResultString);
                }
                else if (Modulus2 == 1)//Modulus11
                {
                    string Mod11oCheck = GetMod11(ResultString);
                    // A modulus-11 result of "X" is not a digit, so one digit of the reference is
                    // changed and the check is computed once more; that second result is appended.
                    if (Mod11oCheck == "X")
                    {
                        if (Fill2.Length > 0)
                        {
                            // The last fill digit is incremented, with 9 wrapping to 0, so fill
                            // "00009" becomes "00000". The string is rebuilt with the same
                            // settings, so the cap and the length digit are applied again.
                            short t = (short)(Convert.ToInt16(Fill2.Substring(Fill2.Length - 1, 1)) + 1);
                            if (t > 9)
                            {
                                t = (short)(0);
                            }
                            short RetryFill;
                            RetryFill = t;
                            Fill2 = Fill2.Substring(0, Fill2.Length - 1) + RetryFill.ToString();
                            ResultString = GetOCRwoModCheck(StartFill2, CustomerNumber2, BillNumber2, OrganisationNumber2, LengthMax2, Fill2, FillPosition2, CheckLength2, true);
                        }
                        else
                        {
                            // Without fill, the digit three places from the end is incremented
                            // with the same wrap, and the last two characters are kept; with
                            // CheckLength2 on, the length digit is the last of these.
                            short t = (short)(Convert.ToInt16(ResultString.Substring(ResultString.Length - 3, 1)) + 1);
                            if (t > 9)
                            {
                                t = (short)(0);
                            }
                            short Retry;
                            Retry = t;
                            ResultString = ResultString.Substring(0, ResultString.Length - 3) + Retry.ToString()
                                + ResultString.Substring(ResultString.Length - 2, 2);
                        }
                        Mod11oCheck = GetMod11(ResultString);
                    }
                    ResultString = ResultString + Mod11oCheck;
                }
            }

            return ResultString;
        }


        /// <summary>
        /// Joins the start text, the three slots and the fill. intFillPosition 0 puts the fill at
        /// the end, and 1, 2 or 3 put it before slot 1, 2 or 3; any other value joins nothing. One
        /// character of the maximum is reserved for each enabled check. The joined text is cut to
        /// fit, and with boolCheckLength the last digit of the finished length is appended.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax,
            string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool boolTrue = true;
            string ocrString = "";
            short i;
            if (intFillPosition == 0)
            {
                ocrString = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                ocrString = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                ocrString = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                ocrString = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }

            if (boolCheckLength == boolTrue)
            {
                // Example: LengthMax 12 with both checks leaves 10 characters for the joined text,
                // so the finished reference is at most 12 long.
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == boolTrue)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }

            // Cutting keeps the leftmost characters, so with the fill at the end the fill is lost
            // first; with the fill placed earlier, trailing slot digits are lost instead.
            if (ocrString.Length > intLengthMax)
            {
                ocrString = ocrString.Substring(0, intLengthMax);
            }

            if (boolCheckLength == boolTrue)
            {
                // i is the total length once this digit and any check digit are appended, and only
                // its last digit is added. Example: 10 characters with both checks give i = 12, so
                // "2" is appended; 7 characters with only the length check give i = 8, so "8" is
                // appended.
                i = (short)(ocrString.Length + 1);
                if (boolCheckModulus == boolTrue)
                {
                    i = (short)(i + 1);
                }

                if (i < 10)
                {
                    short t = (short)(i);
                    ocrString = ocrString + t;
                }
                else if (i < 100)
                {
                    short t = (short)(i);
                    ocrString = ocrString + (t.ToString()).Substring(1, 1);
                }
                else if (i < 1000)
                {
                    short t = (short)(i);
                    ocrString = ocrString + (t.ToString()).Substring(2, 1);
                }
                else if (i < 10000)
                {
                    short t = (short)(i);
                    ocrString = ocrString + (t.ToString()).Substring(3, 1);
                }
                else if (i < 100000)
                {
                    short t = (short)(i);
                    ocrString = ocrString + (t.ToString()).Substring(4, 1);
                }
            }

            return ocrString;
        }


        /// <summary>
        /// Writes one row to the Log table, stamped with the current time and the logged-in user's
        /// name, and returns the new row's identity as text, or "" on SqlException. Null title or
        /// text is stored as an empty string.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection myConn = new SqlConnection();
            string sqlString;
            SqlCommand myCommand4, myCommand5;
            string sqlString4;
            myConn = ConnectToDatabase(this.databaseConnection2);
            string IdentityNo = "";
            try
            {
                myCommand4 = new SqlCommand();
                myCommand4.Connection = myConn;
                myCommand4.CommandType = CommandType.Text;

                System.DateTime dateTimeNow = DateTime.Now;

                string titleValue = title ?? "";
                // The title is cut to 50 characters and the text to 99999 before they are sent.
                if (titleValue.Length > 50)
                {
                    titleValue = titleValue.Substring(0, 50);
                }
                string textValue = text ?? "";
                if (textValue.Length > 99999)
                {
                    textValue = textValue.Substring(0, 99999);
                }

                sqlString4 = "";
                // The timestamp is inlined as text from ConvertToSqlDateTime, while the other
                // values are parameters. The select in the same batch returns @@identity, the last
                // identity value made in this session, as the reader's row.
                sqlString4 = "INSERT INTO [Log] "
                    + "([Title],[Text],[DateCreated],[UserCreated]) "
                    + "VALUES("
                    + "@Title, "
                    + "@Text, '"
                    + ConvertToSqlDateTime(dateTimeNow) + "', "
                    + "@UserName); select @@identity as IdentityNo5";

                myCommand4.CommandText = String.Format(sqlString4, this.Name);
                myCommand4.Parameters.AddWithValue("@Title", titleValue);
                myCommand4.Parameters.AddWithValue("@Text", textValue);
                myCommand4.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                myConn.Open();
                SqlDataReader myReader4;
                myReader4 = myCommand4.ExecuteReader();
                string newID = "";
                if (myReader4.HasRows)
                {
                    myReader4.Read();
                    IdentityNo = myReader4["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                myConn.Close();
            }
            return IdentityNo;
        }

        /// <summary>
        /// Returns the IDs of active customer groups that also satisfy extra filter text, in reader
        /// order. The argument is appended right after the Active condition, so it must be empty or
        /// SQL that continues the WHERE clause. On SqlException the IDs read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);

            // The first ten slots are pre-filled with "" so that unused slots hold empty strings,
            // not nulls; a caller such as AddCustomerGroup can stop at the first "".
            string[] result = new string[10];
            short i = 0;
            if (i < result.Length)
            {
                do
                {
                    result[i] = "";
                    i = (short)(i + 1);
                }
                while (i < result.Length);
            }
            try
            {
                SqlCommand myCommand;

                string sqlString2;

                myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = CommandType.Text;

                sqlString2 = "";
                sqlString2 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;

                myCommand.CommandText = String.Format(sqlString2, this.Name);
                myConn.Open();
                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                int f = 0;
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Before index f would run past the end, the array is replaced by the
                        // result of IncreaseStringArray(result, 10).
                        if (f >= result.Length)
                        {
                            result = IncreaseStringArray(result, 10);
                        }
                        result[f] = myReader["CustomerGroupID"].ToString();
                        f = f + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return result;
            }
            finally
            {
                myConn.Close();
            }
            return result;
        }


        /// <summary>
        /// Looks up a CustomerGroupID by customer group name. It returns "-1" when no
        /// customer group matches and "" when the query raises a SqlException, so callers must tell these
        /// two apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);
            string result = "";
            try
            {
                SqlCommand myCommand;
                string sqlString;

                myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = CommandType.Text;

                sqlString = "";
                sqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";

                myCommand.CommandText = String.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@Name", name ?? "");
                myConn.Open();
                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                // Only the first row is read when several groups share the name.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    result = myReader["CustomerGroupID"].ToString();
                }
                else
                {
                    result = "-1";
                } 
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                myConn.Close();
            }
            return result;
        }

        /// <summary>
        /// Makes the customer a member of each listed group. If no CustomerGroupPost row exists for
        /// the pair, an active one is inserted; if one exists, it is set active again, so a pair
        /// the check finds never gets a second row. Nothing happens for a null array or an empty
        /// customer ID. Any SqlException stops the remaining groups.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection myConn = new SqlConnection();
                myConn = ConnectToDatabase(this.databaseConnection2);
                int i = 0;
                // Processing stops at the end of the array or at the first empty group ID.
                while (i < customerGroupID.Length && customerID != "" && customerGroupID[i] != "")
                {
                    SqlCommand myCommandCheck, myCommand, myCommand2;
                    SqlDataReader myReaderCheck, myReader;
                    string sqlStringCheck;
                    string sqlString;

                    string sqlString2;
                    string newID = "";
                    try
                    {
                        myCommandCheck = new SqlCommand();
                        myCommandCheck.Connection = myConn;
                        myCommandCheck.CommandType = CommandType.Text;

                        sqlStringCheck = "";
                        sqlStringCheck = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE "
                            + " CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        myCommandCheck.CommandText = String.Format(sqlStringCheck, this.Name);
                        myCommandCheck.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        myCommandCheck.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        // Each step opens and closes the one connection within the loop, so no
                        // connection stays open between groups.
                        myConn.Open();
                        myReaderCheck = myCommandCheck.ExecuteReader();
                        // If several link rows exist for the pair, only the first one's ID is kept
                        // and reactivated.
                        if (myReaderCheck.HasRows)
                        {
                            myReaderCheck.Read();
                            newID = myReaderCheck["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        myConn.Close();
                    }

                    // newID still being "" means the check found no link row, so a row is
                    // inserted; otherwise the found row is updated.
                    if (newID == "")
                    {
                        try
                        {
                            myCommand = new SqlCommand();
                            myCommand.Connection = myConn;
                            myCommand.CommandType = CommandType.Text;

                            sqlString = "";
                            sqlString = "INSERT INTO [CustomerGroupPost] "
                                + "([Active],[CustomerGroupID],[CustomerID]) "
                                + "VALUES('"
                                + "True" + "', "
                                + "@CustomerGroupID, "
                                + "@CustomerID"
                                + "); select @@identity as IdentityNo6";

                            myCommand.CommandText = String.Format(sqlString, this.Name);
                            myCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            myConn.Open();
                            myReader = myCommand.ExecuteReader();
                            newID = "";
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                newID = myReader["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                           SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            myConn.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            myCommand2 = new SqlCommand();
                            myCommand2.Connection = myConn;
                            myCommand2.CommandType = CommandType.Text;

                            sqlString2 = "";
                            sqlString2 = "UPDATE CustomerGroupPost SET "
                                + "Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            myCommand2.CommandText = String.Format(sqlString2, this.Name);
                            // newID holds the CustomerGroupPostID found by the check.
                            myCommand2.Parameters.AddWithValue("@CustomerGroupPostID", newID);
                            myConn.Open();
                            int retval2 = myCommand2.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            myConn.Close();
                        }
                    }
                    // One Update entry against the Customer table is requested per group handled,
                    // whether the link was inserted or reactivated; InsertLogEntry may still skip
                    // it.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i = i + 1;
                }
            }
        }

        /// <summary>
        /// Writes one SqlTransactionLog row with the table name, the row ID, the numeric
        /// transaction type, the current time and the user name, and returns the new identity. It
        /// returns "" if the user's flag for that type is off or a SqlException occurs. An empty ID
        /// is stored as "-1".
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }
            // The enum's numeric value selects the user's flag: 1 select, 2 multi-select, 3
            // update, 4 multi-update, 5 insert, 6 multi-insert, 7 delete, 8 multi-delete, 9
            // export, 10 print. Values outside 1 to 10 have no flag and are always logged.
            switch (System.Convert.ToInt16(sqlTransactionType))
            {
                case 1:
                    if (!this.loggedInUser.LogSelect)
                    {
                        return "";
                    }
                    break;
                case 2:
                    if (!this.loggedInUser.LogMultiSelect)
                    {
                        return "";
                    }
                    break;
                case 3:
                    if (!this.loggedInUser.LogUpdate)
                    {
                        return "";
                    }
                    break;
                case 4:
                    if (!this.loggedInUser.LogMultiUpdate)
                    {
                        return "";
                    }
                    break;
                case 5:
                    if (!this.loggedInUser.LogInsert)
                    {
                        return "";
                    }
                    break;
                case 6:
                    if (!this.loggedInUser.LogMultiInsert)
                    {
                        return "";
                    }
                    break;
                case 7:
                    if (!this.loggedInUser.LogDelete)
                    {
                        return "";
                    }
                    break;
                case 8:
                    if (!this.loggedInUser.LogMultiDelete)
                    {
                        return "";
                    }
                    break;
                case 9:
                    if (!this.loggedInUser.LogExport)
                    {
                        return "";
                    }
                    break;
                case 10:
                    if (!this.loggedInUser.LogPrint)
                    {
                        return "";
                    }
                    break;
            }

            // The connection is made only after the flag check, so a skipped entry does no
            // database work.
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);
            string res = "";
            try
            {
                SqlCommand myCommand;
                string sqlString;
                myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = CommandType.Text;

                sqlString = "";
                // The type number and the formatted timestamp are inlined into the text as quoted
                // values, while the table name, ID and user name are parameters; the batch ends by
                // selecting @@identity.
                sqlString = "INSERT INTO [SqlTransactionLog] "
                    + "([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) "
                    + "VALUES("
                    + "@TableName, "
                    + "@TableID, '"
                    + System.Convert.ToInt16(sqlTransactionType) + "', '"
                    + ConvertToSqlDateTime(DateTime.Now) + "', "
                    + "@UserName); select @@identity as IdentityNo7";

                myCommand.CommandText = String.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@TableName", table ?? "");
                myCommand.Parameters.AddWithValue("@TableID", id ?? "");
                myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                myConn.Open();
                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                string newID = "";
                if (myReader.HasRows)
                {
                    myReader.Read();
                    res = myReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                myConn.Close();
            }
            return res;

        }

    }
}
