/*
 * Builds OCR payment reference numbers for bills and keeps the log and customer-group rows of the
 * form's database. XCreateOCR reads the customer's numbers and the OCR profile that matches the
 * customer's company and the currency. It pads or trims those numbers, orders them and fills them
 * up to a minimum length. GetOCRwoModCheck then joins the parts, cuts them to the maximum length
 * and appends a length digit, and XCreateOCR appends a check digit. The customer-group methods
 * look up groups and link customers to them, logging each link through InsertLogEntry. Every
 * method opens a connection from ConnectToDatabase(databaseConnection2), closes it in finally and
 * sends SqlException to SqlExceptionError.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;
using ZXing;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;

namespace Ekonomi {
    public partial class PrintBillAdd : Form {
        /// <summary>
        /// Returns the finished reference, or "" as soon as either query raises SqlException. The
        /// same connection serves both queries in turn, so the first finally must close it before
        /// the second Open runs.
        /// </summary>
        private string XCreateOCR(string billNumber, string currency, string customerID) {
            // Local flag that the boolean tests below compare against.
            bool True = true;
            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection sqlConnectionBillProfile = ConnectToDatabase(databaseConnection2);

            // When no customer row is found, both numbers stay "" and add nothing to the
            // reference.
            string customerNumber = "";
            string organisationNumber = customerNumber;

            try {
                SqlCommand sqlCommandBillProfile = new SqlCommand();
                sqlCommandBillProfile.Connection = sqlConnectionBillProfile;
                sqlCommandBillProfile.CommandType = CommandType.Text;
                string strSql = "";
                strSql = "SELECT  CustomerNumber, OrganisationNumber FROM Customer WHERE CustomerID = @CustomerID";
                // The query text has no format placeholders, so string.Format returns it
                // unchanged.
                sqlCommandBillProfile.CommandText = string.Format(strSql, this.Name);
                sqlCommandBillProfile.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnectionBillProfile.Open();
                SqlDataReader sqlDataReaderBillProfile = sqlCommandBillProfile.ExecuteReader();

                if (sqlDataReaderBillProfile.HasRows) {
                    sqlDataReaderBillProfile.Read();
                    customerNumber = sqlDataReaderBillProfile["CustomerNumber"].ToString();
                    organisationNumber = sqlDataReaderBillProfile["OrganisationNumber"].ToString();
                }
            } catch (System.Data.SqlClient.SqlException sqlException) {
                SqlExceptionError(sqlException); return "";
            } finally {
                sqlConnectionBillProfile.Close();
            }

            // These defaults apply when no active profile matches: bill number only, in slot 1, no
            // fixed lengths, minimum 5 and maximum 12 characters, zero fill at the end, and no
            // length or check digit.
            bool customerNumberUse = false;
            bool billNumberUse = true;
            bool organisationNumberUse = false;
            short customerNumberOrder = 0;
            short billNumberOrder = 1;
            short organisationNumberOrder = 0;
            bool customerNumberLength = false;
            bool billNumberLength = false;
            bool organisationNumberLength = false;
            short customerNumberLengthInt = 5;
            short billNumberLengthInt = 5;
            short organisationNumberLengthInt = 5;
            short lengthMin = 5;
            short lengthMax = 12;
            string strStart = "";
            string strFill = "000000000000000";
            short intFillPosition = 0;
            bool boolFillRandom = false;
            bool boolCheckLength = false;
            bool boolCheckModulus = false;
            short intModulus = 0;

            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnectionBillProfile;
                sqlCommand.CommandType = CommandType.Text;

                string strSqlBillProfile = "";
                // Selects every layout setting of the profile that drives the assembly steps
                // below.
                strSqlBillProfile = "SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,";
                strSqlBillProfile += "OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,";
                strSqlBillProfile += "OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,";
                strSqlBillProfile += "OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus ";
                strSqlBillProfile += "FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer ";
                // The profile, its company link and its currency link must all be active, and the
                // company must be the customer's company. Only the first matching row is read.
                strSqlBillProfile += "WHERE  OCRProfile.Active = 'True' AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCompany.Active = 'True' AND ";
                strSqlBillProfile += "OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID AND OCRProfileCurrency.Active = 'True' AND OCRProfileCurrency.Currency = @Currency";
                strSqlBillProfile += " AND Customer.CustomerID = @CustomerID";
                strSqlBillProfile += " AND Customer.CompanyID = OCRProfileCompany.CompanyID";
                sqlCommand.CommandText = string.Format(strSqlBillProfile, this.Name);
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnectionBillProfile.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    // Each column is read as text and parsed, so it must hold a value
                    // Convert.ToBoolean or Convert.ToInt16 accepts.
                    customerNumberUse = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
                    billNumberUse = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
                    organisationNumberUse = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
                    customerNumberOrder = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
                    billNumberOrder = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
                    organisationNumberOrder = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
                    customerNumberLength = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
                    billNumberLength = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
                    organisationNumberLength = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
                    customerNumberLengthInt = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
                    billNumberLengthInt = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
                    organisationNumberLengthInt = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
                    lengthMin = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
                    lengthMax = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
                    strStart = sqlDataReader["StartFill"].ToString();
                    strFill = sqlDataReader["Fill"].ToString();
                    intFillPosition = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
                    boolFillRandom = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
                    boolCheckLength = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
                    boolCheckModulus = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
                    intModulus = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
                }
            } catch (System.Data.SqlClient.SqlException sqlException) {
                SqlExceptionError(sqlException);
                return "";
            } finally {
                sqlConnectionBillProfile.Close();
            }

            string orderOne = "";
            string orderTwo = orderOne;
            string orderThree = orderOne;

            // With a fixed length, longer values keep their rightmost digits and shorter ones are
            // left-padded with zeros. For a length of 5, "1234567" becomes "34567" and "42"
            // becomes "00042".
            if (customerNumberLength == True) {
                if (customerNumber.Length > customerNumberLengthInt) {
                    customerNumber = customerNumber.Substring(customerNumber.Length - customerNumberLengthInt, customerNumberLengthInt);
                } else if (customerNumber.Length < customerNumberLengthInt) {
                    string temp = "";
                    for (short i1 = 0; i1 < (customerNumberLengthInt - customerNumber.Length); i1++) {
                        temp += "0";
                    }
                    customerNumber = temp + customerNumber;
                }
            }

            // Same fixed-length rule for the bill number, using billNumberLengthInt.
            if (billNumberLength == True) {
                if (billNumber.Length > billNumberLengthInt) {
                    billNumber = billNumber.Substring(billNumber.Length - billNumberLengthInt, billNumberLengthInt);
                } else if (billNumber.Length < billNumberLengthInt) {
                    string temp = "";
                    for (short i1 = 0; i1 < (billNumberLengthInt - billNumber.Length); i1++) {
                        temp += "0";
                    }
                    billNumber = temp + billNumber;
                }
            }

            // Same fixed-length rule for the organisation number, using
            // organisationNumberLengthInt.
            if (organisationNumberLength == True) {
                if (organisationNumber.Length > organisationNumberLengthInt) {
                    organisationNumber = organisationNumber.Substring(organisationNumber.Length - organisationNumberLengthInt, organisationNumberLengthInt);
                } else if (organisationNumber.Length < organisationNumberLengthInt) {
                    string temp = "";
                    for (short i1 = 0; i1 < (organisationNumberLengthInt - organisationNumber.Length); i1++) {
                        temp += "0";
                    }
                    organisationNumber = temp + organisationNumber;
                }
            }

            // For each slot 1 to 3, the first enabled field whose order matches wins, checked as
            // customer, then bill, then organisation. A field with order 0 or above 3 is never
            // placed. When two fields share an order, only the first is used.
            if (customerNumberUse == True && customerNumberOrder == 1) {
                orderOne = customerNumber;
            } else if (billNumberUse == True && billNumberOrder == 1) {
                orderOne = billNumber;
            } else if (organisationNumberUse == True && organisationNumberOrder == 1) {
                orderOne = organisationNumber;
            }

            if (customerNumberUse == True && customerNumberOrder == 2) {
                orderTwo = customerNumber;
            } else if (billNumberUse == True && billNumberOrder == 2) {
                orderTwo = billNumber;
            } else if (organisationNumberUse == True && organisationNumberOrder == 2) {
                orderTwo = organisationNumber;
            }

            if (customerNumberUse == True && customerNumberOrder == 3) {
                orderThree = customerNumber;
            } else if (billNumberUse == True && billNumberOrder == 3) {
                orderThree = billNumber;
            } else if (organisationNumberUse == True && organisationNumberOrder == 3) {
                orderThree = organisationNumber;
            }

            // Each slot goes through GetIntFromString and is emptied when CheckIntString rejects
            // it, so only accepted values reach the reference.
            orderOne = GetIntFromString(orderOne);
            orderTwo = GetIntFromString(orderTwo);
            orderThree = GetIntFromString(orderThree);

            if (!CheckIntString(orderOne)) {
                orderOne = "";
            }
            if (!CheckIntString(orderTwo)) {
                orderTwo = "";
            }
            if (!CheckIntString(orderThree)) {
                orderThree = "";
            }

            // current is the start prefix plus the three field lengths, before any fill or
            // trailing digits.
            int ocrNumberLength = orderTwo.Length + orderThree.Length + orderOne.Length;
            short current = (short)(strStart.Length + ocrNumberLength);

            short modulusCheck;
            modulusCheck = 0;
            // modulusCheck counts the trailing digits still to come: one for the length digit and
            // one for the check digit.
            modulusCheck = (boolCheckLength == True ? (short)1 : (short)0);
            if (boolCheckModulus == True) {
                modulusCheck += 1;
            }

            // Example: lengthMin 10, an empty start prefix, fields totalling 5 characters and both
            // checks on give remaining = 10 - (2 + 5) = 3.
            short remaining = (short)(lengthMin - (modulusCheck + current));

            if (remaining > 0) {
                // Fixed fill: the profile's Fill text is padded with zeros or cut to exactly
                // remaining characters. With the default fifteen zeros and remaining 3, the fill
                // becomes "000".
                if (boolFillRandom == false) {
                    if (remaining > strFill.Length) {
                        for (int i1 = strFill.Length; i1 < remaining; i1++) {
                            strFill += "0";
                        }
                    } else {
                        strFill = strFill.Substring(0, remaining);
                    }
                } else {
                    // Random fill: each of the remaining digits comes from randNum.Next(0, 9),
                    // whose upper bound is exclusive, so every digit is 0 to 8.
                    strFill = "";
                    for (int i1 = 0; i1 < remaining; ++i1) {
                        int intNum = randNum.Next(0, 9);
                        strFill += intNum.ToString();
                    }
                }
            } else {
                // When the fields already reach the minimum length, no fill is added.
                strFill = "";
            }

            // Assembles the reference without its check digit; the length digit and the cut to the
            // maximum length happen inside.
            string value = GetOCRwoModCheck(strStart, orderOne, orderTwo, orderThree, lengthMax, strFill, intFillPosition, boolCheckLength, boolCheckModulus);

            // Modulus 0 appends GetLuhn's digit and modulus 1 appends GetMod11's result. Any other
            // value, or CheckModulus off, adds no check digit.
            if (boolCheckModulus == True) {
                if (intModulus == 0) {
                    value += GetLuhn(value);
                } else if (intModulus == 1) {
                    string mod11 = GetMod11(value);
                    // An "X" result is avoided by changing one digit and recomputing once. With
                    // fill present, the last fill digit goes up by one (9 wraps to 0) and the
                    // reference is rebuilt. The second GetMod11 result is appended whatever it is.
                    if (mod11 == "X") {
                        if (strFill.Length > 0) {
                            short intTemp = Convert.ToInt16(strFill.Substring(strFill.Length - 1, 1));
                            intTemp += 1;
                            intTemp = (intTemp <= 9 ? intTemp : (short)0);
                            strFill = strFill.Substring(0, strFill.Length - 1) + intTemp.ToString();
                            value = GetOCRwoModCheck(strStart, orderOne, orderTwo, orderThree, lengthMax, strFill, intFillPosition, boolCheckLength, True);
                        } else {
                            // With no fill, the digit third from the end goes up by one and the
                            // last two characters are kept. Example: "1234567" becomes "1234" +
                            // "6" + "67" = "1234667".
                            short intTemp = Convert.ToInt16(value.Substring(value.Length - 3, 1));
                            intTemp += 1;
                            intTemp = (intTemp <= 9 ? intTemp : (short)0);
                            value = value.Substring(0, value.Length - 3) + intTemp.ToString() + value.Substring(value.Length - 2, 2);
                        }
                        mod11 = GetMod11(value);
                    }
                    value += mod11;
                }
            }

            return value;
        }

        /// <summary>
        /// Places the fill before, between or after the three fields according to intFillPosition 0
        /// to 3. Any other position leaves the body empty. The body is then cut to fit the maximum
        /// length, and the length digit is appended when asked for.
        /// </summary>
        private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus) {
            bool True = true;

            string value = "";

            if (intFillPosition == 0) {
                value = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
            } else if (intFillPosition == 1) {
                value = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
            } else if (intFillPosition == 2) {
                value = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
            } else if (intFillPosition == 3) {
                value = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
            }
            // One character is reserved for each trailing digit, so the final reference never
            // exceeds intLengthMax. The cut keeps the leftmost characters, so the last fields or
            // the fill lose their ends first.
            if (boolCheckLength == True) { intLengthMax -= 1; }
            if (boolCheckModulus == True) { intLengthMax -= 1; }
            if (value.Length > intLengthMax) {
                value = value.Substring(0, intLengthMax);
            }

            if (boolCheckLength == True) {
                // The length digit counts the whole final reference, including itself and any
                // check digit, and only the last decimal digit of that count is appended. Example:
                // a 10-character body with both checks gives 12, so "2" is appended. Counts of
                // 100000 or more add nothing.
                short intLength = (short)(value.Length + 1);
                if (boolCheckModulus == True) { ++intLength; }
                if (intLength < 10) {
                    value = value + intLength.ToString();
                } else if (intLength < 100) {
                    value = value + intLength.ToString().Substring(1, 1);
                } else if (intLength < 1000) {
                    value = value + intLength.ToString().Substring(2, 1);
                } else if (intLength < 10000) {
                    value = value + intLength.ToString().Substring(3, 1);
                } else if (intLength < 100000) {
                    value = value + intLength.ToString().Substring(4, 1);
                }
            }

            return value;
        }


        /// <summary>
        /// Inserts one Log row and returns its new identity as text, or "" when nothing comes back
        /// or the insert fails. Title and text pass through ProperSqlString with limits 50 and
        /// 99999, and the user name is a parameter.
        /// </summary>
        private string LogSaveNew(string title, string text) {
            SqlConnection sqlConnectionLog = new SqlConnection();
            SqlConnection sqlConnectionLog2 = ConnectToDatabase(databaseConnection2);
            string value = "";

            try {
                SqlCommand sqlCommandLog = new SqlCommand();
                sqlCommandLog.Connection = sqlConnectionLog2;
                sqlCommandLog.CommandType = CommandType.Text;
                // The timestamp is local time, written into the SQL text through
                // ConvertToSqlDateTime.
                DateTime now = DateTime.Now;
                string temp = "";
                temp = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('" + ProperSqlString(title, 50) + "', '" + ProperSqlString(text, 99999) + "', '" + ConvertToSqlDateTime(now) + "', @UserCreated); select @@identity as IdentityNo5";
                sqlCommandLog.CommandText = string.Format(temp, this.Name);
                sqlCommandLog.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlConnectionLog2.Open();
                SqlDataReader sqlDataReaderLog = sqlCommandLog.ExecuteReader();
                string productNumber = "";

                if (sqlDataReaderLog.HasRows) {
                    sqlDataReaderLog.Read();
                    value = sqlDataReaderLog["IdentityNo5"].ToString();
                }
                return value;
            } catch (System.Data.SqlClient.SqlException sqlException) {
                SqlExceptionError(sqlException); return "";
            } finally {
                sqlConnectionLog2.Close();
            }
        }

        /// <summary>
        /// Returns the IDs of active customer groups. sqlString is appended verbatim after the
        /// Active filter, so it must be empty or a valid continuation of that WHERE clause. The
        /// array has at least 10 slots, and unused slots hold "", which marks the end for
        /// AddCustomerGroup. On SqlException the IDs read so far are returned.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString) {
            SqlConnection sqlConnectionCustomerGroup = new SqlConnection();
            SqlConnection sqlConnectionCustomerGroup2 = ConnectToDatabase(databaseConnection2);
            string[] value = new string[10];
            // Pre-filling with "" makes the first empty slot act as the end marker.
            for (short i = 0; i < value.Length; i++) {
                value[i] = "";
            }
            try {
                SqlCommand sqlCommandCustomerGroup = new SqlCommand();
                sqlCommandCustomerGroup.Connection = sqlConnectionCustomerGroup2;
                sqlCommandCustomerGroup.CommandType = CommandType.Text;
                string temp = "";
                temp = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommandCustomerGroup.CommandText = string.Format(temp, this.Name);
                sqlConnectionCustomerGroup2.Open();
                SqlDataReader sqlDataReaderCustomerGroup = sqlCommandCustomerGroup.ExecuteReader();

                int temp2 = 0;
                if (sqlDataReaderCustomerGroup.HasRows) {
                    while (sqlDataReaderCustomerGroup.Read()) {
                        // The array grows through IncreaseStringArray(value, 10) when full. With
                        // 12 rows, reading the 11th row triggers the growth.
                        if (temp2 >= value.Length) { value = IncreaseStringArray(value, 10); }
                        value[temp2] = sqlDataReaderCustomerGroup["CustomerGroupID"].ToString(); ;
                        ++temp2;
                    }
                }
                return value;
            } catch (System.Data.SqlClient.SqlException sqlException) {
                SqlExceptionError(sqlException); return value;
            } finally {
                sqlConnectionCustomerGroup2.Close();
            }
        }

        /// <summary>
        /// Returns the ID of the group with this name, or the first one if several share it. It
        /// returns "-1" when no group has the name and "" on SqlException, so callers can tell the
        /// two cases apart.
        /// </summary>
        private string GetCustomerGroupID(string name) {
            SqlConnection sqlConnectionCustomerGroup = new SqlConnection();
            SqlConnection sqlConnectionCustomerGroup2 = ConnectToDatabase(databaseConnection2);
            string value = "";
            try {
                SqlCommand sqlCommandCustomerGroup = new SqlCommand();
                sqlCommandCustomerGroup.Connection = sqlConnectionCustomerGroup2;
                sqlCommandCustomerGroup.CommandType = CommandType.Text;
                string temp = "";
                temp = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommandCustomerGroup.CommandText = string.Format(temp, this.Name);
                sqlCommandCustomerGroup.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnectionCustomerGroup2.Open();
                SqlDataReader sqlDataReaderCustomerGroup = sqlCommandCustomerGroup.ExecuteReader();

                if (sqlDataReaderCustomerGroup.HasRows) {
                    sqlDataReaderCustomerGroup.Read();
                    value = sqlDataReaderCustomerGroup["CustomerGroupID"].ToString();
                } else {
                    value = "-1";
                }
                return value;
            } catch (System.Data.SqlClient.SqlException sqlException) {
                SqlExceptionError(sqlException); return "";
            } finally {
                sqlConnectionCustomerGroup2.Close();
            }
        }

        /// <summary>
        /// Links the customer to each group ID up to the end of the array or the first "". An
        /// existing link is set active again; otherwise a new active link is inserted. A null array
        /// or an empty customerID does nothing. On SqlException the loop stops at that group, and
        /// earlier groups stay linked.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID) {
            if (customerGroupID != null) {
                SqlConnection sqlConnectionCustomerGroup = new SqlConnection();
                SqlConnection sqlConnectionCustomerGroup2 = ConnectToDatabase(databaseConnection2);
                int i = 0;

                while (i < customerGroupID.Length && customerID != "" && customerGroupID[i] != "") {
                    string customerGroupPostID = "";

                    try {
                        SqlCommand sqlCommandCustomerGroup = new SqlCommand();
                        sqlCommandCustomerGroup.Connection = sqlConnectionCustomerGroup2;
                        sqlCommandCustomerGroup.CommandType = CommandType.Text;
                        string strSql = "";
                        // Checks first whether a link row already exists, so one customer-group
                        // pair never gets two rows from this method.
                        strSql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        sqlCommandCustomerGroup.CommandText = string.Format(strSql, this.Name);
                        sqlCommandCustomerGroup.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                        sqlCommandCustomerGroup.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        // The connection is reopened for each command; every finally closes it so
                        // the next Open succeeds.
                        sqlConnectionCustomerGroup2.Open();
                        SqlDataReader sqlDataReaderCustomerGroup = sqlCommandCustomerGroup.ExecuteReader();

                        if (sqlDataReaderCustomerGroup.HasRows) {
                            sqlDataReaderCustomerGroup.Read();
                            customerGroupPostID = sqlDataReaderCustomerGroup["CustomerGroupPostID"].ToString();
                        }
                    } catch (System.Data.SqlClient.SqlException sqlException) {
                        SqlExceptionError(sqlException);
                        break;
                    } finally {
                        sqlConnectionCustomerGroup2.Close();
                    }

                    //Add new row
                    if (customerGroupPostID == "") {
                        try {
                            SqlCommand sqlCommandCustomerGroup = new SqlCommand();
                            sqlCommandCustomerGroup.Connection = sqlConnectionCustomerGroup2;
                            sqlCommandCustomerGroup.CommandType = CommandType.Text;
                            string strSql = "";
                            // The new link is stored as active, and its identity is read back
                            // through @@identity.
                            strSql = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            sqlCommandCustomerGroup.CommandText = string.Format(strSql, this.Name);
                            sqlCommandCustomerGroup.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[i] ?? "");
                            sqlCommandCustomerGroup.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            sqlConnectionCustomerGroup2.Open();
                            SqlDataReader sqlDataReaderCustomerGroup = sqlCommandCustomerGroup.ExecuteReader();
                            string newCustomerGroupPostID = "";

                            if (sqlDataReaderCustomerGroup.HasRows) {
                                sqlDataReaderCustomerGroup.Read();
                                newCustomerGroupPostID = sqlDataReaderCustomerGroup["IdentityNo6"].ToString();
                            }
                        } catch (System.Data.SqlClient.SqlException sqlException) {
                            SqlExceptionError(sqlException);
                            break;
                        } finally {
                            sqlConnectionCustomerGroup2.Close();
                        }
                    //Update row
                    } else {
                        try {
                            SqlCommand sqlCommandCustomerGroup = new SqlCommand();
                            sqlCommandCustomerGroup.Connection = sqlConnectionCustomerGroup2;
                            sqlCommandCustomerGroup.CommandType = CommandType.Text;
                            string strSql = "";
                            // The existing link is set active whatever its current state.
                            strSql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            sqlCommandCustomerGroup.CommandText = string.Format(strSql, this.Name);
                            sqlCommandCustomerGroup.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
                            sqlConnectionCustomerGroup2.Open();
                            int result = sqlCommandCustomerGroup.ExecuteNonQuery();
                        } catch (System.Data.SqlClient.SqlException sqlException) {
                            SqlExceptionError(sqlException);
                            break;
                        } finally {
                            sqlConnectionCustomerGroup2.Close();
                        }
                    }

                    // Logs an Update on Customer for each group processed. A failing group hits
                    // break first, so it is not logged.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    ++i;
                }
            }
        }

        /// <summary>
        /// Writes one SqlTransactionLog row and returns its identity, or "" when logging is off for
        /// this type or the insert fails. An empty id is stored as "-1".
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id) {
            if (id == "") {
                id = "-1";
            }

            // Convert.ToInt16 gives the enum's underlying number, which is compared with each
            // SqlTransactionType member cast to int.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            // Each transaction type is paired with a flag of loggedInUser. When the flag for the
            // given type is false, nothing is written. Types not listed here are always logged.
            if ((transactionType == (int)SqlTransactionType.Select && !loggedInUser.LogSelect) || (transactionType == (int)SqlTransactionType.MultiSelect && !loggedInUser.LogMultiSelect) || (transactionType == (int)SqlTransactionType.Update && !loggedInUser.LogUpdate) || (transactionType == (int)SqlTransactionType.MultiUpdate && !loggedInUser.LogMultiUpdate) || (transactionType == (int)SqlTransactionType.Insert && !loggedInUser.LogInsert) || (transactionType == (int)SqlTransactionType.MultiInsert && !loggedInUser.LogMultiInsert) || (transactionType == (int)SqlTransactionType.Delete && !loggedInUser.LogDelete) || (transactionType == (int)SqlTransactionType.MultiDelete && !loggedInUser.LogMultiDelete) || (transactionType == (int)SqlTransactionType.SelectAndExport && !loggedInUser.LogExport) || (transactionType == (int)SqlTransactionType.SelectAndPrint && !loggedInUser.LogPrint)) {
                return "";
            }

            SqlConnection sqlConnectionProduct = new SqlConnection();
            SqlConnection sqlConnectionProduct2 = ConnectToDatabase(databaseConnection2);

            try {
                SqlCommand sqlCommandProduct = new SqlCommand();
                sqlCommandProduct.Connection = sqlConnectionProduct2;
                sqlCommandProduct.CommandType = CommandType.Text;
                string strSql = "";
                // The numeric type and the local timestamp are written into the SQL text; table,
                // id and user name are parameters.
                strSql = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '"
                    + transactionType + "', '" + ConvertToSqlDateTime(DateTime.Now) + "', @UserName" + "); select @@identity as IdentityNo7";
                sqlCommandProduct.CommandText = string.Format(strSql, this.Name);
                sqlCommandProduct.Parameters.AddWithValue("@TableName", table ?? "");
                sqlCommandProduct.Parameters.AddWithValue("@TableID", id ?? "");
                sqlCommandProduct.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlConnectionProduct2.Open();
                SqlDataReader sqlDataReaderProduct = sqlCommandProduct.ExecuteReader();
                string productNumber = "";

                if (sqlDataReaderProduct.HasRows) {
                    sqlDataReaderProduct.Read();
                    productNumber = sqlDataReaderProduct["IdentityNo7"].ToString();
                }
                return productNumber;
            } catch (System.Data.SqlClient.SqlException sqlException) {
                SqlExceptionError(sqlException); return "";
            } finally {
                sqlConnectionProduct2.Close();
            }
        }
    }
}
