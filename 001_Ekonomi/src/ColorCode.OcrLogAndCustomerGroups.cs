/*
 * Builds OCR reference strings for a customer's bills and writes log and customer-group rows.
 * XCreateOCR reads the customer's numbers and the matching active OCR profile, fixes part lengths,
 * orders up to three parts and adds fill up to the minimum length; GetOCRwoModCheck joins and
 * truncates the parts and appends a length digit, then XCreateOCR appends a check digit.
 * AddCustomerGroup links a customer to group IDs such as those GetCustomerGroup returns, and logs
 * each link through InsertLogEntry. Each query opens a ConnectToDatabase connection in try, closes
 * it in finally and, on SqlException, calls SqlExceptionError and gives up on that step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ColorCode : Form
    {
        #region OCR

        /// <summary>
        /// Returns the OCR string for billNumber under the profile for the customer's company and
        /// the currency, or an empty string when either query throws SqlException. Other exceptions
        /// propagate after the finally block has closed the connection, such as a FormatException
        /// from a profile column that is not a valid boolean or number.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            const bool booleanTrue = true;

            var connectionCustomerOcr = new SqlConnection();
            SqlDataReader sqlReaderCustomerOcr1;
            string stringCustomerNumber, output, stringCustomerId, stringOrganisationNr, returnStringCreateOCR;
            short shortCustomerNumberOrder, shortIntLengthMax, shortOrganisationNumberLengthInt, shortBillNumberLengthInt;
            string[] strStatus;
            string output1;
            // One connection serves both queries. Each try opens it and each finally closes it, so
            // the second Open finds it closed again.
            var connectionCustomerOcr1 = ConnectToDatabase(databaseConnection2);
            output = "";
            stringOrganisationNr = output;
            stringCustomerId = output;
            short helpShort71, helpShort70, helpShort69;
            bool helpBool52, helpBool51;
            string helpString71;
            short helpShort68, helpShort67, helpShort66;
            bool helpBool50, helpBool49, helpBool48;
            SqlDataReader helpSqlReader14;
            SqlCommand helpSqlCommand19;
            short helpShort65, helpShort64, helpShort63;
            string helpString70;
            short helpShort62;
            string helpString69;
            short helpShort61;
            string helpString68;
            short helpShort60, helpShort59, helpShort58;
            string helpString67, helpString66;
            bool helpBool47;
            short helpShort57;
            bool helpBool46, helpBool45, helpBool44;
            string helpString65, helpString64;
            short helpShort56;
            int helpInt5;
            string helpString63, helpString62;
            try
            {
                helpSqlCommand19 = new SqlCommand();
                helpSqlCommand19.Connection = connectionCustomerOcr1;
                helpSqlCommand19.CommandType = CommandType.Text;
                helpString64 = "";
                // Reads the customer's CustomerNumber and OrganisationNumber. With no matching row
                // both stay empty, and length fixing later turns them into strings of zeros.
                helpString64 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer " +
                    "WHERE CustomerID = @customerID";
                // The text has no format placeholders, so String.Format returns it unchanged and
                // Name is not inserted anywhere.
                helpSqlCommand19.CommandText = String.Format(helpString64, Name);
                helpSqlCommand19.Parameters.AddWithValue("@customerID", customerID ?? "");
                connectionCustomerOcr1.Open();
                helpSqlReader14 = helpSqlCommand19.ExecuteReader();
                if (helpSqlReader14.HasRows)
                {
                    helpSqlReader14.Read();
                    // stringCustomerId takes the CustomerNumber column, not the customerID
                    // argument. This number is the one that can appear in the OCR.
                    stringCustomerId = helpSqlReader14["CustomerNumber"].ToString();
                    stringOrganisationNr = helpSqlReader14["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException ex)
            {
                // The error is reported and an empty OCR is returned. The finally block still
                // closes the connection before the method exits.
                SqlExceptionError(ex);
                helpString62 = "";
                return helpString62;
            }
            finally
            {
                connectionCustomerOcr1.Close();
            }
            // These are the defaults used when no active profile row is found. Only the bill
            // number is used, in first place, with no length fixing, minimum length 5, maximum 12,
            // a fill of zeros at position 0 and no check characters.
            helpBool52 = false;
            helpBool51 = true;
            helpBool50 = false;
            helpShort65 = 0;
            helpShort64 = 1;
            helpShort63 = 0;
            helpBool49 = false;
            helpBool48 = false;
            helpBool47 = false;
            // Despite their names, these three hold the fixed lengths of the customer number, bill
            // number and organisation number. They are read from the LengthInt columns.
            shortCustomerNumberOrder = 5;
            shortIntLengthMax = 5;
            shortOrganisationNumberLengthInt = 5;
            helpShort56 = 5;
            helpShort57 = 12;
            helpString66 = "";
            helpString67 = "000000000000000";
            helpShort58 = 0;
            helpBool46 = false;
            helpBool45 = false;
            helpBool44 = false;
            helpShort59 = 0;
            try
            {
                helpSqlCommand19 = new SqlCommand();
                helpSqlCommand19.Connection = connectionCustomerOcr1;
                helpSqlCommand19.CommandType = CommandType.Text;
                helpString69 = "";
                strStatus = new string[5];
                // Joins profile, company link, currency link and customer, so a profile matches
                // only if it is active, is actively linked to the customer's company and is
                // actively linked to the currency. Customer and currency are bound as parameters.
                strStatus[0] = "SELECT OCRProfile.CustomerNumber," +
                    "OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder," +
                    "OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength," +
                    "OCRProfile.OrganisationNumberLength," +
                    "OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt," +
                    "OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition," +
                    "OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, " +
                    "OCRProfileCurrency, Customer " +
                    "WHERE  OCRProfile.Active = 'True' " +
                    "AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' " +
                    "AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND " +
                    "OCRProfileCurrency.Currency = ";
                strStatus[1] = "@currency";
                strStatus[2] = " AND Customer.CustomerID = ";
                strStatus[3] = "@customerID";
                strStatus[4] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                // The fragments are joined into one statement. The @currency and @customerID
                // markers inside it are filled by the parameters added below.
                helpString69 = String.Concat(strStatus);
                helpSqlCommand19.CommandText = String.Format(helpString69, Name);
                helpSqlCommand19.Parameters.AddWithValue("@currency", currency ?? "");
                helpSqlCommand19.Parameters.AddWithValue("@customerID", customerID ?? "");
                connectionCustomerOcr1.Open();
                sqlReaderCustomerOcr1 = helpSqlCommand19.ExecuteReader();
                if (sqlReaderCustomerOcr1.HasRows)
                {
                    // Only the first row is read, and the query has no ORDER BY, so when several
                    // profiles match, whichever row the server returns first is used.
                    sqlReaderCustomerOcr1.Read();
                    // Columns arrive as text. DBNull becomes an empty string, which
                    // Convert.ToBoolean and Convert.ToInt16 reject with a FormatException.
                    helpBool52 = Convert.ToBoolean(sqlReaderCustomerOcr1["CustomerNumber"].ToString());
                    helpBool51 = Convert.ToBoolean(sqlReaderCustomerOcr1["BillNumber"].ToString());
                    helpBool50 = Convert.ToBoolean(sqlReaderCustomerOcr1["OrganisationNumber"].ToString());
                    helpShort65 = Convert.ToInt16(sqlReaderCustomerOcr1["CustomerNumberOrder"].ToString());
                    helpShort64 = Convert.ToInt16(sqlReaderCustomerOcr1["BillNumberOrder"].ToString());
                    helpShort63 = Convert.ToInt16(sqlReaderCustomerOcr1["OrganisationNumberOrder"].ToString());
                    helpBool49 = Convert.ToBoolean(sqlReaderCustomerOcr1["CustomerNumberLength"].ToString());
                    helpBool48 = Convert.ToBoolean(sqlReaderCustomerOcr1["BillNumberLength"].ToString());
                    helpBool47 = Convert.ToBoolean(sqlReaderCustomerOcr1["OrganisationNumberLength"].ToString());
                    shortCustomerNumberOrder = Convert.ToInt16(sqlReaderCustomerOcr1["CustomerNumberLengthInt"].ToString());
                    shortIntLengthMax = Convert.ToInt16(sqlReaderCustomerOcr1["BillNumberLengthInt"].ToString());
                    shortOrganisationNumberLengthInt = Convert.ToInt16(sqlReaderCustomerOcr1["OrganisationNumberLengthInt"].ToString());
                    helpShort56 = Convert.ToInt16(sqlReaderCustomerOcr1["LengthMin"].ToString());
                    helpShort57 = Convert.ToInt16(sqlReaderCustomerOcr1["LengthMax"].ToString());
                    // StartFill is placed first in every layout. Fill is the text that is cut or
                    // extended to make the fill.
                    helpString66 = sqlReaderCustomerOcr1["StartFill"].ToString();
                    helpString67 = sqlReaderCustomerOcr1["Fill"].ToString();
                    // FillPosition picks where the fill goes inside GetOCRwoModCheck. Modulus
                    // later picks the check-digit method.
                    helpShort58 = Convert.ToInt16(sqlReaderCustomerOcr1["FillPosition"].ToString());
                    helpBool46 = Convert.ToBoolean(sqlReaderCustomerOcr1["FillRandom"].ToString());
                    helpBool45 = Convert.ToBoolean(sqlReaderCustomerOcr1["CheckLength"].ToString());
                    helpBool44 = Convert.ToBoolean(sqlReaderCustomerOcr1["CheckModulus"].ToString());
                    helpShort59 = Convert.ToInt16(sqlReaderCustomerOcr1["Modulus"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                helpString63 = "";
                return helpString63;
            }
            finally
            {
                connectionCustomerOcr1.Close();
            }
            // output1, output and helpString71 are the first, second and third OCR slots. Each
            // starts empty, so a position that no field claims adds nothing.
            helpString70 = "";
            output1 = helpString70;
            helpString71 = helpString70;
            output = helpString70;
            // When a field's length flag is set, the field is cut to its rightmost N characters or
            // left-padded with zeros to N. With N = 5, customer number 1234567 becomes 34567 and
            // 42 becomes 00042.
            if (helpBool49 == booleanTrue)
            {
                if (stringCustomerId.Length > shortCustomerNumberOrder)
                {
                    stringCustomerId = stringCustomerId.Substring((stringCustomerId.Length - shortCustomerNumberOrder),
                        shortCustomerNumberOrder);
                }
                else if (stringCustomerId.Length < shortCustomerNumberOrder)
                {
                    helpString62 = "";
                    helpShort62 = 0;
                    // A do-while runs its body at least once, hence the guard. Inside this branch
                    // the difference is always positive, so exactly N minus the length zeros are
                    // built.
                    if (0 < (shortCustomerNumberOrder - stringCustomerId.Length))
                    {
                        do
                        {
                            helpString62 = String.Concat(helpString62, "0");
                            helpShort62 = (short) (helpShort62 + 1);
                        }
                        while (helpShort62 < (shortCustomerNumberOrder - stringCustomerId.Length));
                    }
                    stringCustomerId = String.Concat(helpString62, stringCustomerId);
                }
            }
            // Same rule for the bill number, using the BillNumberLengthInt value. billNumber must
            // not be null when this flag is set, or reading Length throws.
            if (helpBool48 == booleanTrue)
            {
                if (billNumber.Length > shortIntLengthMax)
                {
                    billNumber = billNumber.Substring((billNumber.Length - shortIntLengthMax),
                        shortIntLengthMax);
                }
                else if (billNumber.Length < shortIntLengthMax)
                {
                    helpString63 = "";
                    helpShort61 = 0;
                    if (0 < (shortIntLengthMax - billNumber.Length))
                    {
                        do
                        {
                            helpString63 = String.Concat(helpString63, "0");
                            helpShort61 = (short) (helpShort61 + 1);
                        }
                        while (helpShort61 < (shortIntLengthMax - billNumber.Length));
                    }
                    billNumber = String.Concat(helpString63, billNumber);
                }
            }
            // Same rule for the organisation number, using OrganisationNumberLengthInt.
            if (helpBool47 == booleanTrue)
            {
                if (stringOrganisationNr.Length > shortOrganisationNumberLengthInt)
                {
                    stringOrganisationNr = stringOrganisationNr.Substring((stringOrganisationNr.Length - shortOrganisationNumberLengthInt),
                        shortOrganisationNumberLengthInt);
                }
                else if (stringOrganisationNr.Length < shortOrganisationNumberLengthInt)
                {
                    helpString65 = "";
                    helpShort60 = 0;
                    if (0 < (shortOrganisationNumberLengthInt - stringOrganisationNr.Length))
                    {
                        do
                        {
                            helpString65 = String.Concat(helpString65, "0");
                            helpShort60 = (short) (helpShort60 + 1);
                        }
                        while (helpShort60 < (shortOrganisationNumberLengthInt - stringOrganisationNr.Length));
                    }
                    stringOrganisationNr = String.Concat(helpString65, stringOrganisationNr);
                }
            }


            // 1 first place
            if (helpBool52 == booleanTrue && helpShort65 == 1)
            {
                // For each position, the customer number is tested first, then the bill number,
                // then the organisation number. If two fields share an order value, only the first
                // of them is placed and the other appears nowhere, and order values outside 1 to 3
                // place nothing.
                output1 = stringCustomerId;
            }
            else if (helpBool51 == booleanTrue && helpShort64 == 1)
            {
                output1 = billNumber;
            }
            else if (helpBool50 == booleanTrue && helpShort63 == 1)
            {
                output1 = stringOrganisationNr;
            }
            // 2 second place
            if (helpBool52 == booleanTrue && helpShort65 == 2)
            {
                output = stringCustomerId;
            }
            else if (helpBool51 == booleanTrue && helpShort64 == 2)
            {
                output = billNumber;
            }
            else if (helpBool50 == booleanTrue && helpShort63 == 2)
            {
                output = stringOrganisationNr;
            }
            // 3 third place
            if (helpBool52 == booleanTrue && helpShort65 == 3)
            {
                helpString71 = stringCustomerId;
            }
            else if (helpBool51 == booleanTrue && helpShort64 == 3)
            {
                helpString71 = billNumber;
            }
            else if (helpBool50 == booleanTrue && helpShort63 == 3)
            {
                helpString71 = stringOrganisationNr;
            }
            // get therest of the string as number
            output1 = GetIntFromString(output1);
            output = GetIntFromString(output);
            helpString71 = GetIntFromString(helpString71);

            // ignore faulty letters
            if (CheckIntString(output1) == false)
            {
                output1 = "";
            }
            if (CheckIntString(output) == false)
            {
                output = "";
            }
            if (CheckIntString(helpString71) == false)
            {
                helpString71 = "";
            }
            // helpShort70 counts the characters already decided: the start fill plus the three
            // slots. helpShort69 then counts the check characters still to come, one for the
            // length digit and one for the modulus digit.
            helpInt5 = output.Length + helpString71.Length + output1.Length;
            helpShort70 = (short) (helpString66.Length + helpInt5);
            helpShort69 = 0;
            if (helpBool45 == booleanTrue)
            {
                helpShort69 = 1;
            }
            if (helpBool44 == booleanTrue)
            {
                helpShort69 = (short) (helpShort69 + 1);
            }
            // helpShort71 is the number of fill characters needed to reach LengthMin. Example:
            // LengthMin 10, no start fill, slots of 5 characters in total and both checks on give
            // 10 - (2 + 5) = 3; zero or less means no fill.
            helpShort71 = (short) (helpShort56 - (helpShort69 + helpShort70));
            if (helpShort71 > 0)
            {
                if (helpBool46 == false)
                {
                    // Fixed fill: the profile's Fill text is extended with trailing zeros when it
                    // is shorter than needed. With Fill 12 and 5 places needed it becomes 12000.
                    if (helpShort71 > helpString67.Length)
                    {
                        helpShort68 = 0;
                        var fillMissing = helpShort71 - helpString67.Length;
                        if (0 < fillMissing)
                        {
                            do
                            {
                                helpString67 = String.Concat(helpString67, "0");
                                helpShort68 = (short) (helpShort68 + 1);
                            }
                            while (helpShort68 < fillMissing);
                        }
                    }
                    else
                    {
                        // When the fill text is at least as long as needed, only its first
                        // helpShort71 characters are kept.
                        helpString67 = helpString67.Substring(0, helpShort71);
                    }
                }
                else
                {
                    helpString67 = "";
                    helpShort67 = 0;
                    if (0 < helpShort71)
                    {
                        do
                        {
                            // Random fill appends one value from randNum.Next(0, 9) per needed
                            // place, so its length is exactly helpShort71.
                            var helpInt6 = randNum.Next(0, 9);
                            helpString67 = String.Concat(helpString67, helpInt6.ToString());
                            helpShort67 = (short) (helpShort67 + 1);
                        }
                        while (helpShort67 < helpShort71);
                    }
                }
            }
            else
            {
                // Content already reaches LengthMin, so no fill is used. An empty fill also sends
                // the mod-11 retry below to its no-fill branch.
                helpString67 = "";
            }
            // Builds the string with the length digit but without the modulus digit.
            // GetOCRwoModCheck has already left one place for that digit when CheckModulus is set.
            helpString68 = GetOCRwoModCheck(helpString66, output1, output, helpString71, helpShort57, helpString67, helpShort58, helpBool45, helpBool44);
            if (helpBool44 == booleanTrue)
            {
                // Modulus 0 appends the GetLuhn result and Modulus 1 appends the GetMod11 result.
                // Any other value appends nothing.
                if (helpShort59 == 0)
                {
                    helpString68 = String.Concat(helpString68, GetLuhn(helpString68));
                }
                else if (helpShort59 == 1)
                {
                    helpString69 = GetMod11(helpString68);
                    // When GetMod11 returns X, one digit of the string is raised by one, with 9
                    // wrapping to 0, and the check is computed again on the changed string. This
                    // is done once, and its result is appended as it is.
                    if (helpString69 == "X")
                    {
                        // With fill present, the last fill character is changed and the whole
                        // string is rebuilt, so the length digit and the layout are produced the
                        // same way as before. Example: fill 307 becomes 308 and 309 becomes 300.
                        // That character must be a digit, or Convert.ToInt16 throws a
                        // FormatException.
                        if (helpString67.Length > 0)
                        {
                            helpShort66 = (short) (Convert.ToInt16(helpString67.Substring(helpString67.Length - 1, 1)) + 1);
                            var helpInt8 = (short) 0;
                            if (helpShort66 <= 9)
                            {
                                helpInt8 = helpShort66;
                            }
                            else
                            {
                                helpInt8 = 0;
                            }
                            helpShort66 = helpInt8;
                            helpShort62 = helpShort66;
                            helpString67 = String.Concat(helpString67.Substring(0, (helpString67.Length - 1)), helpShort62.ToString());
                            helpString68 = GetOCRwoModCheck(helpString66, output1, output, helpString71, helpShort57, helpString67, helpShort58, helpBool45, true);
                        }
                        else
                        {
                            // Without fill, the third character from the end is raised instead and
                            // the last two characters are kept, so the length does not change. The
                            // string needs at least three characters, and that one must be a
                            // digit.
                            helpShort66 = (short) (Convert.ToInt16(helpString68.Substring(helpString68.Length - 3, 1)) + 1);
                            var helpInt7 = (short) 0;
                            if (helpShort66 <= 9)
                            {
                                helpInt7 = helpShort66;
                            }
                            else
                            {
                                helpInt7 = 0;
                            }
                            helpShort66 = helpInt7;
                            helpShort61 = helpShort66;
                            helpString68 = String.Concat(helpString68.Substring(0, (helpString68.Length - 3)), helpShort61.ToString(),
                                helpString68.Substring(helpString68.Length - 2, 2));
                        }
                        helpString69 = GetMod11(helpString68);
                    }
                    helpString68 = String.Concat(helpString68, helpString69);
                }
            }
            returnStringCreateOCR = helpString68;
            return returnStringCreateOCR;
        }

        /// <summary>
        /// Joins the start fill, the three slots and the fill in the order FillPosition selects. It
        /// then cuts the result to the room left for check characters and, when CheckLength is set,
        /// appends the last digit of the final total length. Position 0 puts the fill last, 1 puts
        /// it right after the start fill, 2 after slot one and 3 after slot two; any other value
        /// leaves the joined string empty.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength,
            bool boolCheckModulus)
        {
            const bool booleanTrue = true;
            var returnStringGetOcrWoModCheck = "";
            short shortLengthOutput;
            short helpShort62;
            short helpShort61;
            short helpShort60;
            short helpShort59;
            if (intFillPosition == 0)
            {
                string[] strStatus = {strStart, ocrString1, ocrString2, ocrString3, strFill};
                returnStringGetOcrWoModCheck = String.Concat(strStatus);
            }
            else if (intFillPosition == 1)
            {
                string[] strStatus = {strStart, strFill, ocrString1, ocrString2, ocrString3};
                returnStringGetOcrWoModCheck = String.Concat(strStatus);
            }
            else if (intFillPosition == 2)
            {
                string[] strStatus = {strStart, ocrString1, strFill, ocrString2, ocrString3};
                returnStringGetOcrWoModCheck = String.Concat(strStatus);
            }
            else if (intFillPosition == 3)
            {
                string[] strStatus = {strStart, ocrString1, ocrString2, strFill, ocrString3};
                returnStringGetOcrWoModCheck = String.Concat(strStatus);
            }
            // Each check character takes one place from intLengthMax. It is a value parameter, so
            // the caller's maximum is unchanged. With LengthMax 12 and both checks on, the content
            // is cut to 10.
            if (boolCheckLength == booleanTrue)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            if (boolCheckModulus == booleanTrue)
            {
                intLengthMax = (short) (intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters, so whatever was placed last, fill or the
            // third slot, is lost first.
            if (returnStringGetOcrWoModCheck.Length > intLengthMax)
            {
                returnStringGetOcrWoModCheck = returnStringGetOcrWoModCheck.Substring(0, intLengthMax);
            }
            // The length digit counts the whole final string, including itself and any modulus
            // digit to come, and only its last decimal digit is kept. Example: 10 characters of
            // content with both checks give 12, so 2 is appended; 7 characters with only
            // CheckLength give 8.
            if (boolCheckLength == booleanTrue)
            {
                shortLengthOutput = (short) (returnStringGetOcrWoModCheck.Length + 1);
                if (boolCheckModulus == booleanTrue)
                {
                    shortLengthOutput = (short) (shortLengthOutput + 1);
                }
                // Each branch takes the last digit of a number with 1 to 5 digits. A short never
                // exceeds 32767, so the last branch is the highest one that can be reached.
                if (shortLengthOutput < 10)
                {
                    short helpLengthModulus = (shortLengthOutput);
                    returnStringGetOcrWoModCheck = String.Concat(returnStringGetOcrWoModCheck, helpLengthModulus.ToString());
                }
                else if (shortLengthOutput < 100)
                {
                    helpShort59 = (shortLengthOutput);
                    returnStringGetOcrWoModCheck = String.Concat(returnStringGetOcrWoModCheck, (helpShort59.ToString()).Substring(1, 1));
                }
                else if (shortLengthOutput < 1000)
                {
                    helpShort60 = (shortLengthOutput);
                    returnStringGetOcrWoModCheck = String.Concat(returnStringGetOcrWoModCheck, (helpShort60.ToString()).Substring(2, 1));
                }
                else if (shortLengthOutput < 10000)
                {
                    helpShort61 = (shortLengthOutput);
                    returnStringGetOcrWoModCheck = String.Concat(returnStringGetOcrWoModCheck, (helpShort61.ToString()).Substring(3, 1));
                }
                else if (shortLengthOutput < 100000)
                {
                    helpShort62 = (shortLengthOutput);
                    returnStringGetOcrWoModCheck = String.Concat(returnStringGetOcrWoModCheck, (helpShort62.ToString()).Substring(4, 1));
                }
            }
            return returnStringGetOcrWoModCheck;
        }

        #endregion

        /// <summary>
        /// Inserts one Log row with title, text, the current local time and the logged-in user's
        /// name, and returns the new row's identity as text. It returns an empty string when no row
        /// comes back or when SqlException is thrown.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            var connectionLogNew = new SqlConnection();
            string[] strStatus;
            SqlCommand sqlCommandLogNew;
            SqlDataReader sqlDataReaderLogNew;
            var connectionLogNew1 = ConnectToDatabase(databaseConnection2);
            string helpStringLogNew;
            string returnStringLogNew = "";
            DateTime nowDateTime;
            string helpStringLogNew1;
            try
            {
                sqlCommandLogNew = new SqlCommand();
                sqlCommandLogNew.Connection = connectionLogNew1;
                sqlCommandLogNew.CommandType = CommandType.Text;
                nowDateTime = DateTime.Now;
                var now = nowDateTime;
                helpStringLogNew = "";
                strStatus = new string[9];
                // Title and text go through ProperSqlString with the limits 50 and 99999 and are
                // placed between single quotes. The date comes from ConvertToSqlDateTime, and only
                // the user name is sent as a parameter.
                strStatus[0] = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('";
                strStatus[1] = ProperSqlString(title, 50);
                strStatus[2] = "', '";
                strStatus[3] = ProperSqlString(text, 99999);
                strStatus[4] = "', '";
                strStatus[5] = ConvertToSqlDateTime(nowDateTime);
                strStatus[6] = "', ";
                strStatus[7] = "@userName";
                // The trailing select returns @@identity, the last identity value generated in
                // this session, which is read back under the alias IdentityNo5.
                strStatus[8] = "); select @@identity as IdentityNo5";
                helpStringLogNew = String.Concat(strStatus);
                sqlCommandLogNew.CommandText = String.Format(helpStringLogNew, Name);
                // A null user name is sent as an empty string.
                sqlCommandLogNew.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                connectionLogNew1.Open();
                sqlDataReaderLogNew = sqlCommandLogNew.ExecuteReader();
                var helpStringLogNewReturn = "";
                if (sqlDataReaderLogNew.HasRows)
                {
                    sqlDataReaderLogNew.Read();
                    returnStringLogNew = sqlDataReaderLogNew["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                helpStringLogNew1 = "";
                return helpStringLogNew1;
            }
            finally
            {
                connectionLogNew1.Close();
            }
            return returnStringLogNew;
        }

        /// <summary>
        /// Returns the IDs of active customer groups, with sqlString appended after the Active
        /// filter and a space. The text must therefore be empty or a clause that can follow that
        /// filter, such as AND conditions or ORDER BY.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            var connectionGetCustomerGroup = new SqlConnection();
            string[] stringArrayIdReturn;
            int stringArrayIdReturnCounter;
            SqlCommand sqlCommandGetCustomerGroup;
            short helpShort83;
            SqlDataReader sqlDataReaderCustomerGroup;
            var connectionGetCustomerGroup1 = ConnectToDatabase(databaseConnection2);
            // The result starts as ten empty strings, and slots past the last row stay empty;
            // AddCustomerGroup treats the first empty slot as the end of the list. Example: three
            // matching rows give three IDs followed by seven empty strings.
            stringArrayIdReturn = new string[10];
            helpShort83 = 0;
            if (0 < stringArrayIdReturn.Length)
            {
                do
                {
                    stringArrayIdReturn[helpShort83] = "";
                    helpShort83 = (short) (helpShort83 + 1);
                }
                while (helpShort83 < stringArrayIdReturn.Length);
            }
            string helpStringGetCustomerGroup;
            string[] stringArrayIdReturn1;
            try
            {
                sqlCommandGetCustomerGroup = new SqlCommand();
                sqlCommandGetCustomerGroup.Connection = connectionGetCustomerGroup1;
                sqlCommandGetCustomerGroup.CommandType = CommandType.Text;
                helpStringGetCustomerGroup = "";
                helpStringGetCustomerGroup = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommandGetCustomerGroup.CommandText = String.Format(helpStringGetCustomerGroup, Name);
                connectionGetCustomerGroup1.Open();
                sqlDataReaderCustomerGroup = sqlCommandGetCustomerGroup.ExecuteReader();
                stringArrayIdReturnCounter = 0;
                if (sqlDataReaderCustomerGroup.HasRows)
                {
                    while (sqlDataReaderCustomerGroup.Read())
                    {
                        // Once every slot is used, IncreaseStringArray is called with 10 to get a
                        // larger array before the next ID is stored.
                        if (stringArrayIdReturnCounter >= stringArrayIdReturn.Length)
                        {
                            stringArrayIdReturn = IncreaseStringArray(stringArrayIdReturn, 10);
                        }
                        stringArrayIdReturn[stringArrayIdReturnCounter] = sqlDataReaderCustomerGroup["CustomerGroupID"].ToString();
                        stringArrayIdReturnCounter = stringArrayIdReturnCounter + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // The array filled so far is returned, possibly with fewer IDs than exist. The
                // caller receives no separate signal of the error.
                SqlExceptionError(ex);
                stringArrayIdReturn1 = stringArrayIdReturn;
                return stringArrayIdReturn1;
            }
            finally
            {
                connectionGetCustomerGroup1.Close();
            }
            return stringArrayIdReturn;
        }
        /// <summary>
        /// Looks up a group by exact name and returns the first ID read, -1 when no group has that
        /// name, and an empty string on SqlException. Both -1 and an empty string mean that no ID
        /// was obtained.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            var connectionCustomerGroupId = new SqlConnection();
            SqlCommand sqlCommandCustomerGroupId;
            SqlDataReader sqlDataReaderGroupId;
            string returnStringGroupId;
            var connectionCustomerGroupId1 = ConnectToDatabase(databaseConnection2);
            returnStringGroupId = "";
            string helpStringCustomerGroup;
            string helpStringCustomerGroup1;
            try
            {
                sqlCommandCustomerGroupId = new SqlCommand();
                sqlCommandCustomerGroupId.Connection = connectionCustomerGroupId1;
                sqlCommandCustomerGroupId.CommandType = CommandType.Text;
                helpStringCustomerGroup = "";
                helpStringCustomerGroup = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
                sqlCommandCustomerGroupId.CommandText = String.Format(helpStringCustomerGroup, Name);
                sqlCommandCustomerGroupId.Parameters.AddWithValue("@name", name ?? "");
                connectionCustomerGroupId1.Open();
                sqlDataReaderGroupId = sqlCommandCustomerGroupId.ExecuteReader();
                if (sqlDataReaderGroupId.HasRows)
                {
                    sqlDataReaderGroupId.Read();
                    returnStringGroupId = sqlDataReaderGroupId["CustomerGroupID"].ToString();
                }
                else
                {
                    returnStringGroupId = "-1";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                helpStringCustomerGroup1 = "";
                return helpStringCustomerGroup1;
            }
            finally
            {
                connectionCustomerGroupId1.Close();
            }
            return returnStringGroupId;
        }
        /// <summary>
        /// Links customerID to each group ID in order, either reactivating an existing
        /// CustomerGroupPost row or inserting a new active one, and writes an audit entry for the
        /// customer after each link. A null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                var connectionAddCustomerGroup = new SqlConnection();
                var connectionAddCustomerGroup1 = ConnectToDatabase(databaseConnection2);
                string[] strStatus;
                string[] strStatus1;
                var i = 0;
                // The loop stops at the end of the array or at the first empty ID, which matches
                // the padding from GetCustomerGroup. It does not run at all when customerID is
                // empty. Example: IDs 4, 9, empty, 7 link groups 4 and 9 only.
                while (i < customerGroupID.Length && (customerID != "" && customerGroupID[i] != ""))
                {
                    SqlCommand sqlCommandAddCustomer;
                    SqlCommand sqlCommandAddCustomerGroup;
                    SqlCommand sqlCommandAddCustomerGroup1;
                    SqlDataReader sqlDataReaderAddCustomerGroup;
                    SqlDataReader sqlDataReaderAddCustomerGroup1;
                    var existCustomerGroupPostId = "";
                    string helpStringAddCustomerGroup;
                    string helpStringAddCustomerGroup2;
                    string helpStringAddCustomerGroup3;
                    try
                    {
                        // Looks for an existing link between this group and this customer.
                        // existCustomerGroupPostId stays empty when none is found.
                        sqlCommandAddCustomer = new SqlCommand();
                        sqlCommandAddCustomer.Connection = connectionAddCustomerGroup1;
                        sqlCommandAddCustomer.CommandType = CommandType.Text;
                        helpStringAddCustomerGroup3 = "";
                        strStatus1 = new string[4];
                        strStatus1[0] = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE " +
                            " CustomerGroupID = ";
                        strStatus1[1] = "@customerGroupID";
                        strStatus1[2] = " AND CustomerID = ";
                        strStatus1[3] = "@customerID";
                        helpStringAddCustomerGroup3 = String.Concat(strStatus1);
                        sqlCommandAddCustomer.CommandText = String.Format(helpStringAddCustomerGroup3, Name);
                        // A null group ID or customer ID is sent as an empty string.
                        sqlCommandAddCustomer.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                        sqlCommandAddCustomer.Parameters.AddWithValue("@customerID", customerID ?? "");
                        connectionAddCustomerGroup1.Open();
                        sqlDataReaderAddCustomerGroup1 = sqlCommandAddCustomer.ExecuteReader();
                        if (sqlDataReaderAddCustomerGroup1.HasRows)
                        {
                            sqlDataReaderAddCustomerGroup1.Read();
                            existCustomerGroupPostId = sqlDataReaderAddCustomerGroup1["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // Any SqlException ends the loop, so later groups are skipped and no log
                        // entry is written for this one. The finally block still closes the
                        // connection first.
                        break;
                    }
                    finally
                    {
                        connectionAddCustomerGroup1.Close();
                    }
                    // With no link yet, a new row is inserted already marked active.
                    if (existCustomerGroupPostId == "")
                    {
                        try
                        {
                            sqlCommandAddCustomerGroup1 = new SqlCommand();
                            sqlCommandAddCustomerGroup1.Connection = connectionAddCustomerGroup1;
                            sqlCommandAddCustomerGroup1.CommandType = CommandType.Text;
                            helpStringAddCustomerGroup2 = "";
                            strStatus = new string[6];
                            strStatus[0] = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('";
                            strStatus[1] = "True', ";
                            strStatus[2] = "@customerGroupID";
                            strStatus[3] = ", ";
                            strStatus[4] = "@customerID";
                            strStatus[5] = "); select @@identity as IdentityNo6";
                            helpStringAddCustomerGroup2 = String.Concat(strStatus);
                            sqlCommandAddCustomerGroup1.CommandText = String.Format(helpStringAddCustomerGroup2, Name);
                            sqlCommandAddCustomerGroup1.Parameters.AddWithValue("@customerGroupID", customerGroupID[i] ?? "");
                            sqlCommandAddCustomerGroup1.Parameters.AddWithValue("@customerID", customerID ?? "");
                            connectionAddCustomerGroup1.Open();
                            sqlDataReaderAddCustomerGroup = sqlCommandAddCustomerGroup1.ExecuteReader();
                            var helpStringAddCustomerGroup4 = "";
                            if (sqlDataReaderAddCustomerGroup.HasRows)
                            {
                                sqlDataReaderAddCustomerGroup.Read();
                                helpStringAddCustomerGroup4 = sqlDataReaderAddCustomerGroup["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            connectionAddCustomerGroup1.Close();
                        }
                    }
                    else
                    {
                        // A link exists, so its Active flag is set to True whatever its current
                        // value, and no second row for the pair is created.
                        try
                        {
                            sqlCommandAddCustomerGroup = new SqlCommand();
                            sqlCommandAddCustomerGroup.Connection = connectionAddCustomerGroup1;
                            sqlCommandAddCustomerGroup.CommandType = CommandType.Text;
                            helpStringAddCustomerGroup = "";
                            helpStringAddCustomerGroup = "UPDATE CustomerGroupPost SET Active = 'True' WHERE " +
                                "CustomerGroupPostID = @customerGroupPostID";
                            sqlCommandAddCustomerGroup.CommandText = String.Format(helpStringAddCustomerGroup, Name);
                            sqlCommandAddCustomerGroup.Parameters.AddWithValue("@customerGroupPostID", existCustomerGroupPostId);
                            connectionAddCustomerGroup1.Open();
                            sqlCommandAddCustomerGroup.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            connectionAddCustomerGroup1.Close();
                        }
                    }
                    // Each handled group writes its own entry with the Update type and the
                    // Customer table. Linking three groups therefore writes three entries when the
                    // user's settings log that type.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    i++;
                }
            }
        }

        /// <summary>
        /// Writes one SqlTransactionLog row for a table and row ID when the logged-in user's
        /// settings ask for this transaction type, and returns the new identity as text. It returns
        /// an empty string both when logging is off for the type and on SqlException.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as -1.
            if (id == "")
            {
                id = "-1";
            }
            string[] strStatus;
            // The enum's numeric value picks the user flag: 1 to 10 map in turn to select,
            // multi-select, update, multi-update, insert, multi-insert, delete, multi-delete,
            // export and print. Any other value is always logged.
            var sqlTransactionTypeInt = Convert.ToInt16(sqlTransactionType);
            var logTransaction = true;
            if (sqlTransactionTypeInt == 1)
            {
                logTransaction = loggedInUser.LogSelect;
            }
            else if (sqlTransactionTypeInt == 2)
            {
                logTransaction = loggedInUser.LogMultiSelect;
            }
            else if (sqlTransactionTypeInt == 3)
            {
                logTransaction = loggedInUser.LogUpdate;
            }
            else if (sqlTransactionTypeInt == 4)
            {
                logTransaction = loggedInUser.LogMultiUpdate;
            }
            else if (sqlTransactionTypeInt == 5)
            {
                logTransaction = loggedInUser.LogInsert;
            }
            else if (sqlTransactionTypeInt == 6)
            {
                logTransaction = loggedInUser.LogMultiInsert;
            }
            else if (sqlTransactionTypeInt == 7)
            {
                logTransaction = loggedInUser.LogDelete;
            }
            else if (sqlTransactionTypeInt == 8)
            {
                logTransaction = loggedInUser.LogMultiDelete;
            }
            else if (sqlTransactionTypeInt == 9)
            {
                logTransaction = loggedInUser.LogExport;
            }
            else if (sqlTransactionTypeInt == 10)
            {
                logTransaction = loggedInUser.LogPrint;
            }
            // This is checked before any connection is made, so a type that is switched off causes
            // no database work.
            if (!logTransaction)
            {
                return "";
            }

            var connectionInsertLog = new SqlConnection();
            SqlCommand sqlCommandInsertLog;
            SqlDataReader sqlDataReaderInsertLog;
            var connectionInsertLog1 = ConnectToDatabase(databaseConnection2);
            string helpStringInsertLog;
            string returnStringInsertLog = "";
            string helpStringInsertLog1;
            try
            {
                sqlCommandInsertLog = new SqlCommand();
                sqlCommandInsertLog.Connection = connectionInsertLog1;
                sqlCommandInsertLog.CommandType = CommandType.Text;
                helpStringInsertLog = "";
                strStatus = new string[11];
                // Table name, table ID and user name are parameters. The type number and the
                // ConvertToSqlDateTime text are placed inside single quotes.
                strStatus[0] = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(";
                strStatus[1] = "@tableName";
                strStatus[2] = ", ";
                strStatus[3] = "@tableID";
                strStatus[4] = ", '";
                DateTime helpDateTime1;
                String helpString1;
                var helpInt7 = sqlTransactionTypeInt;
                strStatus[5] = helpInt7.ToString();
                strStatus[6] = "', '";
                helpDateTime1 = DateTime.Now;
                strStatus[7] = ConvertToSqlDateTime(helpDateTime1);
                strStatus[8] = "', ";
                strStatus[9] = "@userName";
                // The new row's identity comes back as IdentityNo7 through the same @@identity
                // select as the other inserts here.
                strStatus[10] = "); select @@identity as IdentityNo7";
                helpStringInsertLog = String.Concat(strStatus);
                sqlCommandInsertLog.CommandText = String.Format(helpStringInsertLog, Name);
                sqlCommandInsertLog.Parameters.AddWithValue("@tableName", table ?? "");
                sqlCommandInsertLog.Parameters.AddWithValue("@tableID", id ?? "");
                sqlCommandInsertLog.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                connectionInsertLog1.Open();
                sqlDataReaderInsertLog = sqlCommandInsertLog.ExecuteReader();
                helpString1 = "";
                if (sqlDataReaderInsertLog.HasRows)
                {
                    sqlDataReaderInsertLog.Read();
                    returnStringInsertLog = sqlDataReaderInsertLog["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                helpStringInsertLog1 = "";
                return helpStringInsertLog1;
            }
            finally
            {
                connectionInsertLog1.Close();
            }
            return returnStringInsertLog;
        }
    }
}
