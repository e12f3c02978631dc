/*
 * Holds the template branch of the file import form: TemplateSaveNew turns one ListView row into a
 * new row in TemplateAgreement, TemplateService or TemplateFee, picked by localImportType. Column
 * positions come from the form's index fields, where a negative index means the column is not
 * mapped and a built-in default is used instead. The row goes through the import flags, number and
 * name validation, a duplicate check and a VAT lookup before any SQL runs. Each outcome is written
 * to the log file. The method returns 1 for an inserted row and 0 for a skipped or failed one, so
 * callers can count the imported rows.
 */
#region Using

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Net.Mail;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Resources;
using System.IO.Compression;

#endregion

namespace Ekonomi
{
    public partial class ImportFromFile : Form
    {
        /// <summary>
        /// Parses a date string with Convert.ToDateTime, which follows the current culture's date
        /// format. Any parse failure is swallowed and the current local time is returned instead,
        /// so the caller never sees an exception and cannot tell a bad date from one that really is
        /// now.
        /// </summary>
        private DateTime GetDateFromString(string strDate)
        {
            try
            {
                return Convert.ToDateTime(strDate);
            }
            catch (Exception) { }
            // Reached only when Convert.ToDateTime threw, for example on "31/31/2020" or an empty
            // string.
            return System.DateTime.Now;
        }

        /// <summary>
        /// Cuts a string down to a column width before it is bound as a SQL parameter. For example,
        /// "ABCDEFG" with maxLength 5 gives "ABCDE", and "ABC" comes back unchanged. maxLength must
        /// not be negative, or Substring throws.
        /// </summary>
        private static string FitToLength(string value, int maxLength)
        {
            // A null value becomes an empty string, so the parameter is bound as "" rather than as
            // a null object.
            if (value == null)
                return "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Imports one row (listIndex) of listView as a template of the kind named by
        /// localImportType: "TemplateServiceAgreement", "TemplateService" or "TemplateFee". The
        /// three names are distinct literals, so at most one insert branch runs and the connection
        /// is opened at most once per call. Every early exit logs its reason and returns 0. Only a
        /// SqlException is caught; any other exception thrown while reading cells or binding
        /// parameters goes to the caller.
        /// </summary>
        private Int32 TemplateSaveNew(ListView listView, Int32 listIndex, string logFile, string localImportType)
        {
            string str = "";
            string strTemplateNumber = str;
            string strTemplateName = str;
            // Each of the five service prices starts at "0", so unmapped price columns are
            // inserted as zero.
            str = "0";
            string strServicePrice1 = str;
            string strServicePrice2 = str;
            string strServicePrice3 = str;
            string strServicePrice4 = str;
            string strServicePrice5 = str;
            string strTemplateServiceUnit = "";
            string strFeePrice = "0";
            // Defaults for unmapped agreement columns: bill interval 1, cancel time 1 and length
            // 0. These strings still go through GetIntFromString at insert time.
            string strTemplateAgreementBillIntervall = "1";
            string strTemplateAgreementCancelTime = "1";
            string strTemplateAgreementLength = "0";
            string strTemplateServiceSupplier = "";
            string strTemplateServiceOrderPoint = "0";
            string strTemplateServiceValue = "0";
            string strTemplateServiceWarehouse = "";
            string strTemplateServiceStockLocation = "";

            // The import flag is checked before anything else is read. A row whose Import cell is
            // not true is skipped without touching the database.
            if (indexImport >= 0 && !GetBooleanFromString(listView.Items[listIndex].SubItems[indexImport].Text))
            {
                AddRowToLogFile(logFile, "Import = " + listView.Items[listIndex].SubItems[indexImport].Text + " - Import canceled");
                return 0;
            }
            // The "do not import" flag is the inverse check. When both columns are mapped, both
            // must agree before the row goes on.
            if (indexDontImport >= 0 && GetBooleanFromString(listView.Items[listIndex].SubItems[indexDontImport].Text) == true)
            {
                AddRowToLogFile(logFile, "Do not import = " + listView.Items[listIndex].SubItems[indexDontImport].Text + " - Import canceled");
                return 0;
            }

            if (indexTemplateNumber >= 0)
                strTemplateNumber = listView.Items[listIndex].SubItems[indexTemplateNumber].Text;
            if (indexTemplateName >= 0)
                strTemplateName = listView.Items[listIndex].SubItems[indexTemplateName].Text;
            // Number and name are checked with ProperSqlString using the same widths (30 and 100)
            // that FitToLength applies at insert time. A row whose number is blank after trimming
            // is rejected here, and so is one that ProperSqlString reduces to empty.
            if (ProperSqlString(strTemplateNumber.Trim(), 30) == "")
            {
                AddRowToLogFile(logFile, "Number cannot be empty - Import canceled (Name: " + strTemplateName + ")");
                return 0;
            }
            if (ProperSqlString(strTemplateName.Trim(), 100) == "")
            {
                AddRowToLogFile(logFile, "Name cannot be empty - Import canceled (Number: " + strTemplateNumber + ")");
                return 0;
            }
            string currency = "";
            // GetCurrency is called with an empty string when no currency column is mapped, so the
            // currency always comes from that helper, never from a literal.
            if (indexTemplateCurrency >= 0)
                currency = GetCurrency(listView.Items[listIndex].SubItems[indexTemplateCurrency].Text);
            else
                currency = GetCurrency("");
            string vatID = "";
            // GetVatID is resolved in the same way. Its "-1" result is tested further down, after
            // the duplicate check.
            if (indexTemplateVatID >= 0)
                vatID = GetVatID(listView.Items[listIndex].SubItems[indexTemplateVatID].Text);
            else
                vatID = GetVatID("");
            string description = "";
            if (indexTemplateDescription >= 0)
                description = listView.Items[listIndex].SubItems[indexTemplateDescription].Text;

            if (indexTemplateFeePrice >= 0)
                strFeePrice = listView.Items[listIndex].SubItems[indexTemplateFeePrice].Text;

            if (indexTemplateServicePrice1 >= 0)
                strServicePrice1 = listView.Items[listIndex].SubItems[indexTemplateServicePrice1].Text;
            if (indexTemplateServicePrice2 >= 0)
                strServicePrice2 = listView.Items[listIndex].SubItems[indexTemplateServicePrice2].Text;
            if (indexTemplateServicePrice3 >= 0)
                strServicePrice3 = listView.Items[listIndex].SubItems[indexTemplateServicePrice3].Text;
            if (indexTemplateServicePrice4 >= 0)
                strServicePrice4 = listView.Items[listIndex].SubItems[indexTemplateServicePrice4].Text;
            if (indexTemplateServicePrice5 >= 0)
                strServicePrice5 = listView.Items[listIndex].SubItems[indexTemplateServicePrice5].Text;

            if (indexTemplateServiceUnit >= 0)
                strTemplateServiceUnit = listView.Items[listIndex].SubItems[indexTemplateServiceUnit].Text;

            if (indexTemplateServiceAgreementBillIntervall >= 0)
                strTemplateAgreementBillIntervall = listView.Items[listIndex].SubItems[indexTemplateServiceAgreementBillIntervall].Text;
            if (indexTemplateServiceAgreementCancelTime >= 0)
                strTemplateAgreementCancelTime = listView.Items[listIndex].SubItems[indexTemplateServiceAgreementCancelTime].Text;
            if (indexTemplateServiceAgreementLength >= 0)
                strTemplateAgreementLength = listView.Items[listIndex].SubItems[indexTemplateServiceAgreementLength].Text;

            if (indexTemplateServiceSupplier >= 0)
                strTemplateServiceSupplier = listView.Items[listIndex].SubItems[indexTemplateServiceSupplier].Text;

            if (indexTemplateServiceOrderPoint >= 0)
                strTemplateServiceOrderPoint = listView.Items[listIndex].SubItems[indexTemplateServiceOrderPoint].Text;
            if (indexTemplateServiceValue >= 0)
                strTemplateServiceValue = listView.Items[listIndex].SubItems[indexTemplateServiceValue].Text;

            if (indexTemplateServiceWarehouse >= 0)
                strTemplateServiceWarehouse = listView.Items[listIndex].SubItems[indexTemplateServiceWarehouse].Text;
            if (indexTemplateServiceStockLocation >= 0)
                strTemplateServiceStockLocation = listView.Items[listIndex].SubItems[indexTemplateServiceStockLocation].Text;

            // Duplicates are judged by the untrimmed number and the import type. An existing
            // template makes the row fail with a conflict entry rather than updating the stored
            // one.
            if (CheckIfTemplateExists(strTemplateNumber, localImportType) == true)
            {
                AddRowToLogFile(logFile, "Already exists conflict - Import canceled: " + strTemplateNumber + " - " + strTemplateName);
                return 0;
            }

            // "-1" from GetVatID is treated as a missing VAT ID. The row is rejected so that no
            // template is stored without a VAT reference.
            if (vatID == "-1")
            {
                AddRowToLogFile(logFile, "No ID for VAT was found - Import canceled: " + strTemplateNumber + " - " + strTemplateName);
                return 0;
            }

            // The connection comes from ConnectToDatabase with databaseConnection2. Each insert
            // branch opens it just before executing and closes it in its finally block.
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            // Agreement templates carry prices, length, bill interval and cancel time but no stock
            // fields.
            if (localImportType == "TemplateServiceAgreement")
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;

                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;

                    string strSQL = "";
                    // Active is stored as 'True'. Both account IDs are stored as '-1', and Renew
                    // and UpdatePrice as 'False'. UserCreated and UserModified share the single
                    // @UserName parameter. The trailing select returns @@identity under the alias
                    // IdentityNo7, which the reader below looks up by name.
                    strSQL = "INSERT INTO [TemplateAgreement] ([Active],[Number],[Name],[Unit],[Currency],[VatID],[VerificationAccountID],[VatVerificationAccountID],[Price1],[Price2],[Price3],[Price4],[Price5],[Length],[BillIntervall],[CancelTime],[Renew],[UpdatePrice],[Description],[Supplier],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @Number, @Name, @Unit, @Currency, @VatID, '-1', '-1', " +
                    "@Price1, @Price2, @Price3, @Price4, @Price5, " +
                    "@Length, @BillIntervall, @CancelTime, 'False', 'False', " +
                    "@Description, @Supplier, @DateCreated, @DateModified, " +
                    "@UserName, @UserName); select @@identity as IdentityNo7";

                    command.CommandText = strSQL;
                    command.Parameters.AddWithValue("@Number", FitToLength(strTemplateNumber.Trim(), 30));
                    command.Parameters.AddWithValue("@Name", FitToLength(strTemplateName.Trim(), 100));
                    command.Parameters.AddWithValue("@Unit", FitToLength(strTemplateServiceUnit, 20));
                    command.Parameters.AddWithValue("@Currency", FitToLength(currency, 5));
                    command.Parameters.AddWithValue("@VatID", vatID);
                    // GetDoubleFromString returns a string here, and every comma in it is replaced
                    // by a dot. For example, "12,50" becomes "12.50". All five prices use the same
                    // ceiling of 1999999999.0 and pass true as the second argument.
                    command.Parameters.AddWithValue("@Price1", GetDoubleFromString(strServicePrice1, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price2", GetDoubleFromString(strServicePrice2, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price3", GetDoubleFromString(strServicePrice3, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price4", GetDoubleFromString(strServicePrice4, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price5", GetDoubleFromString(strServicePrice5, true, 1999999999.0).Replace(",", "."));
                    // Length and bill interval pass 1 as the last argument, while cancel time
                    // passes 0. The three share the ceiling 999. Each result is turned back into a
                    // string before it is bound.
                    command.Parameters.AddWithValue("@Length", GetIntFromString(strTemplateAgreementLength, false, 999, 1).ToString());
                    command.Parameters.AddWithValue("@BillIntervall", GetIntFromString(strTemplateAgreementBillIntervall, false, 999, 1).ToString());
                    command.Parameters.AddWithValue("@CancelTime", GetIntFromString(strTemplateAgreementCancelTime, false, 999, 0).ToString());
                    // Description is cut to 299 characters and supplier to 99 before binding.
                    command.Parameters.AddWithValue("@Description", FitToLength(description, 299));
                    command.Parameters.AddWithValue("@Supplier", FitToLength(strTemplateServiceSupplier, 99));
                    // Created and modified times are both taken from DateTime.Now at the start of
                    // the branch and passed through ConvertToSqlDateTime.
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                    connection.Open();
                    // ExecuteReader runs the INSERT and then the identity select in one batch. The
                    // reader exposes the result of the select.
                    SqlDataReader sqlDataReader = command.ExecuteReader();

                    // The new identity is read by its alias from the first row of the reader, if
                    // there is one.
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        string exportID = sqlDataReader["IdentityNo7"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }

            // Service templates add order point, value, warehouse and stock location in place of
            // the agreement terms.
            if (localImportType == "TemplateService")
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;

                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;

                    string strSQL = "";
                    // The column and constant layout matches the agreement insert apart from the
                    // stock columns. The identity alias here is IdentityNo8.
                    strSQL = "INSERT INTO [TemplateService] ([Active],[Number],[Name],[Unit],[Currency],[VatID],[VerificationAccountID],[VatVerificationAccountID],[Price1],[Price2],[Price3],[Price4],[Price5],[Description],[Supplier],[OrderPoint],[Value],[Warehouse],[StockLocation],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @Number, @Name, @Unit, @Currency, @VatID, '-1', '-1', " +
                    "@Price1, @Price2, @Price3, @Price4, @Price5, " +
                    "@Description, @Supplier, @OrderPoint, @Value, @Warehouse, @StockLocation, " +
                    "@DateCreated, @DateModified, " +
                    "@UserName, @UserName); select @@identity as IdentityNo8";

                    command.CommandText = strSQL;
                    command.Parameters.AddWithValue("@Number", FitToLength(strTemplateNumber.Trim(), 30));
                    command.Parameters.AddWithValue("@Name", FitToLength(strTemplateName.Trim(), 100));
                    command.Parameters.AddWithValue("@Unit", FitToLength(strTemplateServiceUnit, 20));
                    command.Parameters.AddWithValue("@Currency", FitToLength(currency, 5));
                    command.Parameters.AddWithValue("@VatID", vatID);
                    command.Parameters.AddWithValue("@Price1", GetDoubleFromString(strServicePrice1, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price2", GetDoubleFromString(strServicePrice2, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price3", GetDoubleFromString(strServicePrice3, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price4", GetDoubleFromString(strServicePrice4, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Price5", GetDoubleFromString(strServicePrice5, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Description", FitToLength(description, 299));
                    command.Parameters.AddWithValue("@Supplier", FitToLength(strTemplateServiceSupplier, 99));
                    // Order point and value use the same ceiling as the prices but pass false as
                    // the second argument. Their commas are also turned into dots.
                    command.Parameters.AddWithValue("@OrderPoint", GetDoubleFromString(strTemplateServiceOrderPoint, false, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Value", GetDoubleFromString(strTemplateServiceValue, false, 1999999999.0).Replace(",", "."));
                    // Warehouse and stock location are each cut to 99 characters.
                    command.Parameters.AddWithValue("@Warehouse", FitToLength(strTemplateServiceWarehouse, 99));
                    command.Parameters.AddWithValue("@StockLocation", FitToLength(strTemplateServiceStockLocation, 99));
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                    connection.Open();
                    SqlDataReader sqlDataReader = command.ExecuteReader();

                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        string exportID = sqlDataReader["IdentityNo8"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }

            // Fee templates have one price taken from strFeePrice and no unit or supplier. The
            // five service price columns are ignored for this type.
            if (localImportType == "TemplateFee")
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;

                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;

                    string strSQL = "";
                    // BillFee and Interest are stored as 'False'. The identity alias here is
                    // IdentityNo9.
                    strSQL = "INSERT INTO [TemplateFee] ([Active],[Number],[Name],[Currency],[VatID],[VerificationAccountID],[VatVerificationAccountID],[Price],[Description],[BillFee],[Interest],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @Number, @Name, @Currency, @VatID, '-1', '-1', " +
                    "@Price, @Description, 'False', 'False', " +
                    "@DateCreated, @DateModified, " +
                    "@UserName, @UserName); select @@identity as IdentityNo9";

                    command.CommandText = strSQL;
                    command.Parameters.AddWithValue("@Number", FitToLength(strTemplateNumber.Trim(), 30));
                    command.Parameters.AddWithValue("@Name", FitToLength(strTemplateName.Trim(), 100));
                    command.Parameters.AddWithValue("@Currency", FitToLength(currency, 5));
                    command.Parameters.AddWithValue("@VatID", vatID);
                    // The fee price goes through the same parse, ceiling and comma-to-dot step as
                    // the service prices.
                    command.Parameters.AddWithValue("@Price", GetDoubleFromString(strFeePrice, true, 1999999999.0).Replace(",", "."));
                    command.Parameters.AddWithValue("@Description", FitToLength(description, 299));
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                    connection.Open();
                    SqlDataReader sqlDataReader = command.ExecuteReader();

                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        string exportID = sqlDataReader["IdentityNo9"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    // As in the other branches, a SqlException is reported and turns into a return
                    // value of 0 rather than an exception.
                    SqlExceptionError(exc);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }

            // Reached after the insert branch for localImportType finished without a SqlException.
            // The success entry logs the number and name exactly as read from the row, before
            // trimming.
            AddRowToLogFile(logFile, "Import OK: " + strTemplateNumber + " - " + strTemplateName);
            return 1;
        }
    }
}
