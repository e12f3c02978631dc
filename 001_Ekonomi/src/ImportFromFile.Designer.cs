namespace Ekonomi
{
    using System;
    using System.IO;
    using System.Management;
    using System.Net.Sockets;
    using System.Runtime;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.DirectoryServices;
    using System.Windows.Forms;
    using System.Threading;
    using System.Media;
    using System.IO.Compression;
    using System.Linq;
    using System.Data;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.ComponentModel.Design;

    public partial class ImportFromFile : Form
    {







        private int CustomerSaveNew(ListView listView, int listIndex, String logFile, String localImportType)
        {
            String customerNumber = "";
            String customerName = "";
            String customerOrganisationNumber = "";
            String customerAddress1 = "";
            String customerAddress2 = "";
            String customerZipCode = "";
            String customerCity = "";
            String customerCountry = "";
            String customerPhone = "";
            String customerFax = "";
            String customerWeb = "";
            String customerEmail = "";
            String customerCampaign = "False";
            String customerInterest = "False";
            String customerOther = "";
            String customerBillSameAddress = "False";
            String customerBillName = "";
            String customerBillAddress1 = "";
            String customerBillAddress2 = "";
            String customerBillZipCode = "";
            String customerBillCity = "";
            String customerBillCountry = "";
            String customerYourReference = "";
            String customerOurReference = "";

            int index;

            // check if import is chosen

            index = indexImport;
            if (index >= 0 && GetBooleanFromString(listView.Items[listIndex].SubItems[index].Text) == false)
            {
                AddRowToLogFile(logFile, "Import = " + listView.Items[listIndex].SubItems[indexImport].Text + " - Import canceled");
                return 0;
            }

            // check if do not import is chosen

            index = indexDontImport;
            if (index >= 0 && GetBooleanFromString(listView.Items[listIndex].SubItems[index].Text) == true)
            {
                AddRowToLogFile(logFile, "Do not import = " + listView.Items[listIndex].SubItems[indexDontImport].Text + " - Import canceled");
                return 0;
            }

            // get company id

            if (indexCustomerCompany >= 0)
            {
                this.CustomerCompanyID = GetCompanyID(listView.Items[listIndex].SubItems[this.indexCustomerCompany].Text);
            }

            // get variables

            index = indexCustomerNumber;
            if (index >= 0) customerNumber = listView.Items[listIndex].SubItems[index].Text;
            else customerNumber = "";

            index = indexCustomerOrganisationNumber;
            if (index >= 0) customerOrganisationNumber = listView.Items[listIndex].SubItems[index].Text;
            else customerOrganisationNumber = "";

            index = indexCustomerName;
            if (index >= 0) customerName = listView.Items[listIndex].SubItems[index].Text;
            else customerName = "";

            // name is empty

            if (ProperSqlString(customerName.Trim(), 100) == "")
            {
                AddRowToLogFile(logFile, "Name is empty - Import canceled:");
                return 0;
            }

            index = indexCustomerAddress1;
            if (index >= 0) customerAddress1 = listView.Items[listIndex].SubItems[index].Text;
            else customerAddress1 = "";

            index = indexCustomerAddress2;
            if (index >= 0) customerAddress2 = listView.Items[listIndex].SubItems[index].Text;
            else customerAddress2 = "";

            index = indexCustomerZipCode;
            if (index >= 0) customerZipCode = listView.Items[listIndex].SubItems[index].Text;
            else customerZipCode = "";

            index = indexCustomerCity;
            if (index >= 0) customerCity = listView.Items[listIndex].SubItems[index].Text;
            else customerCity = "";

            index = indexCustomerCountry;
            if (index >= 0) customerCountry = listView.Items[listIndex].SubItems[index].Text;
            else customerCountry = CustomerTemplateCountry;

            index = indexCustomerPhone;
            if (index >= 0) customerPhone = listView.Items[listIndex].SubItems[index].Text;
            else customerPhone = "";

            index = indexCustomerFax;
            if (index >= 0) customerFax = listView.Items[listIndex].SubItems[index].Text;
            else customerFax = "";

            index = indexCustomerWeb;
            if (index >= 0) customerWeb = listView.Items[listIndex].SubItems[index].Text;
            else customerWeb = "";

            index = indexCustomerEmail;
            if (index >= 0) customerEmail = listView.Items[listIndex].SubItems[index].Text;
            else customerEmail = "";

            index = indexCustomerOther;
            if (index >= 0) customerOther = listView.Items[listIndex].SubItems[index].Text;
            else customerOther = "";

            index = indexCustomerInterest;
            if (index >= 0) customerInterest = listView.Items[listIndex].SubItems[index].Text;
            else customerInterest = CustomerTemplateInterest;

            index = indexCustomerCampaign;
            if (index >= 0) customerCampaign = listView.Items[listIndex].SubItems[index].Text;
            else customerCampaign = CustomerTemplateCampaign;

            index = indexCustomerBillName;
            if (index >= 0) customerBillName = listView.Items[listIndex].SubItems[index].Text;
            else customerBillName = "";

            index = indexCustomerBillAddress1;
            if (index >= 0) customerBillAddress1 = listView.Items[listIndex].SubItems[index].Text;
            else customerBillAddress1 = "";

            index = indexCustomerBillAddress2;
            if (index >= 0) customerBillAddress2 = listView.Items[listIndex].SubItems[index].Text;
            else customerBillAddress2 = "";

            index = indexCustomerBillZipCode;
            if (index >= 0) customerBillZipCode = listView.Items[listIndex].SubItems[index].Text;
            else customerBillZipCode = "";

            index = indexCustomerBillCity;
            if (index >= 0) customerBillCity = listView.Items[listIndex].SubItems[index].Text;
            else customerBillCity = "";

            index = indexCustomerBillCountry;
            if (index >= 0) customerBillCountry = listView.Items[listIndex].SubItems[index].Text;
            else customerBillCountry = customerCountry;

            index = indexCustomerYourReference;
            if (index >= 0) customerYourReference = listView.Items[listIndex].SubItems[index].Text;
            else customerYourReference = "";

            index = indexCustomerOurReference;
            if (index >= 0) customerOurReference = listView.Items[listIndex].SubItems[index].Text;
            else customerOurReference = "";

            if (customerName == customerBillName && customerAddress1 == customerBillAddress1 && customerAddress2 == customerBillAddress2 && customerZipCode == customerBillZipCode && customerCity == customerBillCity && customerCountry == customerBillCountry)
            {
                customerBillSameAddress = "True";
            }
            else
            {
                customerBillSameAddress = "False";
            }

            // get latest customer number + increment if no customer number in file

            customerNumber = OnlyKeepNumbersInString(customerNumber);
            if (customerNumber.Trim() == "")
            {
                string latestValue = GetLatestValue("Customer", "CustomerNumber", "CustomerID", false);
                try { Convert.ToInt64(latestValue); } catch (Exception) { latestValue = ""; }
                if (string.IsNullOrEmpty(latestValue) == true) customerNumber = minimumCustomerNumber.ToString();
                else
                {
                    customerNumber = Convert.ToString(Convert.ToInt64(latestValue) + increamentCustomerNumber);
                    if (Convert.ToInt64(customerNumber) < minimumCustomerNumber)
                    {
                        customerNumber = minimumCustomerNumber.ToString();
                    }
                }
            }

            // customer number exceeds criteria

            if (customerNumber.Trim().Length > 18)
            {
                try
                {
                    long customerNumber2 = 0;
                    customerNumber2 = Convert.ToInt64(customerNumber);
                }
                catch (Exception)
                {
                    AddRowToLogFile(logFile, "Customer number exceeds criteria - Import canceled: " + customerName);
                    return 0;
                }
            }

            // customer exists

            if (CheckIfCustomerExists(customerNumber, customerName, customerOrganisationNumber) == true)
            {
                AddRowToLogFile(logFile, "Already exists conflict - Import canceled: " + customerName);
                return 0;
            }

            // save customer

            System.Data.SqlClient.SqlConnection sqlConnection2 = new System.Data.SqlClient.SqlConnection();
            sqlConnection2 = ConnectToDatabase(databaseConnection2);
            String customerID2 = "";

            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                DateTime dateModified = DateTime.Now;
                DateTime dateCreated = DateTime.Now;
                String strSQL = "";

                strSQL = "INSERT INTO[Customer] " +
                    "([Active],[CompanyID],[CustomerNumber],[OrganisationNumber],[Name],[Address1],[Address2],[ZipCode],[City],[Country],[Phone],[Fax],[Web],[Email],[TermID],[TermDeliveryID],[NoVat],[Price],[Interest],[Campaign],[Other],[BillSameAddress],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[YourReference],[OurReference],[BillScheme],[BillIntervall],[BillDate],[BillJan],[BillFeb],[BillMar],[BillApr],[BillMay],[BillJun],[BillJul],[BillAug],[BillSep],[BillOct],[BillNov],[BillDec],[Fee],[FeeID],[BillFee],[BillFeeID],[LateFee],[LateFeeID],[Ignore],[IgnoreBillRemind],[IgnorePrint],[IgnorePrintFile],[Inactivated],[ColorCodeID],[ListFinalised],[ListReturn],[ListPriority],[ListDateTimeFrom],[ListDateTimeTo],[ListNote],[ListIgnore],[ListTimeFrom],[ListTimeTo],[RandomlySelected],[AssignedOurReferenceID],[DateTimeOurReferenceID],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                strSQL += "'" + "True" + "', ";
                strSQL += "@CompanyID, ";
                strSQL += "@CustomerNumber, ";
                strSQL += "@OrganisationNumber, ";
                strSQL += "@Name, ";
                strSQL += "@Address1, ";
                strSQL += "@Address2, ";
                strSQL += "@ZipCode, ";
                strSQL += "@City, ";
                strSQL += "@Country, ";
                strSQL += "@Phone, ";
                strSQL += "@Fax, ";
                strSQL += "@Web, ";
                strSQL += "@Email, ";
                strSQL += "'" + CustomerTemplateTermID + "', ";
                strSQL += "'" + CustomerTemplateTermDeliveryID + "', ";
                strSQL += "'" + CustomerTemplateNoVat + "', ";
                strSQL += "'" + CustomerTemplatePrice + "', ";
                strSQL += "@Interest, ";
                strSQL += "@Campaign, ";
                strSQL += "@Other, ";
                strSQL += "'" + customerBillSameAddress + "', ";
                strSQL += "@BillName, ";
                strSQL += "@BillAddress1, ";
                strSQL += "@BillAddress2, ";
                strSQL += "@BillZipCode, ";
                strSQL += "@BillCity, ";
                strSQL += "@BillCountry, ";
                strSQL += "@YourReference, ";
                strSQL += "@OurReference, ";
                strSQL += "'" + CustomerTemplateBillScheme + "', ";
                strSQL += "'" + CustomerTemplateBillIntervall + "', ";
                strSQL += "'" + ConvertToSqlDate(DateTime.Now) + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + "True" + "', ";
                strSQL += "'" + CustomerTemplateFee + "', ";
                strSQL += "'" + CustomerTemplateFeeID + "', ";
                strSQL += "'" + CustomerTemplateBillFee + "', ";
                strSQL += "'" + CustomerTemplateBillFeeID + "', ";
                strSQL += "'" + CustomerTemplateLateFee + "', ";
                strSQL += "'" + CustomerTemplateLateFeeID + "', ";
                strSQL += "'" + CustomerTemplateIgnore + "', ";
                strSQL += "'" + CustomerTemplateIgnoreBillRemind + "', ";
                strSQL += "'" + CustomerTemplateIgnorePrint + "', ";
                strSQL += "'" + CustomerTemplateIgnorePrintFile + "', ";
                strSQL += "'" + "False" + "', ";
                strSQL += "'" + "-1" + "', ";
                strSQL += "'" + "False" + "', ";
                strSQL += "'" + "False" + "', ";
                strSQL += "'" + "False" + "', ";
                strSQL += "'" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "', ";
                strSQL += "'" + ConvertToSqlDateTime(new DateTime(2100, 1, 1, 0, 0, 0)) + "', ";
                strSQL += "'" + "" + "', ";
                strSQL += "'" + "False" + "', ";
                strSQL += "'" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "', ";
                strSQL += "'" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "', ";
                strSQL += "'" + "False" + "', ";
                strSQL += "'" + "-1" + "', ";
                strSQL += "'" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "', ";
                strSQL += "'" + ConvertToSqlDateTime(dateCreated) + "', ";
                strSQL += "'" + ConvertToSqlDateTime(dateModified) + "', ";
                strSQL += "@UserName, ";
                strSQL += "@UserName); select @@identity as IdentityNo1";

                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@CompanyID", CustomerCompanyID ?? "");
                sqlCommand.Parameters.AddWithValue("@CustomerNumber", LimitLength(customerNumber, 30));
                sqlCommand.Parameters.AddWithValue("@OrganisationNumber", LimitLength(customerOrganisationNumber, 30));
                sqlCommand.Parameters.AddWithValue("@Name", LimitLength(customerName, 100));
                sqlCommand.Parameters.AddWithValue("@Address1", LimitLength(customerAddress1, 100));
                sqlCommand.Parameters.AddWithValue("@Address2", LimitLength(customerAddress2, 100));
                sqlCommand.Parameters.AddWithValue("@ZipCode", LimitLength(customerZipCode, 100));
                sqlCommand.Parameters.AddWithValue("@City", LimitLength(customerCity, 100));
                sqlCommand.Parameters.AddWithValue("@Country", LimitLength(customerCountry, 100));
                sqlCommand.Parameters.AddWithValue("@Phone", LimitLength(customerPhone, 100));
                sqlCommand.Parameters.AddWithValue("@Fax", LimitLength(customerFax, 100));
                sqlCommand.Parameters.AddWithValue("@Web", LimitLength(customerWeb, 100));
                sqlCommand.Parameters.AddWithValue("@Email", LimitLength(customerEmail, 100));
                sqlCommand.Parameters.AddWithValue("@Interest", GetDoubleFromString(customerInterest, false, 999).Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Campaign", LimitLength(customerCampaign, 100));
                sqlCommand.Parameters.AddWithValue("@Other", LimitLength(customerOther, 3995));
                sqlCommand.Parameters.AddWithValue("@BillName", LimitLength(customerBillName, 100));
                sqlCommand.Parameters.AddWithValue("@BillAddress1", LimitLength(customerBillAddress1, 100));
                sqlCommand.Parameters.AddWithValue("@BillAddress2", LimitLength(customerBillAddress2, 100));
                sqlCommand.Parameters.AddWithValue("@BillZipCode", LimitLength(customerBillZipCode, 100));
                sqlCommand.Parameters.AddWithValue("@BillCity", LimitLength(customerBillCity, 100));
                sqlCommand.Parameters.AddWithValue("@BillCountry", LimitLength(customerBillCountry, 100));
                sqlCommand.Parameters.AddWithValue("@YourReference", LimitLength(customerYourReference, 100));
                sqlCommand.Parameters.AddWithValue("@OurReference", LimitLength(customerOurReference, 100));
                sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    customerID2 = sqlReader["IdentityNo1"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                AddRowToLogFile(logFile, "SQL ERROR - Import NOT OK: " + customerName);
                SqlExceptionError(sqlError, false);
                return 0;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // add your reference
            
            if (customerYourReference.Trim() != "")
            {
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                    sqlCommand.Connection = sqlConnection2;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    DateTime dateModified = DateTime.Now;
                    DateTime dateCreated = DateTime.Now;
                    String strSQL = "";

                    strSQL = "INSERT INTO [YourReference] " +
                        "([Active],[CustomerID],[Name],[Title],[Phone],[Email],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    strSQL += "'" + "True" + "', ";
                    strSQL += "@CustomerID, ";
                    strSQL += "@Name, ";
                    strSQL += "'" + "" + "', ";
                    strSQL += "'" + "" + "', ";
                    strSQL += "'" + "" + "', ";
                    strSQL += "'" + "" + "', ";
                    strSQL += "'" + ConvertToSqlDateTime(dateCreated) + "', ";
                    strSQL += "'" + ConvertToSqlDateTime(dateModified) + "', ";
                    strSQL += "@UserName, ";
                    strSQL += "@UserName); select @@identity as IdentityNo2";
                    sqlCommand.CommandText = string.Format(strSQL, this.Name);
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID2 ?? "");
                    sqlCommand.Parameters.AddWithValue("@Name", LimitLength(customerYourReference, 100));
                    sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    sqlConnection2.Open();
                    System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    String latestValue = "";
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        latestValue = sqlReader["IdentityNo2"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError, false);
                    return 0;
                }
                finally
                {
                    sqlConnection2.Close();
                }
            }

            AddRowToLogFile(logFile, "Import OK: " + customerName);
            return 1;
        }

        private String GetCurrency(String currency)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
 
             // check on international code

            String currencyCode = "";
            currency = currency.Trim();

            if (currency != "")
            {
                String where = "International = @currency";

                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    String strSQL = "";
                    strSQL = "SELECT International FROM Currency WHERE Active = 'True' AND " + where;
                    sqlConnection.Open();
                    sqlCommand.CommandText = string.Format(strSQL, this.Name);
                    sqlCommand.Parameters.AddWithValue("@currency", currency);
                    System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        currencyCode = sqlReader["International"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError, false);
                    return "-1";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            if (currencyCode != "") return currencyCode;

            // check on broader search

            if (currency != "")
            {
                String where = "Name LIKE '%' + @currency + '%'";
                
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    String strSQL = "";
                    strSQL = "SELECT International FROM Currency WHERE Active = 'True' AND " + where;
                    sqlConnection.Open();
                    sqlCommand.CommandText = string.Format(strSQL, this.Name);
                    sqlCommand.Parameters.AddWithValue("@currency", currency);
                    System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        currencyCode = sqlReader["International"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError, false);
                    return "-1";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            if (currencyCode != "") return currencyCode;

            // check on default

            String where3 = "DefaultCurrency = 'True'";

            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                String strSQL = "";
                strSQL = "SELECT International FROM Currency WHERE Active = 'True' AND " + where3;
                sqlConnection.Open();
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    currencyCode = sqlReader["International"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError, false);
                return "-1";
            }
            finally
            {
                sqlConnection.Close();
            }

            if (currencyCode != "") return currencyCode;

            // check on default first one

            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                String strSQL = "";
                strSQL = "SELECT International FROM Currency WHERE Active = 'True'";
                sqlConnection.Open();
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    currencyCode = sqlReader["International"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError, false);
                return "-1";
            }
            finally
            {
                sqlConnection.Close();
            }

            if (currencyCode != "") return currencyCode;

            return currency;
        }

        private String GetVatID(String str)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
 
            String strFormated = GetDoubleFromString(str.Replace("%", ""), false, 999);

            String vatID = "";
            String where = "";

            if (RemoveNumbersFromString(str).Replace("%", "").Replace(",", "").Replace(".", "").Replace("-", "").Replace(" ", "") == "")
            {
                where = "Vat = '" + strFormated.Replace(",", ".") + "'";
            }
            else
            {
                where = "Text = @str";
            }

            if (str != "")
            {
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    String strSQL = "";
                    strSQL = "SELECT VatID FROM Vat WHERE Active = 'True' AND " + where;
                    sqlConnection.Open();
                    sqlCommand.CommandText = string.Format(strSQL, this.Name);
                    sqlCommand.Parameters.AddWithValue("@str", str);
                    System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        vatID = sqlReader["VatID"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError, false);
                    return "-1";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            if (vatID != "") return vatID;

            if (str != "")
            {

                where = "Text LIKE '%' + @str + '%'";
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    String strSQL = "";
                    strSQL = "SELECT VatID FROM Vat WHERE Active = 'True' AND " + where;
                    sqlConnection.Open();
                    sqlCommand.CommandText = string.Format(strSQL, this.Name);
                    sqlCommand.Parameters.AddWithValue("@str", str);
                    System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        vatID = sqlReader["VatID"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError, false);
                    return "-1";
                }
                finally
                {
                    sqlConnection.Close();
                }

            }

            if (vatID != "") return vatID;

            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                String strSQL = "";
                strSQL = "SELECT VatID FROM Vat WHERE Active = 'True'";
                sqlConnection.Open();
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    vatID = sqlReader["VatID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError, false);
                return "-1";
            }
            finally
            {
                sqlConnection.Close();
            }

            if (vatID != "") return vatID;

            return "-1";
        }

        private Boolean CheckIfTemplateExists(String templateNumber, String localImportType)
        {
            templateNumber = templateNumber.Trim();

            String table = "";
            if (localImportType == "TemplateFee") table = "TemplateFee";
            else if (localImportType == "TemplateService") table = "TemplateService";
            else if (localImportType == "TemplateServiceAgreement") table = "TemplateAgreement";

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            Boolean templateExists = false;

            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                String strSQL = "";
                strSQL = "SELECT " + table + "ID FROM " + table + " WHERE Number = @templateNumber";
                sqlConnection.Open();
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@templateNumber", templateNumber);
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    templateExists = true;
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return templateExists;
            }
            finally
            {
                sqlConnection.Close();
            }

            return templateExists;
        }

        private Boolean CheckIfCustomerExists(String customerNumber, String customerName, String customerOrgNr)
        {
            customerNumber = customerNumber.Trim();
            customerName = customerName.Trim();
            customerOrgNr = customerOrgNr.Trim();

            String whereCondition = "";

            if (string.IsNullOrEmpty(customerNumber) == false)
            {
                whereCondition = " CustomerNumber = @customerNumber";
            }
            if (string.IsNullOrEmpty(customerOrgNr) == false)
            {
                if (string.IsNullOrEmpty(whereCondition) == true) whereCondition = " OrganisationNumber = @customerOrgNr";
                else whereCondition += " OR OrganisationNumber = @customerOrgNr";
            }
            if (string.IsNullOrEmpty(customerName) == false)
            {
                if (string.IsNullOrEmpty(whereCondition) == true) whereCondition = " Name = @customerName";
                else whereCondition += " OR Name = @customerName";
            }

            whereCondition = " ( " + whereCondition + " ) ";

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            Boolean foundCustomer = false;

            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                String strSQL = "";
                strSQL = "SELECT CustomerID,CustomerNumber,OrganisationNumber,Name FROM Customer WHERE " + whereCondition + " AND Active = 'True'";
                sqlConnection.Open();
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                if (string.IsNullOrEmpty(customerNumber) == false) sqlCommand.Parameters.AddWithValue("@customerNumber", LimitLength(customerNumber, 30));
                if (string.IsNullOrEmpty(customerOrgNr) == false) sqlCommand.Parameters.AddWithValue("@customerOrgNr", LimitLength(customerOrgNr, 30));
                if (string.IsNullOrEmpty(customerName) == false) sqlCommand.Parameters.AddWithValue("@customerName", LimitLength(customerName, 100));
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        foundCustomer = true;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError, false);
                return true;
            }
            finally
            {
                sqlConnection.Close();
            }
            return foundCustomer;
        }
        
        private static String LimitLength(String value, int maxLength)
        {
            if (value == null) return "";
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        private Boolean AddRowToLogFile(String fileName, String row)
        {
            System.IO.FileStream fileStream = null;

            for (short i = 0; i < maxSaveAttempts; ++i)
            {
                try
                {
                    fileStream = new System.IO.FileStream(fileName, FileMode.Append);
                    System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fileStream);
                    int index = countImportedRows + 1;
                    countImportedRows = index;
                    streamWriter.WriteLine("Row: " + index + ": \t" + row);
                    streamWriter.Close();
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) RemoveSelectedItems(listView);
            ValidateForm();
        }

        private void listViewData_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) RemoveSelectedItems(listViewData);
            ValidateForm();
        }
    }
}
