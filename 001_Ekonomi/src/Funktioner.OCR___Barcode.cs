/*
 * Builds a numeric reference string for an invoice from up to three values: the bill number and
 * the customer's CustomerNumber and OrganisationNumber. It follows an OCRProfile chosen by the
 * customer's company and the invoice currency. XCreateOCR loads the customer row and then the
 * profile, normalises each value's length and places the values in slots one to three. It then
 * works out how much fill reaches the profile's minimum length and has GetOCRwoModCheck assemble
 * the string, cap it and append the length digit. Finally XCreateOCR appends the check digit from
 * GetLuhn or GetMod11. Both queries reuse one connection, opened and closed in turn.
 */
namespace Ekonomi
{
    using System;
    using System.Data.SqlClient;

    public partial class VerificationList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the finished string, or an empty string if either query raises a SqlException. A
        /// customer with no row leaves both customer values empty.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // enabled is always true, so each "== enabled" test below simply reads the flag.
            bool enabled = true;
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string customerNumber = "";
            string organisationNumber = "";
            try
            {
                SqlCommand customerCommand = new SqlCommand();
                customerCommand.Connection = connection;
                customerCommand.CommandType = System.Data.CommandType.Text;
                string customerSql = "";
                customerSql = @"SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                customerCommand.CommandText = string.Format(customerSql, Name);
                customerCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection.Open();
                SqlDataReader customerReader = customerCommand.ExecuteReader();
                if (customerReader.HasRows)
                {
                    customerReader.Read();
                    customerNumber = customerReader["CustomerNumber"].ToString();
                    organisationNumber = customerReader["OrganisationNumber"].ToString();
                }
            }
            catch (SqlException customerException)
            {
                SqlExceptionError(customerException);
                return "";
            }
            finally
            {
                connection.Close();
            }
            // These defaults stay in force when no active profile matches. They use only the bill
            // number, in slot one, with no fixed lengths and a length of 5 to 12 characters. The
            // zero fill goes after the values, and there is no length digit or check digit.
            bool customerNumberUsed = false;
            bool billNumberUsed = true;
            bool organisationNumberUsed = false;
            short customerNumberOrder = 0;
            short billNumberOrder = 1;
            short organisationNumberOrder = 0;
            bool customerNumberFixedLength = false;
            bool billNumberFixedLength = false;
            bool organisationNumberFixedLength = false;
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
                SqlCommand profileCommand = new SqlCommand();
                profileCommand.Connection = connection;
                profileCommand.CommandType = System.Data.CommandType.Text;
                string profileSql = "";
                // The joins pick a profile that is active itself, active for the customer's
                // company and active for the given currency. Only the first returned row is used.
                profileSql = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency AND Customer.CustomerID = @CustomerID AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                profileCommand.CommandText = string.Format(profileSql, Name);
                profileCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                profileCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection.Open();
                SqlDataReader profileReader = profileCommand.ExecuteReader();
                if (profileReader.HasRows)
                {
                    profileReader.Read();
                    // Each column is turned to text and parsed. A bit column renders as True or
                    // False, which Convert.ToBoolean accepts.
                    customerNumberUsed = System.Convert.ToBoolean(profileReader["CustomerNumber"].ToString());
                    billNumberUsed = System.Convert.ToBoolean(profileReader["BillNumber"].ToString());
                    organisationNumberUsed = System.Convert.ToBoolean(profileReader["OrganisationNumber"].ToString());
                    customerNumberOrder = System.Convert.ToInt16(profileReader["CustomerNumberOrder"].ToString());
                    billNumberOrder = System.Convert.ToInt16(profileReader["BillNumberOrder"].ToString());
                    organisationNumberOrder = System.Convert.ToInt16(profileReader["OrganisationNumberOrder"].ToString());
                    customerNumberFixedLength = System.Convert.ToBoolean(profileReader["CustomerNumberLength"].ToString());
                    billNumberFixedLength = System.Convert.ToBoolean(profileReader["BillNumberLength"].ToString());
                    organisationNumberFixedLength = System.Convert.ToBoolean(profileReader["OrganisationNumberLength"].ToString());
                    customerNumberLength = System.Convert.ToInt16(profileReader["CustomerNumberLengthInt"].ToString());
                    billNumberLength = System.Convert.ToInt16(profileReader["BillNumberLengthInt"].ToString());
                    organisationNumberLength = System.Convert.ToInt16(profileReader["OrganisationNumberLengthInt"].ToString());
                    lengthMin = System.Convert.ToInt16(profileReader["LengthMin"].ToString());
                    lengthMax = System.Convert.ToInt16(profileReader["LengthMax"].ToString());
                    startFill = profileReader["StartFill"].ToString();
                    fill = profileReader["Fill"].ToString();
                    fillPosition = System.Convert.ToInt16(profileReader["FillPosition"].ToString());
                    fillRandom = System.Convert.ToBoolean(profileReader["FillRandom"].ToString());
                    checkLength = System.Convert.ToBoolean(profileReader["CheckLength"].ToString());
                    checkModulus = System.Convert.ToBoolean(profileReader["CheckModulus"].ToString());
                    modulus = System.Convert.ToInt16(profileReader["Modulus"].ToString());
                }
            }
            catch (SqlException profileException)
            {
                SqlExceptionError(profileException);
                return "";
            }
            finally
            {
                connection.Close();
            }
            string first;
            string second;
            string third;
            first = "";
            second = "";
            third = "";
            // With a fixed length, a value keeps its rightmost characters or is left-padded with
            // zeros. For length 5, "1234567" becomes "34567" and "42" becomes "00042".
            if (customerNumberFixedLength == enabled)
            {
                if (customerNumber.Length > customerNumberLength)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLength, (int)customerNumberLength);
                }
                else if (customerNumber.Length < customerNumberLength)
                {
                    short count;
                    string zeros = "";
                    for (count = 0; count < customerNumberLength - customerNumber.Length; count = (short)(count + 1))
                    {
                        zeros += "0";
                    }
                    customerNumber = zeros + customerNumber;
                }
            }
            if (billNumberFixedLength == enabled)
            {
                if (billNumber.Length > billNumberLength)
                {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLength, (int)billNumberLength);
                }
                else if (billNumber.Length < billNumberLength)
                {
                    short count;
                    string zeros = "";
                    for (count = 0; count < billNumberLength - billNumber.Length; count = (short)(count + 1))
                    {
                        zeros += "0";
                    }
                    billNumber = zeros + billNumber;
                }
            }
            if (organisationNumberFixedLength == enabled)
            {
                if (organisationNumber.Length > organisationNumberLength)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLength, (int)organisationNumberLength);
                }
                else if (organisationNumber.Length < organisationNumberLength)
                {
                    short count;
                    string zeros = "";
                    for (count = 0; count < organisationNumberLength - organisationNumber.Length; count = (short)(count + 1))
                    {
                        zeros += "0";
                    }
                    organisationNumber = zeros + organisationNumber;
                }
            }
            // Slot one takes the first enabled value whose order is 1, checked in customer, bill,
            // organisation order, and slots two and three work the same way. A slot with no
            // matching value stays empty, and when two values share an order only the earlier one
            // in that check order is used.
            if (customerNumberUsed == enabled && customerNumberOrder == 1)
            {
                first = customerNumber;
            }
            else if (billNumberUsed == enabled && billNumberOrder == 1)
            {
                first = billNumber;
            }
            else if (organisationNumberUsed == enabled && organisationNumberOrder == 1)
            {
                first = organisationNumber;
            }
            if (customerNumberUsed == enabled && customerNumberOrder == 2)
            {
                second = customerNumber;
            }
            else if (billNumberUsed == enabled && billNumberOrder == 2)
            {
                second = billNumber;
            }
            else if (organisationNumberUsed == enabled && organisationNumberOrder == 2)
            {
                second = organisationNumber;
            }
            if (customerNumberUsed == enabled && customerNumberOrder == 3)
            {
                third = customerNumber;
            }
            else if (billNumberUsed == enabled && billNumberOrder == 3)
            {
                third = billNumber;
            }
            else if (organisationNumberUsed == enabled && organisationNumberOrder == 3)
            {
                third = organisationNumber;
            }
            // Each slot passes through GetIntFromString and is dropped entirely when
            // CheckIntString rejects the result.
            first = GetIntFromString(first);
            second = GetIntFromString(second);
            third = GetIntFromString(third);
            if (!CheckIntString(first))
            {
                first = "";
            }
            if (!CheckIntString(second))
            {
                second = "";
            }
            if (!CheckIntString(third))
            {
                third = "";
            }
            // Only slots that survived the checks count toward the length; contentLength adds
            // StartFill, which is never filtered.
            int partsLength = second.Length + third.Length + first.Length;
            short contentLength = (short)(startFill.Length + partsLength);
            short checkDigits = 0;
            // One position is reserved for the length digit and one for the check digit, each only
            // when its profile flag is set.
            checkDigits = (short)(Convert.ToInt16(checkLength == enabled));
            if (checkModulus == enabled)
            {
                checkDigits = (short)(checkDigits + 1);
            }
            // Fill makes up the gap to lengthMin. Take lengthMin 10, no StartFill, a five-digit
            // bill number and both checks on: 10 - (2 + 5) gives three fill characters. A zero or
            // negative gap means no fill at all.
            short fillLength = (short)(lengthMin - (short)(checkDigits + contentLength));
            if (fillLength > 0)
            {
                if (!fillRandom)
                {
                    // A fixed fill is cut to its first fillLength characters, or padded on the
                    // right with zeros if the profile's Fill is shorter. With the default fill,
                    // the example above gets "000".
                    if (fillLength > fill.Length)
                    {
                        while (fill.Length < fillLength)
                        {
                            fill += "0";
                        }
                    }
                    else
                    {
                        fill = fill.Substring(0, (int)fillLength);
                    }
                }
                else
                {
                    fill = "";
                    short position;
                    // A random fill takes one randNum.Next(0, 9) result for each needed position.
                    for (position = 0; position < fillLength; position = (short)(position + 1))
                    {
                        int randomDigit = randNum.Next(0, 9);
                        fill += randomDigit.ToString();
                    }
                }
            }
            else
            {
                fill = "";
            }
            // GetOCRwoModCheck handles the length cap and the length digit. The check digit is
            // added only here, so when checkModulus is set the returned string is one character
            // short of its final length.
            string ocr = GetOCRwoModCheck(startFill, first, second, third, lengthMax, fill, fillPosition, checkLength, checkModulus);
            if (checkModulus == enabled)
            {
                // Modulus 0 appends GetLuhn's result and modulus 1 appends GetMod11's result. Any
                // other value appends nothing.
                if (modulus == 0)
                {
                    ocr += GetLuhn(ocr);
                }
                else if (modulus == 1)
                {
                    string checkDigit = GetMod11(ocr);
                    // When GetMod11 answers X, one digit is changed and the check digit is
                    // computed again instead of appending X. With fill present, the last fill
                    // digit is raised by one, with 9 wrapping to 0 because a result above 9 is
                    // multiplied by zero. The whole string is then rebuilt from its parts.
                    if (checkDigit == "X")
                    {
                        if (fill.Length > 0)
                        {
                            short lastFillDigit = (short)(Convert.ToInt16(fill.Substring(fill.Length - 1, 1)) + 1);
                            lastFillDigit = (short)(Convert.ToInt16(lastFillDigit <= 9) * lastFillDigit);
                            fill = fill.Substring(0, fill.Length - 1) + lastFillDigit.ToString();
                            ocr = GetOCRwoModCheck(startFill, first, second, third, lengthMax, fill, fillPosition, checkLength, true);
                        }
                        else
                        {
                            // Without fill, the character three from the end is raised the same
                            // way and the last two characters are kept, so "123457" becomes
                            // "123557". The new GetMod11 result is appended as it comes.
                            short changedDigit = (short)(Convert.ToInt16(ocr.Substring(ocr.Length - 3, 1)) + 1);
                            changedDigit = (short)(Convert.ToInt16(changedDigit <= 9) * changedDigit);
                            ocr = ocr.Substring(0, ocr.Length - 3) + changedDigit.ToString() + ocr.Substring(ocr.Length - 2, 2);
                        }
                        checkDigit = GetMod11(ocr);
                    }
                    ocr += checkDigit;
                }
            }
            return ocr;
        }

        /// <summary>
        /// Joins StartFill, the three slots and the fill, and cuts the result to the maximum length
        /// less the reserved check positions. It appends the length digit when boolCheckLength is
        /// set. The fill goes at the end for position 0, after StartFill for 1, after the first
        /// slot for 2 and after the second slot for 3. Any other position leaves the joined string
        /// empty.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
        {
            bool enabled = true;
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
            if (boolCheckLength == enabled)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            if (boolCheckModulus == enabled)
            {
                intLengthMax = (short)(intLengthMax - 1);
            }
            // Truncation keeps the leftmost characters. With lengthMax 12 and both checks on, 10
            // characters are allowed, so a 13-character join keeps its first 10.
            if (ocr.Length > intLengthMax)
            {
                ocr = ocr.Substring(0, (int)intLengthMax);
            }
            if (boolCheckLength == enabled)
            {
                // The counted length includes the length digit itself and, when set, the check
                // digit still to come, and only its last decimal digit is appended. A 10-character
                // string with both checks on gives a total of 12, so "2" is appended.
                short totalLength = (short)(ocr.Length + 1);
                if (boolCheckModulus == enabled)
                {
                    totalLength = (short)(totalLength + 1);
                }
                if (totalLength < 10)
                {
                    ocr += totalLength.ToString();
                }
                else if (totalLength < 100)
                {
                    ocr = ocr + totalLength.ToString().Substring(1, 1);
                }
                else if (totalLength < 1000)
                {
                    ocr = ocr + totalLength.ToString().Substring(2, 1);
                }
                else if (totalLength < 10000)
                {
                    ocr = ocr + totalLength.ToString().Substring(3, 1);
                }
                else if (totalLength < 100000)
                {
                    ocr = ocr + totalLength.ToString().Substring(4, 1);
                }
            }
            return ocr;
        }
    }
}
