/*
 * Builds OCR payment reference strings for invoices, writes general and per-change log rows, and
 * reads customer groups and links customers to them, all through the database reached via
 * databaseConnection2. XCreateOCR reads the customer's numbers and the OCR profile that matches
 * the currency and the customer's company. It pads or trims each part, places the parts in up to
 * three slots and sizes a fill, then calls GetOCRwoModCheck to assemble and cap the string before
 * appending a Luhn or Mod11 check digit. GetCustomerGroup returns group IDs in an array padded
 * with empty strings, and AddCustomerGroup reads such an array up to its first empty entry,
 * linking or reactivating each group and logging each change through InsertLogEntry. On a
 * SqlException the database methods report through SqlExceptionError and stop, most of them
 * returning an empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
   public partial class PrintCustomerLabels : System.Windows.Forms.Form
   {
      /// <summary>
      /// Returns the OCR reference for one bill, or "" if either database read fails. The customer
      /// number and organisation number come from the Customer row, and the layout rules come from
      /// the matching OCRProfile row. When no profile matches, the defaults below are used.
      /// </summary>
      string XCreateOCR(string billNumber, string currency, string customerID)
      {
         // Get OCR customer number
         bool boolYes = true;
         SqlConnection myConnection = new SqlConnection();
         // One connection serves both reads. It is opened just before each query and closed in
         // each finally block, so every Open follows a Close.
         SqlConnection sqlControl = ConnectToDatabase(databaseConnection2);

         SqlDataReader myReader;
         // Both stay empty when no Customer row matches, so those parts add nothing unless length
         // adjustment later pads them with zeros.
         string customerNumber = "";
         string organisationNumber = "";

         try
         {
            SqlCommand myCommand0 = new SqlCommand();
            myCommand0.Connection = sqlControl;
            myCommand0.CommandType = CommandType.Text;

            string sqlString0 = "";
            sqlString0 = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @customerID";
            // The SQL text has no format items, so string.Format returns it unchanged.
            myCommand0.CommandText = string.Format(sqlString0, this.Name);
            myCommand0.Parameters.AddWithValue("@customerID", customerID ?? "");
            sqlControl.Open();
            myReader = myCommand0.ExecuteReader();
            // Only the first row is read; any further rows are ignored.
            if (myReader.HasRows)
            {
               myReader.Read();
               customerNumber = myReader["CustomerNumber"].ToString();
               organisationNumber = myReader["OrganisationNumber"].ToString();
            }
         }
         catch (SqlException exsql)
         {
            SqlExceptionError(exsql);
            return "";
         }
         finally
         {
            sqlControl.Close();
         }

         // These defaults apply when no profile row matches: only the bill number is used, in slot
         // 1, with no length adjustment, a minimum of 5 and a maximum of 12 characters, zero fill
         // after the parts, and no length or check digit.
         bool ocrCalCustomerNumber = false; // General
         bool ocrCalBillNumber = true; // General
         bool ocrCalOrganisationNumber = false; // General
         short ocrCalCustomerNumberOrder = 0; // General
         short ocrCalBillNumberOrder = 1; // General
         short ocrCalOrganisationNumberOrder = 0; // General
         bool ocrCalCustomerNumberLength = false; // General
         bool ocrCalBillNumberLength = false; // General
         bool ocrCalOrganisationNumberLength = false; // General
         short ocrCalCustomerNumberInt = 5; // General
         short ocrCalBillNumberInt = 5; // General
         short ocrCalOrganisationNumberInt = 5; // General
         short ocrCalLengthMin = 5; // General
         short ocrCalLengthMax = 12; // General
         string ocrCalStrStart = "";
         // OCR start character(s)
         string ocrCalStrFill = "000000000000000";
         // OCR fill character(s)
         short ocrCalFillPosition = 0; // OCR fill position: 0=fill is added after generated string, 1=fill is added before generated string, 2 and 3=fill is added between generated strings
         bool ocrCalFillRandom = false; // OCR fill random or user selected characters
         bool ocrCalCheckLength = false;
         // OCR string check length: True=include length in string, False=do not include length in string   
         bool ocrCalCheckModulus = false;
         // OCR string check modulus: True=include check number in string, False=do not include check number in string  
         short ocrCalModulus = 0; // OCR string modulus type: 0=Luhn, 1=Mod11

         string customerNumberString = "";
         string billNumberString = "";
         string organisationNumberString = "";

         try
         {
            SqlCommand myCommand1 = new SqlCommand();
            myCommand1.Connection = sqlControl;
            myCommand1.CommandType = CommandType.Text;

            string sqlString1 = "";
            // A profile qualifies only when it is active, actively linked to the customer's
            // company and actively enabled for the given currency; if several qualify, the first
            // row returned is used.
            sqlString1 =
               "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus "
               + "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer " + "WHERE " +
               "OCRProfile.Active = 'True' AND " + "OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND " +
               "OCRProfileCompany.Active = 'True' AND " + "OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND " +
               "OCRProfileCurrency.Active = 'True' AND " + "OCRProfileCurrency.Currency = @currency AND " +
               "Customer.CustomerID = @customerID AND " +
               "Customer.CompanyID = OCRProfileCompany.CompanyID";
            myCommand1.CommandText = string.Format(sqlString1, this.Name);
            myCommand1.Parameters.AddWithValue("@currency", currency ?? "");
            myCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
            sqlControl.Open();
            myReader = myCommand1.ExecuteReader();
            if (myReader.HasRows)
            {
               myReader.Read();
               // Convert.ToBoolean and Convert.ToInt16 throw FormatException on text they cannot
               // parse, and that exception is not caught by the SqlException handler.
               ocrCalCustomerNumber = Convert.ToBoolean(myReader["CustomerNumber"].ToString());
               ocrCalBillNumber = Convert.ToBoolean(myReader["BillNumber"].ToString());
               ocrCalOrganisationNumber = Convert.ToBoolean(myReader["OrganisationNumber"].ToString());
               ocrCalCustomerNumberOrder = Convert.ToInt16(myReader["CustomerNumberOrder"].ToString());
               ocrCalBillNumberOrder = Convert.ToInt16(myReader["BillNumberOrder"].ToString());
               ocrCalOrganisationNumberOrder = Convert.ToInt16(myReader["OrganisationNumberOrder"].ToString());
               ocrCalCustomerNumberLength = Convert.ToBoolean(myReader["CustomerNumberLength"].ToString());
               ocrCalBillNumberLength = Convert.ToBoolean(myReader["BillNumberLength"].ToString());
               ocrCalOrganisationNumberLength = Convert.ToBoolean(myReader["OrganisationNumberLength"].ToString());
               ocrCalCustomerNumberInt = Convert.ToInt16(myReader["CustomerNumberLengthInt"].ToString());
               ocrCalBillNumberInt = Convert.ToInt16(myReader["BillNumberLengthInt"].ToString());
               ocrCalOrganisationNumberInt = Convert.ToInt16(myReader["OrganisationNumberLengthInt"].ToString());
               ocrCalLengthMin = Convert.ToInt16(myReader["LengthMin"].ToString());
               ocrCalLengthMax = Convert.ToInt16(myReader["LengthMax"].ToString());
               ocrCalStrStart = myReader["StartFill"].ToString();
               ocrCalStrFill = myReader["Fill"].ToString();
               ocrCalFillPosition = Convert.ToInt16(myReader["FillPosition"].ToString());
               ocrCalFillRandom = Convert.ToBoolean(myReader["FillRandom"].ToString());
               ocrCalCheckLength = Convert.ToBoolean(myReader["CheckLength"].ToString());
               ocrCalCheckModulus = Convert.ToBoolean(myReader["CheckModulus"].ToString());
               ocrCalModulus = Convert.ToInt16(myReader["Modulus"].ToString());
            }
         }
         catch (SqlException exsql)
         {
            SqlExceptionError(exsql);
            return "";
         }
         finally
         {
            sqlControl.Close();
         }

         // Adjust the individual ocr values depending on value of ocrCalCustomerNumberLength, ocrCalBillNumberLength and ocrCalOrganisationNumberLength
         customerNumberString = "";
         billNumberString = "";
         organisationNumberString = "";
         // With length adjustment on, the number is cut to its rightmost digits or left-padded
         // with zeros. For example, with a length of 5, "1234567" becomes "34567" and "123"
         // becomes "00123".
         if (ocrCalCustomerNumberLength == boolYes) // Make adjustments to customer number value 
         {
            if (customerNumber.Length > ocrCalCustomerNumberInt)
            {
               customerNumber = customerNumber.Substring((customerNumber.Length - ocrCalCustomerNumberInt),
                  (int) ocrCalCustomerNumberInt);
            }
            else if (customerNumber.Length < ocrCalCustomerNumberInt)
            {
               string strTemp1 = "";
               short i1 = 0;
               // The guard is needed because a do-while body runs at least once, which would add a
               // zero even when no padding is missing.
               if (i1 < (ocrCalCustomerNumberInt - customerNumber.Length))
               {
                  do
                  {
                     strTemp1 = strTemp1 + "0";
                     i1 = (short) (i1 + 1);
                  } while (i1 < (ocrCalCustomerNumberInt - customerNumber.Length));
               }

               customerNumber = strTemp1 + customerNumber;
            }
         }

         if (ocrCalBillNumberLength == boolYes) // Make adjustments to bill number value 
         {
            if (billNumber.Length > ocrCalBillNumberInt)
            {
               billNumber = billNumber.Substring((billNumber.Length - ocrCalBillNumberInt),
                  (int) ocrCalBillNumberInt);
            }
            else if (billNumber.Length < ocrCalBillNumberInt)
            {
               string strTemp1 = "";
               short i1 = 0;
               if (i1 < (ocrCalBillNumberInt - billNumber.Length))
               {
                  do
                  {
                     strTemp1 = strTemp1 + "0";
                     i1 = (short) (i1 + 1);
                  } while (i1 < (ocrCalBillNumberInt - billNumber.Length));
               }

               billNumber = strTemp1 + billNumber;
            }
         }

         if (ocrCalOrganisationNumberLength == boolYes) // Make adjustments to organisation number value
         {
            if (organisationNumber.Length > ocrCalOrganisationNumberInt)
            {
               organisationNumber = organisationNumber.Substring((organisationNumber.Length - ocrCalOrganisationNumberInt),
                  (int) ocrCalOrganisationNumberInt);
            }
            else if (organisationNumber.Length < ocrCalOrganisationNumberInt)
            {
               string strTemp1 = "";
               short i1 = 0;
               if (i1 < (ocrCalOrganisationNumberInt - organisationNumber.Length))
               {
                  do
                  {
                     strTemp1 = strTemp1 + "0";
                     i1 = (short) (i1 + 1);
                  } while (i1 < (ocrCalOrganisationNumberInt - organisationNumber.Length));
               }

               organisationNumber = strTemp1 + organisationNumber;
            }
         }

         // Get the x values to use from the setup and get the numbers according to those x values positions
         if (ocrCalCustomerNumber == boolYes && ocrCalCustomerNumberOrder == 1)
         {
            customerNumberString = customerNumber;
         }

         else
         {
            if (ocrCalBillNumber == boolYes && ocrCalBillNumberOrder == 1)
            {
               customerNumberString = billNumber;
            }

            else if (ocrCalOrganisationNumber == boolYes && ocrCalOrganisationNumberOrder == 1)
            {
               customerNumberString = organisationNumber;
            }
         }

         if (ocrCalCustomerNumber == boolYes && ocrCalCustomerNumberOrder == 2)
         {
            billNumberString = customerNumber;
         }

         else
         {
            if (ocrCalBillNumber == boolYes && ocrCalBillNumberOrder == 2)
            {
               billNumberString = billNumber;
            }

            else if (ocrCalOrganisationNumber == boolYes && ocrCalOrganisationNumberOrder == 2)
            {
               billNumberString = organisationNumber;
            }
         }

         if (ocrCalCustomerNumber == boolYes && ocrCalCustomerNumberOrder == 3)
         {
            organisationNumberString = customerNumber;
         }

         else
         {
            if (ocrCalBillNumber == boolYes && ocrCalBillNumberOrder == 3)
            {
               organisationNumberString = billNumber;
            }

            else if (ocrCalOrganisationNumber == boolYes && ocrCalOrganisationNumberOrder == 3)
            {
               organisationNumberString = organisationNumber;
            }
         }


         // Remove unwanted characters from strings
         customerNumberString = GetIntFromString(customerNumberString);
         billNumberString = GetIntFromString(billNumberString);
         organisationNumberString = GetIntFromString(organisationNumberString);
         if (CheckIntString(customerNumberString) == false)
         {
            customerNumberString = "";
         }

         if (CheckIntString(billNumberString) == false)
         {
            billNumberString = "";
         }

         if (CheckIntString(organisationNumberString) == false)
         {
            organisationNumberString = "";
         }

         // Adjust length of string to fit ocr string, start fill, fill and check fill
         short strStringLength =
            (short) (billNumberString.Length + organisationNumberString.Length + customerNumberString.Length);
         short filllength = (short) (ocrCalStrStart.Length + strStringLength);
         short wantedocrlength = 0;
         // Each enabled check character, the length digit and the modulus digit, takes one
         // position that the fill must leave free.
         if (ocrCalCheckLength == boolYes)
         {
            wantedocrlength = (short) (wantedocrlength + 1);
         }

         if (ocrCalCheckModulus == boolYes)
         {
            wantedocrlength = (short) (wantedocrlength + 1);
         }

         // The fill brings the result up to the minimum length. For example, with LengthMin 10, no
         // start text, five slot digits and both checks on, this gives 10 - (2 + 5) = 3 fill
         // characters.
         short fillstringlength = (short) (ocrCalLengthMin - (wantedocrlength + filllength));
         if (fillstringlength > 0)
         {
            // Random fill builds a new string of fillstringlength digits, each taken from
            // randNum.Next(0, 9), and discards the profile's fill text.
            if (ocrCalFillRandom)
            {
               ocrCalStrFill = "";
               short i7 = 0;
               if (0 < fillstringlength)
               {
                  do
                  {
                     int rndnum = randNum.Next(0, 9);
                     ocrCalStrFill = ocrCalStrFill + rndnum.ToString();
                     i7 = (short) (i7 + 1);
                  } while (i7 < (fillstringlength));
               }
            }
            else if (fillstringlength > ocrCalStrFill.Length)
            {
               // A profile fill shorter than needed is extended with zeros on the right; the else
               // branch cuts a longer fill down to the needed length from its start.
               short fillMissing = (short) (fillstringlength - ocrCalStrFill.Length);
               short i6 = 0;
               if (0 < fillMissing)
               {
                  do
                  {
                     ocrCalStrFill = ocrCalStrFill + "0";
                     i6 = (short) (i6 + 1);
                  } while (i6 < fillMissing);
               }
            }
            else
            {
               ocrCalStrFill = ocrCalStrFill.Substring(0, fillstringlength);
            }
         }
         else
         {
            // When the parts already reach the minimum length, no fill is added at all.
            ocrCalStrFill = "";
         }

         // Assembles start text, slots and fill, caps the length while reserving room for the
         // enabled check characters, and appends the length digit if that is on.
         string ocrString = GetOCRwoModCheck(ocrCalStrStart, customerNumberString,
            organisationNumberString, billNumberString,
            ocrCalLengthMax, ocrCalStrFill, ocrCalFillPosition, ocrCalCheckLength, ocrCalCheckModulus);

         // Add modulus step (has to occur after length staep)
         if (ocrCalCheckModulus == boolYes)
         {
            if (ocrCalModulus == 0) // Luhn
            {
               // The Luhn digit goes last, after the length digit. In the example above, "12345" +
               // "000" + length digit "0" gives "123450000", and its Luhn digit makes ten
               // characters.
               ocrString = ocrString + GetLuhn(ocrString);
            }
            else if (ocrCalModulus == 1) // Mod11
            {
               string strMod11 = GetMod11(ocrString);

               // "X" is the Mod11 result that cannot be written as a single digit, so the string
               // is changed once and the check is computed again.
               if (strMod11 == "X")
               {
                  if (ocrCalStrFill.Length > 0)
                  {
                     // A Mod11 result of "X" is not a digit, so the last fill digit is stepped by
                     // one (9 wraps to 0) and the string is rebuilt, changing the check digit, which
                     // is computed again below.
                     // Convert.ToInt16 throws if the last fill character is not a digit.
                     short fs = (short) (Convert.ToInt16(ocrCalStrFill.Substring(ocrCalStrFill.Length - 1, 1)) + 1);
                     if (fs > 9)
                     {
                        fs = 0;
                     }

                     ocrCalStrFill = ocrCalStrFill.Substring(0, ocrCalStrFill.Length - 1) + fs;
                     ocrString = GetOCRwoModCheck(ocrCalStrStart, customerNumberString,
                        organisationNumberString,
                        billNumberString, ocrCalLengthMax, ocrCalStrFill, ocrCalFillPosition, ocrCalCheckLength,
                        true);
                  }
                  else
                  {
                     // Without fill, the character three from the end is stepped by one, with 9
                     // wrapping to 0, and the last two characters are kept. For example, "123456"
                     // becomes "123556". Convert.ToInt16 throws if that character is not a digit.
                     short s1 = (short) (Convert.ToInt16(ocrString.Substring(ocrString.Length - 3, 1)) + 1);
                     if (s1 > 9)
                     {
                        s1 = 0;
                     }

                     ocrString = ocrString.Substring(0, ocrString.Length - 3) + s1 +
                                 ocrString.Substring(ocrString.Length - 2, 2);
                  }
                  // The check is recomputed only once, and whatever it returns is appended on the
                  // next line.
                  strMod11 = GetMod11(ocrString);
               }

               ocrString = ocrString + strMod11;
            }
         }

         // Return/dispaly the generated value
         return ocrString;
      }

      /// <summary>
      /// Joins the start text, three parts and fill in the order set by intFillPosition, then
      /// limits the length. The limit leaves one position for each enabled check character, and
      /// when length checking is on the method appends the last digit of the final total length.
      /// </summary>
      string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3,
         short intLengthMax, string strFill, short intFillPosition,
         bool boolCheckLength, bool boolCheckModulus)
      {
         bool boolYes = true;
         string strReturn = "";

         // Position 0 puts fill after the parts, 1 before them, 2 after the first part and 3 after
         // the second. The start text is always first, and any other value leaves the body empty.
         if (intFillPosition == 0)
         {
            strReturn = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
         }
         else if (intFillPosition == 1)
         {
            strReturn = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
         }
         else if (intFillPosition == 2)
         {
            strReturn = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
         }
         else if (intFillPosition == 3)
         {
            strReturn = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
         }

         if (boolCheckLength == boolYes)
         {
            // intLengthMax is a local copy, so reserving positions here does not change the
            // caller's value.
            intLengthMax = (short) (intLengthMax - 1);
         }

         if (boolCheckModulus == boolYes)
         {
            intLengthMax = (short) (intLengthMax - 1);
         }

         // Truncation keeps the leftmost characters, so trailing parts or fill are lost first.
         if (strReturn.Length > intLengthMax)
         {
            strReturn = strReturn.Substring(0, intLengthMax);
         }

         if (boolCheckLength == boolYes)
         {
            // svalue is the final length, counting this length digit and, if enabled, the check
            // digit added later by the caller. Only its last digit is appended. For example, a
            // 10-character body with both checks on gives 12, so "2" is appended.
            short svalue = (short) (strReturn.Length + 1);
            if (boolCheckModulus == boolYes)
            {
               svalue = (short) (svalue + 1);
            }

            if (svalue < 10)
            {
               strReturn = strReturn + svalue;
            }
            else if (svalue < 100)
            {
               strReturn = strReturn + svalue.ToString().Substring(1, 1);
            }
            else if (svalue < 1000)
            {
               strReturn = strReturn + svalue.ToString().Substring(2, 1);
            }
            else if (svalue < 10000)
            {
               strReturn = strReturn + svalue.ToString().Substring(3, 1);
            }
            else if (svalue < 100000)
            {
               strReturn = strReturn + svalue.ToString().Substring(4, 1);
            }
         }

         return strReturn;
      }

      /// <summary>
      /// Inserts one Log row with the current time and logged-in user, and returns its new identity
      /// as text, or "" on a SqlException or when no row is returned.
      /// </summary>
      string LogSaveNew(string title, string text)
      {
         SqlConnection sqlControl0 = new SqlConnection();
         SqlConnection sqlControl = ConnectToDatabase(databaseConnection2);

         string sqlString;
         SqlCommand myCommand;
         SqlDataReader myReader;
         string logId = "";
         try
         {
            myCommand = new SqlCommand();
            myCommand.Connection = sqlControl;
            myCommand.CommandType = CommandType.Text;

            DateTime dateTemp = DateTime.Now;
            string titleValue = title ?? "";
            // Title is cut to 50 characters and text to 99999, so overlong input is stored
            // shortened rather than rejected.
            if (titleValue.Length > 50)
            {
               titleValue = titleValue.Substring(0, 50);
            }

            string textValue = text ?? "";
            if (textValue.Length > 99999)
            {
               textValue = textValue.Substring(0, 99999);
            }

            sqlString = "";
            // The creation date is written into the SQL as a quoted literal from
            // ConvertToSqlDateTime, while title, text and user name go in as parameters. The
            // trailing select returns the new ID under the name IdentityNo5.
            sqlString = "INSERT INTO [Log] (" + "[Title]," + "[Text]," + "[DateCreated]," + "[UserCreated]" +
                        ") VALUES(" + "@title, " + "@text, " + "'" + ConvertToSqlDateTime(dateTemp) +
                        "', " + "@userName" + "); " + "select @@identity as IdentityNo5";
            myCommand.CommandText = string.Format(sqlString, this.Name);
            myCommand.Parameters.AddWithValue("@title", titleValue);
            myCommand.Parameters.AddWithValue("@text", textValue);
            myCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
            sqlControl.Open();
            myReader = myCommand.ExecuteReader();
            if (myReader.HasRows)
            {
               myReader.Read();
               logId = myReader["IdentityNo5"].ToString();
            }
         }
         catch (SqlException exsql)
         {
            SqlExceptionError(exsql);
            return "";
         }
         finally
         {
            sqlControl.Close();
         }

         return logId;
      }

      /// <summary>
      /// Returns the IDs of active customer groups. The caller's sqlString is appended right after
      /// the Active condition, so it must continue that WHERE clause, for example with an AND
      /// condition or an ORDER BY. Any braces in it are read by string.Format as format items.
      /// </summary>
      string[] GetCustomerGroup(string sqlString)
      {
         SqlConnection sqlControl0 = new SqlConnection();
         SqlConnection sqlControl = ConnectToDatabase(databaseConnection2);
         // Get all fields
         string[] strReturn = new string[10];
         short i0 = 0;
         // All slots start as "" rather than null, so unused entries act as the end marker that
         // AddCustomerGroup stops on.
         if (0 < strReturn.Length)
         {
            do
            {
               strReturn[i0] = "";
               i0 = (short) (i0 + 1);
            } while (i0 < strReturn.Length);
         }

         try
         {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = sqlControl;
            myCommand.CommandType = CommandType.Text;

            string sqlString0 = "";
            sqlString0 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
            myCommand.CommandText = string.Format(sqlString0, this.Name);
            sqlControl.Open();
            SqlDataReader myReader = myCommand.ExecuteReader();
            int i1 = 0;
            if (myReader.HasRows)
            {
               while (myReader.Read())
               {
                  // When the array is full, it is grown through IncreaseStringArray with 10 before
                  // the next ID is stored, so any number of rows fits.
                  if (i1 >= strReturn.Length)
                  {
                     strReturn = IncreaseStringArray(strReturn, 10);
                  }

                  strReturn[i1] = myReader["CustomerGroupID"].ToString();
                  ++i1;
               }
            }
         }
         catch (SqlException exsql)
         {
            SqlExceptionError(exsql);
            // On error the IDs read so far are returned, followed by empty entries, rather than an
            // empty array.
            return strReturn;
         }
         finally
         {
            sqlControl.Close();
         }

         return strReturn;
      }

      /// <summary>
      /// Looks up a CustomerGroupID by customer group name. It returns "-1" when no customer group
      /// matches and "" on a database error, so callers can tell the two apart.
      /// </summary>
      string GetCustomerGroupID(string name)
      {
         SqlConnection sqlControl0 = new SqlConnection();
         SqlConnection sqlControl = ConnectToDatabase(databaseConnection2);
         // Get all fields
         string strReturn = "";
         try
         {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = sqlControl;
            myCommand.CommandType = CommandType.Text;

            string sqlString0 = "";
            sqlString0 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @name";
            myCommand.CommandText = string.Format(sqlString0, this.Name);
            myCommand.Parameters.AddWithValue("@name", name ?? "");
            sqlControl.Open();
            SqlDataReader myReader = myCommand.ExecuteReader();
            // If several groups share the name, the first row returned is used.
            if (myReader.HasRows)
            {
               myReader.Read();
               strReturn = myReader["CustomerGroupID"].ToString();
            }
            else
            {
               strReturn = "-1";
            }
         }
         catch (SqlException exsql)
         {
            SqlExceptionError(exsql);
            return "";
         }
         finally
         {
            sqlControl.Close();
         }

         return strReturn;
      }

      /// <summary>
      /// Links the customer to each group ID in the array, creating a CustomerGroupPost row or
      /// reactivating an existing one, and logs each one as an update of the customer. A null array
      /// does nothing.
      /// </summary>
      void AddCustomerGroup(string[] customerGroupID, string customerID)
      {
         if (customerGroupID != null)
         {
            SqlConnection sqlControl0 = new SqlConnection();
            SqlConnection sqlControl = ConnectToDatabase(databaseConnection2);
            int i10 = 0;
            // The loop ends at the end of the array, at the first empty group ID, or at once if
            // customerID is "". This matches the empty-string padding of GetCustomerGroup.
            while (i10 < customerGroupID.Length && customerID != "" && customerGroupID[i10] != "")
            {
               string customerGroupPostID = "";
               try
               {
                  SqlCommand myCommand0 = new SqlCommand();
                  myCommand0.Connection = sqlControl;
                  myCommand0.CommandType = CommandType.Text;
                  string sqlString0 = "";
                  sqlString0 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @customerGroupID AND " +
                               "CustomerID = @customerID";
                  myCommand0.CommandText = string.Format(sqlString0, this.Name);
                  myCommand0.Parameters.AddWithValue("@customerGroupID", customerGroupID[i10] ?? "");
                  myCommand0.Parameters.AddWithValue("@customerID", customerID ?? "");
                  sqlControl.Open();
                  SqlDataReader myReader0 = myCommand0.ExecuteReader();
                  if (myReader0.HasRows)
                  {
                     myReader0.Read();
                     customerGroupPostID = myReader0["CustomerGroupPostID"].ToString();
                  }
               }
               catch (SqlException exsql)
               {
                  SqlExceptionError(exsql);
                  // A failed lookup ends the whole loop, so later groups are not linked and this
                  // group gets no log entry.
                  break;
               }
               finally
               {
                  sqlControl.Close();
               }

               // An empty ID means no link row exists yet, so a new active row is inserted.
               // Otherwise the existing row is set active again, which avoids a duplicate link for
               // the same group and customer.
               if (customerGroupPostID == "")
               {
                  try
                  {
                     SqlCommand myCommand1 = new SqlCommand();
                     myCommand1.Connection = sqlControl;
                     myCommand1.CommandType = CommandType.Text;

                     string sqlString1 = "";
                     sqlString1 = "INSERT INTO [CustomerGroupPost] (" + "[Active]," + "[CustomerGroupID]," +
                                  "[CustomerID]" + ") VALUES(" + "'True', " + "@customerGroupID, " +
                                  "@customerID" + "); " +
                                  "select @@identity as IdentityNo6";
                     myCommand1.CommandText = string.Format(sqlString1, this.Name);
                     myCommand1.Parameters.AddWithValue("@customerGroupID", customerGroupID[i10] ?? "");
                     myCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
                     sqlControl.Open();
                     SqlDataReader myReader1 = myCommand1.ExecuteReader();

                     string lastID = "";
                     if (myReader1.HasRows)
                     {
                        myReader1.Read();
                        lastID = myReader1["IdentityNo6"].ToString();
                     }
                  }
                  catch (SqlException exsql)
                  {
                     SqlExceptionError(exsql);
                     break;
                  }
                  finally
                  {
                     sqlControl.Close();
                  }
               }
               else
               {
                  try
                  {
                     SqlCommand myCommand2 = new SqlCommand();
                     myCommand2.Connection = sqlControl;
                     myCommand2.CommandType = CommandType.Text;

                     string sqlString2 = "";
                     sqlString2 = "UPDATE CustomerGroupPost SET " + "Active = 'True'" +
                                  " WHERE CustomerGroupPostID = @customerGroupPostID";
                     myCommand2.CommandText = string.Format(sqlString2, this.Name);
                     myCommand2.Parameters.AddWithValue("@customerGroupPostID", customerGroupPostID);
                     sqlControl.Open();
                     int rows = myCommand2.ExecuteNonQuery();
                  }
                  catch (SqlException exsql)
                  {
                     SqlExceptionError(exsql);
                     // As with the other failures, this break skips the log entry and all
                     // remaining groups.
                     break;
                  }
                  finally
                  {
                     sqlControl.Close();
                  }
               }

               // Runs once per group processed, whether the link was inserted or reactivated, and
               // always records an Update on the Customer table with the customer's ID.
               InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
               i10 = i10 + 1;
            }
         }
      }

      /// <summary>
      /// Writes a SqlTransactionLog row for a table and row ID when the logged-in user's settings
      /// enable logging for that transaction type. Returns the new log ID, or "" when logging is
      /// off for the type or the insert fails.
      /// </summary>
      string InsertLogEntry(System.Enum sqlTransactionType, string table, string id)
      {
         // An empty ID is stored as "-1", so every log row has a table ID.
         if (id == "")
         {
            id = "-1";
         }

         // Convert.ToInt16 on an enum value gives its underlying number, which is compared against
         // each SqlTransactionType below and stored in the log.
         short stt = Convert.ToInt16(sqlTransactionType);
         // Each listed type is skipped when the user's matching flag is off. A type not listed
         // here is logged whatever the flags are.
         if (stt == (short) SqlTransactionType.Select && !loggedInUser.LogSelect ||
             stt == (short) SqlTransactionType.MultiSelect && !loggedInUser.LogMultiSelect ||
             stt == (short) SqlTransactionType.Update && !loggedInUser.LogUpdate ||
             stt == (short) SqlTransactionType.MultiUpdate && !loggedInUser.LogMultiUpdate ||
             stt == (short) SqlTransactionType.Insert && !loggedInUser.LogInsert ||
             stt == (short) SqlTransactionType.MultiInsert && !loggedInUser.LogMultiInsert ||
             stt == (short) SqlTransactionType.Delete && !loggedInUser.LogDelete ||
             stt == (short) SqlTransactionType.MultiDelete && !loggedInUser.LogMultiDelete ||
             stt == (short) SqlTransactionType.SelectAndExport && !loggedInUser.LogExport ||
             stt == (short) SqlTransactionType.SelectAndPrint && !loggedInUser.LogPrint)
         {
            return "";
         }

         SqlConnection sqlControl0 = new SqlConnection();
         SqlConnection sqlControl = ConnectToDatabase(databaseConnection2);

         string sqlString;
         SqlCommand myCommand;
         SqlDataReader myReader;
         string sqlTransactionLogID = "";

         try
         {
            myCommand = new SqlCommand();
            myCommand.Connection = sqlControl;
            myCommand.CommandType = CommandType.Text;

            sqlString = "";
            // The transaction type number and the current time are written into the SQL as quoted
            // literals; table name, ID and user name are parameters. The trailing select returns
            // the new ID under the name IdentityNo7.
            sqlString = "INSERT INTO [SqlTransactionLog] (" + "[TableName]," + "[TableID]," +
                        "[SqlTransactionType]," + "[DateTime]," + "[UserName]" + ") VALUES(" + "@tableName, " +
                        "@tableID, " + "'" + stt + "', " + "'" +
                        ConvertToSqlDateTime(DateTime.Now) + "', " + "@userName" +
                        "); select @@identity as IdentityNo7";
            myCommand.CommandText = string.Format(sqlString, this.Name);
            myCommand.Parameters.AddWithValue("@tableName", table ?? "");
            myCommand.Parameters.AddWithValue("@tableID", id ?? "");
            myCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
            sqlControl.Open();
            myReader = myCommand.ExecuteReader();
            if (myReader.HasRows)
            {
               myReader.Read();
               sqlTransactionLogID = myReader["IdentityNo7"].ToString();
            }
         }
         catch (SqlException exsql)
         {
            SqlExceptionError(exsql);
            return "";
         }
         finally
         {
            sqlControl.Close();
         }

         return sqlTransactionLogID;
      }
   }
}
