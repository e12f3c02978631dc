/*
 * Builds a new e-mail row for one customer from a template's subject and body and stores it in the
 * Email table, driven by the EmailAdd form's controls. The check box and radio handlers keep the
 * recipient choices consistent and call ValidateForm, which enables OK only when a template, a
 * usable sender and at least one To source are chosen. AddEmail opens and closes one shared
 * SqlConnection several times in turn. It picks the sender, fills the %TOKEN% placeholders from
 * the customer and company rows, collects To and Cc addresses from the customer, the typed
 * reference and the customer's active references, then inserts the row and logs it. The insertAsk,
 * insertWithoutFrom and insertWithoutTo fields carry the user's answer about incomplete addresses
 * from one AddEmail call to the next until the form's visibility changes.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Windows.Forms;

    public partial class EmailAdd : Form
    {
        /// <summary>
        /// Enables the "from template" sender option only when the chosen template row has a
        /// non-blank AddressFrom that CheckValidEmailAddress accepts. Otherwise the option is
        /// unchecked and disabled, so ValidateForm cannot count it as a valid sender. If no
        /// template row matches the name, the radio button keeps its current state. Nothing runs
        /// while the combo box text is empty.
        /// </summary>
        void ValidateSelectedTemplate()
        {
            if (comboBoxTemplate.Text != "")
            {
                SqlConnection sqlConnection = new SqlConnection();
                SqlCommand sqlCommand;
                SqlDataReader sqlDataReader;
                sqlConnection = ConnectToDatabase(databaseConnection2);
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    String strSql = "";
                    strSql = "SELECT AddressFrom FROM EmailTemplate WHERE Name = @TemplateName";
                    sqlCommand.CommandText = String.Format(strSql, Name);
                    // The template name is matched exactly against EmailTemplate.Name. Only the
                    // first returned row is read, so if several templates share a name, only one
                    // of them decides the result.
                    sqlCommand.Parameters.AddWithValue("@TemplateName", comboBoxTemplate.Text);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows == true)
                    {
                        sqlDataReader.Read();
                        // A blank AddressFrom, or one that CheckValidEmailAddress rejects,
                        // disables the option. Either test failing is enough.
                        if ((CheckValidEmailAddress(sqlDataReader["AddressFrom"].ToString()) == true) && (sqlDataReader["AddressFrom"].ToString().Trim() != ""))
                        {
                            radioButtonFromTemplate.Enabled = true;
                        }
                        else
                        {
                            // The option is unchecked before it is disabled. Otherwise a
                            // previously checked, now disabled option would still satisfy the
                            // sender test in ValidateForm.
                            radioButtonFromTemplate.Checked = false;
                            radioButtonFromTemplate.Enabled = false;
                        }
                    }
                }
                catch (SqlException sqlEx)
                {
                    // On a database error the method returns here, so ValidateForm is not called
                    // and the OK button keeps its previous state. The finally block still closes
                    // the connection.
                    SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    // The connection is closed in finally so that it is closed on success and on
                    // SqlException alike.
                    sqlConnection.Close();
                }
                // The OK state is recomputed only after a successful lookup, because the
                // template's sender option may have just changed.
                ValidateForm();
            }
        }

        /// <summary>
        /// Ticking "To all references" clears the bill-reference and specific-reference boxes. The
        /// bill and specific boxes each clear only the "all" box, so those two may be ticked
        /// together.
        /// </summary>
        private void checkBoxToAllReferences_CheckedChanged(object sender, EventArgs e)
        {
            // The Focused test limits the clearing to changes the user makes on this box. Setting
            // the other boxes' Checked property also raises their CheckedChanged, but those boxes
            // are not focused, so their handlers do not clear anything in return.
            if ((checkBoxToAllReferences.Focused == true) && (checkBoxToAllReferences.Checked == true))
            {
                checkBoxToBillReference.Checked = false;
                checkBoxToSpecificReference.Checked = false;
            }
            ValidateForm();
        }

        private void checkBoxToBillReference_CheckedChanged(object sender, EventArgs e)
        {
            if ((checkBoxToBillReference.Focused == true) && (checkBoxToBillReference.Checked == true))
            {
                checkBoxToAllReferences.Checked = false;
            }
            ValidateForm();
        }

        private void checkBoxToSpecificReference_CheckedChanged(object sender, EventArgs e)
        {
            if ((checkBoxToSpecificReference.Focused == true) && (checkBoxToSpecificReference.Checked == true))
            {
                checkBoxToAllReferences.Checked = false;
            }
            ValidateForm();
        }

        /// <summary>
        /// Applies the same exclusion rules as the To group to the Cc boxes. It does not call
        /// ValidateForm, because Cc choices play no part in whether OK is enabled.
        /// </summary>
        private void checkBoxCcAllReferences_CheckedChanged(object sender, EventArgs e)
        {
            if ((checkBoxCcAllReferences.Focused == true) && (checkBoxCcAllReferences.Checked == true))
            {
                checkBoxCcBillReference.Checked = false;
                checkBoxCcSpecificReference.Checked = false;
            }
        }

        private void checkBoxCcBillReference_CheckedChanged(object sender, EventArgs e)
        {
            if ((checkBoxCcBillReference.Focused == true) && (checkBoxCcBillReference.Checked == true))
            {
                checkBoxCcAllReferences.Checked = false;
            }
        }

        private void checkBoxCcSpecificReference_CheckedChanged(object sender, EventArgs e)
        {
            if ((checkBoxCcSpecificReference.Focused == true) && (checkBoxCcSpecificReference.Checked == true))
            {
                checkBoxCcAllReferences.Checked = false;
            }
        }

        /// <summary>
        /// OK is enabled only when all three conditions hold: a template is chosen, a sender option
        /// is valid, and at least one To source is ticked. Every other combination disables it.
        /// </summary>
        void ValidateForm()
        {
            if (comboBoxTemplate.Text != "")
            {
                // A custom sender counts only when its text is non-blank and passes
                // CheckValidEmailAddress. The template and company options count as soon as they
                // are checked; for the template option, ValidateSelectedTemplate has already
                // checked the address.
                if ((radioButtonFromTemplate.Checked == true) || (radioButtonFromCompany.Checked == true) || ((radioButtonFromCustom.Checked == true) && (textBoxFromCustom.Text.Trim() != "") && (CheckValidEmailAddress(textBoxFromCustom.Text) == true)))
                {
                    // Cc boxes and the specific-reference text box are not examined here. Ticking
                    // only Cc boxes, or leaving the specific-reference text empty, therefore still
                    // leaves OK disabled or enabled purely by the To boxes.
                    if ((checkBoxToCustomer.Checked == true) || (checkBoxToAllReferences.Checked == true) || (checkBoxToBillReference.Checked == true) || (checkBoxToSpecificReference.Checked == true))
                    {
                        buttonOK.Enabled = true;
                    }
                    else
                    {
                        buttonOK.Enabled = false;
                    }
                }
                else
                {
                    buttonOK.Enabled = false;
                }
            }
            else
            {
                buttonOK.Enabled = false;
            }
        }

        private void radioButtonFromTemplate_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void radioButtonFromCompany_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void radioButtonFromCustom_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// The custom sender is revalidated when the text box loses focus, not on each keystroke.
        /// The OK button therefore reflects typed text only after the user leaves the box.
        /// </summary>
        private void textBoxFromCustom_Leave(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// The tempFrom value passed in is kept when the "from template" option is selected. The
        /// company and custom options overwrite it. The body and subject are filled from the
        /// customer's row, and addresses from the chosen sources are appended to tempTo and tempCc.
        /// The row is inserted only if both a sender and a To address remain, or if the user agreed
        /// to create incomplete e-mails. Any SqlException stops the method without inserting.
        /// </summary>
        public void AddEmail(string customerID, string tempFrom, string tempTo, string tempCc, string tempBcc, string tempSubject, string tempText, string tempAttachments, Boolean tempPriority)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            SqlCommand sqlCommandYourReference;
            SqlCommand sqlCommandCompanyEmail;
            SqlCommand sqlCommandTemplate;
            SqlDataReader sqlDataReader;
            SqlDataReader sqlDataReaderCompanyEmail;
            SqlDataReader sqlDataReaderTemplate;
            SqlDataReader sqlDataReaderYourReference;

            // The same connection object is reused by each query block below. Each block opens it
            // and closes it in finally, because calling Open on an already open SqlConnection
            // throws.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // The address and attachment arguments are trimmed so that the empty-string tests
            // below treat whitespace-only input as empty. The subject and body are not trimmed.
            tempFrom = tempFrom.Trim();
            tempTo = tempTo.Trim();
            tempCc = tempCc.Trim();
            tempBcc = tempBcc.Trim();
            tempAttachments = tempAttachments.Trim();

            // With the company option, the first valid address in Company.Email becomes the
            // sender. If the column holds no valid address, tempFrom keeps the value passed in.
            if (radioButtonFromCompany.Checked == true)
            {
                try
                {
                    sqlCommandCompanyEmail = new SqlCommand();
                    sqlCommandCompanyEmail.Connection = sqlConnection;
                    sqlCommandCompanyEmail.CommandType = CommandType.Text;
                    String strCompanyEmailSql = "";
                    strCompanyEmailSql = "SELECT Company.Email FROM Customer,Company WHERE CustomerID = @CustomerID AND Customer.CompanyID = Company.CompanyID";
                    sqlCommandCompanyEmail.CommandText = String.Format(strCompanyEmailSql, Name);
                    sqlCommandCompanyEmail.Parameters.AddWithValue("@CustomerID", customerID);
                    sqlConnection.Open();
                    sqlDataReaderCompanyEmail = sqlCommandCompanyEmail.ExecuteReader();
                    if (sqlDataReaderCompanyEmail.HasRows == true)
                    {
                        sqlDataReaderCompanyEmail.Read();
                        String tempCompanyEmail1 = sqlDataReaderCompanyEmail["Email"].ToString();
                        tempCompanyEmail1 = tempCompanyEmail1.Replace(" ", ";");
                        tempCompanyEmail1 = tempCompanyEmail1.Replace("\t", ";");
                        tempCompanyEmail1 = tempCompanyEmail1.Replace(",", ";");
                        tempCompanyEmail1 = tempCompanyEmail1.Replace("|", ";");
                        String[] tempCompanyEmail2 = GetWords(tempCompanyEmail1, ";");
                        for (int n = 0; n < tempCompanyEmail2.Length; n++)
                        {
                            // The loop breaks at the first address that is non-blank and valid, so
                            // only one company address is ever used as the sender.
                            if ((tempCompanyEmail2[n].Trim() != "") && (CheckValidEmailAddress(tempCompanyEmail2[n]) == true))
                            {
                                tempFrom = tempCompanyEmail2[n];
                                break;
                            }
                        }
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            else if (radioButtonFromCustom.Checked == true)
            {
                // The custom sender text is used as typed, without the trimming applied to the
                // other addresses.
                tempFrom = textBoxFromCustom.Text;
            }

            try
            {
                sqlCommandTemplate = new SqlCommand();
                sqlCommandTemplate.Connection = sqlConnection;
                sqlCommandTemplate.CommandType = CommandType.Text;
                String strTemplateSql = "";
                // Company columns are aliased with a "Company" prefix so they do not clash with
                // the Customer columns of the same name in the single joined row read below. If
                // the customer has no matching row, the placeholders stay unfilled and no customer
                // address is added.
                strTemplateSql = "SELECT Company.OrganisationNumber AS 'CompanyOrganisationNumber',Company.Name AS 'CompanyName',Company.Address1 AS 'CompanyAddress1',Company.Address2 AS 'CompanyAddress2',Company.ZipCode AS 'CompanyZipCode',Company.City AS 'CompanyCity',Company.Country AS 'CompanyCountry',Company.Email AS 'CompanyEmail',Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.Address1,Customer.Address2,Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.Fax,Customer.Web,Customer.Email,Customer.YourReference,Customer.OurReference,Customer.Interest,Customer.Campaign,Customer.Other,Customer.BillSameAddress,Customer.BillName,Customer.BillAddress1,Customer.BillAddress2,Customer.BillZipCode,Customer.BillCity,Customer.BillCountry FROM Company,Customer WHERE Customer.CustomerID = @CustomerID AND Customer.CompanyID = Company.CompanyID";
                sqlCommandTemplate.CommandText = String.Format(strTemplateSql, Name);
                sqlCommandTemplate.Parameters.AddWithValue("@CustomerID", customerID);
                sqlConnection.Open();
                sqlDataReaderTemplate = sqlCommandTemplate.ExecuteReader();
                if (sqlDataReaderTemplate.HasRows == true)
                {
                    sqlDataReaderTemplate.Read();
                    // Placeholder replacement is skipped entirely when the body contains no '%'.
                    // Each token is replaced with a case-sensitive String.Replace, so "%name%"
                    // would stay in the text.
                    if (tempText.Contains("%") == true)
                    {
                        // Each token carries its own leading '%', so shorter tokens do not eat
                        // into longer ones. For example, "%COMPANYNAME%" holds "NAME%" but not
                        // "%NAME%", so replacing %NAME% first leaves it for the later
                        // %COMPANYNAME% line.
                        tempText = tempText.Replace("%CUSTOMERNUMBER%", sqlDataReaderTemplate["CustomerNumber"].ToString());
                        tempText = tempText.Replace("%ORGANISATIONNUMBER%", sqlDataReaderTemplate["OrganisationNumber"].ToString());
                        tempText = tempText.Replace("%NAME%", sqlDataReaderTemplate["Name"].ToString());
                        tempText = tempText.Replace("%ADDRESS1%", sqlDataReaderTemplate["Address1"].ToString());
                        tempText = tempText.Replace("%ADDRESS2%", sqlDataReaderTemplate["Address2"].ToString());
                        tempText = tempText.Replace("%ZIPCODE%", sqlDataReaderTemplate["ZipCode"].ToString());
                        tempText = tempText.Replace("%CITY%", sqlDataReaderTemplate["City"].ToString());
                        tempText = tempText.Replace("%COUNTRY%", sqlDataReaderTemplate["Country"].ToString());
                        tempText = tempText.Replace("%PHONE%", sqlDataReaderTemplate["Phone"].ToString());
                        tempText = tempText.Replace("%FAX%", sqlDataReaderTemplate["Fax"].ToString());
                        tempText = tempText.Replace("%WEB%", sqlDataReaderTemplate["Web"].ToString());
                        tempText = tempText.Replace("%EMAIL%", sqlDataReaderTemplate["Email"].ToString());
                        tempText = tempText.Replace("%YOURREFERENCE%", sqlDataReaderTemplate["YourReference"].ToString());
                        tempText = tempText.Replace("%OURREFERENCE%", sqlDataReaderTemplate["OurReference"].ToString());
                        tempText = tempText.Replace("%CAMPAIGN%", sqlDataReaderTemplate["Campaign"].ToString());
                        tempText = tempText.Replace("%INTEREST%", sqlDataReaderTemplate["Interest"].ToString());
                        tempText = tempText.Replace("%OTHER%", sqlDataReaderTemplate["Other"].ToString());
                        tempText = tempText.Replace("%COMPANYORGANISATIONNUMBER%", sqlDataReaderTemplate["CompanyOrganisationNumber"].ToString());
                        tempText = tempText.Replace("%COMPANYNAME%", sqlDataReaderTemplate["CompanyName"].ToString());
                        tempText = tempText.Replace("%COMPANYADDRESS1%", sqlDataReaderTemplate["CompanyAddress1"].ToString());
                        tempText = tempText.Replace("%COMPANYADDRESS2%", sqlDataReaderTemplate["CompanyAddress2"].ToString());
                        tempText = tempText.Replace("%COMPANYZIPCODE%", sqlDataReaderTemplate["CompanyZipCode"].ToString());
                        tempText = tempText.Replace("%COMPANYCITY%", sqlDataReaderTemplate["CompanyCity"].ToString());
                        tempText = tempText.Replace("%COMPANYCOUNTRY%", sqlDataReaderTemplate["CompanyCountry"].ToString());
                        tempText = tempText.Replace("%COMPANYEMAIL%", sqlDataReaderTemplate["CompanyEmail"].ToString());

                        // The branch depends on the customer's BillSameAddress value, read as its
                        // string form and parsed by Convert.ToBoolean. A value that does not parse
                        // as a boolean throws a FormatException, which the SqlException catch
                        // below does not handle.
                        if (!Convert.ToBoolean(sqlDataReaderTemplate["BillSameAddress"].ToString()))
                        {
                            tempText = tempText.Replace("%BILLNAME%", sqlDataReaderTemplate["BillName"].ToString());
                            tempText = tempText.Replace("%BILLADDRESS1%", sqlDataReaderTemplate["BillAddress1"].ToString());
                            tempText = tempText.Replace("%BILLADDRESS2%", sqlDataReaderTemplate["BillAddress2"].ToString());
                            tempText = tempText.Replace("%BILLZIPCODE%", sqlDataReaderTemplate["BillZipCode"].ToString());
                            tempText = tempText.Replace("%BILLCITY%", sqlDataReaderTemplate["BillCity"].ToString());
                            tempText = tempText.Replace("%BILLCOUNTRY%", sqlDataReaderTemplate["BillCountry"].ToString());
                        }
                        else
                        {
                            tempText = tempText.Replace("%NAME%", sqlDataReaderTemplate["BillName"].ToString());
                            tempText = tempText.Replace("%ADDRESS1%", sqlDataReaderTemplate["BillAddress1"].ToString());
                            tempText = tempText.Replace("%ADDRESS2%", sqlDataReaderTemplate["BillAddress2"].ToString());
                            tempText = tempText.Replace("%ZIPCODE%", sqlDataReaderTemplate["BillZipCode"].ToString());
                            tempText = tempText.Replace("%CITY%", sqlDataReaderTemplate["BillCity"].ToString());
                            tempText = tempText.Replace("%COUNTRY%", sqlDataReaderTemplate["BillCountry"].ToString());
                        }
                    }

                    // The subject receives the same token set and branch as the body above. A
                    // change to one block needs the matching change in the other to keep the two
                    // consistent.
                    if (tempSubject.Contains("%") == true)
                    {
                        tempSubject = tempSubject.Replace("%CUSTOMERNUMBER%", sqlDataReaderTemplate["CustomerNumber"].ToString());
                        tempSubject = tempSubject.Replace("%ORGANISATIONNUMBER%", sqlDataReaderTemplate["OrganisationNumber"].ToString());
                        tempSubject = tempSubject.Replace("%NAME%", sqlDataReaderTemplate["Name"].ToString());
                        tempSubject = tempSubject.Replace("%ADDRESS1%", sqlDataReaderTemplate["Address1"].ToString());
                        tempSubject = tempSubject.Replace("%ADDRESS2%", sqlDataReaderTemplate["Address2"].ToString());
                        tempSubject = tempSubject.Replace("%ZIPCODE%", sqlDataReaderTemplate["ZipCode"].ToString());
                        tempSubject = tempSubject.Replace("%CITY%", sqlDataReaderTemplate["City"].ToString());
                        tempSubject = tempSubject.Replace("%COUNTRY%", sqlDataReaderTemplate["Country"].ToString());
                        tempSubject = tempSubject.Replace("%PHONE%", sqlDataReaderTemplate["Phone"].ToString());
                        tempSubject = tempSubject.Replace("%FAX%", sqlDataReaderTemplate["Fax"].ToString());
                        tempSubject = tempSubject.Replace("%WEB%", sqlDataReaderTemplate["Web"].ToString());
                        tempSubject = tempSubject.Replace("%EMAIL%", sqlDataReaderTemplate["Email"].ToString());
                        tempSubject = tempSubject.Replace("%YOURREFERENCE%", sqlDataReaderTemplate["YourReference"].ToString());
                        tempSubject = tempSubject.Replace("%OURREFERENCE%", sqlDataReaderTemplate["OurReference"].ToString());
                        tempSubject = tempSubject.Replace("%CAMPAIGN%", sqlDataReaderTemplate["Campaign"].ToString());
                        tempSubject = tempSubject.Replace("%INTEREST%", sqlDataReaderTemplate["Interest"].ToString());
                        tempSubject = tempSubject.Replace("%OTHER%", sqlDataReaderTemplate["Other"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYORGANISATIONNUMBER%", sqlDataReaderTemplate["CompanyOrganisationNumber"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYNAME%", sqlDataReaderTemplate["CompanyName"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYADDRESS1%", sqlDataReaderTemplate["CompanyAddress1"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYADDRESS2%", sqlDataReaderTemplate["CompanyAddress2"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYZIPCODE%", sqlDataReaderTemplate["CompanyZipCode"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYCITY%", sqlDataReaderTemplate["CompanyCity"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYCOUNTRY%", sqlDataReaderTemplate["CompanyCountry"].ToString());
                        tempSubject = tempSubject.Replace("%COMPANYEMAIL%", sqlDataReaderTemplate["CompanyEmail"].ToString());

                        if (!Convert.ToBoolean(sqlDataReaderTemplate["BillSameAddress"].ToString()))
                        {
                            tempSubject = tempSubject.Replace("%BILLNAME%", sqlDataReaderTemplate["BillName"].ToString());
                            tempSubject = tempSubject.Replace("%BILLADDRESS1%", sqlDataReaderTemplate["BillAddress1"].ToString());
                            tempSubject = tempSubject.Replace("%BILLADDRESS2%", sqlDataReaderTemplate["BillAddress2"].ToString());
                            tempSubject = tempSubject.Replace("%BILLZIPCODE%", sqlDataReaderTemplate["BillZipCode"].ToString());
                            tempSubject = tempSubject.Replace("%BILLCITY%", sqlDataReaderTemplate["BillCity"].ToString());
                            tempSubject = tempSubject.Replace("%BILLCOUNTRY%", sqlDataReaderTemplate["BillCountry"].ToString());
                        }
                        else
                        {
                            tempSubject = tempSubject.Replace("%NAME%", sqlDataReaderTemplate["BillName"].ToString());
                            tempSubject = tempSubject.Replace("%ADDRESS1%", sqlDataReaderTemplate["BillAddress1"].ToString());
                            tempSubject = tempSubject.Replace("%ADDRESS2%", sqlDataReaderTemplate["BillAddress2"].ToString());
                            tempSubject = tempSubject.Replace("%ZIPCODE%", sqlDataReaderTemplate["BillZipCode"].ToString());
                            tempSubject = tempSubject.Replace("%CITY%", sqlDataReaderTemplate["BillCity"].ToString());
                            tempSubject = tempSubject.Replace("%COUNTRY%", sqlDataReaderTemplate["BillCountry"].ToString());
                        }
                    }

                    // Customer.Email is split the same way as the company address. Unlike the
                    // sender lookup, every valid address found is added, to To, to Cc, or to both
                    // when both customer boxes are ticked.
                    if ((checkBoxToCustomer.Checked == true) || (checkBoxCcCustomer.Checked == true))
                    {
                        String tempCustomerEmail1 = sqlDataReaderTemplate["Email"].ToString();
                        tempCustomerEmail1 = tempCustomerEmail1.Replace(" ", ";");
                        tempCustomerEmail1 = tempCustomerEmail1.Replace("\t", ";");
                        tempCustomerEmail1 = tempCustomerEmail1.Replace(",", ";");
                        tempCustomerEmail1 = tempCustomerEmail1.Replace("|", ";");
                        String[] tempCustomerEmail2 = GetWords(tempCustomerEmail1, ";");
                        for (int n = 0; n < tempCustomerEmail2.Length; n++)
                        {
                            if ((tempCustomerEmail2[n].Trim() != "") && (CheckValidEmailAddress(tempCustomerEmail2[n]) == true))
                            {
                                if (checkBoxToCustomer.Checked == true)
                                {
                                    if (tempTo == "")
                                    {
                                        tempTo = tempCustomerEmail2[n];
                                    }
                                    else
                                    {
                                        tempTo = tempTo + " ; " + tempCustomerEmail2[n];
                                    }
                                }

                                if (checkBoxCcCustomer.Checked == true)
                                {
                                    if (tempCc == "")
                                    {
                                        tempCc = tempCustomerEmail2[n];
                                    }
                                    else
                                    {
                                        tempCc = tempCc + " ; " + tempCustomerEmail2[n];
                                    }
                                }
                            }
                        }
                        tempCustomerEmail2 = null;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }

            // The specific-reference text is appended to To or Cc exactly as typed. It is not
            // validated as an address and is added even if it is empty text.
            if ((checkBoxToSpecificReference.Checked == true) || (checkBoxCcSpecificReference.Checked == true))
            { 
                if (checkBoxToSpecificReference.Checked == true)
                {
                    if (tempTo == "")
                    {
                        tempTo = textBoxToSpecificReference.Text;
                    }
                    else
                    {
                        tempTo = tempTo + " ; " + textBoxToSpecificReference.Text;
                    }
                }

                if (checkBoxCcSpecificReference.Checked == true)
                {
                    if (tempCc == "")
                    {
                        tempCc = textBoxCcSpecificReference.Text;
                    }
                    else
                    {
                        tempCc = tempCc + " ; " + textBoxCcSpecificReference.Text;
                    }
                }
            }
            
            // One query serves the all, bill and specific reference cases. It returns the
            // customer's active references, each row carrying the customer's own YourReference
            // column alongside the reference's Name and Email.
            if ((checkBoxToAllReferences.Checked == true) || (checkBoxToBillReference.Checked == true) || (checkBoxCcAllReferences.Checked == true) || (checkBoxCcBillReference.Checked == true))
            { 
                try
                {
                    sqlCommandYourReference = new SqlCommand();
                    sqlCommandYourReference.Connection = sqlConnection;
                    sqlCommandYourReference.CommandType = CommandType.Text;
                    String strYourReferenceSql = "";
                    strYourReferenceSql = "SELECT YourReference.Name,YourReference.Email,Customer.YourReference FROM YourReference,Customer WHERE YourReference.Active = 'True' AND YourReference.CustomerID = Customer.CustomerID AND YourReference.CustomerID = @CustomerID";
                    sqlCommandYourReference.CommandText = String.Format(strYourReferenceSql, Name);
                    sqlCommandYourReference.Parameters.AddWithValue("@CustomerID", customerID);
                    sqlConnection.Open();
                    sqlDataReaderYourReference = sqlCommandYourReference.ExecuteReader();
                    if (sqlDataReaderYourReference.HasRows == true)
                    {
                        // Each reference's Email field may hold several addresses and is split
                        // with the same separator rules as the customer address. Non-empty pieces
                        // are added without a CheckValidEmailAddress check.
                        while (sqlDataReaderYourReference.Read())
                        {
                            String tempRefrenceEmail1 = sqlDataReaderYourReference["Email"].ToString();
                            tempRefrenceEmail1 = tempRefrenceEmail1.Replace(" ", ";");
                            tempRefrenceEmail1 = tempRefrenceEmail1.Replace("\t", ";");
                            tempRefrenceEmail1 = tempRefrenceEmail1.Replace(",", ";");
                            tempRefrenceEmail1 = tempRefrenceEmail1.Replace("|", ";");
                            String[] tempRefrenceEmail2 = GetWords(tempRefrenceEmail1, ";");
                            if (tempRefrenceEmail2 != null)
                            {
                                for (int n = 0; n < tempRefrenceEmail2.Length; n++)
                                {
                                    // Only exactly empty pieces are skipped here. A piece made
                                    // only of whitespace would be added.
                                    if (tempRefrenceEmail2[n] != "")
                                    {
                                        if (checkBoxToAllReferences.Checked == true)
                                        {
                                            if (tempTo == "")
                                            {
                                                tempTo = tempRefrenceEmail2[n];
                                            }
                                            else
                                            {
                                                tempTo = tempTo + " ; " + tempRefrenceEmail2[n];
                                            }
                                        }

                                        if (checkBoxCcAllReferences.Checked == true)
                                        {
                                            if (tempCc == "")
                                            {
                                                tempCc = tempRefrenceEmail2[n];
                                            }
                                            else
                                            {
                                                tempCc = tempCc + " ; " + tempRefrenceEmail2[n];
                                            }
                                        }

                                        if ((checkBoxToBillReference.Checked == true) || (checkBoxCcBillReference.Checked == true))
                                        {
                                            // A reference counts as the bill reference when its
                                            // Name contains the customer's YourReference, or the
                                            // other way round. For example, Name "Sales Dept" and
                                            // YourReference "Sales" match. An empty YourReference
                                            // matches every reference, because Contains with an
                                            // empty string is true.
                                            if ((sqlDataReaderYourReference["Name"].ToString().Contains(sqlDataReaderYourReference["YourReference"].ToString().Trim())) || (sqlDataReaderYourReference["YourReference"].ToString().Contains(sqlDataReaderYourReference["Name"].ToString().Trim())))
                                            {
                                                if (checkBoxToBillReference.Checked == true)
                                                {
                                                    if (tempTo == "")
                                                    {
                                                        tempTo = tempRefrenceEmail2[n];
                                                    }
                                                    else
                                                    {
                                                        tempTo = tempTo + " ; " + tempRefrenceEmail2[n];
                                                    }
                                                }

                                                if (checkBoxCcBillReference.Checked == true)
                                                {
                                                    if (tempCc == "")
                                                    {
                                                        tempCc = tempRefrenceEmail2[n];
                                                    }
                                                    else
                                                    {
                                                        tempCc = tempCc + " ; " + tempRefrenceEmail2[n];
                                                    }
                                                }
                                            }                                            
                                        }

                                        // This test compares the typed text with the customer's
                                        // YourReference column, not with the reference's Name.
                                        // Because that column is the same on every row, either
                                        // every active reference's addresses are added or none
                                        // are, on top of the typed text already appended above.
                                        if ((checkBoxToSpecificReference.Checked == true) && (sqlDataReaderYourReference["YourReference"].ToString().Contains(textBoxToSpecificReference.Text)))
                                        {
                                            if (tempTo == "")
                                            {
                                                tempTo = tempRefrenceEmail2[n];
                                            }
                                            else
                                            {
                                                tempTo = tempTo + " ; " + tempRefrenceEmail2[n];
                                            }
                                        }

                                        if ((checkBoxCcSpecificReference.Checked == true) && (sqlDataReaderYourReference["YourReference"].ToString().Contains(textBoxCcSpecificReference.Text)))
                                        {
                                            if (tempCc == "")
                                            {
                                                tempCc = tempRefrenceEmail2[n];
                                            }
                                            else
                                            {
                                                tempCc = tempCc + " ; " + tempRefrenceEmail2[n];
                                            }
                                        }
                                    }
                                }
                            }
                            tempRefrenceEmail2 = null;
                        }
                    }
                }
                catch (SqlException sqlEx)
                {
                    SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            
            // This field ends up holding the new row's identity, which is passed to
            // InsertLogEntry. It keeps its initial value if the insert returns no row.
            String tempIdentityNo = "";

            // At this point tempIdentityNo still holds its initial value, so the first test is
            // true when no sender was set. The question is asked when either the sender or the To
            // list is empty.
            if ((tempFrom == tempIdentityNo) || (tempTo == ""))   
            {
                // The question is asked only once while insertAsk is true. Later calls reuse the
                // stored answer until EmailAdd_VisibleChanged resets the flags.
                if (insertAsk == true)
                {
                    insertAsk = false;
                    String tempAskMessage;
                    // The message is chosen by selectedLanguage. Any value other than the four
                    // listed codes falls through to the last text.
                    if (selectedLanguage == "en")
                    {
                        tempAskMessage = "One or more e-mails do not have valid e-mail addresses in the 'To' and / or 'From' fields. Do you want to create these e-mails?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        tempAskMessage = "En eller flere e-postadresser har ikke gyldige e-postadresser i feltene 'Til' og / eller 'Fra'. Vil du opprette disse e-postene?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        tempAskMessage = "En eller flere e-mails har ikke gyldige e-mail-adresser i feltet 'Til' og / eller 'Fra'. Vil du oprette disse e-mails?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        tempAskMessage = "Yhdellä tai useammalla sähköpostilla ei ole kelvollisia sähköpostiosoitteita 'To' ja / tai 'From' -kenttään. Haluatko luoda nämä sähköpostit?";
                    }
                    else
                    {
                        tempAskMessage = "En eller flera e-poster saknar giltig e-postadress i fälten 'Till' och/eller 'Från'. Vill du skapa dessa e-poster?";
                    }
                    DialogResult tempDialogResult;
                    // GetMessageTitle derives the dialog title from the message text. Yes and No
                    // set both stored flags together, so the code never allows a missing sender
                    // and a missing To independently.
                    tempDialogResult = MessageBox.Show(this, tempAskMessage, GetMessageTitle(tempAskMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (tempDialogResult == DialogResult.Yes)
                    {
                        // Setting both flags lets the insert condition below pass for this call
                        // and for later calls with incomplete addresses.
                        insertWithoutFrom = true;
                        insertWithoutTo = true;
                    }
                    else
                    {
                        insertWithoutFrom = false;
                        insertWithoutTo = false;
                    }
                }
            }
            
            // The row is inserted when both sender and To are non-empty, or when the user agreed
            // earlier. If the user answered No, or was not asked and the flags are false, an
            // incomplete e-mail is skipped without any message.
            if (((tempFrom != "") && (tempTo != "")) || ((insertWithoutFrom == true) && (insertWithoutTo == true)))              
            {
                try
                { 
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
        
                    DateTime dt = DateTime.Now;
                    // The scheduled time takes its date from dateTimePickerDate and its hour,
                    // minute and second from dateTimePickerTime. DateSent, DateCreated and
                    // DateModified all receive the current time dt.
                    DateTime yearMonthDayDate = new DateTime(dateTimePickerDate.Value.Year, dateTimePickerDate.Value.Month, dateTimePickerDate.Value.Day, dateTimePickerTime.Value.Hour, dateTimePickerTime.Value.Minute, dateTimePickerTime.Value.Second);
                    // The body is encoded to UTF-8 and then to Base64. For example, "Hej" gives
                    // bytes 48 65 6A and the text "SGVq". The CAST in the SQL stores the bytes of
                    // those Base64 characters, so any reader has to decode Base64 and then UTF-8
                    // to recover the text.
                    byte[] tempBinaryText = Encoding.UTF8.GetBytes(tempText);
                    String tempBase64Text = Convert.ToBase64String(tempBinaryText);
        
                    String strSql = "";
                    // Boolean values such as checkBoxScheduled.Checked and tempPriority are placed
                    // into the text as "True" or "False". The trailing SELECT returns the new
                    // row's identity as IdentityNo, which is read below.
                    strSql = "INSERT INTO [Email] ([Active],[Sent],[Deleted],[Scheduled],[DateScheduled],[DateSent],[AddressFrom],[AddressTo],[AddressCc],[AddressBcc],[Subject],[Text],[Attachments],[Priority],[ErrorOnSend],[ErrorMessage],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', '" + "False" + "', '" + "False" + "', '" + checkBoxScheduled.Checked + "', '" + ConvertToSqlDateTime(yearMonthDayDate) + "', '" + ConvertToSqlDateTime(dt) + "', @AddressFrom, @AddressTo, @AddressCc, @AddressBcc, @Subject, CAST('" + tempBase64Text + "' AS varbinary(MAX)), @Attachments, '" + tempPriority + "', '" + "" + "', '" + ""  + "', '" + ConvertToSqlDateTime(dt) + "', '" + ConvertToSqlDateTime(dt) + "', @UserCreated, @UserModified); select @@identity as IdentityNo";
                    sqlCommand.CommandText = String.Format(strSql, Name);
                    sqlCommand.Parameters.AddWithValue("@AddressFrom", tempFrom);
                    sqlCommand.Parameters.AddWithValue("@AddressTo", tempTo);
                    sqlCommand.Parameters.AddWithValue("@AddressCc", tempCc);
                    sqlCommand.Parameters.AddWithValue("@AddressBcc", tempBcc);
                    sqlCommand.Parameters.AddWithValue("@Subject", tempSubject ?? "");
                    sqlCommand.Parameters.AddWithValue("@Attachments", tempAttachments);
                    sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
        
                    sqlConnection.Open();
                    // The identity column is read from the result set that follows the INSERT, so
                    // ExecuteReader is used here rather than ExecuteNonQuery.
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows == true)
                    {
                        sqlDataReader.Read();
                        tempIdentityNo = sqlDataReader["IdentityNo"].ToString();
                    }
                }
                catch (SqlException sqlEx)
                {
                    // On a database error the method returns before InsertLogEntry, so a failed
                    // insert writes no log entry.
                    SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // The log entry is written only after the insert succeeded and the connection was
                // closed, using the identity read above.
                InsertLogEntry(SqlTransactionType.Insert, "Email", tempIdentityNo);
            }
        }

        private void EmailAdd_EnabledChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each time the form is shown or hidden, the flags are reset, so the next batch of
        /// AddEmail calls asks the incomplete-address question again and starts with both insert
        /// flags off.
        /// </summary>
        private void EmailAdd_VisibleChanged(object sender, EventArgs e)
        {
            insertWithoutFrom = false;
            insertWithoutTo = false;
            insertAsk = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {

        }
    }
}
