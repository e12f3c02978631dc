/*
 * Builds OCR payment reference strings from a customer's data and a configurable OCR profile, and
 * also writes general log rows, looks up customer groups, links customers to groups and records
 * per-user transaction logs. XCreateOCR reads the customer's numbers and the matching OCRProfile
 * row, fixes part lengths, picks the part order, works out fill, and hands the pieces to
 * GetOCRwoModCheck before adding a Luhn or mod-11 check digit. GetCustomerGroup returns group IDs
 * padded with empty strings, and AddCustomerGroup stops at the first empty entry, so the two are
 * meant to be used together. Each database method opens and closes its own connection from
 * databaseConnection2, shows SQL errors through SqlExceptionError, and returns an empty or partial
 * result instead of throwing.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Company : Form
    {
        #region Excel

        /// <summary>
        /// Returns the OCR reference for one bill, or "" when either database read fails with a
        /// SqlException. With no matching profile row the defaults below apply: only the bill
        /// number is used, first in order, no length fixing, a minimum length of 5 and a maximum of
        /// 12, zero fill at the end and no check digits, so bill "42" becomes "42000".
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID)
        {
            // Every flag test below compares against this value, so "== active" simply means the
            // flag is true.
            bool active = true;

            // Both numbers stay "" when no customer row matches, and an empty part adds nothing to
            // the reference.
            string customerNumber = "";
            string organisationNumber = "";

            #region SqlData Customer
            System.Data.SqlClient.SqlConnection dbcon = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                dbcmd.Connection = dbcon;
                dbcmd.CommandType = System.Data.CommandType.Text;

                string SqlString = "";
                SqlString = "SELECT  CustomerNumber, OrganisationNumber" +
                            " FROM Customer WHERE CustomerID = @CustomerID";
                // The query has no format placeholders, so string.Format leaves the text
                // unchanged, and the customer ID is passed only as a parameter.
                dbcmd.CommandText = string.Format(SqlString, this.Name);
                dbcmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                dbcon.Open();

                System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();
                // Only the first row is read, so if several rows share a CustomerID the first one
                // returned wins.
                if (dr.HasRows)
                {
                    dr.Read();
                    customerNumber = dr["CustomerNumber"].ToString();
                    organisationNumber = dr["OrganisationNumber"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally { dbcon.Close(); }
            #endregion

            #region OCRProfile
            // These defaults are kept whenever no active profile matches the customer's company
            // and the currency.
            bool ocrActiveCustomerNumber = false;
            bool ocrActiveBillNumber = true;
            bool ocrActiveOrganisationNr = false;
            int ocrOrderCustomerNumber = 0;
            int ocrOrderBillNumber = 1;
            int ocrOrderOrganisationNr = 0;
            bool ocrLengthCustomerNumber = false;
            bool ocrLengthBillNumber = false;
            bool ocrLengthOrganisationNr = false;
            int ocrLengthCustomerNumberInt = 5;
            int ocrLengthBillNumberInt = 5;
            int ocrLengthOrganisationNrInt = 5;
            int ocrLengthMin = 5;
            short ocrLengthMax = 12;
            string ocrStartFill = "";
            string ocrFill = "000000000000000"; ;
            short ocrFillPosition = 0;
            bool ocrFillRandom = false;
            bool ocrCheckLength = false;
            bool ocrCheckModulus = false;
            int ocrModulus = 0;


            #region read from database
            // The same connection object is reused; it was closed in the previous finally block
            // and is opened again below.
            try
            {
                System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                dbcmd.Connection = dbcon;
                dbcmd.CommandType = System.Data.CommandType.Text;

                string SqlString = ""; string[] strBuilder = new string[5];
                SqlString = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber" + 
                                ",OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder" + 
                                ",OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength" + 
                                ",OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt" + 
                                ",OCRProfile.LengthMin,OCRProfile.LengthMax" +
                                ",OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom" + 
                                ",OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus" +
                                " FROM OCRProfile" +
                                ", OCRProfileCompany" + 
                                ", OCRProfileCurrency" + 
                                ", Customer WHERE ";

                // Only slots 0 to 3 are filled, and String.Concat treats the null slot 4 as empty,
                // so the query is the SELECT followed by the three join conditions.
                strBuilder[0] = SqlString.ToString();
                // Profile, company link and currency link must all be active, and the comma joins
                // in FROM are tied together here and through Customer.CompanyID, so a profile is
                // chosen by the customer's company together with the requested currency.
                strBuilder[1] = "OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency";
                strBuilder[2] = " AND Customer.CustomerID = @CustomerID";
                strBuilder[3] = " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                SqlString = String.Concat(strBuilder);
                                
                dbcmd.CommandText = string.Format(SqlString, this.Name);
                dbcmd.Parameters.AddWithValue("@Currency", currency ?? "");
                dbcmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                dbcon.Open();

                System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();

                if (dr.HasRows)
                {
                    // Only the first matching profile is used. Each column is read as text and
                    // converted, and only SqlException is caught, so a value that cannot be parsed
                    // as a boolean or a short propagates to the caller.
                    dr.Read();
                    ocrActiveCustomerNumber = Convert.ToBoolean(dr["CustomerNumber"].ToString());
                    ocrActiveBillNumber = Convert.ToBoolean(dr["BillNumber"].ToString());
                    ocrActiveOrganisationNr = Convert.ToBoolean(dr["OrganisationNumber"].ToString());
                    ocrOrderCustomerNumber = Convert.ToInt16(dr["CustomerNumberOrder"].ToString());
                    ocrOrderBillNumber = Convert.ToInt16(dr["BillNumberOrder"].ToString());
                    ocrOrderOrganisationNr = Convert.ToInt16(dr["OrganisationNumberOrder"].ToString());
                    ocrLengthCustomerNumber = Convert.ToBoolean(dr["CustomerNumberLength"].ToString());
                    ocrLengthBillNumber = Convert.ToBoolean(dr["BillNumberLength"].ToString());
                    ocrLengthOrganisationNr = Convert.ToBoolean(dr["OrganisationNumberLength"].ToString());
                    ocrLengthCustomerNumberInt = Convert.ToInt16(dr["CustomerNumberLengthInt"].ToString());
                    ocrLengthBillNumberInt = Convert.ToInt16(dr["BillNumberLengthInt"].ToString());
                    ocrLengthOrganisationNrInt = Convert.ToInt16(dr["OrganisationNumberLengthInt"].ToString());
                    ocrLengthMin = Convert.ToInt16(dr["LengthMin"].ToString());
                    ocrLengthMax = Convert.ToInt16(dr["LengthMax"].ToString());
                    ocrStartFill = dr["StartFill"].ToString();
                    ocrFill = dr["Fill"].ToString();
                    ocrFillPosition = Convert.ToInt16(dr["FillPosition"].ToString());
                    ocrFillRandom = Convert.ToBoolean(dr["FillRandom"].ToString());
                    ocrCheckLength = Convert.ToBoolean(dr["CheckLength"].ToString());
                    ocrCheckModulus = Convert.ToBoolean(dr["CheckModulus"].ToString());
                    ocrModulus = Convert.ToInt16(dr["Modulus"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally { dbcon.Close(); }
            #endregion
            #endregion

            #region Create String
            string tmpstr;
            string OCRstring2 = "";
            string OCRstring1 = "";
            string OCRstring3 = "";
            string OCRstringStart = "";

            tmpstr = "";

            // When length fixing is on, a part keeps its rightmost N characters if it is too long
            // and is left-padded with zeros if it is too short. With N = 5, "1234567" becomes
            // "34567" and "42" becomes "00042".
            if (ocrLengthCustomerNumber == active)
            {
                if (customerNumber.Length > ocrLengthCustomerNumberInt)
                {
                    customerNumber = customerNumber.Substring(customerNumber.Length - ocrLengthCustomerNumberInt, ocrLengthCustomerNumberInt);
                }
                else
                {
                    if (customerNumber.Length < ocrLengthCustomerNumberInt)
                    {
                        string tmp = "";
                        short i;
                        // This check can only be true here, because the enclosing branch already
                        // requires the part to be shorter than the target length.
                        if (0 < ocrLengthCustomerNumberInt - customerNumber.Length)
                        {
                            for (i = 0; i < ocrLengthCustomerNumberInt - customerNumber.Length;)
                            {
                                tmp = tmp + "0";
                                i = Convert.ToInt16(i + 1);
                            }
                        }
                        customerNumber = tmp + customerNumber;
                    }
                }
            }

            if (ocrLengthBillNumber == active)
            {
                if (billNumber.Length > ocrLengthBillNumberInt)
                {
                    billNumber = billNumber.Substring(billNumber.Length - ocrLengthBillNumberInt, ocrLengthBillNumberInt);
                }
                else
                {
                    if (billNumber.Length < ocrLengthBillNumberInt)
                    {
                        string tmp = "";
                        short i;
                        if (0 < ocrLengthBillNumberInt - billNumber.Length)
                        {
                            for (i = 0; i < ocrLengthBillNumberInt - billNumber.Length;)
                            {
                                tmp = tmp + "0";
                                i = Convert.ToInt16(i + 1);
                            }
                        }
                        billNumber = tmp + billNumber;
                    }
                }
            }

            if (ocrLengthOrganisationNr == active)
            {
                if (organisationNumber.Length > ocrLengthOrganisationNrInt)
                {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - ocrLengthOrganisationNrInt, ocrLengthOrganisationNrInt);
                }
                else
                {
                    if (organisationNumber.Length < ocrLengthOrganisationNrInt)
                    {
                        string tmp = "";
                        short i;
                        if (0 < ocrLengthOrganisationNrInt - organisationNumber.Length)
                        {
                            for (i = 0; i < ocrLengthOrganisationNrInt - organisationNumber.Length;)
                            {
                                tmp = tmp + "0";
                                i = Convert.ToInt16(i + 1);
                            }
                        }
                        organisationNumber = tmp + organisationNumber;
                    }
                }
            }


            // OCRstring2 holds the part whose order is 1 and is passed first to GetOCRwoModCheck,
            // before OCRstring1 (order 2) and OCRstring3 (order 3). If two active parts share an
            // order, customer number wins over bill number, and bill number wins over organisation
            // number.
            if (ocrActiveCustomerNumber == active && ocrOrderCustomerNumber == 1)
            {
                OCRstring2 = customerNumber;
            }
            else if (ocrActiveBillNumber == active && ocrOrderBillNumber == 1)
            {
                OCRstring2 = billNumber;
            }
            else if (ocrActiveOrganisationNr == active && ocrOrderOrganisationNr == 1)
            {
                OCRstring2 = organisationNumber;
            }

            if (ocrActiveCustomerNumber == active && ocrOrderCustomerNumber == 2)
            {
                OCRstring1 = customerNumber;
            }
            else if (ocrActiveBillNumber == active && ocrOrderBillNumber == 2)
            {
                OCRstring1 = billNumber;
            }
            else if (ocrActiveOrganisationNr == active && ocrOrderOrganisationNr == 2)
            {
                OCRstring1 = organisationNumber;
            }

            if (ocrActiveCustomerNumber == active && ocrOrderCustomerNumber == 3)
            {
                OCRstring3 = customerNumber;
            }
            else if (ocrActiveBillNumber == active && ocrOrderBillNumber == 3)
            {
                OCRstring3 = billNumber;
            }
            else if (ocrActiveOrganisationNr == active && ocrOrderOrganisationNr == 3)
            {
                OCRstring3 = organisationNumber;
            }

            // Each part goes through GetIntFromString and is dropped entirely when CheckIntString
            // rejects the result, so a rejected part contributes nothing to the length or the
            // reference.
            OCRstring2 = this.GetIntFromString(OCRstring2);
            OCRstring1 = this.GetIntFromString(OCRstring1);
            OCRstring3 = this.GetIntFromString(OCRstring3); 
            if (!(this.CheckIntString(OCRstring2)))
            {
                OCRstring2 = "";
            }
            if (!(this.CheckIntString(OCRstring1)))
            {
                OCRstring1 = "";
            }
            if (!(this.CheckIntString(OCRstring3)))
            {
                OCRstring3 = "";
            }
            // The fill needed is the minimum length minus the start fill, the parts and one slot
            // for each enabled check digit. For example, with no start fill, a 5-digit bill, both
            // checks on and LengthMin 10, ocrRest = 10 - (2 + 5) = 3.
            int ocrLength = OCRstring1.Length + OCRstring3.Length + OCRstring2.Length;
            short tmpInt = Convert.ToInt16(ocrStartFill.Length + ocrLength);
            short checkLength = 0;
            if (ocrCheckLength == active)
            {
                checkLength = 1;
            }
            if (ocrCheckModulus == active)
            {
                checkLength = Convert.ToInt16(checkLength + 1);
            }
            short ocrRest = Convert.ToInt16(ocrLengthMin - (checkLength + tmpInt));
            if (ocrRest > 0)
            {
                // Fixed fill is cut to exactly ocrRest characters, or extended with zeros when it
                // is shorter. In the example above the default zero fill is cut to "000".
                if (ocrFillRandom == false)
                {
                    if (ocrRest > ocrFill.Length)
                    {
                        int fillCount = ocrRest - ocrFill.Length;
                        for (int i = 0; i < fillCount;)
                        {
                            ocrFill = ocrFill + "0";
                            i = Convert.ToInt16(i + 1);
                        }
                    }
                    else
                    {
                        ocrFill = ocrFill.Substring(0, ocrRest);
                    }
                }
                else
                {
                    ocrFill = "";
                    // Random fill builds ocrRest digits from randNum.Next(0, 9), which returns 0
                    // through 8 because the upper bound is exclusive.
                    for (short i = 0; i < ocrRest;)
                    {
                        int imax = randNum.Next(0, 9);
                        ocrFill = ocrFill + imax;
                        i = Convert.ToInt16(i + 1);
                    }
                }
            }
            else
            {
                // When the parts already reach the minimum length, no fill is used at any
                // position.
                ocrFill = "";
            }
            // The order-1 part goes in the first part slot; GetOCRwoModCheck also trims to
            // LengthMax and appends the length digit while keeping room for the check digit.
            tmpstr = GetOCRwoModCheck(ocrStartFill, OCRstring2, OCRstring1, OCRstring3, ocrLengthMax, ocrFill, ocrFillPosition, ocrCheckLength, ocrCheckModulus);
            #region check
            if (ocrCheckModulus == active)
            {
                if (ocrModulus == 0)
                {
                    // Modulus 0 appends the GetLuhn result to the finished body.
                    tmpstr = tmpstr + GetLuhn(tmpstr);
                }
                else if (ocrModulus == 1)
                {
                    // Modulus 1 uses GetMod11, and an "X" result triggers one adjustment of the
                    // body before the check digit is computed again.
                    string mod11 = GetMod11(tmpstr);
                    if (mod11 == "X")
                    {
                        // The last fill digit is raised by one, and 9 wraps to 0. The body is then
                        // rebuilt so that trimming and the length digit are applied again.
                        if (ocrFill.Length > 0)
                        {
                            short fi = Convert.ToInt16(Convert.ToInt16(ocrFill.Substring(ocrFill.Length - 1, 1)) + 1);
                            fi = Convert.ToInt16(fi <= 9 ? fi : 0);
                            tmpInt = fi;
                            ocrFill = ocrFill.Substring(0, ocrFill.Length - 1) + tmpInt;
                            tmpstr = GetOCRwoModCheck(ocrStartFill, OCRstring2, OCRstring1, OCRstring3, ocrLengthMax, ocrFill, ocrFillPosition, ocrCheckLength, true);
                        }
                        else
                        {
                            // With no fill, the character third from the end is raised by one
                            // instead, and the last two characters are kept unchanged. This needs
                            // a body of at least three characters.
                            short fi = Convert.ToInt16(Convert.ToInt16(tmpstr.Substring(tmpstr.Length - 3, 1)) + 1);
                            fi = Convert.ToInt16(fi <= 9 ? fi : 0);
                            tmpInt = fi;
                            tmpstr = tmpstr.Substring(0, tmpstr.Length - 3) + tmpInt + tmpstr.Substring(tmpstr.Length - 2, 2);
                        }
                        mod11 = GetMod11(tmpstr);
                    }
                    // The check result is appended even when the second GetMod11 call returns "X"
                    // again.
                    tmpstr = tmpstr + mod11;
                }
            }
            #endregion
            #endregion
            return tmpstr;
        }

        #region Functions
        /// <summary>
        /// Joins the start fill, the three parts and the fill, then trims the result and appends
        /// the length digit. intFillPosition 0 puts the fill last, 1 before the first part, 2 after
        /// the first part and 3 after the second part. Any other value leaves the body empty.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, Int16 intLengthMax, string strFill, Int16 intFillPosition, [MarshalAs(UnmanagedType.U1)] bool boolCheckLength, [MarshalAs(UnmanagedType.U1)] bool boolCheckModulus)
        {
            bool active = true;

            string ocrString5 = "";
            if (intFillPosition == 0)
            {
                ocrString5 = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            }
            else if (intFillPosition == 1)
            {
                ocrString5 = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 2)
            {
                ocrString5 = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            }
            else if (intFillPosition == 3)
            {
                ocrString5 = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            // One character of LengthMax is kept back for each check digit, so the final reference
            // including check digits never exceeds LengthMax.
            if (boolCheckLength == active)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }
            if (boolCheckModulus == active)
            {
                intLengthMax = Convert.ToInt16(intLengthMax - 1);
            }

            // Trimming keeps the leftmost characters, so the trailing fill or the last parts are
            // cut first.
            if (ocrString5.Length > intLengthMax)
            {
                ocrString5 = ocrString5.Substring(0, intLengthMax);
            }

            // The length digit is the last digit of the full final length, counting itself and the
            // modulus digit when enabled. A 10-character body with both checks gives 12, so "2" is
            // appended.
            if (boolCheckLength == active)
            {
                short i = Convert.ToInt16(ocrString5.Length + 1);
                if (boolCheckModulus == active)
                {
                    i = Convert.ToInt16(i + 1);
                }
                // Each branch takes the last digit of the decimal text of i, whatever its width;
                // for example 105 appends "5".
                if (i < 10)
                {
                    short tmp = i;
                    ocrString5 = ocrString5 + tmp;
                }
                else if (i < 100)
                {
                    short tmp = i;
                    ocrString5 = ocrString5 + tmp.ToString().Substring(1, 1);
                }
                else if (i < 1000)
                {
                    short tmp = i;
                    ocrString5 = ocrString5 + tmp.ToString().Substring(2, 1);
                }
                else if (i < 10000)
                {
                    short tmp = i;
                    ocrString5 = ocrString5 + tmp.ToString().Substring(3, 1);
                }
                else if (i < 100000)
                {
                    short tmp = i;
                    ocrString5 = ocrString5 + tmp.ToString().Substring(4, 1);
                }
            }
            return ocrString5;
        }
        #endregion
        #endregion
        #region Log
        /// <summary>
        /// Inserts one Log row stamped with the current time and the logged-in user, and returns
        /// its new identity as text, or "" on a SQL error or when no identity row comes back.
        /// </summary>
        private string LogSaveNew(string title, string text)
        {
            string logID = "";

            System.Data.SqlClient.SqlConnection dbcon = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                dbcmd.Connection = dbcon;
                dbcmd.CommandType = System.Data.CommandType.Text;

                DateTime dtDateTime = DateTime.Now;
                DateTime tmp = dtDateTime;
                string SqlString = "";
                
                SqlString = "INSERT INTO [Log] " +
                    "([Title],[Text],[DateCreated],[UserCreated]) VALUES(" +
                    "@Title, " +
                    "@Text, " +
                    "@DateCreated, " +
                    "@UserCreated" +
                    "); select @@identity as IdentityNo5";

                dbcmd.CommandText = string.Format(SqlString, this.Name);
                // Title is cut to 50 characters and text to 99999, and LimitLength turns null into
                // "".
                dbcmd.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                dbcmd.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                dbcmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtDateTime) ?? "");
                dbcmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                dbcon.Open();

                System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();

                string logType = "";
                if (dr.HasRows)
                {
                    dr.Read();
                    // @@identity comes from the second statement in the batch, which is why
                    // ExecuteReader is used for an insert.
                    logID = dr["IdentityNo5"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally { dbcon.Close(); }
            return logID;
        }

        /// <summary>
        /// Returns "" for null and otherwise the first maxLength characters; LimitLength("abcdef",
        /// 3) gives "abc".
        /// </summary>
        private static string LimitLength(string value, int maxLength)
        {
            if (value == null) { return ""; }
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }
        #endregion Log
        #region CustomerGroup
        /// <summary>
        /// Returns the IDs of active customer groups in an array of at least 10 slots, with unused
        /// slots set to "". The caller's text is appended right after the Active filter, so it must
        /// continue the WHERE clause, for example with an AND condition or an ORDER BY.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            System.Data.SqlClient.SqlConnection dbcon = ConnectToDatabase(databaseConnection2);
            string[] customerGroupID = new string[10];
            for (Int16 i = 0; i < customerGroupID.Length; i++)
            {
                customerGroupID[i] = "";
            }

            try
            {
                System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                dbcmd.Connection = dbcon;
                dbcmd.CommandType = System.Data.CommandType.Text;

                string SqlString = "";
                SqlString = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " +
                             sqlString;
                dbcmd.CommandText = string.Format(SqlString, this.Name);
                dbcon.Open();
                
                System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();

                int index = 0;
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // When all slots are used, the array is grown by 10 through
                        // IncreaseStringArray before the next ID is stored, so no row is dropped.
                        if (index >= customerGroupID.Length)
                        {
                            customerGroupID = IncreaseStringArray(customerGroupID, 10);
                        }
                        customerGroupID[index] = dr["CustomerGroupID"].ToString();
                        index = index + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                // On a SQL error, the IDs read so far are returned, padded with "" as usual.
                return customerGroupID;
            }
            finally { dbcon.Close(); }

            return customerGroupID;
        }
        #endregion CustomerGroup
        #region Company
        /// <summary>
        /// Returns the ID of the first group with this exact name, "-1" when none matches, and ""
        /// when the query fails. Callers must tell those last two apart.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            System.Data.SqlClient.SqlConnection dbcon = ConnectToDatabase(databaseConnection2);
            string tmp = "";
            try
            {
                System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                dbcmd.Connection = dbcon;
                dbcmd.CommandType = System.Data.CommandType.Text;

                string SqlString = "";
                SqlString = "SELECT CustomerGroupID FROM CustomerGroup" +
                            " WHERE Name = @Name";

                dbcmd.CommandText = string.Format(SqlString, this.Name);
                dbcmd.Parameters.AddWithValue("@Name", name ?? "");

                dbcon.Open();

                System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    tmp = dr["CustomerGroupID"].ToString();
                }
                else
                {
                    tmp = "-1";
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally { dbcon.Close(); }
            return tmp;

        }
        #endregion Company
        #region CustomerGroupPost
        /// <summary>
        /// For each group ID, in order, this makes sure the customer has an active
        /// CustomerGroupPost row. It updates an existing row or inserts a new one, then writes an
        /// Update entry to the transaction log for the customer.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                System.Data.SqlClient.SqlConnection dbcon = ConnectToDatabase(databaseConnection2);

                int ind = 0;
                // The loop stops at the first "" entry, which matches the padding from
                // GetCustomerGroup, and it does nothing when customerID is "" or the array is
                // empty.
                while (customerGroupID.Length != 0 &&
                       customerID != "" &&
                       ind < customerGroupID.Length &&
                       customerGroupID[ind] != "")
                {
                    #region SqlData CustomerGroupPost
                    string ID = "";
                    // Looks for an existing link for this group and customer. ID stays "" when
                    // there is none, and that choice decides between insert and update below.
                    try
                    {
                        System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                        dbcmd.Connection = dbcon;
                        dbcmd.CommandType = System.Data.CommandType.Text;

                        string SqlString = "";
                        string[] strBuilder = new string[5];
                        strBuilder[0] = "SELECT CustomerGroupPostID" +
                                                    " FROM CustomerGroupPost WHERE ";
                        strBuilder[1] = " CustomerGroupID = @CustomerGroupID";
                        strBuilder[2] = " AND CustomerID = @CustomerID";
                        strBuilder[3] = "";
                        SqlString = String.Concat(strBuilder);

                        dbcmd.CommandText = string.Format(SqlString, this.Name);
                        dbcmd.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[ind] ?? "");
                        dbcmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        dbcon.Open();

                        System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();

                        if (dr.HasRows)
                        {
                            dr.Read();
                            ID = dr["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // Any SQL error ends the whole method, so the remaining groups are neither
                        // linked nor logged.
                        return;
                    }
                    finally { dbcon.Close(); }
                    #endregion

                    #region update or insert
                    // A missing link is inserted as active. The returned identity is read but not
                    // used after this block.
                    if (ID == "")
                    {
                        #region insert
                        try
                        {
                            System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                            dbcmd.Connection = dbcon;
                            dbcmd.CommandType = System.Data.CommandType.Text;

                            string SqlString = "";
                            string[] strBuilder = new string[6];
                            strBuilder[0] = "INSERT INTO [CustomerGroupPost] " +
                                            "([Active],[CustomerGroupID],[CustomerID]) VALUES(" +
                                            "'" + "True" + "', " +
                                            "@CustomerGroupID, " +
                                            "@CustomerID" +
                                            "); select @@identity as IdentityNo6";

                            SqlString = String.Concat(strBuilder);

                            dbcmd.CommandText = string.Format(SqlString, this.Name);
                            dbcmd.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[ind] ?? "");
                            dbcmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            dbcon.Open();

                            System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();

                            string customerGroupId = "";
                            if (dr.HasRows)
                            {
                                dr.Read();
                                customerGroupId = dr["IdentityNo6"].ToString();
                            }
                        }
                        catch (System.Data.SqlClient.SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally { dbcon.Close(); }
                        #endregion
                    }
                    else
                    {
                        #region update
                        try
                        {
                            System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                            dbcmd.Connection = dbcon;
                            dbcmd.CommandType = System.Data.CommandType.Text;

                            string SqlString = "";
                            // An existing link, active or not, is set active again, so calling
                            // this twice never creates a duplicate row.
                            SqlString = "UPDATE CustomerGroupPost" +
                                           " SET Active = 'True'" +
                                           " WHERE CustomerGroupPostID = @CustomerGroupPostID";

                            dbcmd.CommandText = string.Format(SqlString, this.Name);
                            dbcmd.Parameters.AddWithValue("@CustomerGroupPostID", ID);
                            dbcon.Open();

                            int retVal = dbcmd.ExecuteNonQuery();
                        }
                        catch (System.Data.SqlClient.SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally { dbcon.Close(); }
                        #endregion
                    }
                    #endregion

                    // A log entry is written for every processed group, even when the link was
                    // already active.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);

                    ind = ind + 1;
                }
            }

        }


        #endregion
        #region SqlTransactionLog
        /// <summary>
        /// Writes one SqlTransactionLog row and returns its identity. It returns "" when the
        /// logged-in user's flag for this transaction type is off or when the insert fails.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty ID is stored as "-1".
            if (id == "") { id = "-1"; }

            short convSqlTransactionType = Convert.ToInt16(sqlTransactionType);
            // Types 1 to 10 are each gated by one logged-in user flag, from LogSelect through
            // LogPrint. Any other numeric value is always logged.
            if (convSqlTransactionType == 1 && loggedInUser.LogSelect == false ||
                convSqlTransactionType == 2 && loggedInUser.LogMultiSelect == false ||
                convSqlTransactionType == 3 && loggedInUser.LogUpdate == false ||
                convSqlTransactionType == 4 && loggedInUser.LogMultiUpdate == false ||
                convSqlTransactionType == 5 && loggedInUser.LogInsert == false ||
                convSqlTransactionType == 6 && loggedInUser.LogMultiInsert == false ||
                convSqlTransactionType == 7 && loggedInUser.LogDelete == false ||
                convSqlTransactionType == 8 && loggedInUser.LogMultiDelete == false ||
                convSqlTransactionType == 9 && loggedInUser.LogExport == false ||
                convSqlTransactionType == 10 && loggedInUser.LogPrint == false)
            {
                return "";
            }

            System.Data.SqlClient.SqlConnection dbcon = ConnectToDatabase(databaseConnection2);

            string logId = "";
            try
            {
                System.Data.SqlClient.SqlCommand dbcmd = new System.Data.SqlClient.SqlCommand();
                dbcmd.Connection = dbcon;
                dbcmd.CommandType = System.Data.CommandType.Text;

                string SqlString = "";
                string[] strBuilder = new string[12];
                // The transaction type's number is written into the SQL text as a quoted literal,
                // while the table, ID, time and user are passed as parameters.
                strBuilder[0] = "INSERT INTO [SqlTransactionLog] " +
                    "([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(" +
                    "@TableName, " +
                    "@TableID, " +
                    "'" + Convert.ToInt16(Convert.ToInt16(sqlTransactionType)) + "', " +
                    "@DateTime, " +
                    "@UserName" +
                    "); select @@identity as IdentityNo7";

                SqlString = String.Concat(strBuilder);

                dbcmd.CommandText = string.Format(SqlString, this.Name);
                dbcmd.Parameters.AddWithValue("@TableName", table ?? "");
                dbcmd.Parameters.AddWithValue("@TableID", id ?? "");
                dbcmd.Parameters.AddWithValue("@DateTime", ConvertToSqlDateTime(DateTime.Now) ?? "");
                dbcmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                dbcon.Open();

                System.Data.SqlClient.SqlDataReader dr = dbcmd.ExecuteReader();

                string logType = "";
                if (dr.HasRows)
                {
                    dr.Read();
                    // The identity is taken from the trailing SELECT in the same batch. The
                    // logType variable above is never read.
                    logId = dr["IdentityNo7"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally { dbcon.Close(); }
            return logId;
        }
        #endregion SqlTransactionLog

    }
}
